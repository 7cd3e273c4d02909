/*
 * A PureMVC proxy for the player's VIP month card that reads the card fresh from GameClient and
 * handles the daily reward claim. GetEveryDayMoney locks the UI and shows loading, both keyed by
 * NAME, then sends QUERY_VIP_MONTH_CARD with argument "2". Its callback releases both and either
 * alerts the server message or sends notifications that refresh role info, the room list and the
 * lobby month card state before showing the reward. OnMonthCardCzSucess shows a purchase
 * confirmation whose acknowledgement closes the store and sends "openmonthcard".
 */
using System.Collections.Generic;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using GameClient = RenvoVio.GameHall.GameClient;
using PureMVC.Patterns;

namespace PelleVex
{
    public class GAMonthCardProxy : Proxy
    {
        /// <summary>
        /// Hides the base NAME and serves both as the facade lookup key and as the owner key for
        /// the UI lock and loading indicator.
        /// </summary>
        public new const string NAME = "MonthCardProxy";

        /// <summary>
        /// The registered name repeats the NAME literal, so RetrieveProxy(NAME) finds this
        /// instance.
        /// </summary>
        public GAMonthCardProxy()
            : base("MonthCardProxy")
        {
        }

        public bool IsVipCardGetMoney
        {
            get
            {
                // True only when a card exists, at least one day is left and today_money is 0.
                if (null != Vipcard)
                    return Vipcard.left_day > 0 && Vipcard.today_money == 0;
                return false;
            }
        }

        /// <summary>
        /// Nothing is cached, so each read reflects what GameClient holds at that moment, and
        /// callers check it for null.
        /// </summary>
        public VipMonthCard Vipcard
        {
            get
            {
                return GameClient.GetVipMonthCard();
            }
        }

        public void GetEveryDayMoney()
        {
            GAUIMask.InstanceVar.Func_Lock(NAME, 30);
            GAUILoading.InstanceVar.Func_Show(NAME);
            var jin = new List<string>();
            jin.Add("2");
            SupportConnect.SendToSupportServer(DataCommand.QUERY_VIP_MONTH_CARD, jin, OnGetVipMonthCardEdayMoney);
        }

        /// <summary>
        /// '0' alerts the server message and '1' runs the success path; any other result only
        /// releases the lock and loading.
        /// </summary>
        private void OnGetVipMonthCardEdayMoney(char result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            if (result == '0')
            {
                SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("110085"), msg));
            }
            else if (result == '1')
            {
                SendNotification("update role info");
                SendNotification("RoomMediatorRefresh_GameRoomList");
                SendNotification("LobbyMediatorSetMonthCard", false);
                // The reward shown is day_money as read from the card at callback time, shortened
                // by TarnsFormNum; confirming the alert runs GetDayMoneyOk.
                SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("110086"), GATextManager.Instance.GetByID("110087", TarnsFormNum(Vipcard.day_money)), GATextManager.Instance.GetByID("110088"), GetDayMoneyOk));
            }
        }

        private void GetDayMoneyOk()
        {
            SendNotification("AlertMediatordealfinishcallback");
        }

        /// <summary>
        /// Shortens a coin amount by its printed length, so a minus sign or decimals count too.
        /// Under 5 characters it is returned as is (9999 -&gt; "9999"); 5 to 8 characters are
        /// divided by 10000 with text 260003 (12345 -&gt; "1.2345"); longer values are divided by
        /// 100000000 with text 260004.
        /// </summary>
        public string TarnsFormNum(double var)
        {
            var length = var.ToString().Length;
            if (length < 5)
                return var.ToString();
            if (length >= 5 && length < 9)
            {
               var VAR = var / 10000d;
                return VAR.ToString() + GATextManager.Instance.GetByID("260003");
            }
           var scaled = var / 100000000d;
            return scaled.ToString() + GATextManager.Instance.GetByID("260004");
        }

        public void OnMonthCardCzSucess()
        {
            // The text takes both first_money and day_money; confirming runs Iknow.
            SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("110089"), GATextManager.Instance.GetByID("110090", TarnsFormNum(Vipcard.first_money), TarnsFormNum(Vipcard.day_money)), GATextManager.Instance.GetByID("110091"), Iknow));
        }

        private void Iknow()
        {
            SendNotification("StoreMediatordestroy");
            SendNotification("openmonthcard");
        }
    }
}
