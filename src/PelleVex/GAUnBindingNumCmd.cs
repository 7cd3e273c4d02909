/*
 * Command that unbinds the player's phone number. It sends "1" and the key and value from the
 * notification to the support server, then locks the UI. On success it stores the returned phone,
 * shows a confirmation and resets the binding timer; on failure it forwards the server text to the
 * binding mediator.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using RenvoVio.GameHall;
using RenvoVio.BaseCom;
using System.Collections.Generic;

namespace PelleVex {
    public class GAUnBindingNumCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            // The notification body must be a KeyValuePair<string, string>, or the cast throws.
            var value = (KeyValuePair<string, string>)notification.Body;
            var getInfo = new List<string>();
            getInfo.Add("1");
            getInfo.Add(value.Key);
            getInfo.Add(value.Value);
            SupportConnect.SendToSupportServer(DataCommand.UnbundlePhone, getInfo, CallBack);
            // Uses the "unbinding num" key with a 30 limit, and CallBack releases the same key.
            GAUIMask.InstanceVar.Func_Lock("unbinding num", 30);
            GAUILoading.InstanceVar.Func_Show("unbinding num");
        }

        private void CallBack(char ch, string str)
        {
            GAUIMask.InstanceVar.Func_UnLock("unbinding num");
            GAUILoading.InstanceVar.Func_Hide("unbinding num");
            if (ch.Equals('1'))
            {
                // On success str is comma-separated, and the new phone value is its second field.
                var strings = str.Split(',');
                PlayerProxy proxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
                proxy.MyInfo.PhoneVar = strings[1];
                SendNotification("AlertMediatorshow_message_public",
                    new AlertInfo(GATextManager.Instance.GetByID("200056"),
                    GATextManager.Instance.GetByID("200057"), CloseBinding));
                // Clears the binding mediator's countdown so a new code can be requested.
                GABindingNumMediator.CurTimeVar = 0;
                GameFacade.Instance.SendNotification("update role info");
            }
            else 
            {
                SendNotification("BindingNumMediatorshow result", str);
            }
        }

        private void CloseBinding()
        {
            SendNotification("BindingNumMediatordestroy");
        }
    }
}
