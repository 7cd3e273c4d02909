/*
 * Plays a received voice-chat clip on the audio source for the speaker's seat, as a PureMVC
 * command. A packet whose leading short is zero replays the local player's own buffered recording;
 * any other value carries a sender id, an int, a byte count and compressed bytes, which are
 * decompressed and appended to the proxy's shared clip list. Playback assigns the first clip in
 * the list, respects the per-user voice map, reports the clip's length to the current game, and
 * silences other sounds for that span through a coroutine.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;
using PelleVex;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using Common;
using Chat.Net;
using Chat.Voice;
using System.Collections.Generic;

namespace PelleVex
{
    public class GAPlayChatContentCmd : SimpleCommand
    {
        private GAChatproxy chatProxy;

        public GAPlayChatContentCmd()
        {

        }

        public override void Execute(INotification notification)
        {
            // Kept in a field because Func_Play and the coroutine both read it after Execute
            // returns.
            chatProxy = GameFacade.Instance.RetrieveProxy("Chatproxy") as GAChatproxy;
            PlayerProxy playerProxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;

            if (notification.Body != null)
            {
                NetPacket pack = (NetPacket)notification.Body;
                short id = pack.GetShort();
                if (id == 0)
                {
                    // Only the first buffered chunk is decompressed, but the whole buffer is
                    // cleared afterwards.
                    if (chatProxy.myDataVar.Count != 0)
                    {
                        int uid = Convert.ToInt32(playerProxy.MyInfo.UserIDVar);
                        AudioClip clip = AudioClipCompressor.DecompressAudioClip(chatProxy.myDataVar[0], chatProxy.sampleVar,1, false, BandMode.Narrow, chatProxy.outputGainVar);
                        List<AudioClip> audiolist = new List<AudioClip>();
                        audiolist.Add(clip);
                        Func_Play(uid,audiolist);
                        chatProxy.myDataVar.Clear();
                    }
                }
                else
                {
                    int userid = pack.GetInt();
                    // Passed in the same argument slot where the own-voice path passes sampleVar.
                    int temp = pack.GetInt();
                    int count = pack.GetInt();
                    byte[] buffer3 = pack.GetBytes(count);
                    AudioClip clip = AudioClipCompressor.DecompressAudioClip(buffer3,temp,1, false, BandMode.Narrow, chatProxy.outputGainVar);
                    chatProxy.audioclipListVar.Add(clip);
                    if (chatProxy.audioclipListVar.Count != 0)
                    {
                        // Func_Play plays the head of the shared list, which may be an older clip
                        // than the one just added, and removes it.
                        Func_Play(userid,chatProxy.audioclipListVar);
                    }
                }
            }
        }

        private void Func_Play(int uid,List<AudioClip> audiolist)
        {
            GAGameProxy gameProxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;

            GameTable gameTable = TableMessageEvent.m_gameTable;
            int usite = gameTable.getUserDSiteByUID(uid);

            if (usite != -1)
            {
                AudioSource audiosource = chatProxy.lAudioVar[Func_GetAudioResouceSite(usite)];
                audiosource.clip = audiolist[0];
                // Truncated to whole seconds, so a 2.7 s clip gives 2 for both the game call and
                // the mute span.
                int dut = (int)audiosource.clip.length;
                // Users missing from the map are always played; listed users are played only when
                // their entry is true.
                if (chatProxy.CanplayVoiceVar.Count > 0 && chatProxy.CanplayVoiceVar.ContainsKey(uid))
                {
                    if (chatProxy.CanplayVoiceVar[uid])
                    {
                        audiosource.Play();
                        gameProxy.CurGame.Func_PlayVoice(uid.ToString(), dut);
                        Main.instance.StartCoroutine(Func_ResetOtherVoice(dut));
                    }
                }
                else
                {
                    audiosource.Play();
                    gameProxy.CurGame.Func_PlayVoice(uid.ToString(), dut);
                    Main.instance.StartCoroutine(Func_ResetOtherVoice(dut));
                }
            }
            // The head clip is dropped even when the user has no seat (-1) or is muted, so it is
            // never retried.
            audiolist.RemoveAt(0);
        }

        IEnumerator Func_ResetOtherVoice(float dut)
        {
            chatProxy.Func_SetOtherSoundEnable(false);
            yield return new WaitForSeconds(dut);
            chatProxy.Func_SetOtherSoundEnable(true);
        }

        /// <summary>
        /// Maps a seat to an index in lAudioVar by game type: for One, seat 2 gives 4 while seat 0
        /// stays 0; for Zero every seat shifts by one, so seat 0 gives 1; other types return the
        /// seat unchanged.
        /// </summary>
        private int Func_GetAudioResouceSite(int site)
        {
            int index = site;
            switch (GlobalVar.GetGameIdType(GlobalVar.GAME_ID))
            {
                case GameId_Type.Two:
                case GameId_Type.Three:
                    if (site > 0)
                    {
                        index = site + 1;
                    }
                    break;
                case GameId_Type.One:
                    if (site > 0)
                    {
                        index = site + 2;
                    }
                    break;
                case GameId_Type.Zero:
                    index = site + 1;
                    break;
            }
            return index;
        }
    }
}
