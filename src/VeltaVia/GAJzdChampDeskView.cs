/*
 * Builds the championship version of the three-seat desk on top of GAJzdDeskBaseView. On init, it
 * wires a hold-to-show money tip to the player's own head and fills the match name, score and rank
 * panel from the current match room. It also puts the local nickname in seat 0 and shows the
 * three-people layout. Func_UpdateMyChampinShipInfo repeats the panel fill and also hides the crab
 * and gold counters. Chair sprites are set uniformly, and name updates are limited to seats 0 to
 * 2.
 */
using VelneRel;
using PelleVex;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using UnityEngine;

namespace VeltaVia
{
    public class GAJzdChampDeskView : GAJzdDeskBaseView
    {
        public GAJzdChampDeskView(UIAsset asset) : base(asset)
        {
        }

        protected override void Func_InitView()
        {
            base.Func_InitView();
            // The handler is removed before it is added, so running init more than once still
            // leaves one subscription and the tip does not toggle twice per press.
            UIEventListener.Get(this._myHeadVar).onPress -= new UIEventListener.BoolDelegate(this.Func_OnPressMyHead);
            UIEventListener.Get(this._myHeadVar).onPress += new UIEventListener.BoolDelegate(this.Func_OnPressMyHead);

            MatchRoom matchRoom = XDataMessage.m_GameClient.curMatchRoom;
            // Each step of the chain yields null when the step before is missing, so a missing
            // room or match ends with rank null and the panel stays as it was.
            ChampMatchObj matchObj = (matchRoom != null) ? matchRoom.GetCurChampMatchObj() : null;
            ChampMatch_Ranking rank = (matchObj != null) ? matchObj.champmatch_Ranking : null;
            if (rank != null)
            {
                // As in the update path below, the panel is filled only when room, match
                // and ranking all exist.

                this._champininfoVar.SetActive(true);
                this._anchorrbVar.Find("scenelevel").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("250086", matchObj.match_name);
                this._champininfoVar.transform.Find("myscore").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("250075", rank.my_score.ToString());
                this._champininfoVar.transform.Find("myrank").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("250076", rank.my_ranking.ToString(), rank.live_count.ToString());
                this._champininfoVar.transform.Find("basescore").gameObject.SetActive(false);
            }

            // Slot 0 holds the local player: it takes the proxy's own nickname, and its uid child
            // is hidden the same way Func_SetUsername hides it for other seats.
            this._usernameVar[0].GetComponent<UILabel>().text = this.proxyVar.MyInfo.NickVar;
            this._usernameVar[0].transform.Find("uid").gameObject.SetActive(false);

            // This is assigned after base.Func_InitView returns, so anything the base init does
            // with baseParentVar runs before the three-people node is chosen.
            this.baseParentVar = this.threePeopleVar;
            this.baseParentVar.gameObject.SetActive(true);
        }

        /// <summary>
        /// Runs on both press and release: the tip shows while held and hides on release, and both
        /// counters are re-read from MyInfo each time, so they match the proxy at that moment.
        /// </summary>
        private void Func_OnPressMyHead(GameObject go, bool pressed)
        {
            this._tipsMymoneyInfoVar.SetActive(pressed);
            UILabel label = this._tipsMymoneyInfoVar.transform.Find("bean/beanCount").GetComponent<UILabel>();
            int myBeanVar = this.proxyVar.MyInfo.MyBeanVar;
            label.text = myBeanVar.ToString();
            label = this._tipsMymoneyInfoVar.transform.Find("crab/crabCount").GetComponent<UILabel>();
            int num2 = this.proxyVar.MyInfo.PangXieVar;
            label.text = num2.ToString();
        }

        public override void Func_UpdateMyChampinShipInfo()
        {
            MatchRoom matchRoom = XDataMessage.m_GameClient.curMatchRoom;
            if (matchRoom == null)
            {
                return;
            }

            ChampMatchObj matchObj = matchRoom.GetCurChampMatchObj();
            if (matchObj == null)
            {
                return;
            }

            ChampMatch_Ranking rank = matchObj.champmatch_Ranking;
            if (rank == null)
            {
                return;
            }

            this._champininfoVar.SetActive(true);
            this._anchorrbVar.Find("scenelevel").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("250086", matchObj.match_name);
            this._champininfoVar.transform.Find("myscore").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("250075", rank.my_score.ToString());
            this._champininfoVar.transform.Find("myrank").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("250076", rank.my_ranking.ToString(), rank.live_count.ToString());
            this._champininfoVar.transform.Find("basescore").gameObject.SetActive(false);

            // The parents are hidden rather than the labels, so the crab and gold displays
            // disappear as whole groups, including any icon or frame beside the number.
            this._mypangxieVar.transform.parent.gameObject.SetActive(false);
            this._myGoldVar.transform.parent.gameObject.SetActive(false);

        }

        public override void Func_UpdateZuodian(int index)
        {
            // Every chair gets the same sprite whatever index is passed, and MakePixelPerfect then
            // resizes each sprite to that image's native size.
            foreach (Transform transform in this._chairVar)
            {
                transform.GetComponent<UISprite>().spriteName = "坐垫-03";
                transform.GetComponent<UISprite>().MakePixelPerfect();
            }


        }

        public override void Func_SetUsername(GADeskInfo dinfo)
        {
            // Only seats 0 to 2 of the three-seat layout are written, so a NsiteVar of 3 or -1
            // returns without touching any label.
            if ((dinfo.NsiteVar < 0) || (dinfo.NsiteVar > 2))
            {
                return;
            }
            this._usernameVar[dinfo.NsiteVar].GetComponent<UILabel>().text = dinfo.UsernameVar;
            this._usernameVar[dinfo.NsiteVar].transform.Find("uid").gameObject.SetActive(false);

        }
    }
}
