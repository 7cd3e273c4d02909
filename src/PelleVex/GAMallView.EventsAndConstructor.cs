/*
 * Declares the mall view's event backing fields, the public events that wrap them, and the
 * constructor that sets up the view's starting state. Each add and remove accessor first reads its
 * own XLua hotfix bridge field. If a bridge is installed, the accessor passes this view and the
 * delegate to it and returns without touching the backing field. Only when no bridge is present
 * does the accessor combine or remove the delegate on the matching private field. The constructor
 * runs the base constructor, fills in defaults and empty collections, and then hands the finished
 * object and its asset to the constructor hotfix.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using XLua;

namespace PelleVex
{
    public partial class GAMallView : GAViewBase
    {
        /// <summary>
        /// Backing multicast delegates, one per event below. Each starts null until a first handler
        /// arrives through the built-in add path, and it goes back to null once its last handler is
        /// removed, because removing the final entry of a delegate list yields null.
        /// </summary>
        private SetCategorySelectedBtnEvent setcategoryHandler;
        private SetSortingSelectedBtnEvent setsortingHandler;
        private SelectMallItemBtnEvent selectitemHandler;
        private Second_SubmitEvent secondsubmitHandler;
        private ClosePanel closeHandler;
        private DeleteAddressBtnEvent deleteaddressHandler;
        private SendNewAddress_SubmitEvent newaddresssubmitHandler;
        private SendModifyAddress_SubmitEvent modifyaddresssubmitHandler;
        private Send_MainPage_RequestEvent sendmainpagerequestHandler;
        private Send_Get_Address_ListEvent getaddresslistHandler;
        private ShowNewAddressBtnEvent shownewaddressHandler;
        private SelectAddressEvent selectaddressHandler;
        private OrderSubimtEvent ordersubimtHandler;
        private QQSubimtEvent qqsubimtHandler;
        private PaySubimtEvent paysubimtHandler;
        private PhoneSubimtEvent phonesubimtHandler;
        private ScanningEvent scanningHandler;
        private SelectOrdersEvent selectorderHandler;
        private GenerateOrdersEvent generateordersHandler;
        private FlickingSubmitEvent flicjingsubmitHandler;
        private ShareFriendsEvent sharefriendsHandler;
        private ShareCircleEvent sharecircleHandler;
        private SharePasteQQBtn sharepastqqHandler;
        private ShareSavePictureBtn sharesavepictureHandler;

        /// <summary>
        /// A hotfix fully replaces the built-in accessor rather than running alongside it. A
        /// handler added while an add bridge is installed therefore never reaches
        /// setcategoryHandler, and code reading that field will not see it.
        /// </summary>
        public event SetCategorySelectedBtnEvent setcategoryVar
        {
            add
            {
                // The bridge field is copied to a local once, so the null test and the call use
                // the same reference even if the field is reassigned between them.
                DelegateBridge hotfix = __Hotfix0_add_setcategoryVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                // Combining appends value to the end of the invocation list, so handlers run in
                // subscription order. Adding the same handler twice puts it in the list twice, and
                // adding null leaves the field unchanged.
                setcategoryHandler += value;
            }
            remove
            {
                DelegateBridge hotfix = __Hotfix0_remove_setcategoryVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                // Removal takes off only the last matching occurrence, so a handler added twice
                // still runs once after one removal. Removing a handler that was never added
                // leaves the field unchanged.
                setcategoryHandler -= value;
            }
        }

        /// <summary>
        /// The add and remove bridges are separate fields, so one can be installed without the
        /// other. If add goes through a bridge but remove does not, the built-in remove finds
        /// nothing of that handler on setsortingHandler and does nothing.
        /// </summary>
        public event SetSortingSelectedBtnEvent setsortingVar
        {
            add
            {
                DelegateBridge hotfix = __Hotfix0_add_setsortingVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                setsortingHandler += value;
            }
            remove
            {
                DelegateBridge hotfix = __Hotfix0_remove_setsortingVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                setsortingHandler -= value;
            }
        }

        /// <summary>
        /// selectitemHandler starts null, so any code that raises it has to test for null until a
        /// handler has been added through this accessor.
        /// </summary>
        public event SelectMallItemBtnEvent selectitemVar
        {
            add
            {
                DelegateBridge hotfix = __Hotfix0_add_selectitemVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                selectitemHandler += value;
            }
            remove
            {
                DelegateBridge hotfix = __Hotfix0_remove_selectitemVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                selectitemHandler -= value;
            }
        }

        /// <summary>
        /// Both accessors pass the view itself as the first bridge argument, so a single bridge can
        /// tell which GAMallView instance the subscription belongs to.
        /// </summary>
        public event Second_SubmitEvent secondsubmitVar
        {
            add
            {
                DelegateBridge hotfix = __Hotfix0_add_secondsubmitVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                secondsubmitHandler += value;
            }
            remove
            {
                DelegateBridge hotfix = __Hotfix0_remove_secondsubmitVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                secondsubmitHandler -= value;
            }
        }

        /// <summary>
        /// Subscriptions accumulate. A listener that adds itself every time it is set up, without a
        /// matching remove, is called once per subscription.
        /// </summary>
        public event ClosePanel closeVar
        {
            add
            {
                DelegateBridge hotfix = __Hotfix0_add_closeVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                closeHandler += value;
            }
            remove
            {
                DelegateBridge hotfix = __Hotfix0_remove_closeVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                closeHandler -= value;
            }
        }

        /// <summary>
        /// A multicast delegate's list is fixed at the moment it is invoked. A handler removed from
        /// deleteaddressHandler while that invocation is running still runs in it, and the removal
        /// only affects later invocations.
        /// </summary>
        public event DeleteAddressBtnEvent deleteaddressVar
        {
            add
            {
                DelegateBridge hotfix = __Hotfix0_add_deleteaddressVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                deleteaddressHandler += value;
            }
            remove
            {
                DelegateBridge hotfix = __Hotfix0_remove_deleteaddressVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                deleteaddressHandler -= value;
            }
        }

        /// <summary>
        /// Removal matches by target and method. A lambda subscribed here must be kept in a
        /// variable to be removed later, because a second lambda written with the same body is a
        /// different method and does not match.
        /// </summary>
        public event SendNewAddress_SubmitEvent newaddresssubmitVar
        {
            add
            {
                DelegateBridge hotfix = __Hotfix0_add_newaddresssubmitVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                newaddresssubmitHandler += value;
            }
            remove
            {
                DelegateBridge hotfix = __Hotfix0_remove_newaddresssubmitVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                newaddresssubmitHandler -= value;
            }
        }

        public event SendModifyAddress_SubmitEvent modifyaddresssubmitVar
        {
            add
            {
                DelegateBridge hotfix = __Hotfix0_add_modifyaddresssubmitVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                modifyaddresssubmitHandler += value;
            }
            remove
            {
                DelegateBridge hotfix = __Hotfix0_remove_modifyaddresssubmitVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                modifyaddresssubmitHandler -= value;
            }
        }

        /// <summary>
        /// Handlers added to sendmainpagerequestHandler before a remove bridge is installed can
        /// only be taken off by that bridge from then on. The built-in remove no longer runs while
        /// the bridge is present.
        /// </summary>
        public event Send_MainPage_RequestEvent sendmainpagerequestVar
        {
            add
            {
                DelegateBridge hotfix = __Hotfix0_add_sendmainpagerequestVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                sendmainpagerequestHandler += value;
            }
            remove
            {
                DelegateBridge hotfix = __Hotfix0_remove_sendmainpagerequestVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                sendmainpagerequestHandler -= value;
            }
        }

        public event Send_Get_Address_ListEvent getaddresslistVar
        {
            add
            {
                DelegateBridge hotfix = __Hotfix0_add_getaddresslistVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                getaddresslistHandler += value;
            }
            remove
            {
                DelegateBridge hotfix = __Hotfix0_remove_getaddresslistVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                getaddresslistHandler -= value;
            }
        }

        /// <summary>
        /// Removing from a null backing field is allowed and leaves it null, so a remove that
        /// arrives before any add does not throw.
        /// </summary>
        public event ShowNewAddressBtnEvent shownewaddressVar
        {
            add
            {
                DelegateBridge hotfix = __Hotfix0_add_shownewaddressVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                shownewaddressHandler += value;
            }
            remove
            {
                DelegateBridge hotfix = __Hotfix0_remove_shownewaddressVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                shownewaddressHandler -= value;
            }
        }

        public event SelectAddressEvent selectaddressVar
        {
            add
            {
                DelegateBridge hotfix = __Hotfix0_add_selectaddressVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                selectaddressHandler += value;
            }
            remove
            {
                DelegateBridge hotfix = __Hotfix0_remove_selectaddressVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                selectaddressHandler -= value;
            }
        }

        /// <summary>
        /// The event name is used as it stands. Its backing field is ordersubimtHandler, and both
        /// accessors follow the same bridge-then-field order as every other event here.
        /// </summary>
        public event OrderSubimtEvent ordersubimtVar
        {
            add
            {
                DelegateBridge hotfix = __Hotfix0_add_ordersubimtVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                ordersubimtHandler += value;
            }
            remove
            {
                DelegateBridge hotfix = __Hotfix0_remove_ordersubimtVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                ordersubimtHandler -= value;
            }
        }

        public event QQSubimtEvent qqsubimtVar
        {
            add
            {
                DelegateBridge hotfix = __Hotfix0_add_qqsubimtVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                qqsubimtHandler += value;
            }
            remove
            {
                DelegateBridge hotfix = __Hotfix0_remove_qqsubimtVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                qqsubimtHandler -= value;
            }
        }

        public event PaySubimtEvent paysubimtVar
        {
            add
            {
                DelegateBridge hotfix = __Hotfix0_add_paysubimtVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                paysubimtHandler += value;
            }
            remove
            {
                DelegateBridge hotfix = __Hotfix0_remove_paysubimtVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                paysubimtHandler -= value;
            }
        }

        public event PhoneSubimtEvent phonesubimtVar
        {
            add
            {
                DelegateBridge hotfix = __Hotfix0_add_phonesubimtVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                phonesubimtHandler += value;
            }
            remove
            {
                DelegateBridge hotfix = __Hotfix0_remove_phonesubimtVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                phonesubimtHandler -= value;
            }
        }

        /// <summary>
        /// Combining never changes an existing delegate in place. Each += stores a new delegate in
        /// scanningHandler, so a copy of the old value taken earlier keeps its old handler list.
        /// </summary>
        public event ScanningEvent scanningVar
        {
            add
            {
                DelegateBridge hotfix = __Hotfix0_add_scanningVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                scanningHandler += value;
            }
            remove
            {
                DelegateBridge hotfix = __Hotfix0_remove_scanningVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                scanningHandler -= value;
            }
        }

        public event SelectOrdersEvent selectorderVar
        {
            add
            {
                DelegateBridge hotfix = __Hotfix0_add_selectorderVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                selectorderHandler += value;
            }
            remove
            {
                DelegateBridge hotfix = __Hotfix0_remove_selectorderVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                selectorderHandler -= value;
            }
        }

        /// <summary>
        /// The public name generateorderseventVar differs from the field it wraps,
        /// generateordersHandler. Its hotfix fields follow the event name rather than the field
        /// name.
        /// </summary>
        public event GenerateOrdersEvent generateorderseventVar
        {
            add
            {
                DelegateBridge hotfix = __Hotfix0_add_generateorderseventVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                generateordersHandler += value;
            }
            remove
            {
                DelegateBridge hotfix = __Hotfix0_remove_generateorderseventVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                generateordersHandler -= value;
            }
        }

        /// <summary>
        /// flicjingsubmitVar follows the same pattern. With no bridge installed, each add or remove
        /// changes flicjingsubmitHandler directly.
        /// </summary>
        public event FlickingSubmitEvent flicjingsubmitVar
        {
            add
            {
                DelegateBridge hotfix = __Hotfix0_add_flicjingsubmitVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                flicjingsubmitHandler += value;
            }
            remove
            {
                DelegateBridge hotfix = __Hotfix0_remove_flicjingsubmitVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                flicjingsubmitHandler -= value;
            }
        }

        /// <summary>
        /// As with every event here, the accessors neither lock nor compare and exchange. The +=
        /// and -= on sharefriendsHandler are a plain read, combine and write of the field.
        /// </summary>
        public event ShareFriendsEvent sharefriendsVar
        {
            add
            {
                DelegateBridge hotfix = __Hotfix0_add_sharefriendsVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                sharefriendsHandler += value;
            }
            remove
            {
                DelegateBridge hotfix = __Hotfix0_remove_sharefriendsVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                sharefriendsHandler -= value;
            }
        }

        public event ShareCircleEvent sharecircleVar
        {
            add
            {
                DelegateBridge hotfix = __Hotfix0_add_sharecircleVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                sharecircleHandler += value;
            }
            remove
            {
                DelegateBridge hotfix = __Hotfix0_remove_sharecircleVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                sharecircleHandler -= value;
            }
        }

        public event SharePasteQQBtn sharepastqqVar
        {
            add
            {
                DelegateBridge hotfix = __Hotfix0_add_sharepastqqVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                sharepastqqHandler += value;
            }
            remove
            {
                DelegateBridge hotfix = __Hotfix0_remove_sharepastqqVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                sharepastqqHandler -= value;
            }
        }

        /// <summary>
        /// This is the last of the twenty-four events. Each one has exactly one backing field among
        /// those declared above, and each event's two accessors change only that field.
        /// </summary>
        public event ShareSavePictureBtn sharesavepictureVar
        {
            add
            {
                DelegateBridge hotfix = __Hotfix0_add_sharesavepictureVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                sharesavepictureHandler += value;
            }
            remove
            {
                DelegateBridge hotfix = __Hotfix0_remove_sharesavepictureVar;
                if (hotfix != null) { hotfix.__Gen_Delegate_Imp17(this, value); return; }
                sharesavepictureHandler -= value;
            }
        }

        /// <summary>
        /// The base constructor receives the asset before any field here is set. The fields set
        /// below are therefore still at their language defaults while base(asset) runs.
        /// </summary>
        public GAMallView(UIAsset asset)
            : base(asset)
        {

            // categoryVar and currcategoryVar both start as "0", and so do sortingVar and
            // currsortingVar. A comparison within each pair holds until one side changes.
            categoryVar = "0";
            sortingVar = "0";
            // The current main-page index starts at 1, not 0.
            currmainpageindexVar = 1;
            currcategoryVar = "0";
            currsortingVar = "0";
            // shopidVar starts as an empty string rather than null, so calling string members on
            // it cannot throw a NullReferenceException before a shop id is assigned.
            shopidVar = string.Empty;
            // Every collection is created here, so each starts empty rather than null. The
            // ArrayList fields hold untyped objects, so each read from them needs a cast to the
            // stored type.
            _panelVar = new Dictionary<string, Transform>();
            AllItemDataVar = new ArrayList();
            GoodsListInfoVar = new ArrayList();
            BImageListVar = new ArrayList();
            DImageListVar = new ArrayList();
            ConsigneeInfoObjListVar = new ArrayList();
            OrderListVar = new ArrayList();
            // ReceivinflistVar is typed to ReceivingInfo. The Transform lists that follow each get
            // their own list instance, so adding to one never affects another.
            ReceivinflistVar = new List<ReceivingInfo>();
            // _currdetailVar starts as a fresh Detail rather than null, so its members can be read
            // before any detail has been assigned.
            _currdetailVar = new Detail();
            _orderitemlistVar = new List<OrdersItem>();
            addresslistVar = new List<Transform>();
            nearlist1Var = new List<Transform>();
            nearlist2Var = new List<Transform>();
            landmark1Var = new List<Transform>();
            landmark2Var = new List<Transform>();
            shoplistVar = new List<Transform>();
            ImageCacheListVar = new ArrayList();
            // _slideroutVar and _canSpringVar are the only boolean fields this constructor sets,
            // and both start true.
            _slideroutVar = true;
            // The four title strings start empty rather than null, in line with shopidVar.
            _choiceListShop_titelVar = string.Empty;
            _choiceArea1_titelVar = string.Empty;
            _choiceArea2_titelVar = string.Empty;
            _choiceLandMark1_titelVar = string.Empty;
            _canSpringVar = true;
            // The constructor hotfix runs last, after base(asset) and every default above. A patch
            // therefore receives a fully initialized view and can override any of these values.
            // Unlike the accessors, it runs in addition to the constructor body rather than in
            // place of it.
            DelegateBridge ctorHotfix = _c__Hotfix0_ctor;
            if (null != ctorHotfix) ctorHotfix.__Gen_Delegate_Imp17(this, asset);
        }


    }
}
