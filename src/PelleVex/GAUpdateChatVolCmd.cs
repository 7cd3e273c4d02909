/*
 * Forwards a volume change to the chat mediator as an int notification.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PelleVex;
using RenvoVio.BaseCom;
using Common;

namespace PelleVex
{
    public class GAUpdateChatVolCmd : SimpleCommand
    {
        public GAUpdateChatVolCmd()
        {

        }

        public override void Execute(INotification notification)
        {
            if (notification.Body != null)
            {
                // The body must be a boxed float, and the cast truncates it; for example, 75.8
                // becomes 75.
                float data = (float)notification.Body;
                SendNotification("ChatMediatorupdate_sound_volume", (int)data);
            }
        }
    }
}
