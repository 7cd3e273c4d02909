/*
 * Base for Jzd tables with four or five seats. It sizes every per-seat array of GAJzdDeskBaseView
 * to the seat count and fills them from per-seat root objects. Func_InitUI must run first: it sets
 * baseParentVar from Func_GetLayout, then reads the roots from Func_GetSeatRoots. Every other
 * method indexes the arrays it builds and bounds seat numbers by SeatCount. Seat 0 is the local
 * player, and only seats 1 and up get card-count labels and warning lights.
 */
using System.Collections.Generic;
using PelleVex;
using UnityEngine;
using VelneRel;

namespace VeltaVia
{
    /// <summary>
    /// A Jzd table of more than three seats (four: JzdFourDeskView and YsWangSanDeskView, five:
    /// GAJzdFiveDeskView). Each seat has a root object holding the same children as the three-seat
    /// table's anchors; Func_GetSeatRoots names them, seat 0 (the local player) first, then in
    /// turn order. The seat arrays of the base are sized to the seat count and the base's
    /// three-seat checks are widened to it.
    /// </summary>
    public abstract class GAJzdSeatsDeskView : GAJzdDeskBaseView
    {
        /// <summary>
        /// One root per seat, seat 0 first. Its length is the seat count for the whole view.
        /// </summary>
        protected Transform[] _seatRootVar;
        protected Transform[] playercardposVar;
        protected Transform[] playerPropPosVar;

        protected GAJzdSeatsDeskView(UIAsset asset) : base(asset)
        {
        }

        /// <summary>The layout object of this table (fourPeopleVar or fivePeopleVar).</summary>
        protected abstract Transform Func_GetLayout();

        /// <summary>The root of each seat under baseParentVar, seat 0 first.</summary>
        protected abstract Transform[] Func_GetSeatRoots();

        /// <summary>
        /// Reads _seatRootVar, so it is only valid after Func_InitUI has run.
        /// </summary>
        protected int SeatCount
        {
            get { return _seatRootVar.Length; }
        }

        private bool IsSeat(int site)
        {
            return site >= 0 && site < SeatCount;
        }

        public override void Func_InitUI()
        {
            // The layout must be set before the seat roots are fetched, because the roots live
            // under baseParentVar.
            baseParentVar = Func_GetLayout();
            _seatRootVar = Func_GetSeatRoots();
            int n = _seatRootVar.Length;
            manArmVar = new GameObject[n];
            lefthandcardVar = new GameObject[n];
            _manVar = new GameObject[n];
            _dizhuIconVar = new GameObject[n];
            _chuaiIconVar = new GameObject[n];
            // One shorter than the seat count because seat 0 has no card-count label or warning
            // light. Seat k's label sits at index k-1, so with five seats there are labels 0 to 3
            // for seats 1 to 4.
            _pokernumVar = new UILabel[n - 1];
            _zuodianVar = new GameObject[n];
            _usernameVar = new GameObject[n];
            _shinePatentVar = new Transform[n];
            _chairVar = new Transform[n];
            _headVar = new GameObject[n];
            _headAnimitationVar = new GameObject[n];
            _baojingdengVar = new GameObject[n - 1];
            _stoneVar = new GameObject[n];
            chuaiTransVar = new Transform[n];
            playercardposVar = new Transform[n];
            playerPropPosVar = new Transform[n];

            // Seat 0's root also serves as the left-bottom anchor that the local player's widgets
            // below are read from.
            _anchorleftbottomVar = _seatRootVar[0];
            _anchorleftbottomVar.Find("pangxie/icon").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_01");
            for (int i = 0; i < n; i++)
            {
                Transform seat = _seatRootVar[i];
                _manVar[i] = seat.Find("chair/man").gameObject;
                _manVar[i].SetActive(i == 0);
                _chairVar[i] = seat.Find("chair");
                _zuodianVar[i] = _chairVar[i].gameObject;
                _headVar[i] = seat.Find("chair/man/headobj/head").gameObject;
                _headAnimitationVar[i] = seat.Find("chair/man/headobj").gameObject;
                _headVar[i].GetComponent<Animator>().enabled = false;
                RentaVelBar.HeadAnimation head = _headVar[i].AddComponent<RentaVelBar.HeadAnimation>();
                // The local seat gets { 0, 0, 30 } and every other seat gets { 0, -30, 30 }.
                head.Init(i, _headVar[i], i == 0 ? new float[] { 0, 0, 30 } : new float[] { 0, -30, 30 });
                manArmVar[i] = seat.Find("chair/man/ddz").gameObject;
                lefthandcardVar[i] = manArmVar[i].transform.Find("Dummy01/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm/Bip01 L Hand/Plane01/").gameObject;
                _dizhuIconVar[i] = seat.Find("dizhupan/dizhu").gameObject;
                _dizhuIconVar[i].SetActive(false);
                _chuaiIconVar[i] = seat.Find("chuai").gameObject;
                _chuaiIconVar[i].SetActive(false);
                _stoneVar[i] = seat.Find("chair/stone").gameObject;
                _stoneVar[i].SetActive(false);
                _usernameVar[i] = seat.Find("name").gameObject;
                _usernameVar[i].GetComponent<UILabel>().text = string.Empty;
                _usernameVar[i].transform.Find("uid").GetComponent<UILabel>().text = string.Empty;
                _shinePatentVar[i] = seat.Find("chair/shine");
                chuaiTransVar[i] = seat.Find("chair/chuaiPosi");
                // Names carry the seat index, so seat 3 looks for "playercardpos3" under its own
                // root.
                playercardposVar[i] = seat.Find("playercardpos" + i);
                // The local seat's prop point sits under the chair, while the others sit under the
                // seated man.
                playerPropPosVar[i] = seat.Find(i == 0 ? "chair/playerPropPos0" : "chair/man/playerPropPos" + i);
                if (i > 0)
                {
                    _pokernumVar[i - 1] = seat.Find("pokernum/Label").GetComponent<UILabel>();
                    _pokernumVar[i - 1].text = string.Empty;
                    _baojingdengVar[i - 1] = seat.Find("jingdeng/jingao").gameObject;
                }
            }
            // Seats 0 to 3 are read unconditionally, so the view needs at least four seat roots.
            // Four seats leave chuaiPosi4Var null, and five seats fill it.
            chuaiPosi0Var = chuaiTransVar[0];
            chuaiPosi1Var = chuaiTransVar[1];
            chuaiPosi2Var = chuaiTransVar[2];
            chuaiPosi3Var = chuaiTransVar[3];
            chuaiPosi4Var = n > 4 ? chuaiTransVar[4] : null;

            _tipsMymoneyInfoVar = _anchorleftbottomVar.Find("tips").gameObject;
            _tipsMymoneyInfoVar.SetActive(false);
            _champininfoVar = _anchorleftbottomVar.Find("champininfo").gameObject;
            _champininfoVar.SetActive(false);
            _myGoldVar = _anchorleftbottomVar.Find("gold/Label").gameObject;
            _myGoldVar.transform.parent.gameObject.SetActive(false);
            _mypangxieVar = _anchorleftbottomVar.Find("pangxie/Label").gameObject;
            _mypangxieVar.transform.parent.gameObject.SetActive(false);
            _myHeadVar = _headVar[0];
            _btnIntertingVar = _anchorleftbottomVar.Find("btninsterting").gameObject;
            ButtonEvent butt = ButtonEvent.Get(_btnIntertingVar);
            butt.SetPlayTweenFinishCallBack(Func_Onpress);
            butt.IsPressTruePlaySound = false;
            _myShineVar = _anchorleftbottomVar.Find("myshine").gameObject;
            _myShineVar.SetActive(false);

            _shineVar = commonVar.Find("shineAnimition").gameObject;
            _changeEffectVar = commonVar.Find("change_effect").gameObject;
            _chuaiAnmitionVar = commonVar.Find("chuaiAnim").gameObject;
            _chuaiAnmitionVar.SetActive(false);

            // The round-count widget sits under the last seat's root.
            _ftableJushuVar = _seatRootVar[n - 1].Find("friendgamecount").gameObject;
            _ftableJushuVar.SetActive(false);
            _heitao4AnmitationVar = baseParentVar.Find("s_4").gameObject;
            _heitao4AnmitationVar.SetActive(false);

            lastCardBaojingVar = commonVar.Find("shengyupaishu_effect").gameObject;
            lastCardBaojingVar.SetActive(false);
            // Each card-count label's parent gets one copy of the last-cards effect named "last".
            // The name check keeps a repeated Func_InitUI from adding a second copy.
            foreach (UILabel label in _pokernumVar)
            {
                if (label.transform.parent.Find("last") == null)
                {
                    GameObject last = NGUITools.AddChild(label.transform.parent.gameObject, lastCardBaojingVar);
                    last.name = "last";
                }
            }
            baseParentVar.gameObject.SetActive(true);

            if (GAJzdChangeHeroScript.Instance != null)
            {
                GAJzdChangeHeroScript.Instance.Func_Set(this);
            }
        }

        public override void Func_ShowDeskHuabian(int index)
        {
            // Stones are hidden on every seat. The optional "huabian" trim is hidden only on seats
            // 1 and up, and the index argument plays no part.
            foreach (GameObject stone in _stoneVar)
            {
                stone.SetActive(false);
            }
            for (int i = 1; i < SeatCount; i++)
            {
                Transform huabian = _seatRootVar[i].Find("chair/huabian");
                if (huabian != null)
                {
                    huabian.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>Card counts by label (seat minus one); a number for a seat without a label is dropped.</summary>
        public override void Func_SetPokerNum(GADeskInfo dinfo)
        {
            // The bound is the label count, n-1, not SeatCount. With five seats only NsiteVar 0 to
            // 3 reach the base.
            if (dinfo.NsiteVar >= 0 && dinfo.NsiteVar < _pokernumVar.Length)
            {
                base.Func_SetPokerNum(dinfo);
            }
        }

        public override void Func_SetManActive(GADeskInfo dinfo)
        {
            if (IsSeat(dinfo.NsiteVar))
            {
                _manVar[dinfo.NsiteVar].SetActive(dinfo.ActicveVar);
            }
        }

        public override void Func_SetDizhuIconActive(GADeskInfo dinfo)
        {
            if (!IsSeat(dinfo.NsiteVar))
            {
                return;
            }
            // All icons are hidden first, so at most one is shown. It appears only when the given
            // seat is the proxy's dizhu seat and the info asks for it to be active.
            Func_SetAllDizhuIconHide();
            _dizhuIconVar[dinfo.NsiteVar].SetActive(dinfo.ActicveVar && dinfo.NsiteVar == jzdproxyVar.NDizhuSiteVar);
        }

        public override void Func_SetAllDizhuIconHide()
        {
            foreach (GameObject icon in _dizhuIconVar)
            {
                icon.SetActive(false);
            }
        }

        public override void Func_SetEventIconActive(GADeskInfo dinfo)
        {
            if (!IsSeat(dinfo.NsiteVar))
            {
                return;
            }
            _chuaiIconVar[dinfo.NsiteVar].SetActive(dinfo.ActicveVar);
            // ChuaiTypeVar 0 picks the kick sprite, and any other value picks the counter-kick
            // sprite.
            _chuaiIconVar[dinfo.NsiteVar].GetComponent<UISprite>().spriteName = dinfo.ChuaiTypeVar == 0 ? "踹" : "反踹";
        }

        public override void Func_SetShineActive(GADeskInfo dinfo)
        {
            if (!IsSeat(dinfo.NsiteVar))
            {
                return;
            }
            // The shared shine moves under the seat's shine anchor even for seat 0, but there it
            // stays hidden. The local player's glow is the separate _myShineVar.
            _shineVar.SetActive(dinfo.ActicveVar && dinfo.NsiteVar != 0);
            _shineVar.transform.parent = _shinePatentVar[dinfo.NsiteVar];
            _shineVar.transform.localPosition = Vector3.zero;
            _myShineVar.SetActive(dinfo.ActicveVar && dinfo.NsiteVar == 0);
        }

        public override void Func_SetUsername(GADeskInfo dinfo)
        {
            if (!IsSeat(dinfo.NsiteVar))
            {
                return;
            }
            _usernameVar[dinfo.NsiteVar].GetComponent<UILabel>().text = dinfo.UsernameVar;
            _usernameVar[dinfo.NsiteVar].transform.Find("uid").gameObject.SetActive(false);
        }

        public override void Func_SetHeroHeroNoAnmation(int site)
        {
            if (GAJzdChangeHeroScript.Instance != null)
            {
                GAJzdChangeHeroScript.Instance.Func_StopWaitheadScale();
            }
            for (int k = 0; k < SeatCount; k++)
            {
                UISprite head = _headVar[k].GetComponent<UISprite>();
                // Exactly one seat gets the highlighted "ddz-513" head, or none if site is out of
                // range. Every seat's overlay sprite is set to near-zero alpha.
                head.spriteName = k == site ? "ddz-513" : "ddz-512";
                _headVar[k].transform.Find("Sprite").GetComponent<UISprite>().alpha = 0.01f;
                head.MakePixelPerfect();
            }
        }

        /// <summary>The kick flies from seat to target between the "chuaiPosi" markers of the two seats.</summary>
        public override void Func_ChuaiDizhuAnmition(HeroInfo hinfo)
        {
            int from = hinfo.Nsite;
            int target = hinfo.Targetsite;
            if (!IsSeat(from) || !IsSeat(target))
            {
                return;
            }
            _chuaiAnmitionVar.SetActive(true);
            TweenPosition tween = _chuaiAnmitionVar.GetComponent<TweenPosition>();
            tween.tweenFactor = 0;
            tween.worldSpace = true;
            // Markers are named by both seats: a kick from 1 to 3 starts at seat 1's
            // "start/chuaiPosi1_3" and ends at seat 3's "end/chuaiPosi1_3". If either marker is
            // missing, Find returns null and .position throws.
            Transform start = chuaiTransVar[from].Find("start/chuaiPosi" + from + "_" + target);
            Transform end = chuaiTransVar[target].Find("end/chuaiPosi" + from + "_" + target);
            _chuaiAnmitionVar.transform.position = start.position;
            tween.from = start.position;
            tween.to = end.position;
            tween.PlayForward();
            // The sprite takes the end marker's rotation at once, while only its position is
            // tweened.
            _chuaiAnmitionVar.transform.rotation = end.rotation;
            Main.instance.StartCoroutine(Func_ChuaiFinish(target));
        }

        public override void Func_ShowHeiTao4(int site)
        {
            _heitao4AnmitationVar.SetActive(true);
            // Hides the children named "0" up to SeatCount-1 before the coroutine for the chosen
            // seat runs. An out-of-range site leaves the effect active with every child hidden.
            for (int n = 0; n < SeatCount; n++)
            {
                _heitao4AnmitationVar.transform.Find(n.ToString()).gameObject.SetActive(false);
            }
            if (IsSeat(site))
            {
                Main.instance.StartCoroutine(Func_PlayHeiTao4Anmitation(site));
            }
        }

        public override void Func_InitPlayerCardPosition()
        {
            // The list is copied in seat order, seat 0 first, so entry k belongs to seat k.
            oncoordinateVar("playerCard", new List<Transform>(playercardposVar));
        }

        public override void Func_InitPlayerPropPosition()
        {
            oncoordinateVar("PlayerProp", new List<Transform>(playerPropPosVar));
        }

        public override void Func_InitChuaiPosition()
        {
            for (int i = 0; i < SeatCount; i++)
            {
                // Re-reads the same "chair/chuaiPosi" points that Func_InitUI stored, and it needs
                // _seatRootVar to be set already.
                chuaiTransVar[i] = _seatRootVar[i].Find("chair/chuaiPosi");
            }
        }
    }
}
