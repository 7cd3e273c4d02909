using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;

namespace PelleVex
{
    /// <summary>
    /// Mediator of the store (recharge) screen: it opens GAStoreView on the bean (0) or diamond (1)
    /// list, turns the view's clicks into the store proxy's recharge requests (card recharge, pay
    /// channel pages, the WeChat QR code pay) and puts the proxy's answers back on the view.
    /// finish is told when the store closes: true when the player left it.
    /// </summary>
    public class GAStoreMediator : GAMediatorBase
    {
        public new const string NAME = "StoreMediator";
        public const string SHOW = NAME + "show";
        public const string DESTROY = NAME + "destroy";
        public const string CZ_NETLIST = NAME + "cz_netlist";
        public const string PAYTYPE = NAME + "paytype";
        public const string CZ_CARD = NAME + "cz_card";
        public const string CZ_CARD_ERROR = NAME + "cz_card_error";
        public const string UPDATEINPUTCOM = NAME + "updateinputcom";
        public const string UPDATECZTIPSFORNETPAY = NAME + "updatecztipsfornetpay";
        public const string BACKTONETPAGE = NAME + "backtonetpage";
        public const string UPDATESTOREDOU = NAME + "updatestoredou";
        public const string UPDATEBEANINSTORE = NAME + "updatebeaninstore";
        public const string OPENWECHATQRCODE = NAME + "openwechatqrcode";
        public const string CLOSEWXQRCODEPAY = NAME + "closewxqrcodepay";

        /// <summary>
        /// Pay channel ids of the cz_net_type config: 0 the WeChat QR code, 1 the Baba page, 2 the
        /// Upmp page.
        /// </summary>
        private const int PAY_WECHAT_QR = 0;
        private const int PAY_BABA = 1;
        private const int PAY_UPMP = 2;

        /// <summary>
        /// The list (0 beans, 1 diamonds) to show once the view has loaded.
        /// </summary>
        private int showTypeVar;

        public event Action<bool> finish;

        public GAStoreMediator()
            : base(NAME)
        {
        }

        public override void Func_Init()
        {
            ViewComponent = new GAStoreView(GAAssetsManager.Instance.GetUIAsset(GAUILib.Store));
            ViewComponent.loadFinish += Func_LoadFinish;
            ViewComponent.function += Func_Function;
            ViewComponent.onsubmitsdkVar += Func_SubmitSdk;
            ViewComponent.exitVar += Func_Exit;
            ViewComponent.onClickCzCardBtnVar += Func_ClickCzCardBtn;
            ViewComponent.onClickCzCardMoneyVar += Func_ClickCzCardMoney;
            ViewComponent.closePayActiveBoxVar += Func_ClosePayActiveBox;
            ViewComponent.backToCzNetPanelVar = Func_BackToCzNet;
            ViewComponent.backFromCardInputViewVar = Func_BackFromCardInput;
            ViewComponent.backFromCardPageViewVar = Func_BackFromCardPage;
            ViewComponent.Func_Show();
            base.Func_Init();
        }

        public override void OnRemove()
        {
            if (ViewComponent != null)
            {
                Func_Unsubscribe();
            }
            base.OnRemove();
        }

        private void Func_Unsubscribe()
        {
            ViewComponent.loadFinish -= Func_LoadFinish;
            ViewComponent.function -= Func_Function;
            ViewComponent.onsubmitsdkVar -= Func_SubmitSdk;
            ViewComponent.exitVar -= Func_Exit;
            ViewComponent.onClickCzCardBtnVar -= Func_ClickCzCardBtn;
            ViewComponent.onClickCzCardMoneyVar -= Func_ClickCzCardMoney;
            ViewComponent.closePayActiveBoxVar -= Func_ClosePayActiveBox;
        }

        protected override void Func_LoadFinish()
        {
            base.Func_LoadFinish();
            if (ViewComponent != null)
            {
                Func_ShowNetList(showTypeVar);
            }
        }

        /// <summary>
        /// The recharge list of the type; a month card being bought (GAStoreProxy.OpenStoreWithMonthCard)
        /// goes straight on to its pay channels.
        /// </summary>
        private void Func_ShowNetList(int type)
        {
            ViewComponent.Func_showCz_netList(type);
            GAStoreProxy proxy = Facade.RetrieveProxy("StoreProxy") as GAStoreProxy;
            if (proxy.isBuyVipMonthCardVar)
            {
                ViewComponent.Func_showPayType();
            }
        }

        internal GAStoreView ViewComponent
        {
            get { return (GAStoreView)m_viewComponent; }
            set { m_viewComponent = value; }
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string>
            {
                SHOW, DESTROY, CZ_NETLIST, PAYTYPE, CZ_CARD, CZ_CARD_ERROR, UPDATEINPUTCOM,
                UPDATECZTIPSFORNETPAY, BACKTONETPAGE, UPDATESTOREDOU, UPDATEBEANINSTORE,
                OPENWECHATQRCODE, CLOSEWXQRCODEPAY,
            };
        }

        public override void HandleNotification(INotification notification)
        {
            if (waiting)
            {
                // Only SHOW opens the store; the rest wait for the view or are dropped with it.
                if (notification.Name.Equals(SHOW))
                {
                    showTypeVar = Func_Type(notification.Body);
                    if (ViewComponent == null)
                    {
                        Func_Init();
                    }
                    return;
                }
                if (ViewComponent != null)
                {
                    Func_Enqueue(notification);
                }
                return;
            }
            GAStoreProxy proxy = Facade.RetrieveProxy("StoreProxy") as GAStoreProxy;
            switch (notification.Name)
            {
                case SHOW:
                case CZ_NETLIST:
                    ViewComponent.ShowUI();
                    Func_ShowNetList(Func_Type(notification.Body));
                    break;
                case DESTROY:
                    Func_DestroyUI(false);
                    break;
                case PAYTYPE:
                    ViewComponent.Func_showPayType();
                    break;
                case CZ_CARD:
                    proxy.cz_request_card(notification.Body as List<string>);
                    break;
                case CZ_CARD_ERROR:
                    ViewComponent.Func_undateCz_cardrenturnerror(notification.Body as string);
                    break;
                case UPDATEINPUTCOM:
                    ViewComponent.Func_flushInputCom();
                    break;
                case UPDATECZTIPSFORNETPAY:
                    ViewComponent.Func_UpdateCzTipSPrice();
                    break;
                case BACKTONETPAGE:
                    ViewComponent.Func_BackToNetPage();
                    break;
                case UPDATESTOREDOU:
                    ViewComponent.Func_updateDouInstore(Convert.ToInt32(notification.Body));
                    break;
                case UPDATEBEANINSTORE:
                    PlayerProxy player = Facade.RetrieveProxy("PlayerProxy") as PlayerProxy;
                    ViewComponent.Func_updateDouInstore(Convert.ToInt32(player.MyInfo.MyBeanVar));
                    break;
                case OPENWECHATQRCODE:
                    ViewComponent.Func_ShowWeChatPayQrCode(notification.Body as string);
                    break;
                case CLOSEWXQRCODEPAY:
                    ViewComponent.Func_ExitQrCodeUI();
                    break;
            }
        }

        private static int Func_Type(object body)
        {
            return body == null ? 0 : Convert.ToInt32(body);
        }

        /// <summary>
        /// Buttons of the store: leave, refresh the beans, the recharge log, the QR pay page (leave,
        /// paid, continue), the card recharge and its back button, and the agent code.
        /// </summary>
        private void Func_Function(GameObject go)
        {
            GAStoreProxy proxy = Facade.RetrieveProxy("StoreProxy") as GAStoreProxy;
            switch (go.name)
            {
                case "btnExit":
                    Func_DestroyUI(true);
                    break;
                case "btnFlush":
                    proxy.flushPlayerDou();
                    ViewComponent.Func_UpDateFlushBtnView(true);
                    break;
                case "btnCzrizhi":
                    SendNotification("open_log", GALogProxy.LogType.recharge);
                    break;
                case "btnExitQrcode":
                    ViewComponent.Func_ExitQrCodeUI();
                    proxy.StartGetQeQrCodeResult();
                    break;
                case "btnok":
                    proxy.DealQeQrCode(true);
                    break;
                case "btncontinue":
                    ViewComponent.Func_ExitQrCodeUI();
                    break;
                case "btn_realcard":
                    ViewComponent.Func_showcz_cardList();
                    break;
                case "btnBack":
                    ViewComponent.Func_BackToNetPage();
                    break;
                case "btn_BindingAgentCode":
                    Func_DestroyUI(false);
                    SendNotification(GAAgentCodeMediator.SHOW_CODE);
                    break;
                case "tab0":
                    ViewComponent.Func_showCz_netList(0);
                    break;
                case "tab1":
                    ViewComponent.Func_showCz_netList(1);
                    break;
            }
        }

        /// <summary>
        /// A recharge item's buy button was pressed: the item (the button's parent, named by its
        /// key) is chosen and its pay channels are shown.
        /// </summary>
        private void Func_ClickCzCardMoney(GameObject go)
        {
            ViewComponent.Func_PopPayView(go.transform.parent.gameObject);
        }

        /// <summary>
        /// A pay channel was picked for the chosen item (GAStoreProxy.idsVar of the current list):
        /// the channel's order is asked for. The billing answers decide; nothing is bought here.
        /// </summary>
        private void Func_SubmitSdk(GameObject go)
        {
            GAStoreProxy proxy = Facade.RetrieveProxy("StoreProxy") as GAStoreProxy;
            Dictionary<int, GAItem> items = proxy.czTypeVar == 1 ? proxy.diaondmItemVar : proxy.dItemVar;
            if (!items.ContainsKey(proxy.idsVar))
            {
                return;
            }
            int price = items[proxy.idsVar].NetPriceVar;
            switch (proxy.idTypeVar)
            {
                case PAY_WECHAT_QR:
                    proxy.CZGetQeOrderInfo(price);
                    break;
                case PAY_BABA:
                    proxy.CZGetBabaOrderInfo(price);
                    break;
                case PAY_UPMP:
                    proxy.CzGetUpmpOrderInfo(price);
                    break;
            }
        }

        /// <summary>
        /// A recharge card kind was picked: its number and password page opens.
        /// </summary>
        private void Func_ClickCzCardBtn(GameObject go)
        {
            GAStoreProxy proxy = Facade.RetrieveProxy("StoreProxy") as GAStoreProxy;
            proxy.idcardVar = int.Parse(go.name);
            ViewComponent.Func_openPaytypecardUI(proxy, go);
        }

        private void Func_ClosePayActiveBox()
        {
            ViewComponent.Func_BackToNetPage();
        }

        private void Func_BackToCzNet(GameObject go)
        {
            ViewComponent.Func_BackToNetPage();
        }

        private void Func_BackFromCardInput(GameObject go)
        {
            ViewComponent.Func_BackFromInputViewByIsFromElteNo();
        }

        private void Func_BackFromCardPage(GameObject go)
        {
            ViewComponent.Func_BackToNetPage();
        }

        private void Func_Exit(bool exit)
        {
            Func_DestroyUI(exit);
        }

        private void Func_DestroyUI(bool byPlayer)
        {
            if (ViewComponent == null)
            {
                return;
            }
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            Func_Unsubscribe();
            ViewComponent.Func_Destroy();
            ViewComponent = null;
            if (finish != null)
            {
                finish(byPlayer);
            }
        }
    }
}
