/*
 * Asks the support server for a password-reset code using the strings in the notification body,
 * with the UI masked until the reply. On a '1' reply that carries data, the comma-separated fields
 * give a temporary user id kept on the player proxy, plus a phone number and a name pushed to the
 * recovery view, which is then moved to its next step. Any other result destroys that view and
 * shows the server's message.
 */
using System;
using System.Collections.Generic;

using RenvoVio.BaseCom;
using RenvoVio.GameHall;

using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PelleVex
{
    public class GAGetPasswordCodeCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            List<string> list = (List<string>)notification.Body;
            SupportConnect.SendToSupportServer(DataCommand.ResetGetCode, list, CallBack);
            GAUIMask.InstanceVar.Func_Lock("get password code", 40);
            GAUILoading.InstanceVar.Func_Show("get password code");
        }

        private void CallBack(char ch, string str)
        {
            GAUIMask.InstanceVar.Func_UnLock("get password code");
            GAUILoading.InstanceVar.Func_Hide("get password code");
            if (ch.Equals('1'))
            {
                // A '1' reply that is empty or just "-" does nothing more, leaving the view on its
                // current step. Otherwise it needs four fields: "1,42,alice,555" stores "42" as
                // tempUserId and sends "555" as the phone and "alice" as the name.
                if (!string.IsNullOrEmpty(str) && str != "-")
                {
                    string[] arrTemp = str.Split(',');
                    PlayerProxy proxy = Facade.RetrieveProxy(NotificationIndex.PlayerProxy_Name) as PlayerProxy;
                    proxy.tempUserId = arrTemp[1];
                    SendNotification(NotificationIndex.GetPassworldMediator_UpdatePhoneNum, arrTemp[3]);
                    SendNotification(NotificationIndex.GetPassworldMediator_UpdateNameNum, arrTemp[2]);
                    SendNotification(NotificationIndex.GetPassworldMediator_Next);
                }
            }
            else
            {
                SendNotification(NotificationIndex.GetPassworldMediator_destroy);
                SendNotification(NotificationIndex.AlertMediator_Show_Message_Public, new AlertInfo(GATextManager.Instance.GetByID("260008"), str));
            }
        }
    }
}
