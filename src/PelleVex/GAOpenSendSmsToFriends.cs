/*
 * PureMVC command that passes the notification body, as text, to SendSms when it is non-empty. A
 * null body throws at ToString before that check.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using RenvoVio.BaseCom;


namespace PelleVex
{
    public class GAOpenSendSmsToFriends: SimpleCommand
	{
		public GAOpenSendSmsToFriends():base()
		{
		}

        public override void Execute(INotification notification)
        {
            string msg = notification.Body.ToString();
            if (!string.IsNullOrEmpty(msg))
            {
                SendSms(msg);
            }
        }


        void SendSms(string msg)
        {
        }
    }
}
