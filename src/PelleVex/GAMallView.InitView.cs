/*
 * Builds the mall screen's object graph once its view exists: it finds each page under the view's
 * "ItemMallPanel" child, caches that page's widgets in fields, and files most pages in _panelVar
 * under string keys. Buttons, inputs, popup lists and the item scroll view are bound to handler
 * methods on this class, so later code works through these cached fields and never searches the
 * hierarchy again. Close buttons mostly lead to Func_BackOff_LobbyPanel, and back buttons step to
 * an earlier page. The base initialiser must run before _view is read. The cached lists are
 * cleared before they are refilled. The method ends by setting textures, applying a text-driven
 * category limit and sending a notification.
 */
namespace PelleVex {
    using System;
    using UnityEngine;

    public partial class GAMallView : GAViewBase {
        /// <summary>
        /// Every Find path below must exist in the prefab. Transform.Find returns null for a
        /// missing child, and the next .gameObject or GetComponent call on it throws a
        /// NullReferenceException. That aborts the method partway, so later fields stay unset and
        /// later handlers stay unbound.
        /// </summary>
        protected override void Func_InitView () {
            // num2, num3 and num4 count the detail-image, sorting-tab and category-tab loops near
            // the end. transform holds each detail-image slot found by the first of those loops.
            int num2;
            int num3;
            int num4;
            Transform transform;
            // ImageCacheListVar is emptied before the base initialiser runs, so that call and
            // anything after it start from an empty cache.
            this.ImageCacheListVar.Clear();
            // _view is read only after this call, so the base initialiser runs first and nothing
            // here touches the view before it.
            base.Func_InitView();
            // The page registrations below call Add once per key. Clearing first means a repeated
            // run of this method rebuilds the map from empty, without keeping the entries from the
            // last run.
            this._panelVar.Clear();
            // The address loop near the end adds six rows on every run. Without this clear, a
            // second run would leave 12 entries: rows 0 to 5 twice.
            this.ConsigneeInfoObjListVar.Clear();
            // MallPanelVar is the root for every page lookup. Each page path below is relative to
            // it and starts with "ItemMallPanel/".
            this.MallPanelVar = this._view.transform;
            // Each page follows the same pair of steps: cache the transform in its own field, then
            // register it in _panelVar. The key uses the "…Panel" spelling while the hierarchy
            // path uses "…Page", so the two names must be kept in step by hand.
            this.MainPanelVar = this.MallPanelVar.Find("ItemMallPanel/MainPage");
            this._panelVar.Add("MainPanel", this.MainPanelVar);
            this.SecondPanelVar = this.MallPanelVar.Find("ItemMallPanel/SecondPage");
            this._panelVar.Add("SecondPanel", this.SecondPanelVar);
            this.GraphicDetailsPanelVar = this.MallPanelVar.Find("ItemMallPanel/GraphicDetailsPage");
            this._panelVar.Add("GraphicDetailsPanel", this.GraphicDetailsPanelVar);
            this.NewAddressPanelVar = this.MallPanelVar.Find("ItemMallPanel/NewAddressPage");
            this._panelVar.Add("NewAddressPanel", this.NewAddressPanelVar);
            this.ModifyAddressPanelVar = this.MallPanelVar.Find("ItemMallPanel/ModifyAddressPage");
            this._panelVar.Add("ModifyAddressPanel", this.ModifyAddressPanelVar);
            this.ConsigneeInfoPanelVar = this.MallPanelVar.Find("ItemMallPanel/ConsigneeInfoPage");
            this._panelVar.Add("ConsigneeInfoPanel", this.ConsigneeInfoPanelVar);
            this.QQInputPanelVar = this.MallPanelVar.Find("ItemMallPanel/QQInputPage");
            this._panelVar.Add("QQInputPanel", this.QQInputPanelVar);
            this.PhoneInputPanelVar = this.MallPanelVar.Find("ItemMallPanel/PhoneInputPage");
            this._panelVar.Add("PhoneInputPanel", this.PhoneInputPanelVar);
            this.PayInputPanelVar = this.MallPanelVar.Find("ItemMallPanel/PayInputPage");
            this._panelVar.Add("PayInputPanel", this.PayInputPanelVar);
            this.VirtualSuccessfulPanelVar = this.MallPanelVar.Find("ItemMallPanel/VirtualSuccessfulPage");
            this._panelVar.Add("VirtualSuccessfulPanel", this.VirtualSuccessfulPanelVar);
            this.OrderPanelVar = this.MallPanelVar.Find("ItemMallPanel/OrderPage");
            this._panelVar.Add("OrderPanel", this.OrderPanelVar);
            this.OrderConfirmPanelVar = this.MallPanelVar.Find("ItemMallPanel/OrderConfirmPage");
            this._panelVar.Add("OrderConfirmPanel", this.OrderConfirmPanelVar);
            this.GenerateOrdersPanelVar = this.MallPanelVar.Find("ItemMallPanel/GenerateOrdersPage");
            this._panelVar.Add("GenerateOrdersPanel", this.GenerateOrdersPanelVar);
            this.OrderListPanelVar = this.MallPanelVar.Find("ItemMallPanel/OrderListPage");
            this._panelVar.Add("OrderListPanel", this.OrderListPanelVar);
            this.SharePanelVar = this.MallPanelVar.Find("ItemMallPanel/SharePage");
            this._panelVar.Add("SharePanel", this.SharePanelVar);
            // Only the path string has to match the hierarchy's child name exactly. The _panelVar
            // key "BeanToCardPanel" is chosen on its own and does not depend on that path.
            this.BeanToCardPanelVar = this.MallPanelVar.Find("ItemMallPanel/BeanToCardPgae");
            this._panelVar.Add("BeanToCardPanel", this.BeanToCardPanelVar);
            this.BeanToDiamondPanelVar = this.MallPanelVar.Find("ItemMallPanel/BeanToDiamondPgae");
            this._panelVar.Add("BeanToDiamondPanel", this.BeanToDiamondPanelVar);
            // AddressInputPanelVar is kept only in its field and gets no _panelVar entry. A lookup
            // in _panelVar by key cannot reach this page, unlike its neighbours.
            this.AddressInputPanelVar = this.MallPanelVar.Find("ItemMallPanel/AddressInputPage");
            this.EntityShopConfirmPanelVar = this.MallPanelVar.Find("ItemMallPanel/EntityShopConfirmPage");
            this._panelVar.Add("EntityShopConfirmPanel", this.EntityShopConfirmPanelVar);
            this.EntityShopSuccessfulPanelVar = this.MallPanelVar.Find("ItemMallPanel/EntityShopSuccessfulPage");
            this._panelVar.Add("EntityShopSuccessfulPanel", this.EntityShopSuccessfulPanelVar);
            // Like the address-input page, this page is cached in a field but not added to
            // _panelVar. No handler in this method is attached to it.
            this.SharePageToWeiChatPanelVar = this.MallPanelVar.Find("ItemMallPanel/SharePageToWeiChatPage");
            this.ChoiceLatelyShopPanelVar = this.MallPanelVar.Find("ItemMallPanel/ChoiceLatelyShopPage");
            this._panelVar.Add("ChoiceLatelyShopPanel", this.ChoiceLatelyShopPanelVar);
            this.ChoiceListShopPanelVar = this.MallPanelVar.Find("ItemMallPanel/ChoiceListShopPage");
            this._panelVar.Add("ChoiceListShopPanel", this.ChoiceListShopPanelVar);
            this.ChoiceAreaList1PanelVar = this.MallPanelVar.Find("ItemMallPanel/ChoiceAreaList1Page");
            this._panelVar.Add("ChoiceAreaList1Panel", this.ChoiceAreaList1PanelVar);
            this.ChoiceAreaList2PanelVar = this.MallPanelVar.Find("ItemMallPanel/ChoiceAreaList2Page");
            this._panelVar.Add("ChoiceAreaList2Panel", this.ChoiceAreaList2PanelVar);
            this.ChoicelandmarkList1PanelVar = this.MallPanelVar.Find("ItemMallPanel/ChoicelandmarkList1Page");
            this._panelVar.Add("ChoicelandmarkList1Panel", this.ChoicelandmarkList1PanelVar);
            this.ChoicelandmarkList2PanelVar = this.MallPanelVar.Find("ItemMallPanel/ChoicelandmarkList2Page");
            this._panelVar.Add("ChoicelandmarkList2Panel", this.ChoicelandmarkList2PanelVar);
            // No handler is attached to Main_BackVar here. Near the end of the method it is routed
            // through Func_SetBtnNor and also registered with InputMng, both pointing at
            // Func_BackOff_LobbyPanel.
            this.Main_BackVar = this.MainPanelVar.Find("TopBorder/CloseBtn");
            this.Main_HeadIconBtnVar = this.MainPanelVar.Find("TopBorder/HeadIconBtn");
            // Pressing the head icon calls Func_GenerateOrdersBtnEvent once its tween finishes.
            // The back buttons of the three result pages are routed to the same handler further
            // down.
            EffectButtonEvent.Get(this.Main_HeadIconBtnVar.gameObject).SetTarget(this.Main_HeadIconBtnVar.gameObject);
            EffectButtonEvent.Get(this.Main_HeadIconBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_GenerateOrdersBtnEvent));
            // The title label gets its text from GATextManager by ID, so the text comes from the
            // text table and not from the prefab. The "Appletips" child under the title is then
            // hidden.
            this.MainPanelVar.Find("TopBorder/Titel").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120000");
            this.MainPanelVar.Find("TopBorder/Titel/Appletips").gameObject.SetActive(false);
            this.Main_LeftCategoryPanelVar = this.MainPanelVar.Find("ScreeningPanel/LeftCategoryPanel");
            this.Main_TopSortingPanelVar = this.MainPanelVar.Find("ScreeningPanel/SortingPanel");
            this.Main_BlackBGVar = this.MainPanelVar.Find("ScreeningPanel/BlackBG");
            // The black backdrop starts hidden. Once shown, pressing it runs
            // Func_CloseBlackBGEvent, and its press sound is switched off through
            // IsPressTruePlaySound.
            this.Main_BlackBGVar.gameObject.SetActive(false);
            EffectButtonEvent.Get(this.Main_BlackBGVar.gameObject).SetTarget(this.Main_BlackBGVar.gameObject);
            EffectButtonEvent.Get(this.Main_BlackBGVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_CloseBlackBGEvent));
            EffectButtonEvent.Get(this.Main_BlackBGVar.gameObject).IsPressTruePlaySound = false;
            // ItemScrollViewVar's UIScrollView gets drag-start and drag-finish handlers near the
            // end of this method. ItemUITableVar, found two lines down, is the UITable inside that
            // scroll view.
            this.ItemScrollViewVar = this.MainPanelVar.Find("ItemScrollViewAnchor/ItemScrollView");
            this.Main_ticpsVar = this.MainPanelVar.Find("ticps");
            this.ItemUITableVar = this.MainPanelVar.Find("ItemScrollViewAnchor/ItemScrollView/UITable");
            this.ItemProgressBarVar = this.MainPanelVar.Find("ItemProgressBar");
            this.Main_WalletVar = this.MainPanelVar.Find("TopBorder/Wallet");
            this.Main_PlayerIDVar = this.MainPanelVar.Find("TopBorder/ID");
            this.Main_LoadingVar = this.MainPanelVar.Find("loading");
            // The loading indicator starts hidden. Other code decides when to show it.
            this.Main_LoadingVar.gameObject.SetActive(false);
            this.Main_MoretipsVar = this.MainPanelVar.Find("Moretips");
            // The exchange area holds two alternative containers, Normal and Sals, and each has
            // its own Submit button bound below.
            this.Second_BackVar = this.SecondPanelVar.Find("TopBorder/BackOff");
            this.Second_PriceVar = this.SecondPanelVar.Find("TopBorder/exchange/Price");
            this.Second_InventoryVar = this.SecondPanelVar.Find("TopBorder/exchange/Inventory");
            this.Second_MarksVar = this.SecondPanelVar.Find("TopBorder/exchange/Marks");
            this.Second_WalletVar = this.SecondPanelVar.Find("TopBorder/Wallet");
            this.Second_IDVar = this.SecondPanelVar.Find("TopBorder/ID");
            this.Second_LimitVar = this.SecondPanelVar.Find("TopBorder/exchange/Limit");
            this.Second_EntityShopVar = this.SecondPanelVar.Find("TopBorder/exchange/EntityShop");
            this.Second_NormalVar = this.SecondPanelVar.Find("TopBorder/exchange/Normal");
            this.Second_SalsVar = this.SecondPanelVar.Find("TopBorder/exchange/Sals");
            this.Second_SalstitelVar = this.SecondPanelVar.Find("TopBorder/exchange/Salstitel");
            this.Second_CloseBtnVar = this.SecondPanelVar.Find("TopBorder/CloseBtn");
            this.Second_LimitTipsVar = this.SecondPanelVar.Find("TopBorder/LimitTips");
            this.Second_SupplierVar = this.SecondPanelVar.Find("TopBorder/exchange/Supplier");
            this.Second_EvaluationVar = this.SecondPanelVar.Find("TopBorder/exchange/Evaluation");
            this.Second_FrequencyVar = this.SecondPanelVar.Find("TopBorder/exchange/Frequency");
            // This is the pattern for most close buttons in this method: SetTarget on the button
            // itself, then a tween-finish callback that returns to the lobby through
            // Func_BackOff_LobbyPanel.
            EffectButtonEvent.Get(this.Second_CloseBtnVar.gameObject).SetTarget(this.Second_CloseBtnVar.gameObject);
            EffectButtonEvent.Get(this.Second_CloseBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOff_LobbyPanel));
            this.Second_NorSubmitVar = this.SecondPanelVar.Find("TopBorder/exchange/Normal/Submit");
            this.Second_SalsSubmitVar = this.SecondPanelVar.Find("TopBorder/exchange/Sals/Submit");
            // The Normal and Sals submit buttons both call Func_Second_SubmitBtnEvent. Any
            // difference between the two purchase paths therefore lies in that handler or in the
            // state it reads, not in this wiring.
            EffectButtonEvent.Get(this.Second_NorSubmitVar.gameObject).SetTarget(this.Second_NorSubmitVar.gameObject, this.Second_NorSubmitVar.gameObject);
            EffectButtonEvent.Get(this.Second_NorSubmitVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_Second_SubmitBtnEvent));
            EffectButtonEvent.Get(this.Second_SalsSubmitVar.gameObject).SetTarget(this.Second_SalsSubmitVar.gameObject, this.Second_SalsSubmitVar.gameObject);
            EffectButtonEvent.Get(this.Second_SalsSubmitVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_Second_SubmitBtnEvent));
            // AddBtn and ReduceBtn run their handlers after the press tween finishes. AddBtn1 and
            // ReduceBtn1 then bind the same two methods to a plain NGUI click.
            EffectButtonEvent.Get(this.Second_EntityShopVar.Find("AddBtn").gameObject).SetTarget(this.Second_EntityShopVar.Find("AddBtn").gameObject);
            EffectButtonEvent.Get(this.Second_EntityShopVar.Find("AddBtn").gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_EntityShopAdd));
            EffectButtonEvent.Get(this.Second_EntityShopVar.Find("ReduceBtn").gameObject).SetTarget(this.Second_EntityShopVar.Find("ReduceBtn").gameObject);
            EffectButtonEvent.Get(this.Second_EntityShopVar.Find("ReduceBtn").gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_EntityShopReduce));
            // Func_EntityShopAdd and Func_EntityShopReduce are converted both to
            // ButtonEvent.VoidDelegatePressFinish and to UIEventListener.VoidDelegate. C# accepts
            // this only if each method's signature fits both delegate types.
            UIEventListener.Get(this.Second_EntityShopVar.Find("AddBtn1").gameObject).onClick += new UIEventListener.VoidDelegate(this.Func_EntityShopAdd);
            UIEventListener.Get(this.Second_EntityShopVar.Find("ReduceBtn1").gameObject).onClick += new UIEventListener.VoidDelegate(this.Func_EntityShopReduce);
            this.Second_NameVar = this.SecondPanelVar.Find("TopBorder/Name");
            this.Second_NoteVar = this.SecondPanelVar.Find("TopBorder/Note");
            this.Second_SalesIconVar = this.SecondPanelVar.Find("TopBorder/SalesIcon");
            this.Second_PreferentialInfoVar = this.SecondPanelVar.Find("TopBorder/exchange/PreferentialInfo");
            this.Second_ProgressBarVar = this.SecondPanelVar.Find("ProgressBar");
            this.Second_Details_SubmitVar = this.SecondPanelVar.Find("TopBorder/Details/Submit");
            // The details Submit button opens the graphic-details flow through
            // Func_GraphicDetails_SubmitBtnEvent after its press tween.
            EffectButtonEvent.Get(this.Second_Details_SubmitVar.gameObject).SetTarget(this.Second_Details_SubmitVar.gameObject, this.Second_Details_SubmitVar.gameObject);
            EffectButtonEvent.Get(this.Second_Details_SubmitVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_GraphicDetails_SubmitBtnEvent));
            this.Second_TableVar = this.SecondPanelVar.Find("ItemScrollView/UITable");
            // Second_ImageVar is the SecondPage child named "0". Main's ItemPrefabVar and
            // OrderList_IDItemVar are also fetched by plain numeric child names.
            this.Second_ImageVar = this.SecondPanelVar.Find("0");
            this.GraphicDetails_BackVar = this.GraphicDetailsPanelVar.Find("TopBorder/BackOff");
            this.GraphicDetails_ProgressBarVar = this.GraphicDetailsPanelVar.Find("PCProgressBar");
            this.GraphicDetails_TableVar = this.GraphicDetailsPanelVar.Find("PCItemScrollView/UITable");
            // Only the PC variants of the details progress bar and image table are made active;
            // the M variants are switched off. GraphicDetails_TableVar was set to the PC table
            // just above, which keeps it in step with the visible variant.
            this.GraphicDetailsPanelVar.Find("MProgressBar").gameObject.SetActive(false);
            this.GraphicDetailsPanelVar.Find("MItemScrollView/UITable").gameObject.SetActive(false);
            this.GraphicDetailsPanelVar.Find("PCProgressBar").gameObject.SetActive(true);
            this.GraphicDetailsPanelVar.Find("PCItemScrollView/UITable").gameObject.SetActive(true);

            this.GraphicDetails_CloseBtnVar = this.GraphicDetailsPanelVar.Find("TopBorder/CloseBtn");
            EffectButtonEvent.Get(this.GraphicDetails_CloseBtnVar.gameObject).SetTarget(this.GraphicDetails_CloseBtnVar.gameObject);
            EffectButtonEvent.Get(this.GraphicDetails_CloseBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOff_LobbyPanel));
            EffectButtonEvent.Get(this.GraphicDetails_CloseBtnVar.gameObject).IsPressTruePlaySound = false;
            this.Order_BackVar = this.OrderPanelVar.Find("TopBorder/BackOff");
            this.Order_NameVar = this.OrderPanelVar.Find("Information/ConsigneeInfo/name");
            this.Order_PhoneVar = this.OrderPanelVar.Find("Information/ConsigneeInfo/phone");
            this.Order_AddressVar = this.OrderPanelVar.Find("Information/ConsigneeInfo/address");
            this.Order_CommoditynameVar = this.OrderPanelVar.Find("Information/CommodityInfo/commodityname");
            this.Order_CommodityiconVar = this.OrderPanelVar.Find("Information/CommodityInfo/commodityicon");
            this.Order_SalesVar = this.OrderPanelVar.Find("Information/SettlementInfo/sales");
            this.Order_PriceVar = this.OrderPanelVar.Find("Information/SettlementInfo/price");
            this.Order_OriginalpriceVar = this.OrderPanelVar.Find("Information/SettlementInfo/originalprice");
            // The consignee Next button opens the address list through
            // Func_ShowConsigneeInfoEvent.
            this.Order_NextBtnVar = this.OrderPanelVar.Find("Information/ConsigneeInfo/NextBtn");
            EffectButtonEvent.Get(this.Order_NextBtnVar.gameObject).SetTarget(this.Order_NextBtnVar.gameObject, this.Order_NextBtnVar.gameObject);
            EffectButtonEvent.Get(this.Order_NextBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_ShowConsigneeInfoEvent));
            this.Order_SubmitVar = this.OrderPanelVar.Find("Information/SettlementInfo/Submit");
            EffectButtonEvent.Get(this.Order_SubmitVar.gameObject).SetTarget(this.Order_SubmitVar.gameObject, this.Order_SubmitVar.gameObject);
            EffectButtonEvent.Get(this.Order_SubmitVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_OrderSubimtBtnEvent));
            this.Order_GetVar = this.OrderPanelVar.Find("Information/Get");
            this.Order_tipsVar = this.OrderPanelVar.Find("Information/tips");
            this.Order_SupplierVar = this.OrderPanelVar.Find("Information/CommodityInfo/Supplier");
            this.Order_tipsVar.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120113");
            // Order_GetVar and Order_SubmitVar both run Func_OrderSubimtBtnEvent. The Submit
            // buttons on OrderConfirm and EntityShopConfirm further down use the same handler, so
            // four buttons end in one submit routine.
            EffectButtonEvent.Get(this.Order_GetVar.gameObject).SetTarget(this.Order_GetVar.gameObject, this.Order_GetVar.gameObject);
            EffectButtonEvent.Get(this.Order_GetVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_OrderSubimtBtnEvent));
            this.Order_CloseBtnVar = this.OrderPanelVar.Find("TopBorder/CloseBtn");
            EffectButtonEvent.Get(this.Order_CloseBtnVar.gameObject).SetTarget(this.Order_CloseBtnVar.gameObject);
            EffectButtonEvent.Get(this.Order_CloseBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOff_LobbyPanel));
            EffectButtonEvent.Get(this.Order_CloseBtnVar.gameObject).IsPressTruePlaySound = false;
            this.NewAddress_BackVar = this.NewAddressPanelVar.Find("TopBorder/BackOff");
            this.NewAddress_NameInputVar = this.NewAddressPanelVar.Find("Information/NameInput");
            // NGUI's onSelect fires with true when the input gains selection and false when it
            // loses it. These "OnValueChange" handlers therefore run on focus changes, not on each
            // keystroke.
            UIEventListener.Get(this.NewAddress_NameInputVar.gameObject).onSelect += new UIEventListener.BoolDelegate(this.Func_NewAddress_NameInput_OnValueChange);
            this.NewAddress_PhoneInputVar = this.NewAddressPanelVar.Find("Information/PhoneInput");
            UIEventListener.Get(this.NewAddress_PhoneInputVar.gameObject).onSelect += new UIEventListener.BoolDelegate(this.Func_NewAddress_PhoneInput_OnValueChange);
            this.NewAddress_AddressInputVar = this.NewAddressPanelVar.Find("Information/AddressInput");
            UIEventListener.Get(this.NewAddress_AddressInputVar.gameObject).onSelect += new UIEventListener.BoolDelegate(this.Func_NewAddress_AddressInput_OnValueChange);
            // The three popup lists for city, area and province are only cached here. Their
            // onChange callbacks are attached near the end of this method, after both address
            // pages have been resolved.
            this.NewAddress_CityListVar = this.NewAddressPanelVar.Find("Information/CityList");
            this.NewAddress_AreaListVar = this.NewAddressPanelVar.Find("Information/AreaList");
            this.NewAddress_ProvincesListVar = this.NewAddressPanelVar.Find("Information/ProvincesList");
            this.NewAddress_SubmitVar = this.NewAddressPanelVar.Find("Submit");
            EffectButtonEvent.Get(this.NewAddress_SubmitVar.gameObject).SetTarget(this.NewAddress_SubmitVar.gameObject, this.NewAddress_SubmitVar.gameObject);
            EffectButtonEvent.Get(this.NewAddress_SubmitVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_SendNewAddress_SubmitBtnEvent));
            this.NewAddress_CloseBtnVar = this.NewAddressPanelVar.Find("TopBorder/CloseBtn");
            EffectButtonEvent.Get(this.NewAddress_CloseBtnVar.gameObject).SetTarget(this.NewAddress_CloseBtnVar.gameObject);
            EffectButtonEvent.Get(this.NewAddress_CloseBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOff_LobbyPanel));
            EffectButtonEvent.Get(this.NewAddress_CloseBtnVar.gameObject).IsPressTruePlaySound = false;
            this.NewAddress_RegionInputVar = this.NewAddressPanelVar.Find("Information/RegionInput");
            this.NewAddress_sanjiaoVar = this.NewAddressPanelVar.Find("Information/RegionInput/sanjiao");
            // Clicking the triangle icon in the region input opens the address-input page through
            // Func_InitAddressInputPage. ModifyAddress's triangle below calls the same method, so
            // it serves both the new-address and modify-address pages.
            UIEventListener.Get(this.NewAddress_sanjiaoVar.gameObject).onClick += new UIEventListener.VoidDelegate(this.Func_InitAddressInputPage);
            this.ModifyAddress_BackVar = this.ModifyAddressPanelVar.Find("TopBorder/BackOff");
            this.ModifyAddress_NameInputVar = this.ModifyAddressPanelVar.Find("Information/NameInput");
            UIEventListener.Get(this.ModifyAddress_NameInputVar.gameObject).onSelect += new UIEventListener.BoolDelegate(this.Func_ModifyAddress_NameInput_OnValueChange);
            this.ModifyAddress_PhoneInputVar = this.ModifyAddressPanelVar.Find("Information/PhoneInput");
            UIEventListener.Get(this.ModifyAddress_PhoneInputVar.gameObject).onSelect += new UIEventListener.BoolDelegate(this.Func_ModifyAddress_PhoneInput_OnValueChange);
            this.ModifyAddress_AddressInputVar = this.ModifyAddressPanelVar.Find("Information/AddressInput");
            UIEventListener.Get(this.ModifyAddress_AddressInputVar.gameObject).onSelect += new UIEventListener.BoolDelegate(this.Func_ModifyAddress_AddressInput_OnValueChange);
            this.ModifyAddress_CloseBtnVar = this.ModifyAddressPanelVar.Find("TopBorder/CloseBtn");
            EffectButtonEvent.Get(this.ModifyAddress_CloseBtnVar.gameObject).SetTarget(this.ModifyAddress_CloseBtnVar.gameObject);
            EffectButtonEvent.Get(this.ModifyAddress_CloseBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOff_LobbyPanel));
            EffectButtonEvent.Get(this.ModifyAddress_CloseBtnVar.gameObject).IsPressTruePlaySound = false;
            this.ModifyAddress_CityListVar = this.ModifyAddressPanelVar.Find("Information/CityList");
            this.ModifyAddress_AreaListVar = this.ModifyAddressPanelVar.Find("Information/AreaList");
            this.ModifyAddress_ProvincesListVar = this.ModifyAddressPanelVar.Find("Information/ProvincesList");
            // ModifyAddress has two submit objects, Submit and SubmitNor. Both are bound to
            // Func_SendModifyAddress_SubmitBtnEvent, so whichever one is shown sends the same
            // request.
            this.ModifyAddress_SubmitVar = this.ModifyAddressPanelVar.Find("Submit");
            this.ModifyAddress_SubmitNorVar = this.ModifyAddressPanelVar.Find("SubmitNor");
            this.ModifyAddress_DeleteVar = this.ModifyAddressPanelVar.Find("Delete");
            // The Delete button runs Func_DeleteAddressEvent after its press tween.
            EffectButtonEvent.Get(this.ModifyAddress_DeleteVar.gameObject).SetTarget(this.ModifyAddress_DeleteVar.gameObject, this.ModifyAddress_DeleteVar.gameObject);
            EffectButtonEvent.Get(this.ModifyAddress_DeleteVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_DeleteAddressEvent));
            EffectButtonEvent.Get(this.ModifyAddress_SubmitNorVar.gameObject).SetTarget(this.ModifyAddress_SubmitNorVar.gameObject, this.ModifyAddress_SubmitNorVar.gameObject);
            EffectButtonEvent.Get(this.ModifyAddress_SubmitNorVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_SendModifyAddress_SubmitBtnEvent));
            EffectButtonEvent.Get(this.ModifyAddress_SubmitVar.gameObject).SetTarget(this.ModifyAddress_SubmitVar.gameObject, this.ModifyAddress_SubmitVar.gameObject);
            EffectButtonEvent.Get(this.ModifyAddress_SubmitVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_SendModifyAddress_SubmitBtnEvent));
            // ModifyAddress_IDVar is the page child named "id". It is only cached here.
            this.ModifyAddress_IDVar = this.ModifyAddressPanelVar.Find("id");
            this.ModifyAddress_RegionInputVar = this.ModifyAddressPanelVar.Find("Information/RegionInput");
            this.ModifyAddress_sanjiaoVar = this.ModifyAddressPanelVar.Find("Information/RegionInput/sanjiao");
            UIEventListener.Get(this.ModifyAddress_sanjiaoVar.gameObject).onClick += new UIEventListener.VoidDelegate(this.Func_InitAddressInputPage);
            this.ConsigneeInfo_BackVar = this.ConsigneeInfoPanelVar.Find("TopBorder/BackOff");
            this.ConsigneeInfo_NewAddressbtnVar = this.ConsigneeInfoPanelVar.Find("NewAddress");
            this.ConsigneeInfo_ProgressBarVar = this.ConsigneeInfoPanelVar.Find("ProgressBar");
            this.ConsigneeInfo_UITableVar = this.ConsigneeInfoPanelVar.Find("AddressScrollView/UITable");
            // The consignee page's NewAddress button switches to the new-address form through
            // Func_ShowNewAddressEvent.
            EffectButtonEvent.Get(this.ConsigneeInfo_NewAddressbtnVar.gameObject).SetTarget(this.ConsigneeInfo_NewAddressbtnVar.gameObject, this.ConsigneeInfo_NewAddressbtnVar.gameObject);
            EffectButtonEvent.Get(this.ConsigneeInfo_NewAddressbtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_ShowNewAddressEvent));
            this.ConsigneeInfo_CloseBtnVar = this.ConsigneeInfoPanelVar.Find("TopBorder/CloseBtn");
            EffectButtonEvent.Get(this.ConsigneeInfo_CloseBtnVar.gameObject).SetTarget(this.ConsigneeInfo_CloseBtnVar.gameObject);
            EffectButtonEvent.Get(this.ConsigneeInfo_CloseBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOff_LobbyPanel));
            EffectButtonEvent.Get(this.ConsigneeInfo_CloseBtnVar.gameObject).IsPressTruePlaySound = false;
            this.QQInput_BackVar = this.QQInputPanelVar.Find("TopBorder/BackOff");
            // The QQInput, PayInput and PhoneInput pages below share one layout: a Submit bound to
            // that page's own submit handler, an Input under TopBorder whose focus changes run an
            // OnValueChange handler, a tips label, and a close button to the lobby.
            this.QQInput_tipsVar = this.QQInputPanelVar.Find("ticp");
            this.QQInput_SubmitVar = this.QQInputPanelVar.Find("Submit");
            EffectButtonEvent.Get(this.QQInput_SubmitVar.gameObject).SetTarget(this.QQInput_SubmitVar.gameObject, this.QQInput_SubmitVar.gameObject);
            EffectButtonEvent.Get(this.QQInput_SubmitVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_QQSubimtBtnEvent));
            this.QQInput_InputVar = this.QQInputPanelVar.Find("TopBorder/Input");
            UIEventListener.Get(this.QQInput_InputVar.gameObject).onSelect += new UIEventListener.BoolDelegate(this.Func_QQInput_OnValueChange);
            this.QQInput_CloseBtnVar = this.QQInputPanelVar.Find("TopBorder/CloseBtn");
            EffectButtonEvent.Get(this.QQInput_CloseBtnVar.gameObject).SetTarget(this.QQInput_CloseBtnVar.gameObject);
            EffectButtonEvent.Get(this.QQInput_CloseBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOff_LobbyPanel));
            EffectButtonEvent.Get(this.QQInput_CloseBtnVar.gameObject).IsPressTruePlaySound = false;
            this.PayInput_BackVar = this.PayInputPanelVar.Find("TopBorder/BackOff");
            this.PayInput_SubmitVar = this.PayInputPanelVar.Find("Submit");
            EffectButtonEvent.Get(this.PayInput_SubmitVar.gameObject).SetTarget(this.PayInput_SubmitVar.gameObject, this.PayInput_SubmitVar.gameObject);
            EffectButtonEvent.Get(this.PayInput_SubmitVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_PaySubimtBtnEvent));
            this.PayInput_InputVar = this.PayInputPanelVar.Find("TopBorder/Input");
            UIEventListener.Get(this.PayInput_InputVar.gameObject).onSelect += new UIEventListener.BoolDelegate(this.Func_PayInput_OnValueChange);
            this.PayInput_CloseBtnVar = this.PayInputPanelVar.Find("TopBorder/CloseBtn");
            this.PayInput_tipsVar = this.PayInputPanelVar.Find("tips");
            EffectButtonEvent.Get(this.PayInput_CloseBtnVar.gameObject).SetTarget(this.PayInput_CloseBtnVar.gameObject);
            EffectButtonEvent.Get(this.PayInput_CloseBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOff_LobbyPanel));
            EffectButtonEvent.Get(this.PayInput_CloseBtnVar.gameObject).IsPressTruePlaySound = false;
            this.PhoneInput_BackVar = this.PhoneInputPanelVar.Find("TopBorder/BackOff");
            this.PhoneInput_SubmitVar = this.PhoneInputPanelVar.Find("Submit");
            EffectButtonEvent.Get(this.PhoneInput_SubmitVar.gameObject).SetTarget(this.PhoneInput_SubmitVar.gameObject, this.PhoneInput_SubmitVar.gameObject);
            EffectButtonEvent.Get(this.PhoneInput_SubmitVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_PhoneSubimtBtnEvent));
            this.PhoneInput_InputVar = this.PhoneInputPanelVar.Find("TopBorder/Input");
            UIEventListener.Get(this.PhoneInput_InputVar.gameObject).onSelect += new UIEventListener.BoolDelegate(this.Func_PhoneInput_OnValueChange);
            this.PhoneInput_ticpVar = this.PhoneInputPanelVar.Find("ticp");
            this.PhoneInput_CloseBtnVar = this.PhoneInputPanelVar.Find("TopBorder/CloseBtn");
            EffectButtonEvent.Get(this.PhoneInput_CloseBtnVar.gameObject).SetTarget(this.PhoneInput_CloseBtnVar.gameObject);
            EffectButtonEvent.Get(this.PhoneInput_CloseBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOff_LobbyPanel));
            EffectButtonEvent.Get(this.PhoneInput_CloseBtnVar.gameObject).IsPressTruePlaySound = false;
            // OrderConfirm's Submit joins the shared Func_OrderSubimtBtnEvent handler. The Goods
            // children below are cached here for other code to fill in.
            this.OrderConfirm_BackVar = this.OrderConfirmPanelVar.Find("TopBorder/BackOff");
            this.OrderConfirm_SubmitVar = this.OrderConfirmPanelVar.Find("Submit");
            EffectButtonEvent.Get(this.OrderConfirm_SubmitVar.gameObject).SetTarget(this.OrderConfirm_SubmitVar.gameObject, this.OrderConfirm_SubmitVar.gameObject);
            EffectButtonEvent.Get(this.OrderConfirm_SubmitVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_OrderSubimtBtnEvent));
            this.OrderConfirm_accountVar = this.OrderConfirmPanelVar.Find("Goods/account");
            this.OrderConfirm_tipsVar = this.OrderConfirmPanelVar.Find("Goods/tips");
            this.OrderConfirm_nameVar = this.OrderConfirmPanelVar.Find("Goods/name");
            this.OrderConfirm_numVar = this.OrderConfirmPanelVar.Find("Goods/num");
            this.OrderConfirm_iconVar = this.OrderConfirmPanelVar.Find("Goods/icon");
            this.OrderConfirm_originalpriceVar = this.OrderConfirmPanelVar.Find("Goods/originalprice");
            this.OrderConfirm_priceVar = this.OrderConfirmPanelVar.Find("Goods/price");
            this.OrderConfirm_salesVar = this.OrderConfirmPanelVar.Find("Goods/sales");
            this.OrderConfirm_SupplierVar = this.OrderConfirmPanelVar.Find("Goods/Supplier");
            this.OrderConfirmPanelVar.Find("Goods/tips").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("");
            this.OrderConfirm_WalletVar = this.OrderConfirmPanelVar.Find("TopBorder/Wallet");
            this.OrderConfirm_CloseBtnVar = this.OrderConfirmPanelVar.Find("TopBorder/CloseBtn");
            EffectButtonEvent.Get(this.OrderConfirm_CloseBtnVar.gameObject).SetTarget(this.OrderConfirm_CloseBtnVar.gameObject);
            EffectButtonEvent.Get(this.OrderConfirm_CloseBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOff_LobbyPanel));
            EffectButtonEvent.Get(this.OrderConfirm_CloseBtnVar.gameObject).IsPressTruePlaySound = false;
            // EntityShopConfirm caches its product fields and its shop fields (shopname,
            // shopaddress, shopid, shopicon) side by side. Its Submit also goes to
            // Func_OrderSubimtBtnEvent.
            this.EntityShopConfirm_BackVar = this.EntityShopConfirmPanelVar.Find("TopBorder/BackOff");
            this.EntityShopConfirm_SubmitVar = this.EntityShopConfirmPanelVar.Find("Submit");
            EffectButtonEvent.Get(this.EntityShopConfirm_SubmitVar.gameObject).SetTarget(this.EntityShopConfirm_SubmitVar.gameObject, this.EntityShopConfirm_SubmitVar.gameObject);
            EffectButtonEvent.Get(this.EntityShopConfirm_SubmitVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_OrderSubimtBtnEvent));
            this.EntityShopConfirm_nameVar = this.EntityShopConfirmPanelVar.Find("Goods/name");
            this.EntityShopConfirm_iconVar = this.EntityShopConfirmPanelVar.Find("Goods/icon");
            this.EntityShopConfirm_bdphoneVar = this.EntityShopConfirmPanelVar.Find("Goods/bdphone");
            this.EntityShopConfirm_numVar = this.EntityShopConfirmPanelVar.Find("Goods/num");
            this.EntityShopConfirm_CloseBtnVar = this.EntityShopConfirmPanelVar.Find("TopBorder/CloseBtn");
            EffectButtonEvent.Get(this.EntityShopConfirm_CloseBtnVar.gameObject).SetTarget(this.EntityShopConfirm_CloseBtnVar.gameObject);
            EffectButtonEvent.Get(this.EntityShopConfirm_CloseBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOff_LobbyPanel));
            EffectButtonEvent.Get(this.EntityShopConfirm_CloseBtnVar.gameObject).IsPressTruePlaySound = false;
            this.EntityShopConfirm_priceVar = this.EntityShopConfirmPanelVar.Find("Goods/pricetext/price");
            this.EntityShopConfirm_supplierVar = this.EntityShopConfirmPanelVar.Find("Goods/Supplier");
            this.EntityShopConfirm_tipsVar = this.EntityShopConfirmPanelVar.Find("Goods/tips");
            this.EntityShopConfirm_shopnameVar = this.EntityShopConfirmPanelVar.Find("Goods/shopname");
            this.EntityShopConfirm_shopaddressVar = this.EntityShopConfirmPanelVar.Find("Goods/shopaddress");
            this.EntityShopConfirm_shopidVar = this.EntityShopConfirmPanelVar.Find("Goods/shopid");
            this.EntityShopConfirm_shopiconVar = this.EntityShopConfirmPanelVar.Find("Goods/shopicon");
            this.EntityShopSuccessful_BackVar = this.EntityShopSuccessfulPanelVar.Find("TopBorder/BackOff");
            // The same text ID fills the "Service telephone" label on both this page and
            // VirtualSuccessful, so a single text-table entry drives both labels.
            this.EntityShopSuccessfulPanelVar.Find("content/bk/Service telephone").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120082");
            this.EntityShopSuccessful_CloseVar = this.EntityShopSuccessfulPanelVar.Find("TopBorder/CloseBtn");
            // GetverCodeT gets its caption from the text table and a press handler,
            // Func_GetverCodeEvent. GetverCodeF is only cached, and no handler is attached to it
            // in this method.
            this.EntityShopSuccessful_GetverCodeTVar = this.EntityShopSuccessfulPanelVar.Find("GetverCodeT");
            this.EntityShopSuccessful_GetverCodeTVar.Find("text").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("140014");
            EffectButtonEvent.Get(this.EntityShopSuccessful_GetverCodeTVar.gameObject).SetTarget(this.EntityShopSuccessful_GetverCodeTVar.gameObject, this.EntityShopSuccessful_GetverCodeTVar.gameObject);
            EffectButtonEvent.Get(this.EntityShopSuccessful_GetverCodeTVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_GetverCodeEvent));
            this.EntityShopSuccessful_GetverCodeFVar = this.EntityShopSuccessfulPanelVar.Find("GetverCodeF");
            this.EntityShopSuccessful_NameVar = this.EntityShopSuccessfulPanelVar.Find("Goods/name");
            this.EntityShopSuccessful_IconVar = this.EntityShopSuccessfulPanelVar.Find("Goods/Icon");
            this.EntityShopSuccessful_OderidVar = this.EntityShopSuccessfulPanelVar.Find("Goods/oderid");
            EffectButtonEvent.Get(this.EntityShopSuccessful_CloseVar.gameObject).SetTarget(this.EntityShopSuccessful_CloseVar.gameObject);
            EffectButtonEvent.Get(this.EntityShopSuccessful_CloseVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOff_LobbyPanel));
            EffectButtonEvent.Get(this.EntityShopSuccessful_CloseVar.gameObject).IsPressTruePlaySound = false;
            this.EntityShopSuccessful_tipsVar = this.EntityShopSuccessfulPanelVar.Find("Goods/tips");
            this.EntityShopSuccessful_shopnameVar = this.EntityShopSuccessfulPanelVar.Find("Information/shopname");
            this.EntityShopSuccessful_shopaddressVar = this.EntityShopSuccessfulPanelVar.Find("Information/shopaddress");
            this.EntityShopSuccessful_shopiconVar = this.EntityShopSuccessfulPanelVar.Find("Information/shopicon");
            this.EntityShopSuccessful_SubmitVar = this.EntityShopSuccessfulPanelVar.Find("Submit");
            // The Submit buttons on EntityShopSuccessful, GenerateOrders and VirtualSuccessful all
            // lead to Func_ShowSharePanel, so each result page goes on to the same share page.
            EffectButtonEvent.Get(this.EntityShopSuccessful_SubmitVar.gameObject).SetTarget(this.EntityShopSuccessful_SubmitVar.gameObject, this.EntityShopSuccessful_SubmitVar.gameObject);
            EffectButtonEvent.Get(this.EntityShopSuccessful_SubmitVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_ShowSharePanel));
            this.GenerateOrders_BackVar = this.GenerateOrdersPanelVar.Find("TopBorder/BackOff");
            this.GenerateOrders_tipsVar = this.GenerateOrdersPanelVar.Find("Orders/tips");
            this.GenerateOrders_SubmitVar = this.GenerateOrdersPanelVar.Find("Submit");
            EffectButtonEvent.Get(this.GenerateOrders_SubmitVar.gameObject).SetTarget(this.GenerateOrders_SubmitVar.gameObject, this.GenerateOrders_SubmitVar.gameObject);
            EffectButtonEvent.Get(this.GenerateOrders_SubmitVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_ShowSharePanel));
            this.GenerateOrders_ordernumberVar = this.GenerateOrdersPanelVar.Find("Orders/ordernumber");
            this.GenerateOrders_iconVar = this.GenerateOrdersPanelVar.Find("Orders/Icon");
            this.GenerateOrders_nameVar = this.GenerateOrdersPanelVar.Find("Orders/name");
            this.GenerateOrders_CloseBtnVar = this.GenerateOrdersPanelVar.Find("TopBorder/CloseBtn");
            EffectButtonEvent.Get(this.GenerateOrders_CloseBtnVar.gameObject).SetTarget(this.GenerateOrders_CloseBtnVar.gameObject);
            EffectButtonEvent.Get(this.GenerateOrders_CloseBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOff_LobbyPanel));
            EffectButtonEvent.Get(this.GenerateOrders_CloseBtnVar.gameObject).IsPressTruePlaySound = false;
            this.VirtualSuccessful_BackVar = this.VirtualSuccessfulPanelVar.Find("TopBorder/BackOff");
            this.VirtualSuccessful_SubmitVar = this.VirtualSuccessfulPanelVar.Find("Submit");
            EffectButtonEvent.Get(this.VirtualSuccessful_SubmitVar.gameObject).SetTarget(this.VirtualSuccessful_SubmitVar.gameObject, this.VirtualSuccessful_SubmitVar.gameObject);
            EffectButtonEvent.Get(this.VirtualSuccessful_SubmitVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_ShowSharePanel));
            this.VirtualSuccessful_IconVar = this.VirtualSuccessfulPanelVar.Find("Goods/Icon");
            this.VirtualSuccessful_nameVar = this.VirtualSuccessfulPanelVar.Find("Goods/name");
            this.VirtualSuccessful_tipsVar = this.VirtualSuccessfulPanelVar.Find("Goods/tips");
            this.VirtualSuccessful_contentVar = this.VirtualSuccessfulPanelVar.Find("content");
            this.VirtualSuccessful_numVar = this.VirtualSuccessfulPanelVar.Find("Goods/num");
            this.VirtualSuccessful_oderidVar = this.VirtualSuccessfulPanelVar.Find("Goods/oderid");
            this.VirtualSuccessful_CloseBtnVar = this.VirtualSuccessfulPanelVar.Find("TopBorder/CloseBtn");
            this.VirtualSuccessfulPanelVar.Find("content/Service telephone").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120082");
            EffectButtonEvent.Get(this.VirtualSuccessful_CloseBtnVar.gameObject).SetTarget(this.VirtualSuccessful_CloseBtnVar.gameObject);
            EffectButtonEvent.Get(this.VirtualSuccessful_CloseBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOff_LobbyPanel));
            EffectButtonEvent.Get(this.VirtualSuccessful_CloseBtnVar.gameObject).IsPressTruePlaySound = false;
            // The order-list page caches its progress bar, item table, wallet and ID labels, and
            // title. Its back button is routed to the main page near the end of the method.
            this.OrderList_BackVar = this.OrderListPanelVar.Find("TopBorder/BackOff");
            this.OrderList_ProgressBarVar = this.OrderListPanelVar.Find("ProgressBar");
            this.OrderList_ItemUITableVar = this.OrderListPanelVar.Find("ItemScrollView/UITable");
            this.OrderList_WalletVar = this.OrderListPanelVar.Find("TopBorder/Wallet");
            this.OrderList_PlayerIDVar = this.OrderListPanelVar.Find("TopBorder/ID");
            this.OrderList_ticpsVar = this.OrderListPanelVar.Find("ticps");
            this.OrderList_biaoti1Var = this.OrderListPanelVar.Find("biaoti1");
            this.OrderList_CloseBtnVar = this.OrderListPanelVar.Find("TopBorder/CloseBtn");
            EffectButtonEvent.Get(this.OrderList_CloseBtnVar.gameObject).SetTarget(this.OrderList_CloseBtnVar.gameObject);
            EffectButtonEvent.Get(this.OrderList_CloseBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOff_LobbyPanel));
            EffectButtonEvent.Get(this.OrderList_CloseBtnVar.gameObject).IsPressTruePlaySound = false;
            this.OrderList_IDItemVar = this.OrderListPanelVar.Find("00");
            // The share page's close button runs Func_CloseSharePanel rather than the lobby
            // handler used by other close buttons.
            this.Share_CloseVar = this.SharePanelVar.Find("TopBorder/CloseBtn");
            EffectButtonEvent.Get(this.Share_CloseVar.gameObject).SetTarget(this.Share_CloseVar.gameObject);
            EffectButtonEvent.Get(this.Share_CloseVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_CloseSharePanel));
            EffectButtonEvent.Get(this.Share_CloseVar.gameObject).IsPressTruePlaySound = false;
            this.SavePhotoBtnVar = this.SharePanelVar.Find("BottomBorder/SavePhotoBtn");
            EffectButtonEvent.Get(this.SavePhotoBtnVar.gameObject).SetTarget(this.SavePhotoBtnVar.gameObject);
            EffectButtonEvent.Get(this.SavePhotoBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_ShareSavePhoto));
            EffectButtonEvent.Get(this.SavePhotoBtnVar.gameObject).IsPressTruePlaySound = false;
            this.PasteQQBtnVar = this.SharePanelVar.Find("BottomBorder/PasteQQBtn");
            EffectButtonEvent.Get(this.PasteQQBtnVar.gameObject).SetTarget(this.PasteQQBtnVar.gameObject);
            EffectButtonEvent.Get(this.PasteQQBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_SharePasteQQ));
            EffectButtonEvent.Get(this.PasteQQBtnVar.gameObject).IsPressTruePlaySound = false;
            this.Share_FriendsBtnVar = this.SharePanelVar.Find("BottomBorder/FriendsBtn");
            EffectButtonEvent.Get(this.Share_FriendsBtnVar.gameObject).SetTarget(this.Share_FriendsBtnVar.gameObject, this.Share_FriendsBtnVar.gameObject);
            EffectButtonEvent.Get(this.Share_FriendsBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_ShareFriendsBtn));
            this.Share_CircleBtnVar = this.SharePanelVar.Find("BottomBorder/CircleBtn");
            EffectButtonEvent.Get(this.Share_CircleBtnVar.gameObject).SetTarget(this.Share_CircleBtnVar.gameObject, this.Share_CircleBtnVar.gameObject);
            EffectButtonEvent.Get(this.Share_CircleBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_ShareCircleBtn));
            this.SavePictureBtnVar = this.SharePanelVar.Find("BottomBorder/SavePictureBtn");
            EffectButtonEvent.Get(this.SavePictureBtnVar.gameObject).SetTarget(this.SavePictureBtnVar.gameObject);
            EffectButtonEvent.Get(this.SavePictureBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_ShareSavePicture));
            EffectButtonEvent.Get(this.SavePictureBtnVar.gameObject).IsPressTruePlaySound = false;
            // All five share buttons are bound above, but this block sets which ones show at
            // start: PasteQQBtn and SavePictureBtn are active; SavePhotoBtn, FriendsBtn and
            // CircleBtn are hidden. Handlers on hidden objects fire only after other code
            // activates them.
            this.SavePhotoBtnVar.gameObject.SetActive(false);
            this.PasteQQBtnVar.gameObject.SetActive(true);
            this.Share_FriendsBtnVar.gameObject.SetActive(false);
            this.Share_CircleBtnVar.gameObject.SetActive(false);
            this.SavePictureBtnVar.gameObject.SetActive(true);
            // Each bean-exchange page has two exits. Close goes to the lobby through
            // Func_BackOff_LobbyPanel, and BackOff returns to the main page through
            // Func_BackOff_MainPanel.
            this.BeanToCard_CloseVar = this.BeanToCardPanelVar.Find("TopBorder/CloseBtn");
            EffectButtonEvent.Get(this.BeanToCard_CloseVar.gameObject).SetTarget(this.BeanToCard_CloseVar.gameObject);
            EffectButtonEvent.Get(this.BeanToCard_CloseVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOff_LobbyPanel));
            EffectButtonEvent.Get(this.BeanToCard_CloseVar.gameObject).IsPressTruePlaySound = false;
            this.BeanToCard_BackOffVar = this.BeanToCardPanelVar.Find("TopBorder/BackOff");
            EffectButtonEvent.Get(this.BeanToCard_BackOffVar.gameObject).SetTarget(this.BeanToCard_BackOffVar.gameObject);
            EffectButtonEvent.Get(this.BeanToCard_BackOffVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOff_MainPanel));
            EffectButtonEvent.Get(this.BeanToCard_BackOffVar.gameObject).IsPressTruePlaySound = false;
            // BeanToCard_BtnVar is only cached here. BeanToDiamond has no matching field, and the
            // two pages' tips labels share one text ID.
            this.BeanToCard_BtnVar = this.BeanToCardPanelVar.Find("ItemScrollView/Btn");
            this.BeanToCardPanelVar.Find("ItemScrollView/Grid/tips/text").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120112");
            this.BeanToDiamond_CloseVar = this.BeanToDiamondPanelVar.Find("TopBorder/CloseBtn");
            EffectButtonEvent.Get(this.BeanToDiamond_CloseVar.gameObject).SetTarget(this.BeanToDiamond_CloseVar.gameObject);
            EffectButtonEvent.Get(this.BeanToDiamond_CloseVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOff_LobbyPanel));
            EffectButtonEvent.Get(this.BeanToDiamond_CloseVar.gameObject).IsPressTruePlaySound = false;
            this.BeanToDiamond_BackOffVar = this.BeanToDiamondPanelVar.Find("TopBorder/BackOff");
            EffectButtonEvent.Get(this.BeanToDiamond_BackOffVar.gameObject).SetTarget(this.BeanToDiamond_BackOffVar.gameObject);
            EffectButtonEvent.Get(this.BeanToDiamond_BackOffVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOff_MainPanel));
            EffectButtonEvent.Get(this.BeanToDiamond_BackOffVar.gameObject).IsPressTruePlaySound = false;
            this.BeanToDiamondPanelVar.Find("ItemScrollView/Grid/tips/text").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120112");
            // The address-input page's BackOff calls Func_CloseAddressInputPanel, which returns to
            // whichever address form opened it. Its CloseBtn leaves for the lobby.
            this.AddressInputPage_BackVar = this.AddressInputPanelVar.Find("TopBorder/BackOff");
            EffectButtonEvent.Get(this.AddressInputPage_BackVar.gameObject).SetTarget(this.AddressInputPage_BackVar.gameObject);
            EffectButtonEvent.Get(this.AddressInputPage_BackVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_CloseAddressInputPanel));
            EffectButtonEvent.Get(this.AddressInputPage_BackVar.gameObject).IsPressTruePlaySound = false;
            this.AddressInputPage_CloseVar = this.AddressInputPanelVar.Find("TopBorder/CloseBtn");
            EffectButtonEvent.Get(this.AddressInputPage_CloseVar.gameObject).SetTarget(this.AddressInputPage_CloseVar.gameObject);
            EffectButtonEvent.Get(this.AddressInputPage_CloseVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOff_LobbyPanel));
            EffectButtonEvent.Get(this.AddressInputPage_CloseVar.gameObject).IsPressTruePlaySound = false;
            // The shop-choice pages form a chain where each BackOff steps to a fixed earlier page.
            // LatelyShop goes to SecondPage, AreaList1 to LatelyShop, AreaList2 to AreaList1,
            // landmarkList1 to AreaList2, landmarkList2 to AreaList1, and ListShop to
            // landmarkList1. Every CloseBtn goes to the lobby.
            this.ChoiceLatelyShopPage_BackVar = this.ChoiceLatelyShopPanelVar.Find("TopBorder/BackOff");
            EffectButtonEvent.Get(this.ChoiceLatelyShopPage_BackVar.gameObject).SetTarget(this.ChoiceLatelyShopPage_BackVar.gameObject);
            EffectButtonEvent.Get(this.ChoiceLatelyShopPage_BackVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOff_SecondPanel));
            EffectButtonEvent.Get(this.ChoiceLatelyShopPage_BackVar.gameObject).IsPressTruePlaySound = false;
            this.ChoiceLatelyShopPage_CloseVar = this.ChoiceLatelyShopPanelVar.Find("TopBorder/CloseBtn");
            EffectButtonEvent.Get(this.ChoiceLatelyShopPage_CloseVar.gameObject).SetTarget(this.ChoiceLatelyShopPage_CloseVar.gameObject);
            EffectButtonEvent.Get(this.ChoiceLatelyShopPage_CloseVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOff_LobbyPanel));
            EffectButtonEvent.Get(this.ChoiceLatelyShopPage_BackVar.gameObject).IsPressTruePlaySound = false;
            // From the recent-shop page, Other starts a search through Func_ChoiceOtherShop, and
            // Next confirms through Func_SelectShop1.
            this.ChoiceLatelyShopPage_OtherVar = this.ChoiceLatelyShopPanelVar.Find("Other");
            EffectButtonEvent.Get(this.ChoiceLatelyShopPage_OtherVar.gameObject).SetTarget(this.ChoiceLatelyShopPage_OtherVar.gameObject, this.ChoiceLatelyShopPage_OtherVar.gameObject);
            EffectButtonEvent.Get(this.ChoiceLatelyShopPage_OtherVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_ChoiceOtherShop));
            this.ChoiceLatelyShopPage_NextVar = this.ChoiceLatelyShopPanelVar.Find("Next");
            EffectButtonEvent.Get(this.ChoiceLatelyShopPage_NextVar.gameObject).SetTarget(this.ChoiceLatelyShopPage_NextVar.gameObject, this.ChoiceLatelyShopPage_NextVar.gameObject);
            EffectButtonEvent.Get(this.ChoiceLatelyShopPage_NextVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_SelectShop1));
            // Shop1 and Shop2 both use Func_SelectLately for a plain click. Telling them apart
            // rests on the GameObject that UIEventListener passes to the handler.
            this.ChoiceLatelyShopPage_shop1Var = this.ChoiceLatelyShopPanelVar.Find("Information/Shop1");
            UIEventListener.Get(this.ChoiceLatelyShopPage_shop1Var.gameObject).onClick += new UIEventListener.VoidDelegate(this.Func_SelectLately);
            this.ChoiceLatelyShopPage_shop2Var = this.ChoiceLatelyShopPanelVar.Find("Information/Shop2");
            UIEventListener.Get(this.ChoiceLatelyShopPage_shop2Var.gameObject).onClick += new UIEventListener.VoidDelegate(this.Func_SelectLately);
            // AreaList1's title label is given text right after it is found. The titles of
            // AreaList2, both landmark lists and ListShop are only cached.
            this.ChoiceAreaList1Page_BackVar = this.ChoiceAreaList1PanelVar.Find("TopBorder/BackOff");
            EffectButtonEvent.Get(this.ChoiceAreaList1Page_BackVar.gameObject).SetTarget(this.ChoiceAreaList1Page_BackVar.gameObject);
            EffectButtonEvent.Get(this.ChoiceAreaList1Page_BackVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOfChoiceLatelyShopPage));
            this.ChoiceAreaList1Page_CloseVar = this.ChoiceAreaList1PanelVar.Find("TopBorder/CloseBtn");
            EffectButtonEvent.Get(this.ChoiceAreaList1Page_CloseVar.gameObject).SetTarget(this.ChoiceAreaList1Page_CloseVar.gameObject);
            EffectButtonEvent.Get(this.ChoiceAreaList1Page_CloseVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOff_LobbyPanel));
            this.ChoiceAreaList1Page_titelVar = this.ChoiceAreaList1PanelVar.Find("Information/titel");
            this.ChoiceAreaList1Page_titelVar.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("");
            this.ChoiceAreaList2Page_BackVar = this.ChoiceAreaList2PanelVar.Find("TopBorder/BackOff");
            EffectButtonEvent.Get(this.ChoiceAreaList2Page_BackVar.gameObject).SetTarget(this.ChoiceAreaList2Page_BackVar.gameObject);
            EffectButtonEvent.Get(this.ChoiceAreaList2Page_BackVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOfChoiceAreaList1Page));
            this.ChoiceAreaList2Page_CloseVar = this.ChoiceAreaList2PanelVar.Find("TopBorder/CloseBtn");
            EffectButtonEvent.Get(this.ChoiceAreaList2Page_CloseVar.gameObject).SetTarget(this.ChoiceAreaList2Page_CloseVar.gameObject);
            EffectButtonEvent.Get(this.ChoiceAreaList2Page_CloseVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOff_LobbyPanel));
            this.ChoiceAreaList2Page_titelVar = this.ChoiceAreaList2PanelVar.Find("Information/titel");
            this.ChoicelandmarkList1Panel_BackVar = this.ChoicelandmarkList1PanelVar.Find("TopBorder/BackOff");
            EffectButtonEvent.Get(this.ChoicelandmarkList1Panel_BackVar.gameObject).SetTarget(this.ChoicelandmarkList1Panel_BackVar.gameObject);
            EffectButtonEvent.Get(this.ChoicelandmarkList1Panel_BackVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOfChoiceAreaList2Page));
            this.ChoicelandmarkList1Panel_CloseVar = this.ChoicelandmarkList1PanelVar.Find("TopBorder/CloseBtn");
            EffectButtonEvent.Get(this.ChoicelandmarkList1Panel_CloseVar.gameObject).SetTarget(this.ChoicelandmarkList1Panel_CloseVar.gameObject);
            EffectButtonEvent.Get(this.ChoicelandmarkList1Panel_CloseVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOff_LobbyPanel));
            this.ChoicelandmarkList1Panel_titelVar = this.ChoicelandmarkList1PanelVar.Find("Information/titel");
            this.ChoicelandmarkList2Panel_BackVar = this.ChoicelandmarkList2PanelVar.Find("TopBorder/BackOff");
            EffectButtonEvent.Get(this.ChoicelandmarkList2Panel_BackVar.gameObject).SetTarget(this.ChoicelandmarkList2Panel_BackVar.gameObject);
            EffectButtonEvent.Get(this.ChoicelandmarkList2Panel_BackVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOfChoiceAreaList1Page));
            this.ChoicelandmarkList2Panel_CloseVar = this.ChoicelandmarkList2PanelVar.Find("TopBorder/CloseBtn");
            EffectButtonEvent.Get(this.ChoicelandmarkList2Panel_CloseVar.gameObject).SetTarget(this.ChoicelandmarkList2Panel_CloseVar.gameObject);
            EffectButtonEvent.Get(this.ChoicelandmarkList2Panel_CloseVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOff_LobbyPanel));
            this.ChoicelandmarkList2Panel_titelVar = this.ChoicelandmarkList2PanelVar.Find("Information/titel");
            this.ChoiceListShopPage_BackVar = this.ChoiceListShopPanelVar.Find("TopBorder/BackOff");
            EffectButtonEvent.Get(this.ChoiceListShopPage_BackVar.gameObject).SetTarget(this.ChoiceListShopPage_BackVar.gameObject);
            EffectButtonEvent.Get(this.ChoiceListShopPage_BackVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOfChoicelandmarkList1Page));
            this.ChoiceListShopPage_CloseVar = this.ChoiceListShopPanelVar.Find("TopBorder/CloseBtn");
            EffectButtonEvent.Get(this.ChoiceListShopPage_CloseVar.gameObject).SetTarget(this.ChoiceListShopPage_CloseVar.gameObject);
            EffectButtonEvent.Get(this.ChoiceListShopPage_CloseVar.gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOff_LobbyPanel));
            this.ChoiceListShopPage_titelVar = this.ChoiceListShopPanelVar.Find("Information/titel");
            // UIPopupList.onChange callbacks take no arguments, unlike the button delegates above.
            // Each list on the new-address and modify-address pages gets its own handler for
            // province, city and area.
            EventDelegate.Add(this.NewAddress_ProvincesListVar.GetComponent<UIPopupList>().onChange, new EventDelegate.Callback(this.Func_NewAddressProvincesEvent));
            EventDelegate.Add(this.NewAddress_CityListVar.GetComponent<UIPopupList>().onChange, new EventDelegate.Callback(this.Func_NewAddressCityEvent));
            EventDelegate.Add(this.NewAddress_AreaListVar.GetComponent<UIPopupList>().onChange, new EventDelegate.Callback(this.Func_NewAddressAreaEvent));
            EventDelegate.Add(this.ModifyAddress_ProvincesListVar.GetComponent<UIPopupList>().onChange, new EventDelegate.Callback(this.Func_ModifyAddressProvincesEvent));
            EventDelegate.Add(this.ModifyAddress_CityListVar.GetComponent<UIPopupList>().onChange, new EventDelegate.Callback(this.Func_ModifyAddressCityEvent));
            EventDelegate.Add(this.ModifyAddress_AreaListVar.GetComponent<UIPopupList>().onChange, new EventDelegate.Callback(this.Func_ModifyAddressAreaEvent));
            // Func_SetBtnNor binds each remaining BackOff button to its target. OrderList and
            // SecondPage go back to the main page. PhoneInput, PayInput, QQInput, Order and
            // GraphicDetails go back to SecondPage. ConsigneeInfo goes back to the order page,
            // ModifyAddress to the consignee list, and NewAddress to Func_NewAddressBtn_Back. The
            // three result pages go to Func_GenerateOrdersBtnEvent.
            base.Func_SetBtnNor(this.OrderList_BackVar.gameObject, new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOff_MainPanel));
            base.Func_SetBtnNor(this.VirtualSuccessful_BackVar.gameObject, new ButtonEvent.VoidDelegatePressFinish(this.Func_GenerateOrdersBtnEvent));
            base.Func_SetBtnNor(this.GenerateOrders_BackVar.gameObject, new ButtonEvent.VoidDelegatePressFinish(this.Func_GenerateOrdersBtnEvent));
            base.Func_SetBtnNor(this.EntityShopSuccessful_BackVar.gameObject, new ButtonEvent.VoidDelegatePressFinish(this.Func_GenerateOrdersBtnEvent));
            base.Func_SetBtnNor(this.Second_BackVar.gameObject, new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOff_MainPanel));
            base.Func_SetBtnNor(this.PhoneInput_BackVar.gameObject, new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOff_SecondPanel));
            base.Func_SetBtnNor(this.PayInput_BackVar.gameObject, new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOff_SecondPanel));
            base.Func_SetBtnNor(this.QQInput_BackVar.gameObject, new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOff_SecondPanel));
            base.Func_SetBtnNor(this.Order_BackVar.gameObject, new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOff_SecondPanel));
            base.Func_SetBtnNor(this.GraphicDetails_BackVar.gameObject, new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOff_SecondPanel));
            base.Func_SetBtnNor(this.ConsigneeInfo_BackVar.gameObject, new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOff_OrderPanel));
            base.Func_SetBtnNor(this.ModifyAddress_BackVar.gameObject, new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOff_ConsigneeInfoEvent));
            base.Func_SetBtnNor(this.NewAddress_BackVar.gameObject, new ButtonEvent.VoidDelegatePressFinish(this.Func_NewAddressBtn_Back));
            base.Func_SetBtnNor(this.Main_BackVar.gameObject, new ButtonEvent.VoidDelegatePressFinish(this.Func_BackOff_LobbyPanel));
            // The main back button is also registered with InputMng, paired with the same
            // Func_BackOff_LobbyPanel action that its press binding uses.
            InputMng.instance.Add(this.Main_BackVar.gameObject, new Action<GameObject>(this.Func_BackOff_LobbyPanel));
            // These three handlers are added with +=, so they stay subscribed to Main.updateEvent
            // after this method returns. Each further run of this method adds another copy of each
            // handler.
            Main.updateEvent += new Action(this.Func_AddData);
            Main.updateEvent += new Action(this.Func_SetEntityShopTime);
            Main.updateEvent += new Action(this.Func_SetGetverCodeTimer);
            // The image lists and GoodsListInfoVar are emptied here, before the detail-image loop
            // below refills DImageListVar.
            this.BImageListVar.Clear();
            this.DImageListVar.Clear();
            this.GoodsListInfoVar.Clear();
            // The explicit cast throws InvalidCastException if the "Load" UITexture holds a
            // texture that is not a Texture2D. A null mainTexture casts to null without error.
            this.loadingVar = (Texture2D)this.MallPanelVar.Find("Load").GetComponent<UITexture>().mainTexture;
            num2 = 0;
            // The loop collects detail-image slots by numeric name, 0 through 8. For example, num2
            // = 0 finds "PCItemScrollView/UITable/0". DImageListVar ends with nine entries in name
            // order, and a missing slot is stored as null. Each pass also re-activates the PC
            // scroll view, hides the M scroll view and re-points GraphicDetails_TableVar at the PC
            // table.
            while (num2 < 9) {
                this.GraphicDetailsPanelVar.Find("PCItemScrollView").gameObject.SetActive(true);
                this.GraphicDetailsPanelVar.Find("MItemScrollView").gameObject.SetActive(false);
                this.GraphicDetails_TableVar = this.GraphicDetailsPanelVar.Find("PCItemScrollView/UITable");
                transform = this.GraphicDetailsPanelVar.Find("PCItemScrollView/UITable/" + num2);
                this.DImageListVar.Add(transform);
                num2++;
            }
            // ItemPrefabVar is the MainPage child named "0".
            this.ItemPrefabVar = this.MainPanelVar.Find("0");
            // Both tab arrays are sized from the live child count of their Table, so adding a tab
            // in the prefab needs no code change here.
            this.leftCategoryListVar = new Transform[this.MainPanelVar.Find("ScreeningPanel/LeftCategoryPanel/Table/").childCount];
            this.topSortingListVar = new Transform[this.MainPanelVar.Find("ScreeningPanel/SortingPanel/Table/").childCount];
            num3 = 0;
            while (num3 < this.topSortingListVar.Length) {
                // Sorting tabs are found by name, not by position, so the children must be named
                // "0" to count−1. With three children, the names 0, 1 and 2 are needed. A missing
                // name makes Find return null, and the next line throws.
                this.topSortingListVar[num3] = this.MainPanelVar.Find(("ScreeningPanel/SortingPanel/Table/" + num3));
                // Each sorting tab starts with its selecticon sprite disabled, so no tab looks
                // selected until Func_SetSortingSelectedEvent runs.
                this.topSortingListVar[num3].Find("selecticon").GetComponent<UISprite>().enabled = false;
                EffectButtonEvent.Get(this.topSortingListVar[num3].gameObject).SetTarget(this.topSortingListVar[num3].gameObject);
                EffectButtonEvent.Get(this.topSortingListVar[num3].gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_SetSortingSelectedEvent));
                num3++;
            }
            num4 = 0;
            while (num4 < this.leftCategoryListVar.Length) {
                // Category tabs are taken with GetChild(index), so their names do not matter.
                // Array order follows sibling order in the hierarchy, unlike the name-based
                // sorting tabs.
                this.leftCategoryListVar[num4] = this.MainPanelVar.Find("ScreeningPanel/LeftCategoryPanel/Table/").GetChild(num4);
                EffectButtonEvent.Get(this.leftCategoryListVar[num4].gameObject).SetTarget(this.leftCategoryListVar[num4].gameObject);
                EffectButtonEvent.Get(this.leftCategoryListVar[num4].gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_SetCategorySelectedEvent));
                num4++;
            }
            int num = 0;
            // Six address rows, named "0" to "5", are wired. Clicking a row runs
            // Func_SelectAddressBtnEvent, and its "modify" child opens the edit form through
            // Func_ShowModifyAddressEvent. ConsigneeInfoObjListVar then holds those six rows in
            // that order. A seventh prefab row would get no handlers.
            while (num < 6) {
                Transform transform2 = this.ConsigneeInfoPanelVar.Find("AddressScrollView/UITable/" + num);
                UIEventListener.Get(transform2.gameObject).onClick += new UIEventListener.VoidDelegate(this.Func_SelectAddressBtnEvent);
                UIEventListener.Get(transform2.Find("modify").gameObject).onClick += new UIEventListener.VoidDelegate(this.Func_ShowModifyAddressEvent);
                this.ConsigneeInfoObjListVar.Add(transform2);
                num++;
            }
            // The drag handlers on the main item scroll view are added with +=, like the update
            // handlers, so a repeated run of this method leaves duplicate subscriptions.
            this.ItemScrollViewVar.GetComponent<UIScrollView>().onDragFinished += new UIScrollView.OnDragNotification(this.Func_ItemDragFinished);
            this.ItemScrollViewVar.GetComponent<UIScrollView>().onDragStarted += new UIScrollView.OnDragNotification(this.Func_ItemDragStarted);
            // The view is shown only when _isShowVar is already set. Otherwise it keeps whatever
            // active state it had.
            if (this._isShowVar) {
                this._view.SetActive(true);
            }
            // Wallet icons and bean-exchange images are set by name from GATextureResManager at
            // this point, so the prefab's own textures there are replaced.
            this.Second_WalletVar.GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_01");
            this.MainPanelVar.transform.Find("TopBorder/Wallet").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_01");
            this.BeanToCardPanelVar.Find("ItemScrollView/Grid/0/blue/pangxie").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("mall_01");
            this.BeanToCardPanelVar.Find("ItemScrollView/Grid/1/blue/pangxie").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("mall_02");
            this.BeanToDiamondPanelVar.Find("ItemScrollView/Grid/0/blue/pangxie").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("mall_03");
            this.BeanToDiamondPanelVar.Find("ItemScrollView/Grid/1/blue/pangxie").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("mall_04");
            // When text ID "260019" reads exactly "0", category tab 0 keeps its place but its
            // BoxCollider is turned off, so it no longer takes clicks. Tabs 11 to 14 are hidden.
            // Any other value leaves all tabs as the prefab has them.
            if (GATextManager.Instance.GetByID("260019").Equals("0")) {
                this.Main_LeftCategoryPanelVar.Find("Table/0").GetComponent<BoxCollider>().enabled = false;
                this.Main_LeftCategoryPanelVar.Find("Table/11").gameObject.SetActive(false);
                this.Main_LeftCategoryPanelVar.Find("Table/12").gameObject.SetActive(false);
                this.Main_LeftCategoryPanelVar.Find("Table/13").gameObject.SetActive(false);
                this.Main_LeftCategoryPanelVar.Find("Table/14").gameObject.SetActive(false);
            }
            // The notification is sent last, after every field and handler above is in place, so
            // any listener that reacts to it finds the mall already set up.
            GameFacade.Instance.SendNotification("PackageGiftMediatorHide");
        }
    }
}
