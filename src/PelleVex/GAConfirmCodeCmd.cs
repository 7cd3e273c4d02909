/*
 * Sends the strings in the notification body to the support server as a phone-confirmation
 * request, with the UI masked and a loading view shown while it waits. The reply releases both
 * under the same "confirm code" key. A '1' result advances the password-recovery view; any other
 * result hides it and shows the server's text in an alert.
 */
using System;
using System.Collections.Generic;

using RenvoVio.BaseCom;
using RenvoVio.GameHall;

using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PelleVex
{
    public class GAConfirmCodeCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            List<string> list = (List<string>)notification.Body;
            SupportConnect.SendToSupportServer(DataCommand.ConfirmPhone, list, CallBack);
            GAUIMask.InstanceVar.Func_Lock("confirm code", 40);
            GAUILoading.InstanceVar.Func_Show("confirm code");
        }

        private void CallBack(char ch, string str)
        {
            GAUIMask.InstanceVar.Func_UnLock("confirm code");
            GAUILoading.InstanceVar.Func_Hide("confirm code");
            if (ch.Equals('1'))
            {
                SendNotification("GetPassworldMediatorfinish");
            }
            else
            {
                SendNotification("GetPassworldMediatorhide");
                SendNotification(NotificationIndex.AlertMediator_Show_Message_Public, new AlertInfo(GATextManager.Instance.GetByID("260008"), str));
            }
        }
    }
}
