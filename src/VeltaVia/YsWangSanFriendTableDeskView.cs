/*
 * Specializes the seat-based desk view for a friend-table game. Once the base UI exists, it caches
 * per-seat anchors found under baseParentVar by fixed child paths and wires avatar presses on
 * seats 1 to 3 to onPressFTableHeadVar. It fills labels from RenvoVio.BaseCom.FriendTable: the
 * base score, the room id and the round counter. Func_InitUI must run before the other overrides,
 * because they read the transforms, chat tips and default avatar texture it stores. chatTips holds
 * exactly four entries, so every seat index used with it must be 0 to 3.
 */
using UnityEngine;
using System;

namespace VeltaVia
{
    public class YsWangSanFriendTableDeskView : YsWangSanDeskView
    {
        /// <summary>
        /// One chat bubble per seat, indexed by seat 0 to 3; all start hidden and are shown one at
        /// a time by Func_ShowPlayerChattips.
        /// </summary>
        private GameObject[] chatTips;
        /// <summary>
        /// Card anchors per seat, handed in seat order to oncoordinateVar by
        /// Func_InitPlayerCardPosition.
        /// </summary>
        private Transform playercardpos0;
        private Transform playercardpos1;
        private Transform playercardpos2;
        private Transform playercardpos3;
        private Transform playercardpos4;

        /// <summary>
        /// Anchors under each seat's chair node, handed in seat order to oncoordinateVar by
        /// Func_InitPlayerPropPosition.
        /// </summary>
        private Transform playerPropPos0;
        private Transform playerPropPos1;
        private Transform playerPropPos2;
        private Transform playerPropPos3;
        private Transform playerPropPos4;
        /// <summary>
        /// Avatar texture taken from seat 1 at init, before any web image replaces it;
        /// Func_SetUsername puts it back on a seat whose image URL is empty or "-".
        /// </summary>
        private Texture _mWxHeadDeauflt;

        public YsWangSanFriendTableDeskView(PelleVex.UIAsset asset)
            : base(asset)
        {
        }

        protected override void Func_InitView()
        {
            base.Func_InitView();
        }

        #region 初始化
        /// <summary>
        /// Base setup runs first because baseParentVar, _usernameVar and _headVar are read right
        /// after it; each Find uses a fixed path, so a renamed child leaves Find returning null and
        /// the following .gameObject or GetComponent call throws.
        /// </summary>
        public override void Func_InitUI()
        {
            base.Func_InitUI();
            chatTips = new GameObject[4];
            // The round counter panel sits under seat 3's node; Func_SetFtableJuShu later shows it
            // and fills it.
            _ftableJushuVar = baseParentVar.Find("3/friendgamecount").gameObject;
            playercardpos0 = baseParentVar.Find("0/playercardpos0");
            playercardpos1 = baseParentVar.Find("1/playercardpos1");
            playercardpos2 = baseParentVar.Find("2/playercardpos2");
            playercardpos3 = baseParentVar.Find("3/playercardpos3");

            playerPropPos0 = baseParentVar.Find("0/chair/playerPropPos0");
            playerPropPos1 = baseParentVar.Find("1/chair/playerPropPos1");
            playerPropPos2 = baseParentVar.Find("2/chair/playerPropPos2");
            playerPropPos3 = baseParentVar.Find("3/chair/playerPropPos3");
            // Read here, before Func_SetUsername can load a web image into this texture, so the
            // stock avatar can be restored later.
            _mWxHeadDeauflt = _usernameVar[1].transform.Find("wxImg").GetComponent<UITexture>().mainTexture;
            // Seat 0 gets no press handler; seats 1 to 3 react on both the head object and the
            // avatar background, and both routes pass the same seat number.
            UIEventListener.Get(_headVar[1]).onPress += OnPressUserHead1;
            UIEventListener.Get(_headVar[2]).onPress += OnPressUserHead2;
            UIEventListener.Get(_headVar[3]).onPress += OnPressUserHead3;

            UIEventListener.Get(_usernameVar[1].transform.Find("wxImg/bg").gameObject).onPress += OnPressUserHead1;
            UIEventListener.Get(_usernameVar[2].transform.Find("wxImg/bg").gameObject).onPress += OnPressUserHead2;
            UIEventListener.Get(_usernameVar[3].transform.Find("wxImg/bg").gameObject).onPress += OnPressUserHead3;

            chatTips[0] = baseParentVar.Find("0/chattips").gameObject;
            chatTips[1] = baseParentVar.Find("1/chattips").gameObject;
            chatTips[2] = baseParentVar.Find("2/chattips").gameObject;
            chatTips[3] = baseParentVar.Find("3/chattips").gameObject;

            // Hidden at start; a bubble is shown only when a voice message arrives for that seat.
            for (int i = 0; i < chatTips.Length; i++)
            {
                chatTips[i].gameObject.SetActive(false);
            }

            //底分
            _ftableJushuVar.transform.Find("difen").GetComponent<UILabel>().text = PelleVex.GATextManager.Instance.GetByID("310020");

            var difennum = _ftableJushuVar.transform.Find("difennum").GetComponent<UILabel>();
            // Base score and room id are written once here; Func_ShowFriendRoomId can rewrite the
            // room id later.
            var difen = RenvoVio.BaseCom.FriendTable.GetCurDifen();
            difennum.text = difen.ToString();


            //房间号
            var friendId = baseParentVar.Find("Object/Label").GetComponent<UILabel>();
            friendId.text = RenvoVio.BaseCom.FriendTable.GetCurFriendTableId();
        }
        #endregion
        #region 事件方法
        /// <summary>
        /// The pressed flag is ignored, so a touch calls onPressFTableHeadVar on press and again on
        /// release.
        /// </summary>
        private void OnPressUserHead1(GameObject go, bool pressed)
        {
            onPressFTableHeadVar(1);
        }

        private void OnPressUserHead2(GameObject go, bool pressed)
        {
            onPressFTableHeadVar(2);
        }

        private void OnPressUserHead3(GameObject go, bool pressed)
        {
            onPressFTableHeadVar(3);
        }
        private void OnPressUserHead4(GameObject go, bool pressed)
        {
            onPressFTableHeadVar(4);
        }
        #endregion

        /// <summary>
        /// Splits the counter over two labels: GetGameCount 3 and GetMaxGameCount 8 show as "3" and
        /// "/8".
        /// </summary>
        public override void Func_SetFtableJuShu()
        {
            _ftableJushuVar.SetActive(true);
            _ftableJushuVar.transform.Find("Label").GetComponent<UILabel>().text = PelleVex.GATextManager.Instance.GetByID("310006");

            _ftableJushuVar.transform.Find("cur").GetComponent<UILabel>().text = RenvoVio.BaseCom.FriendTable.GetGameCount().ToString();
            _ftableJushuVar.transform.Find("total").GetComponent<UILabel>().text = "/" + RenvoVio.BaseCom.FriendTable.GetMaxGameCount();
        }

        /// <summary>
        /// A negative NsiteVar skips everything after the base call. For a named seat, the avatar
        /// comes from UserimageVar, or from the default texture when the URL is empty or "-". The
        /// owner marker shows only on the seat equal to GetRoomOwnerSite. An empty name hides both
        /// the avatar and the uid label.
        /// </summary>
        public override void Func_SetUsername(VelneRel.GADeskInfo dinfo)
        {
            base.Func_SetUsername(dinfo);
            if (dinfo.NsiteVar >= 0)
            {
                if (!string.IsNullOrEmpty(dinfo.UsernameVar))
                {
                    var url = dinfo.UserimageVar;
                    if (!string.IsNullOrEmpty(url) && !url.Equals("-"))
                    {
                        // The loader receives the wxImg object itself, not its UITexture, together
                        // with the URL.
                        GALoadWebTexture.InstanceVar.Func_LoadTexture2D(_usernameVar[dinfo.NsiteVar].transform.Find("wxImg").gameObject, url, -1, null);
                    }
                    else
                    {
                        _usernameVar[dinfo.NsiteVar].transform.Find("wxImg").GetComponent<UITexture>().mainTexture = _mWxHeadDeauflt;
                    }

                    if (RenvoVio.BaseCom.FriendTable.GetRoomOwnerSite() == dinfo.NsiteVar)
                    {
                        _usernameVar[dinfo.NsiteVar].transform.Find("wxImg/Sprite").gameObject.SetActive(true);
                    }
                    else
                    {
                        _usernameVar[dinfo.NsiteVar].transform.Find("wxImg/Sprite").gameObject.SetActive(false);
                    }

                    _usernameVar[dinfo.NsiteVar].transform.Find("wxImg").gameObject.SetActive(true);
                }
                else
                {
                    _usernameVar[dinfo.NsiteVar].transform.Find("wxImg").gameObject.SetActive(false);
                    _usernameVar[dinfo.NsiteVar].transform.Find("uid").gameObject.SetActive(false);
                }
            }
        }


        /// <summary>
        /// Only seats 0 to 3 are listed; list order is the seat order oncoordinateVar receives
        /// under "playerCard".
        /// </summary>
        public override void Func_InitPlayerCardPosition()
        {
            var pint = new System.Collections.Generic.List<Transform>();
            pint.Add(playercardpos0);
            pint.Add(playercardpos1);
            pint.Add(playercardpos2);
            pint.Add(playercardpos3);
            oncoordinateVar("playerCard", pint);
        }

        /// <summary>
        /// Same seat order as the card anchors, registered under "PlayerProp".
        /// </summary>
        public override void Func_InitPlayerPropPosition()
        {
            var pint = new System.Collections.Generic.List<Transform>();
            pint.Add(playerPropPos0);
            pint.Add(playerPropPos1);
            pint.Add(playerPropPos2);
            pint.Add(playerPropPos3);
            oncoordinateVar("PlayerProp", pint);
        }

        /// <summary>
        /// Reuses each seat's uid label to show the score. A positive value gets a leading "+";
        /// zero and negatives are shown as they are. For example, 15 shows "+15", -7 shows "-7" and
        /// 0 shows "0". A seat with no table site gets an empty but visible label.
        /// </summary>
        public override void Func_ShowJzdFiveFtableScore()
        {
            for (int i = 0; i < jzdproxyVar.SiteCountVar; i++)
            {
                var tableSite = RenvoVio.BaseCom.FriendTable.GetTableSiteByDSite(i);
                _usernameVar[i].transform.Find("uid").gameObject.SetActive(true);
                var label = _usernameVar[i].transform.Find("uid").GetComponent<UILabel>();
                if (tableSite != null)
                {
                    string plus = "+";
                    if (tableSite.getCurMoney() > 0)
                    {
                        plus = "+";
                    }
                    else
                    {
                        plus = string.Empty;
                    }

                    label.text = plus + tableSite.getCurMoney();

                }
                else
                {
                    label.text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Maps the sender uid to a seat through the game table and ignores a uid with no seat
        /// (-1). It then writes the message length to the bubble's time label and to DelayHideTip's
        /// delay, and shows the bubble. DelayHideTip is added only once per bubble and reused by
        /// later messages. Convert.ToInt32 throws when uid is not numeric.
        /// </summary>
        public override void Func_ShowPlayerChattips(VelneRel.ChatInfo info)
        {
            var uid = Convert.ToInt32(info.uid);
            var length = info.length;
            var table = RenvoVio.GameHall.TableMessageEvent.m_gameTable;

            var dSite = table.getUserDSiteByUID(uid);
            if (dSite != -1)
            {
                this.chatTips[dSite].transform.Find("time").gameObject.SetActive(true);
                this.chatTips[dSite].transform.Find("time").GetComponent<UILabel>().text = length.ToString();
                if (this.chatTips[dSite].GetComponent<DelayHideTip>() == null)
                {
                    this.chatTips[dSite].gameObject.AddComponent<DelayHideTip>();
                }
                this.chatTips[dSite].GetComponent<DelayHideTip>().delaytime = length;
                this.chatTips[dSite].gameObject.SetActive(true);
            }
        }

        private void TimeFinish(GameObject go)
        {
            go.SetActive(false);
        }
        /// <summary>
        /// Rewrites the room id only when _view is set, so a call before the view exists does
        /// nothing.
        /// </summary>
        public override void Func_ShowFriendRoomId()
        {
            if (_view != null)
            {
                //房间号
                var friendId = baseParentVar.Find("Object/Label").GetComponent<UILabel>();
                friendId.text = RenvoVio.BaseCom.FriendTable.GetCurFriendTableId();
            }
        }
    }
}
