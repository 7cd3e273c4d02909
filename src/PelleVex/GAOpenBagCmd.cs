/*
 * Opens the backpack. Execute caches the backpack proxy, locks the UI under "BackPackProxy" and
 * requests the item list from the support server. The callback unlocks first. On '1' it has the
 * proxy parse the data, shows the panel and pushes the static item collection; on '0' it alerts
 * with the server text.
 */
namespace PelleVex
{
    using RenvoVio.BaseCom;
    using RenvoVio.GameHall;
    using PureMVC.Interfaces;
    using PureMVC.Patterns;

    public class GAOpenBagCmd : SimpleCommand
    {
        private GABackPackProxy backproxy;
        public override void Execute(INotification notification)
        {
            // Kept in a field because GetInitDataCallBack runs later and needs the same proxy.
            this.backproxy = GameFacade.Instance.RetrieveProxy("BackPackProxy") as GABackPackProxy;
            GAUIMask.InstanceVar.Func_Lock("BackPackProxy", 10);
            GAUILoading.InstanceVar.Func_Show("BackPackProxy");
            SupportConnect.SendToSupportServer(RenvoVio.BaseCom.DataCommand.GETUsItemList, null, new SupportConnCallBack(this.GetInitDataCallBack));
        }

        private void GetInitDataCallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock("BackPackProxy");
            GAUILoading.InstanceVar.Func_Hide("BackPackProxy");
            if (re_result == '1')
            {
                this.backproxy.ParsingData();
                // The show notification goes out before DataInit, so the items follow an already
                // shown panel.
                base.SendNotification("BackPackMediatorShowUI");
                base.SendNotification("BackPackMediatorDataInit", GABackPackProxy._items);
            }
            if (re_result == '0')
            {
                base.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
        }
    }
}
