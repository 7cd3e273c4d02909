/*
 * Drives a three-seat card-table view: it finds anchor, bottom-card, effect and played-card
 * objects by name, then shows played cards and their effects. Played cards follow Func_ShowCard,
 * then Func_ShowSendCard, then the Func_TweenPoker coroutine, then Func_PlaySendPokerEndEffect,
 * which stores the "send" clip length in sendLendlength for the bomb or rocket coroutine to wait
 * on. Bottom cards go through Func_ShowDipai to reset them, then Func_UpdateDipai and its flip
 * coroutine, which sets the proxy's IsShowDipaiVar and raises showDipaiFinishVar. Created card
 * objects live in GAPokerManager's per-seat lists until a clear method destroys them. Seat 0 is
 * the bottom anchor, 1 the right-top and 2 the left-top, and many virtual methods are empty hooks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PelleVex;
using System;

namespace VeltaVia
{
    /// <summary>
    /// 斗地主 牌型基础类
    /// </summary>
    public class GAJzdPokerBaseView : GAViewLocalBase
    {
        /// <summary>
        /// 左上,右上,下,右下,左下,中的锚点
        /// </summary>
        protected Transform _anchorltVar, _anchorrtVar, _anchorbtmVar, _anchorTopVar, _anchorrbVar, _anchorlbVar, _anchorCenterVar;
        /// <summary>
        /// 牌桌逻辑代理
        /// </summary>
        public GAJzdDeskProxy ddzproxyVar;
        /// <summary>
        /// 堆叠间距
        /// </summary>
        protected float offsetOfPokerVar;
        /// <summary>
        /// 更新玩家手牌数量————<剩余牌数量>
        /// </summary>
        public Action<int> refreshPokerNumVar;
        /// <summary>
        /// 特效
        /// </summary>
        protected GameObject[] _zhadanparVar = new GameObject[3];//火箭和炸弹的特效
        protected GameObject _zhadanVar;//炸弹
        /// <summary>
        /// Indexed by seat like _zhadanparVar (0 bottom, 1 right-top, 2 left-top);
        /// Func_WaitZhadanfinish reparents _roketVar under the entry for the seat that played.
        /// </summary>
        protected GameObject[] _roketParVar = new GameObject[3];//火箭的box
        protected GameObject _roketVar;//火箭
        protected GameObject _feijiVar;//飞机
        protected GameObject _dipaiLargeVar;//地牌 放大的
        /// <summary>
        /// Entry i holds bottom card i and matches position i of the string array given to
        /// Func_UpdateDipai; Func_ChangePokerimage fills its "cardnomal" face child.
        /// </summary>
        protected GameObject[] _dipaicardVar = new GameObject[3];//地牌 放大的
        protected GameObject _dipairealVar;//地牌 缩小标准的
        protected GameObject[] _dipaicardrealVar = new GameObject[3];//地牌 缩小标准的
        protected GameObject _pokernomalVar;//16周
        protected GameObject _pokernomalFiveVar;//5周 暂时不用了
        /// <summary>
        /// Layout roots found in Func_InitView and all deactivated there; Func_InitUI in this class
        /// binds only threePeopleVar through baseParentVar.
        /// </summary>
        public Transform threePeopleVar, fivePeopleVar, fourPeopleVar, fourPeople_WSVar;
        /// <summary>
        /// 没四个挑就用这个当做一个参照
        /// </summary>
        public Transform baseParentVar;
        /// <summary>
        /// Holds the shared effect objects zhadan, huojian and feiji and the card template under
        /// poker/cardnomal, all looked up in Func_InitUI.
        /// </summary>
        public Transform commonVar;
        /// <summary>
        /// 选择超时
        /// </summary>
        public Action<string> seltTimeOverVar;
        /// <summary>
        /// 返回牌的bian
        /// </summary>
        public Action<string> onSeltCardIdVar;


        /// <summary>
        /// 地牌翻转完成之后调用
        /// </summary>
        public event Action showDipaiFinishVar;
        /// <summary>
        /// 各方位出牌的父节点
        /// </summary>
        protected Transform[] pokergirdVar = new Transform[3];

        /// <summary>
        /// 把牌框克隆出来
        /// </summary>
        public GameObject bombCloneObjVar;
        public GAJzdPokerBaseView(UIAsset asset)
            : base(asset)
        {
            // The "as" cast leaves ddzproxyVar null if the registered proxy is not a
            // GAJzdDeskProxy, and the later IsShowDipaiVar writes need it set.
            this.ddzproxyVar = (GameFacade.Instance.RetrieveProxy("JzdDeskProxy") as GAJzdDeskProxy);


        }
        protected override void Func_InitView()
        {
            // Base initialization runs first, then the layout roots are looked up under _view;
            // each of the four children must exist, since Transform.Find returns null and the
            // SetActive call would then throw.
            base.Func_InitView();
            // 123方位
            threePeopleVar = _view.transform.Find("ThreePeople");
            // 五人斗地主方位
            fivePeopleVar = _view.transform.Find("FivePeople");
            // 横版四人
            fourPeopleVar = _view.transform.Find("FourPeople");
            // 竖版四人斗地主
            fourPeople_WSVar = _view.transform.Find("FourPeople_WS");
            commonVar = _view.transform.Find("common");
            threePeopleVar.gameObject.SetActive(false);
            fivePeopleVar.gameObject.SetActive(false);
            fourPeopleVar.gameObject.SetActive(false);
            fourPeople_WSVar.gameObject.SetActive(false);
            // Called last so the layout roots are already found; it is virtual, so a subclass can
            // bind a different layout root.
            Func_InitUI();

        }
        protected virtual void Func_InitUI()
        {
            // The three-seat root serves as the reference for every anchor lookup below. The index
            // order of _zhadanparVar, _roketParVar and pokergirdVar is 0 bottom, 1 right-top, 2
            // left-top, matching the nsite values used throughout.
            baseParentVar = threePeopleVar;
            _anchorltVar = baseParentVar.transform.Find("anchorlt");
            _anchorrtVar = baseParentVar.transform.Find("anchorrt");
            _anchorbtmVar = baseParentVar.transform.Find("anchorbtm");
            _anchorTopVar = baseParentVar.transform.Find("anchortop");
            // Both bottom-card groups start hidden; Func_ShowDipai, Func_UpdateDipai or
            // Func_UpdateDipaiWithOutAnmition activate them later.
            _dipaiLargeVar = _anchorTopVar.Find("dipailarge").gameObject;
            _dipaiLargeVar.SetActive(false);
            _dipairealVar = _anchorTopVar.Find("dipai").gameObject;
            _dipairealVar.SetActive(false);
            _dipaicardrealVar[0] = _dipairealVar.transform.Find("0").gameObject;
            _dipaicardrealVar[1] = _dipairealVar.transform.Find("1").gameObject;
            _dipaicardrealVar[2] = _dipairealVar.transform.Find("2").gameObject;
            _dipaicardVar[0] = _dipaiLargeVar.transform.Find("0").gameObject;
            _dipaicardVar[1] = _dipaiLargeVar.transform.Find("1").gameObject;
            _dipaicardVar[2] = _dipaiLargeVar.transform.Find("2").gameObject;

            // Each seat anchor has its own bomb and rocket parent, so the shared effect object can
            // be moved to whichever seat played.
            _zhadanparVar[0] = _anchorbtmVar.Find("zhadanAnmition").gameObject;
            _zhadanparVar[1] = _anchorrtVar.Find("zhadanAnmition").gameObject;
            _zhadanparVar[2] = _anchorltVar.Find("zhadanAnmition").gameObject;

            _zhadanVar = commonVar.Find("zhadan").gameObject;
            _zhadanVar.SetActive(false);


            _roketParVar[0] = _anchorbtmVar.Find("huojianAnmition").gameObject;
            _roketParVar[1] = _anchorrtVar.Find("huojianAnmition").gameObject;
            _roketParVar[2] = _anchorltVar.Find("huojianAnmition").gameObject;

            _roketVar = commonVar.Find("huojian").gameObject;
            _feijiVar = commonVar.Find("feiji").gameObject;

            // Template passed to Func_CreatePokerById for every played card; it stays inactive so
            // the template itself never shows.
            _pokernomalVar = commonVar.Find("poker/cardnomal").gameObject;
            _pokernomalVar.SetActive(false);

            // The same transforms that Func_GetPokerSendParent returns;
            // Func_PlayGetBombPokerAnmition clones them by seat index.
            pokergirdVar[0] = _anchorbtmVar.Find("mysend");
            pokergirdVar[1] = _anchorrtVar.Find("card/gird");
            pokergirdVar[2] = _anchorltVar.Find("card/gird");

        }
        /// <summary>
        /// 显示底牌动画
        /// </summary>
        public virtual void Func_ShowDipai()
        {
            try
            {
                // Restores the large group to its first pose: visible at origin, unit scale, full
                // alpha, with the small row hidden. Each card shows its UISprite and hides its
                // cardnomal face at scale 0.75, and "dipai" is sampled at time 0. Any exception is
                // swallowed, so a missing component leaves the reset only partly done.
                this._dipaiLargeVar.SetActive(true);
                _dipaiLargeVar.transform.localPosition = Vector3.zero;
                _dipaiLargeVar.transform.localScale = Vector3.one;
                _dipairealVar.SetActive(false);
                _dipaiLargeVar.GetComponent<UIPanel>().alpha = 1f;

                for (int i = 0; i < 3; i++)
                {
                    this._dipaicardVar[i].GetComponent<UISprite>().enabled = true;
                    this._dipaicardVar[i].transform.Find("cardnomal").gameObject.SetActive(false);
                    _dipaicardVar[i].transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
                }

                Main.instance.AnimationSample(_dipaiLargeVar.GetComponent<Animation>(), "dipai", 0f);
                // Marks the bottom cards as not shown; Func_PlayeChangeCard or
                // Func_UpdateDipaiWithOutAnmition sets it back to true.
                this.ddzproxyVar.IsShowDipaiVar = false;
            }
            catch
            {

            }

        }
        /// <summary>
        /// 更新底牌
        /// </summary>
        /// <param name="str"></param>
        public void Func_UpdateDipai(string[] str)
        {
            // sDipaiVar is rebuilt from the first three entries, and the method returns at the
            // first null or empty one without playing anything. For example {"5","","12"} leaves
            // sDipaiVar holding only "5". The array needs at least three elements.
            VelneRel.GAPokerManager ddzManagerVar = VelneRel.GAPokerManager.instance;
            ddzManagerVar.sDipaiVar.Clear();
            for (int i = 0; i < 3; i++)
            {
                if (string.IsNullOrEmpty(str[i])) { return; }
                ddzManagerVar.sDipaiVar.Add(str[i]);
            }
            this._dipaiLargeVar.SetActive(true);
            _dipaiLargeVar.GetComponent<Animation>().GetComponent<Animation>().Play("dipai");
            // Storage and the animation happen regardless, but the flip coroutine starts only
            // while the view exists.
            if (_view != null)
                Main.instance.StartCoroutine(Func_PlayeChangeCard(str));
        }
        /// <summary>
        /// 底牌翻转动画
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private IEnumerator Func_PlayeChangeCard(string[] str)
        {
            // Fixed delays, not read from the clip: card 0 turns at about 0.167 s, cards 1 and 2
            // follow 0.083 s apart, and the swap to the small row comes 0.783 s later, about 1.117
            // s after start.
            yield return new WaitForSeconds(0.166666669f);

            Func_ChangePokerimage(str, 0);
            yield return new WaitForSeconds(0.0833333358f);

            Func_ChangePokerimage(str, 1);
            yield return new WaitForSeconds(0.0833333358f);


            Func_ChangePokerimage(str, 2);
            yield return new WaitForSeconds(0.783333361f);

            try
            {
                for (int i = 0; i < 3; i++)
                {
                    // Small-row sprites are named "s" plus the card string, so "12" becomes "s12".
                    // showDipaiFinishVar is raised only after the swap succeeds; an exception here
                    // skips both the flag and the event.
                    _dipaicardrealVar[i].GetComponent<UISprite>().spriteName = "s" + str[i];
                    _dipaicardrealVar[i].GetComponent<UISprite>().MakePixelPerfect();
                }
                _dipairealVar.SetActive(true);
                _dipaiLargeVar.SetActive(false);
                this.ddzproxyVar.IsShowDipaiVar = true;
                if (this.showDipaiFinishVar != null)
                {
                    this.showDipaiFinishVar();
                }
            }
            catch (Exception e)
            {

            }

        }
        /// <summary>
        /// 改图片
        /// </summary>
        /// <param name="str"></param>
        /// <param name="index"></param>
        private void Func_ChangePokerimage(string[] str, int index)
        {
            // Hides the card's back sprite and builds its face from GAPokerResManager textures: a
            // white base named by the manager's prefix, a point texture and a suit texture for the
            // value. Values above 52 put the point at y 30, others at y 56, so 53 gives 30 and 13
            // gives 56. int.Parse throws on non-numeric text, and with no catch here that ends the
            // calling coroutine.
            if (_view != null)
            {
                VelneRel.GAPokerManager ddzManagerVar = VelneRel.GAPokerManager.instance;
                int value = int.Parse(str[index]);
                this._dipaicardVar[index].GetComponent<UISprite>().enabled = false;
                this._dipaicardVar[index].transform.Find("cardnomal").GetComponent<UITexture>().mainTexture = GAPokerResManager.InstanceVar.Func_GetCurTextureByName(ddzManagerVar.Func_GetPrefixTextureName() + "牌白底");
                this._dipaicardVar[index].transform.Find("cardnomal").gameObject.SetActive(true);
                this._dipaicardVar[index].transform.Find("cardnomal/num").GetComponent<UITexture>().mainTexture = GAPokerResManager.InstanceVar.Func_GetCurTextureByName(ddzManagerVar.Func_GetPokerPoint(value));
                Transform numTran = this._dipaicardVar[index].transform.Find("cardnomal/num");
                if (value > 52)
                {
                    numTran.localPosition = new Vector3(numTran.localPosition.x, 30f, 0f);
                }
                else
                {
                    numTran.localPosition = new Vector3(numTran.localPosition.x, 56f, 0f);
                }
                this._dipaicardVar[index].transform.Find("cardnomal/type").GetComponent<UITexture>().mainTexture = GAPokerResManager.InstanceVar.Func_GetCurTextureByName(ddzManagerVar.Func_GetPokerType(value));
                ddzManagerVar.Func_SetPokerPointColor(this._dipaicardVar[index].transform.Find("cardnomal").gameObject, value);
                this._dipaicardVar[index].transform.Find("cardnomal/num").GetComponent<UITexture>().MakePixelPerfect();
                this._dipaicardVar[index].transform.Find("cardnomal/type").GetComponent<UITexture>().MakePixelPerfect();
            }

        }
        /// <summary>
        /// 没有动画的地牌显示
        /// </summary>
        /// <param name="str"></param>
        public void Func_UpdateDipaiWithOutAnmition(string[] str)
        {
            // Jumps straight to the end state: the small row is shown, "dipai" is stopped and the
            // large group hidden. showDipaiFinishVar is not raised.
            _dipairealVar.SetActive(true);
            _dipaiLargeVar.GetComponent<Animation>().GetComponent<Animation>().Stop("dipai");
            _dipaiLargeVar.SetActive(false);
            for (int i = 0; i < 3; i++)
            {
                _dipaicardrealVar[i].GetComponent<UISprite>().spriteName = "s" + str[i];
                _dipaicardrealVar[i].GetComponent<UISprite>().MakePixelPerfect();
            }
            this.ddzproxyVar.IsShowDipaiVar = true;
            VelneRel.GAPokerManager.instance.sDipaiVar.Clear();
            // Unlike Func_UpdateDipai, this loop checks the length and skips empty entries instead
            // of stopping, so {"3","","9"} stores "3" and "9".
            for (int i = 0; i < 3; i++)
            {
                if (i < str.Length)
                    if (!string.IsNullOrEmpty(str[i]))
                    {
                        VelneRel.GAPokerManager.instance.sDipaiVar.Add(str[i]);
                    }
            }
        }
        /// <summary>
        ///  牌型显示
        /// </summary>
        /// <param name="pinfo"></param>
        public virtual void Func_ShowCard(VelneRel.PokerInfo pinfo)
        {
            // Nsite must be 0, 1 or 2; any other value gets a null parent and the GetComponent
            // call throws. Each start position equals the one the matching clear method restores,
            // and the tween then moves the grid from there.
            Transform par = Func_GetPokerSendParent(pinfo.Nsite);
            par.GetComponent<UIWidget>().alpha = 1f;
            Vector3 pos = Vector3.zero;
            if (pinfo.Nsite == 0)
            {
                pos = new Vector3(0f, -180f, 0f);
            }
            else if (pinfo.Nsite == 1)
            {
                pos = new Vector3(-106f, -152f, 0f);
            }
            else if (pinfo.Nsite == 2)
            {
                pos = new Vector3(113f, -152f, 0f);
            }
            par.transform.localPosition = pos;

            Func_ShowSendCard(par, pinfo.Nsite, pinfo.Data, pinfo.Hvalue);
        }
        /// <summary>
        ///  得到出牌的父节点
        /// </summary>
        /// <param name="nsite"></param>
        /// <returns></returns>
        public virtual Transform Func_GetPokerSendParent(int nsite)
        {
            // Looks the child up by name on each call; these are the same transforms stored in
            // pokergirdVar.
            if (nsite == 0)
            {
                return _anchorbtmVar.Find("mysend").transform;
            }
            else if (nsite == 1)
            {
                return _anchorrtVar.Find("card/gird").transform;
            }
            else if (nsite == 2)
            {
                return _anchorltVar.Find("card/gird").transform;
            }
            return null;

        }
        /// <param name="nsite"></param>
        /// <returns></returns>
        public virtual Vector3 Func_GetEndPoint(int nsite)
        {
            // Target of the tween in Func_TweenPoker. For seats 1 and 2 it matches the positions
            // Func_ShowLastCardByData sets directly, while seat 0 ends at (0,5) rather than
            // (0,-180). Unknown seats get Vector3.zero.
            Vector3 vtr = Vector3.zero;
            if (nsite == 0)
            {
                vtr = new Vector3(0f, 5f, 0f);
            }
            else if (nsite == 1)
            {
                vtr = new Vector3(-223f, -174f, 0f);
            }
            else if (nsite == 2)
            {
                vtr = new Vector3(228f, -174f, 0f);
            }
            return vtr;
        }
        /// <summary>
        ///  得到out出牌的list
        /// </summary>
        /// <param name="site"></param>
        /// <returns></returns>
        public virtual List<GameObject> Func_GetCurParentPokerList(int site)
        {
            // Returns the manager's live list for the seat, so callers add to and clear the list
            // that owns the card objects; unknown seats get null.
            VelneRel.GAPokerManager ddzManagerVar = VelneRel.GAPokerManager.instance;
            if (site == 0)
            {
                return ddzManagerVar.lpokerMySendVar;
            }
            else if (site == 1)
            {
                return ddzManagerVar.lpokerp1sendVar;
            }
            else if (site == 2)
            {
                return ddzManagerVar.lpokerp2sendVar;
            }
            return null;
        }
        /// <summary>
        /// 提高该方位出牌的层级
        /// </summary>
        /// <param name="site"></param>
        protected void Func_ChangePlayerCardDepthBySite(int site)
        {
            // Gives the seat's cards depths 1000 + i, so three cards get 1000, 1001 and 1002. That
            // puts them above the 0, 50 and 100 bases used when cards are created.
            List<GameObject> list = Func_GetCurParentPokerList(site);
            VelneRel.GAPokerManager ddzManagerVar = VelneRel.GAPokerManager.instance;
            if (list != null && list.Count > 0)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    GameObject go = list[i];
                    ddzManagerVar.Func_SetPokerDepth(go, 1000 + i);
                }
            }
        }
        /// <summary>
        /// 显示发的牌
        /// </summary>
        /// <param name="par"></param>
        /// <param name="nsite"></param>
        /// <param name="data"></param>
        /// <param name="hval"></param>
        public virtual void Func_ShowSendCard(Transform par, int nsite, string data, int hval)
        {
            try
            {
                // Cards from earlier in this list are destroyed first. The depth base is 50 for
                // seat 0, 100 for seat 1 and 0 otherwise, and card i gets base + i.
                VelneRel.GAPokerManager ddzManagerVar = VelneRel.GAPokerManager.instance;

                List<GameObject> list = Func_GetCurParentPokerList(nsite);
                this.Func_ClearPokerBySite(nsite);
                var index = 50;
                if (nsite == 0)
                {
                    index = 50;
                }
                else if (nsite == 1)
                {
                    index = 100;
                }
                else
                {
                    index = 0;
                }
                // Only the text before the first ';' is read, as comma-separated integers; values
                // outside 1..54 are skipped but still use up an index. For example "3,0,17;x" at
                // seat 1 creates cards 3 and 17 at depths 100 and 102. A non-numeric entry throws
                // into the catch, keeping any cards already created, and empty data only clears.
                if (!string.IsNullOrEmpty(data))
                {
                    string[] all = data.Split(';');
                    string[] str = all[0].Split(',');
                    for (int i = 0; i < str.Length; i++)
                    {
                        int value = Convert.ToInt32(str[i]);
                        if (!(value > 0 && value < 55)) { continue; }

                        GameObject go = ddzManagerVar.Func_CreatePokerById(value, par, _pokernomalVar);
                        go.GetComponent<Collider>().enabled = false;
                        ddzManagerVar.Func_SetPokerDepth(go, index + i);
                        ddzManagerVar.Func_ShowDizhuPokerIcon(nsite, str, i, go);
                        list.Add(go);
                    }
                    // Asks the UIGrid to relay the new children before the tween coroutine shrinks
                    // and moves the grid.
                    par.GetComponent<UIGrid>().repositionNow = true;
                    Main.instance.StartCoroutine(Func_TweenPoker(par.gameObject, nsite, hval));
                }
            }
            catch
            {

            }
        }
        /// <summary>
        ///	协城执行出牌的动画
        /// </summary>
        /// <param name="go"></param>
        /// <returns></returns>
        public virtual IEnumerator Func_TweenPoker(GameObject go, int nsite, int hval)
        {

            try
            {
                // The grid is first scaled to zero so it stays invisible until the tween starts.
                // After 0.01 s it moves to the seat's end point and grows to 0.75 over 0.15 s.
                // After 0.16 s, just past the tween, the end effect runs. Each step has its own
                // catch, so one failure does not stop the later steps.
                go.transform.localScale = Vector3.zero;
            }
            catch
            {
            }
            yield return new WaitForSeconds(0.01f);
            try
            {
                Vector3 vtr = Func_GetEndPoint(nsite);
                TweenPosition.Begin(go, 0.15f, vtr);
                TweenScale.Begin(go, 0.15f, new Vector3(0.75f, 0.75f, 0.75f));
            }
            catch
            {
            }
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
        /// 出牌结束之后
        /// </summary>
        /// <param name="go"></param>
        public virtual void Func_PlaySendPokerEndEffect(GameObject go, int nsite, int hval)
        {
            try
            {
                // The clip is sampled at time 0 before it plays, so it starts from its first
                // frame. Its length is stored before Func_PlayZhaDanAnimition starts the coroutine
                // that waits on sendLendlength, and hval is passed on as the card-type value.
                Main.instance.AnimationSample(go.GetComponent<Animation>(), "send", 0f);
                go.GetComponent<Animation>().Play("send");
                sendLendlength = go.GetComponent<Animation>()["send"].clip.length;
                Func_PlayZhaDanAnimition(new VelneRel.AnmitionInfo(nsite, hval));
            }
            catch { }
        }
        /// <summary>
        ///  清楚牌面上的牌
        /// </summary>
        /// <param name="site"></param>
        public virtual void Func_ClearPokerBySite(int site)
        {
            // Only seats 0 to 2 are handled; other values clear nothing.
            switch (site)
            {
                case 0:
                    this.Func_ClearMySendPoker();
                    break;
                case 1:
                    this.Func_Clearp1SendPoker();
                    break;
                case 2:
                    this.Func_Clearp2SendPoker();
                    break;
            }
        }
        /// <summary>
        /// 清理自己出的刷
        /// </summary>
        public virtual void Func_ClearMySendPoker()
        {

            // Each card is destroyed before the list is emptied, so the list never keeps
            // references to destroyed objects. The grid returns to the seat-0 start position that
            // Func_ShowCard also uses.
            if (_view == null) { return; }
            VelneRel.GAPokerManager ddzManagerVar = VelneRel.GAPokerManager.instance;
            if (ddzManagerVar.lpokerMySendVar != null && ddzManagerVar.lpokerMySendVar.Count > 0)
            {
                foreach (GameObject go in ddzManagerVar.lpokerMySendVar)
                {
                    NGUITools.Destroy(go);
                }
                ddzManagerVar.lpokerMySendVar.Clear();
            }
            _anchorbtmVar.Find("mysend").localPosition = new Vector3(0f, -180f, 0f);

        }
        public virtual void Func_Clearp1SendPoker()
        {
            // Same steps as Func_ClearMySendPoker for seat 1, restoring the right-top grid to
            // (-106,-152).
            if (_view == null) { return; }
            VelneRel.GAPokerManager ddzManagerVar = VelneRel.GAPokerManager.instance;
            if (ddzManagerVar.lpokerp1sendVar != null && ddzManagerVar.lpokerp1sendVar.Count > 0)
            {
                foreach (GameObject go in ddzManagerVar.lpokerp1sendVar)
                {
                    NGUITools.Destroy(go);
                }
                ddzManagerVar.lpokerp1sendVar.Clear();
            }
            _anchorrtVar.Find("card/gird").localPosition = new Vector3(-106f, -152f, 0f);
        }
        /// <summary>
        /// 默认状态的清理出的牌
        /// </summary>
        public virtual void Func_Clearp2SendPoker()
        {
            // Same steps for seat 2, restoring the left-top grid to (113,-152).
            if (_view == null) { return; }
            VelneRel.GAPokerManager ddzManagerVar = VelneRel.GAPokerManager.instance;
            if (ddzManagerVar.lpokerp2sendVar != null && ddzManagerVar.lpokerp2sendVar.Count > 0)
            {
                foreach (GameObject go in ddzManagerVar.lpokerp2sendVar)
                {
                    NGUITools.Destroy(go);

                }
                ddzManagerVar.lpokerp2sendVar.Clear();
            }
            _anchorltVar.Find("card/gird").localPosition = new Vector3(113f, -152f, 0f);
        }
        /// <summary>
        /// Empty here; Func_ClearPokerBySite never calls this or Func_Clearp4SendPoker.
        /// </summary>
        public virtual void Func_Clearp3SendPoker()
        {

        }
        public virtual void Func_Clearp4SendPoker()
        {

        }
        /// <summary>
        ///  清理底牌
        /// </summary>
        public virtual void Func_ClearDipai()
        {
            // Only hides both bottom-card groups; sDipaiVar and IsShowDipaiVar are left as they
            // are.
            if (_view != null)
            {
                this._dipaiLargeVar.SetActive(false);
                _dipairealVar.SetActive(false);
            }

        }
        /// <summary>
        ///  变成ing状态方便一次显示出6张手牌
        /// </summary>
        /// <param name="cmd"></param>
        public void Func_ShowLastCards(string cmd)
        {
            if (!string.IsNullOrEmpty(cmd))
            {
                // Segment i of the ';'-split text goes to seat i, so "3,4;17;" gives seat 0 "3,4",
                // seat 1 "17" and seat 2 "" (nothing created). Existing cards are not cleared
                // first.
                string[] strtemp = cmd.Split(';');
                for (int i = 0; i < strtemp.Length; i++)
                {
                    Func_ShowLastCardByData(i, strtemp[i]);

                }
            }

        }
        /// <summary>
        ///  显示最后一轮的手牌
        /// </summary>
        /// <param name="site"></param>
        /// <param name="data"></param>
        public virtual void Func_ShowLastCardByData(int site, string data)
        {
            // Seat 0 and any unlisted seat default to the bottom grid and my-send list. An
            // unlisted seat keeps the grid's current position.
            Transform par = _anchorbtmVar.Find("mysend").transform;
            List<GameObject> list = VelneRel.GAPokerManager.instance.lpokerMySendVar;
            switch (site)
            {
                case 0:
                    {
                        par = _anchorbtmVar.Find("mysend").transform;
                        par.transform.localPosition = new Vector3(0f, -180f, 0f);
                        list = VelneRel.GAPokerManager.instance.lpokerMySendVar;
                        break;
                    }
                case 1:
                    {
                        par = _anchorrtVar.Find("card/gird").transform;
                        // Seats 1 and 2 go straight to their tween end points, and the scale is
                        // set to 0.75 directly, so the final layout shows with no tween.
                        par.transform.localPosition = new Vector3(-223f, -174f, 0f);
                        list = VelneRel.GAPokerManager.instance.lpokerp1sendVar;
                        break;
                    }
                case 2:
                    {
                        par = _anchorltVar.Find("card/gird").transform;
                        par.transform.localPosition = new Vector3(228f, -174f, 0f);
                        list = VelneRel.GAPokerManager.instance.lpokerp2sendVar;
                        break;
                    }
            }

            par.localScale = new Vector3(0.75f, 0.75f, 0.75f);
            Func_CreateLastCard(par, site, list, data);
        }
        /// <summary>
        ///  创建最后的手牌
        /// </summary>
        /// <param name="par"></param>
        /// <param name="site"></param>
        /// <param name="list"></param>
        /// <param name="data"></param>
        public virtual void Func_CreateLastCard(Transform par, int site, List<GameObject> list, string data)
        {
            // Uses the same depth bases as Func_ShowSendCard, but card i gets base + i*2 + 5, so
            // seat 1 card 2 gets 100 + 4 + 5 = 109. The data is already one segment here, so
            // splitting on ';' again keeps it whole.
            var index = 50;


            if (site == 0)
            {
                index = 50;
            }
            else if (site == 1)
            {
                index = 100;
            }
            else
            {
                index = 0;
            }

            par.GetComponent<UIWidget>().alpha = 1f;

            if (!string.IsNullOrEmpty(data))
            {
                string[] all = data.Split(';');
                string[] str = all[0].Split(',');
                for (int i = 0; i < str.Length; i++)
                {
                    int value = Convert.ToInt32(str[i]);
                    if (!(value > 0 && value < 55)) { continue; }

                    GameObject go = VelneRel.GAPokerManager.instance.Func_CreatePokerById(value, par, _pokernomalVar);
                    // Each card's "icon" child is hidden before Func_ShowDizhuPokerIcon runs, so
                    // only that call can show it. There is no catch, so a non-numeric entry throws
                    // to the caller.
                    go.transform.Find("icon").gameObject.SetActive(false);
                    go.GetComponent<Collider>().enabled = false;
                    VelneRel.GAPokerManager.instance.Func_SetPokerDepth(go, index + i * 2 + 5);
                    VelneRel.GAPokerManager.instance.Func_ShowDizhuPokerIcon(site, str, i, go);
                    list.Add(go);
                }

            }

            par.GetComponent<UIGrid>().repositionNow = true;

        }
        /// <param name="active"></param>
        public virtual void Func_SetTopDiPaiActive(bool active)
        {
            this._dipairealVar.SetActive(active);
        }
        /// <summary>
        /// 播放炸弹动画
        /// </summary>
        /// <param name="aninfo"></param>
        public void Func_PlayZhaDanAnimition(VelneRel.AnmitionInfo aninfo)
        {
            // The seat and type come from the AnmitionInfo; Func_PlaySendPokerEndEffect builds it
            // from the played hand's hval.
            Main.instance.StartCoroutine(Func_WaitZhadanfinish(aninfo.Nsite, aninfo.Ntype));
        }
        /// <summary>
        /// Length in seconds of the last "send" clip played; until one has played it is 0, so the
        /// effect wait has no delay.
        /// </summary>
        protected float sendLendlength;
        /// <summary>
        /// 等出牌动画结束后播放炸弹或火箭特效
        /// </summary>
        /// <param name="site"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        IEnumerator Func_WaitZhadanfinish(int site, int type)
        {
            try
            {
                // Both effects are hidden first, then the coroutine waits for the send clip before
                // showing anything.
                _zhadanVar.SetActive(false);
                _roketVar.SetActive(false);
            }
            catch (Exception e)
            {
            }
            yield return new WaitForSeconds(sendLendlength);
            float tweentime = 0f;

            GameObject tweenGo = _zhadanVar;
            try
            {
                // Types 4, 5 and 7 show the bomb under the seat's bomb parent; type 6 shows the
                // rocket; other values, such as 3 or 8, show nothing. The site indexes
                // three-element arrays, so a site above 2 throws into the catch.
                if (type > 3 && type < 8&&type!=6)
                {
                    _zhadanVar.transform.parent = _zhadanparVar[site].transform;
                    _zhadanVar.transform.localPosition = Vector3.zero;
                    _zhadanVar.transform.localScale = Vector3.one;
                    _zhadanVar.SetActive(true);
                    tweenGo = _zhadanVar;
                    PelleVex.GAGameCamera.InstanceVar.Func_PlayUiCameraShake();
                }
                else if (type == 6)
                {
                    _roketVar.transform.parent = _roketParVar[site].transform;
                    _roketVar.transform.localPosition = Vector3.zero;
                    _roketVar.SetActive(true);
                    tweenGo = _roketVar;
                    PelleVex.GAGameCamera.InstanceVar.Func_PlayUiCameraShake();
                }
            }
            catch (Exception e)
            {
            }
            // Waits one frame so the Animator has entered its state before the length is read; if
            // reading fails, tweentime stays 0 and the effect is hidden at once.
            yield return 0;
            try
            {
                tweentime = tweenGo.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length;
            }
            catch (Exception e)
            {
            }
            yield return new WaitForSeconds(tweentime);
            try
            {
                // Any type other than 6 hides the bomb, including types that never showed it.
                if (type == 6)
                {
                    _roketVar.SetActive(false);
                }
                else
                {

                    _zhadanVar.SetActive(false);
                }
            }
            catch (Exception e)
            {
            }
            yield break;
        }
        public void Func_PlayFeijiAnmition()
        {
            Main.instance.StartCoroutine(Func_FeijiFinish());
        }
        /// <returns></returns>
        IEnumerator Func_FeijiFinish()
        {
            float tweentime = 0f;
            // Turning the object off and on again restarts its Animator. The coroutine then waits
            // one frame, reads the state length and hides the plane once that time has passed.
            _feijiVar.SetActive(false);
            _feijiVar.SetActive(true);
            yield return 0;
            try
            {
                tweentime = _feijiVar.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length;
            }
            catch (Exception e)
            {
            }
            yield return new WaitForSeconds(tweentime);
            _feijiVar.SetActive(false);
            yield break;
        }
        /// <summary>
        ///  获得抢庄的飞机翅膀
        /// </summary>
        /// <param name="msg"></param>
        public virtual void Func_PlayGetBombPokerAnmition(string msg)
        {
            if (!string.IsNullOrEmpty(msg))
            {
                // The message is "data,nsite", so "2,1" means seat 1 and clip "1_2". Depths are
                // raised before the clone so the copy carries them. The grid is cloned under the
                // same parent with its position and scale, so the clone can animate after
                // Func_ClearPokerBySite destroys the original cards. Only one clone is kept, and
                // any earlier one is destroyed.
                string[] str = msg.Split(',');
                int data = int.Parse(str[0]);
                int nsite = int.Parse(str[1]);
                Func_ChangePlayerCardDepthBySite(nsite);
                Transform otherTran = pokergirdVar[nsite];
                if (bombCloneObjVar != null)
                {
                    NGUITools.Destroy(bombCloneObjVar);
                }

                bombCloneObjVar = NGUITools.AddChild(otherTran.parent.gameObject, otherTran.gameObject);
                bombCloneObjVar.transform.localPosition = otherTran.transform.localPosition;
                bombCloneObjVar.transform.localScale = otherTran.transform.localScale;
                string nameTemp = nsite + "_" + data;
                Main.instance.AnimationSample(bombCloneObjVar.GetComponent<Animation>(), nameTemp, 0f);
                bombCloneObjVar.GetComponent<Animation>().Play(nameTemp);
                Func_ClearPokerBySite(nsite);
            }
        }
        /// <summary>
        /// 显示牌面明牌（提牌的时候）
        /// </summary>
        /// <param name="pinfo"></param>
        public virtual void Func_ShowMingPai(VelneRel.PokerInfo pinfo)
        { }
        /// <summary>
        /// 不是自由出牌的选牌吧
        /// </summary>
        /// <param name="data"></param>
        public virtual void Func_ShowSeltFriendCardUI(string[] data)
        {
        }
        /// <summary>
        /// 选中第几张牌 其他人的表现
        /// </summary>
        /// <param name="id"></param>
        public virtual void Func_PlaySeltCard(string id)
        {

        }
        /// <summary>
        ///  关闭UI
        /// </summary>
        public virtual void Func_CloseSletCardUI()
        {
        }
        /// <summary>
        /// 红桃4动画
        /// </summary>
        /// <param name="site"></param>
        public virtual void Func_ShowHeiTao4Animition(int site)
        {

        }
        /// <summary>
        /// 产生信任方位的特效
        /// </summary>
        /// <param name="dinfo"></param>
        public virtual void Func_ShowFriendCardAnimition(VelneRel.GADeskInfo dinfo)
        {

        }
        /// <summary>
        /// 顶端显示选择信任人
        /// </summary>
        /// <param name="dinfo"></param>
        public virtual void Func_ShowSeltFriendCard(VelneRel.GADeskInfo dinfo)
        {

        }
        /// <summary>
        /// 顶端中间显示选择信任人的牌
        /// </summary>
        /// <param name="dinfo"></param>
        public virtual void Func_ShowSeltFriendCardInTop(VelneRel.GADeskInfo dinfo)
        {

        }
        /// <summary>
        /// 去掉选择信任人的牌
        /// </summary>
        /// <param name="cardid"></param>
        public virtual void Func_CancerSeltFriendCard(int cardid)
        {

        }
        /// <summary>
        /// Destroys the clone from Func_PlayGetBombPokerAnmition while the view still exists; the
        /// field is not set to null.
        /// </summary>
        public virtual void Func_ClearBombCloneObj()
        {
            if (_view != null && bombCloneObjVar != null)
            {
                NGUITools.Destroy(bombCloneObjVar);
            }
        }
        /// <param name="body"></param>
        /// <param name="site"></param>
        public virtual void Func_ShowSmallBackAanimation(string[] body, string site)
        { }
        /// <param name="body"></param>
        /// <param name="site"></param>
        public virtual void Func_ShowSmallBackANoanimation(string[] body, string site)
        { }
        /// <param name="site"></param>
        public virtual void Func_ClearBackA(int site)
        {

        }
        /// <param name="site"></param>
        public virtual void Func_ShowRedAAnimation(string site, string type)
        {

        }
        /// <param name="site"></param>
        public virtual void Func_ClearRedA(string site)
        {

        }
        /// <summary>
        /// Empty in this class like every Red A and Back A method above, so calling these on this
        /// base view has no effect.
        /// </summary>
        public virtual void Func_ShowRedANoAnimation(string site, string type)
        {

        }



    }
}
