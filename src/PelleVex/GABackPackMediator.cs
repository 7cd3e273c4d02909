/*
 * Mediator for the backpack window in a PureMVC setup: it builds the GABackPackView, attaches
 * handlers to the view's events, and turns clicks into notifications or into calls on proxies
 * fetched from GameFacade. Selecting an item records _goodsIndex and _currselectitem, which later
 * buy, exchange, give and log actions read, so ItemSelect has to run before them. Confirmation
 * dialogs go out as AlertInfo notifications whose confirm callbacks make the proxy calls.
 * HandleNotification drives the view from load and show through data refresh to destroy.
 */
using PelleVex;
using PureMVC.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// 背包中介者
    /// </summary>
    public class GABackPackMediator : GAMediatorBase
    {
        /// <summary>
        /// NAME registers this mediator and also keys the UI mask lock released on DESTROY.
        /// </summary>
        public const string NAME = "BackPackMediator";
        public const string LOAD = "BackPackMediatorLoad";
        public const string HIDE = "BackPackMediatorHide";
        public const string LOG = "BackPackMediatorLog";
        public const string SAFEBOX = "BackPackMediatorSafeBox";
        /// <summary>
        /// 关闭
        /// </summary>
        public const string BACKOFF = "BackPackMediatorBackOff";
        /// <summary>
        /// 显示背景包
        /// </summary>
        public const string SHOW = "BackPackMediatorShowUI";
        /// <summary>
        /// 摧毁
        /// </summary>
        public const string DESTROY = "BackPackMediatordestroy";
        /// <summary>
        /// 初始化背包数据
        /// </summary>
        public const string DATAINIT = "BackPackMediatorDataInit";
        /// <summary>
        /// 刷新显示对应背包的对应物品
        /// </summary>
        public const string REFRESH = "BackPackMediatorRefresh";
        /// <summary>
        /// 重新更新数据
        /// </summary>
        public const string DATAREFRESH = "BackPackMediatorDataRefresh";
        /// <summary>
        ///  显示好友列表
        /// </summary>
        public const string SHOWFRIENDS = "BackPackMediatorShowFriends";
        /// <summary>
        /// 显示赠送页面
        /// </summary>
        public const string SHOWGIVENUM = "BackPackMediatorShowGiveNum";
        /// <summary>
        /// 传送获取的好友信息
        /// </summary>
        public const string SAVEFRIENDINFO = "BackPackMediatorSaveFriendInfo";
        /// <summary>
        /// 取消赠送道具页面
        /// </summary>
        public const string CLOSEGIVEPAGE = "BackPackMediatorCloseGivePage";
        /// <summary>
        /// 关闭断开箱子的页面
        /// </summary>
        public const string CLOSEUSEBOXPAGE = "BackPackMediatorclose use box page";

        public event Action loadFinish;
        /// <summary>
        /// The selected item's GameObject name parsed as an int; it is handed to the view on
        /// DATAINIT and reset to 0 on DESTROY.
        /// </summary>
        private int _currselectitem = 0;

        public static string box_base_url = "http://203.0.113.5/log/box_log.asp";

        /// <summary>
        /// Parsed from the selected GAItemInfo.indexVar; buy, exchange, give, the give page and the
        /// log lookup all act on this value.
        /// </summary>
        private int _goodsIndex;

        /// <summary>
        /// 使用宝箱是选择断开的下标  "0"：断开道具     "1":断开宝箱
        /// </summary>
        private string selectUseIndex;
        public GABackPackMediator() : base(NAME)
        {
            // Starts as "0" until a box-use button picks another option.
            selectUseIndex = "0";
        }

        public override void OnRegister()
        {
            base.OnRegister();

        }

        /// <summary>
        /// Hides the base property to give the view its own type; the getter casts m_viewComponent,
        /// so it returns null once DESTROY has cleared it.
        /// </summary>
        public new GABackPackView ViewComponent
        {
            get { return (GABackPackView)m_viewComponent; }
            set { base.m_viewComponent = value; }
        }
        /// <summary>
        /// Builds a fresh view from the BackPack UI asset and attaches this mediator's handlers
        /// before Func_Show, so view events raised from then on reach it; base.Func_Init runs last.
        /// </summary>
        public override void Func_Init()
        {
            ViewComponent = new GABackPackView(GAAssetsManager.Instance.GetUIAsset(GAUILib.BackPack));
            ViewComponent.loadFinish += Func_LoadFinish;
            ViewComponent.backVar += BackOffEvent;
            ViewComponent.openlogVar += Func_OpenLogPage;
            ViewComponent.opensafeboxVar += Func_OpenSafeBox;
            ViewComponent.useBoxPropsVar += Func_UseBoxProps;
            ViewComponent.itemeventVar += ItemSelect;
            ViewComponent.friendsnextVar += FriendsNext;
            ViewComponent.givebtnVar += GiveBtn;
            ViewComponent.buttonEvent += ButtonEvent;
            ViewComponent.Func_Show();

            base.Func_Init();
        }

        protected override void Func_LoadFinish()
        {
            // Outside listeners on loadFinish are told before the base class finishes its own load
            // handling.
            if (loadFinish != null)
            {
                loadFinish();
            }
            base.Func_LoadFinish();
        }

        /// <summary>
        /// 打开日志页面
        /// </summary>
        /// <param name="go">Go.</param>
        public void Func_OpenLogPage(GameObject go)
        {
            string title = go.transform.Find("text").GetComponent<UILabel>().text;
            // The clicked button's child "text" label becomes the title stored on
            // GALogProxy.titel.
            GALogProxy.titel = go.transform.Find("text").GetComponent<UILabel>().text;
            string id = _goodsIndex.ToString();

            int t_index = Convert.ToInt32(id);

            // Indexes above 3 go to the log proxy's SendBuYuDaoJuLog, and 0 to 3 pick a fixed log
            // type; for example, a selected index of 2 sends open_log with LogType.dekaronR.
            if (t_index > 3)
            {
                GALogProxy t_lgP = GameFacade.Instance.RetrieveProxy(GALogProxy.NAME) as GALogProxy;
                t_lgP.SendBuYuDaoJuLog(id);           
            }
            else
            {
                Func_SenLog(id);
            }
      
        }

        void Func_SenLog(string id)
        {
            // Ids "0" to "3" map to a LogType carried by an open_log notification, and any other
            // id sends nothing.
            switch (id)
            {
                case "0":
                    SendNotification("open_log", GALogProxy.LogType.pangxie);
                    break;
                case "1":
                    SendNotification("open_log", GALogProxy.LogType.bisai);
                    break;
                case "2":
                    SendNotification("open_log", GALogProxy.LogType.dekaronR);
                    break;
                case "3":
                    SendNotification("open_log", GALogProxy.LogType.dekaronG);
                    break;
                case "4":
                    break;
            }
        }

        /// <summary>
        /// 打开保险箱
        /// </summary>
        /// <param name="go">Go.</param>
        public void Func_OpenSafeBox(GameObject go)
        {
            SendNotification("SafeBoxMediatorShowUI");
        }

        /// <summary>
        /// 使用宝箱时的断开道具按钮回调
        /// </summary>
        /// <param name="go"></param>
        public void Func_UseBoxProps(GameObject go)
        {
            string temp = string.Empty;

            // The parent object's name tells which option was clicked: "0" or "1" sets
            // selectUseIndex and picks the text inserted into message 100104, while any other name
            // leaves selectUseIndex as it was and inserts an empty string.
            switch (go.transform.parent.name)
            {
                case "0":
                    selectUseIndex = "0";
                    temp = GATextManager.Instance.GetByID("100107");
                    break;
                case "1":
                    selectUseIndex = "1";
                    temp = GATextManager.Instance.GetByID("100108");
                    break;
            }

            // Func_UseBoxConfirm reads selectUseIndex only after the user confirms, so the value
            // set above is what it uses.
            SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("100103")
                        , GATextManager.Instance.GetByID("100104", temp)
                        , GATextManager.Instance.GetByID("100105")
                        , GATextManager.Instance.GetByID("100106")
                        , Func_UseBoxCancle, Func_UseBoxConfirm, BtnColor.red, BtnColor.green));
        }

        /// <summary>
        /// 断开宝箱的取消按钮回调
        /// </summary>
        private void Func_UseBoxCancle()
        {

        }

        /// <summary>
        /// 断开宝箱的确认回调
        /// </summary>
        private void Func_UseBoxConfirm()
        {
            GABackPackProxy t_proxy = GameFacade.Instance.RetrieveProxy("BackPackProxy") as GABackPackProxy;

            // Example: selectUseIndex "0" sends "1", and "1" sends "0"; any value other than "0"
            // also sends "0".
            string t_stringIndex = selectUseIndex == "0" ? "1" : "0";   //使用的道具需与断开的道具类型相反

            // Item "3" is the same index that Use answers by opening the box-use page.
            t_proxy.UseBox("3", t_stringIndex);
        }

        /// <summary>
        /// 选择物品类型
        /// </summary>
        /// <param name="go">Go.</param>
        public void ItemSelect(GameObject go)
        {
            // A null go ends the call with no notification and no change to the stored selection.
            if (go == null)
            {
                return;
            }
            // The item data travels as the listener's parameter, and REFRESH sends it to the view
            // before the indexes are stored.
            GAItemInfo type = UIEventListener.Get(go).parameter as GAItemInfo;
            SendNotification(REFRESH, type);

            // Both parses throw FormatException on a non-numeric object name or indexVar, and by
            // then REFRESH has already been sent.
            _currselectitem = int.Parse(go.name);
            _goodsIndex = int.Parse(type.indexVar);
        }

        /// <summary>
        /// 退回事件
        /// </summary>
        private void BackOffEvent()
        {
            // The view's item state is reset before DESTROY tears the view down.
            ViewComponent.Func_SetItemInit();
            SendNotification(DESTROY);
        }

        private void FriendsNext(GameObject go)
        {
            GABackPackProxy proxy = GameFacade.Instance.RetrieveProxy("BackPackProxy") as GABackPackProxy;
        }

        private void ButtonEvent(GABackPackView.BtnEvent btnEvent)
        {
            // Each button passes its item's indexVar, and Buy and Explain also take the GAItemInfo
            // for their dialog text; unmatched button types are ignored.
            switch (btnEvent.btnType)
            {
                case GABackPackView.BtnType.Buy:
                    Buy(btnEvent.itemInfo.indexVar, btnEvent.itemInfo);
                    break;
                case GABackPackView.BtnType.Explain:
                    Explain(btnEvent.itemInfo.indexVar, btnEvent.itemInfo);
                    break;
                case GABackPackView.BtnType.Send:
                    send(btnEvent.itemInfo.indexVar);
                    break;
                case GABackPackView.BtnType.Use:
                    Use(btnEvent.itemInfo.indexVar);
                    break;
            }
        }

        private void Cancle()
        {

        }

        /// <summary>
        /// Confirm callback of the alert in Use case "0"; it calls the mall proxy's
        /// Send_EXm_PxToDou with "0".
        /// </summary>
        private void ConfirmEXPxToDou()
        {
            GAMallProxy tProxy = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;

            tProxy.Send_EXm_PxToDou("0");
        }

        #region typeevent
        /// <summary>
        /// 点击使用按钮供点选使用道具
        /// </summary>
        /// <param name="goodsIndex">商品index</param>
        public void Use(string goodsIndex)
        {
            // Only "0" and "3" act, and other indices do nothing.
            switch (goodsIndex)
            {
                case "0":
                    // The backpack is destroyed first, so the alert or gift page opens with the
                    // backpack already closed.
                    SendNotification(DESTROY);
                    // Text entry 260019 works as a switch: when it reads "1" a confirmation alert
                    // with ConfirmEXPxToDou is shown, otherwise an "open gift" notification goes
                    // out.
                    if (GATextManager.Instance.GetByID("260019").Equals("1"))
                    {
                        SendNotification("AlertMediatorshow_message_public", new AlertInfo(
                            GATextManager.Instance.GetByID("120108"),
                            GATextManager.Instance.GetByID("120109")
                            , GATextManager.Instance.GetByID("120111"),
                            GATextManager.Instance.GetByID("120110"), Cancle, ConfirmEXPxToDou, BtnColor.red, BtnColor.green));

                    }
                    else
                    {
                        SendNotification("open gift");
                    }
                    break;
                case "3":
                    // Null is passed because the view method is called directly here, not from a
                    // click.
                    ViewComponent.Func_UseBoxProps(null);
                    break;
            }

        }

        #endregion

        /// <summary>
        /// 点选赠送按钮之后
        /// 赠送给好友的道具index
        /// </summary>
        /// <param name="goodsIndex">道具物品index</param>
        private void send(string goodsIndex)
        {
            GABackPackProxy proxy = GameFacade.Instance.RetrieveProxy("BackPackProxy") as GABackPackProxy;
            // GiveCheck gets the button's own index, while GiveBtn sends _goodsIndex.
            proxy.GiveCheck(goodsIndex);
        }

        /// <summary>
        /// 购买按钮的点击响应
        /// </summary>
        /// <param name="goodsIndex"></param>
        private void Buy(string goodsIndex, GAItemInfo info)
        {
            string t_pirce = string.Empty;
            // The money price wins over the diamond price: buy_price_moneyVar 500 gives "500快乐豆",
            // money 0 with diamond 20 gives "20钻石", and both 0 leave the price text empty.
            if (info.buy_price_moneyVar > 0)
                t_pirce = info.buy_price_moneyVar + "快乐豆";
            else if (info.buy_price_diamondVar > 0)
                t_pirce = info.buy_price_diamondVar + "钻石";

            // Message 100144 is filled with group number, name and price; confirming calls GoBuy,
            // and cancelling runs the empty Func_UseBoxCancle.
            SendNotification("AlertMediatorshow_message_public", new AlertInfo
                (GATextManager.Instance.GetByID("100138"),
                GATextManager.Instance.GetByID("100144", info.group_numVar.ToString(), info.g_nameVar, t_pirce),
                 GATextManager.Instance.GetByID("100139"),
                 GATextManager.Instance.GetByID("100141"), Func_UseBoxCancle, GoBuy, BtnColor.red, BtnColor.green));
        }

        private void GoBuy()
        {
            GABackPackProxy proxy = GameFacade.Instance.RetrieveProxy("BackPackProxy") as GABackPackProxy;
            // Buys the item at _goodsIndex from the last ItemSelect, not the goodsIndex passed to
            // Buy.
            proxy.SendBuy(_goodsIndex.ToString());
        }

        /// <summary>
        /// 物品兑换按钮的点击响应
        /// </summary>
        /// <param name="goodsIndex"></param>
        private void Explain(string goodsIndex, GAItemInfo info)
        {
            // Same dialog shape as Buy without a price; confirming calls GoExplain, which sends
            // _goodsIndex.
            SendNotification("AlertMediatorshow_message_public", new AlertInfo
              (GATextManager.Instance.GetByID("100138")
                , GATextManager.Instance.GetByID("100150", info.group_numVar.ToString(), info.g_nameVar)
                 , GATextManager.Instance.GetByID("100139")
                 , GATextManager.Instance.GetByID("100140")
                 , Func_UseBoxCancle, GoExplain, BtnColor.red, BtnColor.green));

        }

        private void GoExplain()
        {
            GABackPackProxy t_GAProxy = GameFacade.Instance.RetrieveProxy("BackPackProxy") as GABackPackProxy;
            t_GAProxy.SendExplain(_goodsIndex.ToString());
        }

        private void GiveBtn(GameObject go)
        {
            GABackPackProxy proxy = GameFacade.Instance.RetrieveProxy("BackPackProxy") as GABackPackProxy;
            // Gives the item at _goodsIndex from the last ItemSelect to friends.
            proxy.GiveFriends(_goodsIndex.ToString());
        }

        public override IList<string> ListNotificationInterests()
        {
            // Names listed here that have no case below, such as LOG, BACKOFF, SAFEBOX and
            // SHOWFRIENDS, fall to default and are ignored.
            return new List<string>() {
            LOAD,LOG,BACKOFF,SHOW,DESTROY,SAFEBOX,DATAINIT,REFRESH,DATAREFRESH,SHOWFRIENDS,SHOWGIVENUM
            ,SAVEFRIENDINFO,CLOSEGIVEPAGE,CLOSEUSEBOXPAGE,HIDE
        };
        }

        public override void HandleNotification(INotification notification)
        {
            // While the base class is waiting, SHOW also starts Func_Init, and every notification,
            // SHOW included, is queued with Func_Enqueue instead of handled.
            if (waiting)
            {
                if (notification.Name.Equals(SHOW))
                {
                    Func_Init();
                }
                Func_Enqueue(notification);
                return;
            }
            switch (notification.Name)
            {
                case LOAD:
                    Func_Init();
                    break;
                // Cases that call ViewComponent need a live view; after DESTROY it stays null
                // until LOAD, or SHOW while waiting, builds a new one.
                case SHOW:
                    ViewComponent.Func_ShowUI();
                    break;
                case DESTROY:
                    // Resetting the selection means the next DATAINIT is passed 0.
                    _currselectitem = 0;
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_Destroy();
                        ViewComponent = null;
                    }
                    // Releases the UI mask lock held under NAME, whether or not a view existed.
                    GAUIMask.InstanceVar.Func_UnLock(NAME);
                    break;
                case DATAINIT:
                    // The body must be a Dictionary<string, GAItemInfo>, or the cast throws
                    // InvalidCastException.
                    ViewComponent.Func_BackPackDataInit((Dictionary<string, GAItemInfo>)notification.Body, _currselectitem);
                    break;
                case REFRESH:
                    ViewComponent.Func_RefreshData((GAItemInfo)notification.Body);
                    break;
                case HIDE:
                    ViewComponent.Func_Hide();
                    break;
                case DATAREFRESH:
                    GABackPackProxy p = GameFacade.Instance.RetrieveProxy("BackPackProxy") as GABackPackProxy;
                    // Only the proxy is asked to refresh, so this case makes no ViewComponent
                    // call.
                    p.RefreshData();
                    break;
                case SHOWGIVENUM:
                    // The give page is built for _goodsIndex before the friends page is set up.
                    ViewComponent.Func_InitGivePage(_goodsIndex);
                    ViewComponent.Func_InitFriendsPage();
                    break;
                case SAVEFRIENDINFO:
                    ViewComponent.Func_SaveFriendInfo(notification.Body.ToString());
                    break;
                case CLOSEGIVEPAGE:
                    ViewComponent.Func_CloseGivePage(null);
                    break;
                case CLOSEUSEBOXPAGE:
                    ViewComponent.Func_CloseUseBoxPage();
                    break;
                default:
                    break;
            }
        }
    }
}
