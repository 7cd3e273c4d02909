/*
 * Opens the award panel. Execute asks the support server for the available-activity list for
 * GlobalVar.GAME_ID, then locks the UI under "opengetaward" with a value of 30 while waiting. The
 * callback always releases that key. On '0' it shows the server message in a public alert; on '1'
 * it loads the award proxy and shows the award mediator.
 */
namespace PelleVex
{
    using RenvoVio.BaseCom;
    using RenvoVio.GameHall;
    using PureMVC.Interfaces;
    using PureMVC.Patterns;
    using System.Collections.Generic;


    public class GAOpenAwardCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            List<string> loginitems = new List<string>(5);
            loginitems.Add(GlobalVar.GAME_ID);
            SupportConnect.SendToSupportServer(DataCommand.AVAILIABLEACTIVITYLISTS, loginitems, new SupportConnCallBack(this.On_GetAwardList));
            GAUIMask.InstanceVar.Func_Lock("opengetaward", 30);
            GAUILoading.InstanceVar.Func_Show("opengetaward");
        }

        private void On_GetAwardList(char result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock("opengetaward");
            GAUILoading.InstanceVar.Func_Hide("opengetaward");
            if (result == '0')
            {
                base.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
            else if (result == '1')
            {
                GAAwardProxy proxy = GameFacade.Instance.RetrieveProxy("AwardProxy") as GAAwardProxy;
                // Filled only on '1'; any result other than '0' or '1' just unlocks and shows
                // nothing.
                proxy.awardList = AwardList.GetAwardList(0);
                base.SendNotification("AwardMediatorshow");
            }
        }
    }
}
