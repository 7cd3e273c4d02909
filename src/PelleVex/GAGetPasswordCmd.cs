/*
 * Sends a password-reset request built from the notification body and, on success, both informs
 * the user and saves the account for later login. The request list is kept in a field because the
 * reply callback reads the new password from it. On '1' the comma-separated reply supplies the
 * account name for an alert tied to returning to the login view, and an Account is sent in a "save
 * player information" notification. Any other result destroys the recovery view and shows the
 * server's message.
 */
using System;
using System.Collections.Generic;

using RenvoVio.BaseCom;
using RenvoVio.GameHall;

using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PelleVex
{
    public class GAGetPasswordCmd : SimpleCommand
    {
        /// <summary>
        /// Filled in Execute and read in CallBack at index 3, so the notification body needs at
        /// least four entries.
        /// </summary>
        public List<string> list;
        public override void Execute(INotification notification)
        {
            list = (List<string>)notification.Body;
            SupportConnect.SendToSupportServer(DataCommand.ResetUserPwClose, list, CallBack);
            GAUIMask.InstanceVar.Func_Lock("get password", 40);
            GAUILoading.InstanceVar.Func_Show("get password");
        }

        private void CallBack(char ch, string str)
        {
            GAUIMask.InstanceVar.Func_UnLock("get password"); 
            GAUILoading.InstanceVar.Func_Hide("get password");
            if (ch.Equals('1'))
            {
                // The account name is reply field index 2, so "1,x,alice" yields "alice"; the
                // reply needs at least three fields.
                string[] arrTemp = str.Split(',');
                SendNotification(NotificationIndex.AlertMediator_Show_Message_Public, new AlertInfo(GATextManager.Instance.GetByID("220034"), GATextManager.Instance.GetByID("220035", arrTemp[2]), GATextManager.Instance.GetByID("220036"), Confirm, false));
                AccountProxy accountProxy = (AccountProxy)GameFacade.Instance.RetrieveProxy("AccountProxy");
                LoginData _loginProxy = accountProxy.LoginData;
                // The Account keeps the name, the new password (the fourth request value) and
                // its hash, which the login fills in for a remembered account.
                Account account = new Account(arrTemp[2], list[3], ZXBase.getMD5String(list[3]));
                GameFacade.Instance.SendNotification("save player information", account);
            }
            else
            {
                SendNotification(NotificationIndex.GetPassworldMediator_destroy);
                SendNotification(NotificationIndex.AlertMediator_Show_Message_Public, new AlertInfo(GATextManager.Instance.GetByID("220034"), str));
            }
        }

        /// <summary>
        /// Given to the success alert: it closes the recovery view and then opens the login view.
        /// </summary>
        private void Confirm()
        {
            SendNotification(NotificationIndex.GetPassworldMediator_destroy);
            SendNotification(NotificationIndex.LoginMediator_show);
        }
    }
}
