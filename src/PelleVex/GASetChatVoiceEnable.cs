/*
 * Records, per user id, whether that user's incoming voice may be played; GAPlayChatContentCmd's
 * Func_Play checks this table.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PelleVex;
using RenvoVio.BaseCom;
using Common;

namespace PelleVex
{
    public class GASetChatVoiceEnable : SimpleCommand
    {
        private GAChatproxy chatProxy;
        public GASetChatVoiceEnable()
        {
            // The proxy is looked up once, when the command is constructed, so it must already be
            // registered by then.
            chatProxy = GameFacade.Instance.RetrieveProxy("Chatproxy") as GAChatproxy;
        }

        public override void Execute(INotification notification)
        {
            if (notification.Body != null)
            {
                GAChatPack body = (GAChatPack)notification.Body;

                // Inserts a new entry or overwrites the existing flag, so repeated notifications
                // for one user keep the latest value.
                if (!chatProxy.CanplayVoiceVar.ContainsKey(body.userId))
                {
                    chatProxy.CanplayVoiceVar.Add(body.userId,body.canPlayVoice);
                }
                else
                {
                    chatProxy.CanplayVoiceVar[body.userId] = body.canPlayVoice;
                }
            }
        }
    }
}
