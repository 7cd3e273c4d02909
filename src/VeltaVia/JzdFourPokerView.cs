/*
 * Drives a four-seat card table screen built on GAJzdPokerBaseView. Func_InitUI looks up per-seat
 * nodes under baseParentVar, named "0" to "3", plus templates under commonVar, and the other
 * methods depend on those fields being filled. Played cards are built through GAPokerManager into
 * each seat's grid and recorded in the manager's per-seat lists. They are tweened from the seat's
 * "start" marker to its "end" marker, and clearing destroys them and moves the grid back to
 * "start". A friend-card picking panel runs a countdown by subscribing RefreshTime to
 * Main.updateEvent. Seat indicators live under "s_4/<site>/..." nodes, and their counts are
 * written into ddzproxyVar.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using VelneRel;
using PelleVex;
using UnityEngine;

namespace VeltaVia
{
    public class JzdFourPokerView : GAJzdPokerBaseView
    {
        /// <summary>
        /// Per-seat "send" nodes, whose "start" and "end" children give the tween endpoints for
        /// played cards and the position a cleared grid returns to.
        /// </summary>
        private Transform[] send = new Transform[4];

        /// <summary>
        /// Per-seat "card_mingPai" containers. Func_ShowMingPai fills the "gird" child of entries 1
        /// to 3 only.
        /// </summary>
        private Transform[] mingpai = new Transform[4];

        /// <summary>
        /// Template cloned fifteen times into an empty mingpai grid the first time that seat is
        /// shown.
        /// </summary>
        private GameObject mingpaiItem;
        /// <summary>
        /// Friend-card picking panel. Its "cardList" children are the selectable cards and its
        /// "time" child holds the countdown.
        /// </summary>
        private GameObject seltFriendCard;

        /// <summary>
        /// Countdown node whose "Label" child shows the whole seconds computed in RefreshTime.
        /// </summary>
        private GameObject _timer
        ;

        /// <summary>
        /// Ids currently offered for picking. Func_ShowSeltFriendCardUI replaces it with the
        /// caller's array, and its length sets how many cardList children Func_PlaySeltCard visits.
        /// </summary>
        private string[] cardData = new string[8];

        /// <summary>
        /// Per-seat "friendcard" slots that show the called friend card beside a seat.
        /// </summary>
        private Transform[] friendCard = new Transform[4];

        /// <summary>
        /// Card widget in the top bar. It and its parent start hidden and are shown together.
        /// </summary>
        private Transform friendCardInTop;


        /// <summary>
        /// Remaining countdown rounded to whole seconds, recomputed every frame.
        /// </summary>
        protected int currsecond;

        /// <summary>
        /// Last whole-second value seen; RefreshTime copies currsecond here when it changes.
        /// </summary>
        protected int persecone;

        /// <summary>
        /// Remaining countdown in seconds as a float, decreased by each frame's deltaTime.
        /// </summary>
        private float curTime;

        #region 初始化方法

        /// <summary>
        /// Allocates the four-slot arrays used by the base class before Func_InitUI fills them with
        /// one entry per seat.
        /// </summary>
        public JzdFourPokerView(UIAsset asset)
            : base(asset)
        {
            _zhadanparVar = new GameObject[4];
            _roketParVar = new GameObject[4];
            pokergirdVar = new Transform[4];
        }

        protected override void Func_InitView()
        {
            base.Func_InitView();
            // baseParentVar must already be assigned, which Func_InitUI does; if it is not, this
            // line throws.
            baseParentVar.gameObject.SetActive(true);
        }

        protected override void Func_InitUI()
        {
            // Every seat lookup below is relative to the four-player root, so the child names "0"
            // to "3" double as seat indices.
            baseParentVar = fourPeopleVar;

            _zhadanparVar[0] = baseParentVar.Find("0/zhadanAnmition").gameObject;
            _zhadanparVar[1] = baseParentVar.Find("1/zhadanAnmition").gameObject;
            _zhadanparVar[2] = baseParentVar.Find("2/zhadanAnmition").gameObject;
            _zhadanparVar[3] = baseParentVar.Find("3/zhadanAnmition").gameObject;

            _zhadanVar = commonVar.Find("zhadan").gameObject;
            // Templates under commonVar are hidden so that only their clones appear on the table.
            _zhadanVar.SetActive(false);

            _roketParVar[0] = baseParentVar.Find("0/huojianAnmition").gameObject;
            _roketParVar[1] = baseParentVar.Find("1/huojianAnmition").gameObject;
            _roketParVar[2] = baseParentVar.Find("2/huojianAnmition").gameObject;
            _roketParVar[3] = baseParentVar.Find("3/huojianAnmition").gameObject;

            _roketVar = commonVar.Find("huojian").gameObject;

            _feijiVar = commonVar.Find("feiji").gameObject;

            _pokernomalVar = commonVar.Find("poker/cardnomal").gameObject;
            _pokernomalVar.SetActive(false);

            pokergirdVar[0] = baseParentVar.Find("0/card/gird");
            pokergirdVar[1] = baseParentVar.Find("1/card/gird");
            pokergirdVar[2] = baseParentVar.Find("2/card/gird");
            pokergirdVar[3] = baseParentVar.Find("3/card/gird");

            send[0] = baseParentVar.Find("0/send");
            send[1] = baseParentVar.Find("1/send");
            send[2] = baseParentVar.Find("2/send");
            send[3] = baseParentVar.Find("3/send");

            mingpai[0] = baseParentVar.Find("0/card_mingPai");
            mingpai[1] = baseParentVar.Find("1/card_mingPai");
            mingpai[2] = baseParentVar.Find("2/card_mingPai");
            mingpai[3] = baseParentVar.Find("3/card_mingPai");

            mingpaiItem = commonVar.transform.Find("poker/cardsmingpai").gameObject;

            seltFriendCard = baseParentVar.transform.Find("chooseFriendCard").gameObject;

            _timer
            = seltFriendCard.transform.Find("time").gameObject;

            friendCard[0] = baseParentVar.Find("0/friendcard");
            friendCard[1] = baseParentVar.Find("1/friendcard");
            friendCard[2] = baseParentVar.Find("2/friendcard");
            friendCard[3] = baseParentVar.Find("3/friendcard");

            // Despite the "Five" in the name, this field holds the "cardFour" template, which is
            // used for most played cards in this view.
            _pokernomalFiveVar = commonVar.Find("poker/cardFour").gameObject;
            _pokernomalFiveVar.SetActive(false);

            friendCardInTop = baseParentVar.Find("top/friendcard/cardnomalfive");
            // Both the card and its parent are hidden, which matches the pair that
            // Func_ShowSeltFriendCardInTop toggles together.
            friendCardInTop.gameObject.SetActive(false);
            friendCardInTop.transform.parent.gameObject.SetActive(false);
        }

        #endregion

        #region ShowSeltFriendCard

        public override void Func_ShowSeltFriendCardUI(string[] data)
        {
            // The countdown starts from the proxy's ExpTimeVar; RefreshTime subtracts frame time
            // from this value.
            curTime = ddzproxyVar.ExpTimeVar; //扑克显示动画完毕再开始倒计时
            seltFriendCard.SetActive(true);
            cardData = data;
            // Removing before adding keeps RefreshTime subscribed once. A second subscription
            // would make the countdown fall twice as fast per frame.
            Main.updateEvent -= RefreshTime;
            Main.updateEvent += RefreshTime;
            GAPokerManager pm = GAPokerManager.instance;

            // data must not have more entries than cardList has children, or GetChild throws. Each
            // entry must parse as an integer for Convert.ToInt32.
            for (int i = 0; i < data.Length; i++)
            {
                GameObject tt = seltFriendCard.transform.Find("cardList").GetChild(i).gameObject;
                // The card's name is set to its id so that OnClickCard and Func_PlaySeltCard can
                // recover the id from the GameObject.
                tt.name = data[i];
                tt.GetComponent<UITexture>().mainTexture =
                    GAPokerResManager.InstanceVar.Func_GetCurTextureByName(pm.Func_GetPrefixTextureName() + "牌白底");
                tt.transform.Find("type").GetComponent<UITexture>().mainTexture =
                    GAPokerResManager.InstanceVar.Func_GetCurTextureByName(
                        pm.Func_GetPokerType(Convert.ToInt32(data[i])));
                tt.transform.Find("num").GetComponent<UITexture>().mainTexture =
                    GAPokerResManager.InstanceVar.Func_GetCurTextureByName(
                        pm.Func_GetPokerPoint(Convert.ToInt32(data[i])));
                tt.transform.Find("effect/selected").gameObject.SetActive(false);
                tt.transform.Find("effect/unselected").gameObject.SetActive(false);
                pm.Func_SetPokerPointColor(tt, Convert.ToInt32(data[i]));
                // The click handler is re-attached every time the panel opens, so it is removed
                // first to avoid duplicate clicks.
                UIEventListener.Get(tt).onClick -= OnClickCard;
                UIEventListener.Get(tt).onClick += OnClickCard;

                //播放默认动画
                Main.instance.AnimationSample(tt.GetComponent<Animation>(), "chooseFirendCard_selected", 0);
                Main.instance.AnimationSample(tt.GetComponent<Animation>(), "chooseFirendCard_unselected", 0);
            }
        }

        private void OnClickCard(GameObject go)
        {
            // The countdown is stopped before the pick is reported, so the timeout callback cannot
            // also fire after a click.
            Main.updateEvent -= RefreshTime;
            onSeltCardIdVar(go.name);
        }

        /// <summary>
        /// 点击选牌时的动画特效
        /// </summary>
        /// <param name="id"></param>
        public override void Func_PlaySeltCard(string id)
        {
            // Every offered card plays either the selected or the unselected clip, so exactly the
            // matching names look chosen. If no name matches, all of them play unselected.
            for (int i = 0; i < cardData.Length; i++)
            {
                GameObject card = seltFriendCard.transform.Find("cardList").GetChild(i).gameObject;
                if (card.name == id)
                {
                    Main.instance.AnimationSample(card.GetComponent<Animation>(), "chooseFirendCard_selected", 0);
                    card.GetComponent<Animation>().Play("chooseFirendCard_selected");
                }
                else
                {
                    Main.instance.AnimationSample(card.GetComponent<Animation>(), "chooseFirendCard_unselected", 0);
                    card.GetComponent<Animation>().Play("chooseFirendCard_unselected");
                }
            }
        }

        public override void Func_CloseSletCardUI()
        {
            // Only hides the panel. Callers that also need the countdown stopped, such as
            // Func_CancerSeltFriendCard, remove RefreshTime themselves.
            if (_view != null)
            {
                seltFriendCard.SetActive(false);
            }
        }

        protected void RefreshTime()
        {
            try
            {
                curTime -= Time.deltaTime;
                // Adding 0.5 before the cast rounds positive values to the nearest second. For
                // example, 4.6 becomes (int)5.1 = 5 and 0.4 becomes (int)0.9 = 0. The cast
                // truncates toward zero, so -0.7 also gives 0.
                currsecond = (int) (curTime + 0.5);
                if (currsecond != persecone)
                {
                    persecone = currsecond;
                }
                // A negative currsecond needs curTime below -0.5, which only happens if a frame
                // step overshoots. In that case the label shows "0" instead of a negative number.
                if (currsecond >= 0)
                {
                    _timer
                        .transform.Find("Label")
                        .GetComponent<UILabel>()
                        .text = currsecond.ToString();
                }
                else
                {
                    _timer
                        .transform.Find("Label")
                        .GetComponent<UILabel>()
                        .text = "0";
                }
                // The timeout fires as soon as curTime drops below 0.5. It reports "0" as the
                // picked id and unsubscribes, so it fires once per subscription.
                if (currsecond <= 0)
                {
                    seltTimeOverVar("0");
                    Main.updateEvent -= RefreshTime;
                }
            }
            catch
            {
            }
        }

        #endregion

        #region ShowSendCard

        public override void Func_ShowCard(PokerInfo pinfo)
        {
            Transform grid = pokergirdVar[pinfo.Nsite];
            // The seat grid is made fully opaque before its cards are rebuilt, because other paths
            // may have changed its alpha.
            grid.GetComponent<UIWidget>().alpha = 1;
            Func_ShowSendCard(grid, pinfo.Nsite, pinfo.Data, pinfo.Hvalue);
        }

        #endregion

        #region 五人扑克的重写

        public override void Func_ShowSendCard(Transform par, int nsite, string data, int hval)
        {
            try
            {
                GAPokerManager pm = GAPokerManager.instance;

                // The list is fetched before clearing. The clear methods empty it with Clear()
                // rather than replacing it, so the same list object receives the new cards.
                List<GameObject> curlist = Func_GetCurParentPokerList(nsite);
                Func_ClearPokerBySite(nsite);
                // Each seat gets its own depth band 50 apart, starting at 50. For example, seat 2
                // starts at 150 and its cards take 150, 151 and so on, so bands stay separate
                // while a seat has fewer than 50 cards.
                int parDepth = 50 + nsite*50;


                if (!string.IsNullOrEmpty(data))
                {
                    // Only the part before the first ';' is read as a comma-separated list of card
                    // ids. For example, "3,17,0;x" yields ids 3, 17 and 0, and the 0 is skipped.
                    string[] s = data.Split(';');
                    string[] ss = s[0].Split(',');
                    for (int i = 0; i < ss.Length; i++)
                    {
                        int id = Convert.ToInt32(ss[i]);
                        if (id > 0)
                        {
                            GameObject go;
                            // Ids above 52 go through the generic creator and lower ids through
                            // the Jzd-specific creator; both use the same template here.
                            if (id > 52)
                            {
                                go = pm.Func_CreatePokerById(id, par, _pokernomalFiveVar);
                            }
                            else
                            {
                                go = pm.Func_CreateJzdFiveSendPokerById(id, par, _pokernomalFiveVar);
                            }
                            // Colliders are turned off so cards already played cannot receive
                            // clicks.
                            go.GetComponent<Collider>().enabled = false;
                            pm.Func_SetPokerDepth(go, parDepth + i);
                            pm.Func_ShowDizhuPokerIcon(nsite, ss, i, go);
                            curlist.Add(go);
                        }
                    }

                    // The grid is flagged for NGUI repositioning, and then the coroutine slides
                    // the whole grid in from the seat's start marker.
                    par.GetComponent<UIGrid>().repositionNow = true;
                    Main.instance.StartCoroutine(Func_TweenPoker(par.gameObject, nsite, hval));
                }
            }
            catch
            {
            }
        }

        #endregion

        #region 重写发牌公共接口

        /// <summary>
        /// Maps seats 0 to 4 to the manager's per-seat played-card lists. Any other seat returns
        /// null.
        /// </summary>
        public override List<GameObject> Func_GetCurParentPokerList(int site)
        {
            GAPokerManager pm = GAPokerManager.instance;
            if (site == 0)
            {
                return pm.lpokerMySendVar;
            }
            if (site == 1)
            {
                return pm.lpokerp1sendVar;
            }
            if (site == 2)
            {
                return pm.lpokerp2sendVar;
            }
            if (site == 3)
            {
                return pm.lpokerp3sendVar;
            }
            if (site == 4)
            {
                return pm.lpokerp4sendVar;
            }
            return null;
        }

        public override IEnumerator Func_TweenPoker(GameObject go, int nsite, int hval)
        {
            // At least one frame passes before the tween is configured, after the grid was flagged
            // for repositioning by the caller.
            yield return new WaitForSeconds(0.01f);
            // C# does not allow yield return inside a try block that has a catch, so each step
            // between waits has its own try. A failure in one step therefore does not skip the
            // next.
            try
            {
                TweenPosition tw = go.GetComponent<TweenPosition>();
                // Resetting tweenFactor to 0 and placing the grid at the start marker makes the
                // slide replay from the beginning each time, using world positions of this seat's
                // "start" and "end".
                tw.tweenFactor = 0f;
                tw.transform.position = send[nsite].transform.Find("start").position;
                tw.from = send[nsite].transform.Find("start").position;
                tw.to = send[nsite].transform.Find("end").position;
                tw.worldSpace = true;
                tw.PlayForward();
                //以防万一先关闭一下缩放动画
                TweenScale ts = go.GetComponent<TweenScale>();
                ts.tweenFactor = 0f;
                ts.PlayForward();
            }
            catch (Exception)
            {
            }
            // The end effect runs 0.16 seconds after the slide begins.
            yield return new WaitForSeconds(0.16f);
            try
            {
                Func_PlaySendPokerEndEffect(go, nsite, hval);
            }
            catch (Exception)
            {
            }
        }

        public override void Func_PlaySendPokerEndEffect(GameObject go, int nsite, int hval)
        {
            try
            {
                // The clip is sampled at time 0 before playing so that it always starts from its
                // first frame. Its length is kept in sendLendlength for the base class.
                Main.instance.AnimationSample(go.GetComponent<Animation>(), "send_p4", 0);
                go.GetComponent<Animation>().Play("send_p4");
                sendLendlength = go.GetComponent<Animation>()["send_p4"].clip.length;
                // The seat and hvalue are forwarded to the bomb or rocket effect logic in the base
                // class.
                Func_PlayZhaDanAnimition(new AnmitionInfo(nsite, hval));
            }
            catch
            {
            }
        }

        #endregion

        #region 重写 扑克清除相关函数

        public override void Func_ClearMySendPoker()
        {
            // When the view is gone there are no scene objects to touch, so the method returns
            // early.
            if (_view == null)
            {
                return;
            }
            GAPokerManager pm = GAPokerManager.instance;
            if (pm.lpokerMySendVar != null && pm.lpokerMySendVar.Count > 0)
            {
                foreach (GameObject item in pm.lpokerMySendVar)
                {
                    NGUITools.Destroy(item);
                }
                // The list is emptied in place so that holders of the same reference, such as
                // Func_ShowSendCard, see it empty.
                pm.lpokerMySendVar.Clear();
            }
            // The grid is moved back to the start marker even when there were no cards, so the
            // next tween or placement begins from a known spot.
            baseParentVar.Find("0/card/gird").localPosition = send[0].transform.Find("start").localPosition;
        }

        /// <summary>
        /// Seats outside 0 to 4 fall through and nothing is cleared.
        /// </summary>
        public override void Func_ClearPokerBySite(int site)
        {
            switch (site)
            {
                case 0:
                    Func_ClearMySendPoker();
                    break;
                case 1:
                    Func_Clearp1SendPoker();
                    break;
                case 2:
                    Func_Clearp2SendPoker();
                    break;
                case 3:
                    Func_Clearp3SendPoker();
                    break;
                case 4:
                    Func_Clearp4SendPoker();
                    break;
            }
        }

        public override void Func_Clearp1SendPoker()
        {
            if (_view == null)
            {
                return;
            }
            GAPokerManager pm = GAPokerManager.instance;
            if (pm.lpokerp1sendVar != null && pm.lpokerp1sendVar.Count > 0)
            {
                foreach (GameObject item in pm.lpokerp1sendVar)
                {
                    NGUITools.Destroy(item);
                }
                pm.lpokerp1sendVar.Clear();
            }
            baseParentVar.Find("1/card/gird").localPosition = send[1].transform.Find("start").localPosition;
        }

        public override void Func_Clearp2SendPoker()
        {
            if (_view == null)
            {
                return;
            }
            GAPokerManager pm = GAPokerManager.instance;
            if (pm.lpokerp2sendVar != null && pm.lpokerp2sendVar.Count > 0)
            {
                foreach (GameObject item in pm.lpokerp2sendVar)
                {
                    NGUITools.Destroy(item);
                }
                pm.lpokerp2sendVar.Clear();
            }
            baseParentVar.Find("2/card/gird").localPosition = send[2].transform.Find("start").localPosition;
        }

        public override void Func_Clearp3SendPoker()
        {
            if (_view == null)
            {
                return;
            }
            GAPokerManager pm = GAPokerManager.instance;
            if (pm.lpokerp3sendVar != null && pm.lpokerp3sendVar.Count > 0)
            {
                foreach (GameObject item in pm.lpokerp3sendVar)
                {
                    NGUITools.Destroy(item);
                }
                pm.lpokerp3sendVar.Clear();
            }
            baseParentVar.Find("3/card/gird").localPosition = send[3].transform.Find("start").localPosition;
        }

        /// <summary>
        /// Left empty, so the base implementation does not run for this table.
        /// </summary>
        public override void Func_ClearDipai()
        {
        }

        /// <summary>
        /// Also left empty, so the top bottom-card area is never toggled by this view.
        /// </summary>
        public override void Func_SetTopDiPaiActive(bool active)
        {
        }

        #endregion

        #region 显示最后一轮出的牌

        public override void Func_ShowLastCardByData(int site, string data)
        {
            // Seat 0 is the default for an unmatched site. send[site] below is still indexed
            // directly, so a site outside 0 to 3 throws there.
            Transform curPar = baseParentVar.Find("0/card/gird").transform;
            List<GameObject> curList = GAPokerManager.instance.lpokerMySendVar;
            switch (site)
            {
                case 0:
                    curPar = baseParentVar.Find("0/card/gird").transform;
                    curList = GAPokerManager.instance.lpokerMySendVar;
                    break;
                case 1:
                    curPar = baseParentVar.Find("1/card/gird").transform;
                    curList = GAPokerManager.instance.lpokerp1sendVar;
                    break;
                case 2:
                    curPar = baseParentVar.Find("2/card/gird").transform;
                    curList = GAPokerManager.instance.lpokerp2sendVar;
                    break;
                case 3:
                    curPar = baseParentVar.Find("3/card/gird").transform;
                    curList = GAPokerManager.instance.lpokerp3sendVar;
                    break;
            }

            // The grid is placed at the end marker with a fixed reduced scale, so the last round
            // appears where a slide would stop, without animating.
            curPar.localPosition = send[site].transform.Find("end").localPosition;
            curPar.localScale = new Vector3(0.525f, 0.5f, 1f);

            Func_CreateLastCard(curPar, site, curList, data);
        }

        /// <summary>
        /// Does not clear the list first. Callers must clear the seat beforehand, or the new cards
        /// are added after the old ones.
        /// </summary>
        public override void Func_CreateLastCard(Transform par, int site, List<GameObject> list, string data)
        {
            // Depth here uses a step of 2 plus an offset of 5. For example, seat 1 has base 100,
            // and its cards get 105, 107 and 109.
            int parDepth = 50 + site*50;

            par.GetComponent<UIWidget>().alpha = 1;

            if (!String.IsNullOrEmpty(data))
            {
                string[] s = data.Split(';');
                string[] ss = s[0].Split(',');
                for (int i = 0; i < ss.Length; i++)
                {
                    int id = Convert.ToInt32(ss[i]);
                    // Only ids 1 to 54 are drawn. The two ids above 52 use the normal template and
                    // the rest use the four-player template.
                    if (id > 0 && id < 55)
                    {
                        GameObject go;
                        if (id > 52)
                        {
                            go = GAPokerManager.instance.Func_CreatePokerById(id, par, _pokernomalVar);
                        }
                        else
                        {
                            go = GAPokerManager.instance.Func_CreateJzdFiveSendPokerById(id, par, _pokernomalFiveVar);
                        }

                        // The icon child of each created card is hidden before the seat's icon
                        // rule is applied by Func_ShowDizhuPokerIcon.
                        go.transform.Find("icon").gameObject.SetActive(false);
                        go.GetComponent<Collider>().enabled = false;
                        GAPokerManager.instance.Func_SetPokerDepth(go, parDepth + i*2 + 5);
                        GAPokerManager.instance.Func_ShowDizhuPokerIcon(site, ss, i, go);
                        list.Add(go);
                    }
                }
            }
            // The grid is flagged for repositioning even when data is empty.
            par.GetComponent<UIGrid>().repositionNow = true;
        }

        #endregion

        #region ShowDipai

        /// <summary>
        /// Left empty, so no bottom cards are shown for this table.
        /// </summary>
        public override void Func_ShowDipai()
        {
        }

        #endregion

        #region 重写扑克明牌 接口

        public override void Func_ShowMingPai(PokerInfo pinfo)
        {
            if (pinfo != null)
            {
                // Seat 0 and negative seats are ignored, so only seats 1 to 3 show their open
                // hands here.
                if (pinfo.Nsite <= 0)
                {
                    return;
                }
                Transform par = mingpai[pinfo.Nsite].Find("gird");
                // The first call for a seat fills its grid with 15 hidden clones, and later calls
                // reuse them after hiding all of them.
                if (par.childCount == 0)
                {
                    for (int i = 0; i < 15; i++)
                    {
                        GameObject go = NGUITools.AddChild(par.gameObject, mingpaiItem);
                        go.SetActive(false);
                    }
                }
                else
                {
                    for (int i = 0; i < par.childCount; i++)
                    {
                        GameObject go = par.GetChild(i).gameObject;
                        go.SetActive(false);
                    }
                }
                if (pinfo.mingpaiData != null)
                {
                    // The first mingpaiData.Length items are shown with sprite "s" plus the value.
                    // For example, {3, 17} gives sprites "s3" and "s17". More than the grid's
                    // child count throws from GetChild.
                    for (int i = 0; i < pinfo.mingpaiData.Length; i++)
                    {
                        GameObject go = par.GetChild(i).gameObject;
                        go.transform.Find("pokers").GetComponent<UISprite>().spriteName = "s" + pinfo.mingpaiData[i];
                        go.name = pinfo.mingpaiData[i].ToString();
                        go.SetActive(true);
                    }
                }
                par.GetComponent<UIGrid>().repositionNow = true;
            }
            else
            {
                // A null pinfo hides every open-hand item for seats 1 to 3 without destroying
                // them.
                for (int i = 1; i < 4; i++)
                {
                    Transform par = mingpai[i].Find("gird");
                    if (par.childCount > 0)
                    {
                        for (int j = 0; j < par.childCount; j++)
                        {
                            GameObject go = par.GetChild(j).gameObject;
                            go.SetActive(false);
                        }
                    }
                }
            }
        }

        #endregion

        #region 显示炸弹扑克动画

        public override void Func_PlayGetBombPokerAnmition(string msg)
        {
            if (!string.IsNullOrEmpty(msg))
            {
                // msg is "count,site". For example, "4,2" gives pnum 4 and psite 2, and the clip
                // name becomes "2_4_p4". A missing or non-numeric part throws.
                string[] s = msg.Split(',');
                int pnum = int.Parse(s[0]);

                int psite = int.Parse(s[1]);

                Func_ChangePlayerCardDepthBySite(psite);
                Transform par = pokergirdVar[psite];

                // Only one clone exists at a time; a previous clone is destroyed before the new
                // one is made.
                if (bombCloneObjVar != null)
                {
                    NGUITools.Destroy(bombCloneObjVar);
                }
                // The seat's grid, with its current cards, is cloned as a sibling at the same
                // position and scale so the animation can play on the copy.
                bombCloneObjVar = NGUITools.AddChild(par.parent.gameObject, par.gameObject);
                bombCloneObjVar.transform.localPosition = par.transform.localPosition;
                bombCloneObjVar.transform.localScale = par.transform.localScale;
                string ss = psite + "_" + pnum + "_p4";
                Main.instance.AnimationSample(bombCloneObjVar.GetComponent<Animation>(), ss, 0);
                bombCloneObjVar.GetComponent<Animation>().Play(ss);
                // The real cards are cleared after the clone starts, leaving only the animated
                // copy on screen.
                Func_ClearPokerBySite(psite);
            }
        }

        #endregion

        #region 重写黑桃4和友军相关搜猎 接口

        public override void Func_ShowHeiTao4Animition(int site)
        {
            // All four seat markers are hidden first, so a negative site simply clears them.
            for (int i = 0; i < 4; i++)
            {
                baseParentVar.transform.Find("s_4/" + i + "/ht4/s4").gameObject.SetActive(false);
            }

            if (site >= 0)
            {
                Main.instance.StartCoroutine(PlayHeiTao4Anmitation(site));
            }
        }

        public IEnumerator PlayHeiTao4Anmitation(int site)
        {
            Animation ani = baseParentVar.transform.Find("s_4/" + site + "/ht4/s4").GetComponent<Animation>();
            // The clip is sampled at time 0 before the node is activated, so its first visible
            // frame is the clip's start pose.
            Main.instance.AnimationSample(ani, "s4_" + site + "_4p", 0);
            baseParentVar.transform.Find("s_4/" + site + "/ht4/s4").gameObject.SetActive(true);
            ani.Play("s4_" + site + "_4p");
            yield return new WaitForSeconds(0.5f);
            // Half a second after the animation starts, a notification carries the seat and a text
            // label to the menu side.
            GameFacade.Instance.SendNotification("JzdMenuMediatorshowintertinglabel", new HeroInfo(site, "我先出"));
        }

        public override void Func_ShowFriendCardAnimition(GADeskInfo dinfo)
        {
            // A valid request needs a non-negative seat and a card id from 1 to 54. Anything else
            // resets and hides the friend-card animation on all four seats.
            if (dinfo.NsiteVar >= 0 && dinfo.PokernumVar > 0 && dinfo.PokernumVar < 55)
            {
                baseParentVar.transform.Find("s_4/" + dinfo.NsiteVar + "/fcard/fcard/Sprite")
                    .GetComponent<UISprite>()
                    .spriteName = "s" + dinfo.PokernumVar;
                // MakePixelPerfect resizes the sprite to its new image after the sprite name
                // changes.
                baseParentVar.transform.Find("s_4/" + dinfo.NsiteVar + "/fcard/fcard/Sprite")
                    .GetComponent<UISprite>()
                    .MakePixelPerfect();

                Animation panimition = baseParentVar.transform
                    .Find("s_4/" + dinfo.NsiteVar + "/fcard/fcard").GetComponent<Animation>();
                Main.instance.AnimationSample(panimition, "fcard_" + dinfo.NsiteVar + "_4p", 0);
                baseParentVar.transform.Find("s_4/" + dinfo.NsiteVar + "/fcard/fcard").gameObject.SetActive(true);
                panimition.Play("fcard_" + dinfo.NsiteVar + "_4p");
            }
            else
            {
                for (int i = 0; i < 4; i++)
                {
                    Animation panimition = baseParentVar
                        .transform.Find("s_4/" + i + "/fcard/fcard")
                        .GetComponent<Animation>();
                    Main.instance.AnimationSample(panimition, "fcard_" + i + "_4p", 0);
                    baseParentVar
                        .transform.Find("s_4/" + i + "/fcard/fcard")
                        .gameObject.SetActive(false);
                }
            }
        }

        public override void Func_ShowSeltFriendCard(GADeskInfo dinfo)
        {
            // Uses the same validity rule as the animation, and an invalid request hides every
            // seat's friend-card slot.
            if (dinfo.NsiteVar >= 0 && dinfo.PokernumVar > 0 && dinfo.PokernumVar < 55)
            {
                friendCard[
                    dinfo.NsiteVar]
                    .Find("cardnomal/num")
                    .GetComponent<UITexture>().mainTexture =
                    GAPokerResManager.InstanceVar.Func_GetCurTextureByName(
                        GAPokerManager.instance.Func_GetPokerPoint(dinfo.PokernumVar));
                GAPokerManager.instance.Func_SetPokerPointColor(friendCard[dinfo.NsiteVar].Find("cardnomal").gameObject,
                    dinfo.PokernumVar);
                friendCard[
                    dinfo.NsiteVar]
                    .Find("cardnomal/type")
                    .GetComponent<UITexture>().mainTexture =
                    GAPokerResManager.InstanceVar.Func_GetCurTextureByName(
                        GAPokerManager.instance.Func_GetPokerType(dinfo.PokernumVar));
                friendCard[dinfo.NsiteVar]
                    .Find("cardnomal/num")
                    .GetComponent<UITexture>().MakePixelPerfect();
                friendCard[dinfo.NsiteVar]
                    .Find("cardnomal/type")
                    .GetComponent<UITexture>().MakePixelPerfect();
                // The scales are assigned after MakePixelPerfect because NGUI's MakePixelPerfect
                // resets a widget's scale; the reverse order would lose them.
                friendCard[dinfo.NsiteVar].Find("cardnomal/num")
                    .localScale = new Vector3(1.2f, 1.2f, 1f);
                friendCard[dinfo.NsiteVar].Find("cardnomal/type")
                    .localScale = new Vector3(0.9f, 0.9f, 1f);
                friendCard[dinfo.NsiteVar].Find("cardnomal").gameObject.SetActive(true);
                friendCard[dinfo.NsiteVar].gameObject.SetActive(true);
            }
            else
            {
                for (int i = 0; i < friendCard.Length; i++)
                {
                    friendCard[
                        i]
                        .Find("cardnomal").gameObject.SetActive(false);
                    friendCard[i].gameObject.SetActive(false);
                }
            }
        }

        public override void Func_ShowSeltFriendCardInTop(GADeskInfo dinfo)
        {
            if (_view == null)
            {
                return;
            }
            // Besides a card id from 1 to 54, the request must carry ActicveVar set. Otherwise the
            // top card and its parent are hidden.
            if (dinfo.ActicveVar && dinfo.PokernumVar > 0 && dinfo.PokernumVar < 55)
            {
                // The top card's icon child stays hidden whenever a card is shown here.
                friendCardInTop.Find("icon").gameObject.SetActive(false);
                friendCardInTop
                    .Find("num")
                    .GetComponent<UITexture>().mainTexture =
                    GAPokerResManager.InstanceVar.Func_GetCurTextureByName(
                        GAPokerManager.instance.Func_GetPokerPoint(dinfo.PokernumVar));
                GAPokerManager.instance.Func_SetPokerPointColor(friendCardInTop.gameObject, dinfo.PokernumVar);
                friendCardInTop
                    .Find("type")
                    .GetComponent<UITexture>().mainTexture =
                    GAPokerResManager.InstanceVar.Func_GetCurTextureByName(
                        GAPokerManager.instance.Func_GetPokerType(dinfo.PokernumVar));
                friendCardInTop
                    .Find("num")
                    .GetComponent<UITexture>().MakePixelPerfect();
                friendCardInTop
                    .Find("type")
                    .GetComponent<UITexture>().MakePixelPerfect();
                friendCardInTop.Find("num")
                    .localScale = new Vector3(1.2f, 1.2f, 1f);
                friendCardInTop.Find("type")
                    .localScale = new Vector3(0.9f, 0.9f, 1f);
                friendCardInTop.transform.parent
                    .gameObject.SetActive(true);
                friendCardInTop.gameObject.SetActive(true);
            }
            else
            {
                friendCardInTop.transform.parent
                    .gameObject.SetActive(false);
                friendCardInTop.gameObject.SetActive(false);
            }
        }

        public override void Func_CancerSeltFriendCard(int cardid)
        {
            Func_CloseSletCardUI();
            Main.updateEvent -= RefreshTime;
            // The given card id is reported through the same callback the timeout uses, which
            // reports "0" instead.
            seltTimeOverVar(cardid.ToString());
        }

        #endregion

        #region 重写血战到底巴扎黑相关函数

        public override void Func_ShowSmallBackAanimation(string[] body, string site)
        {
            // The flag stays false until PlayBackAFinish sets it. The early return below leaves it
            // false.
            ddzproxyVar.isShowSmallBackAFinishVar = false;

            Transform anmiCard = baseParentVar.transform.Find("s_4/" + site + "/redA/anmi");

            Transform backACard = baseParentVar.transform.Find("s_4/" + site + "/redA/down");

            int backACount = 0;

            // body[0] is how many marks to add for this seat.
            int number = Convert.ToInt32(body[0]);

            // This loop counts the marks already shown under "down" and hides every animated mark.
            // It assumes "anmi" has at least as many children as "down".
            for (int i = 0; i < backACard.childCount; i++)
            {
                anmiCard.GetChild(i).gameObject.SetActive(false);
                if (backACard.GetChild(i).gameObject.activeSelf)
                {
                    backACount++;
                }
            }

            // The request is ignored when more than three marks are asked for or when all three
            // slots are already shown.
            if (number > 3 || backACount > 2)
            {
                return;
            }

            switch (number)
            {
                // New marks fill the slots after the ones already shown. For example, with one
                // shown and number 1, only slot "1" animates. With number 2 and two already shown,
                // no inner case matches, so no slot is lit but the clip still plays.
                case 1:
                    switch (backACount)
                    {
                        case 0:
                            anmiCard.Find("0").gameObject.SetActive(true);
                            anmiCard.Find("1").gameObject.SetActive(false);
                            anmiCard.Find("2").gameObject.SetActive(false);
                            break;
                        case 1:
                            anmiCard.Find("0").gameObject.SetActive(false);
                            anmiCard.Find("1").gameObject.SetActive(true);
                            anmiCard.Find("2").gameObject.SetActive(false);
                            break;
                        case 2:
                            anmiCard.Find("0").gameObject.SetActive(false);
                            anmiCard.Find("1").gameObject.SetActive(false);
                            anmiCard.Find("2").gameObject.SetActive(true);
                            break;
                    }
                    break;
                case 2:
                    switch (backACount)
                    {
                        case 0:
                            anmiCard.Find("0").gameObject.SetActive(true);
                            anmiCard.Find("1").gameObject.SetActive(true);
                            anmiCard.Find("2").gameObject.SetActive(false);
                            break;
                        case 1:
                            anmiCard.Find("0").gameObject.SetActive(false);
                            anmiCard.Find("1").gameObject.SetActive(true);
                            anmiCard.Find("2").gameObject.SetActive(true);
                            break;
                    }
                    break;
                case 3:
                    anmiCard.Find("0").gameObject.SetActive(true);
                    anmiCard.Find("1").gameObject.SetActive(true);
                    anmiCard.Find("2").gameObject.SetActive(true);
                    break;
            }

            Animation animation = anmiCard.GetComponent<Animation>();

            Main.instance.AnimationSample(animation, "redA_" + site + "_4P", 0);

            anmiCard.gameObject.SetActive(true);

            animation.Play("redA_" + site + "_4P");

            // Only seat "0" also rewrites the sprites of its "down" marks from the extra fields in
            // body.
            if (site == "0")
            {
                SetDownCard(body, site);
            }

            // The finish callback is removed and re-added so repeated plays do not stack handlers.
            AnimationEventListener.Get(anmiCard.gameObject).callBack -= PlayBackAFinish;
            AnimationEventListener.Get(anmiCard.gameObject).callBack += PlayBackAFinish;
        }

        private void SetDownCard(string[] body, string site)
        {
            Transform backACard = baseParentVar.transform.Find("s_4/" + site + "/redA/down");

            //在g的重载方法中，若是自己的牌把亮的牌数放在了data中的第4个数
            int numInSelf = Convert.ToInt32(body[3]);

            List<string> selfcount = new List<string>();

            string[] finallist = {"s14", "s40", "s1", "s27"};

            string[] downdata = new string[3];

            // body[1] to body[4] are four flags, each matching the sprite at the same position in
            // finallist.
            for (int i = 1; i < 5; i++)
            {
                selfcount.Add(body[i]);
            }

            int j = 0;
            // Each flag equal to "1" takes its sprite, up to three. For example, flags
            // {"1","0","1","1"} give {"s14","s1","s27"}.
            for (int i = 0; i < selfcount.Count; i++)
            {
                if ((selfcount[i] == "1") && (j < downdata.Length))
                {
                    downdata[j] = finallist[i];
                    j++;
                }
            }

            // Unused slots get "s55" so all three sprite names are set.
            if (j < 3)
            {
                for (int i = j; i < 3; i++)
                {
                    downdata[i] = "s55"; //给的checkprefabnameVar，其实就是spritname
                }
            }

            // Assumes "down" has children named "0" onward and no more than three, since downdata
            // has three entries.
            for (int i = 0; i < backACard.childCount; i++)
            {
                backACard.Find(i.ToString()).GetComponent<UISprite>().spriteName = downdata[i];
            }

            //把赤屁的颜色变成和闲家一样
            for (int i = 0; i < backACard.childCount; i++)
            {
                Color32 blueColor = new Color32(144, 244, 255, 255); //144 244 255
                // Slots showing a real card are tinted; "s55" slots are reset to white so an
                // earlier tint does not remain.
                if (backACard.Find(i.ToString()).GetComponent<UISprite>().spriteName != "s55")
                {
                    backACard.Find(i.ToString()).GetComponent<UISprite>().color = blueColor;
                }
                else
                {
                    backACard.Find(i.ToString()).GetComponent<UISprite>().color = Color.white;
                }
                backACard.Find(i.ToString()).GetComponent<UISprite>().MakePixelPerfect();
            }
        }


        private void PlayBackAFinish(GameObject go)
        {
            ddzproxyVar.isShowSmallBackAFinishVar = true;
            // go is expected to have "anmi" and "down" children and to sit under a node named by
            // its seat number.
            Transform anmicard = go.transform.Find("anmi");
            Transform downcard = go.transform.Find("down");

            // Every mark that was animated is made permanent under "down", keeping the ones
            // already shown.
            for (int i = 0; i < anmicard.childCount; i++)
            {
                if (anmicard.Find(i.ToString()).gameObject.activeSelf)
                {
                    downcard.Find(i.ToString()).gameObject.SetActive(true);
                }
            }

            anmicard.gameObject.SetActive(false);


            int site = -1;
            if (go.transform.parent != null)
            {
                // The parent's name is parsed as the seat. For example, a parent named "2" gives
                // site 2, and a non-numeric name throws.
                site = Convert.ToInt32(go.transform.parent.name);
            }

            // The stored count for the seat is the number of visible "down" marks, written only
            // for seats below SiteCountVar.
            if (site >= 0 && site < ddzproxyVar.SiteCountVar)
            {
                int psiteCount = 0;
                for (int i = 0; i < downcard.childCount; i++)
                {
                    if (downcard.Find(i.ToString()).gameObject.activeSelf)
                    {
                        psiteCount++;
                    }
                }
                ddzproxyVar.BackACountArray[site] = psiteCount;
            }
        }

        public override void Func_ShowSmallBackANoanimation(string[] body, string site)
        {
            Transform backACard = baseParentVar.transform.Find("s_4/" + site + "/redA/down");

            // body[0] sets how many marks to show directly, without animation.
            int number = Convert.ToInt32(body[0]);

            // All marks are hidden first, so the result replaces rather than adds. Numbers 1 to 3
            // light the first that many slots, and other values leave all hidden.
            for (int i = 0; i < backACard.childCount; i++)
            {
                backACard.GetChild(i).gameObject.SetActive(false);
            }

            if (site == "0")
            {
                SetDownCard(body, site);
            }

            switch (number)
            {
                case 1:
                    backACard.transform.Find("0").gameObject.SetActive(true);
                    backACard.transform.Find("1").gameObject.SetActive(false);
                    backACard.transform.Find("2").gameObject.SetActive(false);
                    break;
                case 2:
                    backACard.transform.Find("0").gameObject.SetActive(true);
                    backACard.transform.Find("1").gameObject.SetActive(true);
                    backACard.transform.Find("2").gameObject.SetActive(false);
                    break;
                case 3:
                    backACard.transform.Find("0").gameObject.SetActive(true);
                    backACard.transform.Find("1").gameObject.SetActive(true);
                    backACard.transform.Find("2").gameObject.SetActive(true);
                    break;
            }

            // The site string must parse as an integer, and the count is stored only for seats
            // below SiteCountVar.
            int cite = Convert.ToInt32(site);
            if (cite >= 0 && cite < ddzproxyVar.SiteCountVar)
            {
                int psiteCount = 0;
                for (int i = 0; i < backACard.childCount; i++)
                {
                    if (backACard.Find(i.ToString()).gameObject.activeSelf)
                    {
                        psiteCount++;
                    }
                }
                ddzproxyVar.BackACountArray[cite] = psiteCount;
            }
        }

        public override void Func_ClearBackA(int site)
        {
            if (_view != null)
            {
                Transform backACard = baseParentVar.transform.Find("s_4/" + site + "/redA/down");

                for (int i = 0; i < backACard.childCount; i++)
                {
                    // The tint from SetDownCard is reset to white along with hiding, so a later
                    // show starts untinted.
                    backACard.GetChild(i).GetComponent<UISprite>().color = Color.white;
                    backACard.GetChild(i).gameObject.SetActive(false);
                }
                // The stored count is set to 0 to match the hidden marks.
                ddzproxyVar.BackACountArray[site] = 0;
            }
        }

        #endregion

        #region 重写赤屁 相关函数Acard

        public override void Func_ShowRedAAnimation(string site, string type)
        {
            if (_view != null)
            {
                Transform showAcard = baseParentVar.transform.Find("s_4/" + site + "/showA/showA");

                // The animation plays only when the card is not already shown, so repeated calls
                // do not restart it.
                if (!showAcard.gameObject.activeSelf)
                {
                    Animation animation = showAcard.GetComponent<Animation>();
                    Main.instance.AnimationSample(animation, "showA_4p", 0);
                    // type is used directly as the sprite name.
                    showAcard.Find("Sprite").GetComponent<UISprite>().spriteName = type;
                    showAcard.Find("Sprite").GetComponent<UISprite>().MakePixelPerfect();
                    // The parent is activated as well, because the card is not visible while the
                    // parent is hidden.
                    showAcard.transform.parent.gameObject.SetActive(true);
                    showAcard.gameObject.SetActive(true);
                    animation.Play("showA_4p");
                }
            }
        }

        public override void Func_ShowRedANoAnimation(string site, string type)
        {
            if (_view != null)
            {
                Transform showAcard = baseParentVar.transform.Find("s_4/" + site + "/showA/showA");
                showAcard.Find("Sprite").GetComponent<UISprite>().spriteName = type;
                showAcard.Find("Sprite").GetComponent<UISprite>().MakePixelPerfect();
                Main.instance.AnimationSample(showAcard.GetComponent<Animation>(), "showA_4p", 0);
                // The scale is assigned after the time-0 sample, so any scale the clip sets on its
                // first frame is replaced by this fixed size. Unlike the animated version, this
                // does not activate the parent.
                showAcard.localScale = new Vector3(0.52f, 0.58f, 1f);
                showAcard.gameObject.SetActive(true);
            }
        }

        public override void Func_ClearRedA(string site)
        {
            Transform showAcard = baseParentVar.transform.Find("s_4/" + site + "/showA/showA");
            showAcard.gameObject.SetActive(false);
            // After hiding, the clip is sampled back to time 0 so that the next show starts from
            // its first frame.
            Animation anima = showAcard.GetComponent<Animation>();
            Main.instance.AnimationSample(anima, "showA_4p", 0);
        }

        #endregion
    }
}
