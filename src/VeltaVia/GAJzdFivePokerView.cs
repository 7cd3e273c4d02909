/*
 * Drives the five-seat table layout of a card game view. Func_InitUI binds each seat's UI nodes
 * under five anchors, then renders the cards each seat plays with a fly-in tween and an end
 * animation. It also runs a friend-card selection panel with a countdown. Cards are created
 * through GAPokerManager and stored in its per-seat lists, which the clear methods destroy and
 * empty. Func_InitUI fills every per-seat array that later calls index by seat number, so it has
 * to run before them. The countdown hooks Func_RefreshTime into Main.updateEvent and unhooks it on
 * click, timeout or cancel.
 */
using LitJson;
using VelneRel;
using PelleVex;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace VeltaVia
{
    /// <summary>
    /// Five-seat variant of GAJzdPokerBaseView. A seat number from 0 to 4 is used directly as the
    /// index into every per-seat array here.
    /// </summary>
    public class GAJzdFivePokerView : GAJzdPokerBaseView
    {
        /// <summary>
        /// Sizes the base-class per-seat arrays for five seats; Func_InitUI fills them later.
        /// </summary>
        public GAJzdFivePokerView(UIAsset asset): base(asset)
        {
            _zhadanparVar = new GameObject[5];
            _roketParVar = new GameObject[5];
            pokergirdVar = new Transform[5];
        }
        /// <summary>
        /// Per-seat transform whose "start" and "end" children give the origin and destination of
        /// the played-card tween and of grid resets.
        /// </summary>
        private Transform[] sendVar = new Transform[5];
        /// <summary>
        /// Per-seat container whose "gird" child holds the shown-hand items; only seats 1 to 4 are
        /// filled by Func_ShowMingPai.
        /// </summary>
        private Transform[] mingpaiVar = new Transform[5];
        private GameObject mingpaiItemVar;
        private GameObject seltFriendCardVar;
        /// <summary>
        /// Card ids currently offered in the friend-card panel. Func_ShowSeltFriendCardUI replaces
        /// the whole array, and its length bounds the loop in Func_PlaySeltCard.
        /// </summary>
        private string[] cardDataVar = new string[8];
        private GameObject _timerVar;
        private Transform[] friendCardVar = new Transform[5];
        private Transform friendCardInTopVar;
        /// <summary>
        /// Remaining whole seconds of the countdown, rounded to the nearest second from curTime.
        /// </summary>
        protected int currsecond;
        protected int persecone;
        /// <summary>
        /// Countdown in float seconds. It is seeded from ddzproxyVar.ExpTimeVar and decreased each
        /// frame by Func_RefreshTime.
        /// </summary>
        private float curTime;
        /// <summary>
        /// Runs the base initialisation, then points baseParentVar at the five-player root and
        /// makes it visible.
        /// </summary>
        protected override void Func_InitView()
        {
            base.Func_InitView();
            baseParentVar = fivePeopleVar;
            baseParentVar.gameObject.SetActive(true);
        }

        /// <summary>
        /// Assigns baseParentVar itself, so the lookups below work whether or not Func_InitView ran
        /// first.
        /// </summary>
        protected override void Func_InitUI()
        {
            baseParentVar = fivePeopleVar;
            // The anchors map to seats in a fixed order: center is seat 0, rb seat 1, rt seat 2,
            // lt seat 3, lb seat 4. Every per-seat array below follows this order.
            _anchorCenterVar = baseParentVar.transform.Find("anchorcenter");
            _anchorrbVar = baseParentVar.transform.Find("anchorrb");
            _anchorrtVar = baseParentVar.transform.Find("anchorrt");
            _anchorltVar = baseParentVar.transform.Find("anchorlt");
            _anchorlbVar = baseParentVar.transform.Find("anchorlb");
            //zhadan
            _zhadanparVar[0] = _anchorCenterVar.Find("zhadanAnmition").gameObject;
            _zhadanparVar[1] = _anchorrbVar.Find("zhadanAnmition").gameObject;
            _zhadanparVar[2] = _anchorrtVar.Find("zhadanAnmition").gameObject;
            _zhadanparVar[3] = _anchorltVar.Find("zhadanAnmition").gameObject;
            _zhadanparVar[4] = _anchorlbVar.Find("zhadanAnmition").gameObject;
            // Shared templates under commonVar are hidden, so only their clones are visible on the
            // table.
            _zhadanVar = commonVar.Find("zhadan").gameObject;
            _zhadanVar.SetActive(false);
            _roketParVar[0] = _anchorCenterVar.Find("huojianAnmition").gameObject;
            _roketParVar[1] = _anchorrbVar.Find("huojianAnmition").gameObject;
            _roketParVar[2] = _anchorrtVar.Find("huojianAnmition").gameObject;
            _roketParVar[3] = _anchorltVar.Find("huojianAnmition").gameObject;
            _roketParVar[4] = _anchorlbVar.Find("huojianAnmition").gameObject;
            _roketVar = commonVar.Find("huojian").gameObject;
            _feijiVar = commonVar.Find("feiji").gameObject;
            _pokernomalVar = commonVar.Find("poker/cardnomal").gameObject;
            _pokernomalVar.SetActive(false);
            // The grid per seat that played cards are parented to; Func_TweenPoker moves and
            // scales this grid.
            pokergirdVar[0] = _anchorCenterVar.Find("card/gird");
            pokergirdVar[1] = _anchorrbVar.Find("card/gird");
            pokergirdVar[2] = _anchorrtVar.Find("card/gird");
            pokergirdVar[3] = _anchorltVar.Find("card/gird");
            pokergirdVar[4] = _anchorlbVar.Find("card/gird");
            sendVar[0] = _anchorCenterVar.Find("send");
            sendVar[1] = _anchorrbVar.Find("send");
            sendVar[2] = _anchorrtVar.Find("send");
            sendVar[3] = _anchorltVar.Find("send");
            sendVar[4] = _anchorlbVar.Find("send");
            mingpaiVar[0] = _anchorCenterVar.Find("card_mingPai");
            mingpaiVar[1] = _anchorrbVar.Find("card_mingPai");
            mingpaiVar[2] = _anchorrtVar.Find("card_mingPai");
            mingpaiVar[3] = _anchorltVar.Find("card_mingPai");
            mingpaiVar[4] = _anchorlbVar.Find("card_mingPai");
            // Template cloned into each seat's shown-hand grid by Func_ShowMingPai.
            mingpaiItemVar = commonVar.transform.Find("poker/cardsmingpai").gameObject;
            seltFriendCardVar = baseParentVar.transform.Find("chooseFriendCard").gameObject;
            _timerVar = seltFriendCardVar.transform.Find("time").gameObject;
            friendCardVar[0] = _anchorCenterVar.Find("friendcard");
            friendCardVar[1] = _anchorrbVar.Find("friendcard");
            friendCardVar[2] = _anchorrtVar.Find("friendcard");
            friendCardVar[3] = _anchorltVar.Find("friendcard");
            friendCardVar[4] = _anchorlbVar.Find("friendcard");
            // Template for played cards with ids 1 to 52; ids 53 and 54 use _pokernomalVar
            // instead.
            _pokernomalFiveVar = commonVar.Find("poker/cardnomalfive").gameObject;
            _pokernomalFiveVar.SetActive(false);
            //top
            friendCardInTopVar = baseParentVar.Find("top/friendcard/cardnomalfive");
            friendCardInTopVar.gameObject.SetActive(false);
            friendCardInTopVar.transform.parent.gameObject.SetActive(false);
        }

        /// <summary>
        /// Opens the friend-card panel and restarts the countdown from ExpTimeVar. It fills child i
        /// of "cardList" with card id data[i], so data must not hold more entries than the list has
        /// children. Every entry must also parse as an integer, or Convert.ToInt32 throws.
        /// </summary>
        public override void Func_ShowSeltFriendCardUI(string[] data)
        {
            curTime = ddzproxyVar.ExpTimeVar;
            seltFriendCardVar.SetActive(true);
            cardDataVar = data;
            // Removing the handler before adding it keeps a single subscription when the panel is
            // opened again while already counting down.
            Main.updateEvent -= Func_RefreshTime;
            Main.updateEvent += Func_RefreshTime;
            GAPokerManager gamgr = GAPokerManager.instance;
            GameObject obj;
            for (int i = 0; i < data.Length; i++)
            {
                obj = seltFriendCardVar.transform.Find("cardList").GetChild(i).gameObject;
                // Naming the child after its card id lets Func_OnClickCard report the id and lets
                // Func_PlaySeltCard find the card by name.
                obj.name = data[i];
                obj.GetComponent<UITexture>().mainTexture = GAPokerResManager.InstanceVar.Func_GetCurTextureByName(gamgr.Func_GetPrefixTextureName() + "牌白底");
                // Suit and point textures are both looked up by names the manager derives from the
                // numeric card id.
                obj.transform.Find("type").GetComponent<UITexture>().mainTexture = GAPokerResManager.InstanceVar.Func_GetCurTextureByName(gamgr.Func_GetPokerType(System.Convert.ToInt32(data[i])));
                obj.transform.Find("num").GetComponent<UITexture>().mainTexture = GAPokerResManager.InstanceVar.Func_GetCurTextureByName(gamgr.Func_GetPokerPoint(System.Convert.ToInt32(data[i])));
                obj.transform.Find("effect/selected").gameObject.SetActive(false);
                obj.transform.Find("effect/unselected").gameObject.SetActive(false);
                gamgr.Func_SetPokerPointColor(obj, System.Convert.ToInt32(data[i]));
                // Same remove-then-add pattern as the update hook, so repeated openings never
                // stack click handlers.
                UIEventListener.Get(obj).onClick -= Func_OnClickCard;
                UIEventListener.Get(obj).onClick += Func_OnClickCard;
                // Sampling both clips at time 0 puts each card back at its initial pose before any
                // selection animation plays.
                Main.instance.AnimationSample(obj.GetComponent<Animation>(), "chooseFirendCard_selected", 0f);
                Main.instance.AnimationSample(obj.GetComponent<Animation>(), "chooseFirendCard_unselected", 0f);
            }
        }

        /// <summary>
        /// Stops the countdown first, so the timeout callback cannot also fire, then reports the
        /// clicked card's id (its object name). No highlight happens here; Func_PlaySeltCard does
        /// that.
        /// </summary>
        void Func_OnClickCard(GameObject go)
        {
            Main.updateEvent -= Func_RefreshTime;
            onSeltCardIdVar(go.name);
        }

        /// <summary>
        /// Plays the selected clip on the card whose name matches id and the unselected clip on
        /// every other card. Each clip is sampled at 0 first, so it restarts from its beginning
        /// even if it played before.
        /// </summary>
        public override void Func_PlaySeltCard(string id)
        {
            GameObject obj;
            for (int i = 0; i < cardDataVar.Length; i++)
            {
                obj = seltFriendCardVar.transform.Find("cardList").GetChild(i).gameObject;
                if (obj.name == id)
                {
                    Main.instance.AnimationSample(obj.GetComponent<Animation>(), "chooseFirendCard_selected", 0f);
                    obj.GetComponent<Animation>().Play("chooseFirendCard_selected");
                }
                else
                {
                    Main.instance.AnimationSample(obj.GetComponent<Animation>(), "chooseFirendCard_unselected", 0f);
                    obj.GetComponent<Animation>().Play("chooseFirendCard_unselected");
                }
            }
        }

        /// <summary>
        /// Hides the panel only while the view exists, so a call after the view is gone does
        /// nothing.
        /// </summary>
        public override void Func_CloseSletCardUI()
        {
            if (_view != null)
                seltFriendCardVar.SetActive(false);
        }

        /// <summary>
        /// Runs each frame while subscribed. For example, curTime 10.3 gives (int)(10.8) = 10 on
        /// the label, and curTime 0.4 gives 0, which triggers the timeout. Negative values still
        /// display "0".
        /// </summary>
        protected void Func_RefreshTime()
        {
            // Any exception in the body is swallowed, so it never reaches the update event's
            // caller.
            try
            {
                curTime -= Time.deltaTime;
                // Adding 0.5 before the cast rounds to the nearest second, because the cast
                // truncates toward zero.
                currsecond = (int)(curTime + 0.5);
                if (currsecond != persecone)
                {
                    persecone = currsecond;
                }
                if (currsecond >= 0)
                {
                    _timerVar.transform.Find("Label").GetComponent<UILabel>().text = currsecond.ToString();
                }
                else
                {
                    _timerVar.transform.Find("Label").GetComponent<UILabel>().text = "0";
                }
                // On reaching zero it reports "0" through seltTimeOverVar and unsubscribes, so the
                // timeout fires only once per countdown.
                if (currsecond <= 0)
                {
                    seltTimeOverVar("0");
                    Main.updateEvent -= Func_RefreshTime;
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// 发牌
        /// </summary>
        /// <param name="pinfo"></param>
        public override void Func_ShowCard(PokerInfo pinfo)
        {
            // Resets the seat grid to full opacity before rendering, then hands the card string
            // and bomb value on to Func_ShowSendCard.
            Transform localpar = pokergirdVar[pinfo.Nsite];
            localpar.GetComponent<UIWidget>().alpha = 1f;
            Func_ShowSendCard(localpar, pinfo.Nsite, pinfo.Data, pinfo.Hvalue);
        }
        /// <summary>
        /// 显示牌
        /// </summary>
        /// <param name="nsite"></param>
        /// <param name="data"></param>
        /// <param name="hval">炸弹或者火箭是1.火箭是2</param>
        public override void Func_ShowSendCard(Transform par, int nsite, string data, int hval)
        {
            // Renders one seat's played cards. Only the text before the first ';' is used, as
            // comma-separated ids. For "3,16,53;x" ids 3 and 16 use the five-player template and
            // 53 uses the normal one. Ids outside 1 to 54 are skipped, but i still advances, so
            // depths leave a gap. A piece that does not parse throws into the catch. The cards
            // created before it then stay without a reposition or tween.
            try
            {
                var gamgr = GAPokerManager.instance;
                List<GameObject> lpokers = Func_GetCurParentPokerList(nsite);
                // Clearing first destroys the seat's previous cards and snaps its grid back to the
                // "start" position before the new cards are added.
                Func_ClearPokerBySite(nsite);
                // Each seat gets its own band of 50 depths: seat 2 starts at 150, so its cards get
                // 150, 151, and so on, and later seats draw above earlier ones.
                int basedepth = 50 + nsite * 50;
                if (!string.IsNullOrEmpty(data))
                {
                    string[] values = data.Split(';');
                    string[] datas = values[0].Split(',');
                    for (int i = 0; i < datas.Length; i++)
                    {
                        int id = System.Convert.ToInt32(datas[i]);
                        if (id > 0 && id < 55)
                        {
                            GameObject gopoker;
                            if (id > 52)
                                gopoker = gamgr.Func_CreatePokerById(id, par, _pokernomalVar);
                            else
                                gopoker = gamgr.Func_CreateJzdFiveSendPokerById(id, par, _pokernomalFiveVar);
                            // Played cards are display only; turning off the collider keeps them
                            // from taking clicks.
                            gopoker.GetComponent<Collider>().enabled = false;
                            gamgr.Func_SetPokerDepth(gopoker, basedepth + i);
                            gamgr.Func_ShowDizhuPokerIcon(nsite, datas, i, gopoker);
                            lpokers.Add(gopoker);
                        }
                    }
                    // The grid lays out the new children on its next update, and the tween
                    // coroutine is started on Main.instance.
                    par.GetComponent<UIGrid>().repositionNow = true;
                    Main.instance.StartCoroutine(Func_TweenPoker(par.gameObject, nsite, hval));
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// 区分当前牌的类型
        /// </summary>
        /// <param name="site"></param>
        /// <returns></returns>
        public override List<GameObject> Func_GetCurParentPokerList(int site)
        {
            // Returns the manager-owned list holding the seat's played cards. Any seat outside 0
            // to 4 gets null.
            var gamgr = GAPokerManager.instance;
            if (site == 0)
            {
                return gamgr.lpokerMySendVar;
            }
            else if (site == 1)
            {
                return gamgr.lpokerp1sendVar;
            }
            else if (site == 2)
            {
                return gamgr.lpokerp2sendVar;
            }
            else if (site == 3)
            {
                return gamgr.lpokerp3sendVar;
            }
            else if (site == 4)
            {
                return gamgr.lpokerp4sendVar;
            }
            return null;
        }
        /// <summary>
        /// 发牌动画
        /// </summary>
        /// <param name="go"></param>
        /// <param name="nsite"></param>
        /// <returns></returns>
        public override IEnumerator Func_TweenPoker(GameObject go, int nsite, int hval)
        {
            // Yielding before touching the grid gives at least one frame, so the pending UIGrid
            // reposition can run first.
            yield return new WaitForSeconds(0.01f);
            try
            {
                // Setting tweenFactor to 0 and placing the grid at "start" makes every deal replay
                // from the beginning. worldSpace is needed because from and to are world
                // positions.
                TweenPosition tweenPos = go.GetComponent<TweenPosition>();
                tweenPos.tweenFactor = 0;
                tweenPos.transform.position = sendVar[nsite].transform.Find("start").position;
                tweenPos.from = sendVar[nsite].transform.Find("start").position;
                tweenPos.to = sendVar[nsite].transform.Find("end").position;
                tweenPos.worldSpace = true;
                tweenPos.PlayForward();
                TweenScale tweenScale = go.GetComponent<TweenScale>();
                tweenScale.tweenFactor = 0;
                tweenScale.PlayForward();
            }
            catch
            {

            }
            // The end effect runs after the fly-in has had 0.16 seconds. It is in its own try
            // block, so a failure in the tween setup does not prevent it.
            yield return new WaitForSeconds(0.16f);
            try
            {
                Func_PlaySendPokerEndEffect(go, nsite, hval);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Plays the seat's "send_p5" clip from frame 0 and stores its length in sendLendlength. It
        /// then starts the bomb or rocket animation for the seat with hval wrapped in an
        /// AnmitionInfo.
        /// </summary>
        public override void Func_PlaySendPokerEndEffect(GameObject go, int nsite, int hval)
        {
            try
            {
                Main.instance.AnimationSample(go.GetComponent<Animation>(), "send_p5", 0f);
                go.GetComponent<Animation>().Play("send_p5");
                sendLendlength = go.GetComponent<Animation>()["send_p5"].clip.length;
                Func_PlayZhaDanAnimition(new AnmitionInfo(nsite, hval));
            }
            catch
            {

            }

        }

        /// <summary>
        /// Destroys seat 0's played cards, empties the manager's list and moves the grid back to
        /// the "start" local position, ready for the next tween. It returns early without a view.
        /// </summary>
        public override void Func_ClearMySendPoker()
        {
            if (_view == null)
                return;
            var gamgr = GAPokerManager.instance;
            if (gamgr.lpokerMySendVar != null && gamgr.lpokerMySendVar.Count > 0)
            {
                foreach (var go in gamgr.lpokerMySendVar)
                {
                    NGUITools.Destroy(go);
                }
                gamgr.lpokerMySendVar.Clear();
            }
            _anchorCenterVar.Find("card/gird").localPosition = sendVar[0].transform.Find("start").localPosition;
        }

        /// <summary>
        /// Sends the seat to its clear method; any other seat number leaves everything untouched.
        /// </summary>
        public override void Func_ClearPokerBySite(int site)
        {
            switch (site)
            {
                case 0: Func_ClearMySendPoker(); break;
                case 1: Func_Clearp1SendPoker(); break;
                case 2: Func_Clearp2SendPoker(); break;
                case 3: Func_Clearp3SendPoker(); break;
                case 4: Func_Clearp4SendPoker(); break;
            }
        }

        /// <summary>
        /// Seat 1 version of the clear: destroys cards, empties lpokerp1sendVar and resets the rb
        /// grid to its "start" position.
        /// </summary>
        public override void Func_Clearp1SendPoker()
        {
            if (_view == null)
                return;
            var gamgr = GAPokerManager.instance;
            if (gamgr.lpokerp1sendVar != null && gamgr.lpokerp1sendVar.Count > 0)
            {
                foreach (var go in gamgr.lpokerp1sendVar)
                {
                    NGUITools.Destroy(go);
                }
                gamgr.lpokerp1sendVar.Clear();
            }
            _anchorrbVar.Find("card/gird").localPosition = sendVar[1].transform.Find("start").localPosition;
        }

        /// <summary>
        /// Seat 2 version of the clear, working on lpokerp2sendVar and the rt grid.
        /// </summary>
        public override void Func_Clearp2SendPoker()
        {
            if (_view == null)
                return;
            var gamgr = GAPokerManager.instance;
            if (gamgr.lpokerp2sendVar != null && gamgr.lpokerp2sendVar.Count > 0)
            {
                foreach (var go in gamgr.lpokerp2sendVar)
                {
                    NGUITools.Destroy(go);
                }
                gamgr.lpokerp2sendVar.Clear();
            }
            _anchorrtVar.Find("card/gird").localPosition = sendVar[2].transform.Find("start").localPosition;
        }

        /// <summary>
        /// Seat 3 version of the clear, working on lpokerp3sendVar and the lt grid.
        /// </summary>
        public override void Func_Clearp3SendPoker()
        {
            if (_view == null)
                return;
            var gamgr = GAPokerManager.instance;
            if (gamgr.lpokerp3sendVar != null && gamgr.lpokerp3sendVar.Count > 0)
            {
                foreach (var go in gamgr.lpokerp3sendVar)
                {
                    NGUITools.Destroy(go);
                }
                gamgr.lpokerp3sendVar.Clear();
            }
            _anchorltVar.Find("card/gird").localPosition = sendVar[3].transform.Find("start").localPosition;
        }

        /// <summary>
        /// Seat 4 version of the clear, working on lpokerp4sendVar and the lb grid.
        /// </summary>
        public override void Func_Clearp4SendPoker()
        {
            if (_view == null)
                return;
            var gamgr = GAPokerManager.instance;
            if (gamgr.lpokerp4sendVar != null && gamgr.lpokerp4sendVar.Count > 0)
            {
                foreach (var go in gamgr.lpokerp4sendVar)
                {
                    NGUITools.Destroy(go);
                }
                gamgr.lpokerp4sendVar.Clear();
            }
            _anchorlbVar.Find("card/gird").localPosition = sendVar[4].transform.Find("start").localPosition;
        }

        /// <summary>
        /// Empty override; calls have no effect in this view.
        /// </summary>
        public override void Func_ClearDipai()
        {

        }

        /// <summary>
        /// Empty override; the active flag is ignored in this view.
        /// </summary>
        public override void Func_SetTopDiPaiActive(bool active)
        {

        }

        /// <summary>
        /// Restores a seat's last played cards with no fly-in. The grid is placed straight at the
        /// "end" position and given a fixed 0.525 by 0.5 scale. Seat 0's grid and list are the
        /// defaults before the switch. Unlike Func_ShowSendCard, existing cards are not cleared
        /// first.
        /// </summary>
        public override void Func_ShowLastCardByData(int site, string data)
        {
            Transform par = _anchorCenterVar.Find("card/gird").transform;
            List<GameObject> pokerlist = GAPokerManager.instance.lpokerMySendVar;
            switch (site)
            {
                case 0:  par = _anchorCenterVar.Find("card/gird").transform; pokerlist = GAPokerManager.instance.lpokerMySendVar; break;
                case 1:  par = _anchorrbVar.Find("card/gird").transform; pokerlist = GAPokerManager.instance.lpokerp1sendVar; break;
                case 2:  par = _anchorrtVar.Find("card/gird").transform; pokerlist = GAPokerManager.instance.lpokerp2sendVar; break;
                case 3:  par = _anchorltVar.Find("card/gird").transform; pokerlist = GAPokerManager.instance.lpokerp3sendVar; break;
                case 4:  par = _anchorlbVar.Find("card/gird").transform; pokerlist = GAPokerManager.instance.lpokerp4sendVar; break;
            }
            par.localPosition = sendVar[site].transform.Find("end").localPosition;
            par.localScale = new Vector3(0.525f, 0.5f, 1f);
            Func_CreateLastCard(par, site, pokerlist, data);
        }

        /// <summary>
        /// Parses data the same way Func_ShowSendCard does, but has no try block, so an id that
        /// does not parse throws to the caller. Depth is 50 + 50 × site + 2 × i + 5; for seat 1 the
        /// card at i = 3 gets 100 + 6 + 5 = 111.
        /// </summary>
        public override void Func_CreateLastCard(Transform par, int site, List<GameObject> list, string data)
        {
            int basedepth = 50 + site * 50;
            par.GetComponent<UIWidget>().alpha = 1f;
            if (!string.IsNullOrEmpty(data))
            {
                string[] values = data.Split(';');
                string[] datas = values[0].Split(',');
                for (int i = 0; i < datas.Length; i++)
                {
                    int id = System.Convert.ToInt32(datas[i]);
                    if (id > 0 && id < 55)
                    {
                        GameObject gopoker;
                        if (id > 52)
                            gopoker = GAPokerManager.instance.Func_CreatePokerById(id, par, _pokernomalVar);
                        else
                            gopoker = GAPokerManager.instance.Func_CreateJzdFiveSendPokerById(id, par, _pokernomalFiveVar);
                        // The "icon" child is turned off before Func_ShowDizhuPokerIcon runs for
                        // the card.
                        gopoker.transform.Find("icon").gameObject.SetActive(false);
                        gopoker.GetComponent<Collider>().enabled = false;
                        GAPokerManager.instance.Func_SetPokerDepth(gopoker, basedepth + i * 2 + 5);
                        GAPokerManager.instance.Func_ShowDizhuPokerIcon(site, datas, i, gopoker);
                        list.Add(gopoker);
                    }
                }
            }
            par.GetComponent<UIGrid>().repositionNow = true;
        }

        public override void Func_ShowDipai()
        {

        }

        /// <summary>
        /// Shows the open cards of seats 1 to 4; a non-positive seat returns at once. A null pinfo
        /// hides every item on seats 1 to 4.
        /// </summary>
        public override void Func_ShowMingPai(PokerInfo pinfo)
        {
            if (pinfo != null)
            {
                if (pinfo.Nsite <= 0)
                    return;
                Transform current = mingpaiVar[pinfo.Nsite].Find("gird");
                // Twelve hidden slots are created only the first time; later calls reuse them by
                // hiding all children. mingpaiData longer than the child count would make GetChild
                // throw.
                if (current.childCount == 0)
                {
                    for (int i = 0; i < 12; i++)
                    {
                        GameObject go = NGUITools.AddChild(current.gameObject, mingpaiItemVar);
                        go.SetActive(false);
                    }
                }
                else {
                    for (int i = 0; i < current.childCount; i++)
                    {
                        GameObject _go = current.GetChild(i).gameObject;
                        _go.SetActive(false);
                    }
                }

                if (pinfo.mingpaiData != null)
                {
                    for (int i = 0; i < pinfo.mingpaiData.Length; i++)
                    {
                        GameObject item = current.GetChild(i).gameObject;
                        // Each visible slot shows the sprite named "s" plus the card id and is
                        // renamed to that id.
                        item.transform.Find("pokers").GetComponent<UISprite>().spriteName = "s" + pinfo.mingpaiData[i];
                        item.name = pinfo.mingpaiData[i].ToString();
                        item.SetActive(true);
                    }
                }
                current.GetComponent<UIGrid>().repositionNow = true;
            }
            else
            {
                Transform par;
                for (int i = 1; i < 5; i++)
                {
                    par = mingpaiVar[i].Find("gird");
                    if (par.childCount > 0)
                    {
                        for (int j = 0; j < par.childCount; j++)
                        {
                            GameObject _go = par.GetChild(j).gameObject;
                            _go.SetActive(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// msg is "type,site"; for "2,3" it plays clip "3_2_p5". The seat's grid, with its cards,
        /// is cloned under the same parent at the same position and scale, and the clip plays on
        /// the clone. The seat's real cards are then cleared. The previous clone is destroyed
        /// first, so at most one exists at a time.
        /// </summary>
        public override void Func_PlayGetBombPokerAnmition(string msg)
        {
            if (!string.IsNullOrEmpty(msg))
            {
                string[] values = msg.Split(',');
                int type = int.Parse(values[0]);
                int site = int.Parse(values[1]);
                Func_ChangePlayerCardDepthBySite(site);
                Transform target = pokergirdVar[site];
                if (bombCloneObjVar != null)
                {
                    NGUITools.Destroy(bombCloneObjVar);
                }
                bombCloneObjVar = NGUITools.AddChild(target.parent.gameObject, target.gameObject);
                bombCloneObjVar.transform.localPosition = target.transform.localPosition;
                bombCloneObjVar.transform.localScale = target.transform.localScale;
                string animationName = site + "_" + type + "_p5";
                Main.instance.AnimationSample(bombCloneObjVar.GetComponent<Animation>(), animationName, 0f);
                bombCloneObjVar.GetComponent<Animation>().Play(animationName);
                Func_ClearPokerBySite(site);
            }
        }

        /// <summary>
        /// Hides all five "s4" markers, then starts the marker animation only for a non-negative
        /// seat; a negative seat just clears them.
        /// </summary>
        public override void Func_ShowHeiTao4Animition(int site)
        {
            for (int i = 0; i < 5; i++)
            {
                baseParentVar.transform.Find("s_4/" + i + "/s4").gameObject.SetActive(false);
            }
            if (site >= 0)
            {
                Main.instance.StartCoroutine(Func_PlayHeiTao4Anmitation(site));
            }
        }

        /// <summary>
        /// Samples the seat's clip at frame 0 before activating the marker, so its first visible
        /// frame is the clip start. After 0.5 seconds it posts a notification carrying the seat and
        /// a fixed label text.
        /// </summary>
        public IEnumerator Func_PlayHeiTao4Anmitation(int site)
        {
            Animation anim = baseParentVar.transform.Find("s_4/" + site + "/s4").GetComponent<Animation>();
            Main.instance.AnimationSample(anim, "s4_" + site + "_5p", 0f);
            baseParentVar.transform.Find("s_4/" + site + "/s4").gameObject.SetActive(true);
            anim.Play("s4_" + site + "_5p");
            yield return new WaitForSeconds(0.5f);
            GameFacade.Instance.SendNotification("JzdMenuMediatorshowintertinglabel", new HeroInfo(site, "我先出"));
        }

        /// <summary>
        /// For a seat of 0 or more and a card id from 1 to 54, shows that seat's "fcard" sprite "s"
        /// plus the id and plays its clip. Otherwise all five fcards are reset to frame 0 and
        /// hidden.
        /// </summary>
        public override void Func_ShowFriendCardAnimition(GADeskInfo dinfo)
        {
            if (dinfo.NsiteVar >= 0
                && dinfo.PokernumVar > 0
                && dinfo.PokernumVar < 55)
            {
                baseParentVar.transform.Find("s_4/" + dinfo.NsiteVar + "/fcard/Sprite").GetComponent<UISprite>().spriteName = "s" + dinfo.PokernumVar;
                baseParentVar.transform.Find("s_4/" + dinfo.NsiteVar + "/fcard/Sprite").GetComponent<UISprite>().MakePixelPerfect();
                Animation anim = baseParentVar.transform.Find("s_4/" + dinfo.NsiteVar + "/fcard").GetComponent<Animation>();
                Main.instance.AnimationSample(anim, "fcard_" + dinfo.NsiteVar + "_5p", 0f);
                baseParentVar.transform.Find("s_4/" + dinfo.NsiteVar + "/fcard").gameObject.SetActive(true);
                anim.Play("fcard_" + dinfo.NsiteVar + "_5p");
            }
            else {
                for (int i = 0; i < 5; i++)
                {
                    Animation anim = baseParentVar.transform.Find("s_4/" + i + "/fcard").GetComponent<Animation>();
                    Main.instance.AnimationSample(anim, "fcard_" + i + "_5p", 0f);
                    baseParentVar.transform.Find("s_4/" + i + "/fcard").gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// With a valid seat and card id, fills that seat's friend-card badge with the point and
        /// suit textures. MakePixelPerfect sets each to its texture's native size; the 1.2 and 0.9
        /// scales are then applied on top. An invalid input hides the badges of all five seats.
        /// </summary>
        public override void Func_ShowSeltFriendCard(GADeskInfo dinfo)
        {
            if (dinfo.NsiteVar >= 0
                && dinfo.PokernumVar > 0 
                && dinfo.PokernumVar < 55)
            {
                friendCardVar[dinfo.NsiteVar].Find("cardnomal/num").GetComponent<UITexture>().mainTexture = GAPokerResManager.InstanceVar.Func_GetCurTextureByName(GAPokerManager.instance.Func_GetPokerPoint(dinfo.PokernumVar));
                GAPokerManager.instance.Func_SetPokerPointColor(friendCardVar[dinfo.NsiteVar].Find("cardnomal").gameObject, dinfo.PokernumVar);
                friendCardVar[dinfo.NsiteVar].Find("cardnomal/type").GetComponent<UITexture>().mainTexture = GAPokerResManager.InstanceVar.Func_GetCurTextureByName(GAPokerManager.instance.Func_GetPokerType(dinfo.PokernumVar));
                friendCardVar[dinfo.NsiteVar].Find("cardnomal/num").GetComponent<UITexture>().MakePixelPerfect();
                friendCardVar[dinfo.NsiteVar].Find("cardnomal/type").GetComponent<UITexture>().MakePixelPerfect();
                friendCardVar[dinfo.NsiteVar].Find("cardnomal/num").localScale = new Vector3(1.2f, 1.2f, 1);
                friendCardVar[dinfo.NsiteVar].Find("cardnomal/type").localScale = new Vector3(0.9f, 0.9f, 1);
                friendCardVar[dinfo.NsiteVar].Find("cardnomal").gameObject.SetActive(true);
                friendCardVar[dinfo.NsiteVar].gameObject.SetActive(true);
            }
            else
            {
                for (int i = 0; i < friendCardVar.Length; i++)
                {
                    friendCardVar[i].Find("cardnomal").gameObject.SetActive(false);
                    friendCardVar[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Same texture steps as Func_ShowSeltFriendCard, for the top bar. It also requires
        /// ActicveVar, and it shows or hides the parent together with the card.
        /// </summary>
        public override void Func_ShowSeltFriendCardInTop(GADeskInfo dinfo)
        {
            if (_view == null)
                return;
            if (dinfo.ActicveVar && dinfo.PokernumVar > 0 && dinfo.PokernumVar < 55)
            {
                friendCardInTopVar.Find("icon").gameObject.SetActive(false);
                friendCardInTopVar.Find("num").GetComponent<UITexture>().mainTexture = GAPokerResManager.InstanceVar.Func_GetCurTextureByName(GAPokerManager.instance.Func_GetPokerPoint(dinfo.PokernumVar));
                GAPokerManager.instance.Func_SetPokerPointColor(friendCardInTopVar.gameObject, dinfo.PokernumVar);
                friendCardInTopVar.Find("type").GetComponent<UITexture>().mainTexture = GAPokerResManager.InstanceVar.Func_GetCurTextureByName(GAPokerManager.instance.Func_GetPokerType(dinfo.PokernumVar));
                friendCardInTopVar.Find("num").GetComponent<UITexture>().MakePixelPerfect();
                friendCardInTopVar.Find("type").GetComponent<UITexture>().MakePixelPerfect();
                friendCardInTopVar.Find("num").localScale = new Vector3(1.2f, 1.2f, 1);
                friendCardInTopVar.Find("type").localScale = new Vector3(0.9f, 0.9f, 1);
                friendCardInTopVar.gameObject.SetActive(true);
                friendCardInTopVar.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                friendCardInTopVar.transform.parent.gameObject.SetActive(false);
                friendCardInTopVar.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Closes the panel, stops the countdown, and reports cardid through seltTimeOverVar, the
        /// same callback the timeout uses with "0".
        /// </summary>
        public override void Func_CancerSeltFriendCard(int cardid)
        {
            Func_CloseSletCardUI();
            Main.updateEvent -= Func_RefreshTime;
            seltTimeOverVar(cardid.ToString());
        }
    }
}
