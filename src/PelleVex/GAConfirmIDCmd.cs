/*
 * Submits identity-verification data from the notification body to the support server and handles
 * the reply. The callback releases the mask and loading view and hides the verification view
 * whatever the result. On '0' it shows the server's error text. On '1' it stores the returned ID
 * card value on the player's info, refreshes the role info view and shows a confirmation alert
 * tied to destroying the verification view.
 */
using System;
using System.Collections.Generic;

using RenvoVio.BaseCom;
using RenvoVio.GameHall;

using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PelleVex
{
    public class GAConfirmIDCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            List<string> list = (List<string>)notification.Body;
            GAUIMask.InstanceVar.Func_Lock("confirm id", 30);
            GAUILoading.InstanceVar.Func_Show("confirm id");
            SupportConnect.SendToSupportServer(DataCommand.OrDerIdentityapproval, list, CallBack);
        }

        private void CallBack(char ch, string str)
        {
            GAUIMask.InstanceVar.Func_UnLock("confirm id");
            GAUILoading.InstanceVar.Func_Hide("confirm id");
            SendNotification(NotificationIndex.IDVersificationMediatorHide);
            // Results other than '0' and '1' show nothing, but the verification view has already
            // been hidden above.
            if (ch == '0')
            {
                SendNotification(NotificationIndex.AlertMediator_Show_Message_Public, new AlertInfo(GATextManager.Instance.GetByID("260008"), str));
            }
            else if (ch == '1')
            {
                // The reply is comma-separated and the ID card value is field index 1, so it needs
                // at least two fields; "x,123" stores "123".
                string[] arrTemp = str.Split(',');
                PlayerProxy proxy = Facade.RetrieveProxy(NotificationIndex.PlayerProxy_Name) as PlayerProxy;
                proxy.MyInfo.IDCardVar = arrTemp[1];
                SendNotification(NotificationIndex.UserInfoMediator_update_role_info);
                SendNotification(NotificationIndex.AlertMediator_Show_Message_Public, new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("200071"), CloseIDVerification));
            }
        }

        /// <summary>
        /// Given to the success alert, so the verification view is destroyed through that alert
        /// rather than right after the reply.
        /// </summary>
        private void CloseIDVerification()
        {
            SendNotification(NotificationIndex.IDVersificationMediatorDestroy);
        }
    }
}
