/*
 * Builds the friend-room version of the five-seat desk view on top of GAJzdFiveDeskView.
 * Func_InitUI caches per-seat transforms under five screen anchors (center, rb, rt, lt, lb) for
 * card positions, prop positions and chat tips, and fills the room id, base score and round labels
 * from BaseCom.FriendTable. Seat index 0..4 follows that anchor order, and the same index selects
 * entries in _usernameVar, chatTipsVar and the position lists given to oncoordinateVar.
 * Func_InitUI has to run before the other overrides, because they read the transforms and the
 * default head texture that it caches.
 */
namespace VeltaVia
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using BaseCom = RenvoVio.BaseCom;
    using PelleVex;
    using VelneRel;
    using XLua;

    /// <summary>
    /// XLua's Hotfix attribute marks this type so its methods can be patched from Lua at runtime.
    /// </summary>
    [Hotfix]
    public class GAJzdFiveFriendTableDeskView : GAJzdFiveDeskView
    {
        public GAJzdFiveFriendTableDeskView(UIAsset asset)
            : base(asset)
        {
        }

        protected override void Func_InitView()
        {
            base.Func_InitView();
        }

        /// <summary>
        /// One chat bubble object per desk seat, indexed 0..4 and filled in Func_InitUI.
        /// </summary>
        private GameObject[] chatTipsVar;

        /// <summary>
        /// Card anchors for each seat. The digit is the seat index, and each anchor sits under a
        /// different screen anchor.
        /// </summary>
        private Transform playercardpos0Var;
        private Transform playercardpos1Var;
        private Transform playercardpos2Var;
        private Transform playercardpos3Var;
        private Transform playercardpos4Var;

        /// <summary>
        /// Prop anchors for each seat, found under each screen anchor's "chair" child.
        /// </summary>
        private Transform playerPropPos0Var;
        private Transform playerPropPos1Var;
        private Transform playerPropPos2Var;
        private Transform playerPropPos3Var;
        private Transform playerPropPos4Var;

        /// <summary>
        /// Default avatar texture, read from seat 1's wxImg at init. It is restored on any seat
        /// whose player has no usable image URL.
        /// </summary>
        private Texture _mWxHeadDeaufltVar;


        public override void Func_InitUI()
        {
            base.Func_InitUI();

            // The array size of 5 matches the five hard-coded chat tip lookups below.
            this.chatTipsVar = new GameObject[5];

            this._ftableJushuVar = this._anchorlbVar.Find("friendgamecount").gameObject;


            this.playercardpos0Var = this._anchorcenterVar.Find("playercardpos0");
            this.playercardpos1Var = this._anchorrbVar.Find("playercardpos1");
            this.playercardpos2Var = this._anchorrtVar.Find("playercardpos2");
            this.playercardpos3Var = this._anchorltVar.Find("playercardpos3");
            this.playercardpos4Var = this._anchorlbVar.Find("playercardpos4");

            this.playerPropPos0Var = this._anchorcenterVar.Find("chair/playerPropPos0");
            this.playerPropPos1Var = this._anchorrbVar.Find("chair/playerPropPos1");
            this.playerPropPos2Var = this._anchorrtVar.Find("chair/playerPropPos2");
            this.playerPropPos3Var = this._anchorltVar.Find("chair/playerPropPos3");
            this.playerPropPos4Var = this._anchorlbVar.Find("chair/playerPropPos4");

            // This is read before any Func_SetUsername call can replace a seat texture, so it
            // captures the prefab's own default head.
            this._mWxHeadDeaufltVar = this._usernameVar[1].transform.Find("wxImg").GetComponent<UITexture>().mainTexture;


            // Only seats 1 to 4 get head handlers; seat 0 is not wired here.
            UIEventListener.Get(_headVar[1]).onPress += this.Func_OnPressUserHead1;
            UIEventListener.Get(_headVar[2]).onPress += this.Func_OnPressUserHead2;
            UIEventListener.Get(_headVar[3]).onPress += this.Func_OnPressUserHead3;
            UIEventListener.Get(_headVar[4]).onPress += this.Func_OnPressUserHead4;

            // The wxImg/bg backdrop routes to the same seat handler as the head object, so
            // pressing either surface reaches onPressFTableHeadVar.
            UIEventListener.Get(_usernameVar[1].transform.Find("wxImg/bg").gameObject).onPress += this.Func_OnPressUserHead1;
            UIEventListener.Get(_usernameVar[2].transform.Find("wxImg/bg").gameObject).onPress += this.Func_OnPressUserHead2;
            UIEventListener.Get(_usernameVar[3].transform.Find("wxImg/bg").gameObject).onPress += this.Func_OnPressUserHead3;
            UIEventListener.Get(_usernameVar[4].transform.Find("wxImg/bg").gameObject).onPress += this.Func_OnPressUserHead4;


            chatTipsVar[0] = this._anchorcenterVar.Find("chattips").gameObject;
            chatTipsVar[1] = this._anchorrbVar.Find("chattips").gameObject;
            chatTipsVar[2] = this._anchorrtVar.Find("chattips").gameObject;
            chatTipsVar[3] = this._anchorltVar.Find("chattips").gameObject;
            chatTipsVar[4] = this._anchorlbVar.Find("chattips").gameObject;

            this._anchorrbVar.Find("scenelevel").GetComponent<UILabel>().text = string.Empty;

            // The caption text is looked up by id in GATextManager, and difennum shows
            // FriendTable's current base score.
            this._ftableJushuVar.transform.Find("difen").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("310020");

            this._ftableJushuVar.transform.Find("difennum").GetComponent<UILabel>().text = BaseCom.FriendTable.GetCurDifen().ToString();

            // Sets the room id once at init; Func_ShowFriendRoomId applies the same value again
            // later.
            this.baseParentVar.Find("Object/Label").GetComponent<UILabel>().text = BaseCom.FriendTable.GetCurFriendTableId();
        }

        /// <summary>
        /// The pressed flag and the object are ignored; each handler only passes its fixed seat
        /// number on.
        /// </summary>
        private void Func_OnPressUserHead1(GameObject go, bool pressed)
        {
            this.onPressFTableHeadVar(1);
        }

        private void Func_OnPressUserHead2(GameObject go, bool pressed)
        {
            this.onPressFTableHeadVar(2);
        }

        private void Func_OnPressUserHead3(GameObject go, bool pressed)
        {
            this.onPressFTableHeadVar(3);
        }
        private void Func_OnPressUserHead4(GameObject go, bool pressed)
        {
            this.onPressFTableHeadVar(4);
        }

        /// <summary>
        /// 设置朋友桌局数
        /// </summary>
        public override void Func_SetFtableJuShu()
        {
            // Shows the round group and fills it so it reads, for example, "3" and "/8" when
            // GetGameCount returns 3 and GetMaxGameCount returns 8.
            this._ftableJushuVar.SetActive(true);

            this._ftableJushuVar.transform.Find("Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("310006");

            this._ftableJushuVar.transform.Find("cur").GetComponent<UILabel>().text = BaseCom.FriendTable.GetGameCount().ToString();

            this._ftableJushuVar.transform.Find("total").GetComponent<UILabel>().text = "/"+BaseCom.FriendTable.GetMaxGameCount().ToString();
        }

        public override void Func_SetUsername(GADeskInfo dinfo)
        {
            base.Func_SetUsername(dinfo);

            // A negative seat means no desk seat, so only the base update applies.
            if (dinfo.NsiteVar >= 0)
            {
                // An empty username is treated as an empty seat, and both the avatar and the score
                // label are hidden.
                if (!string.IsNullOrEmpty(dinfo.UsernameVar))
                {
                    string murl = dinfo.UserimageVar;

                    // The string "-" counts the same as a missing URL and falls back to the cached
                    // default texture.
                    if (!string.IsNullOrEmpty(murl) && !murl.Equals("-"))
                    {
                        // Passes the wxImg object and the URL to GALoadWebTexture, with -1 and
                        // null as the remaining arguments.
                        GALoadWebTexture.InstanceVar.Func_LoadTexture2D(this._usernameVar[dinfo.NsiteVar].transform.Find("wxImg").gameObject, murl, -1, null);
                    }
                    else
                    {
                        this._usernameVar[dinfo.NsiteVar].transform.Find("wxImg").GetComponent<UITexture>().mainTexture = this._mWxHeadDeaufltVar;
                    }

                    // The owner marker (wxImg/Sprite) is shown only on the seat that
                    // GetRoomOwnerSite reports.
                    if (BaseCom.FriendTable.GetRoomOwnerSite() == dinfo.NsiteVar)
                    {
                        this._usernameVar[dinfo.NsiteVar].transform.Find("wxImg/Sprite").gameObject.SetActive(true);
                    }
                    else
                    {
                        this._usernameVar[dinfo.NsiteVar].transform.Find("wxImg/Sprite").gameObject.SetActive(false);
                    }


                    this._usernameVar[dinfo.NsiteVar].transform.Find("wxImg").gameObject.SetActive(true);
                }
                else
                {
                    this._usernameVar[dinfo.NsiteVar].transform.Find("wxImg").gameObject.SetActive(false);
                    this._usernameVar[dinfo.NsiteVar].transform.Find("uid").gameObject.SetActive(false);
                }

            }


        }

        /// <summary>
        /// The list order must be seat 0..4, because the position in the list stands for the seat
        /// in what is handed to oncoordinateVar under the "playerCard" key.
        /// </summary>
        public override void Func_InitPlayerCardPosition()
        {
            List<Transform> mcardposlist = new List<Transform>();

            mcardposlist.Add(this.playercardpos0Var);
            mcardposlist.Add(this.playercardpos1Var);
            mcardposlist.Add(this.playercardpos2Var);
            mcardposlist.Add(this.playercardpos3Var);
            mcardposlist.Add(this.playercardpos4Var);

            this.oncoordinateVar("playerCard", mcardposlist);
        }

        /// <summary>
        /// Same seat-ordered list as the card positions, passed under the "PlayerProp" key.
        /// </summary>
        public override void Func_InitPlayerPropPosition()
        {
            List<Transform> mcardposlist = new List<Transform>();

            mcardposlist.Add(this.playerPropPos0Var);
            mcardposlist.Add(this.playerPropPos1Var);
            mcardposlist.Add(this.playerPropPos2Var);
            mcardposlist.Add(this.playerPropPos3Var);
            mcardposlist.Add(this.playerPropPos4Var);

            this.oncoordinateVar("PlayerProp", mcardposlist);
        }

        public override void Func_ShowJzdFiveFtableScore()
        {
            // Loops over SiteCountVar seats, so _usernameVar must have an entry for every seat
            // index below that count.
            for (int i = 0; i < this.jzdproxyVar.SiteCountVar; i++)
            {
                BaseCom.TableSite tabsite = BaseCom.FriendTable.GetTableSiteByDSite(i);

                this._usernameVar[i].transform.Find("uid").gameObject.SetActive(true);

                if (tabsite != null)
                {
                    // A plus sign is added only for positive money, for example 5 gives "+5". Zero
                    // gives "0", and -3 gives "-3" because ToString supplies the minus sign.
                    string numstr = "+";

                    if (tabsite.getCurMoney() > 0)
                    {
                        numstr = "+";
                    }
                    else
                    {
                        numstr = string.Empty;
                    }

                    this._usernameVar[i].transform.Find("uid").GetComponent<UILabel>().text = numstr + tabsite.getCurMoney().ToString();
                }
                else
                {
                    // A seat with no TableSite keeps a visible but blank score label.
                    this._usernameVar[i].transform.Find("uid").GetComponent<UILabel>().text = string.Empty;
                }

            }
        }

        /// <summary>
        /// 显示聊天信息
        /// </summary>
        public override void Func_ShowPlayerChattips(ChatInfo info)
        {
            // The sender uid is converted to int to find the desk seat on the current game table.
            // A result of -1 means the sender is not seated, and nothing is shown.
            int mgoUid = System.Convert.ToInt32(info.uid);
            int mtime = info.length;

            BaseCom.GameTable mtable = RenvoVio.GameHall.TableMessageEvent.m_gameTable;

            int site = mtable.getUserDSiteByUID(mgoUid);

            if (site != -1)
            {

                // The tip shows info.length, and the same value becomes the DelayHideTip delay. A
                // length of 4, for example, shows "4" and sets delaytime to 4.
                this.chatTipsVar[site].transform.Find("time").gameObject.SetActive(true);
                this.chatTipsVar[site].transform.Find("time").GetComponent<UILabel>().text = mtime.ToString();

                // DelayHideTip is added only the first time; later messages reuse it and only
                // reset delaytime.
                if (this.chatTipsVar[site].GetComponent<DelayHideTip>() == null)
                {
                    this.chatTipsVar[site].gameObject.AddComponent<DelayHideTip>();
                }

                this.chatTipsVar[site].GetComponent<DelayHideTip>().delaytime = mtime;

                // The tip is activated after its delay is set.
                this.chatTipsVar[site].SetActive(true);
            }


        }

        private void Func_TimeFinish(GameObject go)
        {
            go.SetActive(false);
        }

        public override void Func_ShowFriendRoomId()
        {
            // When no view exists yet, the call does nothing.
            if (this._view != null)
            {
                this.baseParentVar.Find("Object/Label").GetComponent<UILabel>().text = BaseCom.FriendTable.GetCurFriendTableId();
            }
        }

    }
}
