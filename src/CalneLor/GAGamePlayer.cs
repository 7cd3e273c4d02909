/*
 * Drives what one seat at a mahjong table shows in Unity: hand tiles, melded groups under "down",
 * the discard rows with their shadows, same-card highlighting, and the win reveal with hand
 * animations. The constructor clones the hand, hand-tile and discard prefabs under the seat root,
 * whose numeric name becomes the seat index that picks back materials and the discard row width.
 * Each discard fills one slot of a single template row, chosen as _count modulo MaxCount; when the
 * row is full, Func_ChangeLine copies it into _discards and reuses the template for the next row.
 * Timed steps run through CoroutineManager delays and Main.instance coroutines, so _count, _line,
 * _curAniName, _curScript, isHu and _aniModels must stay in step between the play, stop, reveal
 * and reset calls.
 */
namespace CalneLor
{
    using UnityEngine;
    using PelleVex;
    using RenvoVio.BaseCom;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System;

    /// <summary>
    /// 血战游戏玩家类
    /// </summary>
    public class GAGamePlayer
    {
        #region 变量

        #region 对象
        /// <summary>
        /// Seat root; its name must parse as an integer seat index, and it must hold "hand",
        /// "discard" and "down" children, which the constructor and Func_UpdateCards look up by
        /// name.
        /// </summary>
        protected Transform _root;
        protected GameObject _leftHand;
        protected GameObject _rightHand;
        /// <summary>
        /// Clone of the hand-tile model; its children become _scards, and during a win reveal it is
        /// copied again into _aniModels.
        /// </summary>
        protected GameObject _mahjong;
        /// <summary>
        ///玩家手牌摸到的牌
        /// </summary>
        protected List<Transform> _scards;
        /// <summary>
        /// Discard template row, holding slots named "Mahjong_H_______0" plus a 1-based position
        /// and a "Hand_mo_R" hand; its parent also collects the frozen copies of full rows, and
        /// Func_ResetCard expects the template to be that parent's first child.
        /// </summary>
        protected GameObject _discard;
        /// <summary>
        /// 当前抓到的牌
        /// </summary>
        protected string _curCareID;
        /// <summary>
        /// Card ids in the hand, set through ShowCards or HandCards; the win reveal takes the last
        /// entry as the winning tile.
        /// </summary>
        protected string[] _handcards;
        /// <summary>
        /// 手上暗杠的牌
        /// </summary>
        protected string[] _handKouCards;
        private string[] _randomHandcards;
        /// <summary>
        /// Meld groups shown under "down"; each one takes three hand slots away from the start of
        /// _scards when kouIndex is computed.
        /// </summary>
        protected List<GAShowCardInfo> _donwCards;
        /// <summary>
        /// Not created by the constructor, so it can stay null; Func_ClearKouCards returns early in
        /// that case.
        /// </summary>
        protected List<GAShowCardInfo> _kouCards;

        /// <summary>
        /// Slots in one discard row: Constant.HORIZONTAL for seats 0 and 2, Constant.VERTICAL for
        /// the others.
        /// </summary>
        protected int MaxCount;

        /// <summary>
        /// Per-row position into the key order of the proxy's TypeAnis, indexed by _line, so it
        /// needs an entry for every row this seat can reach.
        /// </summary>
        protected int[] _actionList;
        /// <summary>
        /// Zero-based discard row currently being filled; only Func_ChangeLine raises it and only
        /// Func_ResetCard sets it back to zero.
        /// </summary>
        protected int _line;
        /// <summary>
        /// Row number (the value of _line right after it is raised, so starting at 1) to the frozen
        /// copies of that row's slots.
        /// </summary>
        protected Dictionary<int, List<GameObject>> _discards;
        /// <summary>
        /// Tiles this seat has discarded since the last reset; the slot for the next discard is
        /// _count % MaxCount.
        /// </summary>
        protected int _count;
        /// <summary>
        /// Set by HuPai so that the next Func_WaitForPlay starts Func_ShowAnimtion;
        /// Func_ShowAnimtion clears it again.
        /// </summary>
        protected bool isHu;
        /// <summary>
        /// Indexed by seat to give the material key for face-down hand tiles, so the seat index
        /// must be 0 to 3.
        /// </summary>
        protected string[] bgName = new string[4] { "bg_right", "bg_left", "bg_left", "bg_right" };
        /// <summary>
        /// Indexed by seat like bgName; the result is kept in strZaBg.
        /// </summary>
        protected string[] zaName = new string[4] { "bg_zaright", "bg_zaright", "bg_zaleft", "bg_zaleft" };
        protected string strBg = string.Empty;
        protected string strZaBg = string.Empty;
        /// <summary>
        /// Animation name of the latest discard; Func_StopPlayCard does nothing while it is empty.
        /// </summary>
        protected string _curAniName = string.Empty;
        /// <summary>
        /// Second clone of the hand-tile model used during a win reveal; null outside a reveal,
        /// destroyed by Func_ResetCard.
        /// </summary>
        protected GameObject _aniModels;
        /// <summary>
        /// Children of _aniModels, reversed in the same way as _scards so that the same index names
        /// the same position in both lists.
        /// </summary>
        protected List<Transform> _aniScards;

        //相同牌提示
        protected List<GameObject> sameDiscards = new List<GameObject>();
        /// <summary>
        /// Parallel to sameDiscards: the shared material each highlighted discard had before the
        /// tip was applied, used to restore it.
        /// </summary>
        protected Material[] sameDiscardMats;
        protected List<GameObject> sameDowncards = new List<GameObject>();
        /// <summary>
        /// Parallel to sameDowncards, holding each meld tile's material from before the tip.
        /// </summary>
        protected Material[] sameDowncardMats;
        /// <summary>
        /// Card id of the active highlight; empty means none, and Func_HideSameCardTip and
        /// Func_RefreshSameCardTip both check it.
        /// </summary>
        protected string sameCard;
        #endregion

        #region 整型
        /// <summary>
        /// Seat index parsed from the root name; cast to GAPlayerSite to choose the shadow variants
        /// for this seat.
        /// </summary>
        protected int _site;
        /// <summary>
        /// Tile count for the last stage of the staged reveal started by Func_EffectCard.
        /// </summary>
        protected int _effectCount;
        #endregion

        #region 布尔

        /// <summary>
        /// True while a discard animation is in flight; Func_StopCurPlayCard only jumps the
        /// animation to its end while this is set.
        /// </summary>
        protected bool _isPlaycard;
        #endregion

        #region 字符
        /// <summary>
        /// Timing record of the latest discard animation: Start, End, Down, During and DownLength
        /// are read from it.
        /// </summary>
        protected GAActionScript _curScript;
        #endregion

        #region 代理
        /// <summary>
        /// Slot transform most recently filled by a discard, exposed through LastCard.
        /// </summary>
        protected Transform _lastCard;
        /// <summary>
        /// One-shot flag: the next Func_UpdateCards plays the effect on the newest meld, then
        /// clears it.
        /// </summary>
        protected bool _PlayDownCardEffect = false;
        /// <summary>
        /// Called by HuFinish once the reveal animation has had time to end.
        /// </summary>
        public System.Action actionFinish = null;

        #endregion
        #endregion

        #region 构造

        public GAGamePlayer() { }

        /// <summary>
        /// Builds the seat from prefabs; root.name must be a numeric seat index or Convert.ToInt32
        /// throws.
        /// </summary>
        public GAGamePlayer(Transform root, GameObject left, GameObject right, GameObject mj, GameObject dis, int[] alist)
        {
            _root = root;
            _site = Convert.ToInt32(root.name);
            strBg = bgName[_site];
            strZaBg = zaName[_site];
            // Seats 0 and 2 share the horizontal row width; seats 1 and 3 use the vertical width.
            if (_root.name.Equals("0") || _root.name.Equals("2"))
            {
                MaxCount = Constant.HORIZONTAL;
            }
            else
            {
                MaxCount = Constant.VERTICAL;
            }
            // All three clones are parented under the "hand" child of the seat root.
            _leftHand = NGUITools.AddChild(_root.Find("hand").gameObject, left);
            _rightHand = NGUITools.AddChild(_root.Find("hand").gameObject, right);
            _mahjong = NGUITools.AddChild(_root.Find("hand").gameObject, mj);
            _scards = new List<Transform>();
            // Every hand tile starts hidden and face-down with this seat's back material.
            foreach (Transform item in _mahjong.transform)
            {
                item.gameObject.SetActive(false);
                item.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(this.strBg);
                _scards.Add(item);
            }
            // After reversing, _scards[0] is the model's last child, so slot indexes count from
            // the opposite end of the child list.
            _scards.Reverse();
            // The discard template is parented under the seat's "discard" child; its slots are
            // filled later by the discard methods.
            _discard = NGUITools.AddChild(_root.Find("discard").gameObject, dis);
            _actionList = alist;
            _discards = new Dictionary<int, List<GameObject>>();
            _donwCards = new List<GAShowCardInfo>();
            // _kouCards is left unset here, so it stays null unless a subclass assigns it.
            _lastCard = null;
        }

        /// <summary>
        /// Factory that picks the player class from the current game id: the three YaShan-style ids
        /// listed get YanShanGamePlayer, and every other id gets this base class.
        /// </summary>
        public static GAGamePlayer Func_GetPlayerInfo(Transform root, GameObject left, GameObject right,
       GameObject mj, GameObject dis, int[] alist)
        {
            GAGamePlayer p = null;


            switch (GlobalVar.GetGameIdType(GlobalVar.GAME_ID))
            {
                case RenvoVio.BaseCom.GameId_Type.YASHAN_FANGCHENGMAJIANG:
                case RenvoVio.BaseCom.GameId_Type.YASHAN_HUANGYANMAJIANG:
                case RenvoVio.BaseCom.GameId_Type.YSMJ:
                    p = new YanShanGamePlayer(root, left, right, mj, dis, alist);
                    break;
                default:
                    p = new GAGamePlayer(root, left, right, mj, dis, alist);
                    break;
            }

            return p;
        }
        #endregion

        #region 方法
        /// <summary>
        /// Restores any earlier highlight before gathering matches, because the gather step saves
        /// the current shared materials; without the restore it would save tip materials and never
        /// bring the originals back.
        /// </summary>
        public virtual void Func_ShowSameCardTip(string card)
        {
            Func_HideSameCardTip();
            Material mattip = GAGameManage.InstanceVar.Func_GetTipMaterial(card);
            Func_GetSameDiscard(card);
            Func_GetSameDowncard(card);
            Func_SetSameCardTip(mattip, true);
            // Recorded last so Func_RefreshSameCardTip can apply the same highlight again later.
            sameCard = card;
        }

        /// <summary>
        /// Applies the active highlight again so that discards and melds added since it was shown
        /// are gathered and highlighted too.
        /// </summary>
        public virtual void Func_RefreshSameCardTip()
        {
            if (!string.IsNullOrEmpty(sameCard))
            {
                Func_ShowSameCardTip(sameCard);
            }
        }

        /// <summary>
        /// Puts back the saved materials but keeps sameCard and the gathered lists; with state
        /// false Func_SetSameCardTip ignores the material argument and uses the saved arrays.
        /// </summary>
        public virtual void Func_HideSameCardTip()
        {
            if (!string.IsNullOrEmpty(sameCard))
            {
                Func_SetSameCardTip(GAGameManage.InstanceVar.Func_GetNormalMaterial(sameCard), false);
            }
        }

        /// <summary>
        /// Restores only the discard highlights and drops the discard lists, leaving meld data and
        /// sameCard as they are; Func_ChangeLine calls it so a row is copied with its original
        /// materials.
        /// </summary>
        public void ClearSameCardTip()
        {
            Func_HideSameCardTip();
            sameDiscards.Clear();
            sameDiscardMats = null;
        }

        /// <summary>
        /// Drops every gathered object and saved material without restoring anything, so tiles
        /// still showing a tip keep it.
        /// </summary>
        public virtual void ClearSameCardTipData()
        {
            sameDiscards.Clear();
            sameDiscardMats = null;
            sameDowncards.Clear();
            sameDowncardMats = null;
        }

        /// <summary>
        /// 设置相同牌显示
        /// </summary>
        /// <param name="m">显示材质</param>
        /// <param name="state">状态</param>
        public virtual void Func_SetSameCardTip(Material m, bool state)
        {
            string str = string.Empty;
            //出的相同牌
            for (int i = 0; i < sameDiscards.Count; i++)
            {
                // sameDiscardMats is indexed in step with sameDiscards, so both must come from the
                // same Func_GetSameDiscard call.
                if (sameDiscards[i] != null)
                {
                    if (state)
                    {
                        str += "原来---" + sameDiscards[i].GetComponent<Renderer>().sharedMaterial.name;
                        // The replacement comes from Func_GetMaterial, which swaps in a tip
                        // background for known meld backgrounds and otherwise uses the passed tip
                        // material.
                        sameDiscards[i].GetComponent<Renderer>().sharedMaterial = Func_GetMaterial(sameDiscards[i].GetComponent<Renderer>().sharedMaterial, m, state);
                        str += "\n现在---" + sameDiscards[i].GetComponent<Renderer>().sharedMaterial.name;
                    }
                    else
                    {
                        //取消时检测该相同牌是否为丙，如果是则不用取消
                        Color32 mainClor = (Color32)sameDiscards[i].GetComponent<Renderer>().sharedMaterial.GetColor("_MainColor");
                        if (mainClor.a != 76)
                        {
                            str += "存储---" + sameDiscardMats[i].name;
                            sameDiscards[i].GetComponent<Renderer>().sharedMaterial = sameDiscardMats[i];
                        }
                    }
                }
            }

            //下面的相同牌
            for (int i = 0; i < sameDowncards.Count; i++)
            {
                if (sameDowncards[i] != null)
                {
                    if (state)
                    {
                        sameDowncards[i].GetComponent<Renderer>().sharedMaterial = Func_GetMaterial(sameDowncards[i].GetComponent<Renderer>().sharedMaterial, m, state);
                    }
                    else
                    {
                        // For seat 0 both meld lists stay empty, because Func_GetSameDowncard
                        // returns early there, so this loop does nothing.
                        sameDowncards[i].GetComponent<Renderer>().sharedMaterial = sameDowncardMats[i];
                    }
                }
            }
        }

        /// <summary>
        /// 返回杠碰牌的显示材质
        /// </summary>
        /// <param name="target">目标材质</param>
        /// <param name="card">提示材质</param>
        /// <param name="state">状态</param>
        /// <returns>材质</returns>
        protected Material Func_GetMaterial(Material target, Material card, bool state)
        {
            string str = string.Empty;
            if (target.name.Contains("bg_zaright"))
                str = "bg_zaright";
            if (target.name.Contains("bg_zaleft"))
                str = "bg_zaleft";
            if (target.name.Contains("bg_info_r"))
                str = "bg_info_r";
            if (target.name.Contains("bg_info_l"))
                str = "bg_info_l";

            if (target.name.Contains("bg_info_blue_r"))
                str = "bg_info_r";
            if (target.name.Contains("bg_info_blue_l"))
                str = "bg_info_l";

            Material mat = card;
            if (str != string.Empty)
            {
                if (state)
                {
                    mat = GAGameManage.InstanceVar.Func_GetTipMaterial(str);
                }
                else
                {
                    mat = GAGameManage.InstanceVar.Func_GetNormalMaterial(str);
                }
            }
            return mat;
        }

        /// <summary>
        /// 根据牌型获取下边杠碰牌的相同牌
        /// </summary>
        /// <param name="card"></param>
        protected void Func_GetSameDowncard(string card)
        {
            // Seat 0 skips gathering and leaves the list as it was.
            if (_site == 0) return;
            sameDowncards.Clear();
            for (int i = 0; i < _donwCards.Count; i++)
            {
                GAShowCardInfo info = _donwCards[i];
                info.Func_GetCard(card, sameDowncards);
            }
            sameDowncardMats = new Material[sameDowncards.Count];
            for (int i = 0; i < sameDowncards.Count; i++)
            {
                // A null entry leaves a null saved material at the same index.
                if (sameDowncards[i] != null)
                    sameDowncardMats[i] = sameDowncards[i].GetComponent<Renderer>().sharedMaterial;
            }
        }

        /// <summary>
        /// 根据牌型获取是否存在相同牌
        /// </summary>
        /// <param name="card"></param>
        public void Func_GetSameDiscard(string card)
        {
            sameDiscards.Clear();
            // Counts the filled slots of the template row. With a row width of 8, _count 10 gives
            // 2 slots; _count 16 gives 0, which becomes 8 because that row is full but has not yet
            // been copied (that only happens on the next discard); _count 0 stays 0.
            int surplusIndex = _count % MaxCount;
            if (_count != 0 && surplusIndex == 0) surplusIndex = MaxCount;
            //兼容血战上次有相同牌不一致的问题
            //首先找到最后一张牌dis的Index
            for (int i = 0; i < surplusIndex; i++)
            {
                // Slot names are 1-based, so loop index i reads slot i + 1.
                Transform t = _discard.transform.Find("Mahjong_H_______0" + (i + 1));
                if (t.gameObject.activeSelf && t.GetComponent<Renderer>().sharedMaterial.name.Contains(card))
                {
                    Color32 mainClor = (Color32)t.GetComponent<Renderer>().sharedMaterial.GetColor("_MainColor");
                    // Tiles whose main color alpha is 76 are left out, the same test
                    // Func_SetSameCardTip uses when restoring.
                    if (mainClor.a != 76)
                    {
                        sameDiscards.Add(t.gameObject);
                    }
                }
            }
            // Frozen rows are searched in full, since their copies keep whatever material they had
            // when the row was copied.
            foreach (List<GameObject> objs in _discards.Values)
            {
                for (int i = 0; i < objs.Count; i++)
                {
                    GameObject disCard = objs[i];
                    if (disCard.activeSelf && disCard.GetComponent<Renderer>().sharedMaterial.name.Contains(card))
                    {
                        Color32 mainClor = (Color32)disCard.GetComponent<Renderer>().sharedMaterial.GetColor("_MainColor");
                        if (mainClor.a != 76)
                        {
                            sameDiscards.Add(disCard);
                        }
                    }
                }
            }

            // The snapshot taken here is what Func_SetSameCardTip later restores, matched by
            // index.
            sameDiscardMats = new Material[sameDiscards.Count];
            for (int i = 0; i < sameDiscards.Count; i++)
            {
                if (sameDiscards[i] != null)
                    sameDiscardMats[i] = sameDiscards[i].GetComponent<Renderer>().sharedMaterial;
            }
        }

        #region 属性

        /// <summary>
        /// 左手 
        /// </summary>
        public GameObject LeftHand
        {
            get { return this._leftHand; }
        }

        /// <summary>
        /// 右手
        /// </summary>
        public GameObject RightHand
        {
            get { return this._rightHand; }
        }

        /// <summary>
        /// 手牌
        /// </summary>
        public GameObject Mahjong
        {
            get { return this._mahjong; }
        }

        /// <summary>
        /// 弃牌
        /// </summary>
        public GameObject Discard
        {
            get { return this._discard; }
        }

        public List<GAShowCardInfo> KouCards
        {
            get { return this._kouCards; }
        }
        /// <summary>
        /// 手牌显示暗杠的牌
        /// </summary>
        public virtual void Func_SetKouMajong()
        {

        }

        /// <summary>
        /// Destroys each concealed-kong group through Func_Destory and empties the list; a null
        /// list is allowed.
        /// </summary>
        public void Func_ClearKouCards()
        {
            if (_kouCards == null)
                return;
            foreach (var item in _kouCards)
            {
                item.Func_Destory();
            }
            this._kouCards.Clear();
        }
        /// <summary>
        /// 下边牌
        /// </summary>
        public List<GAShowCardInfo> DownCards
        {
            get { return this._donwCards; }
        }

        /// <summary>
        /// Destroys every meld group's objects and empties the list, but keeps the list itself, so
        /// kouIndex falls to zero afterwards.
        /// </summary>
        public void Func_ClearDownCards()
        {
            foreach (var item in this._donwCards)
            {
                item.Func_Destory();
            }
            this._donwCards.Clear();
        }

        /// <summary>
        /// 初始卡牌
        /// </summary>
        /// <param name="cards"></param>
        public void Func_InitCard(List<string> cards)
        {
            Transform mj = _mahjong.transform;
        }

        /// <summary>
        /// 初始卡牌数量
        /// </summary>
        /// <param name="count"></param>
        public virtual void Func_InitCard(int count)
        {
            // Shows count face-down tiles after the slots that melds take up. With 2 melds
            // kouIndex is 6, so count 7 lights slots 6 to 12, as long as each stays below
            // Constant.MAXCOUNT.
            if (!_mahjong.activeSelf)
                _mahjong.SetActive(true);

            int kouIndex = 0;
            if (_donwCards.Count != 0)
            {
                kouIndex = _donwCards.Count * 3;
            }

            // Every slot is hidden first, so tiles lit by an earlier call do not stay on.
            if (_scards != null)
            {
                for (int i = 0; i < _scards.Count; i++)
                {
                    _scards[i].gameObject.SetActive(false);
                }
            }

            for (int i = 0; i < count; i++)
            {
                if (_scards.Count > 0 && (i + kouIndex) < Constant.MAXCOUNT)
                {
                    // Each lit tile is set back to this seat's back material before its shadow is
                    // worked out from its left neighbour.
                    _scards[i + kouIndex].GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(strBg);
                    _scards[i + kouIndex].gameObject.SetActive(true);
                    Func_RefreshHandCardShadow(i + kouIndex);
                }
            }
        }

        /// <summary>
        /// 摸牌单人效果
        /// </summary>
        /// <param name="count">牌数</param>
        /// <param name="preindex">位置</param>
        public virtual void Func_SinglePlayerEffectCard(int count, int preindex)
        {

        }

        public virtual void Func_SinglePlayerEffectCard(int count)
        {
            
        }
        /// <summary>
        /// 摸牌效果 
        /// </summary>
        /// <param name="site">玩家座位</param>
        /// <param name="count">牌个数</param>
        public virtual void Func_EffectCard(GAPlayerSite site, int count)
        {

        }

        /// <summary>
        /// 翻牌效果 
        /// </summary>
        /// <param name="count">牌个数</param>
        public virtual void Func_EffectCard(int count)
        {
            // A count of zero hides the whole hand model and ends there.
            if (count == 0)
            {
                _mahjong.SetActive(false);
                return;
            }
            if (!_mahjong.activeSelf)
                _mahjong.SetActive(true);

            _effectCount = count;
            Func_WaitForEffect();
        }

        /// <summary>
        /// Staged deal reveal: slots 0 to 3 now, then 0 to 7 after 0.15 s, 0 to 11 after another
        /// 0.15 s, and finally 0 to _effectCount − 1. Earlier slots are set again at each stage so
        /// their shadows are worked out once more.
        /// </summary>
        private void Func_WaitForEffect()
        {
            for (int i = 0; i < 4; i++)
            {
                _scards[i].gameObject.SetActive(true);
                Func_RefreshHandCardShadow(i);
            }
            CoroutineManager.Instance.Play(0.15f, Func_WaitForEffectStepOne);
        }

        private void Func_WaitForEffectStepOne()
        {
            // The chain stops here, and no later stage runs, when there are fewer than 8 slots.
            if (_scards == null || _scards.Count < 8) return;
            for (int i = 0; i < 8; i++)
            {
                if (_scards.Count > i && _scards[i] != null)
                {
                    _scards[i].gameObject.SetActive(true);
                    Func_RefreshHandCardShadow(i);
                }
            }
            CoroutineManager.Instance.Play(0.15f, Func_WaitForEffectStepTwo);
        }

        private void Func_WaitForEffectStepTwo()
        {
            // The chain likewise stops when there are fewer than 12 slots.
            if (_scards == null || _scards.Count < 12) return;
            for (int i = 0; i < 12; i++)
            {
                if (_scards.Count > i && _scards[i] != null)
                {
                    _scards[i].gameObject.SetActive(true);
                    Func_RefreshHandCardShadow(i);
                }
            }
            CoroutineManager.Instance.Play(0.15f, Func_WaitForEffectFinish);
        }

        private void Func_WaitForEffectFinish()
        {
            // When there are fewer slots than _effectCount, the last stage shows nothing more.
            if (_scards == null || _scards.Count < _effectCount) return;
            for (int i = 0; i < _effectCount; i++)
            {
                if (_scards.Count > i && _scards[i] != null)
                {
                    _scards[i].gameObject.SetActive(true);
                    Func_RefreshHandCardShadow(i);
                }
            }
        }

        /// <summary>
        /// 正式游戏抓牌过程
        /// </summary>
        public void Func_GetCard()
        {
            // Lights the last slot as the newly drawn tile; Func_PlayACard hides the same slot
            // when a tile is discarded.
            _scards[Constant.MAXCOUNT - 1].gameObject.SetActive(true);
            Func_RefreshHandCardShadow(Constant.MAXCOUNT - 1);
        }

        /// <summary>
        /// 正式游戏抓牌过程
        /// </summary>
        public void Func_GetCard(string msg)
        {
            // Only records the id of the drawn tile; the discard methods clear it again.
            _curCareID = msg;
        }
        /// <summary>
        /// 打出一张牌
        /// </summary>
        /// <param name="cardid"></param>
        /// <returns></returns>
        public Transform Func_PlayACard(string cardid)
        {
            // The slot is computed before a possible row change, and the result stays valid
            // because _count does not change there. With a row width of 8 and _count 8, the slot
            // is 0 and 8 / 8 = 1 is above _line 0, so the full row is copied first.
            int surplusIndex = _count % MaxCount;
            if (_count / MaxCount > _line)
            {
                Func_ChangeLine();
            }
            _scards[Constant.MAXCOUNT - 1].gameObject.SetActive(false);
            _curCareID = string.Empty;
            _discard.gameObject.SetActive(true);
            GAActionScriptProxy proxy = GameFacade.Instance.RetrieveProxy("ActionScriptProxy") as GAActionScriptProxy;
            _discard.transform.Find("Mahjong_H_______0" + (surplusIndex + 1)).GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(cardid);
            // Sets an explicit render queue on the slot's newly assigned material instance.
            _discard.transform.Find("Mahjong_H_______0" + (surplusIndex + 1)).GetComponent<Renderer>().material.renderQueue = 1700;
            // The animation is the key at position _actionList[_line] in TypeAnis key order, so it
            // depends on the dictionary's enumeration order.
            string[] aniKeys = new string[proxy.TypeAnis.Keys.Count];
            proxy.TypeAnis.Keys.CopyTo(aniKeys, 0);
            string _aniName = aniKeys[_actionList[_line]];
            _curAniName = _aniName;
            // Each slot has its own timing record, taken from the list for the chosen animation.
            GAActionScript script = proxy.TypeAnis[_aniName][surplusIndex];
            // Starts the animation at the slot's own start time, with the hand shown.
            _discard.GetComponent<Animation>()[_aniName].time = script.Start;
            _discard.transform.Find("Hand_mo_R").gameObject.SetActive(true);
            _discard.GetComponent<Animation>().Play(_aniName);
            Transform t = _discard.transform.Find("Mahjong_H_______0" + (surplusIndex + 1));
            _isPlaycard = true;
            _curScript = script;
            // Registers Func_StopPlayCard as the manager's stop callback for this discard.
            CoroutineManager.Instance.stopCallBack = Func_StopPlayCard;
            // After script.During seconds Func_WaitForPlay stops the animation at its end and
            // hides the hand.
            CoroutineManager.Instance.Play(script.During, Func_WaitForPlay, _discard.GetComponent<Animation>());
            // The landing sound plays 0.3 s before DownLength, with the zero-based slot passed for
            // the extra sort sounds.
            Main.instance.StartCoroutine(Func_PlayCardSound(script.DownLength - 0.3f, _aniName, surplusIndex));
            // Raised only after the slot has been used; the shadow refresh gets the 1-based
            // position surplusIndex + 1.
            _count++;
            Func_RefreshShadow(t, surplusIndex + 1, script, false);
            _lastCard = t;
            return t;
        }

        /// <summary>
        /// Starts the coroutine while _isPlaycard is still true, and StartCoroutine runs it at once
        /// up to its first yield, so the snap to the end happens; clearing the flag first would
        /// skip it.
        /// </summary>
        private void Func_StopPlayCard()
        {
            if (_curAniName == string.Empty || _curScript == null) return;
            Main.instance.StartCoroutine(Func_StopCurPlayCard());
            _isPlaycard = false;
            _discard.transform.Find("Hand_mo_R").gameObject.SetActive(false);
        }

        /// <summary>
        /// 打牌动画过程中是否播放牌堆整理音效
        /// </summary>
        /// <param name="aniName">动画名称</param>
        /// <param name="index">1-9打牌位置</param>
        /// <returns></returns>
        private bool Func_IsPlayCardSortSound(string aniName, int index)
        {
            // Only the listed pairs of animation and zero-based slot (the value Func_PlayACard
            // passes) return true.
            if (aniName == "01" && index == 8)  //影响左摸动画最后一张牌显示时机 0 或 8
            {
                return true;
            }
            if (aniName == "02" && index == 4)
            {
                return true;
            }
            if (aniName == "03")
            {
                if (index == 4 || index == 8)
                {
                    return true;
                }
            }
            if (aniName == "04" && index == 4)
            {
                return true;
            }
            if (aniName == "05" && index == 3)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 播放出牌音效
        /// </summary>
        /// <param name="delayTime">延时播放时间</param>
        /// <param name="aniName"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        IEnumerator Func_PlayCardSound(float delayTime, string aniName, int index)
        {
            // Waits so the sound lines up with the tile landing in the animation.
            yield return new WaitForSeconds(delayTime);
            MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.TheCardsHight);
            if (Func_IsPlayCardSortSound(aniName, index))
            {
                MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.CardSort);
            }
            // Animation "01" at slot 5 also plays the longer sort sound.
            if (aniName == "01" && index == 5)
                MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.CardSortMore);
        }

        /// <summary>
        /// 停止当前抓牌过程
        /// </summary>
        public IEnumerator Func_StopCurPlayCard()
        {
            // Jumps the animation to the script's End, plays it for one frame so the pose is
            // applied, then stops it, leaving the tile at rest; the _discard checks cover the
            // template being gone between frames.
            if (_isPlaycard)
            {
                _isPlaycard = false;
                if (_discard != null)
                {
                    _discard.GetComponent<Animation>().Stop();
                    _discard.GetComponent<Animation>()[_curAniName].time = _curScript.End;
                    _discard.GetComponent<Animation>().Play(_curAniName);
                    yield return null;
                    if (_discard != null)
                    {
                        _discard.GetComponent<Animation>().Stop();
                        yield return null;
                    }
                }
            }
            else
            {
                yield return null;
            }
        }

        /// <summary>
        /// 刷新阴影
        /// </summary>
        /// <param name="root"></param>
        /// <param name="index"></param>
        public void Func_RefreshShadow(Transform root, int index, GAActionScript script, bool immediately)
        {
            // Opposite seats set their shadows at once; the other seats run a coroutine that waits
            // Down − Start seconds unless immediately is set.
            switch ((GAPlayerSite)_site)
            {
                case GAPlayerSite.MySite:
                    Main.instance.StartCoroutine(Func_MySiteShadow(root, index, script, immediately));
                    break;
                case GAPlayerSite.Right:
                    Main.instance.StartCoroutine(Func_RightShadow(root, index, script, immediately));
                    break;
                case GAPlayerSite.Opposite:
                    Func_OppositeShadow(root, index);
                    break;
                case GAPlayerSite.Left:
                    Main.instance.StartCoroutine(Func_LeftShadow(root, index, script, immediately));
                    break;
            }
        }

        IEnumerator Func_LeftShadow(Transform root, int index, GAActionScript script, bool immediately)
        {
            // Slot 1 starts a new row, so every template shadow is cleared first.
            if (index == 1)
            {
                Func_InitShadow();
            }
            root.FindChild("shadows/Mahjong_shadow_L_1").gameObject.SetActive(true);

            float time = immediately ? 0 : script.Down - script.Start;
            yield return new WaitForSeconds(time);

            try
            {
                if (_discard != null)
                {
                    // After the wait, the tile to the left of the new one switches from its L_1
                    // shadow to L_2; any exception, such as a missing child, is swallowed.
                    if (index != 1)
                    {
                        _discard.transform.Find("Mahjong_H_______0" + (index - 1) + "/shadows/Mahjong_shadow_L_2").gameObject.SetActive(true);
                        _discard.transform.Find("Mahjong_H_______0" + (index - 1) + "/shadows/Mahjong_shadow_L_1").gameObject.SetActive(false);
                    }
                }
            }
            catch
            {


            }


        }

        IEnumerator Func_RightShadow(Transform root, int index, GAActionScript script, bool immediately)
        {
            // The first tile of a row gets R_2 and later tiles get R_4.
            if (index == 1)
            {
                Func_InitShadow();
                root.FindChild("shadows/Mahjong_shadow_R_2").gameObject.SetActive(true);
            }
            else
            {
                root.FindChild("shadows/Mahjong_shadow_R_4").gameObject.SetActive(true);
            }

            float time = immediately ? 0 : script.Down - script.Start;
            yield return new WaitForSeconds(time);

            try
            {
                if (_discard != null)
                {
                    if (index == 1)
                    {
                    }
                    else if (index == 2)
                    {

                        _discard.transform.Find("Mahjong_H_______0" + (index - 1) + "/shadows/Mahjong_shadow_R_1").gameObject.SetActive(true);
                        _discard.transform.Find("Mahjong_H_______0" + (index - 1) + "/shadows/Mahjong_shadow_R_2").gameObject.SetActive(false);
                    }
                    else
                    {
                        _discard.transform.Find("Mahjong_H_______0" + (index - 1) + "/shadows/Mahjong_shadow_R_3").gameObject.SetActive(true);
                        _discard.transform.Find("Mahjong_H_______0" + (index - 1) + "/shadows/Mahjong_shadow_R_4").gameObject.SetActive(false);
                    }
                }
            }
            catch
            {


            }


        }

        void Func_OppositeShadow(Transform root, int index)
        {
            // The opposite seat only turns on the new tile's shadow: T_1 for the first slot, T_2
            // otherwise.
            if (index == 1)
            {
                Func_InitShadow();
                root.FindChild("shadows/Mahjong_shadow_T_1").gameObject.SetActive(true);
            }
            else
            {
                root.FindChild("shadows/Mahjong_shadow_T_2").gameObject.SetActive(true);
            }
        }

        IEnumerator Func_MySiteShadow(Transform root, int index, GAActionScript script, bool immediately)
        {
            // Like the right seat, with D_1 for the first tile and D_4 for later ones; the
            // previous tile then switches to D_2 or D_3.
            if (index == 1)
            {
                Func_InitShadow();
                root.FindChild("shadows/Mahjong_shadow_D_1").gameObject.SetActive(true);
            }
            else
            {
                root.FindChild("shadows/Mahjong_shadow_D_4").gameObject.SetActive(true);
            }

            float time = immediately ? 0 : script.Down - script.Start;
            yield return new WaitForSeconds(time);

            try
            {
                if (_discard != null)
                {
                    if (index == 1)
                    {
                    }
                    else if (index == 2)
                    {
                        _discard.transform.Find("Mahjong_H_______0" + (index - 1) + "/shadows/Mahjong_shadow_D_2").gameObject.SetActive(true);
                        _discard.transform.Find("Mahjong_H_______0" + (index - 1) + "/shadows/Mahjong_shadow_D_1").gameObject.SetActive(false);
                    }
                    else
                    {
                        _discard.transform.Find("Mahjong_H_______0" + (index - 1) + "/shadows/Mahjong_shadow_D_3").gameObject.SetActive(true);
                        _discard.transform.Find("Mahjong_H_______0" + (index - 1) + "/shadows/Mahjong_shadow_D_4").gameObject.SetActive(false);
                    }
                }
            }
            catch
            {


            }


        }

        /// <summary>
        /// Hides the shadow children of every "Mahjong" child of the template row, leaving frozen
        /// row copies as they are.
        /// </summary>
        void Func_InitShadow()
        {
            foreach (Transform t in _discard.transform)
            {
                if (t.gameObject.name.Contains("Mahjong"))
                {
                    foreach (Transform shadow in t.FindChild("shadows"))
                    {
                        shadow.gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// 重置卡牌状态
        /// </summary>
        /// <param name="cards"></param>
        public void Func_Restitution(string cards, Action done)
        {
            // The comma-separated discards are handed, with the completion callback and
            // Func_DealCard, to CoroutineManager.DealRestitution.
            List<string> strs = new List<string>(cards.Split(','));
            CoroutineManager.Instance.DealRestitution(strs, done, Func_DealCard);
        }

        /// <summary>
        /// Places a comma-separated list of discards without delay: each animation is jumped to its
        /// End, left for one frame, then stopped, and done is called after the last one.
        /// </summary>
        IEnumerator Func_PlayACard(string strs, Action done)
        {
            string[] piaces = strs.Split(',');
            GAActionScriptProxy proxy = GameFacade.Instance.RetrieveProxy("ActionScriptProxy") as GAActionScriptProxy;
            for (int j = 0; j < piaces.Length; j++)
            {
                string str = piaces[j];
                int surplusIndex = _count % MaxCount;
                if (_count / MaxCount > _line)
                {
                    Func_ChangeLine();
                }
                _scards[Constant.MAXCOUNT - 1].gameObject.SetActive(false);
                _curCareID = string.Empty;
                _discard.gameObject.SetActive(true);
                _discard.transform.Find("Mahjong_H_______0" + (surplusIndex + 1)).GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(str);
                string[] aniKeys = new string[proxy.TypeAnis.Keys.Count];
                proxy.TypeAnis.Keys.CopyTo(aniKeys, 0);
                string aniName = aniKeys[_actionList[_line]];
                _curAniName = aniName;
                GAActionScript script = proxy.TypeAnis[aniName][surplusIndex];
                _discard.GetComponent<Animation>()[aniName].time = script.End;
                _discard.GetComponent<Animation>().Play(aniName);
                _count++;
                Func_RefreshShadow(_discard.transform.Find("Mahjong_H_______0" + (surplusIndex + 1)), surplusIndex + 1, script, true);
                yield return null;
                if (_discard != null)
                {
                    _discard.GetComponent<Animation>().Stop();
                    _discard.transform.Find("Hand_mo_R").gameObject.SetActive(false);
                }
                _lastCard = _discard.transform.Find("Mahjong_H_______0" + (surplusIndex + 1));
            }
            if (done != null) done();
        }

        /// <summary>
        /// Places one discard in its final pose and returns the animation so the caller can stop
        /// it; unlike Func_PlayACard it does not hide the drawn tile or the hand.
        /// </summary>
        public Animation Func_DealCard(string cardid)
        {
            int surplusIndex = _count % MaxCount;
            if (_count / MaxCount > _line)
            {
                Func_ChangeLine();
            }
            _curCareID = string.Empty;
            _discard.gameObject.SetActive(true);
            GAActionScriptProxy proxy = GameFacade.Instance.RetrieveProxy("ActionScriptProxy") as GAActionScriptProxy;
            // Turns the first character from an ASCII digit into a number. Values 5 and up are
            // moved down by 5 and use the alpha material, so "63" becomes "13" with
            // Func_GetAlphaMaterial, while "13" uses the normal material.
            int index = cardid[0] - 48;
            if (index >= 5)
            {
                index -= 5;
                string str = index + cardid[1].ToString();
                _discard.transform.Find("Mahjong_H_______0" + (surplusIndex + 1)).GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetAlphaMaterial(str);
            }
            else
            {
                _discard.transform.Find("Mahjong_H_______0" + (surplusIndex + 1)).GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(cardid);
            }
            string[] aniKeys = new string[proxy.TypeAnis.Keys.Count];
            proxy.TypeAnis.Keys.CopyTo(aniKeys, 0);
            string aniName = aniKeys[_actionList[_line]];
            _curAniName = aniName;
            GAActionScript script = proxy.TypeAnis[aniName][surplusIndex];
            Animation ani = _discard.GetComponent<Animation>();
            // Jumping straight to End gives the final pose without the animation playing through.
            ani[aniName].time = script.End;
            ani.Play(aniName);
            _count++;
            Func_RefreshShadow(_discard.transform.Find("Mahjong_H_______0" + (surplusIndex + 1)), surplusIndex + 1, script, true);
            _lastCard = _discard.transform.Find("Mahjong_H_______0" + (surplusIndex + 1));
            return ani;
        }

        private void Func_ChangeLine()
        {
            // Restores highlighted materials first so the copies are made with original materials.
            ClearSameCardTip();
            _line++;
            for (int i = 0; i < MaxCount; i++)
            {
                // Each copy keeps the slot's world position, rotation and scale under the
                // template's parent, freezing the full row in place.
                GameObject g = _discard.transform.Find("Mahjong_H_______0" + (i + 1)).gameObject;
                GameObject go = GameObject.Instantiate(g);
                go.transform.parent = _discard.transform.parent;
                go.transform.position = g.transform.position;
                go.transform.rotation = g.transform.rotation;
                go.transform.localScale = g.transform.localScale;
                if (_discards.ContainsKey(_line))
                {
                    _discards[_line].Add(go);
                }
                else
                {
                    _discards.Add(_line, new List<GameObject>());
                    _discards[_line].Add(go);
                }
            }
            // The template is hidden until the next discard shows it again at its new position.
            _discard.gameObject.SetActive(false);
            // From _line 2 on, horizontal seats stop moving the template: the row-1 copies are
            // hidden and the row-2 copies are moved to row 1's positions. Vertical seats, and the
            // first row change, move the template one unit further along local z.
            if (_line >= 2 && MaxCount != Constant.VERTICAL)
            {
                for (int i = 0; i < MaxCount; i++)
                {
                    _discards[1][i].SetActive(false);
                    _discards[2][i].transform.localPosition = _discards[1][i].transform.localPosition;
                }
            }
            else
            {
                _discard.transform.localPosition += new Vector3(0, 0, 1.0f);
            }
        }
        /// <summary>
        /// 摸牌
        /// </summary>
        public string CurCardID
        {
            get { return this._curCareID; }
        }

        /// <summary>
        /// 手上的牌
        /// </summary>
        public string[] HandCards
        {
            get
            {
                return _handcards;
            }
            set { _handcards = value; }
        }
        /// <summary>
        /// 手上暗杠牌
        /// </summary>
        public string[] HandKouCards
        {
            get
            {
                return _handKouCards;
            }
            set { _handKouCards = value; }
        }

        public string[] RandomHandCards
        {
            get { return this._randomHandcards; }
            set { this._randomHandcards = value; }
        }
        /// <summary>
        /// 等待抓牌动画播放完成
        /// </summary>
        /// <returns></returns>
        void Func_WaitForPlay(Animation ani)
        {
            // Skipped when there is no animation or no current game room.
            if (ani == null || GameClient.GetCurGameRoom() == null) return;
            Main.instance.StartCoroutine(Func_StopCurPlayCard());
            _isPlaycard = false;
            _discard.transform.Find("Hand_mo_R").gameObject.SetActive(false);
            // A pending win reveal, flagged by HuPai, starts once the animation has ended.
            if (isHu)
            {
                Func_ShowAnimtion();
            }

        }
        /// <summary>
        /// 更新卡牌
        /// </summary>
        public virtual void Func_UpdateCards()
        {
            // Lays out the melds under "down", then lights the hand slots after the meld slots.
            int kouIndex = 0;
            if (_donwCards.Count != 0)
            {
                kouIndex = _donwCards.Count * 3;
                float posZ = 0;
                Transform root = _root.Find("down");
                for (int i = 0; i < _donwCards.Count; i++)
                {
                    // Each meld gets a child of "down" named by its index, created when missing;
                    // the meld's Down object is parented to it and reset to unit scale and no
                    // rotation.
                    Transform idrt = root.Find(i.ToString());
                    if (idrt == null)
                    {
                        GameObject go = new GameObject();
                        idrt = go.transform;
                        idrt.parent = root;
                        idrt.name = i.ToString();
                        idrt.localScale = Vector3.one;
                        idrt.localRotation = Quaternion.identity;
                    }
                    _donwCards[i].Down.parent = idrt;
                    // Holders are stacked along local z, each offset by the sum of the previous
                    // melds' Distance values.
                    idrt.localPosition = new Vector3(0, 0, posZ);
                    _donwCards[i].Down.localScale = Vector3.one;
                    _donwCards[i].Down.localRotation = Quaternion.identity;
                    //杠牌摸牌 播放杠牌特效 
                    if (i == _donwCards.Count - 1 && _PlayDownCardEffect)
                    {
                        _donwCards[i].Down.localPosition = new Vector3(-0.5855f, 0f, -5.4663f);
                        _donwCards[i].Down.gameObject.SetActive(false);

                        _donwCards[_donwCards.Count - 1].PlayEffect();
                        _PlayDownCardEffect = false;
                        _donwCards[i].Down.gameObject.SetActive(true);
                    }
                    else
                    {
                        _donwCards[i].Down.localPosition = Vector3.zero;
                        _donwCards[i].Down.gameObject.SetActive(true);
                    }
                    posZ += _donwCards[i].Distance;
                }

            }

            if (_handcards != null)
            {
                // With 1 meld and 10 hand cards, slots 0 to 2 are hidden, slots 3 to 12 are shown,
                // and the rest are hidden; _scards must hold at least Constant.MAXCOUNT entries.
                for (int i = 0; i < Constant.MAXCOUNT; i++)
                {
                    if (i < kouIndex)
                    {
                        _scards[i].gameObject.SetActive(false);
                    }
                    else if (i - kouIndex < _handcards.Length)
                    {
                        _scards[i].gameObject.SetActive(true);
                        Func_RefreshHandCardShadow(i);
                    }
                    else
                    {
                        _scards[i].gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// 更新其他人手牌，实现河南麻将中碰、杠动作结束后的手牌显示过程
        /// </summary>
        public virtual void Func_UpdateOtherPlayerKouCard()
        {

        }

        /// <summary>
        /// 隐藏手上所有牌的阴影
        /// </summary>
        public void Func_HideAllShadow()
        {
            // Hides shadows on the discard rows, the hand tiles and every meld.
            HideDiscardShadow();
            HideHandCardShadow();
            Func_HideDownCardShadow();
        }

        /// <summary>
        /// 隐藏杠碰牌的阴影
        /// </summary>
        public void Func_HideDownCardShadow()
        {
            foreach (GAShowCardInfo card in _donwCards)
                card.HideShadow();
        }

        /// <summary>
        /// 隐藏手牌的阴影
        /// </summary>
        public void HideHandCardShadow()
        {
            HideHandCardShadow(_scards);
        }

        public void HideHandCardShadow(List<Transform> list)
        {
            // Any exception, such as a tile without a "shadows" child, silently ends the pass for
            // the tiles after it.
            try
            {
                foreach (Transform item in list)
                {
                    foreach (Transform t in item.FindChild("shadows"))
                    {
                        t.gameObject.SetActive(false);
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// 隐藏打牌堆的阴影
        /// </summary>
        public void HideDiscardShadow()
        {
            try
            {
                // Clears slots 1 to 9 of the template and every "Mahjong" copy under the discard
                // parent; any exception ends the pass silently.
                for (int i = 1; i <= 9; i++)
                {
                    Transform t = _discard.transform.FindChild("Mahjong_H_______0" + i);
                    foreach (Transform shadow in t.FindChild("shadows"))
                    {
                        shadow.gameObject.SetActive(false);
                    }
                    Transform parent = _discard.transform.parent;
                    foreach (Transform t2 in parent)
                    {
                        if (t2.name.Contains("Mahjong"))
                        {
                            foreach (Transform shadow in t2.FindChild("shadows"))
                            {
                                shadow.gameObject.SetActive(false);
                            }
                        }
                    }
                }

            }
            catch
            {

            }

        }

        /// <summary>
        /// A tile counts as new when it starts a run: slot 0, or a slot whose left neighbour is
        /// hidden. With kouIndex 3, slot 3 is new because slot 2 is hidden. The seat, whether the
        /// slot is the drawn tile (MAXCOUNT − 1) and whether it is new then pick which shadow child
        /// is turned on.
        /// </summary>
        protected void Func_RefreshHandCardShadow(int index)
        {
            bool isNew = false;
            if (index == 0)
            {
                isNew = true;
            }
            else
            {
                int left = index - 1;
                isNew = !_scards[left].gameObject.activeSelf;
            }
            switch ((GAPlayerSite)_site)
            {
                case GAPlayerSite.Left:
                    // The left seat only turns shadows on and never turns the other variant off.
                    if (index == Constant.MAXCOUNT - 1)
                    {
                        _scards[index].FindChild("shadows/Mahjong_shadow_li_L_1").gameObject.SetActive(true);
                    }
                    else
                    {
                        _scards[index].FindChild("shadows/Mahjong_shadow_li_L_2").gameObject.SetActive(true);
                    }
                    break;
                case GAPlayerSite.MySite:
                    if (index == Constant.MAXCOUNT - 1)
                    {
                        _scards[index].FindChild("shadows/Mahjong_shadow_li_D_1").gameObject.SetActive(true);
                    }
                    else if (index == Constant.MAXCOUNT - 2)
                    {
                        if (isNew)
                        {
                            _scards[index].FindChild("shadows/Mahjong_shadow_li_D_1").gameObject.SetActive(true);
                            _scards[index].FindChild("shadows/Mahjong_shadow_li_D_2").gameObject.SetActive(false);
                        }
                        else
                        {
                            _scards[index].FindChild("shadows/Mahjong_shadow_li_D_1").gameObject.SetActive(false);
                            _scards[index].FindChild("shadows/Mahjong_shadow_li_D_2").gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        if (isNew)
                        {
                            _scards[index].FindChild("shadows/Mahjong_shadow_li_D_3").gameObject.SetActive(true);
                            // D_4 is checked for null on this path only; the other path expects it
                            // to exist.
                            if (_scards[index].FindChild("shadows/Mahjong_shadow_li_D_4") != null) _scards[index].FindChild("shadows/Mahjong_shadow_li_D_4").gameObject.SetActive(false);
                        }
                        else
                        {
                            _scards[index].FindChild("shadows/Mahjong_shadow_li_D_3").gameObject.SetActive(false);
                            _scards[index].FindChild("shadows/Mahjong_shadow_li_D_4").gameObject.SetActive(true);
                        }
                    }

                    break;
                case GAPlayerSite.Opposite:
                    if (index == Constant.MAXCOUNT - 1)
                    {
                        _scards[index].FindChild("shadows/Mahjong_shadow_li_T_1").gameObject.SetActive(true);
                    }
                    else if (isNew)
                    {
                        _scards[index].FindChild("shadows/Mahjong_shadow_li_T_2").gameObject.SetActive(false);
                        _scards[index].FindChild("shadows/Mahjong_shadow_li_T_1").gameObject.SetActive(true);
                    }
                    else
                    {
                        _scards[index].FindChild("shadows/Mahjong_shadow_li_T_1").gameObject.SetActive(false);
                        _scards[index].FindChild("shadows/Mahjong_shadow_li_T_2").gameObject.SetActive(true);
                    }
                    break;
                case GAPlayerSite.Right:
                    if (index == Constant.MAXCOUNT - 1)
                    {
                        _scards[index].FindChild("shadows/Mahjong_shadow_li_R_5").gameObject.SetActive(true);
                    }
                    else if (isNew)
                    {
                        _scards[index].FindChild("shadows/Mahjong_shadow_li_R_3").gameObject.SetActive(false);
                        _scards[index].FindChild("shadows/Mahjong_shadow_li_R_1").gameObject.SetActive(false);
                        _scards[index].FindChild("shadows/Mahjong_shadow_li_R_2").gameObject.SetActive(true);
                    }
                    else if (index == Constant.MAXCOUNT - 2)
                    {
                        _scards[index].FindChild("shadows/Mahjong_shadow_li_R_1").gameObject.SetActive(false);
                        _scards[index].FindChild("shadows/Mahjong_shadow_li_R_2").gameObject.SetActive(false);
                        _scards[index].FindChild("shadows/Mahjong_shadow_li_R_3").gameObject.SetActive(true);
                    }
                    else
                    {
                        _scards[index].FindChild("shadows/Mahjong_shadow_li_R_2").gameObject.SetActive(false);
                        _scards[index].FindChild("shadows/Mahjong_shadow_li_R_3").gameObject.SetActive(false);
                        _scards[index].FindChild("shadows/Mahjong_shadow_li_R_1").gameObject.SetActive(true);
                    }
                    break;
            }
        }

        /// <summary>
        /// Shadow choice for the reveal model's tiles: hidden tiles are skipped, all shadows of the
        /// tile are cleared, then one variant is chosen in the same way as for the hand; _aniScards
        /// must already be set by HuPai.
        /// </summary>
        private void Func_ChangeHandCardShadow(int index)
        {
            if (_aniScards[index].gameObject.activeSelf == false)
                return;
            bool isNew = false;
            if (index == 0)
            {
                isNew = true;
            }
            else
            {
                int left = index - 1;
                isNew = !_aniScards[left].gameObject.activeSelf;
            }
            foreach (Transform t in _aniScards[index].FindChild("shadows"))
            {
                t.gameObject.SetActive(false);
            }
            switch ((GAPlayerSite)_site)
            {
                case GAPlayerSite.Left:
                    // The left seat gives the last two slots the H_3_1 variant.
                    if (index >= Constant.MAXCOUNT - 2)
                    {
                        _aniScards[index].FindChild("shadows/Mahjong_shadow_H_3_1").gameObject.SetActive(true);
                    }
                    else
                    {
                        _aniScards[index].FindChild("shadows/Mahjong_shadow_H_3_2").gameObject.SetActive(true);
                    }
                    break;
                case GAPlayerSite.MySite:
                    if (index == Constant.MAXCOUNT - 1)
                    {
                        _aniScards[index].FindChild("shadows/Mahjong_shadow_H_0_2").gameObject.SetActive(true);
                    }
                    else if (index == Constant.MAXCOUNT - 2)
                    {
                        if (isNew)
                        {
                            _aniScards[index].FindChild("shadows/Mahjong_shadow_H_0_2").gameObject.SetActive(true);
                        }
                        else
                        {
                            _aniScards[index].FindChild("shadows/Mahjong_shadow_H_0_3").gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        if (isNew)
                        {
                            _aniScards[index].FindChild("shadows/Mahjong_shadow_H_0_4").gameObject.SetActive(true);
                        }
                        else
                        {
                            _aniScards[index].FindChild("shadows/Mahjong_shadow_H_0_1").gameObject.SetActive(true);
                        }
                    }
                    break;
                case GAPlayerSite.Opposite:
                    if (index == Constant.MAXCOUNT - 1)
                    {
                        _aniScards[index].FindChild("shadows/Mahjong_shadow_H_2_1").gameObject.SetActive(true);
                    }
                    else if (isNew)
                    {
                        _aniScards[index].FindChild("shadows/Mahjong_shadow_H_2_1").gameObject.SetActive(true);
                    }
                    else
                    {
                        _aniScards[index].FindChild("shadows/Mahjong_shadow_H_2_2").gameObject.SetActive(true);
                    }
                    break;
                case GAPlayerSite.Right:
                    if (index == Constant.MAXCOUNT - 1)
                    {
                        _aniScards[index].FindChild("shadows/Mahjong_shadow_H_1_3").gameObject.SetActive(true);
                    }
                    else if (isNew)
                    {
                        _aniScards[index].FindChild("shadows/Mahjong_shadow_H_1_2").gameObject.SetActive(true);
                    }
                    else
                    {
                        _aniScards[index].FindChild("shadows/Mahjong_shadow_H_1_1").gameObject.SetActive(true);
                    }
                    break;
            }
        }
        /// <summary>
        /// 显示卡牌
        /// </summary>
        /// <param name="cards"></param>
        public void ShowCards(string[] cards)
        {
            // Stores the hand, rebuilds each meld through Func_Init and makes sure the hand model
            // is visible.
            _handcards = cards;
            if (_donwCards.Count != 0)
            {
                Transform root = _root.Find("down");
                for (int i = 0; i < _donwCards.Count; i++)
                {
                    _donwCards[i].Func_Init();
                }
            }
            _mahjong.gameObject.SetActive(true);
        }

        public void HuPai(int site)
        {
            // Flags the reveal so that the next Func_WaitForPlay runs Func_ShowAnimtion.
            isHu = true;
            _leftHand.gameObject.SetActive(false);
            _rightHand.gameObject.SetActive(true);
            _mahjong.gameObject.SetActive(true);
            //手牌
            _aniModels = NGUITools.AddChild(_root.Find("hand").gameObject, _mahjong);
            _aniScards = new List<Transform>();
            foreach (Transform item in _aniModels.transform)
            {
                item.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(this.strBg);
                _aniScards.Add(item);
            }
            _aniScards.Reverse();
            _mahjong.gameObject.SetActive(false);
            // Site −1 shows a self-drawn win: the right hand plays "03_R" and the model "03_MJ";
            // the win sounds come 0.4 s before the clip ends, and Func_WaitForPlay runs 0.7 s
            // after it, which starts the reveal because isHu is set.
            if (site == -1)
            {
                //翻自己的牌
                Animation ani = _rightHand.GetComponent<Animation>();
                _rightHand.transform.localPosition = Vector3.zero;
                ani.Play("03_R");
                AnimationClip clip = ani.GetClip("03_R");
                if (_aniModels != null)
                {
                    _aniModels.GetComponent<Animation>().Play("03_MJ");
                }
                PelleVex.CoroutineManager.Instance.Play(clip.length - 0.4f, Func_PlayHuPaiSound);
                PelleVex.CoroutineManager.Instance.Play(clip.length + 0.7f, Func_WaitForPlay, ani);
                CoroutineManager.Instance.Play(0.5f, ShowHUCard);
            }
            else
            {
                // An empty hand returns here with isHu still set and the hand model hidden.
                if (_handcards.Length == 0)
                {
                    return;
                }
                // A count of 2 mod 3 means the hand holds the extra tile: 14 % 3 = 2 runs the push
                // animation first, while 13 % 3 = 1 goes straight to the reveal.
                bool isPush = HandCardsCount % 3 == 2;
                if (isPush)
                {
                    Func_PushFourteen();
                }
                else
                {
                    Func_ShowAnimtion();
                }
            }

        }

        /// <summary>
        /// Virtual, so a subclass can change the count used for the push decision.
        /// </summary>
        public virtual int HandCardsCount
        {
            get { return _handcards.Length; }
        }

        /// <summary>
        /// The push animation, "04_R" and "05_MJ", then leads into Func_WaitForPlay and the reveal
        /// 0.7 s after the clip ends, because isHu is still set.
        /// </summary>
        private void Func_PushFourteen()
        {
            Animation ani = _rightHand.GetComponent<Animation>();
            _rightHand.transform.localPosition = Vector3.zero;
            ani.Play("04_R");
            AnimationClip clip = ani.GetClip("04_R");
            if (_aniModels != null)
            {
                _aniModels.GetComponent<Animation>().Play("05_MJ");
            }
            CoroutineManager.Instance.Play(clip.length + 0.7f, Func_WaitForPlay, ani);
            CoroutineManager.Instance.Play(0.5f, ShowHUCard);
        }

        private void Func_PlayHuPaiSound()
        {
            // Both models' first child shows the last hand card before the self-draw sound plays;
            // the win sound follows 0.5 s later.
            _mahjong.transform.GetChild(0).GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(_handcards[_handcards.Length - 1]);
            _aniModels.transform.GetChild(0).GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(_handcards[_handcards.Length - 1]);
            MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.WinByOwnDrawShowCard);
            PelleVex.CoroutineManager.Instance.Play(0.5f, Func_PlayWinSound);
        }

        private void Func_PlayWinSound()
        {
            GAMahjongGameProxy proxy = GameFacade.Instance.RetrieveProxy("MahjongGameProxy") as GAMahjongGameProxy;
            // The win sound only plays when the current win seat is 0.
            if (proxy.CurInfo.WinSite == 0)
            {
                MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.Win);
            }
        }

        private void ShowHUCard()
        {
            if (_aniModels != null)
            {
                _aniModels.transform.GetChild(0).GetComponent<Renderer>().material = _mahjong.transform.GetChild(0).GetComponent<Renderer>().material;
                // The reveal model's first child shows the last hand card, and the shadow of
                // _aniScards[MAXCOUNT − 1] is worked out again.
                _aniModels.transform.GetChild(0).GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(_handcards[_handcards.Length - 1]);
            }
            Func_ChangeHandCardShadow(Constant.MAXCOUNT - 1);
        }

        public virtual void Func_ShowAnimtion()
        {
            // Needs a hand and a reveal model; clearing isHu keeps a later Func_WaitForPlay from
            // starting the reveal again.
            if (_handcards == null || _handcards.Length == 0 || _aniModels == null)
            {
                return;
            }
            isHu = false;
            float length = 0f;
            Animation ani = _aniModels.GetComponent<Animation>();
            _leftHand.gameObject.SetActive(true);
            // 10 or more cards use the "01" set; 4 to 9 use "02", with the left hand moved to −1.2
            // for 7 to 9 cards or to −3 for 4 to 6; fewer than 4 use "04" with the right hand
            // only.
            if (_handcards.Length >= 10 && _aniModels != null)
            {
                _rightHand.transform.localPosition = new Vector3(0, 0, 0);
                _leftHand.transform.localPosition = new Vector3(0, 0, 0);
                _aniModels.GetComponent<Animation>().Play("01_MJ");
                _leftHand.GetComponent<Animation>().Play("01_L");
                _rightHand.GetComponent<Animation>().Play("01_R");
                length = ani.GetClip("01_MJ").length;
            }
            else if (_handcards.Length >= 4 && _aniModels != null)
            {
                _rightHand.transform.localPosition = new Vector3(-1f, 0, 0);
                if (_handcards.Length >= 7)
                {
                    _leftHand.transform.localPosition = new Vector3(-1.2f, 0, 0);
                }
                else if (_handcards.Length >= 4)
                {
                    _leftHand.transform.localPosition = new Vector3(-3f, 0, 0);
                }
                _aniModels.transform.GetComponent<Animation>().Play("02_MJ");
                _leftHand.transform.GetComponent<Animation>().Play("02_L");
                _rightHand.transform.GetComponent<Animation>().Play("02_R");
                length = ani.GetClip("02_MJ").length;
            }
            else
            {
                _rightHand.transform.localPosition = new Vector3(0, 0, 0);
                _leftHand.transform.localPosition = new Vector3(0, 0, 0);
                if (_aniModels != null)
                {
                    _aniModels.transform.GetComponent<Animation>().Play("04_MJ");
                }

                _rightHand.transform.GetComponent<Animation>().Play("04_R");
                length = ani.GetClip("04_MJ").length;
            }
            // Push sound and flop after 0.35 s, face materials after 0.5 s, and actionFinish 0.3 s
            // after the model clip ends.
            Main.instance.StartCoroutine(Func_PlayPushCard());
            CoroutineManager.Instance.Play(0.5f, ChangeCardMatrial);
            CoroutineManager.Instance.Play(length + 0.3f, HuFinish);
        }

        /// <summary>
        /// 摸牌音效与动画编辑器录制的有差异
        /// </summary>
        /// <returns></returns>
        protected IEnumerator Func_PlayPushCard()
        {
            yield return new WaitForSeconds(0.35f);
            MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.PushCard);
            Func_PlayFlopEffect();
        }

        /// <summary>
        /// 翻杠牌动画
        /// </summary>
        public virtual void Func_PlayFlopEffect()
        {
            // Each meld group plays its own flop effect.
            if (_donwCards.Count > 0)
            {
                for (int i = 0; i < _donwCards.Count; i++)
                {
                    _donwCards[i].Func_PlayFlopEffect();
                }
            }
        }

        protected void ChangeCardMatrial()
        {
            // Hand ids go in order only to active slots, so hidden meld slots are skipped: with
            // kouIndex 3, slot 3 gets _handcards[0]. The reveal model's children then copy the
            // hand model's materials by the same child index, and their shadows are redone.
            if (_aniModels != null)
            {
                int index = 0;
                for (int i = 0; i < Constant.MAXCOUNT; i++)
                {
                    if (_scards[i].gameObject.activeSelf && _handcards.Length > index)
                    {
                        _scards[i].GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(_handcards[index++]);
                    }
                }

                for (int i = 0; i < Constant.MAXCOUNT; i++)
                {
                    this._aniModels.transform.GetChild(i).GetComponent<Renderer>().material = _mahjong.transform.GetChild(i).GetComponent<Renderer>().material;
                    Func_ChangeHandCardShadow(i);
                }
            }
        }

        /// <summary>
        /// After the given delay, the reveal model's first child copies the hand model's
        /// first-child material.
        /// </summary>
        private IEnumerator Func_ChangeHuCardMatrial(float time)
        {
            yield return new WaitForSeconds(time);
            if (_aniModels != null)
            {
                _aniModels.transform.GetChild(0).GetComponent<Renderer>().material = _mahjong.transform.GetChild(0).GetComponent<Renderer>().material;
            }
        }

        /// <summary>
        /// 重置卡牌
        /// </summary>
        public void Func_ResetCard()
        {
            // Returns the seat to its empty state: hands and reveal model hidden, hand tiles
            // hidden, concealed kongs and melds destroyed, then Func_SetKouMajong runs on the
            // empty lists.
            if (_aniModels != null)
            {
                _leftHand.SetActive(false);
                _aniModels.SetActive(false);
                _rightHand.SetActive(false);
            }

            for (int i = 0; i < _scards.Count; i++)
            {
                if (_scards[i] != null)
                    _scards[i].gameObject.SetActive(false);
            }

            this._handKouCards = null;
            this.Func_ClearKouCards();
            Func_ClearDownCards();
            Func_SetKouMajong();

            _line = 0;
            _count = 0;
            if (_discard != null)
            {
                // DestroyImmediate lowers childCount at once, which is what ends this loop; every
                // sibling after the template at index 0 is removed.
                while (_discard.transform.parent.childCount > 1)
                {
                    GameObject.DestroyImmediate(_discard.transform.parent.GetChild(1).gameObject);
                }

                _discard.transform.localPosition = Vector3.zero;
                _discard.gameObject.SetActive(false);
            }
            _discards.Clear();

            // The reveal model is destroyed and the hand tiles set back to face-down only when a
            // reveal had been made.
            if (_aniModels != null)
            {
                GameObject.DestroyImmediate(_aniModels);
                _aniModels = null;
                foreach (Transform t in this._mahjong.transform)
                {
                    t.gameObject.SetActive(false);
                    t.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(strBg);
                }
            }

        }

        /// <summary>
        /// Setting this before Func_UpdateCards plays the effect on the newest meld during that
        /// update.
        /// </summary>
        public bool PlayDownCardEffect
        {
            get
            {
                return _PlayDownCardEffect;
            }
            set
            {
                _PlayDownCardEffect = value;
            }
        }

        /// <summary>
        /// Raised by Func_ShowAnimtion after the reveal clip has ended.
        /// </summary>
        protected void HuFinish()
        {
            if (actionFinish != null)
                actionFinish();
        }

        public Vector3 Func_CardPosition(int index)
        {
            Vector3 vec = Vector3.zero;
            if (_mahjong != null)
            {
                // Index counts from the end of the child list: index 1 gives child MAXCOUNT − 1.
                // Returns the zero vector when there is no hand model.
                vec = _mahjong.transform.GetChild(Constant.MAXCOUNT - index).transform.position;
            }
            return vec;
        }

        public bool IsHaveZuan()
        {
            bool _result = false;
            // Stops at the first meld whose type is ZUAN.
            foreach (GAShowCardInfo info in _donwCards)
            {
                if (info.Type == ShowCardType.ZUAN)
                {
                    _result = true;
                    break;
                }
            }
            return _result;
        }

        public bool IsHaveBian()
        {
            bool _result = false;
            // Stops at the first meld whose type is BIAN.
            foreach (GAShowCardInfo info in _donwCards)
            {
                if (info.Type == ShowCardType.BIAN)
                {
                    _result = true;
                    break;
                }
            }
            return _result;
        }

        public Transform LastCard
        {
            get
            {
                return _lastCard;
            }
        }
        /// <summary>
        /// 刷新index信息
        /// </summary>
        public virtual void Func_ReSetIndexInfo()
        {

        }
        #endregion
        #endregion
    }
}
