/*
 * Drives the backpack screen. It binds the prefab's item grid, the detail panel, a pool of action
 * buttons, the give dialog and the chest choice panel, and turns their clicks into public events
 * for other code to subscribe to. Func_InitView must run first to resolve every child Transform.
 * Func_BackPackDataInit then fills up to twelve grid slots and selects one, and it routes through
 * Func_ItemEvent to refresh the details and rebuild the action buttons. On the give dialog, which
 * Func_InitGivePage prepares, pressing and holding plus or minus runs a coroutine that steps the
 * amount through Add and Reduction, while suishenVar tracks what can still be added. Recipient
 * names are kept in PlayerPrefs per player nickname and mirrored in _accountsVar, and static
 * fields of GABackPackProxy carry the give limits in and the chosen recipient and amount out.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

namespace PelleVex
{
    /// <summary>
    /// The constructor only passes the asset on, and every child lookup happens in Func_InitView,
    /// so the public methods below assume that method has already run.
    /// </summary>
    public class GABackPackView : GAViewBase
    {
        #region 背包（前背包）

        #region Event

        /// <summary>
        /// 返回
        /// </summary>
        public event BackOff backVar;
        /// <summary>
        /// 打开赠送日志
        /// </summary>
        public event OpenLogEvent openlogVar;
        /// <summary>
        /// 关闭背包
        /// </summary>
        public event ClosePageEvent closepageVar;
        /// <summary>
        /// 打开保险箱
        /// </summary>
        public event OpenSafeBoxEvent opensafeboxVar;
        /// <summary>
        /// 使用道具（赠送）
        /// </summary>
        public event UsePropsEvent useGivePropsVar;

        /// <summary>
        /// 使用道具（宝箱）
        /// </summary>
        public event UsePropsEvent useBoxPropsVar;

        /// <summary>
        /// 道具切换
        /// </summary>
        public event ItemSelectEvent itemeventVar;

        /// <summary>
        /// 切换下一个赠送玩家
        /// </summary>
        public event FriendsNextEvent friendsnextVar;

        /// <summary>
        /// 赠送按钮
        /// </summary>
        public event GiveBtnEvent givebtnVar;

        /// <summary>
        /// 返回点击事件
        /// </summary>
        public delegate void BackOff();

        /// <summary>
        /// 打开赠送日志
        /// </summary>
        /// <param name="go"></param>
        public delegate void OpenLogEvent(GameObject go);

        /// <summary>
        /// 关闭背包
        /// </summary>
        public delegate void ClosePageEvent();

        /// <summary>
        /// 打开保险箱
        /// </summary>
        public delegate void OpenSafeBoxEvent(GameObject go);

        /// <summary>
        /// 使用赠送道具
        /// </summary>
        /// <param name="go"></param>
        public delegate void UsePropsEvent(GameObject go);

        /// <summary>
        /// 背包点击事件
        /// </summary>
        /// <param name="go"></param>
        public delegate void ItemSelectEvent(GameObject go);

        /// <summary>
        /// 赠送玩家下一步
        /// </summary>
        /// <param name="go"></param>
        public delegate void FriendsNextEvent(GameObject go);

        /// <summary>
        /// 赠送确定
        /// </summary>
        /// <param name="go"></param>
        public delegate void GiveBtnEvent(GameObject go);



        /// <summary>
        /// 道具按钮默认 1使用 2购买 3赠送 4说明
        /// </summary>
        public enum BtnType
        {
            /// <summary>
            /// 显示按钮1
            /// </summary>
            Use = 0,
            /// <summary>
            /// 显示按钮2
            /// </summary>
            Buy = 1,
            /// <summary>
            /// 显示按钮3
            /// </summary>
            Send = 2,
            /// <summary>
            /// 显示按钮4
            /// </summary>
            Explain = 3
        }

        /// <summary>
        /// 按钮事件
        /// </summary>
        public class BtnEvent
        {

            /// <summary>
            /// Kind of action button that was pressed; Func_SetBtnEvent also writes this enum name
            /// to the button's GameObject name.
            /// </summary>
            public BtnType btnType;
            /// <summary>
            /// Item the button was built for, so the buttonEvent subscriber knows which item to act
            /// on.
            /// </summary>
            public GAItemInfo itemInfo;
        }

        /// <summary>
        /// 按钮事件委托
        /// </summary>
        public Action<BtnEvent> buttonEvent;

        #endregion

        #region 字段

        /// <summary>
        /// Set by Func_ShowUI when the view did not exist yet; Func_InitView reads it to activate
        /// the view once it is built.
        /// </summary>
        private bool _isShow;
        /// <summary>
        /// 赠送名单最大数量
        /// </summary>
        private int friendnum = 15;

        private Transform BackPackPanelVar;
        private Transform btnItemVar;
        private Transform LogBtnVar;
        private Transform CloseBtnVar;
        private Transform SafeBoxBtnVar;
        private Transform BlankSpaceVar;
        private Transform GivePanelVar;
        private Transform Give_AddVar;
        private Transform Give_ReductionbtnVar;
        private Transform Give_InputVar;
        private Transform Give_CloseBtnVar;
        private Transform Give_tipsVar;
        private Transform Give_RemindVar;
        private Transform Give_NumVar;
        private Transform Give_BtnVar;
        private Transform useBoxPanelVar;
        private Transform useBoxCloseVar;
        private Transform useBoxBeanBtnVar;
        private Transform useBoxDiamodsBtnVar;
        /// <summary>
        /// Pool of cloned action buttons under BK3; three are made up front and Func_GetBtnItem
        /// grows the pool when all of them are active.
        /// </summary>
        private List<GameObject> btnItems = new List<GameObject>();
        private Transform itemParentVar;
        /// <summary>
        /// Saved recipient names, oldest first, at the same positions as the PlayerPrefs slots
        /// friendslist0 to friendslist(n-1) for the current nickname.
        /// </summary>
        private List<string> _accountsVar;
        private UIInput Friends_InputVar;
        private UIPopupList FriendsListVar;
        /// <summary>
        /// Amount the plus button can still add on the give page. It starts as the sendable total
        /// minus MinQuantity, falls on Add and rises on Reduction.
        /// </summary>
        private int suishenVar;
        /// <summary>
        /// Which step the hold coroutine applies: 1 for Add, 2 for Reduction, and the initial 0 for
        /// nothing.
        /// </summary>
        private int taskaddVar;
        /// <summary>
        /// Keeps the ExecutePress loop running; cleared on release and whenever Add or Reduction
        /// reaches a limit.
        /// </summary>
        private bool flagVar;
        /// <summary>
        /// Step multiplier for the hold loop, doubled on every tick once the press is older than
        /// 1.5 seconds.
        /// </summary>
        private int moneyVar;
        /// <summary>
        /// Time.time on each loop tick, compared with lasttimerVar, which holds the time the press
        /// began.
        /// </summary>
        private float currtimerVar;
        private float lasttimerVar;
        /// <summary>
        /// Twelve grid slots: the Item children of cells named 0 to 11 under BackPackPanel/Grid, so
        /// index i maps to cell i.
        /// </summary>
        private Transform[] Item = new Transform[12];
        private Transform nametext;
        private Transform numtext1;
        private Transform numtext2;
        private Transform timelimit1;
        private Transform timelimit2;
        private Transform describe;
        private Transform itemicon;
        private Transform itemticon;

        #endregion

        public GABackPackView(UIAsset asset) : base(asset)
        {
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        protected override void Func_InitView()
        {
            base.Func_InitView();

            BackPackPanelVar = _view.transform;
            BackPackPanelVar.gameObject.SetActive(true);
            GivePanelVar = BackPackPanelVar.Find("GivePanel");
            // The BtnItem template is kept hidden, so only its clones ever show.
            btnItemVar = BackPackPanelVar.Find("BackPackPanel/BK3/BtnItem");
            btnItemVar.gameObject.SetActive(false);
            itemParentVar = BackPackPanelVar.Find("BackPackPanel/BK3");
            // Pre-clones three action buttons, hidden until Func_SetBtnEvent activates them.
            for (int i = 0; i < 3; i++)
            {
                //克隆
                GameObject temobj = NGUITools.AddChild(itemParentVar.gameObject, btnItemVar.gameObject);
                temobj.SetActive(false);
                btnItems.Add(temobj);
            }

            LogBtnVar = BackPackPanelVar.Find("BackPackPanel/BK3/LogBtn");
            // The handler is registered through EffectButtonEvent's tween-finish callback, which
            // passes the button GameObject on to Func_OpenLog.
            EffectButtonEvent.Get(LogBtnVar.gameObject).SetTarget(LogBtnVar.gameObject, LogBtnVar.gameObject);
            EffectButtonEvent.Get(LogBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(Func_OpenLog);

            SafeBoxBtnVar = BackPackPanelVar.Find("BackPackPanel/BK3/SafeBoxBtn");
            EffectButtonEvent.Get(SafeBoxBtnVar.gameObject).SetTarget(SafeBoxBtnVar.gameObject, SafeBoxBtnVar.gameObject);
            EffectButtonEvent.Get(SafeBoxBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(Func_OpenSafeBox);

            CloseBtnVar = BackPackPanelVar.Find("BackPackPanel/CloseBtn");
            EffectButtonEvent.Get(CloseBtnVar.gameObject).SetTarget(CloseBtnVar.gameObject);
            EffectButtonEvent.Get(CloseBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(Func_BackOffEvent);
            EffectButtonEvent.Get(CloseBtnVar.gameObject).IsPressTruePlaySound = false;

            BlankSpaceVar = BackPackPanelVar.Find("BackPackPanel/BlankSpace");

            #region 给右侧tips赋值

            // Detail panel labels. Func_RefreshData writes them and toggles their parents to show
            // or hide whole rows.
            nametext = BackPackPanelVar.Find("BackPackPanel/BK3/name/text");
            numtext1 = BackPackPanelVar.Find("BackPackPanel/BK3/num1/text");
            numtext2 = BackPackPanelVar.Find("BackPackPanel/BK3/num2/text");
            timelimit1 = BackPackPanelVar.Find("BackPackPanel/BK3/timelimit1/text");
            timelimit2 = BackPackPanelVar.Find("BackPackPanel/BK3/timelimit2/text");
            describe = BackPackPanelVar.Find("BackPackPanel/BK3/describe/text");
            itemicon=BackPackPanelVar.Find("BackPackPanel/BK3/name/icon");
            itemticon = BackPackPanelVar.Find("BackPackPanel/BK3/name/ticon");

            #endregion

            #region 赠送页面的赋值

            Give_AddVar = GivePanelVar.Find("Add");
            EffectButtonEvent.Get(Give_AddVar.gameObject).SetTarget(Give_AddVar.gameObject);
            // Plus and minus use press callbacks that carry a pressed flag, not plain clicks, so
            // holding a button can drive the repeat coroutine.
            EffectButtonEvent.Get(Give_AddVar.gameObject).SetPressCallBackBool(Func_GiveAdd);
            Give_ReductionbtnVar = GivePanelVar.Find("Reductionbtn");
            EffectButtonEvent.Get(Give_ReductionbtnVar.gameObject).SetTarget(Give_ReductionbtnVar.gameObject);
            EffectButtonEvent.Get(Give_ReductionbtnVar.gameObject).SetPressCallBackBool(Func_GiveReduction);
            Give_InputVar = GivePanelVar.Find("Input");
            Give_CloseBtnVar = GivePanelVar.Find("CloseBtn");
            EffectButtonEvent.Get(Give_CloseBtnVar.gameObject).SetTarget(Give_CloseBtnVar.gameObject);
            EffectButtonEvent.Get(Give_CloseBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(Func_CloseGivePage);
            EffectButtonEvent.Get(Give_CloseBtnVar.gameObject).IsPressTruePlaySound = false;
            Give_tipsVar = GivePanelVar.Find("tips");
            Give_RemindVar = GivePanelVar.Find("Remind");
            Give_NumVar = GivePanelVar.Find("num");
            Give_BtnVar = GivePanelVar.Find("NextBtn");
            EffectButtonEvent.Get(Give_BtnVar.gameObject).SetTarget(Give_BtnVar.gameObject, Give_BtnVar.gameObject);
            EffectButtonEvent.Get(Give_BtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(Func_GiveBtn);
            FriendsListVar = GivePanelVar.Find("FriendsList").GetComponent<UIPopupList>();
            // Picking a name in the popup copies it into the free-text recipient field through
            // Func_OnSelectUser.
            EventDelegate.Add(FriendsListVar.onChange, Func_OnSelectUser);
            // The recipient cap comes from text entry 100083. If that entry is missing or not an
            // integer, the exception is swallowed and the default of 15 stays.
            try
            {
                //拿备注接口传的数据
                int temFriendNum = int.Parse(GATextManager.Instance.GetByID("100083"));
                friendnum = temFriendNum;
            }
            catch (Exception)
            {

            }
            Friends_InputVar = GivePanelVar.Find("FriendsInput").GetComponent<UIInput>();

            #endregion

            // Registers the close button with InputMng, so Func_BackOffEvent can be reached
            // through it as well.
            InputMng.instance.Add(CloseBtnVar.gameObject, Func_BackOffEvent);

            #region 道具初始化

            //获取道具
            for (int i = 0; i < Item.Length; i++)
            {

                // Each slot starts hidden with its cell's collider off, so empty slots can't be
                // clicked; Func_BackPackDataInit turns both on for filled slots. The click
                // listener goes on the parent cell, which is the GameObject that Func_ItemEvent
                // receives.
                Item[i] = BackPackPanelVar.Find("BackPackPanel/Grid/" + i.ToString() + "/Item");
                //隐藏图标
                Item[i].gameObject.SetActive(false);
                //关掉碰撞器
                Item[i].parent.GetComponent<Collider>().enabled = false;
                //添加点击事件
                UIEventListener.Get(Item[i].parent.gameObject).onClick += Func_ItemEvent;

            }

            #endregion


            // Applies a show request that arrived before the view existed.
            if (_isShow)
            {
                _view.SetActive(true);
            }
            #region 添加赋值

            // Starts empty; Func_GetFriendInfo fills it from PlayerPrefs when the give page opens.
            _accountsVar = new List<string>();

            #endregion

            #region 用宝箱
            useBoxPanelVar = _view.transform.Find("UseBoxPanel");
            useBoxCloseVar = useBoxPanelVar.Find("btnClose");
            EffectButtonEvent.SetButtonCallBack(useBoxCloseVar.gameObject, false, Func_UseBoxClose, false);
            useBoxBeanBtnVar = useBoxPanelVar.Find("group/0/button");
            // Both reward buttons pass themselves as the event argument, so useBoxPropsVar
            // subscribers tell beans from diamonds by the GameObject.
            EffectButtonEvent.SetButtonCallBack(useBoxBeanBtnVar.gameObject, true, Func_UseBoxGetBean, false);
            useBoxDiamodsBtnVar = useBoxPanelVar.Find("group/1/button");
            EffectButtonEvent.SetButtonCallBack(useBoxDiamodsBtnVar.gameObject, true, Func_UseBoxGetDiamonds, false);

            // Button and description labels take their text from GATextManager entries.
            UILabel beanLabel = useBoxBeanBtnVar.Find("Label").GetComponent<UILabel>();
            beanLabel.text = GATextManager.Instance.GetByID("100090");
            UILabel diamondsLabel = useBoxDiamodsBtnVar.Find("Label").GetComponent<UILabel>();
            diamondsLabel.text = GATextManager.Instance.GetByID("100091");

            UILabel beanPropertyTextLabel = useBoxPanelVar.Find("group/0/Label").GetComponent<UILabel>();
            UILabel diamondsPropertyTextLabel = useBoxPanelVar.Find("group/1/Label").GetComponent<UILabel>();

            beanPropertyTextLabel.text = GATextManager.Instance.GetByID("100107");
            diamondsPropertyTextLabel.text = GATextManager.Instance.GetByID("100108");

            // Takes a GAUIMask lock under the key BackPackMediator with value 10; the give page
            // locks and unlocks under its own separate key.
            GAUIMask.InstanceVar.Func_Lock("BackPackMediator", 10);
            #endregion

        }


        /// <summary>
        /// 显示UI
        /// </summary>
        public void Func_ShowUI()
        {
            // Before Func_InitView has built _view, only the flag is set, and Func_InitView
            // activates the view later.
            if (_view == null)
            {
                _isShow = true;
            }
            else
            {
                _view.SetActive(true);
            }
        }

        /// <summary>
        /// 返回界面
        /// </summary>
        /// <param name="go"></param>
        public void Func_BackOffEvent(GameObject go)
        {
            // The event may have no subscribers, and invoking a null delegate would throw, hence
            // the check.
            if (backVar != null)
                backVar();
        }

        #region 子页面逻辑（道具按钮页）

        /// <summary>
        /// 隐藏子页面列表
        /// </summary>
        private void Func_HideBtnItems()
        {
            // Hides every pooled button, so Func_GetBtnItem treats all of them as free again.
            for (int i = 0; i < btnItems.Count; i++)
            {
                btnItems[i].SetActive(false);
            }
        }

        /// <summary>
        /// 获取子页面
        /// </summary>
        /// <returns></returns>
        private GameObject Func_GetBtnItem()
        {
            // Returns the first inactive clone. Callers must activate it at once, as
            // Func_SetBtnEvent does, or the next call returns the same object.
            for (int i = 0; i < btnItems.Count; i++)
            {
                if (!btnItems[i].activeSelf)
                {
                    return btnItems[i];
                }
            }

            //克隆
            GameObject item = NGUITools.AddChild(itemParentVar.gameObject, btnItemVar.gameObject);
            item.SetActive(false);
            btnItems.Add(item);
            return item;
        }

        /// <summary>
        /// 显示道具列表
        /// </summary>
        /// <param name="info"></param>
        private void Func_ShowBtnItem(GAItemInfo info)
        {
            // Buttons are built in the order Send, Use, Explain, Buy, so with two buttons the
            // earlier one in that order goes on the left. Each flag must equal exactly 1 for its
            // button to appear.
            List<GameObject> btnlist = new List<GameObject>();
            if (info.can_sendVar == 1)
            {
                GameObject temobject = Func_SetBtnEvent(info, BtnType.Send);
                btnlist.Add(temobject);
            }
            if (info.can_useVar == 1)
            {
                GameObject temobject = Func_SetBtnEvent(info, BtnType.Use);
                btnlist.Add(temobject);
            }
            if (info.can_explainVar == 1)
            {
                GameObject temobject = Func_SetBtnEvent(info, BtnType.Explain);
                btnlist.Add(temobject);
            }
            if (info.can_buyVar == 1)
            {
                GameObject temobject = Func_SetBtnEvent(info, BtnType.Buy);
                btnlist.Add(temobject);
            }
            // Only one or two buttons get positions here: a single button is centred at x 0, and
            // two sit at x -93 and 93, all at y -112. With three or four buttons the clones keep
            // their current localPosition.
            if (btnlist.Count == 1)
            {
                btnlist[0].transform.localPosition = new Vector3(0f, -112, 0f);
            }
            else if (btnlist.Count == 2)
            {
                btnlist[0].transform.localPosition = new Vector3(-93f, -112f, 0f);
                btnlist[1].transform.localPosition = new Vector3(93f, -112f, 0f);
            }
        }

        /// <summary>
        /// 子菜单按钮初始化
        /// </summary>
        /// <param name="info"></param>
        /// <param name="type"></param>
        private GameObject Func_SetBtnEvent(GAItemInfo info, BtnType type)
        {
            GameObject btnObj = Func_GetBtnItem();
            btnObj.SetActive(true);
            btnObj.name = type.ToString();

            // The BtnEvent travels in the EffectButtonEvent parameter. Func_ButtonEvent reads it
            // back from the clicked GameObject, so one handler serves every pooled button.
            BtnEvent btnEvent = new BtnEvent();
            btnEvent.btnType = type;
            btnEvent.itemInfo = info;
            EffectButtonEvent.SetButtonCallBack(btnObj, true, Func_ButtonEvent, true);
            EffectButtonEvent.Get(btnObj).parameter = btnEvent;


            // Label text comes from a text entry per button type; the clone is reused, so its
            // label must be overwritten each time.
            string btnText = string.Empty;
            switch (type)
            {
                case BtnType.Buy:
                    btnText = GATextManager.Instance.GetByID("100141");
                    break;
                case BtnType.Explain:
                    btnText = GATextManager.Instance.GetByID("100140");
                    break;
                case BtnType.Use:
                    btnText = GATextManager.Instance.GetByID("100153");
                    break;
                case BtnType.Send:
                    btnText = GATextManager.Instance.GetByID("100154");
                    break;
            }
            btnObj.transform.Find("text").GetComponent<UILabel>().text = btnText;
            
            return btnObj;
        }

        private void Func_ButtonEvent(GameObject g)
        {
            // Recovers the BtnEvent stored by Func_SetBtnEvent and forwards it to buttonEvent if
            // anyone subscribed.
            BtnEvent btnEvent = g.GetComponent<EffectButtonEvent>().parameter as BtnEvent;
            if (buttonEvent != null)
            {
                buttonEvent(btnEvent);
            }
        }

        #endregion

        #region 用宝箱
        /// <summary>
        /// 使用宝箱时跳转
        /// </summary>
        /// <param name="go"></param>
        public void Func_UseBoxProps(GameObject go)
        {
            // Text entry 260030 holds two flags separated by ';' and needs at least two parts, or
            // the indexing throws. A value of 1;1 opens the choice panel, 1;0 claims beans
            // directly, 0;1 claims diamonds directly, and any other pair does nothing.
            string[] configs = GATextManager.Instance.GetByID("260030").Split(';');
            if (configs[0] == "1" && configs[1] == "1")
            {
                useBoxPanelVar.gameObject.SetActive(true);
                // The panel is registered with InputMng, so Func_UseBoxClose can be reached
                // through it as well as through the close button.
                InputMng.instance.Add(useBoxPanelVar.gameObject, Func_UseBoxClose);
            }
            else if (configs[0] == "1" && configs[1] == "0")
            {
                Func_UseBoxGetBean(useBoxBeanBtnVar.gameObject);
            }
            else if (configs[0] == "0" && configs[1] == "1")
            {
                Func_UseBoxGetDiamonds(useBoxDiamodsBtnVar.gameObject);
            }
        }
        /// <summary>
        /// 关闭宝箱界面
        /// </summary>
        /// <param name="go"></param>
        public void Func_UseBoxClose(GameObject go)
        {
            useBoxPanelVar.gameObject.SetActive(false);
        }
        /// <summary>
        /// 关闭宝箱界面
        /// </summary>
        public void Func_CloseUseBoxPage()
        {
            // The null guard lets this run before Func_InitView has looked up the panel.
            if(useBoxPanelVar != null)
            {
                useBoxPanelVar.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// 获取钱庄豆
        /// </summary>
        /// <param name="go"></param>
        public void Func_UseBoxGetBean(GameObject go)
        {
            // The bean and diamond handlers raise the same event; the subscriber tells them apart
            // by the button GameObject passed in.
            if (useBoxPropsVar != null)
                useBoxPropsVar(go);
        }
        /// <summary>
        /// 获取钻石
        /// </summary>
        /// <param name="go"></param>
        public void Func_UseBoxGetDiamonds(GameObject go)
        {
            if (useBoxPropsVar != null)
                useBoxPropsVar(go);
        }
        #endregion
        /// <summary>
        /// 关闭背包
        /// </summary>
        /// <param name="go"></param>
        public void Func_ClosePage(GameObject go)
        {
            // Raises backVar, the same event that Func_BackOffEvent raises.
            if (backVar != null)
                backVar();
        }

        /// <summary>
        /// 打开日志
        /// </summary>
        /// <param name="go"></param>
        public void Func_OpenLog(GameObject go)
        {
            if (openlogVar != null)
                openlogVar(go);
        }

        /// <summary>
        /// 打开保险箱
        /// </summary>
        /// <param name="go"></param>
        public void Func_OpenSafeBox(GameObject go)
        {
            if (opensafeboxVar != null)
                opensafeboxVar(go);
        }

        /// <summary>
        /// 选择玩家事件
        /// </summary>
        void Func_OnSelectUser()
        {
            // Copies the popup choice into the editable field; Func_GiveBtn reads the field, not
            // the popup.
            Friends_InputVar.value = FriendsListVar.value;
        }
        /// <summary>
        /// 选择改变事件 （移动结束）
        /// </summary>
        void Func_OnSelectionChange()
        {

        }

        /// <summary>
        /// 初始化赠送好友列表
        /// </summary>
        void Func_InitFriendsList()
        {
            // Only reloads _accountsVar from PlayerPrefs; the popup itself is filled by
            // Func_InitFriendsPage.
            Func_GetFriendInfo();
        }
        /// <summary>
        /// 刷新数据
        /// </summary>
        /// <param name="info"></param>
        public void Func_RefreshData(GAItemInfo info)
        {
            // all_numVar, and ex2_numVar when it is non-empty, must be integer strings, since
            // int.Parse below throws otherwise.
            nametext.GetComponent<UILabel>().text = info.g_nameVar;

            #region test日志入口按钮

            //日志入口按钮
            if (info.has_logVar == 1)
            {
                // The log button is shown only when has_logVar is 1, and its label is the item
                // name followed by text entry 100003.
                LogBtnVar.gameObject.SetActive(true);
            }
            else
            {
                LogBtnVar.gameObject.SetActive(false);
            }

            LogBtnVar.Find("text").GetComponent<UILabel>().text = info.g_nameVar + GATextManager.Instance.GetByID("100003");

            #endregion

            // indexVar is parsed as the item type. Types 0 to 2 show the first expiry row and 3 or
            // above hide it. For the count, types above 3 show all_numVar and types 0 to 3 show
            // ex1_numVar; for example, type 2 with all 10 and ex1 6 shows 6 beside ex1_dateVar.
            int type = Convert.ToInt32(info.indexVar);
            //小于4的显示相应数据  其他的非道具全部显示为东西
            if (type >= 3)
            {
                timelimit1.parent.gameObject.SetActive(false);
            }
            else
            {
                timelimit1.parent.gameObject.SetActive(true);
            }

            if (int.Parse(info.all_numVar) > 0)
            {
                if (type > 3)
                {
                    numtext1.GetComponent<UILabel>().text = info.all_numVar;
                }
                else
                {
                    numtext1.GetComponent<UILabel>().text = info.ex1_numVar;
                }
                timelimit1.GetComponent<UILabel>().text = info.ex1_dateVar;



                // A second batch row appears only when ex2_numVar is non-empty and above zero. The
                // description then moves to y 9 to make room; otherwise it sits at y 73.
                if (info.ex2_numVar != string.Empty)
                {
                    if (int.Parse(info.ex2_numVar) > 0)
                    {
                        numtext2.GetComponent<UILabel>().text = info.ex2_numVar;
                        timelimit2.GetComponent<UILabel>().text = info.ex2_dateVar;

                        timelimit2.parent.gameObject.SetActive(true);
                        numtext2.parent.gameObject.SetActive(true);
                        describe.parent.localPosition = new Vector3(-172f, 9f, 0f);
                    }
                    else
                    {
                        numtext2.GetComponent<UILabel>().text = string.Empty;
                        timelimit2.GetComponent<UILabel>().text = string.Empty;

                        numtext2.parent.gameObject.SetActive(false);
                        timelimit2.parent.gameObject.SetActive(false);
                        describe.parent.localPosition = new Vector3(-172f, 73f, 0f);
                    }
                }
                else
                {
                    numtext2.GetComponent<UILabel>().text = string.Empty;
                    timelimit2.GetComponent<UILabel>().text = string.Empty;
                    numtext2.parent.gameObject.SetActive(false);
                    timelimit2.parent.gameObject.SetActive(false);
                    describe.parent.localPosition = new Vector3(-172f, 73f, 0f);
                }

            }
            else
            {
                // With a zero total the count shows 0, the second row hides and the first date
                // clears. The first row's visibility still follows the type check above.
                numtext1.GetComponent<UILabel>().text = "0";
                numtext2.parent.gameObject.SetActive(false);
                timelimit1.GetComponent<UILabel>().text = string.Empty;
                timelimit2.parent.gameObject.SetActive(false);
                describe.parent.localPosition = new Vector3(-172f, 73f, 0f);
            }
            describe.GetComponent<UILabel>().text = info.describeVar;
        }

        /// <summary>
        /// 道具选择
        /// </summary>
        /// <param name="go"></param>
        public void Func_ItemEvent(GameObject go)
        {

            if (itemeventVar != null)
            {
                //判断点击的是哪个道具以切换右侧时间日志中小图标
                itemicon.gameObject.SetActive(!go.name.Equals("0"));
                itemticon.gameObject.SetActive(go.name.Equals("0"));

                if (go.name.Equals("0"))
                {
                    itemticon.GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_01");
                }
                else
                {
                    // Copies the slot's sprite name without the 灰 suffix that
                    // Func_BackPackDataInit adds for zero counts, so the detail icon always uses
                    // the unsuffixed sprite, forced to 88 by 88.
                    itemicon.GetComponent<UISprite>().spriteName = go.transform.Find("Item/icon").GetComponent<UISprite>().spriteName.Replace("灰", string.Empty);
                    itemicon.GetComponent<UISprite>().width = 88;
                    itemicon.GetComponent<UISprite>().height = 88;
                }
                itemeventVar(go);
            }
            // The action buttons are rebuilt on every selection, whether or not itemeventVar has
            // subscribers, from the GAItemInfo that Func_BackPackDataInit attached to the cell.
            Func_HideBtnItems();
            GAItemInfo info = UIEventListener.Get(go).parameter as GAItemInfo;
            string name = go.name;
            Func_ShowBtnItem(info);

        }
        /// <summary>
        /// 赠送按钮
        /// </summary>
        /// <param name="go"></param>
        public void Func_GiveBtn(GameObject go)
        {
            if (givebtnVar != null)
            {

                //把赠送接口需要的东西存起来

                try
                {
                    // Recipient and amount are written to GABackPackProxy before any check, so
                    // they change even when the send is refused.
                    GABackPackProxy._givename = Friends_InputVar.value;
                    GABackPackProxy._givenum = Give_InputVar.Find("text").GetComponent<UILabel>().text;
                    int currnum = Convert.ToInt32(GABackPackProxy._givenum);
                    int minnum = Convert.ToInt32(GABackPackProxy._dekaron.MinQuantity);
                    // An amount below MinQuantity returns silently, with no alert.
                    if(currnum < minnum)
                    {
                        return;
                    }
                    // Sends only when the name is non-empty and free of '^'. An empty name shows
                    // an alert with text 100085, and a name containing '^' shows one with text
                    // 100087.
                    if (Friends_InputVar.value != string.Empty && Friends_InputVar.value != string.Empty && !Friends_InputVar.value.Contains("^"))
                    {     
                        givebtnVar(go);
                    }
                    else if (!Friends_InputVar.value.Contains("^"))
                    {
                        GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("100084"), GATextManager.Instance.GetByID("100085"), GATextManager.Instance.GetByID("100086")));
                    }
                    else
                    {
                        GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("100084"), GATextManager.Instance.GetByID("100087"), GATextManager.Instance.GetByID("100086")));
                    }
                }
                catch (Exception e)
                {
                    // Parse failures on the amount or on MinQuantity land here and are only
                    // logged.
                    Debug.Log(e.ToString());
                }
            }
        }


        /// <summary>
        /// 背包初始化数据
        /// </summary>
        /// <param name="items"></param>
        public void Func_BackPackDataInit(Dictionary<string, GAItemInfo> items, int currSelectedIndex)
        {
            // An empty dictionary leaves the grid untouched, including the current selection.
            if (items.Count <= 0)
            {
                return;
            }
            // Marks the chosen cell's toggle; currSelectedIndex must be in 0 to 11.
            Item[currSelectedIndex].parent.GetComponent<UIToggle>().value = true;
            int i = 0;
            // Slots fill in the dictionary's enumeration order, not by key. items may hold at most
            // twelve entries, since Item has twelve slots.
            foreach (KeyValuePair<string, GAItemInfo> kvp in items)
            {
                Transform itemTrans = Item[i++];
                //显示图标
                itemTrans.gameObject.SetActive(true);
                //开启碰撞器
                itemTrans.parent.GetComponent<Collider>().enabled = true;
                // The GAItemInfo stored on the cell's listener is what Func_ItemEvent reads to
                // build the action buttons.
                UIEventListener.Get(itemTrans.transform.parent.gameObject).parameter = kvp.Value;

                //玩家数据
                PlayerProxy playerProxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
                // Count text is comma formatted by FN, which turns 0 into empty text. The bubble
                // is then sized from the label's width, so a label 40 wide gives a sprite width of
                // 64.
                itemTrans.Find("TipsOffset/tips/text").GetComponent<UILabel>().text = FN(kvp.Value.all_numVar);
                Vector2 vector = itemTrans.Find("TipsOffset/tips/text").GetComponent<UILabel>().localSize;
                float lab = vector.x;

                //判断玩家所获道具是否可填送
                if (kvp.Value.can_sendVar == 1)
                {
                    // The bottom marker shows only for items whose can_sendVar is 1.
                    itemTrans.Find("bottom").gameObject.SetActive(true);
                }
                else
                {
                    itemTrans.Find("bottom").gameObject.SetActive(false);
                }
                //当玩家道具为0时
                if (int.Parse(kvp.Value.all_numVar) == 0)
                {
                    string iconName = kvp.Value.indexVar;
                    //如果是金币  特殊处理
                    if (kvp.Value.indexVar.Equals("0"))
                    {
                        // Index 0 uses a UITexture icon; every other index uses a UISprite named
                        // after indexVar.
                        itemTrans.Find("icon").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_02");
                    }
                    else
                    {
                        itemTrans.Find("icon").GetComponent<UISprite>().spriteName = iconName + "灰";
                    }
                    itemTrans.Find("TipsOffset/tips").GetComponent<UISprite>().spriteName = "消息提示灰";
                    itemTrans.Find("TipsOffset/tips").GetComponent<UISprite>().width = (int)lab + 24;
                }
                else
                {
                    string iconName = kvp.Value.indexVar;

                    //如果是金币  特殊处理
                    if (kvp.Value.indexVar.Equals("0"))
                    {
                        itemTrans.Find("icon").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_01");
                    }
                    else
                    {
                        itemTrans.Find("icon").GetComponent<UISprite>().spriteName = iconName;
                    }
                    itemTrans.Find("TipsOffset/tips").GetComponent<UISprite>().spriteName = "消息提示";
                    itemTrans.Find("TipsOffset/tips").GetComponent<UISprite>().width = (int)lab + 24;
                }
                // Only sprite icons are forced to 88 by 88; the texture icon of index 0 keeps its
                // prefab size.
                if (itemTrans.Find("icon").GetComponent<UISprite>() != null)
                {
                    itemTrans.Find("icon").GetComponent<UISprite>().width = 88;
                    itemTrans.Find("icon").GetComponent<UISprite>().height = 88;
                }
            }

            // Runs the selection handler once, so the detail panel and action buttons match the
            // preselected cell.
            Func_ItemEvent(Item[currSelectedIndex].parent.gameObject);
        }

        /// <summary>
        /// 给金币数字加逗号
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        string FN(string num)
        {
            // The lazy first group plus repeated three-digit groups leave whole triples at the
            // end. For 1234567 the first group takes 1 and the repeated group captures 234 and
            // 567, giving 1,234,567; for 123456 backtracking makes the first group 123, giving
            // 123,456. A decimal tail is appended unchanged.
            string newNum = string.Empty;
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"(\d+?)(\d{3})*(\.\d+|$)");
            // Input with no digits does not match, all groups are empty, and the result is empty.
            System.Text.RegularExpressions.Match m = reg.Match(num);
            newNum += m.Groups[1].Value;
            for (int i = 0; i < m.Groups[2].Captures.Count; i++)
            {
                newNum += "," + m.Groups[2].Captures[i].Value;
            }
            newNum += m.Groups[3].Value;
            // Zero becomes empty text, so a zero count shows no number in its bubble.
            if (newNum == "0")
            {
                newNum = string.Empty;
            }
            return newNum;
        }

        /// <summary>
        /// 关闭日志
        /// </summary>
        private void Func_CloseBack()
        {
        }

        /// <summary>
        /// 初始化进入背包显示第一个
        /// </summary>
        public void Func_SetItemInit()
        {
            // Selects the first cell's toggle only; unlike Func_BackPackDataInit, it does not call
            // Func_ItemEvent.
            Item[0].parent.GetComponent<UIToggle>().value = true;
        }

        /// <summary>
        /// 初始化赠送页面
        /// </summary>
        public void Func_InitFriendsPage()
        {
            // Reloads the names from PlayerPrefs, then lists them newest first by walking
            // _accountsVar backwards.
            Func_InitFriendsList();
            FriendsListVar.items.Clear();
            for (int i = _accountsVar.Count; i > 0; i--)
            {
                FriendsListVar.items.Add(_accountsVar[i - 1]);
            }

            //初始化Input
            if (FriendsListVar.items.Count > 0)
            {
                // An empty popup value means nothing has been chosen yet, so the newest name is
                // prefilled; otherwise the previous choice stays.
                if (FriendsListVar.value == string.Empty || FriendsListVar.value == null)
                {
                    Friends_InputVar.value = FriendsListVar.items[0];
                }
                else
                {
                    Friends_InputVar.value = FriendsListVar.value;
                }
                FriendsListVar.gameObject.SetActive(true);
                // With a single name there is nothing to pick from, so the popup hides and only
                // the input field shows that name.
                if (FriendsListVar.items.Count == 1)
                {
                    FriendsListVar.gameObject.SetActive(false);
                }
                else
                {
                    FriendsListVar.gameObject.SetActive(true);
                }

            }
            else
            {
                // With no saved names, the recipient must be typed in.
                Friends_InputVar.value = string.Empty;
                FriendsListVar.gameObject.SetActive(false);
            }

        }

        /// <summary>
        /// 初始化赠送页面
        /// </summary>
        public void Func_InitGivePage(int selectIndex)
        {
            // Reads _dekaron fields, which must be integer strings; the amount input starts at
            // MinQuantity.
            Func_InitDekaron();
            Give_InputVar.Find("text").GetComponent<UILabel>().text = GABackPackProxy._dekaron.MinQuantity;
            // Sendable total is the held amount, capped by what is left of today's allowance.
            // Example: held 50, MaxQuantity 30, AlreadySent 10 gives 20. If held does not exceed
            // what is left of today's allowance, the held amount is used as is.
            int num = int.Parse(GABackPackProxy._dekaron.ItemNumber);
            int _num = int.Parse(GABackPackProxy._dekaron.MaxQuantity) - int.Parse(GABackPackProxy._dekaron.AlreadySent);
            suishenVar = num > _num ? _num : num;
            GAItemInfo itemInfo = GABackPackProxy._items[selectIndex.ToString()];
            Give_tipsVar.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("100082", GABackPackProxy._dekaron.MinQuantity, itemInfo.g_nameVar);
            Give_NumVar.gameObject.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("100080", suishenVar.ToString(), itemInfo.g_nameVar);
            // The input already holds MinQuantity, so that much comes off the headroom: a sendable
            // total of 20 with MinQuantity 5 leaves 15 for the plus button.
            suishenVar -= int.Parse(GABackPackProxy._dekaron.MinQuantity);
            Func_OpenGivePage();
        }
        private void Func_GiveAdd(GameObject go, bool isPress)
        {
            // Each press records its direction before starting, because the shared coroutine reads
            // taskaddVar on every tick.
            taskaddVar = 1;
            if (isPress)
            {
                flagVar = true;
                lasttimerVar = Time.time;
                // The coroutine runs on Main.instance rather than on this view, and it stops when
                // flagVar goes false.
                Main.instance.StartCoroutine(ExecutePress());
            }
            else
            {
                // Release stops the loop at its next check and resets the multiplier.
                flagVar = false;
                moneyVar = 0;
            }
        }
        private void Func_GiveReduction(GameObject go, bool isPress)
        {
            taskaddVar = 2;
            if (isPress)
            {
                flagVar = true;
                lasttimerVar = Time.time;
                Main.instance.StartCoroutine(ExecutePress());
            }
            else
            {
                flagVar = false;
                moneyVar = 0;
            }
        }

        /// <summary>
        /// Adds one step of MinQuantity times speed to the input, taking it from suishenVar. For
        /// example, MinQuantity 5, speed 1 and suishenVar 15 give add 5, move the input from 5 to
        /// 10 and leave suishenVar at 10.
        /// </summary>
        private void Add(int speed)
        {
            int add = 0;
            int min = int.Parse(GABackPackProxy._dekaron.MinQuantity);
            int _min = int.Parse(GABackPackProxy._dekaron.MinQuantity);
            _min *= speed;

            // Nothing is left to add.
            if (suishenVar == 0)
            {
                return;
            }
            else if (suishenVar <= _min)
            {
                if (min == 1)
                {
                    add = suishenVar;
                }
                else if (suishenVar < _min)
                {
                    add = 0;
                }
                else if (suishenVar == _min)
                {
                    add = suishenVar;
                }
                suishenVar = 0;
            }
            else
            {
                add = _min;
                suishenVar -= _min;
                // With MinQuantity above 1, a leftover smaller than one step is zeroed.
                // MinQuantity 5, speed 2 and suishenVar 25 add 10 and keep 15, but suishenVar 15
                // adds 10 and zeroes the remaining 5.
                if (min != 1 && suishenVar < _min)
                {
                    suishenVar = 0;
                }
            }

            UILabel label = Give_InputVar.Find("text").GetComponent<UILabel>();
            // The new amount is the label's current integer plus add. The label is the only store
            // of the chosen amount, and Func_GiveBtn later reads it from there.
            int cur = int.Parse(Give_InputVar.Find("text").GetComponent<UILabel>().text) + add;
            label.text = cur.ToString();

            // The remaining headroom, comma formatted by FN, is passed through
            // GATextManager.GetByID and shown in the remind label.
            Give_RemindVar.gameObject.GetComponent<UILabel>().text = GATextManager.Instance.GetByID(string.Empty + FN(suishenVar.ToString()));

            #region 加减按钮灰色与正常判断

            // Minus is disabled when the input is no larger than this step's add, and plus when
            // the headroom reaches 0. Each of these also clears flagVar to end a hold.
            if (int.Parse(Give_InputVar.Find("text").GetComponent<UILabel>().text) <= add)
            {
                Give_ReductionbtnVar.GetComponent<UISprite>().spriteName = "减号按下灰";
                Give_ReductionbtnVar.GetComponent<Collider>().enabled = false;
                flagVar = false;
            }
            else
            {
                Give_ReductionbtnVar.GetComponent<UISprite>().spriteName = "减号正常";
                Give_ReductionbtnVar.GetComponent<Collider>().enabled = true;
            }

            if (suishenVar == 0)
            {
                Give_AddVar.GetComponent<UISprite>().spriteName = "加号按下灰";
                Give_AddVar.GetComponent<Collider>().enabled = false;
                flagVar = false;
            }
            else
            {
                Give_AddVar.GetComponent<UISprite>().spriteName = "加号正常";
                Give_AddVar.GetComponent<Collider>().enabled = true;
            }
            #endregion

        }
        /// <summary>
        /// 减少
        /// </summary>
        public void Reduction(int speed)
        {
            // Moves one step of MinQuantity times speed from the input back into suishenVar, never
            // taking the input below MinQuantity. For example, MinQuantity 5, speed 1 and input 15
            // lower the input to 10 and raise suishenVar by 5.
            int reduction = 0;
            int min = int.Parse(GABackPackProxy._dekaron.MinQuantity);
            int _min = int.Parse(GABackPackProxy._dekaron.MinQuantity);
            _min *= speed;

            // The input is already at the minimum, so nothing changes.
            if (int.Parse(Give_InputVar.Find("text").GetComponent<UILabel>().text) == min)
            {
                return;
            }
            else if (int.Parse(Give_InputVar.Find("text").GetComponent<UILabel>().text) <= _min)
            {
                int _minus = int.Parse(Give_InputVar.Find("text").GetComponent<UILabel>().text);
                if (_minus <= _min)
                {
                    reduction = (_minus) - min;
                    suishenVar += reduction;
                }
            }
            else
            {
                reduction = _min;
                suishenVar += _min;
            }

            UILabel label = Give_InputVar.Find("text").GetComponent<UILabel>();
            int cur = int.Parse(Give_InputVar.Find("text").GetComponent<UILabel>().text) - reduction;
            label.text = cur.ToString();

            Give_RemindVar.gameObject.GetComponent<UILabel>().text = GATextManager.Instance.GetByID(string.Empty + FN(suishenVar.ToString()));

            #region 加减按钮灰色与正常判断

            // Minus disables at the minimum, and plus re-enables once the headroom is at least
            // MinQuantity, otherwise staying off. Reaching either limit clears flagVar.
            if (int.Parse(Give_InputVar.Find("text").GetComponent<UILabel>().text) <= min)
            {
                Give_ReductionbtnVar.GetComponent<UISprite>().spriteName = "减号按下灰";
                Give_ReductionbtnVar.GetComponent<Collider>().enabled = false;
                flagVar = false;
            }
            else
            {
                Give_ReductionbtnVar.GetComponent<UISprite>().spriteName = "减号正常";
                Give_ReductionbtnVar.GetComponent<Collider>().enabled = true;
            }

            if (suishenVar >= min)
            {
                Give_AddVar.GetComponent<UISprite>().spriteName = "加号正常";
                Give_AddVar.GetComponent<Collider>().enabled = true;
            }
            else
            {
                Give_AddVar.GetComponent<UISprite>().spriteName = "加号按下灰";
                Give_AddVar.GetComponent<Collider>().enabled = false;
                flagVar = false;
            }
            #endregion

        }

        /// <summary>
        /// Hold-repeat loop for the give amount. A first step of 1 happens at once; after 0.2 s a
        /// step follows every 0.1 s while flagVar holds. Once the press is older than 1.5 s the
        /// step doubles on each tick (2, 4, 8 and so on); before that it stays at 1.
        /// </summary>
        IEnumerator ExecutePress()
        {
            // A null _view means the view is not built, so nothing runs.
            if (_view != null)
            {
                float t = Time.deltaTime;
                float m = 1;
                moneyVar = 1;
                Func_SetAddCumulative(moneyVar);

                yield return new WaitForSeconds(0.2f);

                while (flagVar)
                {
                    currtimerVar = Time.time;

                    if ((currtimerVar - lasttimerVar) > 1.5f)
                    {
                        m = 100 * t;
                        t = t + Time.deltaTime;
                        moneyVar = moneyVar + moneyVar;

                        Func_SetAddCumulative(Mathf.RoundToInt(moneyVar));

                        yield return new WaitForSeconds(0.1f);
                    }
                    else
                    {
                        moneyVar = 1;
                        Func_SetAddCumulative(moneyVar);
                        yield return new WaitForSeconds(0.1f);
                    }
                }
            }
        }

        /// <summary>
        /// 计算当前选择的赠送道具数
        /// </summary>
        /// <param name="money"></param>
        void Func_SetAddCumulative(int money)
        {
            // taskaddVar picks the direction; the initial value 0 does nothing.
            switch (taskaddVar)
            {
                case 0:
                    break;
                case 1:
                    Add(money);
                    break;
                case 2:
                    Reduction(money);
                    break;
            }
        }

        /// <summary>
        /// 打开赠送窗口
        /// </summary>
        void Func_OpenGivePage()
        {
            // Opening takes its own GAUIMask lock and registers the close button with InputMng;
            // Func_CloseGivePage releases the same key.
            GivePanelVar.gameObject.SetActive(true);
            GAUIMask.InstanceVar.Func_Lock("BackPackMediatorgive", 30);
            InputMng.instance.Add(Give_CloseBtnVar.gameObject, Func_CloseGivePage);
        }
        /// <summary>
        /// 关闭赠送窗口
        /// </summary>
        /// <param name="go"></param>
        public void Func_CloseGivePage(GameObject go)
        {
            GivePanelVar.gameObject.SetActive(false);
            // Also closes the recipient popup, then releases the lock taken by Func_OpenGivePage.
            FriendsListVar.CloseSelf();
            GAUIMask.InstanceVar.Func_UnLock("BackPackMediatorgive");
        }

        /// <summary>
        /// 存储赠送玩家名单
        /// </summary>
        /// <param name="username"></param>
        public void Func_SaveFriendInfo(string username)
        {
            // Names already saved are ignored and keep their place. A new name goes into the next
            // PlayerPrefs slot keyed by the player's nickname, with the count stored beside it;
            // once friendnum names exist, the list shifts instead.
            int count = _accountsVar.Count;
            foreach (string name in _accountsVar)
            {
                if (username == name)
                {
                    //如果有重复的则停止运行
                    return;
                }
            }
            //获取玩家数据
            var playerProxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            //如果数量超过最大数则先排序再录入
            if (count >= friendnum)
            {
                Func_FriendReSorting(username);
            }
            else
            {
                // For example, nickname N with 3 names saved writes key Nfriendslist3 and sets
                // Nfriendscount to 4.
                PlayerPrefs.SetString(playerProxy.MyInfo.NickVar + "friendslist" + count.ToString(), username);
                count++;
                PlayerPrefs.SetInt(playerProxy.MyInfo.NickVar + "friendscount", count);
                _accountsVar.Add(username);
            }
            PlayerPrefs.Save();

            // Selecting the new name in the popup makes it the current recipient choice.
            FriendsListVar.value = username;
        }

        /// <summary>
        /// 获取缓存中存储的赠送玩家
        /// </summary>
        void Func_GetFriendInfo()
        {
            // A count of 0, or no count key at all, leaves _accountsVar as it is rather than
            // clearing it.
            int count = 0;

            //获取玩家数据
            var playerProxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;

            //判断是否有相关key缓存
            if (PlayerPrefs.HasKey(playerProxy.MyInfo.NickVar + "friendscount"))
            {
                count = PlayerPrefs.GetInt(playerProxy.MyInfo.NickVar + "friendscount");
            }

            if (count != 0)
            {
                _accountsVar.Clear();
                string name = string.Empty;
                for (int i = 0; i < count; i++)
                {
                    // The previous name is the fallback, so a missing slot key repeats the name
                    // before it, or gives empty text for slot 0.
                    name = PlayerPrefs.GetString(playerProxy.MyInfo.NickVar + "friendslist" + i.ToString(), name);
                    _accountsVar.Add(name);
                }
            }
        }

        /// <summary>
        /// 赠送当前道具检测
        /// </summary>
        private void Func_InitDekaron()
        {
            // Sets the starting state of plus and minus from MinQuantity and the held ItemNumber.
            // Both start disabled, and minus stays disabled because the input opens at the
            // minimum.
            int min = int.Parse(GABackPackProxy._dekaron.MinQuantity);
            int ir = int.Parse(GABackPackProxy._dekaron.ItemNumber);

            // 在赠送后更新
            Give_ReductionbtnVar.GetComponent<UISprite>().spriteName = "减号按下灰";
            Give_ReductionbtnVar.GetComponent<Collider>().enabled = false;
            Give_AddVar.GetComponent<UISprite>().spriteName = "加号按下灰";
            Give_AddVar.GetComponent<Collider>().enabled = false;

            //当赠送栏目可赠送道具数量小于最小值时减号直接变灰
            if (min >= ir)
            {
                Give_ReductionbtnVar.GetComponent<UISprite>().spriteName = "减号按下灰";
                Give_ReductionbtnVar.GetComponent<Collider>().enabled = false;
            }

            else if (min != 1)
            {
                //进来对赠送加减号状态重置
                if ((ir / min) != 1)
                {
                    Give_AddVar.GetComponent<UISprite>().spriteName = "加号正常";
                    Give_AddVar.GetComponent<Collider>().enabled = true;
                }
            }
            else
            {
                Give_AddVar.GetComponent<UISprite>().spriteName = "加号正常";
                Give_AddVar.GetComponent<Collider>().enabled = true;
            }
        }

        /// <summary>
        /// 对赠送列表进行重排
        /// </summary>
        /// <param name="name"></param>
        void Func_FriendReSorting(string name)
        {
            //获取玩家数据
            var playerProxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            // Drops the oldest name and appends the new one. With friendnum 15, entries 1 to 14
            // move to keys 0 to 13 and the new name is written to key 14; the saved count key is
            // left unchanged.
            List<string> list = new List<string>();
            for (int i = 1; i < _accountsVar.Count; i++)
            {
                list.Add(_accountsVar[i]);
                PlayerPrefs.SetString(playerProxy.MyInfo.NickVar + "friendslist" + (i - 1).ToString(), _accountsVar[i]);
            }
            PlayerPrefs.SetString(playerProxy.MyInfo.NickVar + "friendslist" + (friendnum - 1).ToString(), name);
            list.Add(name);
            _accountsVar = list;
        }
        #endregion

        /// <summary>
        /// Exposes the live recipient list. Setting it replaces the list the give page reads,
        /// without touching PlayerPrefs.
        /// </summary>
        public List<string> accounts
        {
            get { return _accountsVar; }
            set { _accountsVar = value; }
        }
    }
}
