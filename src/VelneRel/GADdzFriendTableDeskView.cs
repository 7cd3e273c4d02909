/*
 * Builds and updates the three-seat friend-table layout of a Dou Dizhu desk view on top of the
 * shared base desk view. Func_InitUI must run first. It points baseParentVar at the three-seat
 * friend-table root, then fills the shared per-seat arrays in the order seat 0 bottom-left, seat 1
 * top-right, seat 2 top-left, and hides most widgets. The later override methods index those same
 * arrays by seat. They read the scores, game counts, room id, owner seat and base stake from
 * FriendTable, so they only make sense after initialization. Head and avatar presses are forwarded
 * to onPressFTableHeadVar with the seat number, and the GPS proxy is given the two opponents'
 * alert nodes.
 */
namespace VelneRel
{
    using System;
    using UnityEngine;
    using RenvoVio.BaseCom;
    using PelleVex;
    using RentaVelBar;
    using RenvoVio.GameHall;

    /// <summary>
    /// 好友桌
    /// </summary>
    public class GADdzFriendTableDeskview : GADdzDeskView
    {
        
        /// <summary>
        /// Chat-bubble nodes for seats 0, 1 and 2, found in Func_InitUI and mirrored into
        /// chatTipsVar so they can be indexed by seat.
        /// </summary>
        private Transform chatTips0Var;
        
        private Transform chatTips1Var;
        
        private Transform chatTips2Var;

        	///<summary>界面信息显示对象</summary>
	private Transform[] chatTipsVar;
        /// <summary>
        /// Default avatar texture, captured from seat 1's wxImg in Func_InitUI before any avatar is
        /// loaded, and restored in Func_SetUsername when a player has no usable image.
        /// </summary>
        Texture _mWxHeadDeaufltVar;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="asset">UI资源包</param>
        public GADdzFriendTableDeskview(UIAsset asset)
            : base(asset)
			 
        {
            // One slot per seat; filled in Func_InitUI, so calling Func_ShowPlayerChattips before
            // that dereferences null entries.
            chatTipsVar = new Transform[3];

        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        protected override void Func_InitView()
        {
            base.Func_InitView();
        }

        /// <summary>
        /// 初始化UI
        /// </summary>
        public override void Func_InitUI()
        {
            // All later Find calls are relative to this root, so it must be assigned before the
            // anchors are looked up.
            baseParentVar = threePeopleFTableVar;
            _anchorlbVar = baseParentVar.transform.Find("anchorlb");
            _anchorrtVar = baseParentVar.transform.Find("anchorrt");
            _anchorltVar = baseParentVar.transform.Find("anchorlt");
            _anchorrbVar = baseParentVar.transform.Find("anchorrb");
            _anchorcenterVar = baseParentVar.transform.Find("anchorCenter");


            // The plain bottom-left anchor is hidden and the "anchorlbpc" node takes its place as
            // the local player's seat; every seat-0 lookup below goes through
            // _anchorleftbottomVar.
            _anchorlbVar.gameObject.SetActive(false);

            // 左下
            anchorlbPcVar = baseParentVar.transform.Find("anchorlbpc");
            anchorlbPcVar.gameObject.SetActive(false);

            _anchorleftbottomVar = anchorlbPcVar;

            // After the hide on the line above, the node ends up active, so the local seat is
            // shown.
            anchorlbPcVar.gameObject.SetActive(true);

            _anchorleftbottomVar.transform.Find("pangxie/icon").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_01");
            // Seat order fixed here and reused everywhere: index 0 bottom-left (the local player),
            // 1 top-right, 2 top-left.
            _manVar[0] = _anchorleftbottomVar.Find("chair/man").gameObject;
            _manVar[1] = _anchorrtVar.Find("chair/man").gameObject;
            _manVar[2] = _anchorltVar.Find("chair/man").gameObject;

            // 将三个头像的位置列表
            _chairVar[0] = _anchorleftbottomVar.Find("chair");
            _chairVar[1] = _anchorrtVar.Find("chair");
            _chairVar[2] = _anchorltVar.Find("chair");

            _headVar[0] = _anchorleftbottomVar.Find("chair/man/headobj/head").gameObject;
            _headVar[1] = _anchorrtVar.Find("chair/man/headobj/head").gameObject;
            _headVar[2] = _anchorltVar.Find("chair/man/headobj/head").gameObject;

            _headAnimitationVar[0] = _anchorleftbottomVar.Find("chair/man/headobj").gameObject;
            _headAnimitationVar[1] = _anchorrtVar.Find("chair/man/headobj").gameObject;
            _headAnimitationVar[2] = _anchorltVar.Find("chair/man/headobj").gameObject;
            // Head Animators start disabled; the HeadAnimation component added below receives each
            // head object.
            foreach (var head in _headVar)
            {
                head.GetComponent<Animator>().enabled = false;
            }


            float[] posi2 = { 0, 0, 30 };
            float[] posi1 = { 0, -30, 0 };
            float[] posi0 = { 0, -30, 30 };
            // The arrays are listed in reverse, so seat 0 gets posi2 {0,0,30}, seat 1 gets posi1
            // {0,-30,0} and seat 2 gets posi0 {0,-30,30}.
            object[] jy =  { posi2, posi1, posi0 };

            for (int index = 0; index < 3; index++)
            {

                HeadAnimation stop = _headVar[index].AddComponent<HeadAnimation>();
                stop.Init(index, _headVar[index], (float[])jy[index]);

            }

            // Only the local player's figure starts visible; the two opponent figures stay hidden
            // here.
            for (int i = 0; i < _manVar.Length; i++)
            {
                // 自己
                if (i == 0)
                {
                    _manVar[i].SetActive(true);
                }
                else
                {
                    _manVar[i].SetActive(false);
                }
            }

            manArmVar[0] = _anchorleftbottomVar.Find("chair/man/ddz").gameObject;
            manArmVar[1] = _anchorrtVar.Find("chair/man/ddz").gameObject;
            manArmVar[2] = _anchorltVar.Find("chair/man/ddz").gameObject;
            // The same bone path is used in each seat's "ddz" model to find the plane attached to
            // the left hand, so all three models must share this hierarchy.
            lefthandcardVar[0] = manArmVar[0].transform.Find("Dummy01/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm/Bip01 L Hand/Plane01/").gameObject;
            lefthandcardVar[1] = manArmVar[1].transform.Find("Dummy01/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm/Bip01 L Hand/Plane01/").gameObject;
            lefthandcardVar[2] = manArmVar[2].transform.Find("Dummy01/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm/Bip01 L Hand/Plane01/").gameObject;

            //设置三个地主图标
            _dizhuIconVar[0] = _anchorleftbottomVar.Find("dizhupan/dizhu").gameObject;
            _dizhuIconVar[1] = _anchorrtVar.Find("dizhupan/dizhu").gameObject;
            _dizhuIconVar[2] = _anchorltVar.Find("dizhupan/dizhu").gameObject;
            foreach (var go in _dizhuIconVar)
            {
                go.SetActive(false);
            }

            //设置三个踹图标
            _chuaiIconVar[0] = _anchorleftbottomVar.Find("chuai").gameObject;
            _chuaiIconVar[1] = _anchorrtVar.Find("chuai").gameObject;
            _chuaiIconVar[2] = _anchorltVar.Find("chuai").gameObject;
            foreach (var go in _chuaiIconVar)
            {
                go.SetActive(false);
            }

            // Card-count labels exist only for the two opponents: index 0 is top-right and index 1
            // is top-left; the local seat has none.
            _pokernumVar[0] = _anchorrtVar.Find("pokernum/Label").GetComponent<UILabel>();
            _pokernumVar[1] = _anchorltVar.Find("pokernum/Label").GetComponent<UILabel>();
            foreach (var label in _pokernumVar)
            {
                label.text = string.Empty;
                label.transform.parent.gameObject.SetActive(false);
            }
            // Holds the same "chair" nodes as _chairVar, but stored as GameObjects rather than
            // Transforms.
            _zuodianVar[0] = _anchorleftbottomVar.Find("chair").gameObject;
            _zuodianVar[1] = _anchorrtVar.Find("chair").gameObject;
            _zuodianVar[2] = _anchorltVar.Find("chair").gameObject;
            
            _stoneVar[0] = _anchorleftbottomVar.Find("chair/stone").gameObject;
            _stoneVar[1] = _anchorrtVar.Find("chair/stone").gameObject;
            _stoneVar[2] = _anchorltVar.Find("chair/stone").gameObject;
            foreach (var go in _stoneVar)
            {
                go.SetActive(false);
            }

            _anchorleftbottomVar.transform.Find("tips/crab").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_01");
            _tipsMymoneyInfoVar = _anchorleftbottomVar.transform.Find("tips").gameObject;
            _tipsMymoneyInfoVar.SetActive(false);
            _champininfoVar = _anchorleftbottomVar.transform.Find("champininfo").gameObject;
            _champininfoVar.SetActive(false);
            _myGoldVar = _anchorleftbottomVar.Find("gold/Label").gameObject;
            _myGoldVar.transform.parent.gameObject.SetActive(false);
            _mypangxieVar = _anchorleftbottomVar.Find("pangxie/Label").gameObject;
            _mypangxieVar.transform.parent.gameObject.SetActive(false);
            _myHeadVar = _anchorleftbottomVar.transform.Find("chair/man/headobj/head").gameObject;

            _btnIntertingVar = _anchorleftbottomVar.Find("btninsterting").gameObject;
            _btnIntertingVar.SetActive(false);

            _shineVar = commonVar.Find("shineAnimition").gameObject;

            _myShineVar = _anchorleftbottomVar.Find("myshine").gameObject;
            _myShineVar.SetActive(false);
            
            _shinePatentVar[0] = _anchorleftbottomVar.Find("chair/shine");
            _shinePatentVar[1] = _anchorrtVar.Find("chair/shine");
            _shinePatentVar[2] = _anchorltVar.Find("chair/shine");

            _changeEffectVar = commonVar.Find("change_effect").gameObject;
            _chuaiAnmitionVar = commonVar.Find("chuaiAnim").gameObject;
            _chuaiAnmitionVar.SetActive(false);

            //设置报警灯
            _baojingdengVar[0] = _anchorrtVar.Find("jingdeng/jingao").gameObject;
            _baojingdengVar[1] = _anchorltVar.Find("jingdeng/jingao").gameObject;

            // Setting enabled to false and then true makes Unity run the panel's OnDisable and
            // then OnEnable once, after the children above were switched on or off.
            _view.GetComponent<UIPanel>().enabled = false;
            _view.GetComponent<UIPanel>().enabled = true;

            //初始化好友桌里的显示标签
            _ftableJushuVar = _anchorrbVar.Find("totalprogress").gameObject;
            _ftableJushuVar.SetActive(false);

            chuaiPosi0Var = _anchorleftbottomVar.Find("chair/chuaiPosi");
            chuaiPosi1Var = _anchorrtVar.Find("chair/chuaiPosi");
            chuaiPosi2Var = _anchorltVar.Find("chair/chuaiPosi");
            chuaiTransVar[0] = chuaiPosi0Var;
            chuaiTransVar[1] = chuaiPosi1Var;
            chuaiTransVar[2] = chuaiPosi2Var;

            _btnIntertingVar.SetActive(false);

            _usernameVar[0] = _anchorleftbottomVar.Find("userinfo").gameObject;
            _usernameVar[1] = _anchorrtVar.Find("userinfo").gameObject;
            _usernameVar[2] = _anchorltVar.Find("userinfo").gameObject;

            //用户名初始化
            _mWxHeadDeaufltVar = _usernameVar[1].transform.Find("wxImg").GetComponent<UITexture>().mainTexture;
            // Names and score labels are cleared for all seats, but the avatar is hidden only for
            // opponents (i > 0), so the local avatar stays visible with its current texture.
            for (int i = 0; i < _usernameVar.Length; i++)
            {
                var node = _usernameVar[i];
                node.transform.Find("name").GetComponent<UILabel>().text = string.Empty;
                node.transform.Find("name").gameObject.SetActive(false);
                node.transform.Find("uid").GetComponent<UILabel>().text = string.Empty;
                node.transform.Find("uid").gameObject.SetActive(false);
                if (i > 0)
                {
                    node.transform.Find("wxImg").gameObject.SetActive(false);
                }
            }


            _myGoldVar.transform.parent.gameObject.SetActive(false);
            _mypangxieVar.transform.parent.gameObject.SetActive(false);

            _anchorrbVar.Find("scenelevel").GetComponent<UILabel>().text = "斗地主";


            // The handlers ignore the pressed flag, so onPressFTableHeadVar is called for both
            // press-down and release with the fixed seat number.
            UIEventListener.Get(_headVar[1]).onPress += Func_OnPressUserHead1;
            UIEventListener.Get(_headVar[2]).onPress += Func_OnPressUserHead2;
            //玩家头像信息事件started
            UIEventListener.Get(_usernameVar[1].transform.Find("wxImg/bg").gameObject).onPress += Func_OnPressUserHead1;
            UIEventListener.Get(_usernameVar[2].transform.Find("wxImg/bg").gameObject).onPress += Func_OnPressUserHead2;
            //玩家头像信息事件finished


            playerPropPos0Var = _anchorleftbottomVar.Find("chair/playerPropPos0");
            playerPropPos1Var = _anchorrtVar.Find("chair/man/playerPropPos1");
            playerPropPos2Var = _anchorltVar.Find("chair/man/playerPropPos2");

            playercardpos0Var = _anchorleftbottomVar.Find("playercardpos0");
            playercardpos1Var = _anchorrtVar.Find("playercardpos1");
            playercardpos2Var = _anchorltVar.Find("playercardpos2");

            chatTips0Var = _anchorleftbottomVar.Find("chattips");
            chatTips1Var = _anchorrtVar.Find("chattips");
            chatTips2Var = _anchorltVar.Find("chattips");
            chatTipsVar[0] = chatTips0Var;
            chatTipsVar[1] = chatTips1Var;
            chatTipsVar[2] = chatTips2Var;
            foreach (Transform node in chatTipsVar)
            {
                node.gameObject.SetActive(false);
            }

            // Text id "310020" supplies the caption, and the number comes from FriendTable's
            // current base stake.
            _ftableJushuVar.transform.Find("difen").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("310020");
            _ftableJushuVar.transform.Find("difennum").GetComponent<UILabel>().text = FriendTable.GetCurDifen().ToString();

            // Also set later by Func_ShowFriendRoomId, so the room id can be refreshed after
            // initialization.
            baseParentVar.Find("Object/Label").GetComponent<UILabel>().text = FriendTable.GetCurFriendTableId();

            // The scene's own warning-effect template is hidden; copies of it are placed under
            // each opponent's card counter below.
            lastCardBaojingVar = commonVar.Find("shengyupaishu_effect").gameObject;
            lastCardBaojingVar.gameObject.SetActive(false);

            // The lookup by the name "last" keeps a repeated Func_InitUI from adding a second copy
            // under the same counter.
            if (_pokernumVar[0].transform.parent.Find("last") == null)
            {
                var lastcard = NGUITools.AddChild(_pokernumVar[0].transform.parent.gameObject, lastCardBaojingVar);
                lastcard.name = "last";
            }
            if (_pokernumVar[1].transform.parent.Find("last") == null)
            {
                var lastcard = NGUITools.AddChild(_pokernumVar[1].transform.parent.gameObject, lastCardBaojingVar);
                lastcard.name = "last";
            }

            baseParentVar.gameObject.SetActive(true);

            // Registers this view only if that singleton already exists; otherwise the step is
            // skipped.
            if (GADdzChangeHeroScript.Instance != null)
            {
                GADdzChangeHeroScript.Instance.Set(this);
            }

            // Runs last because it needs _anchorltVar and _anchorrtVar to be resolved.
            Func_SetGpsWarningParnent();
        }
        /// <summary>
        /// 玩家头像按下事件
        /// </summary>
        private void Func_OnPressUserHead1(GameObject go, bool pressed)
        {
            // Seat 1 (top-right) head or avatar pressed.
            onPressFTableHeadVar(1);
        }
        private void Func_OnPressUserHead2(GameObject go, bool pressed)
        {
            // Seat 2 (top-left) head or avatar pressed.
            onPressFTableHeadVar(2);
        }
        /// <summary>
        /// 显示好友桌上的账目
        /// </summary>
        public override void Func_ShowFtableScore()
        {
            // Reuses each seat's "uid" label as a score line, so the label is shown even when the
            // seat is empty. Positive totals get a sign: 15 becomes "+15". Zero and negative
            // values keep their own form: 0 stays "0" and -8 stays "-8".
            for (int i = 0; i < 3; i++)
            {
                var tableSite = FriendTable.GetTableSiteByDSite(i);
                _usernameVar[i].transform.Find("uid").gameObject.SetActive(true);
                if (tableSite != null)
                {
                    // The initial "+" is always replaced by the branch below, which picks "+" only
                    // for totals above zero.
                    string fusion = "+";
                    if (tableSite.getCurMoney() > 0)
                    {
                        fusion = "+";
                    }
                    else
                    {
                        fusion = "";
                    }

                    _usernameVar[i].transform.Find("uid").GetComponent<UILabel>().text = fusion + tableSite.getCurMoney().ToString();
                }
                else
                {
                    _usernameVar[i].transform.Find("uid").GetComponent<UILabel>().text = string.Empty;
                }
            }
        }
        /// <summary>
        /// 设置好友桌的总局数
        /// </summary>
        public override void Func_SetFtableJuShu()
        {
            // The base logic runs first; this override then shows the progress node, e.g. 3 of 8
            // games gives "3" in "cur" and "/8" in "total".
            base.Func_SetFtableJuShu();

            _ftableJushuVar.SetActive(true);

            _ftableJushuVar.transform.Find("Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("310006");
            _ftableJushuVar.transform.Find("cur").GetComponent<UILabel>().text = FriendTable.GetGameCount().ToString();
            _ftableJushuVar.transform.Find("total").GetComponent<UILabel>().text = "/" + FriendTable.GetMaxGameCount();
        }

        /// <summary>
        /// 显示玩家的弹出式对话框
        /// </summary>
        /// <param name="info"></param>
        public override void Func_ShowPlayerChattips(ChatInfo info)
        {
            // Convert.ToInt32 throws FormatException if uid is not numeric, so the uid must be a
            // numeric string.
            int uid = Convert.ToInt32(info.uid);
            // The message's length value does two jobs: it is the number shown in the "time" label
            // and the hide delay given to DelayHideTip.
            int word_index = info.length;
            var tableSite = TableMessageEvent.m_gameTable;
            var nsite = tableSite.getUserDSiteByUID(uid);
            // Returns -1 when the uid is not seated at this table, in which case no bubble is
            // shown.
            if (nsite != -1)
            {
                chatTipsVar[nsite].Find("time").gameObject.SetActive(true);
                chatTipsVar[nsite].Find("time").GetComponent<UILabel>().text = word_index.ToString();
                // Adds the delayed-hide component on first use and reuses it afterwards, only
                // resetting its delay.
                if (chatTipsVar[nsite].GetComponent<DelayHideTip>() == null)
                {
                    chatTipsVar[nsite].gameObject.AddComponent<DelayHideTip>();
                }
                chatTipsVar[nsite].GetComponent<DelayHideTip>().delaytime = word_index;
                chatTipsVar[nsite].gameObject.SetActive(true);
            }

        }
        /// <summary>
        /// 设置玩家昵称
        /// </summary>
        /// <param name="dinfo"></param>
        public override void Func_SetUsername(GADeskInfo dinfo)
        {
            // Negative seat numbers are ignored.
            if (dinfo.NsiteVar >= 0)
            {
                var label = _usernameVar[dinfo.NsiteVar].transform.Find("name").GetComponent<UILabel>();
                if (!string.IsNullOrEmpty(dinfo.UsernameVar))
                {

                    string wxImg = dinfo.UserimageVar;
                    // An empty value or "-" means no avatar, and the default texture saved in
                    // Func_InitUI is restored; anything else is handed to the web texture loader
                    // for that wxImg.
                    if (!string.IsNullOrEmpty(wxImg) && !wxImg.Equals("-"))
                    {
                        GALoadWebTexture.InstanceVar.Func_LoadTexture2D(_usernameVar[dinfo.NsiteVar].transform.Find("wxImg").gameObject, wxImg);
                    }
                    else
                    {
                        _usernameVar[dinfo.NsiteVar].transform.Find("wxImg").GetComponent<UITexture>().mainTexture = _mWxHeadDeaufltVar;
                    }

                    // The crown sprite under wxImg is shown only on the seat FriendTable reports
                    // as the room owner.
                    if (FriendTable.GetRoomOwnerSite() == dinfo.NsiteVar)
                    {
                        _usernameVar[dinfo.NsiteVar].transform.Find("wxImg/Sprite").gameObject.SetActive(true);
                    }
                    else
                    {
                        _usernameVar[dinfo.NsiteVar].transform.Find("wxImg/Sprite").gameObject.SetActive(false);
                    }
                    _usernameVar[dinfo.NsiteVar].transform.Find("wxImg").gameObject.SetActive(true);
                    label.gameObject.SetActive(!String.IsNullOrEmpty(dinfo.UsernameVar));


                    label.text = dinfo.UsernameVar;
                    string s1 = label.text;
                    string s2;
                    // Wrap reports false when the name does not fit the label height. The fitted
                    // text then loses its last two characters and gets "...", so a fitted "abcdef"
                    // becomes "abcd...".
                    bool b = label.Wrap(s1, out s2, label.height);


                    if (b == false)
                    {
                        s2 = s2.Substring(0, s2.Length - 2);
                        s2 = s2 + "...";
                    }
                    label.text = s2;

                    // The name replaces the score line; Func_ShowFtableScore switches "uid" back
                    // on.
                    _usernameVar[dinfo.NsiteVar].transform.Find("uid").gameObject.SetActive(false);
                }
                else
                {
                    // An empty name clears the seat: avatar and score line hidden, name text
                    // blanked.
                    _usernameVar[dinfo.NsiteVar].transform.Find("wxImg").gameObject.SetActive(false);
                    _usernameVar[dinfo.NsiteVar].transform.Find("uid").gameObject.SetActive(false);

                    label.text = String.Empty;
                }
            }
        }

        

        /// <summary>
        /// Left empty so that calls through the base type do nothing here; the button stays hidden
        /// as set in Func_InitUI.
        /// </summary>
        public override void Func_SetBtnInstertingActive(bool active)
        {
        }

        /// <summary>
        /// 设置显示桌子牌局信息的panel上的房间号信息
        /// </summary>
        public void Func_ShowFriendRoomId()
        {
            // The room root exists only after initialization, so the label is updated only once
            // _view is set.
            if (_view != null)
            {
                baseParentVar.Find("Object/Label").GetComponent<UILabel>().text = FriendTable.GetCurFriendTableId();
            }
        }
        /// <summary>
        /// 显示位置预警的警告控件
        /// </summary>
        private void Func_SetGpsWarningParnent()
        {
            // Skipped without error when no proxy named "GPS_proxy" is registered or it is of
            // another type.
            GPS_proxy gp = GameFacade.Instance.RetrieveProxy("GPS_proxy") as GPS_proxy;
            if (gp != null)
            {
                // Each opponent's "GPSAlert" node is registered with the proxy together with its
                // own position string. The config check runs only after both nodes are set.
                string posi = "2,1";
                gp.SetParent(_anchorltVar.Find("GPSAlert").gameObject, posi);

                posi = "1,0";
                gp.SetParent(_anchorrtVar.Find("GPSAlert").gameObject, posi);
                gp.Check_Gps_config();
            }
        }

        /// <summary>
        /// 设置玩家牌数目
        /// </summary>
        /// <param name="dinfo"></param>
        public override void Func_SetPokerNum(GADeskInfo dinfo)
        {
            // 隐藏自己的牌数
            if (dinfo.NsiteVar < 0)
            {
                return;
            }
            // -1 clears the label and hides the counter; any other value is shown as text and the
            // counter is made visible. The seat number indexes the two-entry opponent array set up
            // in Func_InitUI.
            if (dinfo.PokernumVar == -1)
            {
                _pokernumVar[dinfo.NsiteVar].text = string.Empty;
                _pokernumVar[dinfo.NsiteVar].transform.parent.gameObject.SetActive(false);
                return;
            }
            _pokernumVar[dinfo.NsiteVar].text = dinfo.PokernumVar + string.Empty;
            _pokernumVar[dinfo.NsiteVar].transform.parent.gameObject.SetActive(true);
        }
    }

}
