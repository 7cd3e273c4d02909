/*
 * Holds the state of a shop screen: the category, sort order and page now chosen; a set of
 * subscribable events; the Transform references for each sub-panel; and the lists and caches those
 * panels fill. Each event stores its handlers in its own private delegate field through explicit
 * add/remove accessors. Other code reaches a few callbacks through public Action fields instead.
 * Two overridden setters change the screen directly: sliderout moves the item slider sideways
 * based on the current view, and sendingData turns the loading indicators and list dragging on or
 * off. The constructor sets the starting values and creates every collection; the Transform fields
 * stay null until something assigns them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PelleVex
{

    public partial class GAMallView : GAViewBase
    {

        private bool _isShowVar = false;

        /// <summary>
        /// The constructor overwrites both of these with "0", so the empty-string initializers
        /// never reach callers.
        /// </summary>
        public string categoryVar = "";
        public string sortingVar = "";

        /// <summary>
        /// The constructor sets the page index to 1 and both current values to "0", so the
        /// initializers here are replaced before construction finishes.
        /// </summary>
        public int currmainpageindexVar = 0;
        public string currcategoryVar = "";
        public string currsortingVar = "";


        /// <summary>
        /// Backing store for setcategoryVar; null means no subscribers. Delegate.Combine with a
        /// null first argument returns the other delegate unchanged, so the first subscription
        /// simply stores the handler here.
        /// </summary>
        private SetCategorySelectedBtnEvent fdp = null;

        /// <summary>
        /// 点击事件
        /// </summary>
        public event SetCategorySelectedBtnEvent setcategoryVar
        {
            // The cast is needed because Delegate.Combine returns the base Delegate type. Adding
            // the same handler twice puts it in the invocation list twice, so it would run twice
            // per raise.
            add
            {
                fdp = (SetCategorySelectedBtnEvent)Delegate.Combine(fdp, value);
            }
            // Delegate.Remove takes out the last matching entry only. Removing the sole handler
            // sets the field back to null, and removing a handler that was never added leaves the
            // field unchanged.
            remove
            {
                fdp = (SetCategorySelectedBtnEvent)Delegate.Remove(fdp, value);
            }
        }



        /// <summary>
        /// Handler list for setsortingVar, kept apart from fdp so category and sorting subscribers
        /// stay independent.
        /// </summary>
        private SetSortingSelectedBtnEvent fdq = null;

        /// <summary>
        /// 点击事件
        /// </summary>
        public event SetSortingSelectedBtnEvent setsortingVar
        {
            add
            {
                // Same Combine pattern as the category event; a subscriber added twice must also
                // be removed twice.
                fdq = (SetSortingSelectedBtnEvent)Delegate.Combine(fdq, value);
            }
            remove
            {
                fdq = (SetSortingSelectedBtnEvent)Delegate.Remove(fdq, value);
            }
        }

        #region 二级界面

        /// <summary>
        /// Handlers for selecting a single item; this event and the next two are grouped in the
        /// second-level region.
        /// </summary>
        private SelectMallItemBtnEvent fdr = null;
        public event SelectMallItemBtnEvent selectitemVar
        {
            add
            {
                // Combine appends the new handler after any already stored, so handlers run in the
                // order they subscribed.
                fdr = (SelectMallItemBtnEvent)Delegate.Combine(fdr, value);
            }
            remove
            {
                fdr = (SelectMallItemBtnEvent)Delegate.Remove(fdr, value);
            }
        }


        /// <summary>
        /// Handler list for the second-level submit action; it starts null, like every backing
        /// field in this class.
        /// </summary>
        private Second_SubmitEvent fds = null;
        public event Second_SubmitEvent secondsubmitVar
        {
            add
            {
                fds = (Second_SubmitEvent)Delegate.Combine(fds, value);
            }
            remove
            {
                fds = (Second_SubmitEvent)Delegate.Remove(fds, value);
            }
        }

        /// <summary>
        /// Handler list for the close action of the second-level screen.
        /// </summary>
        private ClosePanel fdt = null;

        public event ClosePanel closeVar
        {
            add
            {
                fdt = (ClosePanel)Delegate.Combine(fdt, value);
            }
            remove
            {
                fdt = (ClosePanel)Delegate.Remove(fdt, value);
            }
        }

        #endregion 二级界面

        /// <summary>
        /// Handler lists for the address actions follow: delete, new-address submit, modify submit,
        /// address list fetch, show new-address form and select address. Each has its own field.
        /// </summary>
        private DeleteAddressBtnEvent fdu = null;
        public event DeleteAddressBtnEvent deleteaddressVar
        {
            add
            {
                fdu = (DeleteAddressBtnEvent)Delegate.Combine(fdu, value);
            }
            remove
            {
                fdu = (DeleteAddressBtnEvent)Delegate.Remove(fdu, value);
            }
        }

        /// <summary>
        /// Separate from fdw even though both submit address data, so new-address and
        /// modify-address subscribers do not see each other's events.
        /// </summary>
        private SendNewAddress_SubmitEvent fdv = null;
        public event SendNewAddress_SubmitEvent newaddresssubmitVar
        {
            add
            {
                fdv = (SendNewAddress_SubmitEvent)Delegate.Combine(fdv, value);
            }
            remove
            {
                fdv = (SendNewAddress_SubmitEvent)Delegate.Remove(fdv, value);
            }
        }

        private SendModifyAddress_SubmitEvent fdw = null;
        public event SendModifyAddress_SubmitEvent modifyaddresssubmitVar
        {
            add
            {
                fdw = (SendModifyAddress_SubmitEvent)Delegate.Combine(fdw, value);
            }
            remove
            {
                fdw = (SendModifyAddress_SubmitEvent)Delegate.Remove(fdw, value);
            }
        }

        /// <summary>
        /// Handler list for main page requests. Together with currmainpageindexVar and the category
        /// and sorting values, it is the state a page load works from.
        /// </summary>
        private Send_MainPage_RequestEvent fdx = null;
        public event Send_MainPage_RequestEvent sendmainpagerequestVar
        {
            add
            {
                fdx = (Send_MainPage_RequestEvent)Delegate.Combine(fdx, value);
            }
            remove
            {
                fdx = (Send_MainPage_RequestEvent)Delegate.Remove(fdx, value);
            }
        }

        /// <summary>
        /// Handler list for address list requests; ReceivinflistVar below is the typed list of
        /// receiving entries this view keeps.
        /// </summary>
        private Send_Get_Address_ListEvent fdy = null;

        public event Send_Get_Address_ListEvent getaddresslistVar
        {
            add
            {
                fdy = (Send_Get_Address_ListEvent)Delegate.Combine(fdy, value);
            }
            remove
            {
                fdy = (Send_Get_Address_ListEvent)Delegate.Remove(fdy, value);
            }
        }

        private ShowNewAddressBtnEvent fdz = null;
        public event ShowNewAddressBtnEvent shownewaddressVar
        {
            add
            {
                fdz = (ShowNewAddressBtnEvent)Delegate.Combine(fdz, value);
            }
            remove
            {
                fdz = (ShowNewAddressBtnEvent)Delegate.Remove(fdz, value);
            }
        }

        private SelectAddressEvent fea = null;
        public event SelectAddressEvent selectaddressVar
        {
            add
            {
                fea = (SelectAddressEvent)Delegate.Combine(fea, value);
            }
            remove
            {
                fea = (SelectAddressEvent)Delegate.Remove(fea, value);
            }
        }


        /// <summary>
        /// Handler lists for the order and input submissions follow: order, QQ, pay, phone and
        /// scanning. Each keeps its own invocation list.
        /// </summary>
        private OrderSubimtEvent feb = null;
        public event OrderSubimtEvent ordersubimtVar
        {
            add
            {
                feb = (OrderSubimtEvent)Delegate.Combine(feb, value);
            }
            remove
            {
                feb = (OrderSubimtEvent)Delegate.Remove(feb, value);
            }
        }


        /// <summary>
        /// Kept separate from fdd and fee, so each input panel's submit reaches only the handlers
        /// registered for that panel.
        /// </summary>
        private QQSubimtEvent fec = null;
        public event QQSubimtEvent qqsubimtVar
        {
            add
            {
                fec = (QQSubimtEvent)Delegate.Combine(fec, value);
            }
            remove
            {
                fec = (QQSubimtEvent)Delegate.Remove(fec, value);
            }
        }

        private PaySubimtEvent fed = null;
        public event PaySubimtEvent paysubimtVar
        {
            add
            {
                fed = (PaySubimtEvent)Delegate.Combine(fed, value);
            }
            remove
            {
                fed = (PaySubimtEvent)Delegate.Remove(fed, value);
            }
        }

        private PhoneSubimtEvent fee = null;
        public event PhoneSubimtEvent phonesubimtVar
        {
            add
            {
                fee = (PhoneSubimtEvent)Delegate.Combine(fee, value);
            }
            remove
            {
                fee = (PhoneSubimtEvent)Delegate.Remove(fee, value);
            }
        }

        private ScanningEvent fef = null;
        public event ScanningEvent scanningVar
        {
            add
            {
                fef = (ScanningEvent)Delegate.Combine(fef, value);
            }
            remove
            {
                fef = (ScanningEvent)Delegate.Remove(fef, value);
            }
        }


        /// <summary>
        /// Handlers for choosing and for generating orders; the order list and generated-order
        /// panels below are the Transforms tied to these actions.
        /// </summary>
        private SelectOrdersEvent feg = null;
        public event SelectOrdersEvent selectorderVar
        {
            add
            {
                feg = (SelectOrdersEvent)Delegate.Combine(feg, value);
            }
            remove
            {
                feg = (SelectOrdersEvent)Delegate.Remove(feg, value);
            }
        }

        private GenerateOrdersEvent feh = null;
        public event GenerateOrdersEvent generateorderseventVar
        {
            add
            {
                feh = (GenerateOrdersEvent)Delegate.Combine(feh, value);
            }
            remove
            {
                feh = (GenerateOrdersEvent)Delegate.Remove(feh, value);
            }
        }

        /// <summary>
        /// Handler list for flicjingsubmitVar; FlickingNumVar below starts at 1.
        /// </summary>
        private FlickingSubmitEvent fei = null;
        public event FlickingSubmitEvent flicjingsubmitVar
        {
            add
            {
                fei = (FlickingSubmitEvent)Delegate.Combine(fei, value);
            }
            remove
            {
                fei = (FlickingSubmitEvent)Delegate.Remove(fei, value);
            }
        }

        /// <summary>
        /// Handler lists for the share actions follow: friends, circle, paste QQ, save picture and
        /// save photo. Each has its own field.
        /// </summary>
        private ShareFriendsEvent fej = null;

        public event ShareFriendsEvent sharefriendsVar
        {
            add
            {
                fej = (ShareFriendsEvent)Delegate.Combine(fej, value);
            }
            remove
            {
                fej = (ShareFriendsEvent)Delegate.Remove(fej, value);
            }
        }

        private ShareCircleEvent fek = null;
        public event ShareCircleEvent sharecircleVar
        {
            add
            {
                fek = (ShareCircleEvent)Delegate.Combine(fek, value);
            }
            remove
            {
                fek = (ShareCircleEvent)Delegate.Remove(fek, value);
            }
        }


        private SharePasteQQBtn fel = null;
        public event SharePasteQQBtn sharepastqqVar
        {
            add
            {
                fel = (SharePasteQQBtn)Delegate.Combine(fel, value);
            }
            remove
            {
                fel = (SharePasteQQBtn)Delegate.Remove(fel, value);
            }
        }


        private ShareSavePictureBtn fem = null;

        public event ShareSavePictureBtn sharesavepictureVar
        {
            add
            {
                fem = (ShareSavePictureBtn)Delegate.Combine(fem, value);
            }
            remove
            {
                fem = (ShareSavePictureBtn)Delegate.Remove(fem, value);
            }
        }

        /// <summary>
        /// The field is named feo rather than fen, but it is used only by sharesavephotoVar and
        /// follows the same pattern as the others.
        /// </summary>
        private ShareSavePhotoBtn feo = null;
        public event ShareSavePhotoBtn sharesavephotoVar
        {
            add
            {
                feo = (ShareSavePhotoBtn)Delegate.Combine(feo, value);
            }
            remove
            {
                feo = (ShareSavePhotoBtn)Delegate.Remove(feo, value);
            }
        }

        /// <summary>
        /// Plain Action handler lists for the two bean-conversion events; these take no arguments,
        /// unlike the typed events above.
        /// </summary>
        private System.Action fep = null;
        public event System.Action beantocard
        {
            add
            {
                fep = (System.Action)Delegate.Combine(fep, value);
            }
            remove
            {
                fep = (System.Action)Delegate.Remove(fep, value);
            }
        }

        private System.Action feq = null;
        public event System.Action beantodiamond
        {
            add
            {
                feq = (System.Action)Delegate.Combine(feq, value);
            }
            remove
            {
                feq = (System.Action)Delegate.Remove(feq, value);
            }
        }

        /// <summary>
        /// These are public fields rather than events. Any code holding the view can invoke them
        /// directly or replace every handler at once by assigning with =. Each is null until
        /// assigned, so calling one unassigned throws.
        /// </summary>
        public System.Action getverification;

        public System.Action choicelandmark;

        public System.Action selectshop;

        /// <summary>
        /// The two string arguments are passed through as given; nothing here checks them for empty
        /// values.
        /// </summary>
        public System.Action<string, string> shopaddr_select;

        public System.Action<string> callphone;

        /// <summary>
        /// Set again to string.Empty in the constructor.
        /// </summary>
        private string shopidVar = "";

        /// <summary>
        /// fer and fes share the delegate type SelectPXToDouEvent but are separate fields, so
        /// subscribing to selectexpxtodou does not register anything on selectexpxtodiamond.
        /// </summary>
        private SelectPXToDouEvent fer = null;
        public event SelectPXToDouEvent selectexpxtodou
        {
            add
            {
                fer = (SelectPXToDouEvent)Delegate.Combine(fer, value);
            }
            remove
            {
                fer = (SelectPXToDouEvent)Delegate.Remove(fer, value);
            }
        }

        private SelectPXToDouEvent fes = null;

        public event SelectPXToDouEvent selectexpxtodiamond
        {
            add
            {
                fes = (SelectPXToDouEvent)Delegate.Combine(fes, value);
            }
            remove
            {
                fes = (SelectPXToDouEvent)Delegate.Remove(fes, value);
            }
        }

        /// <summary>
        /// Only a setter is overridden here. The base setter runs first and then the local flag is
        /// mirrored. When the value is true, the slider offset depends on _currentview: the main
        /// page shifts it to x = -1136 and the left-category view to x = -896, which is 240 units
        /// less. Any other view leaves the position untouched. A false value always returns the
        /// slider to 0.
        /// </summary>
        public override bool sliderout
        {
            set
            {
                // The base setter runs before the mirror assignment, so any base-class behaviour
                // sees the new value first.
                base.sliderout = value;
                _slideroutVar = value;
                // When the value is true and the current view is neither of the two checked here,
                // neither branch runs and ItemSliderVar keeps whatever position it had.
                if (_slideroutVar)
                {
                    if (_currentview == ConstantManager.Mall_MainPage)
                    {
                        ItemSliderVar.localPosition = new Vector3(-1136f, 0f, 0f);//界面往左边移动一个身位的距离
                    }
                    else if (_currentview == ConstantManager.Mall_MainPage_LeftCategory)
                    {
                        ItemSliderVar.localPosition = new Vector3(-896f, 0f, 0f);//界面往左边移动一个身位的距离加左边二级菜单的距离
                    }
                }
                else
                {
                    // The reset is unconditional on the current view, so sliding back works from
                    // any view.
                    ItemSliderVar.localPosition = new Vector3(0f, 0f, 0f);
                }

            }
        }


        /// <summary>
        /// Shows or hides four loading-related objects together and locks or unlocks dragging of
        /// the item list. It dereferences MallPanelVar, Main_LoadingVar, Main_MoretipsVar and
        /// ItemScrollViewVar, so all of these must be assigned before the property is set.
        /// MallPanelVar also needs children named LoadingTip and MoretipsTip, or FindChild returns
        /// null and the SetActive call throws.
        /// </summary>
        public override bool sendingData
        {
            set
            {
                base.sendingData = value;
                // The base setter and _bsendingDataVar both receive the value before the objects
                // change, so anything that reads the flag sees the new state.
                _bsendingDataVar = value;
                if (value)
                {
                    MallPanelVar.FindChild("LoadingTip").gameObject.SetActive(true);
                    Main_LoadingVar.gameObject.SetActive(true);
                    MallPanelVar.FindChild("MoretipsTip").gameObject.SetActive(true);
                    Main_MoretipsVar.gameObject.SetActive(true);
                    // Dragging is disabled while a request is pending so the list cannot be
                    // scrolled while its contents are about to change.
                    ItemScrollViewVar.GetComponent<ItemScrollView>().CanDrag = false;
                }
                else
                {
                    MallPanelVar.FindChild("LoadingTip").gameObject.SetActive(false);
                    Main_LoadingVar.gameObject.SetActive(false);
                    MallPanelVar.FindChild("MoretipsTip").gameObject.SetActive(false);
                    Main_MoretipsVar.gameObject.SetActive(false);
                    // Dragging is re-enabled before the layout is rebuilt, which leaves the list
                    // usable right after the reset below.
                    ItemScrollViewVar.GetComponent<ItemScrollView>().CanDrag = true;
                    // The grid lays out its children first, and the scroll view then resets its
                    // position over that new layout. In the reverse order, the reset would work
                    // from the old child positions.
                    ItemScrollViewVar.GetComponent<UIGrid>().Reposition();
                    ItemScrollViewVar.GetComponent<ItemScrollView>().ResetPosition();
                }
            }
        }

        /// <summary>
        /// Starts empty in the constructor; a second entry with the same string key would throw if
        /// added with Add.
        /// </summary>
        public Dictionary<string, Transform> _panelVar;
        /// <summary>
        /// Roots of the individual sub-panels. The constructor assigns none of them, so each stays
        /// null until some other code sets it.
        /// </summary>
        private Transform MallPanelVar;
        private Transform MainPanelVar;
        private Transform SecondPanelVar;
        private Transform GraphicDetailsPanelVar;
        private Transform NewAddressPanelVar;
        private Transform ModifyAddressPanelVar;
        private Transform ConsigneeInfoPanelVar;
        private Transform QQInputPanelVar;
        private Transform PayInputPanelVar;
        private Transform PhoneInputPanelVar;
        private Transform VirtualSuccessfulPanelVar;
        private Transform OrderPanelVar;
        private Transform OrderConfirmPanelVar;
        private Transform GenerateOrdersPanelVar;
        private Transform OrderListPanelVar;
        private Transform SharePanelVar;

        /// <summary>
        /// Panels for the two bean conversions, paired with the beantocard and beantodiamond events
        /// above.
        /// </summary>
        private Transform BeanToCardPanelVar;
        private Transform BeanToDiamondPanelVar;

        private Transform AddressInputPanelVar;
        private Transform EntityShopConfirmPanelVar;
        private Transform EntityShopSuccessfulPanelVar;
        private Transform SharePageToWeiChatPanelVar;

        /// <summary>
        /// Panels for the stepwise shop and location pickers. The _choice*_titelVar strings below
        /// hold the titles these pickers show.
        /// </summary>
        private Transform ChoiceLatelyShopPanelVar;
        private Transform ChoiceListShopPanelVar;
        private Transform ChoiceAreaList1PanelVar;
        private Transform ChoiceAreaList2PanelVar;
        private Transform ChoicelandmarkList1PanelVar;
        private Transform ChoicelandmarkList2PanelVar;

        /// <summary>
        /// Controls on the main page. Main_LoadingVar and Main_MoretipsVar are toggled by the
        /// sendingData setter.
        /// </summary>
        private Transform Main_BackVar;
        private Transform Main_ScanningBtnVar;
        private Transform Main_HeadIconBtnVar;
        private Transform Main_LeftCategoryPanelVar;
        private Transform Main_TopSortingPanelVar;
        private Transform Main_BlackBGVar;
        private Transform Main_TypeOfBtnVar;
        private Transform Main_ticpsVar;
        private Transform ItemPrefabVar;
        private Transform Main_WalletVar;
        private Transform Main_PlayerIDVar;
        private Transform Main_CloseBtnVar;
        private Transform Main_LoadingVar;
        private Transform Main_MoretipsVar;

        /// <summary>
        /// Controls on the second-level item screen.
        /// </summary>
        private Transform Second_BackVar;
        private Transform Second_PriceVar;
        private Transform Second_InventoryVar;
        private Transform Second_MarksVar;
        private Transform Second_IDVar;
        private Transform Second_WalletVar;
        private Transform Second_EntityShopVar;
        private Transform Second_LimitVar;
        private Transform Second_NormalVar;
        private Transform Second_SalsVar;
        private Transform Second_SalstitelVar;
        private Transform Second_NorSubmitVar;
        private Transform Second_SalsSubmitVar;
        private Transform Second_NameVar;
        private Transform Second_NoteVar;
        private Transform Second_SalesIconVar;
        private Transform Second_PreferentialInfoVar;
        private Transform Second_ProgressBarVar;

        private Transform Second_Details_SubmitVar;
        private Transform Second_TableVar;
        private Transform Second_ImageVar;
        private Transform Second_CloseBtnVar;
        private Transform Second_LimitTipsVar;
        private Transform Second_SupplierVar;
        private Transform Second_EvaluationVar;
        private Transform Second_FrequencyVar;


        /// <summary>
        /// Controls on the graphic-details screen.
        /// </summary>
        private Transform GraphicDetails_BackVar;
        private Transform GraphicDetails_ProgressBarVar;
        private Transform GraphicDetails_TableVar;
        private Transform GraphicDetails_CloseBtnVar;

        /// <summary>
        /// The new-address and modify-address forms have parallel fields; the modify form adds
        /// delete, ID and an extra submit control.
        /// </summary>
        private Transform NewAddress_BackVar;
        private Transform NewAddress_NameInputVar;
        private Transform NewAddress_PhoneInputVar;
        private Transform NewAddress_AddressInputVar;
        private Transform NewAddress_CityListVar;
        private Transform NewAddress_AreaListVar;
        private Transform NewAddress_ProvincesListVar;
        private Transform NewAddress_SubmitVar;
        private Transform NewAddress_CloseBtnVar;
        private Transform NewAddress_RegionInputVar;
        private Transform NewAddress_sanjiaoVar;

        private Transform ModifyAddress_BackVar;
        private Transform ModifyAddress_NameInputVar;
        private Transform ModifyAddress_PhoneInputVar;
        private Transform ModifyAddress_AddressInputVar;
        private Transform ModifyAddress_CityListVar;
        private Transform ModifyAddress_AreaListVar;
        private Transform ModifyAddress_DeleteVar;
        private Transform ModifyAddress_SubmitVar;
        private Transform ModifyAddress_SubmitNorVar;
        private Transform ModifyAddress_ProvincesListVar;
        private Transform ModifyAddress_IDVar;
        private Transform ModifyAddress_CloseBtnVar;
        private Transform ModifyAddress_RegionInputVar;
        private Transform ModifyAddress_sanjiaoVar;

        /// <summary>
        /// Controls on the consignee list. ConsigneeInfoObjListVar below holds the untyped objects
        /// that belong with this list.
        /// </summary>
        private Transform ConsigneeInfo_BackVar;
        private Transform ConsigneeInfo_NewAddressbtnVar;
        private Transform ConsigneeInfo_PrefabVar;
        private Transform ConsigneeInfo_ModifyVar;
        private Transform ConsigneeInfo_DeleteVar;
        private Transform ConsigneeInfo_ProgressBarVar;
        private Transform ConsigneeInfo_UITableVar;
        private Transform ConsigneeInfo_CloseBtnVar;

        /// <summary>
        /// Controls on the order form for physical goods.
        /// </summary>
        private Transform Order_BackVar;
        private Transform Order_NameVar;
        private Transform Order_PhoneVar;
        private Transform Order_AddressVar;
        private Transform Order_CommoditynameVar;
        private Transform Order_CommodityiconVar;
        private Transform Order_OriginalpriceVar;
        private Transform Order_SalesVar;
        private Transform Order_PriceVar;
        private Transform Order_NextBtnVar;
        private Transform Order_SubmitVar;
        private Transform Order_GetVar;
        private Transform Order_freightVar;
        private Transform Order_tipsVar;
        private Transform Order_CloseBtnVar;
        private Transform Order_SupplierVar;

        /// <summary>
        /// Controls on the success screen for virtual goods.
        /// </summary>
        private Transform VirtualSuccessful_BackVar;
        private Transform VirtualSuccessful_HeadIconBtnVar;
        private Transform VirtualSuccessful_SubmitVar;
        private Transform VirtualSuccessful_IconVar;
        private Transform VirtualSuccessful_oderidVar;
        private Transform VirtualSuccessful_nameVar;
        private Transform VirtualSuccessful_numVar;
        private Transform VirtualSuccessful_tipsVar;
        private Transform VirtualSuccessful_contentVar;
        private Transform VirtualSuccessful_CloseBtnVar;

        /// <summary>
        /// Each input panel (QQ, pay, phone) has back, submit, input and close controls plus a tips
        /// label, which matches the qqsubimtVar, paysubimtVar and phonesubimtVar events.
        /// </summary>
        private Transform QQInput_BackVar;
        private Transform QQInput_SubmitVar;
        private Transform QQInput_InputVar;
        private Transform QQInput_CloseBtnVar;
        private Transform QQInput_tipsVar;

        private Transform PayInput_BackVar;
        private Transform PayInput_SubmitVar;
        private Transform PayInput_InputVar;
        private Transform PayInput_CloseBtnVar;
        private Transform PayInput_tipsVar;

        private Transform PhoneInput_BackVar;
        private Transform PhoneInput_SubmitVar;
        private Transform PhoneInput_InputVar;
        private Transform PhoneInput_ticpVar;
        private Transform PhoneInput_CloseBtnVar;

        /// <summary>
        /// Controls on the order confirmation screen; its wallet field sits alongside the ones on
        /// the main and second screens.
        /// </summary>
        private Transform OrderConfirm_BackVar;
        private Transform OrderConfirm_SubmitVar;
        private Transform OrderConfirm_nameVar;
        private Transform OrderConfirm_accountVar;
        private Transform OrderConfirm_numVar;
        private Transform OrderConfirm_iconVar;
        private Transform OrderConfirm_originalpriceVar;
        private Transform OrderConfirm_priceVar;
        private Transform OrderConfirm_salesVar;
        private Transform OrderConfirm_WalletVar;
        private Transform OrderConfirm_CloseBtnVar;
        private Transform OrderConfirm_tipsVar;
        private Transform OrderConfirm_SupplierVar;

        /// <summary>
        /// Controls on the shop-pickup confirmation screen, which includes the shop name, address,
        /// ID and icon.
        /// </summary>
        private Transform EntityShopConfirm_BackVar;
        private Transform EntityShopConfirm_SubmitVar;
        private Transform EntityShopConfirm_nameVar;
        private Transform EntityShopConfirm_iconVar;
        private Transform EntityShopConfirm_bdphoneVar;
        private Transform EntityShopConfirm_numVar;
        private Transform EntityShopConfirm_CloseBtnVar;
        private Transform EntityShopConfirm_priceVar;
        private Transform EntityShopConfirm_supplierVar;
        private Transform EntityShopConfirm_tipsVar;
        private Transform EntityShopConfirm_shopnameVar;
        private Transform EntityShopConfirm_shopaddressVar;
        private Transform EntityShopConfirm_shopidVar;
        private Transform EntityShopConfirm_shopiconVar;

        /// <summary>
        /// Controls on the shop-pickup success screen. The two GetverCode fields come in a T and an
        /// F variant.
        /// </summary>
        private Transform EntityShopSuccessful_BackVar;
        private Transform EntityShopSuccessful_CloseVar;
        private Transform EntityShopSuccessful_NameVar;
        private Transform EntityShopSuccessful_IconVar;
        private Transform EntityShopSuccessful_OderidVar;
        private Transform EntityShopSuccessful_GetverCodeTVar;
        private Transform EntityShopSuccessful_GetverCodeFVar;
        private Transform EntityShopSuccessful_tipsVar;
        private Transform EntityShopSuccessful_shopnameVar;
        private Transform EntityShopSuccessful_shopaddressVar;
        private Transform EntityShopSuccessful_shopiconVar;
        private Transform EntityShopSuccessful_SubmitVar;

        /// <summary>
        /// Controls on the generated-order screen.
        /// </summary>
        private Transform GenerateOrders_BackVar;
        private Transform GenerateOrders_SubmitVar;
        private Transform GenerateOrders_consumptionVar;
        private Transform GenerateOrders_ordernumberVar;
        private Transform GenerateOrders_iconVar;
        private Transform GenerateOrders_nameVar;
        private Transform GenerateOrders_remainingVar;
        private Transform GenerateOrders_CloseBtnVar;
        private Transform GenerateOrders_tipsVar;

        /// <summary>
        /// Controls on the order list screen.
        /// </summary>
        private Transform OrderList_BackVar;
        private Transform OrderList_IDItemVar;
        private Transform OrderList_ProgressBarVar;
        private Transform OrderList_ItemUITableVar;
        private Transform OrderList_WalletVar;
        private Transform OrderList_PlayerIDVar;
        private Transform OrderList_ticpsVar;
        private Transform OrderList_biaoti1Var;
        private Transform OrderList_CloseBtnVar;

        /// <summary>
        /// Controls for the share panel.
        /// </summary>
        private Transform Share_CloseVar;
        private Transform Share_FriendsBtnVar;
        private Transform Share_CircleBtnVar;

        /// <summary>
        /// The share-action buttons: save photo, paste QQ and save picture.
        /// </summary>
        private Transform SavePhotoBtnVar;
        private Transform PasteQQBtnVar;
        private Transform SavePictureBtnVar;

        /// <summary>
        /// Close and back controls for the bean-conversion panels.
        /// </summary>
        private Transform BeanToCard_CloseVar;
        private Transform BeanToCard_BackOffVar;
        private Transform BeanToCard_BtnVar;

        private Transform BeanToDiamond_CloseVar;
        private Transform BeanToDiamond_BackOffVar;
        private Transform BeanToDiamond_BtnVar;

        /// <summary>
        /// Close and back controls for the address input page.
        /// </summary>
        private Transform AddressInputPage_BackVar;
        private Transform AddressInputPage_CloseVar;

        /// <summary>
        /// Controls for the picker pages that follow.
        /// </summary>
        private Transform ChoiceLatelyShopPage_BackVar;
        private Transform ChoiceLatelyShopPage_CloseVar;
        private Transform ChoiceLatelyShopPage_OtherVar;
        private Transform ChoiceLatelyShopPage_NextVar;
        private Transform ChoiceLatelyShopPage_shop1Var;
        private Transform ChoiceLatelyShopPage_shop2Var;

        private Transform ChoiceAreaList1Page_BackVar;
        private Transform ChoiceAreaList1Page_CloseVar;
        private Transform ChoiceAreaList1Page_titelVar;

        private Transform ChoiceAreaList2Page_BackVar;
        private Transform ChoiceAreaList2Page_CloseVar;
        private Transform ChoiceAreaList2Page_titelVar;

        private Transform ChoicelandmarkList1Panel_BackVar;
        private Transform ChoicelandmarkList1Panel_CloseVar;
        private Transform ChoicelandmarkList1Panel_titelVar;

        private Transform ChoicelandmarkList2Panel_BackVar;
        private Transform ChoicelandmarkList2Panel_CloseVar;
        private Transform ChoicelandmarkList2Panel_titelVar;

        private Transform ChoiceListShopPage_BackVar;
        private Transform ChoiceListShopPage_CloseVar;
        private Transform ChoiceListShopPage_titelVar;

        /// <summary>
        /// These four are public, so other code can assign them directly. ItemSliderVar must be set
        /// before sliderout is assigned, and ItemScrollViewVar, which must carry ItemScrollView and
        /// UIGrid components, before sendingData is assigned.
        /// </summary>
        public Transform ItemSliderVar;
        public Transform ItemScrollViewVar;
        public Transform ItemUITableVar;
        public Transform ItemProgressBarVar;

        /// <summary>
        /// Untyped ArrayLists; each is created empty in the constructor, and any reader has to cast
        /// the elements it pulls out.
        /// </summary>
        private ArrayList AllItemDataVar;

        /// <summary>
        /// Unlike the lists, these two arrays are not allocated in the constructor and stay null
        /// until assigned.
        /// </summary>
        private Transform[] leftCategoryListVar;

        private Transform[] topSortingListVar;

        private ArrayList GoodsListInfoVar;

        private ArrayList BImageListVar;
        private ArrayList DImageListVar;

        private ArrayList ConsigneeInfoObjListVar;

        private ArrayList OrderListVar;
        /// <summary>
        /// Public and typed, created empty in the constructor, so callers can add entries without a
        /// null check.
        /// </summary>
        public List<ReceivingInfo> ReceivinflistVar;

        /// <summary>
        /// None of the proxy or player references is set in the constructor.
        /// </summary>
        private AddressProxy addressproxyVar;

        private PlayerProxy playerproxyVar;
        private Player playerVar;

        /// <summary>
        /// Starts as a fresh Detail instead of null, so reading its members before any item is
        /// chosen does not throw.
        /// </summary>
        public Detail _currdetailVar;

        /// <summary>
        /// These public lists are created empty in the constructor; each view instance gets its own
        /// lists, since none are static.
        /// </summary>
        public List<OrdersItem> _orderitemlistVar;

        public List<Transform> addresslistVar;
        public List<Transform> nearlist1Var;
        public List<Transform> nearlist2Var;
        public List<Transform> landmark1Var;
        public List<Transform> landmark2Var;


        public List<Transform> shoplistVar;

        /// <summary>
        /// Set to true in the constructor.
        /// </summary>
        private bool _canSpringVar;

        private int FlickingNumVar = 1;    //购买数量

        /// <summary>
        /// Float timers that start at zero.
        /// </summary>
        private float shoplimittimer = 0f;
        private float getvercodetime = 0f;

        /// <summary>
        /// Created empty in the constructor, like the other ArrayLists.
        /// </summary>
        private ArrayList ImageCacheListVar;

        /// <summary>
        /// Stays null here; nothing in this class loads a texture into it.
        /// </summary>
        private UnityEngine.Texture2D loadingVar = null;

        /// <summary>
        /// Local mirrors of the values the two overridden setters receive.
        /// </summary>
        private bool _bsendingDataVar;
        private bool _slideroutVar;
        /// <summary>
        /// The sorting panel starts closed and the days-limit flag starts true.
        /// </summary>
        private bool _bTopSortingPanelOpenVar = false;
        private bool _bLimitOfdaysVar = true;
        /// <summary>
        /// The constructor sets each title to string.Empty again, matching these initializers.
        /// </summary>
        private string _choiceListShop_titelVar = "";
        private string _choiceArea1_titelVar = "";
        private string _choiceArea2_titelVar = "";
        private string _choiceLandMark1_titelVar = "";

        /// <summary>
        /// No explicit initializer, so it holds the int default of 0 until assigned.
        /// </summary>
        public int nearshopVar;

        /// <summary>
        /// Static, so a single dictionary is shared by every GAMallView instance. It is not
        /// initialized here and stays null until assigned.
        /// </summary>
        private static Dictionary<string, int> fet;

        public GAMallView(UIAsset asset)
            : base(asset)
        {
            // The starting state that GAMallView.EventsAndConstructor.cs set (that copy stays out of the build).
            categoryVar = "0";
            // The base constructor has already run with the asset by this point, so anything the
            // base class sets up comes before these field values.
            sortingVar = "0";
            currmainpageindexVar = 1;
            currcategoryVar = "0";
            currsortingVar = "0";
            shopidVar = string.Empty;
            // Each collection gets a new instance here, so two views never share a list, and later
            // code can add to any of them without a null check.
            _panelVar = new Dictionary<string, Transform>();
            AllItemDataVar = new ArrayList();
            GoodsListInfoVar = new ArrayList();
            BImageListVar = new ArrayList();
            DImageListVar = new ArrayList();
            ConsigneeInfoObjListVar = new ArrayList();
            OrderListVar = new ArrayList();
            ReceivinflistVar = new List<ReceivingInfo>();
            // Gives _currdetailVar a usable empty Detail from the start.
            _currdetailVar = new Detail();
            _orderitemlistVar = new List<OrdersItem>();
            addresslistVar = new List<Transform>();
            nearlist1Var = new List<Transform>();
            nearlist2Var = new List<Transform>();
            landmark1Var = new List<Transform>();
            landmark2Var = new List<Transform>();
            shoplistVar = new List<Transform>();
            ImageCacheListVar = new ArrayList();
            // Sets the flag directly, not through the sliderout setter, so the base setter is not
            // called and ItemSliderVar is not moved here. That keeps construction safe while
            // ItemSliderVar is still null.
            _slideroutVar = true;
            _choiceListShop_titelVar = string.Empty;
            _choiceArea1_titelVar = string.Empty;
            _choiceArea2_titelVar = string.Empty;
            _choiceLandMark1_titelVar = string.Empty;
            // Turned on at construction, while _bLimitOfdaysVar relies on its initializer being
            // true.
            _canSpringVar = true;
        }
    }


}
