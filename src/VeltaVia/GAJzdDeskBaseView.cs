/*
 * Builds and drives the three-seat card table view: Func_InitView finds the layout roots and hides
 * them, then calls Func_InitUI, which looks up every per-seat object under the three seat anchors
 * and sets its starting state. Seat index 0 is the own seat under the left-bottom anchor, 1 is
 * under the right-top anchor and 2 is under the left-top anchor, and every per-seat array follows
 * that order. The other methods take a GADeskInfo or HeroInfo carrying a seat index and change the
 * matching object. Timed effects run as coroutines on Main.instance and swallow exceptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using VeltaVia;
using VelneRel;
using System.Threading;
using PelleVex;
using RenvoVio.GameHall;

namespace VeltaVia
{
    // 鸡张档桌子基础类
    public class GAJzdDeskBaseView : GAViewLocalBase
    {
        /// <summary>
        /// Animation clip names indexed by GADeskInfo.NAnmitypeVar in Func_PlayHeroAnmi, so this
        /// order decides which clip each type plays: 0 idle, 2 chupai, 3 daiji, 4 shengli, 5
        /// shibai, 6 bianshen.
        /// </summary>
        protected string[] sAnmiVar = new string[] { "idle", "chipai", "chupai", "daiji", "shengli", "shibai", "bianshen" };
        /// <summary>
        /// Per-seat animated body ("chair/man/ddz"), whose Animation component Func_PlayHeroAnmi
        /// plays.
        /// </summary>
        protected GameObject[] manArmVar = new GameObject[3];
        /// <summary>
        /// Per-seat card object deep in the left-hand bone chain of manArmVar, shown or hidden per
        /// animation type.
        /// </summary>
        protected GameObject[] lefthandcardVar = new GameObject[3];
        protected GameObject[] _manVar = new GameObject[3];
        protected GameObject[] _dizhuIconVar = new GameObject[3];
        protected GameObject[] _chuaiIconVar = new GameObject[3];
        /// <summary>
        /// Only two slots: index 0 is seat 1 (right-top) and index 1 is seat 2 (left-top), because
        /// the own seat shows no card count.
        /// </summary>
        protected UILabel[] _pokernumVar = new UILabel[2];
        protected GameObject[] _zuodianVar = new GameObject[3];
        public GameObject[] _usernameVar = new GameObject[3];
        public GameObject _myGoldVar;
        public GameObject _mypangxieVar;
        public GameObject _tipsMymoneyInfoVar;
        public GameObject _champininfoVar;
        public GameObject _ftableJushuVar;
        public GameObject _btnIntertingVar;
        private UITexture _bgVar;

        /// <summary>
        /// Backing delegate for functionVar; Func_Onpress invokes it when the insert button
        /// finishes its press tween.
        /// </summary>
        private Action _mEvent;
        public event Action functionVar
        {
            // Lock-free subscribe: combine into a local copy and publish it with CompareExchange
            // only if the field still holds the value that was read, otherwise retry with the
            // newer value, so concurrent adds are not lost.
            add
            {
                Action action = this._mEvent;
                Action action2;
                do
                {
                    action2 = action;
                    action = System.Threading.Interlocked.CompareExchange<Action>(ref this._mEvent, (Action)System.Delegate.Combine(action2, value), action);
                } while (action != action2);
            }
            // Same compare-and-swap retry loop as add, using Delegate.Remove.
            remove
            {
                Action action = this._mEvent;
                Action action2;
                do
                {
                    action2 = action;
                    action = System.Threading.Interlocked.CompareExchange<Action>(ref this._mEvent, (Action)System.Delegate.Remove(action2, value), action);
                } while (action != action2);
            }
        }

        public Transform _anchorlbVar;
        public Transform anchorlbPcVar;
        public Transform _anchorleftbottomVar = null;
        public Transform _anchorrtVar;
        public Transform _anchorltVar;
        public Transform _anchorrbVar;
        public Transform _anchorcenterVar;
        public GameObject _shineVar = null;
        public GameObject _myShineVar = null;
        public GameObject _myHeadVar;                       // 我的头像
        protected Transform[] _shinePatentVar = new Transform[3];
        public GameObject _changeEffectVar = null;
        //以上为自己编辑了
        public Transform[] _chairVar = new Transform[3];
        public GameObject[] _headVar = new GameObject[3];
        protected GameObject[] _headAnimitationVar = new GameObject[3];
        public GameObject _chuaiAnmitionVar;
        protected GameObject[] _baojingdengVar = new GameObject[2];
        protected GameObject[] _stoneVar = new GameObject[3];
        public GameObject _heitao4AnmitationVar;    // 黑桃4垫底动画

        /// <summary>
        /// Both proxies are resolved from GameFacade once, when the view object is created.
        /// </summary>
        public GAJzdDeskProxy jzdproxyVar = GameFacade.Instance.RetrieveProxy("JzdDeskProxy") as GAJzdDeskProxy;
        public PlayerProxy proxyVar = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;

        /// <summary>
        /// Callbacks set by the owner of this view; the head press handlers and the position init
        /// methods invoke them without a null check, so they must be assigned first.
        /// </summary>
        public Action onPressMyHeadVar;
        public Action<int> onPressFTableHeadVar;
        public Action<string, List<Transform>> oncoordinateVar;

        public Transform threePeopleVar;
        public Transform threePeopleFTableVar;
        public Transform fourPeopleVar;
        public Transform fivePeopleVar;

        public Transform baseParentVar = null;

        public Transform commonVar;

        // 踹的位置
        public Transform chuaiPosi0Var;
        public Transform chuaiPosi1Var;
        public Transform chuaiPosi2Var;
        public Transform chuaiPosi3Var;
        public Transform chuaiPosi4Var;

        /// <summary>
        /// Per-seat effect anchors used by Func_ChuaiDizhuAnmition to find its start and end
        /// markers; filled at the end of Func_InitUI and again by Func_InitChuaiPosition.
        /// </summary>
        public Transform[] chuaiTransVar = new Transform[3];

        // tip 的位置
        protected Transform playerPropPos0Var;
        protected Transform playerPropPos1Var;
        protected Transform playerPropPos2Var;

        // 玩家牌的位置  卡牌
        protected Transform playercardpos0Var;
        protected Transform playercardpos1Var;
        protected Transform playercardpos2Var;

        // 报警特效 
        public GameObject lastCardBaojingVar;

        /// <summary>
        /// The view object comes from the UIAsset through the base class; lookups happen later in
        /// Func_InitView.
        /// </summary>
        public GAJzdDeskBaseView(UIAsset asset) : base(asset)
        {
        }

        protected override void Func_InitView()
        {
            base.Func_InitView();
            // Each layout variant has its own root under the view; all four start hidden and
            // Func_InitUI picks which one the base class binds to.
            threePeopleVar = _view.transform.Find("ThreePeople");
            fivePeopleVar = _view.transform.Find("FivePeople");
            fourPeopleVar = _view.transform.Find("FourPeople");
            threePeopleFTableVar = _view.transform.Find("ThreePeopleFriendTable");
            commonVar = _view.transform.Find("common");

            threePeopleVar.gameObject.SetActive(false);
            fivePeopleVar.gameObject.SetActive(false);
            threePeopleFTableVar.gameObject.SetActive(false);
            fourPeopleVar.gameObject.SetActive(false);

            // Runs last, so the roots found above are set before Func_InitUI reads threePeopleVar.
            Func_InitUI();
        }

        public virtual void Func_InitUI()
        {
            // Every lookup below is relative to baseParentVar, so the three-people layout is the
            // one this class binds.
            baseParentVar = threePeopleVar;
            _anchorlbVar = baseParentVar.transform.Find("anchorlb");
            _anchorrtVar = baseParentVar.transform.Find("anchorrt");
            _anchorltVar = baseParentVar.transform.Find("anchorlt");
            _anchorrbVar = baseParentVar.transform.Find("anchorrb");
            _anchorcenterVar = baseParentVar.transform.Find("anchorCenter");
            // The plain left-bottom anchor stays hidden; the "anchorlbpc" anchor ends up active
            // and serves as the own-seat anchor for all of seat 0's objects.
            _anchorlbVar.gameObject.SetActive(false);
            anchorlbPcVar = baseParentVar.transform.Find("anchorlbpc");
            anchorlbPcVar.gameObject.SetActive(false); 
            _anchorleftbottomVar = anchorlbPcVar;
            anchorlbPcVar.gameObject.SetActive(true);

            // @mod icon重置自动更换
            _anchorleftbottomVar.Find("pangxie/icon").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_01");

            // 龙套
            _manVar[0] = _anchorleftbottomVar.Find("chair/man").gameObject;
            _manVar[1] = _anchorrtVar.Find("chair/man").gameObject;
            _manVar[2] = _anchorltVar.Find("chair/man").gameObject;

            // 武将椅子
            _chairVar[0] = _anchorleftbottomVar.Find("chair");
            _chairVar[1] = _anchorrtVar.Find("chair");
            _chairVar[2] = _anchorltVar.Find("chair");
            // 武将头像
            _headVar[0] = _anchorleftbottomVar.Find("chair/man/headobj/head").gameObject;
            _headVar[1] = _anchorrtVar.Find("chair/man/headobj/head").gameObject;
            _headVar[2] = _anchorltVar.Find("chair/man/headobj/head").gameObject;

            _headAnimitationVar[0] = _anchorleftbottomVar.Find("chair/man/headobj").gameObject;
            _headAnimitationVar[1] = _anchorrtVar.Find("chair/man/headobj").gameObject;
            _headAnimitationVar[2] = _anchorltVar.Find("chair/man/headobj").gameObject;
            // Head Animators start disabled; Func_ChangeEffect turns a seat's Animator off and on
            // to restart it.
            foreach (GameObject gObj in _headVar)
                gObj.GetComponent<Animator>().enabled = false;

            {
                // Each seat's HeadAnimation gets its own three-value array from objList by index,
                // so objList order must match seat order.
                float[] fSet1 = new float[] { 0, 0, 30 };
                float[] fSet2 = new float[] { 0, -30, 0 };
                float[] fSet3 = new float[] { 0, -30, 30 };
                object[] objList = new object[] { fSet1, fSet2, fSet3 };

                for (int k = 0; k < 3; ++k)
                {
                    RentaVelBar.HeadAnimation cHeadAnimation = _headVar[k].AddComponent<RentaVelBar.HeadAnimation>();
                    cHeadAnimation.Init(k, _headVar[k], (float[])objList[k]);
                }
            }

            // 龙套
            for (int k = 0; k < _manVar.Length; ++k)
            {
                if (k == 0)
                {
                    _manVar[k].SetActive(true);
                }
                else
                {
                    _manVar[k].SetActive(false);
                }
            }

            // 武将骨骼
            manArmVar[0] = _anchorleftbottomVar.Find("chair/man/ddz").gameObject;
            manArmVar[1] = _anchorrtVar.Find("chair/man/ddz").gameObject;
            manArmVar[2] = _anchorltVar.Find("chair/man/ddz").gameObject;

            // The path is identical for all three seats, so each body prefab must share the same
            // bone hierarchy.
            lefthandcardVar[0] = manArmVar[0].transform.Find("Dummy01/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm/Bip01 L Hand/Plane01/").gameObject;
            lefthandcardVar[1] = manArmVar[1].transform.Find("Dummy01/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm/Bip01 L Hand/Plane01/").gameObject;
            lefthandcardVar[2] = manArmVar[2].transform.Find("Dummy01/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm/Bip01 L Hand/Plane01/").gameObject;

            // 股冻－地主
            _dizhuIconVar[0] = _anchorleftbottomVar.Find("dizhupan/dizhu").gameObject;
            _dizhuIconVar[1] = _anchorrtVar.Find("dizhupan/dizhu").gameObject;
            _dizhuIconVar[2] = _anchorltVar.Find("dizhupan/dizhu").gameObject;
            foreach (GameObject gObj in _dizhuIconVar)
                gObj.SetActive(false);

            // 股冻－踹反踹
            _chuaiIconVar[0] = _anchorleftbottomVar.Find("chuai").gameObject;
            _chuaiIconVar[1] = _anchorrtVar.Find("chuai").gameObject;
            _chuaiIconVar[2] = _anchorltVar.Find("chuai").gameObject;
            foreach (GameObject gObj in _chuaiIconVar)
                gObj.SetActive(false);

            // 牌数
            _pokernumVar[0] = _anchorrtVar.Find("pokernum/Label").GetComponent<UILabel>();
            _pokernumVar[1] = _anchorltVar.Find("pokernum/Label").GetComponent<UILabel>();
            foreach (UILabel lab in _pokernumVar)
                lab.text = string.Empty;

            // 座垫底图
            _zuodianVar[0] = _anchorleftbottomVar.Find("chair").gameObject;
            _zuodianVar[1] = _anchorrtVar.Find("chair").gameObject;
            _zuodianVar[2] = _anchorltVar.Find("chair").gameObject;

            _stoneVar[0] = _anchorleftbottomVar.Find("chair/stone").gameObject;
            _stoneVar[1] = _anchorrtVar.Find("chair/stone").gameObject;
            _stoneVar[2] = _anchorltVar.Find("chair/stone").gameObject;
            foreach (GameObject gObj in _stoneVar)
                gObj.SetActive(false);

            // 用户名
            _usernameVar[0] = _anchorleftbottomVar.Find("name").gameObject;
            _usernameVar[1] = _anchorrtVar.Find("name").gameObject;
            _usernameVar[2] = _anchorltVar.Find("name").gameObject;
            // Both the uid label and the name label of each seat start empty.
            for (int i = 0; i < 3; i++)
                _usernameVar[i].transform.Find("uid").GetComponent<UILabel>().text = string.Empty;

            foreach (GameObject gObj in _usernameVar)
                gObj.GetComponent<UILabel>().text = string.Empty;

            // tips
            // @mod icon重置自动更换
            _anchorleftbottomVar.transform.Find("tips/crab").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_01");
            _tipsMymoneyInfoVar = _anchorleftbottomVar.transform.Find("tips").gameObject;
            _tipsMymoneyInfoVar.SetActive(false);

            // 冠军信息
            _champininfoVar = _anchorleftbottomVar.transform.Find("champininfo").gameObject;
            _champininfoVar.SetActive(false);

            // 资金
            _myGoldVar = _anchorleftbottomVar.Find("gold/Label").gameObject;
            _myGoldVar.transform.parent.gameObject.SetActive(false);

            _mypangxieVar = _anchorleftbottomVar.Find("pangxie/Label").gameObject;
            _mypangxieVar.transform.parent.gameObject.SetActive(false);

            // 我的头像
            _myHeadVar = _anchorleftbottomVar.transform.Find("chair/man/headobj/head").gameObject;

            // 插入按钮
            _btnIntertingVar = _anchorleftbottomVar.Find("btninsterting").gameObject;
            // The press is handled after the button's tween ends, not on the raw press, and the
            // button plays no sound on press.
            ButtonEvent butt = ButtonEvent.Get(_btnIntertingVar);
            butt.SetPlayTweenFinishCallBack(Func_Onpress);
            butt.IsPressTruePlaySound = false;
            _shineVar = commonVar.Find("shineAnimition").gameObject;
            _myShineVar = _anchorleftbottomVar.Find("myshine").gameObject;
            _myShineVar.SetActive(false);

            // Per-seat parents that Func_SetShineActive moves the shared shine object under.
            _shinePatentVar[0] = _anchorleftbottomVar.Find("chair/shine");
            _shinePatentVar[1] = _anchorrtVar.Find("chair/shine");
            _shinePatentVar[2] = _anchorltVar.Find("chair/shine");

            _changeEffectVar = commonVar.Find("change_effect").gameObject;
            _chuaiAnmitionVar = commonVar.Find("chuaiAnim").gameObject;
            _chuaiAnmitionVar.SetActive(false);

            _baojingdengVar[0] = _anchorrtVar.Find("jingdeng/jingao").gameObject;
            _baojingdengVar[1] = _anchorltVar.Find("jingdeng/jingao").gameObject;

            // Disabling and re-enabling the panel runs its disable and enable steps again after
            // the objects above were shown, hidden and retextured.
            _view.GetComponent<UIPanel>().enabled = false;
            _view.GetComponent<UIPanel>().enabled = true;

            _ftableJushuVar = _anchorrbVar.Find("totalprogress").gameObject;
            _ftableJushuVar.SetActive(false);

            _heitao4AnmitationVar = baseParentVar.Find("s_4").gameObject;
            _heitao4AnmitationVar.SetActive(false);

            // Only seats 1 and 2 react to a head press; each forwards its seat number to
            // onPressFTableHeadVar.
            UIEventListener.Get(_headVar[1]).onPress += Func_OnPressUserHead1;
            UIEventListener.Get(_headVar[2]).onPress += Func_OnPressUserHead2;

            // 初始化tip的位置
            playerPropPos0Var = _anchorleftbottomVar.Find("chair/playerPropPos0");
            playerPropPos1Var = _anchorrtVar.Find("chair/man/playerPropPos1");
            playerPropPos2Var = _anchorltVar.Find("chair/man/playerPropPos2");

            // 玩家牌的位置
            playercardpos0Var = _anchorleftbottomVar.Find("playercardpos0");
            playercardpos1Var = _anchorrtVar.Find("playercardpos1");
            playercardpos2Var = _anchorltVar.Find("playercardpos2");
            // 踹相关特效位置
            chuaiPosi0Var = _anchorleftbottomVar.Find("chair/chuaiPosi");
            chuaiPosi1Var = _anchorrtVar.Find("chair/chuaiPosi");
            chuaiPosi2Var = _anchorltVar.Find("chair/chuaiPosi");
            chuaiTransVar[0] = chuaiPosi0Var;
            chuaiTransVar[1] = chuaiPosi1Var;
            chuaiTransVar[2] = chuaiPosi2Var;



            // 报警特效
            lastCardBaojingVar = commonVar.Find("shengyupaishu_effect").gameObject;
            lastCardBaojingVar.gameObject.SetActive(false);
            // A copy of the alert effect is added under each card-count parent with the name
            // "last", which Func_ShowBaoJingDeng looks up; the null check keeps repeated
            // Func_InitUI calls from adding a second copy.
            if (_pokernumVar[0].transform.parent.Find("last") == null)
            {
                GameObject goLeft = NGUITools.AddChild(_pokernumVar[0].transform.parent.gameObject, lastCardBaojingVar);
                goLeft.name = "last";
            }
            if (_pokernumVar[1].transform.parent.Find("last") == null)
            {
                GameObject goRight = NGUITools.AddChild(_pokernumVar[1].transform.parent.gameObject, lastCardBaojingVar);
                goRight.name = "last";
            }

            //更换靠随机增加变身武将
            if (GAJzdChangeHeroScript.Instance != null)
            {
                GAJzdChangeHeroScript.Instance.Func_Set(this);
            }
        }

        /// <summary>
        /// Handles both press and release of the right-top head, forwarding seat 1 each time.
        /// </summary>
        private void Func_OnPressUserHead1(GameObject go, bool pressed)
        {
            onPressFTableHeadVar(1);
        }
        private void Func_OnPressUserHead2(GameObject go, bool pressed)
        {
            onPressFTableHeadVar(2);
        }

        /// <summary>
        /// 更新我某一个时刻的冠军信息
        /// </summary>
        public virtual void Func_UpdateMyChampinShipInfo()
        {
        }

        /// <summary>
        /// Returns null before the view object exists.
        /// </summary>
        public Transform Func_GetSceneTransform()
        {
            if (_view != null)
            {
                return _view.transform;
            }
            return null;
        }
        /// <summary>
        /// 隐藏桌子花边和石头
        /// </summary>
        public virtual void Func_ShowDeskHuabian(int index)
        {
            bool active = false;
            foreach (GameObject gObj in _stoneVar)
                gObj.SetActive(active);
            _anchorrtVar.Find("chair/huabian").gameObject.SetActive(active);
            _anchorltVar.Find("chair/huabian").gameObject.SetActive(active);
        }

        /// <summary>
        /// 更新座垫
        /// </summary>
        public virtual void Func_UpdateZuodian(int index)
        {
        }

        /// <summary>
        /// Requires at least one functionVar subscriber, since the delegate is invoked directly.
        /// </summary>
        public void Func_Onpress()
        {
            _mEvent();
            TableMessageEvent.SetMessageDelayTime(0.22f);
        }

        #region 更新桌子上的资料
        /// <summary>
        /// 设置龙套的活跃
        /// </summary>
        public virtual void Func_SetManActive(GADeskInfo dinfo)
        {
            if (dinfo.NsiteVar < 0 || dinfo.NsiteVar > 2)
                return;
            _manVar[dinfo.NsiteVar].SetActive(dinfo.ActicveVar);
        }

        /// <summary>
        /// 设置地主的活跃 
        /// </summary>
        public virtual void Func_SetDizhuIconActive(GADeskInfo dinfo)
        {
            GAJzdDeskProxy jzdproxy = GameFacade.Instance.RetrieveProxy("JzdDeskProxy") as GAJzdDeskProxy;
            if (dinfo.NsiteVar < 0 || dinfo.NsiteVar > 2)
                return;
            Func_SetAllDizhuIconHide();
            if (dinfo.NsiteVar == jzdproxy.NDizhuSiteVar && dinfo.ActicveVar)
            {
                _dizhuIconVar[dinfo.NsiteVar].SetActive(true);
            }
        }
        public virtual void Func_SetAllDizhuIconHide()
        {
            for (int n = 0; n < 3; n++)
                _dizhuIconVar[n].SetActive(false);
        }
        /// <summary>
        /// 设置踹反踹的活跃
        /// </summary>
        public virtual void Func_SetEventIconActive(GADeskInfo dinfo)
        {
            if (dinfo.NsiteVar < 0 || dinfo.NsiteVar > 2)
                return;
            _chuaiIconVar[dinfo.NsiteVar].SetActive(dinfo.ActicveVar);
            if (dinfo.ChuaiTypeVar == 0)
                _chuaiIconVar[dinfo.NsiteVar].GetComponent<UISprite>().spriteName = "踹";
            else
                _chuaiIconVar[dinfo.NsiteVar].GetComponent<UISprite>().spriteName = "反踹";
        }
        public virtual void Func_SetAllEventIconHide()
        {
            foreach (GameObject gObj in _chuaiIconVar)
                gObj.SetActive(false);
        }

        /// <summary>
        /// 设置光环的活跃
        /// </summary>
        public virtual void Func_SetShineActive(GADeskInfo dinfo)
        {
            if (dinfo.NsiteVar < 0 || dinfo.NsiteVar > 2)
                return;
            GameObject goShineVar = _shineVar;
            goShineVar.SetActive(dinfo.ActicveVar);
            goShineVar.transform.parent = _shinePatentVar[dinfo.NsiteVar];
            goShineVar.transform.localPosition = Vector3.zero;
            if (dinfo.NsiteVar == 0)
            {
                _myShineVar.SetActive(dinfo.ActicveVar);
                goShineVar.SetActive(false);
            }
            else
            {
                _myShineVar.SetActive(false);
            }
        }

        /// <summary>
        /// 设置牌数
        /// </summary>
        public virtual void Func_SetPokerNum(GADeskInfo dinfo)
        {
            if (dinfo.NsiteVar < 0)
                return;
            if (dinfo.PokernumVar == -1)
                _pokernumVar[dinfo.NsiteVar].text = string.Empty;
            else
                _pokernumVar[dinfo.NsiteVar].text = "" + dinfo.PokernumVar;
        }

        /// <summary>
        /// 设置用户名
        /// </summary>
        public virtual void Func_SetUsername(GADeskInfo dinfo)
        {
            if (dinfo.NsiteVar < 0 || dinfo.NsiteVar > 2)
                return;
            _usernameVar[dinfo.NsiteVar].GetComponent<UILabel>().text = dinfo.UsernameVar;
            _usernameVar[dinfo.NsiteVar].transform.Find("uid").gameObject.SetActive(false);
        }

        /// <summary>
        /// 设置我的资金
        /// </summary>
        public void Func_SetMyGold(string gold)
        {
            _myGoldVar.GetComponent<UILabel>().text = gold;
        }

        public void Func_SetMyPangxie(string pangxie)
        {
            _mypangxieVar.GetComponent<UILabel>().text = pangxie;
        }

        /// <summary>
        /// 播放武将动画
        /// </summary>
        public virtual void Func_PlayHeroAnmi(GADeskInfo dinfo)
        {
            if (dinfo.NAnmitypeVar > 6)
                dinfo.NAnmitypeVar = 0;

            manArmVar[dinfo.NsiteVar].GetComponent<Animation>().Play(sAnmiVar[dinfo.NAnmitypeVar]);
            if (dinfo.NAnmitypeVar == 3)
            {
                manArmVar[dinfo.NsiteVar].GetComponent<Animation>().wrapMode = WrapMode.Loop;
            }
            else
            {
                manArmVar[dinfo.NsiteVar].GetComponent<Animation>().wrapMode = WrapMode.Once;
            }
            if (dinfo.NAnmitypeVar == 0 || dinfo.NAnmitypeVar == 4 || dinfo.NAnmitypeVar == 5)
            {
                lefthandcardVar[dinfo.NsiteVar].SetActive(false);
            }
            else
            {
                lefthandcardVar[dinfo.NsiteVar].SetActive(true);
            }
            if (dinfo.NAnmitypeVar == 2)
            {
                manArmVar[dinfo.NsiteVar].GetComponent<Animation>()["chupai"].speed = 0.5f;
            }
            if (dinfo.NAnmitypeVar == 4 || dinfo.NAnmitypeVar == 5)
            {
                Main.instance.StartCoroutine(Func_CheckIsPlayFinsh(dinfo));
            }
            return;
        }

        /// <summary>
        /// 检查动画是否播放完成
        /// </summary>
        /// <param name="dinfo">Deskinfo.</param>
        public virtual IEnumerator Func_CheckIsPlayFinsh(GADeskInfo dinfo)
        {
            float time = 0;
            try
            {
                time = manArmVar[dinfo.NsiteVar].GetComponent<Animation>().clip.length;
            }
            catch
            {

            }
            yield return new WaitForSeconds(time);

            try
            {
                manArmVar[dinfo.NsiteVar].GetComponent<Animation>().Play(sAnmiVar[0]);
            }
            catch
            {
            }
        }
        /// <summary>
        /// 变武将动画
        /// </summary>
        /// <param name="site">Site.</param>
        public virtual void Func_ChangeEffect(int site)
        {
            GameObject effect = _changeEffectVar;
            effect.SetActive(true);
            effect.transform.parent = _headVar[site].transform; ;
            effect.transform.localPosition = Vector3.zero;
            effect.transform.localScale = Vector3.one;
            effect.transform.localRotation = Quaternion.Euler(Vector3.zero);
            _headVar[site].GetComponent<UISprite>().spriteName = "ddz-512";
            _headVar[site].transform.Find("Sprite").GetComponent<UISprite>().spriteName = "nomin_shine";

            _headVar[site].gameObject.SetActive(false);
            _headVar[site].gameObject.SetActive(true);
           
            _headVar[site].GetComponent<Animator>().enabled = false;
            _headVar[site].GetComponent<Animator>().enabled = true;
            if (GAJzdChangeHeroScript.Instance != null)
            {
                GAJzdChangeHeroScript.Instance.Func_StartWaitheadScale(site);
            }
        }

        /// <summary>
        /// Three steps 0.25 seconds apart: at 0.25 s the head gets its second sprite and the
        /// bianshen animation plays, at 0.5 s the effect hides and the head scale and Animator are
        /// reset, and at 0.75 s the Animator is disabled again. Each step has its own catch, so a
        /// failed step does not stop the later ones.
        /// </summary>
        IEnumerator Func_WaitheadScale(int site)
        {
            yield return new WaitForSeconds(0.25f);
            try
            {
                _headVar[site].GetComponent<UISprite>().spriteName = "ddz-513";
                _headVar[site].transform.Find("Sprite").GetComponent<UISprite>().spriteName = "dizhu_shiine";
                _headVar[site].GetComponent<UISprite>().MakePixelPerfect();
                Func_PlayHeroAnmi(new GADeskInfo(site, AnmiName.bianshen));
            }
            catch
            {

            }
            yield return new WaitForSeconds(0.25f);
            try
            {
                _changeEffectVar.SetActive(false);
                _headVar[site].transform.localScale = Vector3.one;
                _headVar[site].GetComponent<Animator>().enabled = false;
            }catch(Exception)
            {

            }
            yield return new WaitForSeconds(0.25f);
            try
            {
                _headVar[site].GetComponent<Animator>().enabled = false;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Stops any pending timed change through the helper, then sets the final look at once: the
        /// given seat gets one head sprite and the other two seats the other, each overlay is made
        /// nearly invisible (alpha 0.01) and each head is resized to its sprite.
        /// </summary>
        public virtual void Func_SetHeroHeroNoAnmation(int site)
        {
            if (GAJzdChangeHeroScript.Instance != null)
            {
                GAJzdChangeHeroScript.Instance.Func_StopWaitheadScale();
            }
            try
            {
                for (int k = 0; k < 3; ++k)
                {
                    if (k == site)
                    {
                        _headVar[k].GetComponent<UISprite>().spriteName = "ddz-513";
                    }
                    else
                    {
                        _headVar[k].GetComponent<UISprite>().spriteName = "ddz-512";
                    }
                    _headVar[k].transform.Find("Sprite").GetComponent<UISprite>().alpha = 0.01f;
                    _headVar[k].GetComponent<UISprite>().MakePixelPerfect();
                }
            }
            catch
            {
            }
        }
        #endregion

        /// <summary>
        /// 设置农民的头像
        /// </summary>
        /// <param name="site"></param>
        public virtual void Func_SetNongminHead(int site)
        {
            // The overlay colour has alpha 1 out of 255, so the overlay is close to invisible.
            _headVar[site].GetComponent<UISprite>().spriteName = "ddz-512";
            _headVar[site].GetComponent<UISprite>().MakePixelPerfect();
            _headVar[site].transform.Find("Sprite").GetComponent<UISprite>().spriteName = "nomin_shine";
            _headVar[site].transform.Find("Sprite").GetComponent<UISprite>().color = new Color32(255, 255, 255, 1);
            _headVar[site].transform.Find("Sprite").GetComponent<UISprite>().MakePixelPerfect();
        }

        /// <summary>
        /// 播放看牌动画
        /// </summary>
        public virtual void Func_PlayLookAnimation(HeroInfo hinfo)
        {
            // Uses the HeadAnimation component added in Func_InitUI, so Func_InitUI must have run
            // first.
            _headVar[hinfo.Nsite].GetComponent<RentaVelBar.HeadAnimation>().Play(hinfo.Targetsite);
        }
        /// <summary>
        /// 播放摇头动画
        /// </summary>
        public void Func_PlayHeroYaotou(HeroInfo hinfo)
        {
            // Nothing happens when Active is false; a playing shake is not stopped.
            if (hinfo.Active)
            {
                _headAnimitationVar[hinfo.Nsite].GetComponent<Animation>().GetComponent<Animation>().Play("head_no");
            }
        }
        /// <summary>
        /// 播放被踹
        /// </summary>
        public virtual void Func_PlayHeroInChuai(int target)
        {
            try
            {
                // Both effects run inside a catch-all, so a missing Animation on the target does
                // nothing.
                _headAnimitationVar[target].GetComponent<Animation>().GetComponent<Animation>().Play("head_chuai");
                Func_PlayHeroAnmi(new GADeskInfo(target, AnmiName.bianshen));
            }
            catch
            {
            }
        }

        /// <summary>
        /// 踹的动画
        /// </summary>
        List<Vector3> Func_UpdateTransformbyScreen(int nSouse, int target)
        {
            // Returns three vectors for each ordered pair of different seats in 0 to 2, chosen by
            // device type; pairs with equal seats or seats outside that range give an empty list.
            // The iPhone4 branch and the default branch hold the same values.
            List<Vector3> arr = new List<Vector3>();
            if (GAEntry.MobileType == GAMobileType.iPhone5_android)
            {
                if (nSouse == 0 && target == 1)
                {
                    arr.Add(new Vector3(-330, 54, 0));
                    arr.Add(new Vector3(415, 187, 0));
                    arr.Add(new Vector3(0, -180, -80));
                }
                else if (nSouse == 0 && target == 2)
                {
                    arr.Add(new Vector3(0, -3, 0));
                    arr.Add(new Vector3(-418, 179, 0));
                    arr.Add(new Vector3(0, 0, -80));
                }
                else if (nSouse == 1 && target == 0)
                {
                    arr.Add(new Vector3(341, 157, 0));
                    arr.Add(new Vector3(-398, 8, 0));
                    arr.Add(new Vector3(0, 0, -30));
                }
                else if (nSouse == 1 && target == 2)
                {
                    arr.Add(new Vector3(321, 200, 0));
                    arr.Add(new Vector3(-387, 190, 0));
                    arr.Add(new Vector3(0, 0, -42));
                }
                else if (nSouse == 2 && target == 0)
                {
                    arr.Add(new Vector3(-315, 160, 0));
                    arr.Add(new Vector3(-37, -16, 0));
                    arr.Add(new Vector3(0, -180, 0));
                }
                else if (nSouse == 2 && target == 1)
                {
                    arr.Add(new Vector3(-315, 190, 0));
                    arr.Add(new Vector3(375, 213, 0));
                    arr.Add(new Vector3(0, -180, -42));
                }
            }
            // 4
            else if (GAEntry.MobileType == GAMobileType.iPhone4)
            {
                if (nSouse == 0 && target == 1)
                {
                    arr.Add(new Vector3(-236, 42, 0));
                    arr.Add(new Vector3(333, 187, 0));
                    arr.Add(new Vector3(0, -180, -80));
                }
                else if (nSouse == 0 && target == 2)
                {
                    arr.Add(new Vector3(0, 0, 0));
                    arr.Add(new Vector3(-323, 185, 0));
                    arr.Add(new Vector3(0, 0, -80));
                }
                else if (nSouse == 1 && target == 0)
                {
                    arr.Add(new Vector3(245, 165, 0));
                    arr.Add(new Vector3(-318, 8, 0));
                    arr.Add(new Vector3(0, 0, -25));
                }
                else if (nSouse == 1 && target == 2)
                {
                    arr.Add(new Vector3(230, 197, 0));
                    arr.Add(new Vector3(-314, 230, 0));
                    arr.Add(new Vector3(0, 0, -41));
                }
                else if (nSouse == 2 && target == 0)
                {
                    arr.Add(new Vector3(-234, 167, 0));
                    arr.Add(new Vector3(0, -19, 0));
                    arr.Add(new Vector3(0, -180, 0));
                }
                else if (nSouse == 2 && target == 1)
                {
                    arr.Add(new Vector3(-224, 217, 0));
                    arr.Add(new Vector3(311, 227, 0));
                    arr.Add(new Vector3(0, -180, -50));
                }
            }
            else
            {
                if (nSouse == 0 && target == 1)
                {
                    arr.Add(new Vector3(-236, 42, 0));
                    arr.Add(new Vector3(333, 187, 0));
                    arr.Add(new Vector3(0, -180, -80));
                }
                else if (nSouse == 0 && target == 2)
                {
                    arr.Add(new Vector3(0, 0, 0));
                    arr.Add(new Vector3(-323, 185, 0));
                    arr.Add(new Vector3(0, 0, -80));
                }
                else if (nSouse == 1 && target == 0)
                {
                    arr.Add(new Vector3(245, 165, 0));
                    arr.Add(new Vector3(-318, 8, 0));
                    arr.Add(new Vector3(0, 0, -25));
                }
                else if (nSouse == 1 && target == 2)
                {
                    arr.Add(new Vector3(230, 197, 0));
                    arr.Add(new Vector3(-314, 230, 0));
                    arr.Add(new Vector3(0, 0, -41));
                }
                else if (nSouse == 2 && target == 0)
                {
                    arr.Add(new Vector3(-234, 167, 0));
                    arr.Add(new Vector3(0, -19, 0));
                    arr.Add(new Vector3(0, -180, 0));
                }
                else if (nSouse == 2 && target == 1)
                {
                    arr.Add(new Vector3(-224, 217, 0));
                    arr.Add(new Vector3(311, 227, 0));
                    arr.Add(new Vector3(0, -180, -50));
                }
            }
            return arr;
        }


        /// <summary>
        /// 播放否地主动画
        /// </summary>
        public virtual void Func_ChuaiDizhuAnmition(HeroInfo hinfo)
        {
            // Rejects seats outside 0 to 2, then builds marker names from both seats. Example:
            // source 1, target 2 places the effect at "start/chuaiPosi1_2" under chuaiTransVar[1]
            // and tweens it to "end/chuaiPosi1_2" under chuaiTransVar[2]. Any missing marker
            // throws and the catch ends the effect without running it.
            try
            {
                int nSouse = hinfo.Nsite;
                int target = hinfo.Targetsite;
                if (nSouse < 0 || nSouse > 2 || target < 0 || target > 2)
                    return;
                _chuaiAnmitionVar.SetActive(true);
                TweenPosition tween = _chuaiAnmitionVar.GetComponent<TweenPosition>();
                // Resetting the factor to 0 makes every call start from the beginning; world space
                // matches the world positions read from the markers.
                tween.tweenFactor = 0;
                tween.worldSpace = true;

                _chuaiAnmitionVar.transform.position = chuaiTransVar[nSouse].Find("start/chuaiPosi" + nSouse + "_" + target).position;

                tween.from = chuaiTransVar[nSouse].Find("start/chuaiPosi" + nSouse + "_" + target).position;
                tween.to = chuaiTransVar[target].Find("end/chuaiPosi" + nSouse + "_" + target).position;
                tween.PlayForward();
                // The effect takes the rotation of the end marker for the whole flight.
                _chuaiAnmitionVar.transform.rotation = chuaiTransVar[target].Find("end/chuaiPosi" + nSouse + "_" + target).rotation;

                // Schedules the sound and the target's hit reaction after the flight starts.
                Main.instance.StartCoroutine(Func_ChuaiFinish(target));
            }
            catch
            {
            }
        }

        public virtual IEnumerator Func_ChuaiFinish(int target)
        {
            // The sound plays 0.35 s after the start, and the target's hit animation plus hiding
            // of the effect follow at 0.5 s.
            yield return new WaitForSeconds(0.35f);
            GAJzdSoundHelper.instance.Func_PlayEffectSound("01");
            yield return new WaitForSeconds(0.15f);
            Func_PlayHeroInChuai(target);
            _chuaiAnmitionVar.SetActive(false);
        }

        /// <summary>
        /// Seat 0 has no card-count label and is skipped; other seats map to site - 1, so seat 1
        /// toggles slot 0 and seat 2 toggles slot 1. Works through the "last" child added in
        /// Func_InitUI.
        /// </summary>
        public virtual void Func_ShowBaoJingDeng(GADeskInfo dinfo)
        {
            int site = 0;
            if (dinfo.NsiteVar == 0)
            {
                return;
            }
            site = dinfo.NsiteVar - 1;
            if (site < _pokernumVar.Length)
            {
                _pokernumVar[site].transform.parent.Find("last").gameObject.SetActive(dinfo.ActicveVar);
            }
            return;
        }
        /// <summary>
        /// Disabling also sets the disabled tint to white at alpha 102 out of 255; enabling keeps
        /// whatever tint was set before.
        /// </summary>
        public virtual void Func_SetBtnInstertingActive(bool active)
        {
            Color32 color = new Color32();
            color.r = 255;
            color.g = 255;
            color.b = 255;
            if (!active)
            {
                color.a = 102;
                _btnIntertingVar.GetComponent<ButtonEvent>().DisableColor = color;
            }
            _btnIntertingVar.GetComponent<ButtonEvent>().isEnabled = active;
        }

        /// <summary>
        /// Shows the root and hides the three children named "0", "1" and "2", so only the child
        /// for the given seat shows once the coroutine runs.
        /// </summary>
        public virtual void Func_ShowHeiTao4(int site)
        {
            _heitao4AnmitationVar.SetActive(true);
            for (int n = 0; n < 3; n++)
            {
                _heitao4AnmitationVar.transform.Find("" + n).gameObject.SetActive(false);
            }
            Main.instance.StartCoroutine(Func_PlayHeiTao4Anmitation(site));
        }

        /// <summary>
        /// After half a second it sends a notification with a HeroInfo for the seat, so listeners
        /// react after the seat's animation has started.
        /// </summary>
        public IEnumerator Func_PlayHeiTao4Anmitation(int site)
        {
            _heitao4AnmitationVar.transform.Find("" + site).gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            GameFacade.Instance.SendNotification("JzdMenuMediatorshowintertinglabel", new HeroInfo(site, "我先出"));
        }
        /// <summary>
        /// Hides every seat child and the root; a missing child aborts without error.
        /// </summary>
        public void Func_SetHeitao4Hide()
        {
            try
            {
                for (int n = 0; n < 3; n++)
                {
                    _heitao4AnmitationVar.transform.Find("" + n).gameObject.SetActive(false);
                }
                _heitao4AnmitationVar.SetActive(false);
            }
            catch
            {
            }
        }
        /// <summary>
        /// 更新自己的金币
        /// </summary>
        public virtual void Func_UpdateMyBean()
        {
            // Reads the current amount from GameClient instead of taking a value, unlike
            // Func_SetMyGold.
            UILabel lab = _myGoldVar.GetComponent<UILabel>();
            Int32 num = RenvoVio.BaseCom.GameClient.GetMyCurMoney();
            lab.text = num.ToString();
        }
        /// <summary>
        /// 更新自己的螃蟹充值
        /// </summary>
        public virtual void Func_UpdateMyCrab()
        {
            // Reads PangXieVar from the PlayerProxy's MyInfo and writes it as text.
            PlayerProxy priceproxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            UILabel lab = _mypangxieVar.GetComponent<UILabel>();
            int num = priceproxy.MyInfo.PangXieVar;
            lab.text = num.ToString();
        }
        /// <summary>
        /// 初始化玩家牌卡的位置
        /// </summary>
        public virtual void Func_InitPlayerCardPosition()
        {
            // Passes the three card anchors in seat order to oncoordinateVar under the key
            // "playerCard", so list index equals seat index.
            List<Transform> _transformAry = new List<Transform>();
            _transformAry.Add(playercardpos0Var);
            _transformAry.Add(playercardpos1Var);
            _transformAry.Add(playercardpos2Var);
            oncoordinateVar("playerCard", _transformAry);
        }
        /// <summary>
        /// 初始化玩家点击的位置
        /// </summary>
        public virtual void Func_InitPlayerPropPosition()
        {
            // Same as Func_InitPlayerCardPosition, with the prop anchors and the key "PlayerProp".
            List<Transform> _transformAry = new List<Transform>();
            _transformAry.Add(playerPropPos0Var);
            _transformAry.Add(playerPropPos1Var);
            _transformAry.Add(playerPropPos2Var);
            oncoordinateVar("PlayerProp", _transformAry);

        }

        /// <summary>
        /// 显示玩家说话tips        
        /// </summary>
        public virtual void Func_ShowPlayerChattips(ChatInfo info)
        {
        }

        /// <summary>
        /// 设置坚钻的进度
        /// </summary>
        public virtual void Func_SetFtableJuShu()
        {
            _ftableJushuVar.SetActive(false);
        }

        /// <summary>
        /// 显示特殊的背景效果
        /// </summary>
        public virtual void Func_ShowSpecialBgEffect()
        {
        }
        /// <summary>
        /// 显示坚钻5人房的分数
        /// </summary>
        public virtual void Func_ShowJzdFiveFtableScore()
        {
        }
        /// <summary>
        /// 停止跟新时间
        /// </summary>
        public virtual void Func_StopUpdateTime()
        {
        }
        /// <summary>
        /// Refills chuaiTransVar from the three stored anchors, repeating the end of Func_InitUI,
        /// so it takes effect after a subclass reassigns those anchors.
        /// </summary>
        public virtual void Func_InitChuaiPosition()
        {
            chuaiTransVar[0] = chuaiPosi0Var;
            chuaiTransVar[1] = chuaiPosi1Var;
            chuaiTransVar[2] = chuaiPosi2Var;
        }
        /// <summary>
        /// 显示桌子Id
        /// </summary>
        public virtual void Func_ShowFriendRoomId()
        {
        }

    }
}
