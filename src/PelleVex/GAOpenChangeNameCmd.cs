/*
 * Fetches a random name from the support server before opening the change-name view. The request
 * carries one "0" value. The reply callback unlocks the mask and hides the loading view. It then
 * shows the server's message on '0' or, for any other result, stores the returned name in the
 * change-name proxy and shows the view.
 */
using System.Collections.Generic;

using RenvoVio.BaseCom;
using RenvoVio.GameHall;

using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PelleVex
{
    public class GAOpenChangeNameCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            List<string> list = new List<string>();
            list.Add("0");
            SupportConnect.SendToSupportServer(DataCommand.GETRODOMNAME, list, OnGetUserNameCallback);
            GAUIMask.InstanceVar.Func_Lock("open change name", 30);
            GAUILoading.InstanceVar.Func_Show("open change name");
        }

        private void OnGetUserNameCallback(char result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock("open change name");
            GAUILoading.InstanceVar.Func_Hide("open change name");
            if (result == '0')
            {
                SendNotification(NotificationIndex.AlertMediator_Show_Message_Public, new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
            else
            {
                // Every result other than '0' counts as success here, not only '1'; the name is
                // stored before the show notification is sent.
                GAChangeNameProxy proxy = Facade.RetrieveProxy(NotificationIndex.ChangeNameProxy_Name) as GAChangeNameProxy;
                proxy.SavePlayerRandomName(msg);
                SendNotification(NotificationIndex.ChangeNameMediator_Show);
            }
        }
    }
}
