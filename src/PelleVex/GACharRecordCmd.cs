/*
 * Handles the hold-to-talk notification, whose body is a RecordState, and keeps the recording on
 * the chat proxy between Start and End or Cancer. Start mutes other sounds and begins a
 * non-looping microphone clip. End reads how many samples were captured, stops the microphone and
 * restores sound. When sending is allowed and the chat link is up, it then compresses and sends
 * those samples. Cancer stops and drops the clip without sending.
 */
using Chat.Voice;
using Common;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// "chatrecord": hold to talk. Start records from the microphone (other sounds muted), End
    /// sends what was recorded to the chat room (the server echoes it back to be played), Cancer
    /// throws it away.
    /// </summary>
    public class GACharRecordCmd : SimpleCommand
    {
        /// <summary>The longest message, in seconds.</summary>
        private const int MaxSeconds = 15;

        public override void Execute(INotification notification)
        {
            GAChatproxy chatProxy = Facade.RetrieveProxy(GAChatproxy.NAME) as GAChatproxy;
            // Any other body type, or a missing chat proxy, makes the notification do nothing.
            if (chatProxy == null || !(notification.Body is RecordState))
            {
                return;
            }
            switch ((RecordState)notification.Body)
            {
                case RecordState.Start:
                    if (!Main.instance.HasVoiceDevice())
                    {
                        return;
                    }
                    chatProxy.Func_SetOtherSoundEnable(false);
                    // The clip does not loop, so recording stops by itself after MaxSeconds;
                    // BandMode.Narrow's enum value is passed as the sample rate.
                    chatProxy.recordClipVar = Microphone.Start(chatProxy.deviceNameVar, false, MaxSeconds, (int)BandMode.Narrow);
                    break;
                case RecordState.End:
                    {
                        // This is read before Microphone.End stops the device, giving how many
                        // samples were captured.
                        int samples = Microphone.GetPosition(chatProxy.deviceNameVar);
                        Microphone.End(chatProxy.deviceNameVar);
                        chatProxy.Func_SetOtherSoundEnable(true);
                        AudioClip clip = chatProxy.recordClipVar;
                        // The clip is cleared before the checks, so an unsent recording leaves no
                        // clip behind either.
                        chatProxy.recordClipVar = null;
                        if (clip == null || samples <= 0 || !chatProxy.isSendRecordVar || !chatProxy.Connected)
                        {
                            return;
                        }
                        byte[] data = AudioClipCompressor.CompressAudioClip(clip, samples, BandMode.Narrow, chatProxy.inputGainVar);
                        // Kept to be played when the server confirms the message.
                        chatProxy.myDataVar.Clear();
                        chatProxy.myDataVar.Add(data);
                        chatProxy.sampleVar = samples;

                        Chat.Net.NetPacket packet = new Chat.Net.NetPacket();
                        packet.WriteProtocol((short)ChatProtocol.CLIENT_TO_SERVER_SEND_VOICE);
                        // The packet carries the sample count, then the byte length, then the
                        // compressed bytes.
                        packet.WriteInt(samples);
                        packet.WriteInt(data.Length);
                        packet.WriteBytes(data);
                        chatProxy.Func_Send(packet);
                    }
                    break;
                case RecordState.Cancer:
                    Microphone.End(chatProxy.deviceNameVar);
                    chatProxy.recordClipVar = null;
                    chatProxy.Func_SetOtherSoundEnable(true);
                    break;
            }
        }
    }
}
