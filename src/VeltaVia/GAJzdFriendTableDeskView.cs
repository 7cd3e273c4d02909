/*
 * Drives the three-seat Jzd friend-room table: it sets up each seat's name, uid label, head image
 * and chat bubble. It fills seats from GADeskInfo by seat index 0 to 2. Live room data comes from
 * FriendTable: the owner seat, running scores, round counts and room id. Func_InitUI must run
 * first, because the other methods rely on the _usernameVar, chatTipsVar and default head texture
 * it stores.
 */
using System;
using PelleVex;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using UnityEngine;
using VelneRel;

namespace VeltaVia
{
    /// <summary>
    /// The three-seat Jzd table of a friend room: the three-seat table built on the friend-room
    /// layout, with head images, room owner badge, each seat's running score, round count, room
    /// number and voice chat bubbles.
    /// </summary>
    public class GAJzdFriendTableDeskView : GAJzdDeskBaseView
    {
        private Transform[] chatTipsVar = new Transform[3];
        private Texture _mWxHeadDeaufltVar;

        public GAJzdFriendTableDeskView(UIAsset asset) : base(asset)
        {
        }

        public override void Func_InitUI()
        {
            // The friend-table layout is assigned before base.Func_InitUI so that the base setup
            // works on threePeopleFTableVar and not on the plain table.
            threePeopleVar = threePeopleFTableVar;
            base.Func_InitUI();
            // Array order fixes the seat indexes used by every method here: 0 is the left-bottom
            // anchor (the local player), 1 is the right-top and 2 is the left-top.
            Transform[] seats = new Transform[] { _anchorleftbottomVar, _anchorrtVar, _anchorltVar };
            for (int i = 0; i < seats.Length; i++)
            {
                _usernameVar[i] = seats[i].Find("userinfo").gameObject;
                _usernameVar[i].transform.Find("name").GetComponent<UILabel>().text = string.Empty;
                _usernameVar[i].transform.Find("uid").GetComponent<UILabel>().text = string.Empty;
                // Only the local seat shows a head image at start. The others appear once
                // Func_SetUsername gets a name for them.
                _usernameVar[i].transform.Find("wxImg").gameObject.SetActive(i == 0);
                chatTipsVar[i] = seats[i].Find("chattips");
                chatTipsVar[i].gameObject.SetActive(false);
            }
            // The prefab's own texture on seat 1 is kept as the fallback head before any web image
            // replaces it, and Func_SetUsername reuses it when a seat has no image.
            _mWxHeadDeaufltVar = _usernameVar[1].transform.Find("wxImg").GetComponent<UITexture>().mainTexture;
            _anchorrbVar.Find("scenelevel").GetComponent<UILabel>().text = string.Empty;
            _ftableJushuVar.transform.Find("difen").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("310020");
            _ftableJushuVar.transform.Find("difennum").GetComponent<UILabel>().text = FriendTable.GetCurDifen().ToString();
            // Run last, after the labels above are set. It does nothing while _view is null.
            Func_ShowFriendRoomId();
            baseParentVar.gameObject.SetActive(true);
        }

        public override void Func_SetUsername(GADeskInfo dinfo)
        {
            // Seat indexes outside 0 to 2 have no widgets on this table and are ignored.
            if (dinfo.NsiteVar < 0 || dinfo.NsiteVar > 2)
            {
                return;
            }
            Transform node = _usernameVar[dinfo.NsiteVar].transform;
            UILabel label = node.Find("name").GetComponent<UILabel>();
            node.Find("uid").gameObject.SetActive(false);
            // An empty name clears the seat (a player left), hiding the head and blanking the
            // label.
            if (string.IsNullOrEmpty(dinfo.UsernameVar))
            {
                node.Find("wxImg").gameObject.SetActive(false);
                label.text = string.Empty;
                return;
            }
            string wxImg = dinfo.UserimageVar;
            // "-" stands for no image, the same as an empty value, and both fall back to the
            // default head.
            if (!string.IsNullOrEmpty(wxImg) && !wxImg.Equals("-"))
            {
                GALoadWebTexture.InstanceVar.Func_LoadTexture2D(node.Find("wxImg").gameObject, wxImg, -1);
            }
            else
            {
                node.Find("wxImg").GetComponent<UITexture>().mainTexture = _mWxHeadDeaufltVar;
            }
            // The owner badge shows only on the seat FriendTable reports as the room owner, and it
            // is re-evaluated on every name update.
            node.Find("wxImg/Sprite").gameObject.SetActive(FriendTable.GetRoomOwnerSite() == dinfo.NsiteVar);
            node.Find("wxImg").gameObject.SetActive(true);
            label.gameObject.SetActive(true);
            label.text = dinfo.UsernameVar;
        }

        /// <summary>Each seat's running score of the room in its uid label, "+" before a gain.</summary>
        public override void Func_ShowJzdFiveFtableScore()
        {
            for (int i = 0; i < 3; i++)
            {
                // The uid label doubles as the score display. A seat with no TableSite shows
                // nothing. A score of 5 shows "+5", -3 shows "-3" and 0 shows "0".
                TableSite site = FriendTable.GetTableSiteByDSite(i);
                UILabel uid = _usernameVar[i].transform.Find("uid").GetComponent<UILabel>();
                uid.gameObject.SetActive(true);
                uid.text = site == null ? string.Empty : (site.getCurMoney() > 0 ? "+" : string.Empty) + site.getCurMoney();
            }
        }

        public override void Func_SetFtableJuShu()
        {
            _ftableJushuVar.SetActive(true);
            _ftableJushuVar.transform.Find("Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("310006");
            _ftableJushuVar.transform.Find("cur").GetComponent<UILabel>().text = FriendTable.GetGameCount().ToString();
            _ftableJushuVar.transform.Find("total").GetComponent<UILabel>().text = "/" + FriendTable.GetMaxGameCount();
        }

        /// <summary>The voice bubble over the speaker's seat for the clip's length in seconds.</summary>
        public override void Func_ShowPlayerChattips(ChatInfo info)
        {
            // The speaker's uid is mapped to a display seat, and speakers not seated at this table
            // (outside 0 to 2) get no bubble.
            int nsite = TableMessageEvent.m_gameTable.getUserDSiteByUID(Convert.ToInt32(info.uid));
            if (nsite < 0 || nsite > 2)
            {
                return;
            }
            chatTipsVar[nsite].Find("time").gameObject.SetActive(true);
            chatTipsVar[nsite].Find("time").GetComponent<UILabel>().text = info.length.ToString();
            // DelayHideTip is added only once per bubble and then reused. Each new clip only
            // resets delaytime to its length.
            if (chatTipsVar[nsite].GetComponent<DelayHideTip>() == null)
            {
                chatTipsVar[nsite].gameObject.AddComponent<DelayHideTip>();
            }
            chatTipsVar[nsite].GetComponent<DelayHideTip>().delaytime = info.length;
            chatTipsVar[nsite].gameObject.SetActive(true);
        }

        public override void Func_ShowFriendRoomId()
        {
            // No-op until the view exists, so an early call leaves the label as it was.
            if (_view != null)
            {
                baseParentVar.Find("Object/Label").GetComponent<UILabel>().text = FriendTable.GetCurFriendTableId();
            }
        }
    }
}
