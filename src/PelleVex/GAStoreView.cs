using System;
using System.Collections.Generic;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;

namespace PelleVex
{
    class GAStoreView : GAViewBase
    {
        public Action<GameObject> backToCzNetPanelVar;
        public Action<GameObject> backFromCardInputViewVar;
        public Action<GameObject> backFromCardPageViewVar;
        private bool _isInitVar;
        public bool isFromDapibaVar;
        private Transform BottomVar, TopVar, TopRightVar, tableBoxVar, cz_netpageVar, cz_diamondspageVar, ItemNetVar, bg_diVar, cz_cardVar;
        private Transform inviteCodeVar, inviteCodeTextVar;
        private Transform ItemcardVar, cz_card_activeVar;
        private Transform Item_payBtnVar;
        private Transform _titleVar;
        private UILabel curDouVar;
        private UIToggle tab0ToggleVar, tab1ToggleVar;
        private GameObject btnExitVar;

        public List<GameObject> litemVar = new List<GameObject>();
        public List<GameObject> litemPaytypeNetVar = new List<GameObject>();
        public List<GameObject> litemDapai8Var = new List<GameObject>();
        public List<GameObject> litemCzCardTypeVar = new List<GameObject>();

        Transform _ScrollBarVar;
        Transform _btnScrollBarUpVar;
        Transform _btnScrollDownVar;

        public int currentpageVar = 1;

        string textTempVar = string.Empty;

        private GameObject _qrCodePayVar;
        private GameObject _wechatPayVar;
        private GameObject _alipayVar;
        private GameObject _btnExitQrcodePayVar;

        private UILabel defaultLabelVar;
        private UIInput uiiInputVar;

        private GameObject vipInfoObjVar;

        private
            GameObject btnChongzhiVar,
            btn_realcardVar,
            btn_backVar,
            btn_BindingAgentCodeVar,
            agentCodeLabelVar,
            agentCodeVar;

        UITexture uitextureCurrVar, uitextureNextVar;
        UILabel uilabelInfoVar;
        UISlider uisliderVar;
        float scrollValue = 0.2f;

        private GameObject curBuyOnclick;

        public GAStoreView(UIAsset asset)
            : base(asset)
        {
        }

        public event Action<GameObject> function;                    //所有的BUTTON都是用这个处理

        public event OnSugmitSDk onsubmitsdkVar;//提交SDK事件调用

        public event Action<bool> exitVar;//退出商城事件调用

        public event OnClickCzCardBtn onClickCzCardBtnVar;//点击卡冲值列表项

        public event OnClickCzCardMoney onClickCzCardMoneyVar;

        public event ClosePayActiveBox closePayActiveBoxVar;

        protected override void Func_InitView()
        {
            base.Func_InitView();

            TopVar = _view.transform.Find("Top");
            btnExitVar = _view.transform.Find("btnExit").gameObject;
            EffectButtonEvent.Get(btnExitVar).SetTarget(btnExitVar);
            EffectButtonEvent.Get(btnExitVar).SetPlayTweenFinishCallBackWithObj(Func_OnClick);
            EffectButtonEvent.Get(btnExitVar).IsPressTruePlaySound = false;
            InputMng.instance.Add(btnExitVar, function);


            TopRightVar = _view.transform.Find("TopRight");
            tableBoxVar = _view.transform.Find("tableBox");
            cz_netpageVar = _view.transform.Find("cz_netpage");
            cz_netpageVar.gameObject.SetActive(true);

            inviteCodeVar = _view.transform.Find("inviteCode");
            inviteCodeVar.gameObject.SetActive(false);
            inviteCodeTextVar = inviteCodeVar.Find("input/Label");
            UIEventListener.Get(inviteCodeVar.Find("conform").gameObject).onClick += Func_OnPressInviteCodeConform;
            inviteCodeVar.Find("errorback").gameObject.SetActive(false);
            inviteCodeVar.Find("errorsign").gameObject.SetActive(false);
            inviteCodeVar.Find("sign").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110121");
            uiiInputVar = inviteCodeVar.Find("input").GetComponent<UIInput>();
            uiiInputVar.defaultText = string.Empty;
            uiiInputVar.validation = UIInput.Validation.Integer;
            inviteCodeTextVar.GetComponent<UILabel>().text = string.Empty;
            defaultLabelVar = inviteCodeVar.Find("DefaultLabel").GetComponent<UILabel>();
            defaultLabelVar.text = GATextManager.Instance.GetByID("110122");

            cz_diamondspageVar = _view.transform.Find("cz_diamondspage");
            cz_diamondspageVar.gameObject.SetActive(false);
            ItemNetVar = _view.transform.Find("ItemNet");


            Item_payBtnVar = _view.transform.Find("Item_payBtn");
            Item_payBtnVar.gameObject.SetActive(false);

            cz_cardVar = _view.transform.Find("cz_card");
            cz_cardVar.gameObject.SetActive(false);
            ItemcardVar = _view.transform.Find("Itemcard");
            ItemcardVar.gameObject.SetActive(false);
            cz_card_activeVar = _view.transform.Find("cz_card_active");
            cz_card_activeVar.Find("Inputnum").GetComponent<UIInput>().value = string.Empty;
            cz_card_activeVar.Find("Inputpwd").GetComponent<UIInput>().value = string.Empty;
            //修复面板1280x720分辨率 StorePlayerAccountPanel UIinput text溢出问题
            cz_card_activeVar.Find("Inputnum/Label").GetComponent<UIWidget>().SetRect(277, -43, 422, 26);
            cz_card_activeVar.Find("Inputnum/Label").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ClampContent;
            cz_card_activeVar.Find("Inputpwd/Label").GetComponent<UIWidget>().SetRect(277, -43, 422, 26);
            cz_card_activeVar.Find("Inputpwd/Label").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ClampContent;

            cz_card_activeVar.gameObject.SetActive(false);

            bg_diVar = _view.transform.Find("BG/bg_di");
            BottomVar = _view.transform.Find("Bottom");
            _titleVar = _view.transform.Find("BG/title");
            _titleVar.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110045");
            _titleVar.gameObject.SetActive(true);

            // 刷新按钮的事件绑定
            EffectButtonEvent.Get(BottomVar.Find("info/btnFlush").gameObject).SetTarget(BottomVar.Find("info/btnFlush").gameObject);
            EffectButtonEvent.Get(BottomVar.Find("info/btnFlush").gameObject).SetPlayTweenFinishCallBackWithObj(Func_OnClick);
            //在线客服的按钮事件绑定
            EffectButtonEvent.Get(BottomVar.Find("btnCallServer").gameObject).SetTarget(BottomVar.Find("btnCallServer").gameObject);
            EffectButtonEvent.Get(BottomVar.Find("btnCallServer").gameObject).SetPlayTweenFinishCallBackWithObj(Func_OnClick);
            //充值记录的按钮事件绑定
            EffectButtonEvent.Get(BottomVar.Find("btnCzrizhi").gameObject).SetTarget(BottomVar.Find("btnCzrizhi").gameObject);
            EffectButtonEvent.Get(BottomVar.Find("btnCzrizhi").gameObject).SetPlayTweenFinishCallBackWithObj(Func_OnClick);


            tab0ToggleVar = tableBoxVar.Find("tab0").GetComponent<UIToggle>();
            tab1ToggleVar = tableBoxVar.Find("tab1").GetComponent<UIToggle>();
            //切换标签的事件绑定
            UIEventListener.Get(tableBoxVar.Find("tab0").gameObject).onClick += Func_OnTabClick;
            UIEventListener.Get(tableBoxVar.Find("tab1").gameObject).onClick += Func_OnTabClick;

            //更新当前的快乐豆
            PlayerProxy xproxyX = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            curDouVar = BottomVar.Find("info/LableDou").GetComponent<UILabel>();
            curDouVar.text = xproxyX.MyInfo.MyBeanVar.ToString();
            BottomVar.Find("info/TitleDou").GetComponent<UISprite>().MakePixelPerfect();


            //商城界面120宽度修改
            BottomVar.Find("btnCallServer").gameObject.SetActive(false);
            BottomVar.Find("btnCzrizhi").transform.localPosition = new Vector3(387, 35, 0);



            _qrCodePayVar = _view.transform.Find("smzf").gameObject;
            _qrCodePayVar.SetActive(false);

            _wechatPayVar = _qrCodePayVar.transform.Find("wechatpay").gameObject;
            _alipayVar = _qrCodePayVar.transform.Find("Alipay").gameObject;
            _btnExitQrcodePayVar = _qrCodePayVar.transform.Find("btnExit/btnExitQrcode").gameObject;
            EffectButtonEvent.Get(_btnExitQrcodePayVar).SetTarget(_btnExitQrcodePayVar);
            EffectButtonEvent.Get(_btnExitQrcodePayVar).SetPlayTweenFinishCallBackWithObj(Func_OnClick);
            EffectButtonEvent.Get(_btnExitQrcodePayVar).IsPressTruePlaySound = false;

            _ScrollBarVar = cz_netpageVar.transform.Find("Scroll Bar");
            //充值界面-VIP财神爷加成
            vipInfoObjVar = BottomVar.transform.Find("VIPinfo").gameObject;
            uitextureCurrVar = BottomVar.transform.Find("VIPinfo/VIP_current").GetComponent<UITexture>();
            uitextureNextVar = BottomVar.transform.Find("VIPinfo/VIP_next").GetComponent<UITexture>();
            uisliderVar = BottomVar.transform.Find("VIPinfo/Progress Bar").GetComponent<UISlider>();
            uilabelInfoVar = BottomVar.transform.Find("VIPinfo/Lab_TipTable").GetComponent<UILabel>();


            // 更新商城的Title
            Func_UpdateCzMainTitle();

            // 锁住穿透md
            GAUIMask.InstanceVar.Func_Lock("StoreMediator", 10);




            #region 真人充值按钮

            btn_realcardVar = _view.transform.Find("btn_realcard").gameObject;
            EffectButtonEvent.Get(btn_realcardVar).SetTarget(btn_realcardVar);
            EffectButtonEvent.Get(btn_realcardVar).SetPlayTweenFinishCallBackWithObj(Func_OnClick);
            EffectButtonEvent.Get(btn_realcardVar).IsPressTruePlaySound = false;
            btn_realcardVar.SetActive(false);

            //  真人充值返回按钮
            btn_backVar = cz_cardVar.transform.Find("btnBack").gameObject;
            EffectButtonEvent.Get(btn_backVar).SetTarget(btn_backVar);
            EffectButtonEvent.Get(btn_backVar).SetPlayTweenFinishCallBackWithObj(Func_OnClick);
            EffectButtonEvent.Get(btn_backVar).IsPressTruePlaySound = false;
            #endregion


            #region 代理绑定

            btn_BindingAgentCodeVar = BottomVar.Find("AgentCode/btn_BindingAgentCode").gameObject;
            btn_BindingAgentCodeVar.SetActive(false);
            agentCodeLabelVar = BottomVar.Find("AgentCode/Lab_BindingCode").gameObject;
            agentCodeLabelVar.SetActive(false);
            agentCodeVar = BottomVar.Find("AgentCode").gameObject;
            EffectButtonEvent.Get(btn_BindingAgentCodeVar).SetTarget(btn_BindingAgentCodeVar);
            EffectButtonEvent.Get(btn_BindingAgentCodeVar).SetPlayTweenFinishCallBackWithObj(Func_OnClick);
            #endregion
        }

        public void ShowUI()
        {
            if (_view == null)
                return;
            Func_Show();
        }

        void Func_PressScrollBarDown(GameObject go, bool isPress)
        {
            if (isPress)
            {
                if (_ScrollBarVar.GetComponent<UIScrollBar>().value < 1)
                {
                    _ScrollBarVar.GetComponent<UIScrollBar>().value += scrollValue;
                }
                else
                    _ScrollBarVar.GetComponent<UIScrollBar>().value = 1.0f;
            }
        }
        void Func_PressScrollBarUp(GameObject go, bool isPress)
        {
            if (isPress)
            {
                if (_ScrollBarVar.GetComponent<UIScrollBar>().value > 0)
                {
                    _ScrollBarVar.GetComponent<UIScrollBar>().value -= scrollValue;
                }
                else
                    _ScrollBarVar.GetComponent<UIScrollBar>().value = 0f;
            }

        }

        public IEnumerator Func_UpdateEvent(int dut)
        {
            while (_view != null && dut != 0)
            {
                yield return new WaitForSeconds(1);
                dut--;
            }
            Func_UpDateFlushBtnView(true);
        }

        public void Func_UpdateFlushBtn()
        {
            Main.instance.StartCoroutine(Func_UpdateEvent(1));
        }

        public void Func_UpDateFlushBtnView(bool isClick)
        {
            if (_view == null)
                return;
            if (isClick)
            {
                BottomVar.Find("info/btnFlush").GetComponent<Collider>().enabled = true;
                BottomVar.Find("info/btnFlush/Sprite").GetComponent<UISprite>().spriteName = "store_22";
            }
            else
            {
                BottomVar.Find("info/btnFlush").GetComponent<Collider>().enabled = false;
                BottomVar.Find("info/btnFlush/Sprite").GetComponent<UISprite>().spriteName = "store_33";
                Func_UpdateFlushBtn();
            }
        }

        void Func_OnClick(GameObject go)
        {
            if (function != null)
                function(go);
        }

        int Func_CheckTextFormat(string text)
        {
            if (text.Length != 6)
                return 1;
            for (int i = 0; i < text.Length; i++)
            {
                byte ascii = Convert.ToByte(text[i]);
                if (ascii < 48 || ascii > 57)
                    return 2;
            }
            return 0;

        }

        void Func_checkError()
        {
            if (inviteCodeTextVar.GetComponent<UILabel>().text != textTempVar)
            {
                inviteCodeVar.Find("errorback").gameObject.SetActive(false);
                inviteCodeVar.Find("errorsign").gameObject.SetActive(false);
                Main.updateEvent -= Func_checkError;
            }
        }

        void Func_CheckLabel()
        {
            if (UICamera.selectedObject == null)
                return;
            if (UICamera.selectedObject.Equals(uiiInputVar.gameObject))
            {
                defaultLabelVar.gameObject.SetActive(false);
                Main.updateEvent -= Func_CheckLabel;
            }
        }

        void Func_checkAlert()
        {

            if (_view.transform.parent == null || _view.transform.parent.Find("alert/base") == null)
            {
                Main.updateEvent -= Func_checkAlert;
                return;
            }
            if (!_view.transform.parent.Find("alert/base").gameObject.activeSelf)
            {
                UICamera.selectedObject = inviteCodeVar.Find("input").gameObject;
                Main.updateEvent -= Func_checkAlert;
            }
        }

        void Func_OnPressInviteCodeConform(GameObject go)
        {
            if (function != null)
            {
                textTempVar = inviteCodeTextVar.GetComponent<UILabel>().text;
                Transform back = inviteCodeVar.Find("errorback");
                Transform sign = inviteCodeVar.Find("errorsign");

                List<string> _list = new List<string>();
                _list.Add(inviteCodeTextVar.GetComponent<UILabel>().text);
                switch (Func_CheckTextFormat(inviteCodeTextVar.GetComponent<UILabel>().text))
                {
                    case 1: back.gameObject.SetActive(true); sign.gameObject.SetActive(true); sign.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110119"); Main.updateEvent -= Func_checkError; Main.updateEvent += Func_checkError; break;
                    case 2: back.gameObject.SetActive(true); sign.gameObject.SetActive(true); sign.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110120"); Main.updateEvent -= Func_checkError; Main.updateEvent += Func_checkError; break;
                    default:
                        SupportConnect.SendToSupportServer((DataCommand)77, _list, Func_InviteCodeCallBack); GAUIMask.InstanceVar.Func_Lock("StoreMediatorinvite code", 99); GAUILoading.InstanceVar.Func_Show("StoreMediatorinvite code", 100);
                        break;
                }
            }

        }


        /// <summary>
        /// 邀请码回调
        /// </summary>
        ///         state 1验证通过 0验证不通过
        ///         description 提示描述
        internal void Func_InviteCodeCallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock("StoreMediatorinvite code");
            GAUILoading.InstanceVar.Func_Hide("StoreMediatorinvite code");
            if (re_result.Equals('0'))
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("240001"), msg));
            }
            else
            {
                GameFacade.Instance.SendNotification("deal auto tween alert", new GAAlertTweenInfo(GATextManager.Instance.GetByID("110123"), 2, MsgType.Nomal));
                inviteCodeVar.gameObject.SetActive(false);
                cz_diamondspageVar.gameObject.SetActive(true);
            }
        }

        void Func_Onpress(GameObject go, bool ispress)
        {
            if (function != null && ispress)
                function(go);
        }

        void Func_OnTabClick(GameObject go)
        {
            if (function != null)
                function(go);
        }

        void Func_Exit(GameObject go)
        {
            if (go != null)
                exitVar(true);
        }



        public void Func_moveTab(int flag)
        {
            GAStoreProxy xproxyX = GameFacade.Instance.RetrieveProxy("StoreProxy") as GAStoreProxy;
            if (flag == 0)
            {
                xproxyX.czTypeVar = 0;
                tab0ToggleVar.value = true;
            }
            else
            {
                xproxyX.czTypeVar = 1;
                tab1ToggleVar.value = true;
            }
        }

        public void Func_showCz_netList(int type)
        {
            Func_UpdateCzMainTitle();
            btn_realcardVar.SetActive(false);

            GAStoreProxy xproxyX = GameFacade.Instance.RetrieveProxy("StoreProxy") as GAStoreProxy;
            if (xproxyX.isNeedUpdateDataVar)
            {
                xproxyX.isNeedUpdateDataVar = false;
                xproxyX.OPenStore(-1, Func_CallBack);
            }
            else
            {
                if (type == 0)
                {
                    Func_ShowVip();
                    // 更新快乐豆包的Toggle状态
                    Func_ShowList(type);

                    xproxyX.iCurrentViewIndexVar = 0;
                }
                else
                {
                    Func_CreatDiamondsList(type);
                    // 更新钻石包的Toggle状态
                    xproxyX.iCurrentViewIndexVar = 1;

                }
            }
        }

        void Func_CallBack(int type)
        {
            Func_showCz_netList(type);
        }




        private void Func_CreatDiamondsList(int type)
        {

            _titleVar.gameObject.SetActive(true);
            BottomVar.Find("info/TitleDou").GetComponent<UISprite>().spriteName = "选项卡-钻石";
            BottomVar.Find("info/TitleDou").GetComponent<UISprite>().MakePixelPerfect();

            //更新用户钱包
            PlayerProxy xproxyX = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            Func_updateDouInstore(xproxyX.MyInfo.DiamonVar);

            //界面切换的确定
            _view.SetActive(true);
            Func_moveTab(type);
            cz_cardVar.gameObject.SetActive(false);
            cz_card_activeVar.gameObject.SetActive(false);
            cz_netpageVar.gameObject.SetActive(false);
            inviteCodeVar.gameObject.SetActive(false);
            cz_diamondspageVar.gameObject.SetActive(true);

            GAStoreProxy xproxy = GameFacade.Instance.RetrieveProxy("StoreProxy") as GAStoreProxy;

            var value = xproxy.diaondmItemVar.Values;

            Transform xgird = cz_diamondspageVar.Find("panel/gird");

            Transform _xpagegrid = xgird;
            Transform root = cz_diamondspageVar;

            if (litemVar.Count == value.Count)
            {
                Func_updateItemList(value, _xpagegrid, xproxy, type);
            }
            else if (litemVar.Count == 0)
            {
                Func_createItemList(value, _xpagegrid, xproxy, type);
            }
            else if (litemVar.Count > value.Count)
            {
                for (int _i = 0; _i < litemVar.Count; _i++)
                {
                    litemVar[_i].SetActive(false);
                }
                Func_updateItemList(value, _xpagegrid, xproxy, type);
            }
            else
            {
                for (int _i = 0; _i < litemVar.Count; _i++)
                {
                    GameObject.Destroy(litemVar[_i]);
                }
                litemVar.Clear();
                Func_createItemList(value, _xpagegrid, xproxy, type);
            }
            _xpagegrid.parent.GetComponent<UIScrollView>().ResetPosition();
            _xpagegrid.GetComponent<UIGrid>().repositionNow = true;
            _xpagegrid.parent.GetComponent<UIPanel>().Refresh();

            root.gameObject.SetActive(true);

            if (FriendYhCode.yh_code != null)
            {
                btn_BindingAgentCodeVar.SetActive(false);
                agentCodeLabelVar.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("350081", FriendYhCode.yh_code);
                agentCodeLabelVar.SetActive(true);
            }
            else
            {
                btn_BindingAgentCodeVar.SetActive(!(GATextManager.Instance.GetByID("260032").Equals("0")) && !RechargeItemList.Is_IOS_Cz);
            }


            agentCodeVar.SetActive(!GATextManager.Instance.GetByID("260032").Equals("0"));
            if (FriendYhCode.tg_code != null)
            {
                agentCodeVar.SetActive(false);
            }

        }

        //显示商城
        private void Func_ShowList(int type)
        {
#if UNITY_IOS
#else
            if (!RechargeItemList.Is_IOS_Cz)
            {
                btn_realcardVar.SetActive(true);
            }
#endif
            _titleVar.gameObject.SetActive(true);
            BottomVar.Find("info/TitleDou").GetComponent<UISprite>().spriteName = "store_28";
            BottomVar.Find("info/TitleDou").GetComponent<UISprite>().MakePixelPerfect();


            //更新用户钱包
            PlayerProxy xproxyX = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            Func_updateDouInstore(xproxyX.MyInfo.MyBeanVar);

            //界面切换的确定
            _view.SetActive(true);
            Func_moveTab(type);
            cz_cardVar.gameObject.SetActive(false);
            cz_card_activeVar.gameObject.SetActive(false);
            cz_netpageVar.gameObject.SetActive(true);
            cz_diamondspageVar.gameObject.SetActive(false);
            inviteCodeVar.gameObject.SetActive(false);

            GAStoreProxy xproxy = GameFacade.Instance.RetrieveProxy("StoreProxy") as GAStoreProxy;

            var value = xproxy.dItemVar.Values;

            Transform xgird = cz_netpageVar.Find("panel/gird");

            Transform _xpagegrid = xgird;
            var root = cz_netpageVar;

            if (litemVar.Count == value.Count)
            {
                Func_updateItemList(value, _xpagegrid, xproxy, type);
            }
            else if (litemVar.Count == 0)
            {
                Func_createItemList(value, _xpagegrid, xproxy, type);
            }
            else if (litemVar.Count > value.Count)
            {
                for (int _i = 0; _i < litemVar.Count; _i++)
                {
                    litemVar[_i].SetActive(false);
                }
                Func_updateItemList(value, _xpagegrid, xproxy, type);
            }
            else
            {
                for (int _i = 0; _i < litemVar.Count; _i++)
                {
                    GameObject.Destroy(litemVar[_i]);
                }
                litemVar.Clear();
                Func_createItemList(value, _xpagegrid, xproxy, type);
            }
            _xpagegrid.parent.GetComponent<UIScrollView>().ResetPosition();
            _xpagegrid.GetComponent<UIGrid>().repositionNow = true;
            _xpagegrid.parent.GetComponent<UIPanel>().Refresh();

            root.gameObject.SetActive(false);
            root.gameObject.SetActive(true);
            agentCodeVar.SetActive(false);
        }


        void Func_UpdateCzMainTitle()
        {
            if (RechargeItemList.can_cz_diamond)
            {
                tableBoxVar.gameObject.SetActive(true);
            }
            else
            {
                _titleVar.gameObject.SetActive(true);
                tableBoxVar.gameObject.SetActive(false);
            }

        }

        void Func_updateItemList(Dictionary<int, GAItem>.ValueCollection value, Transform pageGird, GAStoreProxy poxy, int type)
        {
            int indexV = 0;
            foreach (GAItem it in value)
            {
                GameObject obj = litemVar[indexV];
                obj.transform.parent = pageGird.transform;
                obj.transform.localPosition = UnityEngine.Vector3.zero;
                obj.transform.localScale = UnityEngine.Vector3.one;
                obj.SetActive(false);
                obj.SetActive(true);
                UISprite ispText = obj.GetComponent<UISprite>();
                string spName = "";
                if (type == 0)
                {
                    spName = "store_h";
                }
                else
                {
                    spName = "store_l";
                }
                ispText.spriteName = spName;
                UILabel douLable = obj.transform.Find("doubox/doulable").GetComponent<UILabel>();
                UILabel zengsongLable = obj.transform.Find("zengsongLable").GetComponent<UILabel>();
                UILabel pricelable = obj.transform.Find("btn_cz/pricelable").GetComponent<UILabel>();
                pricelable.text = it.NetPriceVar.ToString("￥0");
                Transform percentDuihuanTransform = obj.transform.Find("percent_duihuan");
                percentDuihuanTransform.gameObject.SetActive(false);
                UILabel percentDuihuan = percentDuihuanTransform.GetComponent<UILabel>();
                UIEventListener.Get(obj.transform.Find("btn_cz").gameObject).onClick -= Func_OnBuyClick;
                UIEventListener.Get(obj.transform.Find("btn_cz").gameObject).onClick += Func_OnBuyClick;

                if (type == 0)
                {
                    douLable.text = GATextManager.Instance.GetByID("110004", Func_TarnsFormNum(it.NetCountVar));
                    if (it.NetGiveVar > 0)
                    {
                        percentDuihuanTransform.gameObject.SetActive(true);
                        percentDuihuan.text = GATextManager.Instance.GetByID("110006", UnitConvert.TransformTextUnit(it.NetGiveVar));
                        obj.transform.Find("Label1").gameObject.SetActive(true);
                        obj.transform.Find("Label1").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110124"); ;
                        obj.transform.Find("Label2").gameObject.SetActive(true);
                        obj.transform.Find("Label2").GetComponent<UILabel>().text = it.AwardTypeVar;

                        string zengsong_assist_unit = it.AwardTypeVar == "挑战券" ? GATextManager.Instance.GetByID("260024") : string.Empty;
                        obj.transform.Find("Label_zengsong").GetComponent<UILabel>().text = it.send_precentVar.ToString();
                        obj.transform.Find("Label_zengsong").gameObject.SetActive(true);
                        obj.transform.Find("Spr_zengsong").GetComponent<UISprite>().spriteName = it.AwardTypeVar;
                        obj.transform.Find("Spr_zengsong").GetComponent<UISprite>().MakePixelPerfect();
                        obj.transform.Find("Spr_zengsong").gameObject.SetActive(true);
                    }
                    else
                    {
                        percentDuihuanTransform.gameObject.SetActive(false);
                        obj.transform.Find("Label1").gameObject.SetActive(false);
                        obj.transform.Find("Label2").gameObject.SetActive(false);
                        obj.transform.Find("Spr_zengsong").gameObject.SetActive(false);
                        obj.transform.Find("Label_zengsong").gameObject.SetActive(false);
                    }
                    if (it.NetczRecommend_indexVar != -1)
                    {
                        zengsongLable.text = GATextManager.Instance.GetByID("110005", Func_TarnsFormNum(it.NetGiveVar));
                        zengsongLable.transform.Find("Sprite").gameObject.SetActive(it.NetGiveVar != 0);
                        zengsongLable.gameObject.SetActive(it.NetGiveVar != 0);

                        int bbbbb = it.NetCountVar + it.NetGiveVar;
                        int biLi = bbbbb / it.NetPriceVar;
                        biLi = biLi - biLi % 100;
                        percentDuihuan.text = GATextManager.Instance.GetByID("110006", UnitConvert.TransformTextUnit(biLi));
                        obj.transform.Find("fire/fireIcon").gameObject.SetActive(it.NetPreferential_infoVar != null && !it.NetPreferential_infoVar.Equals("0"));
                        obj.transform.Find("fire/lable").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110007", it.NetPreferential_infoVar);
                        obj.transform.Find("fire/fireIcon").GetComponent<UISprite>().MakePixelPerfect();
                        obj.transform.Find("fire/lable").gameObject.SetActive(it.NetPreferential_infoVar != null && !it.NetPreferential_infoVar.Equals("0"));
                    }
                    else
                    {
                        zengsongLable.text = "";
                        zengsongLable.transform.Find("Sprite").gameObject.SetActive(false);

                        int bbbbb = it.NetCountVar;
                        int biLi = bbbbb / it.NetPriceVar;
                        biLi = biLi - biLi % 100;
                        obj.transform.Find("fire/lable").GetComponent<UILabel>().text = "";
                        obj.transform.Find("fire/fireIcon").gameObject.SetActive(false);
                    }
                }
                else if (type == 1)
                {
                    douLable.text = GATextManager.Instance.GetByID("111004", Func_TarnsFormNum(it.NetCountVar));
                    zengsongLable.text = GATextManager.Instance.GetByID("111005", Func_TarnsFormNum(it.NetGiveVar));
                    zengsongLable.transform.Find("Sprite").gameObject.SetActive(it.NetGiveVar != 0);
                    zengsongLable.gameObject.SetActive(false);
                    obj.transform.Find("fire/lable").GetComponent<UILabel>().text = "";
                    obj.transform.Find("fire/fireIcon").gameObject.SetActive(false);
                    int biLi = (it.NetCountVar + it.NetGiveVar) / it.NetPriceVar;
                    percentDuihuan.text = GATextManager.Instance.GetByID("111006", Func_GetDuanhuanBiLi(biLi));
                    percentDuihuan.gameObject.SetActive(false);
                    obj.transform.Find("Spr_zengsong").gameObject.SetActive(false);
                    if (it.NetGiveVar > 0)
                    {
                        percentDuihuanTransform.gameObject.SetActive(true);
                        percentDuihuan.text = GATextManager.Instance.GetByID("111006", UnitConvert.TransformTextUnit(it.NetGiveVar));
                        obj.transform.Find("Label1").gameObject.SetActive(true);
                        obj.transform.Find("Label2").gameObject.SetActive(true);
                        obj.transform.Find("Label_zengsong").gameObject.SetActive(true);
                        obj.transform.Find("Label2").GetComponent<UILabel>().text = it.AwardTypeVar;
                        obj.transform.Find("Spr_zengsong").GetComponent<UISprite>().spriteName = it.AwardTypeVar;
                        obj.transform.Find("Spr_zengsong").GetComponent<UISprite>().MakePixelPerfect();
                        string zengsong_assist_unit = it.AwardTypeVar == "挑战券" ? GATextManager.Instance.GetByID("260024") : string.Empty;
                        obj.transform.Find("Label_zengsong").GetComponent<UILabel>().text = it.send_precentVar.ToString();
                        obj.transform.Find("Spr_zengsong").gameObject.SetActive(true);
                    }
                    else
                    {
                        percentDuihuanTransform.gameObject.SetActive(false);
                        obj.transform.Find("Label1").gameObject.SetActive(false);
                        obj.transform.Find("Label2").gameObject.SetActive(false);
                        obj.transform.Find("Spr_zengsong").gameObject.SetActive(false);
                        obj.transform.Find("Label_zengsong").gameObject.SetActive(false);
                    }
                }
                Func_UpdateDuihuanPercentLablePos(zengsongLable, percentDuihuan);
                string strSP = "";
                if (type == 0)
                {
                    strSP = "快乐豆-" + (Convert.ToInt32(obj.name) + 1);
                }
                else
                {
                    strSP = "钻石-" + (Convert.ToInt32(obj.name) + 1);
                }
                obj.transform.Find("icon/Sprite").GetComponent<UISprite>().spriteName = strSP;
                obj.transform.Find("icon/Sprite").GetComponent<UISprite>().MakePixelPerfect();

                indexV++;
            }
        }

        string Func_GetDuanhuanBiLi(int tarInt)
        {
            string _tarStr = "";
            Regex _regex = new Regex(@"(\d+?)(\d{3})*(\.\d+|$)");
            Match _matchs = _regex.Match(tarInt.ToString());
            _tarStr += _matchs.Groups[1].Value;
            for (int i = 0; i < _matchs.Groups[2].Captures.Count; i++)
            {
                _tarStr = _tarStr + "," + _matchs.Groups[2].Captures[i].Value;
            }
            _tarStr += _matchs.Groups[3].Value;
            if (_tarStr == "0")
            {
                _tarStr = "";
            }
            return _tarStr;
        }

        /// <summary>
        /// 更新钻石换算比例的显示位置 中心或者偏下
        /// </summary>
        /// <param name="zsStr"></param>
        void Func_UpdateDuihuanPercentLablePos(UILabel zsStr, UILabel duihuanbili)
        {
            if (zsStr.text == string.Empty || !zsStr.gameObject.activeSelf)
            {
                duihuanbili.transform.localPosition = new Vector3(duihuanbili.transform.localPosition.x, -1f, 0);
                return;
            }
            duihuanbili.transform.localPosition = new Vector3(duihuanbili.transform.localPosition.x, -21.87f, 0);
        }

        void Func_createItemList(Dictionary<int, GAItem>.ValueCollection value, Transform pageGird, GAStoreProxy poxy, int type)
        {
            foreach (GAItem it in value)
            {
                GameObject obj = GameObject.Instantiate(ItemNetVar.gameObject) as GameObject;


                obj.SetActive(false);
                obj.SetActive(true);
                obj.transform.parent = pageGird.transform;
                obj.transform.localPosition = UnityEngine.Vector3.zero;
                obj.transform.localScale = UnityEngine.Vector3.one;
                UISprite ispText = obj.GetComponent<UISprite>();
                ispText.spriteName = "store_32";
                UILabel douLable = obj.transform.Find("doubox/doulable").GetComponent<UILabel>();
                UILabel zengsongLable = obj.transform.Find("zengsongLable").GetComponent<UILabel>();
                UILabel pricelable = obj.transform.Find("btn_cz/pricelable").GetComponent<UILabel>();
                pricelable.text = it.NetPriceVar.ToString("￥0");
                UIEventListener.Get(obj.transform.Find("btn_cz").gameObject).onClick -= Func_OnBuyClick;
                UIEventListener.Get(obj.transform.Find("btn_cz").gameObject).onClick += Func_OnBuyClick;
                Transform percentDuihuanTransform = obj.transform.Find("percent_duihuan");
                UILabel percentDuihuan = percentDuihuanTransform.GetComponent<UILabel>();
                percentDuihuanTransform.gameObject.SetActive(false);
                if (type == 0)
                {
                    if (it.NetGiveVar > 0)
                    {
                        percentDuihuanTransform.gameObject.SetActive(true);
                        percentDuihuan.text = GATextManager.Instance.GetByID("110006", UnitConvert.TransformTextUnit(it.NetGiveVar));
                        obj.transform.Find("Label1").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110124"); ;
                        obj.transform.Find("Label2").gameObject.SetActive(true);
                        obj.transform.Find("Label2").GetComponent<UILabel>().text = it.AwardTypeVar;
                        string zengsong_assist_unit = it.AwardTypeVar == "挑战券" ? GATextManager.Instance.GetByID("260024") : string.Empty;
                        obj.transform.Find("Label_zengsong").GetComponent<UILabel>().text = it.send_precentVar.ToString();
                        obj.transform.Find("Label_zengsong").gameObject.SetActive(true);
                        obj.transform.Find("Spr_zengsong").GetComponent<UISprite>().spriteName = it.AwardTypeVar;
                        obj.transform.Find("Spr_zengsong").GetComponent<UISprite>().MakePixelPerfect();
                        obj.transform.Find("Spr_zengsong").gameObject.SetActive(true);
                    }
                    else
                    {
                        percentDuihuanTransform.gameObject.SetActive(false);
                        obj.transform.Find("Label1").gameObject.SetActive(false);
                        obj.transform.Find("Label2").gameObject.SetActive(false);
                        obj.transform.Find("Label_zengsong").gameObject.SetActive(false);
                        obj.transform.Find("Spr_zengsong").gameObject.SetActive(false);
                    }

                    douLable.text = GATextManager.Instance.GetByID("110004", Func_TarnsFormNum(it.NetCountVar));
                    if (it.NetczRecommend_indexVar != -1)
                    {
                        zengsongLable.text = GATextManager.Instance.GetByID("110005", Func_TarnsFormNum(it.NetGiveVar));
                        zengsongLable.transform.Find("Sprite").gameObject.SetActive(it.NetGiveVar != 0);
                        zengsongLable.gameObject.SetActive(it.NetGiveVar != 0);

                        //用赠送的快乐豆计算兑换比例
                        int bbbbb = it.NetCountVar + it.NetGiveVar;
                        int biLi = bbbbb / it.NetPriceVar;
                        biLi = biLi - biLi % 100;
                        percentDuihuan.text = GATextManager.Instance.GetByID("110006", UnitConvert.TransformTextUnit(biLi));
                        obj.transform.Find("fire/fireIcon").gameObject.SetActive(!it.NetPreferential_infoVar.Equals("0"));
                        obj.transform.Find("fire/lable").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110007", it.NetPreferential_infoVar);
                        obj.transform.Find("fire/fireIcon").GetComponent<UISprite>().MakePixelPerfect();
                        obj.transform.Find("fire/lable").gameObject.SetActive(!it.NetPreferential_infoVar.Equals("0"));
                    }
                    else
                    {
                        zengsongLable.text = "";
                        zengsongLable.transform.Find("Sprite").gameObject.SetActive(false);

                        int bbbbb = it.NetCountVar;
                        int biLi = bbbbb / it.NetPriceVar;
                        biLi = biLi - biLi % 100;
                        percentDuihuan.text = GATextManager.Instance.GetByID("110006", UnitConvert.TransformTextUnit(biLi));
                        obj.transform.Find("fire/lable").GetComponent<UILabel>().text = "";
                        obj.transform.Find("fire/fireIcon").gameObject.SetActive(false);
                    }
                }
                else if (type == 1)
                {
                    douLable.text = GATextManager.Instance.GetByID("111004", Func_TarnsFormNum(it.NetCountVar));
                    zengsongLable.text = GATextManager.Instance.GetByID("111005", Func_TarnsFormNum(it.NetGiveVar));
                    zengsongLable.transform.Find("Sprite").gameObject.SetActive(it.NetGiveVar != 0);
                    zengsongLable.gameObject.SetActive(false);
                    obj.transform.Find("fire/lable").GetComponent<UILabel>().text = "";
                    obj.transform.Find("fire/fireIcon").gameObject.SetActive(false);
                    int biLi = (it.NetCountVar + it.NetGiveVar) / it.NetPriceVar;
                    percentDuihuan.text = GATextManager.Instance.GetByID("111006", UnitConvert.TransformTextUnit(biLi));
                    percentDuihuan.gameObject.SetActive(false);
                    obj.transform.Find("Spr_zengsong").gameObject.SetActive(false);
                    if (it.NetGiveVar > 0)
                    {
                        percentDuihuanTransform.gameObject.SetActive(true);
                        percentDuihuan.text = GATextManager.Instance.GetByID("110006", UnitConvert.TransformTextUnit(it.NetGiveVar));
                        obj.transform.Find("Label1").gameObject.SetActive(true);
                        obj.transform.Find("Label2").gameObject.SetActive(true);
                        obj.transform.Find("Label_zengsong").gameObject.SetActive(true);
                        obj.transform.Find("Label2").GetComponent<UILabel>().text = it.AwardTypeVar;
                        obj.transform.Find("Spr_zengsong").GetComponent<UISprite>().spriteName = it.AwardTypeVar;
                        obj.transform.Find("Spr_zengsong").GetComponent<UISprite>().MakePixelPerfect();
                        string zengsong_assist_unit = it.AwardTypeVar == "挑战券" ? GATextManager.Instance.GetByID("260024") : string.Empty;
                        obj.transform.Find("Label_zengsong").GetComponent<UILabel>().text = it.send_precentVar.ToString();
                        obj.transform.Find("Spr_zengsong").gameObject.SetActive(true);
                    }
                    else
                    {
                        percentDuihuanTransform.gameObject.SetActive(false);
                        obj.transform.Find("Label1").gameObject.SetActive(false);
                        obj.transform.Find("Label2").gameObject.SetActive(false);
                        obj.transform.Find("Label_zengsong").gameObject.SetActive(false);
                        obj.transform.Find("Spr_zengsong").gameObject.SetActive(false);
                    }
                }
                #region 钻石赠送信息

                Func_UpdateDuihuanPercentLablePos(zengsongLable, percentDuihuan);


                obj.name = it.NetczIdVar.ToString();
                string strSP = "";
                if (type == 0)
                {
                    strSP = "快乐豆-" + (Convert.ToInt32(obj.name) + 1);
                }
                else
                {
                    strSP = "钻石-" + (Convert.ToInt32(obj.name) + 1);
                }
                obj.transform.Find("icon/Sprite").GetComponent<UISprite>().spriteName = strSP;
                obj.transform.Find("icon/Sprite").GetComponent<UISprite>().MakePixelPerfect();
                #endregion

                if (type == 0)
                {
                    strSP = "store_h";
                }
                else
                {
                    strSP = "store_l";
                }
                obj.GetComponent<UISprite>().spriteName = strSP;
                obj.gameObject.SetActive(false);

                litemVar.Add(obj);
            }
        }


        public void Func_OnBuyClick(GameObject go)
        {
            if (go != null)
            {
                GAAudioClipManager.Instance.PlaySoundStart(uint.Parse("049000000"), false);
                //Dou点击优化
                if (GATextManager.Instance.GetByID("260032").Equals("0"))
                {
                    onClickCzCardMoneyVar(go);
                }
                else
                {
                    GAStoreProxy poxy = GameFacade.Instance.RetrieveProxy("StoreProxy") as GAStoreProxy;

                    if (poxy.czTypeVar == 1)
                    {
                        if (FriendYhCode.yh_code == null && FriendYhCode.tg_code == null && !RechargeItemList.Is_IOS_Cz)
                        {
                            Func_PopBindAgentCodeAlert(go);
                        }
                        else
                        {
                            onClickCzCardMoneyVar(go);
                        }
                    }
                    else
                    {
                        onClickCzCardMoneyVar(go);
                    }
                }

            }
        }


        public void Func_PopBindAgentCodeAlert(GameObject go)
        {
            curBuyOnclick = go;
            PlayerProxy poox = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            string intervalMinutes = GATextManager.Instance.GetByID("350080");
            string str = "PopBindAgentCodeAlert" + poox.MyInfo.UserIDVar;
            string content = PlayerPrefs.GetString(str);

            if (content == "")
            {
                PlayerPrefs.SetString(str, DateTime.Now.ToString());
                PlayerPrefs.Save();
            }
            else
            {
                int linetime = DateConvert.DateDiffReturnMinute(Convert.ToDateTime(content), DateTime.Now);
                if (linetime < Convert.ToInt32(intervalMinutes))
                {
                    if (go != null)
                    {
                        onClickCzCardMoneyVar(go);
                    }
                    return;
                }
                PlayerPrefs.SetString(str, DateTime.Now.ToString());
                PlayerPrefs.Save();
            }

            bool req_indentity = true;
            if (PlayerPrefs.HasKey("ren zheng") && PlayerPrefs.GetInt("ren zheng") != 0)
            {
                req_indentity = false;
            }

            string identifySwitch = GATextManager.Instance.GetByID("260048");
            if (RechargeItemList.req_realname_identify)
            {
                if (!identifySwitch.Equals("0") && !req_indentity)
                {
                    GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("350048"), GATextManager.Instance.GetByID("350049"), GATextManager.Instance.GetByID("350050"), GATextManager.Instance.GetByID("350051"), new Action(Func_CancerBind), new Action(Func_ToBind), BtnColor.red, BtnColor.green, false));
                }
            }
            else
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("350048"), GATextManager.Instance.GetByID("350049"), GATextManager.Instance.GetByID("350050"), GATextManager.Instance.GetByID("350051"), new Action(Func_CancerBind), new Action(Func_ToBind), BtnColor.red, BtnColor.green, false));
            }
        }

        void Func_CancerBind()
        {
            if (curBuyOnclick != null)
            {
                onClickCzCardMoneyVar(curBuyOnclick);
            }
        }

        void Func_ToBind()
        {
            GameFacade.Instance.SendNotification("StoreMediatordestroy");
            GameFacade.Instance.SendNotification("AgentCodeMediatorshow code");
        }

        /// <summary>
        /// 点击了价格,打开支付类型界面
        /// </summary>
        /// <param name="go"></param>
        public void Func_PopPayView(GameObject go)
        {
            var poxy = GameFacade.Instance.RetrieveProxy("StoreProxy") as GAStoreProxy;
            string name = go.transform.parent.parent.parent.gameObject.name;


            //根据不同的类型跳转.

            btn_realcardVar.SetActive(false);
            switch (name)
            {
                case "cz_netpage":
                case "cz_diamondspage":
                    int id = int.Parse(go.name);
                    poxy.idsVar = id;
                    Func_openPaytypeNetUI(poxy);
                    break;
                case "cz_card":
                    Func_openPaytypecardUI(poxy, go);
                    break;
            }

        }


        public void Func_openPaytypeNetUI(GAStoreProxy poxy)
        {
            Func_showPayType();
        }

        public void Func_openPaytypecardUI(GAStoreProxy poxy, GameObject go)
        {

            Func_flushInputCom();
            cz_card_activeVar.gameObject.SetActive(true);
            tableBoxVar.gameObject.SetActive(false);
            _titleVar.gameObject.SetActive(false);
            cz_card_activeVar.Find("Inputnum").GetComponent<UIInput>().enabled = true;
            cz_card_activeVar.Find("Inputpwd").GetComponent<UIInput>().enabled = true;

            GameObject backBtn = cz_card_activeVar.transform.Find("btnBack").gameObject;
            EffectButtonEvent.Get(backBtn).SetTarget(backBtn);
            EffectButtonEvent.Get(backBtn).IsPressTruePlaySound = false;
            EffectButtonEvent.Get(backBtn).SetPlayTweenFinishCallBackWithObj(Func_OnBackFromInputNum);

            UIEventListener.Get(cz_card_activeVar.Find("Inputnum").gameObject).onSelect -= Func_SelectAccount;
            UIEventListener.Get(cz_card_activeVar.Find("Inputpwd").gameObject).onSelect -= Func_SelectPwd;

            UIEventListener.Get(cz_card_activeVar.Find("Inputnum").gameObject).onSelect += Func_SelectAccount;
            UIEventListener.Get(cz_card_activeVar.Find("Inputpwd").gameObject).onSelect += Func_SelectPwd;

            InputMng.instance.Add(backBtn, backFromCardInputViewVar);

            go.transform.parent.parent.parent.gameObject.SetActive(false);

            isFromDapibaVar = true;
            GameObject xcz_cardpriceInfo = cz_card_activeVar.Find("cz_cardpriceInfo").gameObject;
            xcz_cardpriceInfo.transform.Find("channeltitle").GetComponent<UILabel>().text = poxy.dCardtypeVar[poxy.idcardVar].ChanelnameVar;
            cz_card_activeVar.transform.Find("cz_icon").GetComponent<UISprite>().spriteName = poxy.dCardtypeVar[poxy.idcardVar].SpNameVar.Trim();
            cz_card_activeVar.transform.Find("cz_icon").GetComponent<UISprite>().MakePixelPerfect();
            EffectButtonEvent.Get(cz_card_activeVar.Find("btnChongzhi").gameObject).SetTarget(cz_card_activeVar.Find("btnChongzhi").gameObject);
            EffectButtonEvent.Get(cz_card_activeVar.Find("btnChongzhi").gameObject).SetPlayTweenFinishCallBackWithObj(Func_onclickChongzhi);
        }

        void Func_OnBackFromInputNum(GameObject go)
        {
            if (go != null)
                backFromCardInputViewVar(go);
        }

        void Func_SelectAccount(GameObject go, bool isSelecte)
        {

            if (!isSelecte)
            {
                cz_card_activeVar.Find("Inputnum").GetComponent<UIInput>().RemoveFocus();
                cz_card_activeVar.Find("Inputnum").GetComponent<UIInput>().isSelected = false;
            }
            else
            {
                cz_card_activeVar.Find("errorInfo").gameObject.SetActive(false);
            }

        }

        void Func_SelectPwd(GameObject go, bool isSelecte)
        {
            Debug.Log(go.name + "," + isSelecte);
            if (!isSelecte)
            {
                cz_card_activeVar.Find("Inputpwd").GetComponent<UIInput>().RemoveFocus();
                cz_card_activeVar.Find("Inputpwd").GetComponent<UIInput>().isSelected = false;
            }
            else
            {
                cz_card_activeVar.Find("errorInfo").gameObject.SetActive(false);
            }
        }

        void Func_HideDapi8CzInoItem()
        {
            for (int indexV = 0; indexV < litemDapai8Var.Count; indexV++)
            {
                litemDapai8Var[indexV].SetActive(false);
            }
        }


        public void Func_onclickChongzhi(GameObject go)
        {

            if (GAStoreProxy.CanSumitForm())
            {
                //发送指令
                GAStoreProxy poxy = GameFacade.Instance.RetrieveProxy("StoreProxy") as GAStoreProxy;
                var cz_type_id = poxy.dCardtypeVar[poxy.idcardVar].Cz_type_idVar;
                string cardnum = cz_card_activeVar.Find("Inputnum").GetComponent<UIInput>().value;
                string cardpwd = cz_card_activeVar.Find("Inputpwd").GetComponent<UIInput>().value;
                List<string> _list = new List<string>();
                _list.Add(cz_type_id.ToString());
                _list.Add(cardnum);
                _list.Add(cardpwd);
                GameFacade.Instance.SendNotification("StoreMediatorcz_card", _list);
            }
        }

        public void Func_undateCz_cardrenturnerror(string error)
        {
            cz_card_activeVar.Find("errorInfo").gameObject.SetActive(true);
            cz_card_activeVar.Find("errorInfo/info").GetComponent<UILabel>().text = error;
            Func_ReSetInput();
        }

        #region 消费界面
        public void Func_OnClickClosePaytype(GameObject go)
        {
            if (closePayActiveBoxVar != null)
                closePayActiveBoxVar();
        }

        public void Func_showPayType()
        {

            btn_realcardVar.SetActive(false);

            var xcznetPanel = _view.transform.Find("cznetPanel");
            xcznetPanel.gameObject.SetActive(true);
            tableBoxVar.gameObject.SetActive(false);
            _titleVar.gameObject.SetActive(false);
            cz_netpageVar.gameObject.SetActive(false);
            cz_diamondspageVar.gameObject.SetActive(false);
            GameObject back = _view.transform.Find("cznetPanel/btnBack").gameObject;
            EffectButtonEvent.Get(back).SetTarget(back);
            EffectButtonEvent.Get(back).IsPressTruePlaySound = false;
            EffectButtonEvent.Get(back).SetPlayTweenFinishCallBackWithObj(Func_OnBackToCzNet);

            InputMng.instance.Add(back, Func_OnBackToCzNet);
            GAStoreProxy xproxy = GameFacade.Instance.RetrieveProxy("StoreProxy") as GAStoreProxy;



            var buyInfo = xcznetPanel.Find("tips/buyinfo/buy").GetComponent<UILabel>();
            var buyPrice = xcznetPanel.Find("tips/buyinfo/price").GetComponent<UILabel>();
            _view.transform.Find("cznetPanel/tips/btnLabel").gameObject.SetActive(false);
            int btnDou = 0;
            if (xproxy.czTypeVar == 0)
            {
                btnDou = xproxy.dItemVar[xproxy.idsVar].NetCountVar + xproxy.dItemVar[xproxy.idsVar].NetGiveVar;
            }
            else
            {
                btnDou = xproxy.diaondmItemVar[xproxy.idsVar].NetCountVar + xproxy.diaondmItemVar[xproxy.idsVar].NetGiveVar;
            }

            string buyDou;
            if (xproxy.czTypeVar == 0)
            {
                buyDou = GATextManager.Instance.GetByID("110012", Func_TarnsFormNum(btnDou));
            }
            else
            {
                buyDou = GATextManager.Instance.GetByID("111012", Func_TarnsFormNum(btnDou));
            }

            // 当前处于购买月卡
            if (xproxy.isBuyVipMonthCardVar)
            {
                _view.transform.Find("cznetPanel/tips/btnLabel").gameObject.SetActive(false);
                back.SetActive(false);
                buyDou = GATextManager.Instance.GetByID("110083");
            }
            if (xproxy.isRechargeFavourableVar)
            {
                _view.transform.Find("cznetPanel/tips/btnLabel").gameObject.SetActive(false);
                back.SetActive(false);
                buyDou = buyDou = GATextManager.Instance.GetByID("110116", RechargeItem_Yh.cz_title);
            }
            buyInfo.text = buyDou;
            if (xproxy.czTypeVar == 0)
            {
                buyPrice.text = GATextManager.Instance.GetByID("110013", Func_TarnsFormNum(xproxy.dItemVar[xproxy.idsVar].NetPriceVar));
            }
            else
            {
                buyPrice.text = GATextManager.Instance.GetByID("110013", Func_TarnsFormNum(xproxy.diaondmItemVar[xproxy.idsVar].NetPriceVar));
            }

            var exitGo = xcznetPanel.Find("tips/btnLabel").gameObject;
            UIEventListener.Get(exitGo).onPress = null;
            UIEventListener.Get(exitGo).onPress += Func_Onpress;
            if (litemPaytypeNetVar.Count == xproxy.dItemTypeVar.Count)
            {
                Func_updatePaytypeNetItem(xproxy);
            }
            else if (litemPaytypeNetVar.Count >= xproxy.dItemTypeVar.Count)
            {
                for (int _i = 0; _i < litemPaytypeNetVar.Count; _i++)
                {
                    litemPaytypeNetVar[_i].SetActive(false);
                }
                Func_updatePaytypeNetItem(xproxy);
            }
            else if (litemPaytypeNetVar.Count == 0)
            {
                Func_createPayTypenetItem(xproxy);
            }
            else
            {
                int indexV = 0;

                foreach (GAItemPayType it in xproxy.dItemTypeVar.Values)
                {
                    if (indexV < litemPaytypeNetVar.Count)
                    {
                        Func_updatePaytypeNetItem(xproxy);
                    }
                    else
                    {
                        Func_createPayTypenetItem(xproxy);
                    }
                    indexV++;
                }

            }
            if (xproxy.czTypeVar == 1)
            {
#if UNITY_IOS
#else
                if (FriendYhCode.yh_code == null && FriendYhCode.tg_code == null && !RechargeItemList.Is_IOS_Cz)
                {
                    curBuyOnclick = null;
                    if (!GATextManager.Instance.GetByID("260032").Equals("0"))
                    {
                        Func_PopBindAgentCodeAlert(null);
                    }
                }
#endif
            }
            Func_updateStoreView();
        }


        public void Func_UpdateCzTipSPrice()
        {

            var xcznetPanel = _view.transform.Find("cznetPanel");

            GAStoreProxy xproxy = GameFacade.Instance.RetrieveProxy("StoreProxy") as GAStoreProxy;



            var buyInfo = xcznetPanel.Find("tips/buyinfo/buy").GetComponent<UILabel>();
            var buyPrice = xcznetPanel.Find("tips/buyinfo/price").GetComponent<UILabel>();
            int btnDou = 0;
            if (xproxy.czTypeVar == 0)
            {
                if (xproxy.dItemVar.ContainsKey(xproxy.idsVar) && xproxy.dItemVar[xproxy.idsVar].NetczRecommend_indexVar != -1)
                {
                    btnDou = xproxy.dItemVar[xproxy.idsVar].NetCountVar + xproxy.dItemVar[xproxy.idsVar].NetGiveVar;
                }
                else
                {
                    btnDou = xproxy.dItemVar[xproxy.idsVar].NetCountVar;
                }

            }
            else
            {
                if (xproxy.diaondmItemVar.ContainsKey(xproxy.idsVar) && xproxy.diaondmItemVar[xproxy.idsVar].NetczRecommend_indexVar != -1)
                {
                    btnDou = xproxy.diaondmItemVar[xproxy.idsVar].NetCountVar + xproxy.diaondmItemVar[xproxy.idsVar].NetGiveVar;
                }
                else
                {
                    btnDou = xproxy.diaondmItemVar[xproxy.idsVar].NetCountVar;
                }

            }
            if (xproxy.czTypeVar == 0)
            {
                buyInfo.text = GATextManager.Instance.GetByID("110012", Func_TarnsFormNum(btnDou));
                buyPrice.text = GATextManager.Instance.GetByID("110013", Func_TarnsFormNum(xproxy.dItemVar[xproxy.idsVar].NetPriceVar));
            }
            else
            {
                buyInfo.text = GATextManager.Instance.GetByID("111012", Func_TarnsFormNum(btnDou));
                buyPrice.text = GATextManager.Instance.GetByID("110013", Func_TarnsFormNum(xproxy.diaondmItemVar[xproxy.idsVar].NetPriceVar));
            }

        }

        void Func_createPayTypenetItem(GAStoreProxy poxy)
        {
            foreach (GAItemPayType it in poxy.dItemTypeVar.Values)
            {
                GameObject obj = GameObject.Instantiate(Item_payBtnVar.gameObject) as GameObject;
                obj.SetActive(true);
                obj.name = it.IdVar.ToString();
                obj.transform.parent = _view.transform.Find("cznetPanel/PayTypeview/table");
                obj.transform.localPosition = UnityEngine.Vector3.zero;
                obj.transform.localScale = UnityEngine.Vector3.one;

                GameObject able = obj.transform.Find("ableicon").gameObject;
                GameObject enable = obj.transform.Find("enableicon").gameObject;
                able.SetActive(false);
                enable.SetActive(false);
                if (it.OpenVar == 0)
                {
                    able.SetActive(false);
                    enable.SetActive(true);
                    obj.transform.Find("icon").GetComponent<UISprite>().spriteName = it.DisAblenameVar.Trim();
                    obj.GetComponent<Collider>().enabled = false;
                }
                else
                {
                    able.SetActive(true);
                    enable.SetActive(false);
                    obj.transform.Find("icon").GetComponent<UISprite>().spriteName = it.SpNameVar.Trim();
                    obj.GetComponent<Collider>().enabled = true;

                    //微信支付
                    Func_UpdateWxPatBtn(obj, it);
                }


                obj.transform.Find("title").GetComponent<UILabel>().text = it.Type_lablenameVar;
                obj.transform.Find("icon").GetComponent<UISprite>().MakePixelPerfect();

                UIEventListener.Get(obj).onPress = null;
                UIEventListener.Get(obj).onPress += Func_OnSuOpenSDk;

                litemPaytypeNetVar.Add(obj);
            }
        }

        void Func_updatePaytypeNetItem(GAStoreProxy poxy)
        {
            int indexV = 0;
            foreach (GAItemPayType it in poxy.dItemTypeVar.Values)
            {
                GameObject obj = litemPaytypeNetVar[indexV];
                obj.SetActive(true);
                obj.name = it.IdVar.ToString();
                GameObject able = obj.transform.Find("ableicon").gameObject;
                GameObject enable = obj.transform.Find("enableicon").gameObject;
                able.SetActive(false);
                enable.SetActive(false);
                if (it.OpenVar == 0)
                {
                    able.SetActive(false);
                    enable.SetActive(true);
                    obj.transform.Find("icon").GetComponent<UISprite>().spriteName = it.DisAblenameVar.Trim();
                    obj.GetComponent<Collider>().enabled = false;
                }
                else
                {
                    able.SetActive(true);
                    enable.SetActive(false);
                    obj.transform.Find("icon").GetComponent<UISprite>().spriteName = it.SpNameVar.Trim();
                    obj.GetComponent<Collider>().enabled = true;

                    //微信支付
                    Func_UpdateWxPatBtn(obj, it);
                }
                obj.transform.Find("title").GetComponent<UILabel>().text = it.Type_lablenameVar;
                obj.transform.Find("icon").GetComponent<UISprite>().MakePixelPerfect();
                UIEventListener.Get(obj).onPress = null;
                UIEventListener.Get(obj).onPress += Func_OnSuOpenSDk;
                indexV++;
            }
        }
        public void Func_UpdateWxPatBtn(GameObject obj, GAItemPayType it)
        {
            GAStoreProxy poxy = GameFacade.Instance.RetrieveProxy("StoreProxy") as GAStoreProxy;
            if (it.IdVar == 0)
            {
                GameObject able = obj.transform.Find("ableicon").gameObject;
                GameObject enable = obj.transform.Find("enableicon").gameObject;
                able.SetActive(false);
                enable.SetActive(false);

                if (Main.instance.IsSuportWxPay())
                {
                    able.SetActive(true);
                    enable.SetActive(false);
                    obj.transform.Find("icon").GetComponent<UISprite>().spriteName = it.SpNameVar.Trim();
                    obj.GetComponent<Collider>().enabled = true;
                }
                else
                {
                    able.SetActive(false);
                    enable.SetActive(true);
                    obj.transform.Find("icon").GetComponent<UISprite>().spriteName = it.DisAblenameVar.Trim();
                    obj.GetComponent<Collider>().enabled = false;
                }
                able.SetActive(true);
                enable.SetActive(false);
                obj.transform.Find("icon").GetComponent<UISprite>().spriteName = it.SpNameVar.Trim();
                obj.GetComponent<Collider>().enabled = true;
            }
        }
        public void Func_BackFromInputViewByIsFromElteNo()
        {
            Func_flushInputCom();
            if (isFromDapibaVar)
            {
                Func_showcz_cardList();
            }
            else
            {
                Func_showCzpanel(3);
            }
        }


        //退回.
        private void Func_OnBackToCzNet(GameObject go)
        {
            if (go != null)
                backToCzNetPanelVar(go);
        }

        public void Func_BackToNetPage()
        {
            GAStoreProxy xproxy = GameFacade.Instance.RetrieveProxy("StoreProxy") as GAStoreProxy;
            Func_showCz_netList(xproxy.czTypeVar);
            _view.transform.Find("cznetPanel").gameObject.SetActive(false);
            Func_UpdateCzMainTitle();
        }
        private void Func_OnSuOpenSDk(GameObject go, bool ispress)
        {
            int id = int.Parse(go.name);
            GAStoreProxy poxy = GameFacade.Instance.RetrieveProxy("StoreProxy") as GAStoreProxy;
            poxy.idTypeVar = id;
            //卡类不开启
            if (poxy.dItemTypeVar[poxy.idTypeVar].OpenVar == 0)
            {
                return;
            }
            if (go != null && ispress && GAStoreProxy.CanSumitForm())
            {
                onsubmitsdkVar(go);
            }

        }
        #endregion 消费界面

        #region 银行充值卡界面

        public void Func_showcz_cardList()
        {

            Func_closeCardInputActive();
            //判断有没有存，存了更新，没存创建.
            GAStoreProxy xproxy = GameFacade.Instance.RetrieveProxy("StoreProxy") as GAStoreProxy;
            if (litemCzCardTypeVar.Count == xproxy.dCardtypeVar.Count)
            {
                Func_UpdateCzCardlist(xproxy);
            }
            else
            {
                Func_CreateCzCardlist(xproxy);
            }

            cz_netpageVar.gameObject.SetActive(false);
            inviteCodeVar.gameObject.SetActive(false);
            cz_diamondspageVar.gameObject.SetActive(false);

            btn_realcardVar.SetActive(false);
            tableBoxVar.gameObject.SetActive(false);
            cz_cardVar.gameObject.SetActive(true);
            _titleVar.gameObject.SetActive(false);
        }


        void Func_UpdateCzCardlist(GAStoreProxy poxy)
        {
            int indexV = 0;
            foreach (GACzCardType it in poxy.dCardtypeVar.Values)
            {
                GameObject obj = litemCzCardTypeVar[indexV];
                obj.SetActive(true);
                obj.name = it.IdVar.ToString();
                obj.transform.parent = cz_cardVar.transform.Find("panel/gird").transform;
                GameObject able = obj.transform.Find("ableicon").gameObject;
                GameObject enable = obj.transform.Find("enableicon").gameObject;
                able.SetActive(false);
                enable.SetActive(false);
                if (it.IopenVar == 1)
                {
                    able.SetActive(true);
                    enable.SetActive(false);
                    obj.transform.Find("icon").GetComponent<UISprite>().spriteName = it.SpNameVar.Trim();
                    obj.GetComponent<Collider>().enabled = true;
                }
                else
                {
                    able.SetActive(false);
                    enable.SetActive(true);
                    obj.transform.Find("icon").GetComponent<UISprite>().spriteName = it.DisnameVar.Trim();
                    obj.GetComponent<Collider>().enabled = false;
                }
                obj.transform.Find("cz_title").GetComponent<UILabel>().text = it.ChanelnameVar.Trim();
                obj.transform.Find("icon").GetComponent<UISprite>().MakePixelPerfect();
                obj.SetActive(true);
                _titleVar.gameObject.SetActive(true);

                UIEventListener.Get(obj).onPress = null;
                UIEventListener.Get(obj).onPress += Func_OPenCardPay;
                indexV++;
            }
        }

        void Func_CreateCzCardlist(GAStoreProxy poxy)
        {
            foreach (GACzCardType it in poxy.dCardtypeVar.Values)
            {
                GameObject obj = GameObject.Instantiate(ItemcardVar.gameObject) as GameObject;
                obj.SetActive(true);
                obj.name = it.IdVar.ToString();
                obj.transform.parent = cz_cardVar.transform.Find("panel/gird").transform;
                obj.transform.localPosition = UnityEngine.Vector3.zero;
                obj.transform.localScale = UnityEngine.Vector3.one;
                GameObject able = obj.transform.Find("ableicon").gameObject;
                GameObject enable = obj.transform.Find("enableicon").gameObject;
                able.SetActive(false);
                enable.SetActive(false);
                if (it.IopenVar == 1)
                {
                    able.SetActive(true);
                    enable.SetActive(false);
                    obj.transform.Find("icon").GetComponent<UISprite>().spriteName = it.SpNameVar.Trim();
                    obj.GetComponent<Collider>().enabled = true;
                }
                else
                {
                    able.SetActive(false);
                    enable.SetActive(true);
                    obj.transform.Find("icon").GetComponent<UISprite>().spriteName = it.DisnameVar.Trim();
                    obj.GetComponent<Collider>().enabled = false;
                }
                obj.transform.Find("cz_title").GetComponent<UILabel>().text = it.ChanelnameVar.Trim();
                obj.transform.Find("icon").GetComponent<UISprite>().MakePixelPerfect();
                obj.SetActive(true);
                _titleVar.gameObject.SetActive(true);

                UIEventListener.Get(obj).onPress = null;
                UIEventListener.Get(obj).onPress += Func_OPenCardPay;
                litemCzCardTypeVar.Add(obj);

            }
        }

        public void Func_OPenCardPay(GameObject go, bool ispress)
        {
            if (go != null && ispress)
            {
                onClickCzCardBtnVar(go);
            }
        }


        public void Func_showCzpanel(int type)
        {
            Func_moveTab(type);
            _view.transform.Find("cznetPanel").gameObject.SetActive(false);
            Func_UpdateCzMainTitle();
            switch (type)
            {
                case 0:
                    cz_netpageVar.gameObject.SetActive(false);
                    cz_cardVar.gameObject.SetActive(true);
                    cz_cardVar.gameObject.SetActive(false);
                    Func_showCz_netList(type);
                    break;
                case 1:
                    cz_netpageVar.gameObject.SetActive(true);
                    cz_cardVar.gameObject.SetActive(false);
                    Func_showCz_netList(type);
                    break;

            }
        }
        #endregion

        #region 关闭，打开，刷新，处理输入框界面

        public void Func_closeCardInputActive()
        {

            cz_card_activeVar.gameObject.SetActive(false);
            cz_card_activeVar.Find("errorInfo").gameObject.SetActive(false);


        }

        public void Func_updateDouInstore(int iDou)
        {
            if (_view != null)
            {
                curDouVar.text = iDou.ToString();
            }
        }

        public void Func_updateStoreView()
        {
            PlayerProxy xproxyX = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            GAStoreProxy xproxy = GameFacade.Instance.RetrieveProxy("StoreProxy") as GAStoreProxy;
            if (xproxy.czTypeVar == 0)
            {
                Func_updateDouInstore(xproxyX.MyInfo.MyBeanVar);
            }

            if (xproxy.czTypeVar == 1)
            {
                Func_updateDouInstore(xproxyX.MyInfo.DiamonVar);
                BottomVar.Find("info/TitleDou").GetComponent<UISprite>().spriteName = "选项卡-钻石";

                BottomVar.Find("info/TitleDou").GetComponent<UISprite>().MakePixelPerfect();
            }
            if (vipInfoObjVar.activeSelf)
            {
                Func_ShowVip();
            }
        }


        public void Func_ShowVip()
        {
        }

        #endregion

        public void Func_flushInputCom()
        {

            cz_card_activeVar.Find("Inputnum").GetComponent<UIInput>().value = "";
            cz_card_activeVar.Find("Inputpwd").GetComponent<UIInput>().value = "";
            Func_ReSetInput();
            cz_card_activeVar.transform.Find("errorInfo").gameObject.SetActive(false);
        }
        void Func_ReSetInput()
        {
            cz_card_activeVar.Find("Inputnum").GetComponent<UIInput>().RemoveFocus();
            cz_card_activeVar.Find("Inputpwd").GetComponent<UIInput>().RemoveFocus();
            cz_card_activeVar.Find("Inputpwd").GetComponent<UIInput>().isSelected = false;
            cz_card_activeVar.Find("Inputnum").GetComponent<UIInput>().isSelected = false;
            UIInput.selection = null;
            cz_card_activeVar.Find("Inputnum").GetComponent<UIInput>().UpdateLabel();
            cz_card_activeVar.Find("Inputpwd").GetComponent<UIInput>().UpdateLabel();

        }
        string Func_TarnsFormNum(double var)
        {
            int length = var.ToString().Length;

            if (length < 5)
            {
                return var.ToString();
            }
            else if (length >= 5 && length < 9)
            {
                double num = var / 10000;
                return num.ToString() + GATextManager.Instance.GetByID("260003");
            }
            else
            {
                double num = var / 100000000;
                return num.ToString() + GATextManager.Instance.GetByID("260004");
            }
        }

        #region QR_CODE二维码生成处理
        //微信
        public void Func_ShowWeChatPayQrCode(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return;
            }
            GAStoreProxy poxy = GameFacade.Instance.RetrieveProxy("StoreProxy") as GAStoreProxy;
            _qrCodePayVar.SetActive(true);
            _wechatPayVar.SetActive(true);
            _alipayVar.SetActive(false);

            UILabel title = _qrCodePayVar.transform.Find("title").GetComponent<UILabel>();
            title.text = GATextManager.Instance.GetByID("110052");
            _wechatPayVar.transform.Find("tips").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110053");
            _wechatPayVar.transform.Find("operinfo/info1/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110054");
            _wechatPayVar.transform.Find("operinfo/info2/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110055");
            _wechatPayVar.transform.Find("operinfo/info3/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110056");
            int btnDou = 0;
            string szCz_lable = string.Empty;
            if (poxy.czTypeVar == 0)
            {
                btnDou = poxy.dItemVar[poxy.idsVar].NetCountVar + poxy.dItemVar[poxy.idsVar].NetGiveVar;
                GAStoreProxy _xproxy = GameFacade.Instance.RetrieveProxy("StoreProxy") as GAStoreProxy;
                if (_xproxy.isBuyVipMonthCardVar)
                {
                    szCz_lable = GATextManager.Instance.GetByID("110066", Func_TarnsFormNum(poxy.dItemVar[poxy.idsVar].NetPriceVar)) + GATextManager.Instance.GetByID("110084");
                }
                else if (_xproxy.isRechargeFavourableVar)
                {
                    szCz_lable = GATextManager.Instance.GetByID("110066", Func_TarnsFormNum(RechargeItem_Yh.cz_price)) + "  " + GATextManager.Instance.GetByID("110118", RechargeItem_Yh.cz_title);
                }
                else
                {
                    szCz_lable = GATextManager.Instance.GetByID("110066", Func_TarnsFormNum(poxy.dItemVar[poxy.idsVar].NetPriceVar)) + "  " + GATextManager.Instance.GetByID("110067", Func_TarnsFormNum(btnDou));
                }
            }
            else
            {
                btnDou = poxy.diaondmItemVar[poxy.idsVar].NetCountVar + poxy.diaondmItemVar[poxy.idsVar].NetGiveVar;
                GAStoreProxy _xproxy = GameFacade.Instance.RetrieveProxy("StoreProxy") as GAStoreProxy;
                if (_xproxy.isBuyVipMonthCardVar)
                {
                    szCz_lable = GATextManager.Instance.GetByID("110066", Func_TarnsFormNum(poxy.diaondmItemVar[poxy.idsVar].NetPriceVar)) + GATextManager.Instance.GetByID("110084");
                }
                else if (_xproxy.isRechargeFavourableVar)
                {
                    szCz_lable = GATextManager.Instance.GetByID("110066", Func_TarnsFormNum(RechargeItem_Yh.cz_price)) + "  " + GATextManager.Instance.GetByID("110118", RechargeItem_Yh.cz_title);
                }
                else
                {
                    szCz_lable = GATextManager.Instance.GetByID("110066", Func_TarnsFormNum(poxy.diaondmItemVar[poxy.idsVar].NetPriceVar)) + "  " + GATextManager.Instance.GetByID("110117", Func_TarnsFormNum(btnDou));
                }
            }
            _wechatPayVar.transform.Find("payinfo").GetComponent<UILabel>().text = szCz_lable;
            GAUIMask.InstanceVar.Func_Lock("StoreMediatorqrCodePay", 14);
            Texture2D tex2d = Main.instance.Texture2dQrCode(data);
            UITexture tex = _wechatPayVar.transform.Find("qrcode").GetComponent<UITexture>();
            tex.mainTexture = tex2d;
            InputMng.instance.Add(_btnExitQrcodePayVar, function);



            GameObject btnok = _wechatPayVar.transform.Find("btnok").gameObject;
            GameObject btncontinue = _wechatPayVar.transform.Find("btncontinue").gameObject;


            EffectButtonEvent.Get(btnok).SetTarget(btnok, btnok);
            EffectButtonEvent.Get(btnok).SetPlayTweenFinishCallBackWithObj(Func_OnclikBtnOk);

            EffectButtonEvent.Get(btncontinue).SetTarget(btncontinue, btncontinue);
            EffectButtonEvent.Get(btncontinue).SetPlayTweenFinishCallBackWithObj(Func_OnClickContinue);

        }

        void Func_OnclikBtnOk(GameObject go)
        {
            if (go != null)
            {
                function(go);
            }
        }

        void Func_OnClickContinue(GameObject go)
        {
            if (go != null)
            {
                function(go);
            }
        }

        //支付宝
        public void Func_ShowAliPayQrCode(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return;
            }
            _qrCodePayVar.SetActive(true);
            _wechatPayVar.SetActive(false);
            _alipayVar.SetActive(true);


            UILabel title = _qrCodePayVar.transform.Find("title").GetComponent<UILabel>();
            title.text = GATextManager.Instance.GetByID("110057");
            //左边
            _alipayVar.transform.Find("icon_l/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110058");
            _alipayVar.transform.Find("operinfo_l/info1/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110061");
            _alipayVar.transform.Find("operinfo_l/info2/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110062");
            _alipayVar.transform.Find("operinfo_l/info3/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110063");
            //右边
            _alipayVar.transform.Find("icon_r/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110059");
            _alipayVar.transform.Find("pcpayicon/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110060");

            GAUIMask.InstanceVar.Func_Lock("StoreMediatorqrCodePay", 14);
            Texture2D tex2d = Main.instance.Texture2dQrCode(data);
            UITexture tex = _alipayVar.transform.Find("qrcode").GetComponent<UITexture>();
            tex.mainTexture = tex2d;

            GameObject logIpAlipayNatvieWeb = _alipayVar.transform.Find("loginAlipay").gameObject;
            EffectButtonEvent.Get(logIpAlipayNatvieWeb).SetTarget(logIpAlipayNatvieWeb);
            EffectButtonEvent.Get(logIpAlipayNatvieWeb).SetPlayTweenFinishCallBackWithObj(Func_OnClick);

            InputMng.instance.Add(_btnExitQrcodePayVar, function);

        }


        //退出
        public void Func_ExitQrCodeUI()
        {
            _qrCodePayVar.SetActive(false);
            _wechatPayVar.SetActive(false);
            _alipayVar.SetActive(false);
            GAUIMask.InstanceVar.Func_UnLock("StoreMediatorqrCodePay");
        }
        #endregion

        public override void Func_Destroy()
        {
            base.Func_Destroy();
            Main.updateEvent -= Func_CheckLabel;
            Main.updateEvent -= Func_checkAlert;
            Main.updateEvent -= Func_checkError;


        }
        public delegate void Submit(GameObject go);

        public delegate void OnSugmitSDk(GameObject go);

        public delegate void OnClickCzCardBtn(GameObject go);

        public delegate void OnClickCzCardMoney(GameObject go);

        public delegate void ClosePayActiveBox();

        public delegate void OPenCardTypePay(GameObject go);

        public static bool isCanClickOpenSDkVar = true;



    }
}
