/*
 * Connects the mall screen (GAMallView) with GAMallProxy through PureMVC notifications. Func_Init
 * builds the view from the Mall UI asset and subscribes handlers to its events. Each view event
 * becomes a proxy request: goods list, detail, exchange, addresses, orders, shop choice or bean
 * exchange. Proxy results come back as notifications that HandleNotification turns into panel
 * changes. State shared between steps lives in static GAMallProxy fields (detail, goodsexchange,
 * shoplevel, EXPxToDouID) and in the view's page, category and sorting values. An exchange runs
 * from item selection to detail, then through the phone-binding check to Func_SendGoods_Exchange,
 * which branches on the prize type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PelleVex
{
    public class GAMallMediator : GAMediatorBase
    {
        /// <summary>
        /// Hides the base NAME. It is passed to the base constructor and used as the key when
        /// DESTROY unlocks GAUIMask.
        /// </summary>
        new public const string NAME = "MallMediator";

        //notification command
        new public const string LOAD = "MallMediatorLoad";
        /// <summary>
        /// Each constant's value is the notification name. A name reaches HandleNotification only
        /// if ListNotificationInterests also returns it, so a new constant must be added there as
        /// well.
        /// </summary>
        new public const string SHOW = "MallMediatorShowUI";
        public const string INITMAINDATA = "MallMediatorInitMainData";
        new public const string DESTROY = "MallMediatorDestroy";
        public const string HIDE = "MallMediatorHide";
        public const string GETGOODSLIST = "MallMediatorGetGoodsList";
        public const string DETAIL = "MallMediatorDetail";
        public const string SHOWMAINPANEL = "MallMediatorShowMainPanel";
        public const string SHOWNULLPANEL = "MallMediatorShowNullPanel";
        public const string SHOWUIBANGDING = "MallMediatorShowBangding";

        //address proto
        public const string GETADRESSLIST = "MallMediatorGetAdresLlist";
        public const string DELETEADDRESS = "MallMediatorDeleteAddress";
        public const string NEWADDRESS = "MallMediatorNewAddress";
        public const string MODIFYADDRESS = "MallMediatorModifyAddress";

        //Mall panel
        public const string SHOWSCANNINGPANEL = "MallMediatorShwoScanningPanel";
        public const string SHOWSCANNINGSUCCESSFULPANEL = "MallMediatorShowScanningSuccessfulPanel";
        public const string SHOWQQINPUTPANEL = "MallMediatorShowQQInputPanel";
        public const string SHOWPAYINPUTPANEL = "MallMediatorShowPayInputPanel";
        public const string SHOWPHONEINPUTPANEL = "MallMediatorShowPhoneInputPanel";
        public const string SHOWVIRTUALSUCCESSFUPANEL = "MallMediatorShowVirtualSuccessfulPanel";
        public const string SHOWMODIFYADDRESSPANEL = "MallMediatorShowModifyAddressPanel";
        public const string SHOWNEWADRESSPANEL = "MallMediatorShowNewAddressPanel";
        public const string SHOWCONSIGNEEINFOPANEL = "MallMediatorShowConsigneeInfoPanel";
        public const string GETGOODSEXCHANGE = "MallMediatorGetGoodsExchange";
        public const string GENERATEORDERS = "MallMediatorGenerateorders";
        public const string SETCURRMAINPAGEINDEX = "MallMediatorSetCurrmainpageIndex";
        public const string SHOWORDERCONFIRMPANEL = "MallMediatorShowOrderConfirmPanel";
        public const string SHOWORDERLISTPANEL = "MallMediatorShowOrderListPanel";
        public const string SHOWENTITYSHOPCONFIRMPANEL = "MallMediatorShowEntityShopConfirmPanel";
        public const string SHOWENTITYSUCCESSFYLRMPANEL = "MallMediatorEntityShopSuccessfulPanel";
        public const string GETGOODSEXPRESSINFO = "MallMediatorGet_Goods_Express_Info";
        /// <summary>
        /// A different notification from GENERATEORDERS. GENERATEORDERS only shows the
        /// generate-orders panel, while this one reloads the full goods list and then requests the
        /// order list.
        /// </summary>
        public const string GENRATEORDERS = "MallMediatorGenRateorders";
        public const string REFRESHINVENTORY = "MallMediatorRefreshInventory";
        public const string GETINVENTORY = "MallMediatorGetInventory";
        public const string ROTATE = "MallMediatorRotate";
        public const string FINISHDATA = "MallMediatorfinish data";
        public const string BEANTOCARD = "MallMediatorbeantocard";
        public const string BEANTODIAMOND = "MallMediatorbeantodiamond";
        public const string SHOWCHOICELATELYSHOPPAGE = "MallMediatorShowChoiceLatelyShopPage";
        public const string SHOWCHOICELISTSHOPPAGE = "MallMediatorShowChoiceListShopPage";
        public const string SHOWCHOICEAREALIST1PAGE = "MallMediatorShowChoiceAreaList1Page";
        public const string SHOWCHOICELANDMARKLIST1PAGE = "MallMediatorShowChoicelandmarkList1Page";
        public const string SHOWCHOICELANDMARKLIST2PAGE = "MallMediatorShowChoicelandmarkList2Page";
        public const string CALLPHONE = "MallMediatorCallPhone";
        public const string SHOPADDRCALLBACK = "MallMediatorShopAdrCallBack";
        public const string AWARDINITDATA = "MallMediatorAwardInitData";
        public const string CLOSESHARETIPS = "MallMediatorCloseShareTips";
        public const string SETCURRPAGE = "MallMediatorSetCurrPage";
        public const string REFRESHCARBEXUSERINFO = "MallMediatorrefresh carb ex user info";//v5.7.0 刷新蟹币兑换用户信息

        /// <summary>
        /// Reassigned from the facade before almost every use, so it holds whatever the last
        /// handler fetched. DESTROY uses it without fetching and relies on an earlier handler
        /// having set it.
        /// </summary>
        private GAMallProxy proxy;
        private string ItemId;
        /// <summary>
        /// Carries the address id from the delete confirmation alert to Func_deleteaddress, because
        /// the alert's confirm callback takes no arguments.
        /// </summary>
        private string Address_ID;
        public GAMallMediator()
            : base(NAME)
        {
            ItemId = string.Empty;
            Address_ID = string.Empty;
        }

        #region notification events

        /// <summary>
        /// Raised by Func_LoadFinish when the view reports its load is done, before the base class
        /// runs its own handling.
        /// </summary>
        public event System.Action loadFinish;
        /// <summary>
        /// Raised once by Func_ClosePanel with the close result and then set to null, so a
        /// subscriber hears about at most one close per subscription.
        /// </summary>
        public event System.Action<bool> finish;

        #endregion

        #region override
        public override void OnRegister()
        {
            base.OnRegister();
        }

        /// <summary>
        /// Subscribes the handlers before calling Func_Show and base.Func_Init, so events the view
        /// raises from then on, including loadFinish, reach this mediator.
        /// </summary>
        public override void Func_Init()
        {
            // A new view is built from the Mall UI asset on each call. LOAD and a SHOW that
            // arrives while waiting both come through here.
            ViewComponent = new GAMallView(GAAssetsManager.Instance.GetUIAsset(GAUILib.Mall));
            //subscribe delegate method
            ViewComponent.loadFinish += Func_LoadFinish;
            ViewComponent.setcategoryVar += Func_SetCategorySelectedEvent;
            ViewComponent.setsortingVar += Func_SetSortingSelectedEvent;
            ViewComponent.selectitemVar += Func_SelectItemEvent;
            ViewComponent.secondsubmitVar += Func_Second_SubmitEvent;
            ViewComponent.newaddresssubmitVar += Func_SendNewAddress_SubmitEvent;
            ViewComponent.modifyaddresssubmitVar += Func_SendModifAddress_SubmitEvent;
            ViewComponent.sendmainpagerequestVar += Func_Send_MainPage_RequestDragEvent;
            ViewComponent.closeVar += Func_ClosePanel;
            ViewComponent.deleteaddressVar += Func_Send_DeleteAddressEvent;
            ViewComponent.selectaddressVar += Func_SelectAddressEvent;
            ViewComponent.ordersubimtVar += Func_OrderSubimtEvent;
            ViewComponent.scanningVar += Func_ScanningEvent;
            ViewComponent.qqsubimtVar += Func_QQSubimtEvent;
            ViewComponent.paysubimtVar += Func_PaySubimtEvent;
            ViewComponent.phonesubimtVar += Func_PhoneSubimtEvent;
            ViewComponent.generateorderseventVar += Func_GenerateOrdersEvent;
            ViewComponent.selectorderVar += Func_SelectOrdersEvent;
            ViewComponent.flicjingsubmitVar += Func_FlickingSubmitEvent;
            ViewComponent.getaddresslistVar += Func_Send_Goods_Address_List;
            ViewComponent.shownewaddressVar += Func_ShowNewAddress;
            ViewComponent.sharecircleVar += Func_ShareCircleBtn;
            ViewComponent.sharefriendsVar += Func_ShareFriendsBtn;
            ViewComponent.beantocard += Func_Beantocard;
            ViewComponent.beantodiamond += Func_BeanToDiamond;
            ViewComponent.selectexpxtodou += Func_SelectEXPxToDou;
            ViewComponent.selectexpxtodiamond += Func_SelectEXPxToDiamond;
            ViewComponent.getverification += Func_GetverCodeEvent;
            ViewComponent.choicelandmark += Func_ChoiceLandMarkEvent;
            ViewComponent.selectshop += Func_SelectShopEvent;
            ViewComponent.callphone += Func_CallPhone;
            ViewComponent.shopaddr_select += Func_Shopaddr_Select;
            ViewComponent.sharepastqqVar += Func_SharePasteQQ;
            ViewComponent.sharesavephotoVar += Func_ShareSavePhoto;
            ViewComponent.sharesavepictureVar += Func_ShareSavePicture;

            // Showing the view comes after all subscriptions and before base initialisation.
            ViewComponent.Func_Show();
            base.Func_Init();
        }

        /// <summary>
        /// Returns the notification names this mediator is routed. SHOWCONSIGNEEINFOPANEL has a
        /// case in HandleNotification but does not appear in this list.
        /// </summary>
        public override IList<string> ListNotificationInterests()
        {
            return new List<string>{SHOW,DESTROY,LOAD,DETAIL,SHOWMAINPANEL,
                SHOWNULLPANEL,DELETEADDRESS,GETGOODSLIST,GETADRESSLIST,SHOWUIBANGDING,
                SHOWQQINPUTPANEL,SHOWPAYINPUTPANEL,SHOWPHONEINPUTPANEL,SHOWVIRTUALSUCCESSFUPANEL,SHOWMODIFYADDRESSPANEL,
                SHOWNEWADRESSPANEL,NEWADDRESS,MODIFYADDRESS,SHOWSCANNINGPANEL,GETGOODSEXCHANGE,SETCURRMAINPAGEINDEX,GENERATEORDERS,
                SHOWORDERCONFIRMPANEL,SHOWORDERLISTPANEL,SHOWENTITYSHOPCONFIRMPANEL,SHOWENTITYSUCCESSFYLRMPANEL,
                GETGOODSEXPRESSINFO,SHOWSCANNINGSUCCESSFULPANEL,GENRATEORDERS,INITMAINDATA,REFRESHINVENTORY,GETINVENTORY,
                ROTATE,HIDE,FINISHDATA, BEANTOCARD, BEANTODIAMOND,SHOWCHOICELATELYSHOPPAGE,SHOWCHOICELISTSHOPPAGE,SHOWCHOICEAREALIST1PAGE,SHOWCHOICELANDMARKLIST1PAGE,
                SHOWCHOICELANDMARKLIST2PAGE,CALLPHONE,SHOPADDRCALLBACK,AWARDINITDATA,CLOSESHARETIPS,SETCURRPAGE,REFRESHCARBEXUSERINFO};
        }

        /// <summary>
        /// A typed view over the base m_viewComponent. A null value passes through the cast, which
        /// is why DESTROY can set null and later handlers can test ViewComponent != null.
        /// </summary>
        public new GAMallView ViewComponent
        {
            get { return (GAMallView)m_viewComponent; }
            set { m_viewComponent = value; }
        }

        /// <summary>
        /// Wired to the view's loadFinish in Func_Init. It notifies external listeners first and
        /// then lets the base class finish its handling.
        /// </summary>
        protected override void Func_LoadFinish()
        {
            if (loadFinish != null)
            {
                loadFinish();
            }
            base.Func_LoadFinish();
        }

        public override void HandleNotification(INotification notification)
        {
            // While the base waiting flag is set, nothing is handled directly and each
            // notification goes to Func_Enqueue.
            if (waiting)
            {
                // A SHOW that arrives while waiting also triggers Func_Init, so the view gets
                // built, and is then queued like any other notification.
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
                    {
                        Func_Init();
                        break;
                    }
                // Rebuilds the main screen from state the proxy already holds: the saved page
                // index and the static GoodListVar, with no new request.
                case INITMAINDATA:
                    {
                        proxy = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;
                        // Copies the proxy's page index into the view so that paging continues
                        // from where the proxy left off.
                        ViewComponent.currmainpageindexVar = proxy.currindexVar;
                        ViewComponent.ShowMallPanel();
                        ViewComponent.Func_InitMainUI();
                        ViewComponent.Func_AddMallItem(GAMallProxy.GoodListVar);
                        break;
                    }
                // Opening the mall requests the proxy's initial data and the address list, takes
                // the lobby and room mediators out of action and resets paging, category and
                // sorting.
                case SHOW:
                    {
                        ViewComponent.Func_Show();
                        proxy = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;
                        proxy.Get();
                        if (ViewComponent != null)
                        {
                            proxy = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;
                            proxy.Send_Goods_Address_List();
                            // DESTROY sends the same two names with true, so the lobby and room
                            // are inactive only while the mall is open.
                            SendNotification("LobbyMediatorActive", false);
                            SendNotification("RoomMediatorActive", false);
                            GAGameCamera.InstanceVar.Func_LoacUICamera(1f);
                            // Page 1, category "0" and sorting "0". Func_Send_Goods_List later
                            // subtracts 1 from the category, so view category "0" becomes proxy
                            // category "-1", the same value GENRATEORDERS uses for the full list.
                            ViewComponent.currmainpageindexVar = 1;
                            ViewComponent.currcategoryVar = "0";
                            ViewComponent.currsortingVar = "0";
                        }
                        break;
                    }
                case DESTROY:
                    {
                        if (ViewComponent != null)
                        {
                            // Clears the proxy's cached pages before the view is torn down, so a
                            // later SHOW starts from an empty page list.
                            proxy.pagelistVar.Clear();
                            ViewComponent.Func_DectroyUpdateEvent();
                            ViewComponent.Func_Destroy();
                            ViewComponent = null;
                            // Unlocks GAUIMask with the same NAME key used for this mediator.
                            GAUIMask.InstanceVar.Func_UnLock(NAME);
                            GALoadWebTexture.InstanceVar.Func_Unload();
                            SendNotification("LobbyMediatorActive", true);
                            SendNotification("RoomMediatorActive", true);
                            SendNotification("LobbyMediatorupdate role info");
                            GAAlertProxy alertProxy = GameFacade.Instance.RetrieveProxy("AlertProxy") as GAAlertProxy;
                            // The award prompt opens only when the static isAward flag is set and
                            // the alert proxy is not in a hall logout.
                            if (GAMallProxy.isAward && !alertProxy.IsHallLogOut)
                            {
                                SendNotification("opengetaward");
                            }

                            // Sent on every teardown that had a view. The null guard above makes a
                            // second DESTROY do nothing.
                            SendNotification("PackageGiftMediatorshow");
                        }
                        break;
                    }
                case SHOWMAINPANEL:
                    {
                        ViewComponent.ShowMallPanel();
                        break;
                    }
                case GETGOODSLIST:
                    {
                        // The body must be a List<Goods>. Any other type throws
                        // InvalidCastException.
                        ViewComponent.Func_AddMallItem((List<Goods>)notification.Body);
                        break;
                    }
                case DETAIL:
                    {
                        ViewComponent.Func_InitSencondUI((Detail)notification.Body);
                        break;
                    }
                case SHOWNULLPANEL:
                    {
                        // An empty panel name, the same call Func_ClosePanel makes before it sends
                        // DESTROY.
                        ViewComponent.Func_SetPanelShow(string.Empty);
                        break;
                    }
                // SHOWUIBANGDING, SETCURRMAINPAGEINDEX and CALLPHONE are accepted here but take no
                // action.
                case SHOWUIBANGDING:break;
                case SHOWQQINPUTPANEL:
                    {
                        ViewComponent.ShowQQInputPanel();
                        break;
                    }
                case SHOWPAYINPUTPANEL:
                    {
                        ViewComponent.ShowPayInputPanel();
                        break;
                    }
                case SHOWPHONEINPUTPANEL:
                    {
                        ViewComponent.ShowPhoneInputPanel();
                        break;
                    }
                case SHOWVIRTUALSUCCESSFUPANEL:
                    {
                        ViewComponent.ShowVirtualSuccessfulPanel();
                        break;
                    }
                case SHOWMODIFYADDRESSPANEL:
                    {
                        ViewComponent.ShowModifyAddressPanel();
                        break;
                    }
                case SHOWNEWADRESSPANEL:
                    {
                        ViewComponent.ShowNewAddressPanel();
                        break;
                    }
                case SHOWCONSIGNEEINFOPANEL:
                    {
                        ViewComponent.ShowConsigneeInfoPanel();
                        break;
                    }
                case GETADRESSLIST:
                    {
                        // Stores the address list on the view. Func_ShowNewAddress counts this
                        // list and Func_SelectAddressEvent reorders it.
                        ViewComponent.Func_receivinflist = (List<ReceivingInfo>)notification.Body;
                        break;
                    }
                case DELETEADDRESS:
                    {
                        // The body is the deleted address id as a string. The consignee panel is
                        // shown first and then refreshed without that address.
                        ViewComponent.ShowConsigneeInfoPanel();
                        ViewComponent.Func_RefreshAddressList((string)notification.Body);
                        break;
                    }
                case NEWADDRESS:
                    {
                        // A newly created or changed address is merged into the view's list, and
                        // the screen returns to the order panel.
                        ViewComponent.Func_NewAddressAddList((ReceivingInfo)notification.Body);
                        ViewComponent.ShowOrderPanel();
                        break;
                    }
                case MODIFYADDRESS:
                    {
                        ViewComponent.Func_ModifyAddressList((ReceivingInfo)notification.Body);
                        ViewComponent.ShowOrderPanel();
                        break;
                    }
                case SHOWSCANNINGPANEL:
                    {
                        ViewComponent.ShowFlickingPanel();
                        break;
                    }
                case SHOWSCANNINGSUCCESSFULPANEL:
                    {
                        ViewComponent.ShowFlickingSuccessfulPanel();
                        break;
                    }
                case GETGOODSEXCHANGE:
                    {
                        // Routes on goodsexchange.style through Func_ShowVirtual.
                        Func_ShowVirtual();
                        break;
                    }
                case SHOWORDERCONFIRMPANEL:
                    {
                        // The body is read through ToString, so the string "5" and the integer 5
                        // both work. A non-numeric body throws FormatException.
                        int i = int.Parse(notification.Body.ToString());
                        ViewComponent.ShowOrderConfirmPanel(i);
                        break;
                    }
                case SETCURRMAINPAGEINDEX:
                    break;
                case GENERATEORDERS:
                    {
                        ViewComponent.ShowGenerateOrdersPanel();
                        break;
                    }
                case SHOWENTITYSUCCESSFYLRMPANEL:
                    {
                        ViewComponent.ShowEntityShopSuccessfulPanel();
                        break;
                    }
                case SHOWORDERLISTPANEL:
                    {
                        ViewComponent._orderitemlistVar = (List<OrdersItem>)notification.Body;
                        ViewComponent.ShowOrderListPanel();
                        break;
                    }
                case GETGOODSEXPRESSINFO:
                    {
                        ViewComponent.ShowLogisticsPanel();
                        break;
                    }
                case GENRATEORDERS:
                    {
                        // Reloads the whole list: category "-1", sorting "0", at the view's
                        // current page. It then requests the order list through
                        // Func_GenerateOrdersEvent.
                        ViewComponent.Func_Show();
                        proxy = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;
                        proxy.currindexVar = ViewComponent.currmainpageindexVar;
                        proxy.sortingVar = "0";
                        proxy.categoryVar = "-1";
                        proxy.Send_Goods_List_Message("-1", "0");
                        Func_GenerateOrdersEvent();
                        break;
                    }
                case REFRESHINVENTORY:
                    {
                        // The body is split on ';' and the first part is taken as the goods id.
                        // For example, "123;4" gives "123". An empty body gives one empty part.
                        string[] str = notification.Body.ToString().Split(';');
                        // Re-requests the detail only for prize types "1" and "3". Other types
                        // ignore the refresh.
                        if (GAMallProxy.detail.PrizeVirtual == "1" || GAMallProxy.detail.PrizeVirtual == "3")
                        {
                            Func_SelectItemEvent(str[0]);
                        }
                        break;
                    }
                case GETINVENTORY:
                    {
                        // A count above 0 goes on to the exchange. A count of 0 or below shows an
                        // alert whose button runs Func_callCancel, which requests the item's
                        // detail again.
                        if (int.Parse(notification.Body.ToString()) > 0)
                        {
                            Func_SendGoods_Exchange();
                        }
                        else
                        {
                            // Title and button text come from text IDs, and the message is an
                            // inline string.
                            SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), "下手慢了，道具已经被兑换走啦。", GATextManager.Instance.GetByID("260005"), Func_callCancel, true));
                        }
                        break;
                    }
                case FINISHDATA:
                    {
                        // Clears the view's sendingData flag when the proxy signals that the data
                        // has finished.
                        ViewComponent.sendingData = false;
                        break;
                    }
                case HIDE:
                    {
                        ViewComponent.Func_Hide();
                        break;
                    }
                case BEANTOCARD:
                    {
                        ViewComponent.Func_InitBeanToCardUI(notification.Body.ToString());
                        break;
                    }
                case BEANTODIAMOND:
                    {
                        ViewComponent.Func_InitBeanToDiamondUI(notification.Body.ToString());
                        break;
                    }
                case SHOWENTITYSHOPCONFIRMPANEL:
                    {
                        ViewComponent.Func_InitEntityShopConfirmUI();
                        break;
                    }
                case SHOWCHOICELATELYSHOPPAGE:
                    {
                        ViewComponent.Func_ShowChoiceLatelyShopPage();
                        break;
                    }
                case SHOWCHOICELISTSHOPPAGE:
                    {
                        ViewComponent.Func_ShowChoiceListShopPage();
                        break;
                    }
                case SHOWCHOICELANDMARKLIST1PAGE:
                    {
                        ViewComponent.Func_ShowChoicelandmarkList1Page();
                        break;
                    }
                case SHOWCHOICELANDMARKLIST2PAGE:
                    {
                        ViewComponent.Func_ShowChoicelandmarkList2Page();
                        break;
                    }
                case CALLPHONE:
                    break;
                case SHOPADDRCALLBACK:
                    {
                        // Func_Shopaddr_Select sets shoplevel before each request, so the reply is
                        // routed by the level that was last requested. Level "0" fills the area
                        // list, "1" fills near list 2 and "2" fills landmark list 1. Any other
                        // level is ignored.
                        switch (GAMallProxy.shoplevel)
                        {
                            case "0":
                                {
                                    ViewComponent.Func_ShowChoiceAreaList1Page(notification.Body.ToString());
                                    break;
                                }
                            case "1":
                                {
                                    // The near list is built from the body alone, with null as the
                                    // second argument.
                                    ViewComponent.Func_CreatNaerList2(notification.Body.ToString(),null);
                                    break;
                                }
                            case "2":
                                {
                                    ViewComponent.Func_InitChoiceLandMark1(notification.Body.ToString());
                                    break;
                                }
                            case "3":
                                break;
                            case "4":
                                break;
                            case "5":
                                break;
                            default:
                                break;
                        }
                        break;
                    }
                case AWARDINITDATA:
                    {
                        // Calls the exchange directly and does not go through the phone-binding
                        // check that Func_Second_SubmitEvent makes.
                        Func_SendGoods_Exchange();
                        break;
                    }
                case CLOSESHARETIPS:
                    {
                        // Guarded because this notification can arrive after DESTROY has set the
                        // view to null.
                        if (ViewComponent != null)
                        {
                            ViewComponent.Func_CloseCircleTips();
                        }
                        break;
                    }

                case SETCURRPAGE:
                    {
                        // Only resets the view's page index to 1. No request is sent.
                        Func_SetCurrPage();
                        break;
                    }
                case REFRESHCARBEXUSERINFO:
                    {
                        ViewComponent.Func_RefreshCarbExUserInfo();
                        break;
                    }
                default:
                    break;
            }
        }
        #endregion

        /// <summary>
        /// An empty callback given to alerts that need no follow-up action when closed.
        /// </summary>
        private void Func_CloseAlertPanel()
        {
        }

        /// <summary>
        /// 拨打电话
        /// </summary>
        /// <param name="num"></param>
        public void Func_CallPhone(string num)
        {
            // Forwards the number unchanged to whichever mediator handles the phone-call
            // notification.
            SendNotification("call Phone num", num);
        }

        /// <summary>
        /// 换页查找股动数据
        /// </summary>
        public void Func_ceshi()
        {
            // Reloads pages 1 through lastcurrindexVar. The item list is destroyed and
            // isrefreshVar is set first, so the replies refill an empty list.
            proxy = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;
            proxy.currindexVar = 1;
            proxy.isrefreshVar = true;
            ViewComponent.Func_DestroyItemList();
            // Sends one request per page with category "-1" and sorting "0". For example,
            // lastcurrindexVar 3 gives i = 0, 1, 2, which requests pages 1, 2 and 3, and the
            // view's index ends at 3.
            for (int i = 0; i < proxy.lastcurrindexVar; i++)
            {
                proxy.currindexVar = 1 + i;
                ViewComponent.currmainpageindexVar = proxy.currindexVar;
                proxy.Send_Goods_List_Message("-1", "0");
            }
        }
        /// <summary>
        /// 取消实体兑换
        /// </summary>
        private void Func_callCancel()
        {
            // Requests the detail of the item in goodsexchange again, so the item view shows fresh
            // stock after the out-of-stock alert.
            Func_SelectItemEvent(GAMallProxy.goodsexchange.id);
        }
        /// <summary>
        /// 关闭面板
        /// </summary>
        /// <param name="success"></param>
        private void Func_ClosePanel(bool success)
        {
            // The update events are stopped and the panels hidden while the view still exists. The
            // finish subscribers then run, and only after that does DESTROY tear the view down and
            // set it to null.
            ViewComponent.Func_DectroyUpdateEvent();
            ViewComponent.Func_SetPanelShow(string.Empty);
            if (finish != null)
            {
                finish(success);
                finish = null;
            }
            // Full teardown happens through the DESTROY case, which checks that the view is
            // present.
            SendNotification(DESTROY);
        }

        #region 
        /// <summary>
        /// 主界面按分类请求数据
        /// </summary>
        private void Func_SetCategorySelectedEvent(string name)
        {
            // A new category always starts from page 1, and the view's current sorting is kept.
            ViewComponent.currmainpageindexVar = 1;
            Func_Send_Goods_List(name, ViewComponent.sortingVar, ViewComponent.currmainpageindexVar);
        }
        /// <summary>
        /// 请求个人地址列表
        /// </summary>
        private void Func_Send_Goods_Address_List()
        {
            proxy = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;
            proxy.Send_Goods_Address_List();
        }
        /// <summary>
        /// 主界面按排序请求数据
        /// </summary>
        /// <param name="name"></param>
        private void Func_SetSortingSelectedEvent(string name)
        {
            ViewComponent.currmainpageindexVar = 1;
            Func_Send_Goods_List(ViewComponent.categoryVar, name, ViewComponent.currmainpageindexVar);
        }
        /// <summary>
        /// 请求对应商品列表
        /// </summary>
        /// <param name="category"></param>
        /// <param name="sorting"></param>
        /// <param name="index"></param>
        private void Func_Send_Goods_List(string category, string sorting, int index)
        {
            proxy = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;
            proxy.currindexVar = ViewComponent.currmainpageindexVar;
            proxy.sortingVar = sorting;
            // The view's category is shifted down by one for the proxy. For example, "0" becomes
            // "-1" and "3" becomes "2". A non-numeric category throws FormatException.
            proxy.categoryVar = (int.Parse(category) - 1).ToString();
            proxy.Send_Goods_List_Message(proxy.categoryVar, proxy.sortingVar);
        }
        /// <summary>
        /// 请求对应商品详情
        /// </summary>
        /// <param name="id"></param>
        private void Func_SelectItemEvent(string id)
        {
            proxy = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;
            proxy.Send_Goods_Detail_Message(id);
        }
        /// <summary>
        /// 兑换物品
        /// </summary>
        public void Func_SendGoods_Exchange()
        {
            // Branches on the static detail's PrizeVirtual. Types "0", "1", "3", "8" and "9" send
            // the exchange now. Types "2", "4" and "6" set the quantity to "1" and open an input
            // panel, whose submit handler sends the exchange. Type "5" fills in the player's phone
            // and opens the confirm panel. Any other value does nothing.
            switch (GAMallProxy.detail.PrizeVirtual)
            {
                case "0":
                    {
                        // Entity goods take their quantity from the view's entity-shop count. The
                        // other branches that set a quantity use "1".
                        GAMallProxy.goodsexchange.num = ViewComponent.Func_GetEntityShopNum().ToString();
                        proxy = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;
                        proxy.Send_Goods_Exchange();
                        break;
                    }
                case "1":
                    {
                        proxy = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;
                        proxy.Send_Goods_Exchange();
                        break;
                    }
                // Types "2", "4" and "6" open the phone, QQ and pay input panels in turn. Their
                // submit handlers are Func_PhoneSubimtEvent, Func_QQSubimtEvent and
                // Func_PaySubimtEvent.
                case "2":
                    {
                        GAMallProxy.goodsexchange.num = "1";
                        SendNotification(SHOWPHONEINPUTPANEL);
                        break;
                    }
                case "3":
                    {
                        proxy = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;
                        proxy.Send_Goods_Exchange();
                        break;
                    }
                case "4":
                    {
                        GAMallProxy.goodsexchange.num = "1";
                        SendNotification(SHOWQQINPUTPANEL);
                        break;
                    }
                // The input value is taken from the player's own phone, so no input panel is
                // needed and the confirm panel opens with "5".
                case "5":
                    {
                        GAMallProxy.goodsexchange.num = "1";
                        var player = (PlayerProxy)Facade.RetrieveProxy("PlayerProxy");
                        var user = player.MyInfo;
                        GAMallProxy.goodsexchange.inputvalues = user.PhoneVar;
                        SendNotification(SHOWORDERCONFIRMPANEL, "5");
                        break;
                    }
                case "6":
                    {
                        GAMallProxy.goodsexchange.num = "1";
                        SendNotification(SHOWPAYINPUTPANEL);
                        break;
                    }
                case "8":
                    {
                        proxy = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;
                        proxy.Send_Goods_Exchange();
                        break;
                    }
                case "9":
                    {
                        proxy = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;
                        proxy.Send_Goods_Exchange();
                        break;
                    }
                default:
                    break;
            }
        }
        /// <summary>
        /// 列表界面提交
        /// </summary>
        private void Func_Second_SubmitEvent()
        {
            // The entry point when the user submits from the detail screen.
            var player = (PlayerProxy)Facade.RetrieveProxy("PlayerProxy");
            var user = player.MyInfo;
            // An account without a bound phone gets a two-button alert. The return button does
            // nothing, and the bind button opens the binding screen through Func_ShwoBangding. No
            // exchange is sent in that case.
            if (!user.IsBindingPhoneVar)
            {
                SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("120138"),"返回", "去绑定", Func_CloseAlert, Func_ShwoBangding,BtnColor.red,BtnColor.green,true));
            }
            else
            {
                Func_SendGoods_Exchange();
            }
        }
        /// <summary>
        /// 查找实体商品就近界面选择站点
        /// </summary>
        private void Func_ChoiceLandMarkEvent()
        {
            proxy = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;
            proxy.Send_Goods_LandMarkChoice_Exchange();
        }
        /// <summary>
        /// 弹出新增地址窗口
        /// </summary>
        private void Func_ShowNewAddress()
        {
            // Up to six addresses are allowed. With 6 or more an alert is shown, and with 5 the
            // new-address panel opens.
            if(ViewComponent.Func_receivinflist.Count>=6)
            {
                SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("120075"),GATextManager.Instance.GetByID("260005"), Func_CloseAlertPanel,true));
            }
            else
            {
                ViewComponent.ShowNewAddressPanel();
            }
        }
        private void Func_CloseAlert()
        {
        }
        /// <summary>
        /// 弹出绑定界面
        /// </summary>
        private void Func_ShwoBangding()
        {
            // The binding screen opens with the argument "P".
            SendNotification("BindingNumMediatorshow binding", "P");
            GABindingNumMediator mediator = GameFacade.Instance.RetrieveMediator("BindingNumMediator") as GABindingNumMediator;
            // Unsubscribing before subscribing keeps repeated calls from attaching
            // Func_BindingResult more than once.
            mediator.finish -= Func_BindingResult;
            mediator.finish += Func_BindingResult;
        }
        /// <summary>
        /// 接收手机绑定信息
        /// </summary>
        /// <param name="success"></param>
        private void Func_BindingResult(bool success)
        {
        }
        /// <summary>
        /// 房卡兑换
        /// </summary>
        private void Func_QQSubimtEvent()
        {
            // Reached from the QQ input panel, which Func_SendGoods_Exchange opens for type "4"
            // after setting the quantity to "1".
            proxy = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;
            proxy.Send_Goods_Exchange();
        }
        /// <summary>
        /// 红包兑换
        /// </summary>
        private void Func_PaySubimtEvent()
        {
            // Reached from the pay input panel, which Func_SendGoods_Exchange opens for type "6".
            proxy = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;
            proxy.Send_Goods_Exchange();
        }
        /// <summary>
        /// 话费兑换
        /// </summary>
        private void Func_PhoneSubimtEvent()
        {
            // Reached from the phone input panel, which Func_SendGoods_Exchange opens for type
            // "2".
            proxy = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;
            proxy.Send_Goods_Exchange();
        }
        /// <summary>
        /// 生成订单
        /// </summary>
        private void Func_GenerateOrdersEvent()
        {
            // The same request GENRATEORDERS makes after it reloads the list.
            proxy = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;
            proxy.Send_Goods_Order_List();
        }
        /// <summary>
        /// 请求对应地址信息
        /// </summary>
        /// <param name="id"></param>
        private void Func_SelectAddressEvent(string id)
        {
            // Moves the chosen address to the front of the view's list, rebuilds the list and
            // returns to the order panel. For example, [A, B, C] with C's id gives [C, A, B]. If
            // no id matches, the order stays the same but the list is still rebuilt.
            ReceivingInfo selectaddress = new ReceivingInfo();
            for (int i = 0; i < ViewComponent.Func_receivinflist.Count; i++)
            {
                if (ViewComponent.Func_receivinflist[i].id == id)
                {
                    selectaddress = ViewComponent.Func_receivinflist[i];
                    ViewComponent.Func_receivinflist.Remove(ViewComponent.Func_receivinflist[i]);
                    ViewComponent.Func_receivinflist.Insert(0, selectaddress);
                }
            }
            ViewComponent.Func_CreatAddressList(ViewComponent.Func_receivinflist);
            ViewComponent.ShowOrderPanel();
        }
        /// <summary>
        /// 提交订单前检查兑换
        /// </summary>
        private void Func_OrderSubimtEvent()
        {
            // Order submission first sends the proxy's exchange check and does not send the
            // exchange itself.
            proxy = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;
            proxy.Send_Goods_Exchange_Check();
        }
        private void Func_ScanningEvent()
        {
        }
        /// <summary>
        /// 发送换页请求
        /// </summary>
        private void Func_Send_MainPage_RequestDragEvent(string category, string sorting, string index)
        {
            // Paging uses the view's current page index, not the index argument. The category is
            // shifted by one as in Func_Send_Goods_List, but the proxy's stored sorting and
            // category are not updated.
            proxy = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;
            proxy.currindexVar = ViewComponent.currmainpageindexVar;
            proxy.Send_Goods_List_Message((int.Parse(category) - 1).ToString(), sorting);
        }
        /// <summary>
        /// 删除地址
        /// </summary>
        /// <param name="id"></param>
        private void Func_Send_DeleteAddressEvent(string id)
        {
            // Only stores the id and asks for confirmation. The delete request is sent from
            // Func_deleteaddress when the alert is confirmed.
            Address_ID = id;
            SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("120086"),GATextManager.Instance.GetByID("260005"),Func_deleteaddress, true));
        }
        /// <summary>
        /// 删除地址请求
        /// </summary>
        void Func_deleteaddress() {
            // Uses the Address_ID stored by the last delete request, so a second delete request
            // made before confirming replaces the first one's id.
            proxy = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;
            proxy.Send_Goods_Address_Delete(Address_ID);
        }
        /// <summary>
        /// 修改已有地址信息
        /// </summary>
        /// <param name="id"></param>
        /// <param name="provinces"></param>
        /// <param name="city"></param>
        /// <param name="area"></param>
        /// <param name="street"></param>
        /// <param name="name"></param>
        /// <param name="phone"></param>
        private void Func_SendModifAddress_SubmitEvent(string id, string provinces, string city, string area, string street, string name, string phone)
        {
            // New and modified addresses go through the same proxy call,
            // Send_Goods_Address_Modify, with the id supplied by the view.
            proxy = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;
            proxy.Send_Goods_Address_Modify(id, provinces, city, area, street, name, phone);
        }
        /// <summary>
        /// 新增地址请求
        /// </summary>
        /// <param name="id"></param>
        /// <param name="provinces"></param>
        /// <param name="city"></param>
        /// <param name="area"></param>
        /// <param name="street"></param>
        /// <param name="name"></param>
        /// <param name="phone"></param>
        private void Func_SendNewAddress_SubmitEvent(string id, string provinces, string city, string area, string street, string name, string phone)
        {
            proxy = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;
            proxy.Send_Goods_Address_Modify(id, provinces, city, area, street, name, phone);
        }
        /// <summary>
        /// 物流请求
        /// </summary>
        /// <param name="id"></param>
        private void Func_SelectOrdersEvent(string id)
        {
            // Asks the proxy for the delivery information of the selected order id.
            proxy = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;
            proxy.Send_Goods_Express_Info(id);
        }
        /// <summary>
        /// 扫码界面提交
        /// </summary>
        /// <param name="SupermarketID"></param>
        /// <param name="PrizeID"></param>
        /// <param name="num"></param>
        private void Func_FlickingSubmitEvent(string SupermarketID, string PrizeID, string num)
        {
            // Passes the scanned supermarket id, prize id and quantity to the proxy without any
            // changes.
            proxy = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;
            proxy.Send_Goods_Scan_Exchange(SupermarketID, PrizeID, num);
        }
        /// <summary>
        /// 发送二维码请求
        /// </summary>
        /// <param name="id"></param>
        private void Func_Send_QRCODE(string id) {
        }


        /// <summary>
        /// Chooses the next screen from goodsexchange.style once the exchange reply has arrived.
        /// </summary>
        public void Func_ShowVirtual()
        {
            switch (GAMallProxy.goodsexchange.style)
            {
                case "0":
                    {
                        string[] str;
                        string station;
                        // Reads the characters at positions 1 and 2 of inputvalues. "~-" there
                        // means no recent shop, so the area list is requested at level "0" with id
                        // "1". Input shorter than three characters throws
                        // ArgumentOutOfRangeException.
                        if(GAMallProxy.goodsexchange.inputvalues.Substring(1,2)=="~-")
                        {
                            ViewComponent.nearshopVar=0;
                            this.Func_Shopaddr_Select("0", "1");
                            return;
                        }
                        else
                        {
                            // Drops the first two characters and splits the rest on '~'. Split
                            // returns at least one element, so the recent-shop page opens whenever
                            // the "~-" marker is absent.
                            station = GAMallProxy.goodsexchange.inputvalues.Remove(0,2);
                            str  = station.Split('~');
                            if(str.Length!=0)
                            {
                                ViewComponent.nearshopVar=1;
                                SendNotification(SHOWCHOICELATELYSHOPPAGE);
                            }
                        }
                    }break;
                // For styles "1", "3" and "8", an inputvalues of "0" opens the new-address panel,
                // and any other value goes to the order panel.
                case "1":
                    {
                        if (GAMallProxy.goodsexchange.inputvalues != "0")
                        {
                            ViewComponent.ShowOrderPanel();
                        }
                        else
                        {
                            this.SendNotification(SHOWNEWADRESSPANEL);
                        }
                    }break;
                // Styles "2", "4", "5", "6" and "9" open the confirm panel with the style itself
                // as the body. Any style not listed does nothing.
                case "2":
                    this.SendNotification(SHOWORDERCONFIRMPANEL,"2");
                    break;
                case "3":
                case "8":
                    {
                        if (GAMallProxy.goodsexchange.inputvalues != "0")
                        {
                            ViewComponent.ShowOrderPanel();
                        }
                        else
                        {
                            this.SendNotification(SHOWNEWADRESSPANEL);
                        }
                    }break;
                case "4":
                    this.SendNotification(SHOWORDERCONFIRMPANEL,"4");
                    break;
                case "5":
                    this.SendNotification(SHOWORDERCONFIRMPANEL,"5");
                    break;
                case "6":
                    this.SendNotification(SHOWORDERCONFIRMPANEL,"6");
                    break;
                case "9":
                    this.SendNotification(SHOWORDERCONFIRMPANEL,"9");
                    break;
            }
        }

        void Func_ShareCircleBtn(byte[] bb)
        {
            // Sends the image bytes to the share handler and then records a mall share tied to the
            // current goodsexchange id.
            SendNotification("open wechat share",bb);
            GAShareProxy proxy = GameFacade.Instance.RetrieveProxy("ShareProxy") as GAShareProxy;
            proxy.SetShareParam(Shareobjective.MallShare, GAMallProxy.goodsexchange.id, 1);

        }
        void Func_ShareFriendsBtn(byte[] bb)
        {
            SendNotification("open wechat share to friend",bb);
        }
        /// <summary>
        /// Both bean exchanges go through Send_EXm_Main: the card one passes an empty string and
        /// the diamond one passes "1".
        /// </summary>
        private void Func_Beantocard()
        {
            proxy = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;
            proxy.Send_EXm_Main(string.Empty);
        }
        private void Func_BeanToDiamond()
        {
            proxy = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;
            proxy.Send_EXm_Main("1");
        }
        /// <summary>
        /// Acts only when the crab value label reads above 100. For example, 100 does nothing and
        /// 101 shows the alert. A non-numeric label throws FormatException.
        /// </summary>
        private void Func_SelectEXPxToDou(GameObject go)
        {
            string str=string.Empty;
            // The alert text depends on whether the parent object is named "0".
            if(go.transform.parent.name.Equals("0"))
            {
                str = GATextManager.Instance.GetByID("120109");  
            }
            else{
            str = GATextManager.Instance.GetByID("1201091");   
            }
            if(int.Parse(go.transform.Find("Exchange/Crabvalue").GetComponent<UILabel>().text)>100)
            {
                string beanValue = go.transform.FindChild("Exchange/Crabvalue").GetComponent<UILabel>().text;
                string crabvalue = go.transform.FindChild("Exchange/Beanvalue").GetComponent<UILabel>().text;
                SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("120108"),str, GATextManager.Instance.GetByID("120111"),GATextManager.Instance.GetByID("120110"),Func_CloseAlertPanel,Func_ConfirmEXPxToDou,BtnColor.red,BtnColor.green,false));
                // The parent's name is stored in the static EXPxToDouID, which confirming through
                // Func_ConfirmEXPxToDou then sends with "0".
                GAMallProxy.EXPxToDouID = go.transform.parent.name;
            }
        }
        private void Func_ConfirmEXPxToDou()
        {
            proxy = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;
            proxy.Send_EXm_PxToDou("0");
        }
        private void Func_SelectEXPxToDiamond(GameObject go)
        {
            // Applies the same above-100 rule as Func_SelectEXPxToDou, with different text IDs,
            // and confirming sends "1" instead of "0".
            if (int.Parse(go.transform.Find("Exchange/Crabvalue").GetComponent<UILabel>().text) > 100)
            {
                string str = string.Empty;
                if (go.transform.parent.name.Equals("0"))
                {
                    str = GATextManager.Instance.GetByID("1201090");
                }
                else
                {
                    str = GATextManager.Instance.GetByID("1201092");
                }

                string beanValue = go.transform.FindChild("Exchange/Crabvalue").GetComponent<UILabel>().text;
                string crabvalue = go.transform.FindChild("Exchange/Beanvalue").GetComponent<UILabel>().text;
                SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("120108"), str, GATextManager.Instance.GetByID("120111"), GATextManager.Instance.GetByID("120110"), Func_CloseAlertPanel, Func_ConfirmEXPxToDiamond, BtnColor.red, BtnColor.green, false));
                // Uses the same static EXPxToDouID as the bean exchange, so the id stored last is
                // the one used for whichever exchange is confirmed.
                GAMallProxy.EXPxToDouID = go.transform.parent.name;
            }
        }
        private void Func_ConfirmEXPxToDiamond()
        {
            proxy = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;
            proxy.Send_EXm_PxToDou("1");
        }
        /// <summary>
        /// 重新发送验证码
        /// </summary>
        private void Func_GetverCodeEvent()
        {
            // Asks the proxy to send the verification code again.
            proxy = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;
            proxy.ResendVerificationCode();
        }
        private void Func_SelectShopEvent()
        {
            proxy = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;
            proxy.Send_Goods_ShopChoice_Exchange();
        }
        /// <summary>
        /// shoplevel is static and is set before the request, so the SHOPADDRCALLBACK case can
        /// route the reply by the level asked for.
        /// </summary>
        private void Func_Shopaddr_Select(string level,string id)
        {
            proxy = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;
            GAMallProxy.shoplevel=level;
            proxy.ShopAddr_Select(level,id);
        }

        /// <summary>
        /// Passes the image bytes to the clipboard notification together with a callback that
        /// reports success or failure.
        /// </summary>
        private void Func_SharePasteQQ(byte[] data)
        {
            SendNotification("save picture to clipboard", new PictureInfo( Func_SharePasteQQCallBack ,data));
        }
        /// <summary>
        /// Both outcomes show an alert with the same title and button, and only the message ID
        /// changes.
        /// </summary>
        private void Func_SharePasteQQCallBack(bool state)
        {
            if (state)
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow message", new AlertInfo(GATextManager.Instance.GetByID("160016"), GATextManager.Instance.GetByID("160014"), GATextManager.Instance.GetByID("160018"),Func_AlertMatchEnd_CallBack));
            }
            else
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow message", new AlertInfo(GATextManager.Instance.GetByID("160016"), GATextManager.Instance.GetByID("160033"), GATextManager.Instance.GetByID("160018"),Func_AlertMatchEnd_CallBack));
            }
        }

        /// <summary>
        /// Passes the image bytes to the desktop-save notification with a callback that reports the
        /// result.
        /// </summary>
        private void Func_ShareSavePicture(byte[] data)
        {
            SendNotification("save picture to desktop", new PictureInfo(Func_ShareSavePictureCallBack, data));
        }
        private void Func_ShareSavePictureCallBack(bool state)
        {
            if (state)
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow message", new AlertInfo(GATextManager.Instance.GetByID("160016"), GATextManager.Instance.GetByID("160017"), GATextManager.Instance.GetByID("160018"),Func_AlertMatchEnd_CallBack));
            }
            else
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow message", new AlertInfo(GATextManager.Instance.GetByID("160016"), GATextManager.Instance.GetByID("160034"), GATextManager.Instance.GetByID("160018"),Func_AlertMatchEnd_CallBack));
            }
        }

        /// <summary>
        /// Passes the bytes to the gallery-save notification, with no result callback.
        /// </summary>
        private void Func_ShareSavePhoto(byte[] data)
        {
            SendNotification("opensaveimagetogallery", data);
        }

        /// <summary>
        /// An empty callback for the share result alerts.
        /// </summary>
        private void Func_AlertMatchEnd_CallBack()
        {
        }

        /// <summary>
        /// 重置当前主页码数
        /// </summary>
        public void Func_SetCurrPage()
        {
            // Only the view's index is reset. The proxy keeps its own currindexVar until the next
            // request copies it over.
            this.ViewComponent.currmainpageindexVar = 1;
        }
        #endregion
    }
}
