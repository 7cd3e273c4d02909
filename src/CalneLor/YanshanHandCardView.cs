/*
 * Drives the local player's hand and table row for a mahjong variant with a "kou" phase, in which
 * cards are held aside or set face-down before normal play. Func_InitView must run first: it finds
 * the tip objects and adds the button, alert and table-group templates that every later method
 * looks up by key. Hand slots are the children of _card, named "1" up to MAXCOUNT, and their
 * background and face sprites are reached through _spritebgs and _spritefgs by that name. Deal
 * animations run as coroutines on Main.instance, reading PlayerModels[MySite] from _gproxy and kou
 * state from _yaShanProxy. Button clicks are parsed back from "<type>_<card>" names and forwarded
 * through sendKouPaiAction or the inherited sendAction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RenvoVio.BaseCom.Mahjong;
using PelleVex;

namespace CalneLor
{
    /// <summary>
    /// 岩山茶乐手牌生成与其他信息
    /// </summary>
    public class YanshanHandCardView : GAHandCardBaseView
    {
        #region 变量
        /// <summary>
        /// 发送按钮事件
        /// </summary>
        public Action<GASendPlayActionType,string> sendKouPaiAction;

        /// <summary>
        /// 选择的牌按钮事件
        /// </summary>
        public Action clickXuanKou;

        /// <summary>
        /// 选择的牌按钮事件
        /// </summary>
        public Action clickXuanKouCard;

        /// <summary>
        /// 岩山茶乐主代理
        /// </summary>
        public YanShanMajongProxy _yaShanProxy;

        /// <summary>
        /// 选择悬牌等待
        /// </summary>
        public Transform waitXuanXuTips;

        /// <summary>
        /// 等待其他人思考亮牌
        /// </summary>
        public Transform waitOtherLiangTips;

        /// <summary>
        /// 等待其他人选择悬扣牌
        /// </summary>
        public Transform waitOtherKouTips;

        /// <summary>
        /// 弦阿提示
        /// </summary>
        public Transform tipsxu;

        /// <summary>
        /// 手牌放牌的索引
        /// </summary>
        private int preIndex;
        /// <summary>
        /// Slot cursor for WaitForKouPaiEffect. It starts at preIndex and moves one slot for each
        /// card revealed, and Func_ShowUI resets it to 0. SetAllCardRandom, WaitForKouEffect,
        /// RefreshHandCard, Func_UpdateCard, UpdateSendCard and DealKoupai each declare a local
        /// named index that hides this field.
        /// </summary>
        private int index;
        /// <summary>
        /// Per-card width used by Bian, Zuan, MoFu and Peng as CardCount * 58, so a three-card
        /// group returns 174. MingGang and AnGang count one card fewer, so four cards also give
        /// 174. KouPai uses 53 per card instead of this field.
        /// </summary>
        private int downcardwidth = 58;

        #endregion

        #region  方法
        public YanshanHandCardView(Transform root)
            : base(root)
        {
            // The cast uses as, so _yaShanProxy is null when the proxy registered under
            // "MahjongGameProxy" is of another type. Nearly every kou path in this class
            // dereferences it without a check.
            _yaShanProxy = GameFacade.Instance.RetrieveProxy("MahjongGameProxy") as YanShanMajongProxy;
        }

        /// <summary>
        /// 初始化UI
        /// </summary>
        public override void Func_InitView()
        {
            // Runs the base setup before any of the code below touches _view, _down, _btn, _alert
            // or the lookup dictionaries.
            base.Func_InitView();
            _down.transform.localPosition = new Vector3(0f, 10f, 0f);  // y位置修正为10
            waitXuanXuTips = _view.transform.Find("Panel/Tips/waitingXuanxu");
            waitOtherLiangTips = _view.transform.Find("Panel/Tips/waitingOtherLiang");
            tipsxu = _view.transform.Find("Panel/Tips/tipsXu");
            tipsxu.gameObject.SetActive(false);
            waitXuanXuTips.gameObject.SetActive(false);
            waitOtherLiangTips.gameObject.SetActive(false);
             // Each waiting tip is hidden and sampled at time 0 of "waitingTips", the same reset
             // HideKouCardTips and SetWaitOtherKouCardTips apply when hiding, so a later Play
             // starts from that state.
             Main.instance.AnimationSample(waitXuanXuTips.GetComponent<Animation>(), "waitingTips", 0f);
            Main.instance.AnimationSample(waitOtherLiangTips.GetComponent<Animation>(), "waitingTips", 0f);
            waitOtherKouTips = _view.transform.Find("Panel/Tips/waitingOtherkou");
            waitOtherKouTips.gameObject.SetActive(false); 
            Main.instance.AnimationSample(waitOtherKouTips.GetComponent<Animation>(), "waitingTips", 0f);
            // Dictionary.Add throws ArgumentException on an existing key, so these registrations
            // only succeed if the keys are not already present and this method runs once per
            // instance.
            _alerts.Add(GAPlayActionType.MoFu, _alert.Find("mofu"));
            _btns.Add(GASendPlayActionType.Baoting, _btn.Find("btn_baoting"));
            _btns.Add(GASendPlayActionType.MoFu, _btn.Find("btn_mo"));
            _btns.Add(GASendPlayActionType.Confirm, _btn.Find("btn_confirm"));
            _btns.Add(GASendPlayActionType.ConfirmUneable, _btn.Find("btn_confirmUnenable"));
            _btns.Add(GASendPlayActionType.LiangKou, _btn.Find("btn_liangkou"));
            _btns.Add(GASendPlayActionType.CancerKou, _btn.Find("btn_cancerKoupai"));

            // MINGGANG is removed first so that the Add below replaces whatever entry was there
            // with this prefab's "minggang" child. The DANZHANG and KOU_1..KOU_4 additions that
            // follow have no such guard.
            if (_downcards.ContainsKey(ShowCardType.MINGGANG))
            {
                _downcards.Remove(ShowCardType.MINGGANG);
            }
            _downcards.Add(ShowCardType.MINGGANG,_down.Find("minggang"));
            _downcards.Add(ShowCardType.DANZHANG,_down.Find("danzhangevent"));
            _downcards.Add(ShowCardType.KOU_1,_down.Find("kou1"));
            _downcards.Add(ShowCardType.KOU_2,_down.Find("kou2"));
            _downcards.Add(ShowCardType.KOU_3,_down.Find("kou3"));
            _downcards.Add(ShowCardType.KOU_4,_down.Find("kou4"));

        }

        /// <summary>
        /// 展示UI界面
        /// </summary>
        public override void Func_ShowUI()
        {
            UnityEngine.Debug.Log("ShowUI~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
            // When the round has no kou phase, the whole base display is used and none of the deal
            // animation below runs.
            if (_yaShanProxy.IsNoKou)
            {
                base.Func_ShowUI();
                return;
            }
            _view.SetActive(true);
            _view.transform.Find("Panel").gameObject.SetActive(true);
            _alert.gameObject.SetActive(true);
            // On the first show, _isUpdateCard is still false, so the slot cursors are reset,
            // faces are pre-filled from RandomHandCards and the staged deal coroutine starts. Any
            // later show only redraws the faces through RefreshHandCard.
            if (!_isUpdateCard)
            {
                preIndex = 0;
                index = 0;
                SetAllCardRandom();
                _view.transform.Find("Panel/tingpai_effect").gameObject.SetActive(false);
                Main.instance.StartCoroutine(WaitForKouEffect());
            }
            else {
                RefreshHandCard();
            }
            // Set after either branch, so the deal animation plays at most once until something
            // clears the flag again.
            _isUpdateCard = true;
        }

        /// <summary>
        /// 展示牌背
        /// </summary>
        private void SetAllCardBack()
        {
            // Resets every slot to the plain "bg" back with a white tint, disables its face
            // sprite, then hides it and switches off its collider. SendCard calls this so
            // WaitForKouPaiEffect can reveal slots from a blank state.
            foreach (Transform go in _card)
            {
                var sprite = go.GetComponent<UISprite>();
                sprite.spriteName = "bg";
                
                sprite.color = Color.white;
                if (_spritefgs.ContainsKey(go.name))
                {
                    _spritefgs[go.name].enabled = false;
                    _spritefgs[go.name].color=Color.white;
                }
                go.gameObject.SetActive(false);
                go.GetComponent<BoxCollider>().enabled = false;
            }
        }
        
        /// <summary>
        /// 随机生成牌
        /// </summary>
        private void SetAllCardRandom()
        {
            // startIndex is the last slot that may hold a card: 14 when BankerPositiion casts to
            // 0, otherwise 13. num is the number of leading slots taken by down cards, so faces
            // start at slot num+1.
            var cards = _gproxy.PlayerModels[GAPlayerSite.MySite].RandomHandCards;
            int startIndex = (int)_yaShanProxy.BankerPositiion == 0 ? 14 : 13;
            int num = _yaShanProxy.GetDownCardsCount(GAPlayerSite.MySite);
            if (cards != null)
            {
                foreach (Transform go in _card)
                {
                    // Slot names are parsed as integers, so every child of _card must have a
                    // numeric name. The local index hides the field of the same name.
                    var index = Convert.ToInt32(go.name);
                    var sprite = _spritefgs[go.name];
                    var spritebg = go.GetComponent<UISprite>();
                    spritebg.alpha = 1;
                    // A slot named n gets cards[n - num - 1] when num < n <= startIndex. For
                    // example, with num 2 and startIndex 13, slot 3 gets cards[0] and slot 13 gets
                    // cards[10]. Slots 1-2 and 14 keep their old faces. When cards is null,
                    // nothing in the loop runs.
                    if (index > num && index <= startIndex)
                    {
                        spritebg.spriteName = "big";
                        int cardsindex = index - num - 1;
                        if (cardsindex >= 0 && cardsindex < cards.Length)
                        {
                            sprite.spriteName = cards[cardsindex];
                        }
                        sprite.enabled = true;
                    }
                    sprite.color = Color.white;
                    spritebg.color = Color.white;
                    // Every slot ends hidden with its collider off, whether or not it got a face;
                    // WaitForKouEffect reveals them in batches afterwards.
                    go.gameObject.SetActive(false);
                    go.GetComponent<BoxCollider>().enabled = false;
                }
            }
        }   

        /// <summary>
        /// Returns the down-card count minus the number of active slots whose face matches a card
        /// in CurKouCard. Each listed card is compared with every slot, so one code shown in two
        /// active slots subtracts 2. Example: 3 down cards and CurKouCard split into ["11","12"],
        /// each shown once, gives 3 - 2 = 1. An empty CurKouCard or "0" skips the count entirely.
        /// </summary>
        private int GetPreSendIndex()
        {
            var downcardCount = 0;
            if (_yaShanProxy.CurKouCard!=string.Empty && _yaShanProxy.CurKouCard!="0")
            {
                string[] card = _yaShanProxy.Get_cards_array(_yaShanProxy.CurKouCard);
                for (int cindex = 0; cindex < card.Length; cindex++)
                {
                    for (int i = 0; i < _card.childCount; i++)
                    {
                        Transform go = _card.GetChild(i);
                        if (go != null)
                        {
                            string name = go.name;
                            if (!string.IsNullOrEmpty(name) && _spritefgs.ContainsKey(name))
                            {
                                UISprite sprite = _spritefgs[name];
                                if (go.gameObject.activeSelf && sprite.spriteName == card[cindex])
                                {
                                    downcardCount++;
                                    
                                }
                            }
                        }
                    }
                }
            }
            return _yaShanProxy.GetDownCardsCount(GAPlayerSite.MySite) - downcardCount;
        }

        protected IEnumerator WaitForKouEffect()
        {
            // count is the 1-based slot just after the held groups. downcardcount is the last slot
            // to deal: 14 when BankerPositiion casts to 0, otherwise 13.
            int count = _yaShanProxy.GetDownCardsCount(GAPlayerSite.MySite) + 1;
            int downcardcount = (int)_gproxy.BankerPositiion == 0 ? 14 : 13;
            // Each stage reveals the slots whose count falls in its band (1-4, 5-8, 9-12, then 13
            // to downcardcount), plays the SendCard sound and waits 0.15 s. With no down cards,
            // the stages reveal children 0-3, 4-7, 8-11 and then 12-13. Stages whose band lies
            // entirely below the start are skipped; for example, 5 down cards start at count 6, so
            // the first stage is skipped and the second reveals children 5-7.
            if (count > 0 && count < 5)
            {
                for (int i=count;i<_card.childCount;i++)
                {
                    // The child is chosen by count, not by the loop variable; count advances only
                    // while it is inside the band, which stops the stage at the band's upper edge.
                    Transform go = _card.GetChild(count - 1);
                    if (count > 0 && count < 5)
                    {
                        count++;
                        go.gameObject.SetActive(true);
                    }
                }
				MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.SendCard);
                yield return new WaitForSeconds(0.15f);
            }
            // From here on each stage first checks that the view and the local player still exist,
            // so a view torn down during a wait skips the rest of the sequence.
            if (_view != null && _gproxy.PlayerModels.ContainsKey(GAPlayerSite.MySite))
            {
                if (count > 4 && count < 9) {
                    for (int i=count;i<_card.childCount;i++)
                    {
                        Transform go = _card.GetChild(count-1);
                        if (count > 4 && count < 9)
                        {
                            count++;
                            go.gameObject.SetActive(true);
                        }
                    }
					MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.SendCard);
                    yield return new WaitForSeconds(0.15f);
                }
            }
            if (_view != null && _gproxy.PlayerModels.ContainsKey(GAPlayerSite.MySite))
            {
                if (count > 8 && count < 13) {
                    for (int i=count;i<_card.childCount;i++)
                    {
                        Transform go = _card.GetChild(count-1);
                        if (count > 8 && count < 13)
                        {
                            count++;
                            go.gameObject.SetActive(true);
                        }
                    }
					MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.SendCard);
                    yield return new WaitForSeconds(0.15f);
                }
            }
            if (_view != null && _gproxy.PlayerModels.ContainsKey(GAPlayerSite.MySite))
            {
                // The last band runs up to downcardcount, so a dealer's fourteenth slot is
                // revealed here. This stage has no sound, only the pause.
                if (count > 12 && count <= downcardcount)
                {
                    for (int i=count;i<=_card.childCount;i++)
                    {
                        Transform go = _card.GetChild(count-1);
                        if (count > 12 && count <= downcardcount)
                        {
                            count++;
                            go.gameObject.SetActive(true);
                        }
                    }
                    yield return new WaitForSeconds(0.15f);
                }
            }
            if (_view != null && _gproxy.PlayerModels.ContainsKey(GAPlayerSite.MySite))
            {
                // After the deal, every dealt slot is flipped to the "bg" back with its face
                // hidden, the arrangement sound plays and 0.2 s passes before the real faces are
                // shown.
                count = _yaShanProxy.GetDownCardsCount(GAPlayerSite.MySite) + 1;
                for (int i=count;i<=_card.childCount;i++)
                {
                    var go = _card.GetChild(count - 1);
                    if (count <= downcardcount)
                    {
                        count++;
                        var spritebg = go.GetComponent<UISprite>();
                        spritebg.spriteName = "bg"; 
                        _spritefgs[go.name].enabled = false;
                    }
                }
				MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.ArrangementCard);
                yield return new WaitForSeconds(0.2f);
            }
            if (_view != null && _gproxy.PlayerModels.ContainsKey(GAPlayerSite.MySite))
            {
                // This stage fills faces from HandCards rather than RandomHandCards. Slot n gets
                // cards[n - temp] with temp = down count + 1; for example, with 2 down cards, slot
                // 3 gets cards[0].
                var cards = _gproxy.PlayerModels[GAPlayerSite.MySite].HandCards;
                if (cards != null)
                {
                    count = _yaShanProxy.GetDownCardsCount(GAPlayerSite.MySite) + 1;
                    var temp = count;
                    for (int i=count;i<=_card.childCount;i++)
                    {
                        var go = _card.GetChild(count - 1);
                        if (count <= downcardcount)
                        {
                            int index = Convert.ToInt32(go.name);
                            var spritebg = go.GetComponent<UISprite>();
                            spritebg.spriteName = "big";
                            go.Find("huaguo_effect").gameObject.SetActive(false);
                            if (index <= downcardcount)
                            {
                                int cardsindex = index - temp;
                                if (cardsindex >= 0 && cardsindex < cards.Length)
                                {
                                    _spritefgs[go.name].spriteName = cards[cardsindex];
                                }
                                if (go != null && _spritefgs.ContainsKey(go.name))
                                    _spritefgs[go.name].enabled = true;
                            }
                            count++;
                        }
                        else if (downcardcount == 13)
                        {
                            var spritefg = go.GetComponent<UISprite>();
                            spritefg.spriteName = "big";
                        }
                        if (go != null && _spritefgs.ContainsKey(go.name))
                            _spritefgs[go.name].transform.localPosition = Vector3.zero;
                        // Every slot visited, dealt or not, has its face position zeroed and its
                        // collider enabled, so the hand becomes clickable only after this last
                        // stage.
                        go.GetComponent<BoxCollider>().enabled = true;
                    }
                }
                // A hand count with remainder 2 modulo 3 (for example 14 or 11) means one card is
                // due to be discarded. In that case only the bottom effect is switched on and the
                // ting checks below are skipped.
                var isTingup = _yaShanProxy.GetHandCardCount % 3 == 2;
                Func_DiEffectActive(isTingup);
                if (!isTingup)
                {
                    Func_ShowLookTing();
                    // With a real ting and no local auto-play, ting auto-play is turned on, the
                    // ting effect is shown and showAutoButton is raised. If local auto-play is
                    // already active, only the ting alert effect plays.
                    if (_gproxy.IsRealTing)
                    {
                        if (!_gproxy.LocalAutoPlay)
                        {
                            _gproxy.TingAutoPlay = true;
                            _view.transform.Find("Panel/tingpai_effect").gameObject.SetActive(true);
                            if (showAutoButton != null)
                                showAutoButton();
                        }
                        else
                        {
                            Func_StartPlayTingAlertEffect();
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// 展示玩家手牌
        /// </summary>
        private void RefreshHandCard()
        {
            // Redraws the dealt slots instantly, without animation. It uses the same mapping as
            // the coroutine's last stage: slot n shows HandCards[n - (down count + 1)] for n up to
            // startIndex.
            if(_view == null || !_gproxy.PlayerModels.ContainsKey(GAPlayerSite.MySite))
                return;
            int startIndex = (int)_gproxy.BankerPositiion == 0 ? 14 : 13;
            var cards = _gproxy.PlayerModels[GAPlayerSite.MySite].HandCards;
            if (cards != null)
            {
                var count = _yaShanProxy.GetDownCardsCount(GAPlayerSite.MySite) + 1;
                var temp =  count;
                for (int i=count;i<=_card.childCount;i++)
                {
                    var go = _card.GetChild(count - 1);
                    if (count <=  startIndex)
                    {
                        count++;
                        int index = Convert.ToInt32(go.name);
                        var sprite = go.GetComponent<UISprite>();
                        // The face is reached through the "Sprite" child path here rather than
                        // through _spritefgs, although the dictionary entry is still used below to
                        // enable it.
                        var fg = go.Find("Sprite").GetComponent<UISprite>();
                        sprite.spriteName = "big";
                        go.Find("huaguo_effect").gameObject.SetActive(false);
                        if (index <= startIndex)
                        {
                            int cardsindex = index - temp;
                            if (cardsindex >= 0 && cardsindex < cards.Length)
                            {
                                fg.spriteName = cards[cardsindex];
                            }
                            if (go != null && _spritefgs.ContainsKey(go.name))
                                _spritefgs[go.name].enabled = true;
                        }
                    }
                    else if (startIndex == 13)
                    {
                        var sprite = go.GetComponent<UISprite>();
                        sprite.spriteName = "big";
                    }
                    
                    if (go != null && _spritefgs.ContainsKey(go.name))
                        _spritefgs[go.name].transform.localPosition = Vector3.zero;
                    go.GetComponent<BoxCollider>().enabled = true;
                }
            }
        }
        #region 手牌牌背效果
        /// <summary>
        /// Skipped entirely without a kou phase. _curlist is cleared right after the coroutine
        /// starts; KouPaiEffect never reads it, so the order does not matter to it.
        /// </summary>
        public void PlayKouPaiEffect()
        {
            if (_yaShanProxy.IsNoKou)
            {
                return;
            }
            Main.instance.StartCoroutine(KouPaiEffect());
            
            if (_curlist != null)
            {
                _curlist.Clear();
            }
        }

        private IEnumerator KouPaiEffect() {
            // Stage one turns every card in each held group on the table row (the _down holders
            // "1".."n") to the "背面蓝" back. After 0.3 s, stage two writes the real faces.
            if (_gproxy.PlayerModels[GAPlayerSite.MySite].KouCards.Count != 0)
            {
                var reserved = _gproxy.PlayerModels [GAPlayerSite.MySite].KouCards.Count;
                for (int j = 0; j < reserved; j++)
                {
                    YanShanShowCardInfo info = (YanShanShowCardInfo)_gproxy.PlayerModels[GAPlayerSite.MySite].KouCards[j];

                    Transform go = _down.Find((j + 1).ToString());
                    if (go != null)
                    {
                        Transform child = go.GetChild (0);
						if (child != null) {

							for (int b = 0; b < info.Cards.Count; b++) {
								UISprite spriteR = child.transform.Find ((b + 1).ToString () + "/Sprite").GetComponent<UISprite> ();
								spriteR.spriteName = "背面蓝"; 
							}
						}
                    }
                }
				MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.ArrangementCard);
                yield return new WaitForSeconds (0.3f);
                // Faces are taken from HandKouCards in one running sequence across all groups. For
                // example, a 2-card group followed by a 3-card group uses entries 0-1 and then
                // 2-4, so HandKouCards needs at least as many entries as all the groups hold.
                var cards = _gproxy.PlayerModels [GAPlayerSite.MySite].HandKouCards;
                var count = 0;
                for (int i = 0; i < reserved; i++)
                {
                    YanShanShowCardInfo info = (YanShanShowCardInfo)_gproxy.PlayerModels[GAPlayerSite.MySite].KouCards[i];

                    Transform go = _down.Find((i + 1).ToString());
                    if (go != null)
                    {
                        Transform child = go.GetChild(0);
						if (child != null) {
							for (int b = 0; b < info.Cards.Count; b++) {
								UISprite spriteR = child.transform.Find ((b + 1).ToString () + "/Sprite").GetComponent<UISprite> ();
								spriteR.spriteName = cards [count++]; 
							}
						}
                    }
				}
			}
            // canStartPlay is raised once the faces are written, and also straight away when there
            // are no held groups.
            if (canStartPlay != null) {
                canStartPlay ();
            }
        }
        #endregion

        #region 手牌发牌自动扣牌

        /// <summary>
        /// 发牌或者出牌时隐藏发的牌
        /// </summary>
        public void HideSendCard()
        {
            // Hides every hand slot, whatever card it holds.
            for (int i = 0; i < _card.childCount; i++)
            {
                Transform go = _card.GetChild(i);
                go.gameObject.SetActive(false);
            }
        }

        public void SendCard()
        {
            _view.SetActive(true);
            _view.transform.Find("Panel").gameObject.SetActive(true);
            _alert.gameObject.SetActive(true);
            SetAllCardBack();
            _view.transform.Find("Panel/tingpai_effect").gameObject.SetActive(false);
            // preIndex becomes the number of slots already taken by held cards, so the new cards
            // are dealt into the slots right after them.
            this.preIndex = _yaShanProxy.Func_GetHandCardKouCount(GAPlayerSite.MySite);
            Main.instance.StartCoroutine(WaitForKouPaiEffect());
        }

        protected IEnumerator WaitForKouPaiEffect()
        {
            // cardNumber cards are revealed in slots preIndex .. preIndex + cardNumber - 1. For
            // example, with preIndex 4 and 4 cards, children 4-7 are revealed.
            var cardNumber = _gproxy.PlayerModels[GAPlayerSite.MySite].RandomHandCards.Length;
            var count = preIndex + cardNumber;
            index = preIndex;
            string[] cardList = _gproxy.PlayerModels[GAPlayerSite.MySite].RandomHandCards;
            yield return new WaitForSeconds(0.25f);
            for (int i = index; i < _card.childCount; i++)
            {
                // index stops advancing once i reaches count, so the else branch keeps addressing
                // the same child: the one just past the batch. Slots further right stay as
                // SetAllCardBack left them.
                var go = _card.GetChild (index);
                if (i < count)
                {
                    index++;
                    go.gameObject.SetActive (true);
                }
                else
                {
                    go.gameObject.SetActive (false);
                }
            }
            MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.SendCard);
            yield return new WaitForSeconds(0.15f);
            //存储发牌过程中，牌放的位置索引
            if (_view != null && _gproxy.PlayerModels.ContainsKey(GAPlayerSite.MySite))
            {
                // The second pass restarts at preIndex and gives the batch slots the "big" front,
                // clears their huaguo effect and writes the faces RandomHandCards[0..] in order.
                index=preIndex;
                var cardindex = 0;
                if (cardList != null)
                {
                    for (int i=index;i<_card.childCount;i++)
                    {
                        var go = _card.GetChild (index);
                        if (i < count)
                        {
                            var spriteR = go.GetComponent<UISprite>();
                            var spritel = go.Find("Sprite").GetComponent<UISprite>();
                            spriteR.spriteName = "big";
                            go.Find("huaguo_effect").gameObject.SetActive(false); //重置花果效果牌

                            if (cardindex < cardList.Length)
                            {
                                spritel.spriteName = cardList[cardindex];

                                _spritefgs[go.name].enabled = true;
                            }

                            index++;
                            cardindex++;
                        }
                        // Every slot this loop reaches gets its face position zeroed and its
                        // collider enabled; past the batch, that is again the single child just
                        // after it.
                        _spritefgs[go.name].transform.localPosition = Vector3.zero;
                        go.GetComponent<BoxCollider>().enabled = true;
                    }
                }
				MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.SendCard);
                //记录发牌的位置，下次在该位置上重置牌
                preIndex += cardNumber;
            }
        }

        #endregion

        /// <summary>
        /// 重置手牌的动画状态
        /// </summary>
        public void InitYanshanCard()
        {
            // Clears the remembered discard, resets each slot's tween and destroys any TweenAlpha
            // on it so a stale fade cannot replay. It then cancels the ting state and hides the
            // action buttons.
            _view.transform.Find("pai_effect").gameObject.SetActive(false);
            if (_curCard != null)
            {
                _curCard.Clear();
            }
            for (int i = 0; i < Constant.MAXCOUNT; i++)
            {
                var spritebg = _spritebgs[(i + 1).ToString()];
                Func_ResetTween(spritebg.gameObject, false);
                var alpha = spritebg.GetComponent<TweenAlpha>();
                if (alpha != null)
                {
                    UnityEngine.Object.DestroyImmediate(alpha);
                }
            }
            Func_CancelTing();
            Func_HideButtons();
        }

        protected override void Func_InitButtonCard(GASendPlayActionType type, string card)
        {
            (_btns[type].name) = (int)type + "_" + card;

            switch (type)
            {
                case GASendPlayActionType.Gang:
                    // A gang button is drawn only when exactly one OtherCurCard exists; otherwise
                    // the method returns before any clone is made, so no Gang button appears.
                    if (_gproxy.OtherCurCard!=null && _gproxy.OtherCurCard.Count == 1)
                    {
                        for (int i = 1; i <= 4; i++)
                        {
                            var sprite=_btns[type].Find((i)+ "/Sprite").GetComponent<UISprite>();
                            sprite.spriteName = card;
                        }
                    }
                    else
                    {
                        return;
                    }
                    break;
                case GASendPlayActionType.Peng:
                    for (int i = 1; i <= 3; i++)
                    {
                        var sprite = _btns[type].Find((i) + "/Sprite").GetComponent<UISprite>();
                        sprite.spriteName = card;
                    }
                    break;
                case GASendPlayActionType.Zuan:
                    // The card is parsed as a number and its neighbours are shown padded to two
                    // digits. For example, "13" shows "12", "13", "14", and "5" shows "04", "05",
                    // "06".
                    var temp = Convert.ToInt32(card);
                    var sprite1 = _btns[type].Find("1/Sprite").GetComponent<UISprite>();
                    var sprite2 = _btns[type].Find("2/Sprite").GetComponent<UISprite>();
                    var sprite3 = _btns[type].Find("3/Sprite").GetComponent<UISprite>();
                    sprite1.spriteName = (temp - 1).ToString().PadLeft(2, '0');
                    sprite2.spriteName =temp.ToString().PadLeft(2, '0');
                    sprite3.spriteName = (temp + 1).ToString().PadLeft(2, '0');
                    break;
                case GASendPlayActionType.Bian:
                    var cardindex = Convert.ToInt32(card);
                    var sprite11 = _btns[type].Find("1/Sprite").GetComponent<UISprite>();
                    var sprite21 = _btns[type].Find("2/Sprite").GetComponent<UISprite>();
                    var sprite31 = _btns[type].Find("3/Sprite").GetComponent<UISprite>();
                    // Slots 1 and 3 first copy the middle sprite's colour, then the slot holding
                    // the given card is set back to white to stand out.
                    sprite11.color = sprite21.color;
                    _btns[type].Find("1").GetComponent<UISprite>().color = sprite21.color;
                    sprite31.color = sprite21.color;
                    _btns[type].Find("3").GetComponent<UISprite>().color = sprite21.color;
                    // A card ending in 2 is shown as the right end of its run, for example 22
                    // shows 20, 21, 22 with slot 3 white. Any other card is the left end, for
                    // example 27 shows 27, 28, 29 with slot 1 white.
                    if (cardindex % 10 == 2)
                    {
                        sprite11.spriteName = (cardindex - 2).ToString().PadLeft(2, '0');
                        sprite21.spriteName = (cardindex - 1).ToString().PadLeft(2, '0');
                        sprite31.spriteName = (cardindex).ToString().PadLeft(2, '0');
                        sprite31.color = Color.white;
                        _btns[type].Find("3").GetComponent<UISprite>().color = Color.white;
                    }
                    else
                    {
                        sprite11.spriteName = (cardindex).ToString().PadLeft(2, '0');
                        sprite21.spriteName = (cardindex + 1).ToString().PadLeft(2, '0');
                        sprite31.spriteName = (cardindex + 2).ToString().PadLeft(2, '0');
                        sprite11.color = Color.white;
                        _btns[type].Find("1").GetComponent<UISprite>().color = Color.white;
                    }
                    break;
                case GASendPlayActionType.MoFu:
                    // card holds three two-character codes, for example "111213" gives "11", "12",
                    // "13". Input shorter than six characters makes Substring throw
                    // ArgumentOutOfRangeException.
                    var cardsList = new string[3];
                    for (int i = 0; i < cardsList.Length; i++)
                    {
                        cardsList[i] = (card.Substring(i * 2, 2));
                    }
                    var sprite13 = _btns[type].Find("1/Sprite").GetComponent<UISprite>();
                    var sprite23 = _btns[type].Find("2/Sprite").GetComponent<UISprite>();
                    var sprite33 = _btns[type].Find("3/Sprite").GetComponent<UISprite>();
                    sprite13.spriteName = cardsList[0];
                    sprite23.spriteName = cardsList[1];
                    sprite33.spriteName = cardsList[2];
                    break;
                //悬扣暗牌
                case GASendPlayActionType.LiangKou:
                    // The start offsets i + indexlist[i-1] come to 0, 2, 4 and 6, i.e. consecutive
                    // two-character codes. For example, "1112" fills slots 1 and 2 with "11" and
                    // "12". With four entries in indexlist, at most four codes are read.
                    var indexlist = new int[] {-1, 0, 1, 2};
                    for (int i = 1; i <= (card.Length / 2); i++)
                    {
                        var spritecard = _btns[type].Find((i)+ "/Sprite").GetComponent<UISprite>();
                        spritecard.spriteName = card.Substring(i + indexlist[i - 1], 2);
                    }
                    break;

            }

            // Ordinary actions go into the first of the three _grid rows holding fewer than 3
            // buttons, so at most nine fit; when all are full, no clone is made. Cancel, Hu and
            // CancerKou are placed outside the grids.
            if (type != GASendPlayActionType.Cancel && type != GASendPlayActionType.Hu && type!= GASendPlayActionType.CancerKou)
            {
                foreach (var grid in _grid)
                {
                    if (grid.transform.childCount < 3)
                    {
                        var child = NGUITools.AddChild(grid.gameObject, _btns[type].gameObject);
                        child.name = _btns[type].name;
                        EffectButtonEvent.SetButtonCallBack(child, true, ClickAction, false);
                        _gangs.Add(child);
                        child.SetActive(true);
                        break;
                    }
                }
            }
            else
            {
                var child = NGUITools.AddChild(_btn.gameObject, _btns[type].gameObject);
                child.name = _btns[type].name;
                if (type == GASendPlayActionType.Cancel)
                {
                    // The Cancel clone is re-parented under btn_guo and reset to zero position and
                    // unit scale. Hu and CancerKou keep the template's local position.
                    child.transform.parent = _btn.transform.Find("btn_guo_position/btn_guo");
                    child.transform.localPosition = Vector3.zero;
                    child.transform.localScale = Vector3.one;
                }
                else
                {
                    child.transform.localPosition = _btns[type].transform.localPosition;
                }
                EffectButtonEvent.SetButtonCallBack(child, true, ClickAction, false);

                _gangs.Add(child);
                child.SetActive(true);
                if (type == GASendPlayActionType.Hu)
                {
                    // Self-draw means the hand count leaves remainder 2 modulo 3. The fan shown
                    // doubles HuFan on self-draw unless IsZiMoFanDi is set. For example, HuFan 4
                    // shows "8番" for a self-draw with IsZiMoFanDi false and "4番" otherwise.
                    var isZiMo = _gproxy.GetHandCardCount % 3 == 2;
                    var effect = child.transform.Find("zimo_effect").gameObject;
                    UILabel time = child.transform.Find("bai_uv/fan_di/fanLabel").GetComponent<UILabel>();
                    int fan = 0;
                    if (!this._yaShanProxy.IsZiMoFanDi) 
                    {
                        fan = isZiMo ? _gproxy.HuFan * 2 : _gproxy.HuFan;
                    }
                    else
                    {
                        fan = _gproxy.HuFan;
                    }

                    time.text = fan + "番";

                    if (isZiMo)
                    {
                        _zimo.gameObject.SetActive(true);
                        effect.SetActive(true);
                        _view.transform.Find("Panel/tingpai_effect").gameObject.SetActive(false);
						MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.WinByOwnDrawButtonLight);
                    }
                    else
                    {
                        effect.SetActive(false);
                    }
                }
            }
        }

        public void UpdateKouPaiButtons(List<GASendPlayActionType> myList)
        {
            // The list is copied, so later edits do not touch the caller's list, and the copy
            // becomes _curlist.
            var list = new List<GASendPlayActionType>(myList);
            _cancelTing.Find("item").gameObject.SetActive(false);
            _curlist = list;
            if (list.Count > 0)
            {
                _btn.gameObject.SetActive(true);

                // Buttons from an earlier call are destroyed only when the new list is non-empty;
                // with an empty list this block is skipped.
                if (_gangs == null)
                {
                    _gangs = new List<GameObject>();
                }
                else
                {
                    for (int i = 0; i < _gangs.Count; i++)
                    {
                        UnityEngine.Object.DestroyImmediate(_gangs[i]);
                    }
                    _gangs.Clear();
                }

                // Every button gets the same card: OtherCurCard[0] when there is exactly one
                // entry, "0" when the list is null or empty, and otherwise still its first entry.
                if (_gproxy.OtherCurCard != null && _gproxy.OtherCurCard.Count == 1)
                {
                    foreach (var type in list)
                    {
                         InitKouPaiButonCard(type, _gproxy.OtherCurCard[0]);
                    }
                }
                else if (_gproxy.OtherCurCard == null)
                {
                    foreach (var type in list)
                    {
                        InitKouPaiButonCard(type, "0");
                    }
                }
                else
                {
                    foreach (var type in list)
                    {
                        
                        InitKouPaiButonCard(type, _gproxy.OtherCurCard.Count == 0 ? "0" : _gproxy.OtherCurCard[0]);
                    }
                }

                _btn.Find("Grid").gameObject.SetActive(true);

                // Each grid row's background is 190 plus 260 per button, so two buttons give 710.
                // A row with no buttons has its background hidden.
                var normal = 190;//这是正常在格子内按钮的左有效位置
                var cellWidth = 260;//这是正常在格子内按钮的左宽度
                for (int i = 0; i < 3; i++)
                {
                    var count = _grid[i].transform.childCount;
                    _grid[i].cellWidth = 260;
                    _grid[i].Reposition();
                    if (count > 0)
                    {
                        _bggrid[i].gameObject.SetActive(true);
                        _bggrid[i].width = normal + cellWidth * count;
                    }
                    else
                    {
                        _bggrid[i].gameObject.SetActive(false);
                    }
                }
            }

            // With Ting offered, the first button of the first row is moved to the end of that row
            // and the row is re-laid out.
            if (list.Contains(GASendPlayActionType.Ting))
            {
                if (_grid[0].transform.childCount > 0)
                {
                    Transform ting = _grid[0].transform.GetChild(0);
                    ting.SetSiblingIndex(_grid[0].transform.childCount - 1);
                    _grid[0].Reposition();
                }
            }
        }

        /// <summary>
        /// 初始化按钮上的牌
        /// </summary>
        /// <param name="type"></param>
        /// <param name="card"></param>
        private void InitKouPaiButonCard(GASendPlayActionType type, string card)
        {
            (_btns[type].name) = (int)type + "_" + card;

            // Same naming and placement rules as Func_InitButtonCard, but the clones are wired to
            // ClickKouPaiAction and only LiangKou gets faces drawn.
            switch (type)
            {
                //悬扣暗牌
                case GASendPlayActionType.LiangKou:
                    var indexlist = new int[] { -1, 0, 1, 2 };
                    for (int i = 1; i <= (card.Length / 2); i++)
                    {
                        var spritecard = _btns[type].Find((i) + "/Sprite").GetComponent<UISprite>();
                        spritecard.spriteName = card.Substring(i + indexlist[i - 1], 2);
                    }
                    var spriteco = _btns[type].Find("Label").GetComponent<UILabel>();
                    // The label shows "亮" for a shown kou and "扣" for a hidden one. IsAnKou is
                    // checked second, so it wins when both flags are set; with neither set, the
                    // template text stays.
                    if (_yaShanProxy.IsMingKou)
                    {
                        spriteco.text = "亮";
                    }
                    if (_yaShanProxy.IsAnKou)
                    {
                        spriteco.text = "扣";
                    }
                    break;
            }

            // Everything but CancerKou goes into the first grid row with fewer than 3 buttons.
            // CancerKou is placed under btn_guo at zero position and unit scale, like Cancel in
            // Func_InitButtonCard.
            if (type != GASendPlayActionType.CancerKou)
            {
                foreach (var grid in _grid)
                {
                    if (grid.transform.childCount < 3)
                    {
                        var child = NGUITools.AddChild(grid.gameObject, _btns[type].gameObject);
                        child.name = _btns[type].name;
                        EffectButtonEvent.SetButtonCallBack(child, true, ClickKouPaiAction, false);
                        _gangs.Add(child);
                        child.SetActive(true);
                        break;
                    }
                }
            }
            else
            {
                var child = NGUITools.AddChild(_btn.gameObject, _btns[type].gameObject);
                child.name = _btns[type].name;
                child.transform.parent = _btn.transform.Find("btn_guo_position/btn_guo");
                child.transform.localPosition = Vector3.zero;
                child.transform.localScale = Vector3.one;
                EffectButtonEvent.SetButtonCallBack(child, true, ClickKouPaiAction, false);

                _gangs.Add(child);
                child.SetActive(true);
            }
        }

        /// <summary>
        /// 选择过期牌的点击事件
        /// </summary>
        /// <param name="go"></param>
        public void ClickKouPaiAction(GameObject go)
        {
            // Recovers the action from the "<type>_<card>" name set when the button was built. The
            // buttons are hidden before any send, and sendKouPaiAction must be assigned, as each
            // branch invokes it without a check.
            var key = (go.name).Split('_');
            var type = SendPlayActionTypeConvert.ToType(Convert.ToInt32(key[0]));
            Func_HideButtons();

            //亮牌
			if(type==GASendPlayActionType.LiangKou)
			{
                HideKouCardTips();
				sendKouPaiAction(type, key[1]);
			}

            //确认
            if (type==GASendPlayActionType.Confirm)
            {
                // Confirm sends "-1" only when between 1 and 3 cards are selected, and hides the
                // waiting tip. With none selected, four or more, or no list at all, it sends the
                // button's own card part, which was "0" or OtherCurCard[0] when built.
                if (_yaShanProxy.SelectXuanKouCard!=null)
                {
                    if (_yaShanProxy.SelectXuanKouCard.Count > 0 && _yaShanProxy.SelectXuanKouCard.Count < 4)
                    {
                        HideKouCardTips();
                        sendKouPaiAction(GASendPlayActionType.Confirm, "-1");
                    }
                    else
                    {
                        sendKouPaiAction(GASendPlayActionType.Confirm, key[1]);
                    }
                }
                else
                {
                    sendKouPaiAction(GASendPlayActionType.Confirm, key[1]);
                }
                
            }

            //取消扣牌
            if (type == GASendPlayActionType.CancerKou)
            {
                sendKouPaiAction(GASendPlayActionType.CancerKou, "0");
            }
        }

        /// <summary>
        /// 选择操作后点击事件
        /// </summary>
        /// <param name="go"></param>
        protected override void ClickAction(GameObject go)
        {
            // The action type is the integer before '_'; the card is key[1], which every send
            // below forwards.
            var key = (go.name).Split('_');
            var type = SendPlayActionTypeConvert.ToType(Convert.ToInt32(key[0]));

            // Ting and Baoting never reach sendAction here: they draw the ting layout, hide the
            // buttons, set _isTing and return.
            if (type == GASendPlayActionType.Ting || type == GASendPlayActionType.Baoting)
            {
                _cancelTing.gameObject.SetActive(false);
                Func_TingCard();//处理显示听牌后的情景
                Func_HideButtons();
                _isTing = true;
                return;
            }

            if (type == GASendPlayActionType.Hu)
            {
                // The halo is switched off and on so its effect restarts on each Hu click.
                _guanghuan.gameObject.SetActive(false);
                _guanghuan.gameObject.SetActive(true);
				MahjongSoundPlay.Instance.StopZiMoEffectSound();
				MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.WinByOwnDrawButtonBoom);
            }


            // LiangKou and CancerKou are also reported through sendKouPaiAction, and execution
            // then continues into the common handling below.
            if (type == GASendPlayActionType.LiangKou)
            {
                sendKouPaiAction(GASendPlayActionType.LiangKou, key[1]);
            }

            //取消扣牌
            if (type == GASendPlayActionType.CancerKou)
            {
                sendKouPaiAction(GASendPlayActionType.CancerKou, "0");
            }


            // isotherth is true when the offer holds any action other than Baoting, Hu or Cancel.
            var isotherth = false;
            if (_curlist!=null)
            {
                foreach (var item in _curlist)
                {
                    if (item != GASendPlayActionType.Baoting &&
                        item != GASendPlayActionType.Hu &&
                        item != GASendPlayActionType.Cancel)
                    {
                        isotherth = true;
                        break;
                    }
                }
            }
            
            if (_curlist.Contains(GASendPlayActionType.Hu) && type == GASendPlayActionType.Cancel && _zimo.activeInHierarchy)
			{
				MahjongSoundPlay.Instance.StopZiMoEffectSound();
			}
            // Cancelling a Hu offer that also holds other actions keeps the other buttons: only
            // the Hu button, its clones (matched by the template's name) and the self-draw badge
            // are hidden. HuCancel is then sent, and Func_DealHuJCmd receives the time already
            // used, or 0 without a progress timer.
            if (_curlist.Contains(GASendPlayActionType.Hu) && type == GASendPlayActionType.Cancel && isotherth)
            {
                _btns[GASendPlayActionType.Hu].gameObject.SetActive(false);
                _zimo.gameObject.SetActive(false);
                _btn.Find("Grid").gameObject.SetActive(true);
                foreach (var item in _gangs)
                {
                    if (item.name.Equals(_btns[GASendPlayActionType.Hu].name))
                    {
                        item.SetActive(false);
                    }
                }
                _gproxy.Func_HideHuEffect(); //隐藏听牌胡牌等效果
                if (sendAction != null)
                {
                    sendAction(GASendPlayActionType.HuCancel, key[1]);
                }
                this._gproxy.Func_DealHuJCmd(_progressFire != null ? _progressFire.UseTime : 0);
            }
            else
            {
                if (sendAction != null)
                {
                    // isZiMo is recomputed from the hand count; remainder 2 modulo 3 means the
                    // player holds a drawn card.
                    var isZiMo = _gproxy.GetHandCardCount % 3 == 2;
                    
                    if (type == GASendPlayActionType.Cancel && !isZiMo)
                    {                           
                            Func_StopTime();
                            Func_StopStoreTime(); //重置暂停时间
                            _gproxy.Func_HideHuEffect();
                        
                    }
                    // Any non-Cancel action, or a Cancel without a drawn card, stops both timers
                    // and is sent. The look-ting display is then refreshed for everything except
                    // Hu.
                    if (type!=GASendPlayActionType.Cancel || !isZiMo)
                    {
                            Func_StopTime(); 
                            Func_StopStoreTime(); //重置暂停时间
                            sendAction(type, key[1]);
                        
                        if (type != GASendPlayActionType.Hu)
                        {
                            Func_ShowLookTing();
                        }
                    }
                    else if (isZiMo && type == GASendPlayActionType.Cancel)
                    {
                        if (_curlist.Contains(GASendPlayActionType.Hu))
                        {
                            sendAction(type, key[1]);
                            this._gproxy.Func_DealHuJCmd(_progressFire != null ? _progressFire.UseTime: 0);
                        }
                        else if (_curlist.Contains(GASendPlayActionType.Gang) || _curlist.Contains(GASendPlayActionType.GangZa))
                        {
                            this._gproxy.DealSendCard();

                        }
                    }

                    Func_HideButtons();
                    _curlist.Clear();
                }
            }
        }
        #region 处理听牌，以及听牌效果 
       
        public override void Func_TingCard()
        {
            // The ting layout is drawn only when HandCards.Length plus the start index leaves
            // remainder 2 modulo 3. For example, 10 + 4 = 14 proceeds, while 13 + 0 returns at
            // once.
            var handcardNum = 0;
            handcardNum = _gproxy.PlayerModels[GAPlayerSite.MySite].HandCards.Length;
            handcardNum += _yaShanProxy.GetMyHandcardStartIndex;
            if (handcardNum % 3 != 2)
            {
                return;    
            }
            _cancelTing.gameObject.SetActive(false);
            List<TingPrompt> tingpromptlist = TingPromptList.GetTingPromptList();
            if (tingpromptlist != null)
            {
                _ting.gameObject.SetActive(true);
                if (_gTing == null)
                {
                    _gTing = new Dictionary<string, GameObject>();
                }
                else
                {
                    _gTing.Clear();
                }
                if (_fans == null)
                {
                    _fans = new Dictionary<string, string>();
                    _huCount = new Dictionary<string, string>();
                }
                else
                {
                    _fans.Clear();
                    _huCount.Clear();
                }

                // initPosition, the value from Func_InitTingItem(true), is used below as the
                // minimum horizontal gap required between two ting items.
                var initPosition = 0f;
                // 处理显示听牌后的情景
				if (tingpromptlist.Count == 1 || (tingpromptlist.Count == 2 &&
												 tingpromptlist[0].hucard_list.Count<5 &&
												 tingpromptlist[1].hucard_list.Count<5))
				{
					initPosition = Func_InitTingItem(true);
					if (tingpromptlist.Count == 1)
					{
						Func_InitTingPosition();
					}
					else
					{
						// For two prompts, each visible face is marked. Non-ting cards are greyed
						// with _notClick and lose their arrow. Ting cards show the arrow with its
						// detail item hidden. A ting card is also greyed when the next slot or the
						// last slot holds the same code, so among adjacent duplicates only the
						// rightmost stays lit, and a copy in the last slot outranks the rest.
						var ting = new List<string>();
						// 遍历该玩家的手牌
						foreach (var sprite in _spritefgs.Values)
						{
							// 当牌是可见的情况下才显示
							if (sprite.gameObject.activeInHierarchy)
							{
								var cardid = sprite.spriteName;  // 一张牌是可见的情况下，图片名称就是牌名
								// 当前牌不是听牌则变灰色
								if (!_gTing.ContainsKey(cardid))
								{
									sprite.color = _notClick;
									_spritebgs [sprite.transform.parent.name].color = _notClick; 
                                    _spritebgs [sprite.transform.parent.name].transform.Find("arrow_effect").gameObject.SetActive(false);
								}
								else
								{									
									
                                        _spritebgs [sprite.transform.parent.name].transform.Find("arrow_effect").gameObject.SetActive(true); //听牌显示底牌提示
                                        _spritebgs [sprite.transform.parent.name].transform.Find("arrow_effect/item").gameObject.SetActive(false); // 默认该提示不显示								

									var spriteIndex = Convert.ToInt32 (sprite.parent.name) + 1;
                                    if (spriteIndex <= Constant.MAXCOUNT)
									{
                                        if (_spritefgs[spriteIndex.ToString ()].spriteName.Equals (sprite.spriteName) ||
											_spritefgs [Constant.MAXCOUNT.ToString ()].spriteName.Equals (sprite.spriteName)) {
											sprite.color = _notClick;
											_spritebgs [sprite.transform.parent.name].color = _notClick;
                                            _spritebgs [sprite.transform.parent.name].transform.Find("arrow_effect").gameObject.SetActive(false);
										}
									}
								}

								// Each ting item is moved to the x of a card it belongs to and
								// linked to it by a line; ting collects each ting code once, in
								// the order met.
								if (_gTing.ContainsKey(cardid))
								{
									if (!ting.Contains(cardid))
									{
										ting.Add(cardid);
									}
									//获取听牌牌子
									var position = sprite.transform.parent.localPosition;
									var x = position.x;
									var ittem = _gTing[cardid];
									var retPosition = ittem.transform.localPosition;
									ittem.transform.localPosition = new Vector3(x, retPosition.y,retPosition.z);
									Func_CreateLine(sprite.transform.parent, ittem.transform);
								}
								if (_fans != null && _fans.ContainsKey(cardid)) {
									 
                                    UILabel fan = _spritebgs [sprite.parent.name].transform.Find ("arrow_effect/item/Label_fan").GetComponent<UILabel>();
									fan.text = _fans [cardid] + "番";
                                    UILabel hu = _spritebgs[sprite.parent.name].transform.Find("arrow_effect/item/Label_zhang").GetComponent<UILabel>();
									hu.text = "胡" + _huCount [cardid] + "张";
								}
							}
						}

						// ting[0] and ting[1] must both have been found among the visible faces.
						// The items are then kept apart and inside the horizontal range -543..484,
						// measured at their edges (x ± width/2).
						var vaule = _gTing[ting[0]].transform.localPosition;
						var nxet = _gTing[ting[1]].transform.localPosition;
						var distance = vaule.x - nxet.x;
						var width = 0;
						// In this branch the first item lies left of the second. If their gap is
						// below initPosition, the second moves right by the shortfall, and then
						// both shift together to pull whichever edge overflows back in. Example: x
						// -100 and -50 with initPosition 120 gives diff -70, so the second moves
						// to 20; a first item 200 wide then has its left edge at -200, inside
						// -543, so nothing more moves.
						if (distance <= 0)
						{
							var distanceoffset = distance > 0 ? distance : distance * -1;
							var diff = distanceoffset - initPosition;
							if (diff <= 0)
							{
								nxet.x = nxet.x + (diff < 0 ? (diff) * -1 : diff);
								if (vaule.x < 0)
								{
									width = _gTing[ting[0]].transform.Find("bg1(Clone)").GetComponent<UISprite>().width;
									var offset = vaule.x - width / 2 - (-543);
									if (offset < 0)
									{
										vaule.x = vaule.x - offset;
										nxet.x = nxet.x - offset;
									}
								}
								else {
                                    width = _gTing[ting[1]].transform.Find("bg1(Clone)").GetComponent<UISprite>().width;
									var offset = nxet.x + width / 2 - 484;
									if (offset > 0) {
										vaule.x = vaule.x - offset;
										nxet.x = nxet.x - offset;
									}
								}
							}
							else {
								// When the gap is already wide enough, each outer edge is clamped
								// on its own, and then the gap is checked again. If it has become
								// too small, the item that was not clamped is the one that moves
								// back.
								var isChange = false;
                                width = _gTing[ting[0]].transform.Find("bg1(Clone)").GetComponent<UISprite>().width;
								var widthoffset = vaule.x - width / 2 - (-543);
								if (widthoffset < 0)
								{
									vaule.x = vaule.x - widthoffset;
									isChange = true;
								}
                                widthoffset = nxet.x + _gTing[ting[1]].transform.Find("bg1(Clone)").GetComponent<UISprite>().width / 2 - 484;
								if (widthoffset > 0) {
									nxet.x = nxet.x - widthoffset;
								}
								distance = vaule.x - nxet.x;
								diff = distance * -1 - initPosition;
								if (diff <= 0) {
									if (isChange)
									{
										nxet.x = nxet.x + diff * -1;
									}
									else {
										vaule.x = vaule.x + diff;
									}
								}
							}
							_gTing[ting[0]].transform.localPosition =vaule;
							Func_CreateLine(Func_GetCardTransform(ting[0]), _gTing[ting[0]].transform);
							_gTing[ting[1]].transform.localPosition = nxet;
							Func_CreateLine(Func_GetCardTransform(ting[1]), _gTing[ting[1]].transform);
						}
						else {
							var diff = distance - initPosition;
							if (diff <= 0)
							{
								vaule.x = vaule.x + (diff < 0 ? (diff) * -1 : diff);
								if (nxet.x < 0)
								{
                                    width = _gTing[ting[1]].transform.Find("bg1(Clone)").GetComponent<UISprite>().width;
									var offset = nxet.x - width / 2 - (-543);
									if (offset < 0)
									{
										vaule.x = vaule.x - offset;
										nxet.x = nxet.x - offset;
									}
								}
								else {
                                    width = _gTing[ting[0]].transform.Find("bg1(Clone)").GetComponent<UISprite>().width;
									var offset = vaule.x + width / 2 - 484;
									if (offset > 0) {
										vaule.x = vaule.x - offset;
										nxet.x = nxet.x - offset;
									}
								}
							}
							else {
								var isChange = false;
                                width = _gTing[ting[1]].transform.Find("bg1(Clone)").GetComponent<UISprite>().width;
								var widthoffset = nxet.x - width / 2 - (-543);
								if (widthoffset < 0)
								{
									nxet.x = nxet.x - widthoffset;
									isChange = true;
								}
                                widthoffset = (vaule.x + _gTing[ting[0]].transform.Find("bg1(Clone)").GetComponent<UISprite>().width / 2) - 484;
								if (widthoffset > 0) {
									vaule.x = vaule.x - widthoffset;
								}
								distance = vaule.x - nxet.x;
								diff = distance - initPosition;
								if (diff <= 0)
								{
									if (isChange)
									{
										vaule.x = vaule.x + (diff < 0 ? (diff) * -1 : diff);
									}
									else {
										nxet.x = nxet.x + diff;
									}
								}
							}
							_gTing[ting[0]].transform.localPosition =vaule;
							Func_CreateLine(Func_GetCardTransform(ting[0]), _gTing[ting[0]].transform);
							_gTing[ting[1]].transform.localPosition = nxet;
							Func_CreateLine(Func_GetCardTransform(ting[1]), _gTing[ting[1]].transform);
						}
					}
				}
				else {
					// With more than two prompts, or a prompt listing five or more winning cards,
					// the full-size items are built and placed at their default position.
					Func_InitTingItem(false);
					_ting.gameObject.SetActive(true);
					Func_InitTingPosition();
				}
			}
		}
		#endregion

        #region 处理扣牌效果

        /// <summary>
        /// 自动上传选择的牌就显示
        /// </summary>
        public void UpdateMyDownCards()
        {
            // Lays out only the held (kou) groups, for the case with no melds. Each group gets a
            // holder named "1".."n" under _down, reused when present. Its previous child is
            // destroyed, and it is set at y -10.
            if (_gproxy.PlayerModels [GAPlayerSite.MySite].KouCards.Count != 0)
            {
                var reserved = _gproxy.PlayerModels [GAPlayerSite.MySite].KouCards.Count;
                var space = 0;
                var offset = 15;
                var width = 0;

                for (int i = 0; i < reserved; i++)
                {
                    YanShanShowCardInfo info = (YanShanShowCardInfo)_gproxy.PlayerModels [GAPlayerSite.MySite].KouCards [i];
                    Transform go = _down.Find ((i + 1).ToString ());
                    if (go == null)
                    {
                        go = new GameObject ((i + 1).ToString ()).transform;
                        go.parent = _down;
                        go.localPosition = Vector3.zero;
                        go.localScale = Vector3.one;
                    }
                    else if (go.childCount != 0)
                    {
                        UnityEngine.Object.DestroyImmediate (go.GetChild (0).gameObject);
                    }
                    go.localPosition = new Vector3 (go.localPosition.x, -10f, 0f);
                    GameObject downcard = CreateDowCard (info);
                    // The first group sits at x -10. Each later group starts 15 after the previous
                    // group's end, where a group's length is its returned width times
                    // DISTANCEFACTOR, truncated to int.
                    if (i > 0)
                    {

                        width = DownCardOffset (info, downcard);
                        UnityEngine.Debug.Log (i + "index  " + info.Type + "-------------width------------" + width);
                        space += offset;
                        go.localPosition = new Vector3 (space, go.localPosition.y, go.localPosition.z);
                        space += (int)(width * Constant.DISTANCEFACTOR);
                    } else
                    {
                        space = -10;

                        width = DownCardOffset (info, downcard);
                        UnityEngine.Debug.Log (i + "index  " + info.Type + "-------------width------------" + width);
                        go.localPosition = new Vector3 (space, go.localPosition.y, go.localPosition.z);
                        space += (int)(width * Constant.DISTANCEFACTOR);
                    }
                    if (downcard != null)
                    {
                        Transform transform = downcard.transform;
                        transform.parent = go.gameObject.transform;
                        transform.localPosition = Vector3.zero;
                        transform.localRotation = Quaternion.identity;
                        transform.localScale = Vector3.one;
                        downcard.layer = go.gameObject.layer;

                    }
								//处理亮暗扣牌颜色
								for (int j = 0; j < downcard.transform.childCount; j++) {
									Transform child = downcard.transform.GetChild (j);
									child.GetComponent<UISprite>().color = new Color32(255,255,255,255);
									child.Find("Sprite").GetComponent<UISprite>().color = new Color32(255,255,255,255);

								}

                if (((int)info.Type) > ((int)ShowCardType.DANZHANG) && ((int)info.Type) < ((int)ShowCardType.MINGGANG) ) {
									for (int j = 0; j < downcard.transform.childCount; j++) {
										Transform child = downcard.transform.GetChild (j);
										child.GetComponent<UISprite>().color = _yaShanProxy.KouCardSgCoLor;
										child.Find("Sprite").GetComponent<UISprite>().color = _yaShanProxy.KouCardSgCoLor;

									}				
								}

                    downcard.SetActive(true);
                }
            }        
        }
           
        /// <summary>
        /// 更新牌墙
        /// </summary>
        protected override void Func_UpdateDownCards()
        {
            // With melds present, melds come first and held groups follow in one row under holders
            // "1".."total". The first held group gets an extra gap of 95 + (meld count - 1) * 15;
            // with 2 melds, that is 110 on top of the usual 15. Without melds, UpdateMyDownCards
            // lays out the held groups alone.
            if (_gproxy.PlayerModels [GAPlayerSite.MySite].DownCards.Count != 0)
            {
                var reserved = _gproxy.PlayerModels [GAPlayerSite.MySite].KouCards.Count;
                var count =_gproxy.PlayerModels [GAPlayerSite.MySite].DownCards.Count;
                var reservedcount = 0;
                var total=reserved+count;
                var space = 0;
                var offset = 15;
                var width = 0;
                for (int i = 0; i < total; i++)
                {
                    // Indexes below the meld count read DownCards; the rest read KouCards shifted
                    // back by that count. Every entry must be a YanShanShowCardInfo for the cast
                    // to succeed.
                    YanShanShowCardInfo info = (YanShanShowCardInfo)(i< count? _gproxy.PlayerModels [GAPlayerSite.MySite].DownCards [i]:_gproxy.PlayerModels [GAPlayerSite.MySite].KouCards[i- count]);
                    Transform go = _down.Find ((i + 1).ToString ());
                    if (i >= count)
                    {
                        reservedcount++;
                    }
                    if (go == null)
                    {
                        go = new GameObject ((i + 1).ToString ()).transform;
                        go.parent = _down;
                        go.localPosition = Vector3.zero;
                        go.localScale = Vector3.one;
                    }
                    else if (go.childCount != 0)
                    {
                        UnityEngine.Object.DestroyImmediate (go.GetChild (0).gameObject);
                    }
                    go.localPosition = new Vector3 (go.localPosition.x, -10f, 0f);
                    GameObject downcard = CreateDowCard (info);
                    
                    if (i > 0)
                    {
                        width = DownCardOffset (info, downcard);
                        UnityEngine.Debug.Log (i + "index  " + info.Type + "-------------width------------" + width);
                        space += offset;
                        if (reservedcount == 1)
                        {
                            space+=95;
                            space += (count-1)*15;
                        }
                        go.localPosition = new Vector3 (space, go.localPosition.y, go.localPosition.z);
                        space += (int)(width * Constant.DISTANCEFACTOR);
                    } else
                    {
                        space = -10;

                        width = DownCardOffset (info, downcard);
                        UnityEngine.Debug.Log (i + "index  " + info.Type + "-------------width------------" + width);
                        go.localPosition = new Vector3 (space, go.localPosition.y, go.localPosition.z);
                        space += (int)(width * Constant.DISTANCEFACTOR);
                    }
                    if (downcard != null)
                    {
                        Transform transform = downcard.transform;
                        transform.parent = go.gameObject.transform;
                        transform.localPosition = Vector3.zero;
                        transform.localRotation = Quaternion.identity;
                        transform.localScale = Vector3.one;
                        downcard.layer = go.gameObject.layer;
                    }                       
                    downcard.SetActive(true);
                }
                
            }
            else
            {
                UpdateMyDownCards();
            }
        }

        /// <summary>
        /// 处理悬扣牌图片设置，以及牌个数对应牌墙宽度变化
        /// </summary>
        /// <returns>The offset.</returns>
        /// <param name="info">Info.</param>
        /// <param name="go">Go.</param>
        private int DownCardOffset(YanShanShowCardInfo info, GameObject go)
        {
            // Paints the instance for its group type and returns its width. DANZHANG and any other
            // unlisted type return 0 and leave the instance untouched.
            int width = 0;

            switch (info.Type)
            {
                case ShowCardType.BIAN: 
                    width = Bian(info, go);
                    break;
                case ShowCardType.ZUAN:
                    width = Zuan(info, go);
                    break;
                case ShowCardType.PENG:
                    width = Peng(info, go);
                    break;
                case ShowCardType.MOFU:
                    width = MoFu(info, go);
                    break;
                case ShowCardType.MINGGANG:
                    width = MingGang(info, go);
                    break;
                case ShowCardType.ANGANG:
                    width = AnGang(info, go);
                    break;
                case ShowCardType.KOU_1:
                case ShowCardType.KOU_2:
                case ShowCardType.KOU_3:
                case ShowCardType.KOU_4:
                    width=KouPai(info, go);
                    break;
            }
            return width;
        }

        /// <summary>
        /// 创建牌墙上的牌
        /// </summary>
        /// <returns>The dow card.</returns>
        /// <param name="info">Info.</param>
        private GameObject CreateDowCard(YanShanShowCardInfo info)
        {
            // PENG, ZUAN and MOFU share the PENG template, and MINGGANG and ANGANG share the
            // MINGGANG template registered in Func_InitView. For an unlisted type go stays null,
            // and Object.Instantiate rejects a null original with an exception.
            GameObject go = null;
            switch (info.Type)
            {
                case ShowCardType.KOU_1:
                    go = _downcards[ShowCardType.KOU_1].gameObject;
                    break;
                case ShowCardType.KOU_2:
                    go = _downcards[ShowCardType.KOU_2].gameObject;
                    break;
                case ShowCardType.KOU_3:
                    go = _downcards[ShowCardType.KOU_3].gameObject;
                    break;
                case ShowCardType.KOU_4:
                    go = _downcards[ShowCardType.KOU_4].gameObject;
                    break;
                case ShowCardType.BIAN:
                    go = _downcards[ShowCardType.BIAN].gameObject;
                    break;
                case ShowCardType.PENG:
                case ShowCardType.ZUAN:
                case ShowCardType.MOFU:
                    go = _downcards[ShowCardType.PENG].gameObject;
                    break;
                //明扫
                case ShowCardType.MINGGANG:
                //暗杠
                case ShowCardType.ANGANG:
                    go = _downcards[ShowCardType.MINGGANG].gameObject;
                    break;
            }
            return UnityEngine.Object.Instantiate(go);
        }

        /// <summary>
        /// 显示扣牌
        /// </summary>
        /// <param name="info"></param>
        /// <param name="go"></param>
        private int KouPai(YanShanShowCardInfo info, GameObject go)
        {
            // Width is 53 per card, so three cards give 159. Child i+1 gets card i and the kou
            // tint, so the template needs at least as many numbered children as the group has
            // cards.
            int width = info.Cards.Count*53;
            for (int i = 0; i < info.Cards.Count; i++)
            {
                var child = go.transform.Find((i + 1).ToString());
                var sprite = child.Find ("Sprite").GetComponent<UISprite> ();
                sprite.spriteName = info.Cards [i];

                child.GetComponent<UISprite>().color = _yaShanProxy.KouCardSgCoLor;
                child.Find("Sprite").GetComponent<UISprite>().color = _yaShanProxy.KouCardSgCoLor;
            }
            go.SetActive(true);
            return width;
        }


        /// <summary>
        /// 显示扣  边
        /// </summary>
        /// <param name="info"></param>
        /// <param name="go"></param>
        private int Bian(YanShanShowCardInfo info, GameObject go)
        {
            UnityEngine.Debug.Log("bian--------------");
            // All three frames are set to the "背面" back. Each position whose KouPaiInfo character
            // is '1' becomes the "背面蓝" back instead; for example, "010" marks only the middle
            // card. No faces are written here.
            var width = info.CardCount * downcardwidth;
            go.SetActive(true);
            go.transform.Find("1").gameObject.GetComponent<UISprite>().spriteName="背面";
            go.transform.Find("2").gameObject.GetComponent<UISprite>().spriteName = "背面";
            go.transform.Find("3").gameObject.GetComponent<UISprite>().spriteName = "背面";
            for (int i = 0; i < info.KouPaiInfo.Length; i++)
            {
                if (info.KouPaiInfo[i] == '1')
                {
                    var child = go.transform.Find((i + 1).ToString());
                    child.GetComponent<UISprite>().spriteName = "背面蓝";
                }
            }
            return width;

        }

        /// <summary>
        /// 显示扣  钻
        /// </summary>
        /// <param name="info"></param>
        /// <param name="go"></param>
        private int Zuan(YanShanShowCardInfo info, GameObject go)
        {
            var width = info.CardCount * downcardwidth;
            go.SetActive(true);
            // Only three-card groups are drawn. The middle card shows a back with its face hidden,
            // and the outer two show their own codes. A '1' flag turns the middle into the "背面蓝"
            // back and tints an outer card, so "101" tints cards 1 and 3.
            if (info.CardCount == 3)
            {
                for (int i = 0; i < info.Cards.Count; i++)
                {
                    GameObject card = go.transform.Find((i + 1).ToString()).gameObject;
                    UISprite sprite = null;
                    if (i == 1)
                    {
                        card.transform.Find("Sprite").gameObject.SetActive(false);
                        sprite = card.GetComponent<UISprite>();
                        sprite.spriteName = "背面";
                    }
                    else
                    {
                        sprite = card.transform.Find("Sprite").GetComponent<UISprite>();
                        sprite.spriteName = info.Cards[i];
                    }
                    if (info.KouPaiInfo[i] == '1')
                    {
                        if (i == 1)
                        {
                            sprite.spriteName = "背面蓝";
                        }
                        else
                        {
                            card.GetComponent<UISprite>().color = _yaShanProxy.KouCardSgCoLor;
                            card.transform.Find("Sprite").GetComponent<UISprite>().color = _yaShanProxy.KouCardSgCoLor;
                        }
                    }
                }
            }
            return width;
        }

        /// <summary>
        /// 显示扣  摸福
        /// </summary>
        /// <param name="info"></param>
        /// <param name="go"></param>
        private int MoFu(YanShanShowCardInfo info, GameObject go)
        {
            UnityEngine.Debug.Log("MoFu--------------");
            var width = info.CardCount * downcardwidth;
            go.SetActive(true);
            // For a kan, the first CardCount-1 slots show Cards[0] and the last counted slot shows
            // a back; slots past CardCount are hidden. For example, CardCount 3 shows two faces
            // and a back. Otherwise a three-card group shows each card's own code, and flagged
            // cards are tinted.
            if (info.IsKan)
            {
                for (int i = 0; i < info.Cards.Count; i++)
                {
                    if (i < info.CardCount)
                    {
                        GameObject card = go.transform.Find((i + 1).ToString()).gameObject;
                        UISprite sprite = null;
                        if (i == info.CardCount-1)
                        {
                            card.transform.Find("Sprite").gameObject.SetActive(false);
                            sprite = card.GetComponent<UISprite>();
                            sprite.spriteName = "背面";
                        }
                        else
                        {
                            sprite = card.transform.Find("Sprite").GetComponent<UISprite>();
                            sprite.spriteName = info.Cards[0];
                        }
                        if (info.KouPaiInfo[i] == '1')
                        {
                            if (i == info.CardCount-1)
                            {
                                sprite.spriteName = "背面蓝";
                            }
                            else
                            {
                                card.GetComponent<UISprite>().color = _yaShanProxy.KouCardSgCoLor;
                                card.transform.Find("Sprite").GetComponent<UISprite>().color = _yaShanProxy.KouCardSgCoLor;
                            }
                        }
                    }
                    else
                    {
                        go.transform.Find((i + 1).ToString()).gameObject.SetActive(false);
                    }
                }

            }else if (info.CardCount == 3)
            {
                for (int i = 0; i < info.Cards.Count; i++)
                {
                    var sprite = go.transform.Find((i + 1)+"/Sprite").GetComponent<UISprite>();
                    sprite.spriteName = info.Cards[i];
                    if (info.KouPaiInfo[i] == '1')
                    {
                        var child = go.transform.Find((i + 1).ToString());
                        child.GetComponent<UISprite>().color = _yaShanProxy.KouCardSgCoLor;
                        child.transform.Find("Sprite").GetComponent<UISprite>().color = _yaShanProxy.KouCardSgCoLor;
                    }
                }
            }
            return width;

        }

        /// <summary>
        /// 显示扣  碰
        /// </summary>
        /// <param name="info"></param>
        /// <param name="go"></param>
        private int Peng(YanShanShowCardInfo info, GameObject go)
        {
            UnityEngine.Debug.Log("Peng--------------");
            var width = info.CardCount * downcardwidth;
            go.SetActive(true);
            // Every visible slot shows Cards[0] and slots past CardCount are hidden. KouPaiInfo
            // must have one character per card in Cards, since it is read for each counted index.
            for (int i = 0; i < info.Cards.Count; i++)
            {
                if (i < info.CardCount)
                {
                    UISprite sprite = go.transform.Find((i + 1).ToString()+ "/Sprite").GetComponent<UISprite>();
                    sprite.spriteName = info.Cards[0];
                    if (info.KouPaiInfo[i] == '1')
                    {
                        var child = go.transform.Find((i + 1).ToString());
                        child.GetComponent<UISprite>().color = _yaShanProxy.KouCardSgCoLor;
                        child.transform.Find("Sprite").GetComponent<UISprite>().color = _yaShanProxy.KouCardSgCoLor;
                    }
                }
                else
                {
                    go.transform.Find((i + 1).ToString()).gameObject.SetActive(false);
                }
            }
            return width;

        }

        /// <summary>
        /// 显示扣  明杠
        /// </summary>
        /// <param name="info"></param>
        /// <param name="go"></param>
        private int MingGang(YanShanShowCardInfo info, GameObject go)
        {
            // Width counts one card fewer than CardCount, so four cards give 174. The cards array
            // maps entry 0 to child "4" and entries 1-3 to children "1"-"3". Entries from
            // CardCount onward are hidden.
            var width = (info.CardCount-1) * downcardwidth;
            var cards = new GameObject[4] { go.transform.Find(4.ToString()).gameObject, go.transform.Find(1.ToString()).gameObject, go.transform.Find(2.ToString()).gameObject, go.transform.Find(3.ToString()).gameObject };

            for (int i = 0; i < info.Cards.Count; i++)
            {
                var sprite = cards[i].transform.Find("Sprite").GetComponent<UISprite>();
                sprite.spriteName = info.Cards[0];
                if (info.KouPaiInfo[i] == '1')
                {
                    var child = cards[i].transform;
                    child.GetComponent<UISprite>().color = _yaShanProxy.KouCardSgCoLor;
                    child.transform.Find("Sprite").GetComponent<UISprite>().color = _yaShanProxy.KouCardSgCoLor;

                }
                if (i < info.CardCount)
                {
                    cards[i].SetActive(true);
                }
                else
                {
                    cards[i].SetActive(false);
                }
            }
            return width;

        }

        /// <summary>
        /// 显示扣  暗杠
        /// </summary>
        /// <param name="info"></param>
        /// <param name="go"></param>
        private int AnGang(YanShanShowCardInfo info, GameObject go)
        {
            // Uses the same child order as MingGang. Entry 0 (child "4") is face-down, showing the
            // "背面" back, or the "背面蓝" back when flagged. The others show Cards[0] and are tinted
            // when flagged.
            var width = (info.CardCount-1) * downcardwidth;
            var cards = new GameObject[4] { go.transform.Find(4.ToString()).gameObject, go.transform.Find(1.ToString()).gameObject, go.transform.Find(2.ToString()).gameObject, go.transform.Find(3.ToString()).gameObject };

            for (int i = 0; i < info.Cards.Count; i++)
            {
                UISprite sprite = cards[i].transform.Find("Sprite").GetComponent<UISprite>();
                if (i == 0)
                {
                    cards[i].transform.Find("Sprite").gameObject.SetActive(false);
                    sprite = cards[i].GetComponent<UISprite>();
                    sprite.spriteName = "背面";
                }
                else
                {
                    sprite.spriteName = info.Cards[0];
                }
                if (info.KouPaiInfo[i] == '1')
                {
                    var child = cards[i].transform;
                    if (i == 0)
                    {
                        sprite.spriteName = "背面蓝";
                    }
                    else
                    {
                        child.GetComponent<UISprite>().color = _yaShanProxy.KouCardSgCoLor;
                        child.transform.Find("Sprite").GetComponent<UISprite>().color = _yaShanProxy.KouCardSgCoLor;
                    }
                }
                if (i < info.CardCount)
                {
                    cards[i].SetActive(true);
                }
                else
                {
                    cards[i].SetActive(false);
                }
            }
            return width;

        }
        #endregion

        protected override int Func_DownCardOffset(ShowCardType type, ShowCardType myType)
        {
            // Starts from 224 and adjusts by group type. PENG loses 14, ZUAN and BIAN lose 42, and
            // the gangs lose 27; each of these loses a further 14 unless myType is DANZHANG,
            // MINGGANG or ANGANG. KOU_1..KOU_4 give 194, 179, 164 and 230, and any other type
            // gives 0. Example: ZUAN beside a PENG gives 224 - 42 - 14 = 168.
            int width = 224;

            switch (type)
            {
                case ShowCardType.PENG:
                    if (myType !=ShowCardType.DANZHANG && myType!= ShowCardType.MINGGANG && myType!= ShowCardType.ANGANG)
                    {
                        width -= 14;
                    }
                    break;
                case ShowCardType.ZUAN:
                case ShowCardType.BIAN:
                    width -= 42;
                    if (myType != ShowCardType.DANZHANG && myType != ShowCardType.MINGGANG && myType != ShowCardType.ANGANG)
                    {
                        width -= 14;
                    }
                    break;
                case ShowCardType.MINGGANG:
                case ShowCardType.ANGANG:
                    width -= 27;
                    if (myType != ShowCardType.DANZHANG && myType != ShowCardType.MINGGANG && myType != ShowCardType.ANGANG)
                    {
                        width -= 14;
                    }
                    break;
                case ShowCardType.KOU_4:
                    width += 6;
                    break;
                case ShowCardType.KOU_3:
                    width -= 60;
                    break;
                case ShowCardType.KOU_2:
                    width -= 45;
                    break;
                case ShowCardType.KOU_1:
                    width -= 30;
                    break;
                default:
                    width = 0;
                    break;
            }
            return width;
        }

        /// <summary>
        /// 更新手牌上的数据, 重连的时候，手牌上水印的刷新 
        /// </summary>
        public override void Func_UpdateCard()
        {
            // Before the view exists, the call is queued on updateCard and returns. Once it runs,
            // it removes itself from that event, so the queued call does not fire again.
            if (_view == null)
            {
                updateCard += Func_UpdateCard;
                return;
            }

            // _isUpdating makes ClickCard ignore clicks while the slots are being rebuilt; it is
            // cleared at the end.
            _isUpdating = true;
            Func_ClearDragCard();
            updateCard -= Func_UpdateCard;
            _isUpdateCard = true;
            _view.SetActive(true);
            _view.transform.Find("Panel").gameObject.SetActive(true);
            int index = 0;
            pProxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            var cards = _gproxy.PlayerModels[GAPlayerSite.MySite].HandCards;
            bool isOdd = _gproxy.GetHandCardCount % 3 == 2; //判断是否是可胡或者听牌的牌数
            Func_DiEffectActive(isOdd);
            _card.gameObject.SetActive(false);

            // Slots before the start index are hidden, as those positions belong to held or melded
            // cards.
            index = _yaShanProxy.GetMyHandcardStartIndex;
            if (cards != null)
            {
                var cardindex = 0;
                // The name-keyed sprite dictionaries are filled from the children of _card only
                // when they are still empty.
                if (_spritebgs.Count == 0)
                {
                    foreach (Transform go in _card)
                    {
                        var id = Convert.ToInt32(go.name);
                        var spritebg = go.GetComponent<UISprite>();
                        var sprite = go.Find("Sprite").GetComponent<UISprite>();
                        sprite.enabled = true;
                        if (!_spritebgs.ContainsKey(go.name))
                        {
                            _spritebgs.Add(go.name, spritebg);
                            _spritefgs.Add(go.name, sprite);
                        }
                    }
                }
                // With no card due to be discarded while the last slot is still showing, that slot
                // fades out. AutoSendCardCallBack is added to the fade's onFinished as a one-shot.
                // Otherwise any leftover fade is destroyed, and the last slot's visibility follows
                // isOdd.
                if (!isOdd && _spritebgs[Constant.MAXCOUNT.ToString()].gameObject.activeSelf)
                {
                    var back = GetTweenAlpha(_spritebgs[Constant.MAXCOUNT.ToString()].gameObject);
                    back.tweenFactor = 0;
                    EventDelegate.Add(back.onFinished, AutoSendCardCallBack, true);
                    back.PlayForward();
                }
                else
                {
                    if (isOdd)
                    {
                        var back1 = GetTweenAlpha(_spritebgs[Constant.MAXCOUNT.ToString()].gameObject);
                        if (back1 != null)
                        {
                            UnityEngine.Object.DestroyImmediate(back1);
                        }
                        _spritebgs[Constant.MAXCOUNT.ToString()].color = Color.white;
                    }
					//触发发牌后手牌最后一张牌的激活状态
                    _spritebgs [Constant.MAXCOUNT.ToString ()].gameObject.SetActive (isOdd);
                }
                // Every slot is reset to the "big" front, hidden and made clickable before the
                // fill below decides which ones to show.
                foreach (Transform go in _card)
                {
                    var spritebg = go.GetComponent<UISprite>();
                    spritebg.spriteName = "big";
                    _spritefgs [go.name].enabled = true;
                    go.gameObject.SetActive(false);
                    go.GetComponent<BoxCollider>().enabled = true;
                }
                for (int i = 0; i < Constant.MAXCOUNT; i++)
                {
                    var spritebg = _spritebgs[(i + 1).ToString()];
                    var spritefg = _spritefgs[(i + 1).ToString()];
                    // Slot i (0-based) shows cards[i - index]. For example, with index 3 and 11
                    // cards, slots "4".."14" show cards[0..10] and slots 1-3 stay hidden.
                    if (i < index) //index 为当前的扣牌数
                    {
                        spritebg.gameObject.SetActive(false);
                    }
                    else if (cardindex < cards.Length)
                    {
                        cardindex++;
                        spritebg.gameObject.SetActive(true); //将全部的牌激活,并显示牌图
                        spritebg.enabled = true;
                        spritebg.spriteName = "big";
                        spritefg.spriteName = cards[i - index];
                        spritefg.enabled = true;
                        spritefg.gameObject.SetActive(true);
                        spritebg.GetComponent<BoxCollider>().enabled = true;
                        Func_ResetLastCard(spritebg.gameObject);
                        Func_ResetTween(spritebg.gameObject, false);
                        var value = GetTweenAlpha(spritebg.gameObject);
                        if (value != null)
                        {
                            UnityEngine.Object.DestroyImmediate(value);
                        }
                    }
                }
                //处理其他玩家的出牌问题，对方出牌后，己方没有出牌，手牌颜色
                if (!_canPlayCurCard && !string.IsNullOrEmpty(_canPlayCurCardID))
                {
                    foreach (var sprite in _spritefgs.Values)
                    {
                        var name = sprite.spriteName;
                        if (_canPlayCurCardID.Equals(name))
                        {
                            sprite.color = _notClick;
                            _spritebgs [sprite.transform.parent.name].color = _notClick;
                        }
                        else
                        {
                            sprite.color = Color.white;
                            _spritebgs [sprite.transform.parent.name].color = Color.white;
                        }
                    }
                }
                else {
                    foreach (var sprite in _spritefgs.Values)
                    {
                        sprite.color = Color.white;
                        var card = sprite.transform.parent;
                        _spritebgs [card.name].color = Color.white;
                        _spritebgs[card.name].transform.Find("arrow_effect").gameObject.SetActive(false);
                    }
                }
            }
            _card.gameObject.SetActive(true);
            Func_UpdateDownCards();
            Func_PlayFinishCardEffect();
            _isUpdating = false;
            _isGetCard = false;
            Func_ReSetOnHover();
        }

        /// <summary>
        /// 更换发牌场景，玩家摸牌不调整位置
        /// </summary>
        public void UpdateSendCard()
        {
            Func_ClearDragCard();
            _view.SetActive(true);
            _view.transform.Find("Panel").gameObject.SetActive(true);
            int index =0;
            pProxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            var cards = _gproxy.PlayerModels[GAPlayerSite.MySite].HandCards;
            // The start slot is derived from the melds: the sum of Cards.Count / 2 over the
            // groups, plus 1, and 12 if the result exceeds 13. For example, two three-card melds
            // give 1 + 1 + 1 = 3, so slots 1-3 are hidden.
            var isOdd = cards.Length % 3 == 2; //判断是否可胡或者听牌牌数
            _card.gameObject.SetActive(false);
            if (_gproxy.PlayerModels[GAPlayerSite.MySite].DownCards.Count != 0)
            {
                for (int j = 0; j < _gproxy.PlayerModels[GAPlayerSite.MySite].DownCards.Count; j++)
                {
                    YanShanShowCardInfo x = (YanShanShowCardInfo)_gproxy.PlayerModels[GAPlayerSite.MySite].DownCards[j];
                    index += x.Cards.Count / 2;
                }
                index++;
                if (index > 13)
                {
                    index = 12;
                }
            }
            if (cards != null)
            {
                var cardindex = 0;
                if (_spritebgs.Count == 0)
                {
                    foreach (Transform go in _card)
                    {
                        var id = Convert.ToInt32(go.name);
                        var spritebg = go.GetComponent<UISprite>();
                        var sprite = go.Find("Sprite").GetComponent<UISprite>();
                        sprite.enabled = true;
                        if (!_spritebgs.ContainsKey(go.name))
                        {
                            _spritebgs.Add(go.name, spritebg);
                            _spritefgs.Add(go.name, sprite);
                        }
                    }
                }
                for (int i = 0; i < Constant.MAXCOUNT; i++)
                {
                    var spritebg = _spritebgs[(i + 1).ToString()];
                    var spritefg = _spritefgs[(i + 1).ToString()];
                    // The fill follows Func_UpdateCard's mapping, but the slot fronts and
                    // colliders are not reset first.
                    if (i < index)
                    {
                        spritebg.gameObject.SetActive(false);
                    }
                    else if (cardindex < cards.Length)
                    {
                        cardindex++;
                        spritebg.gameObject.SetActive(true);
                        spritefg.spriteName = cards[i - index];
                        spritefg.gameObject.SetActive(true);
                        Func_ResetLastCard(spritebg.gameObject);
                        Func_ResetTween(spritebg.gameObject, false);
                        var value = GetTweenAlpha(spritebg.gameObject);
                        if (value != null)
                        {
                            UnityEngine.Object.DestroyImmediate(value);
                        }
                    }
                }
                _card.gameObject.SetActive(true);
                Func_UpdateDownCards();
                Func_ReSetOnHover();
                // After the row and hover state are refreshed, DealKoupai redraws the hand again
                // for the kou phase.
                DealKoupai();
            }
        }

        /// <summary>
        /// 选择操作后点击事件
        /// </summary>
        /// <param name="go"></param>
        protected override void ClickCard(GameObject go)
        {
            // Clicks are ignored while Func_UpdateCard is rebuilding the hand.
            if (_isUpdating)
            {
                return;
            }
            var toggles = _cardToggles[go];
            toggles.value = false;
            //若为可悬牌状态，点击选择牌事件
            if (_yaShanProxy.IsKouPaiSection)
            {
                var card = go.transform.Find("Sprite").GetComponent<UISprite>();
                Transform tip = go.transform.Find("tips");
                //选中
                var cardcolor =go.GetComponent<UISprite>().color;
                if(cardcolor.r ==1)
                {
                    if (tip != null)
                    {
						SetMySeltXuTips(false);
                        tip.Find("xu").gameObject.SetActive(true);// show xu
                        tip.Find("arrow/arrow").gameObject.SetActive(false); //not show arraow
                    }
                    // Selecting the same code in two slots adds it twice, and each deselect
                    // removes one occurrence.
                    _yaShanProxy.SelectXuanKouCard.Add(card.spriteName);
                    go.GetComponent<UISprite>().color = _yaShanProxy.KouCardSgCoLor;
                    card.color = _yaShanProxy.KouCardSgCoLor;
                }
                //反选
                else
                {
                    if (_yaShanProxy.SelectXuanKouCard.Contains(card.spriteName))
                    {
                        _yaShanProxy.SelectXuanKouCard.Remove(card.spriteName);
                    }
                    if(tip!=null)
                    {
                        tip.Find("xu").gameObject.SetActive(false);
                        tip.Find("arrow/arrow").gameObject.SetActive(true);
                    }

                    go.GetComponent<UISprite>().color = Color.white;
                    card.color = Color.white;
                }
                // clickXuanKouCard is invoked without a null check, so it must be assigned before
                // selection starts.
                clickXuanKouCard();

            }

            else
            {
                //打出牌
                if (!toggles.value)
                {
                    _gproxy.Func_HideSameCardTip();
                    // On the player's turn the click goes to Func_SendCard, and the clicked card's
                    // ting item is hidden.
                    if (_gproxy.IsMyTurn)
                    {
                        Func_SendCard(go);
                        if (_isTing)
                        {
                            var key = go.transform.Find("Sprite").GetComponent<UISprite>().spriteName;
                            if (_gTing != null && _gTing.ContainsKey(key))
                            {
                                _gTing[key].gameObject.SetActive(false);
                            }
                        }
                    }
                }
                else
                {
                    // Off the discard path, all ting arrows and items are hidden and only the
                    // clicked card's item is placed and shown.
                    if (_isTing)
                    {
                        var key = go.transform.Find("Sprite").GetComponent<UISprite>().spriteName; 
                        if (_gTing != null && _gTing.ContainsKey(key))
                        {
                            foreach(var arrows in _spritebgs.Values)
                            {
                                arrows.transform.Find("arrow_effect").gameObject.SetActive(false);
                            }
                            foreach (var item in _gTing.Values)
                            {
                                item.gameObject.SetActive(false);
                            }
                            Func_InitTingPosition(go.transform, key);
                            _gTing[key].gameObject.SetActive(true);
                        }
                    }
                }
                Func_ReSetOnHover();
            }
        }

        /// <summary>
        /// 使用shader时的发牌操作
        /// </summary>
        /// <param name="go"></param>
        protected override void Func_SendCard(GameObject go,bool drag=false)
        {
            var isOdd = _gproxy.GetHandCardCount % 3 == 2;
            // A card is played only when sendCard is set, it is the player's turn, and the hand
            // count leaves remainder 2 modulo 3. During auto-play with the ting button active,
            // only slot "14" may play.
            if (sendCard != null && _gproxy.IsMyTurn && isOdd)
                //若有牌发转存储的方法不为空 && 轮到我打牌 && 我手牌是为3的倍数时才可以触发出牌事件
            {
                if (!_gproxy.AutoPlayState || !_gproxy.TingButtonActive || go.name.Equals("14"))
                {
                    if (_selectGo == null)
                    {
                        return;
                    }
                    // Only the slot already recorded in _selectGo can be played. A card matching
                    // _canPlayCurCardID is refused unless _canPlayCurCard is true.
                    if (_selectGo == go)
                    {
                        var id = go.transform.Find("Sprite").GetComponent<UISprite>().spriteName;
                        if (!id.Equals(_canPlayCurCardID) || _canPlayCurCard)
                        {
                            // A drag sends the card at once, stores [slot name, card code] in
                            // _curCard and hides the slot. A click instead fades the slot out and
                            // sends from Func_SendCardCallBack.
                            if (drag)
                            {
                                //拖拽模式,存储两层，一层牌名的ID，一层纹理的ID
                                sendCard(id);
                                if (_zimo.activeInHierarchy)
                                {
                                    MahjongSoundPlay.Instance.StopZiMoEffectSound();
                                }
                                if (_curCard == null)
                                {
                                    _curCard = new List<string>(2);
                                    _curCard.Add(go.name);
                                    _curCard.Add(id);
                                }
                                else
								{
									_curCard.Clear();
									_curCard.Add(go.name);
									_curCard.Add(id);
								}
								Func_ResetTween(go, false);
								go.SetActive(false);
								Func_DiEffectActive(false);
							}
							else
							{
								_selectSendCardGo = go;
								var value = GetTweenAlpha(go);
								go.GetComponent<UIPlayTween>().enabled = false;
								go.GetComponent<TweenPosition>().enabled = false;
								value.tweenFactor = 0;
								EventDelegate.Add(value.onFinished, Func_SendCardCallBack, true);
								value.PlayForward();
							}
						}
					}
				}
            }
            // The card's ting item is hidden whether or not the card was actually sent.
            if (_isTing)
            {
                var key = go.transform.Find("Sprite").GetComponent<UISprite>().spriteName;
                if (_gTing != null && _gTing.ContainsKey(key))
                {
                    _gTing[key].gameObject.SetActive(false);
                }
            }
        }

        //处理显示扣牌
        private void DealKoupai()
        {
            // Counts three hidden slots per meld, so 2 melds hide slots 1-6 and slot 7 shows
            // cards[0]. Nothing is redrawn outside the kou phase or when HandCards is null.
            int index = 0;//扣牌页上牌墙个数
            int count = 0;//手牌上出出牌索引
            var cards = _gproxy.PlayerModels[GAPlayerSite.MySite].HandCards;
            if (_gproxy.PlayerModels[GAPlayerSite.MySite].DownCards.Count != 0)
            {
                index = _gproxy.PlayerModels[GAPlayerSite.MySite].DownCards.Count * 3;
            }

            if(cards != null && _yaShanProxy.IsKouPaiSection)
            {
                for (int i = 0; i < Constant.MAXCOUNT; i++)
                {
                    UISprite spritebg = _spritebgs[(i+1).ToString()];
                    UISprite spritefg = _spritefgs[(i+1).ToString()];

                    if (i < index)
                    {
                        spritebg.gameObject.SetActive(false);
                    }
                    else if (count < cards.Length)
                    {
                        count += 1;
                        spritebg.gameObject.SetActive(true);
                        spritefg.spriteName = cards[i-index];
                        spritefg.gameObject.SetActive(true);
                       
                        // Each shown slot loses its play tween and its alpha and position tweens,
                        // is deselected, and drops to the resting height _pDown, so no card stays
                        // raised during selection.
                        spritebg.gameObject.GetComponent<UIPlayTween>().enabled = false;
                        spritebg.GetComponent<UISprite>().alpha = 1;
                        var b = GetTweenAlpha(spritebg.gameObject);
                        if (b != null)
                        {
                            UnityEngine.Object.DestroyImmediate(b);
                        }
                        var p = Func_GetTweenPosition(spritebg.gameObject);
                        if (p != null)
                        {
                            UnityEngine.Object.DestroyImmediate(p);
                        }
                        UIToggle toggle=_cardToggles[spritebg.gameObject];
                        toggle.value = false;
                        spritebg.transform.localPosition=new Vector3(spritebg.transform.localPosition.x,_pDown,0);
                    }
                }
            }
        }

        protected override void Func_OnHoverCard(GameObject go, bool flag)
        {
          // Hover effects are suppressed during kou selection and use the base behaviour
          // otherwise.
          if (!_yaShanProxy.IsKouPaiSection){

                base.Func_OnHoverCard(go, flag);
            }
        }

        /// <summary>
        /// 更新操作的按钮
        /// </summary>
        /// <param name="myList"></param>
        public override void Func_UpdateButtons(List<GASendPlayActionType> myList)
        {
            var list = new List<GASendPlayActionType>(myList);
            _cancelTing.Find("item").gameObject.SetActive(false);
            // Ting is kept only when a card is due to be discarded, and it then moves to the
            // front. For example, [Peng, Ting, Cancel] with 14 cards becomes [Ting, Peng, Cancel],
            // and with 13 cards becomes [Peng, Cancel].
            if (list.Contains(GASendPlayActionType.Ting))
            {
                if (_curlist == null)
                {
                    _curlist = new List<GASendPlayActionType>();
                }
                else
                {
                    _curlist.Clear();
                }
                var odd = _gproxy.GetHandCardCount % 3 == 2;
                if (odd)
                {
                    _curlist.Add(GASendPlayActionType.Ting);
                }
                list.Remove(GASendPlayActionType.Ting);
                _curlist.AddRange(list);
                list = _curlist;
            }
            // _curlist and list are the same instance from here on, so ClickAction clearing
            // _curlist also empties this list.
            _curlist = list;
            if (list.Count > 0)
            {
                _btn.gameObject.SetActive(true);

                if (_gangs == null)
                {
                    _gangs = new List<GameObject>();
                }
                else
                {
                    for (int i = 0; i < _gangs.Count; i++)
                    {
                        UnityEngine.Object.DestroyImmediate(_gangs[i]);
                    }
                    _gangs.Clear();
                }

                // With exactly one OtherCurCard, Ting and Baoting get "0", MoFu gets one button
                // per MoFuDatas entry, and everything else gets that card. With a null list, every
                // button gets "0".
                if (_gproxy.OtherCurCard != null && _gproxy.OtherCurCard.Count == 1)
                {
                    foreach (var type in list)
                    {
                        if (type == GASendPlayActionType.Baoting)
                        {
                            Func_InitButtonCard(type, "0");
                        }
                        else if (type == GASendPlayActionType.Ting)
                        {
                            Func_InitButtonCard(type, "0");
                        }
                        else if (type == GASendPlayActionType.MoFu)
                        {
                            InitMoFuButtonCard();
                        }
                        else
                        {
                            Func_InitButtonCard(type, _gproxy.OtherCurCard[0]);
                        }
                    }
                }
                else if (_gproxy.OtherCurCard == null)
                {
                    foreach (var type in list)
                    {
                        Func_InitButtonCard(type, "0");
                    }
                }
                else
                {
                    // With several OtherCurCard entries, Gang makes one button per entry after the
                    // first, and Cancel uses the first entry or "0" when Ting is listed. Remaining
                    // types use OtherCurCard[0].
                    foreach (var type in list)
                    {
                        if (type == GASendPlayActionType.MoFu)
                        {
                            InitMoFuButtonCard();
                        }
                        else if (type == GASendPlayActionType.Gang)
                        {
                            InitAnGangButtonCard();
                        }
                        else if (type == GASendPlayActionType.Baoting)
                        {
                            Func_InitButtonCard(type, "0");
                        }
                        else if (type == GASendPlayActionType.Ting)
                        {
                            Func_InitButtonCard(type, "0");
                        }
                        else if (type == GASendPlayActionType.Cancel && (list.Contains(GASendPlayActionType.Ting)))
                        {
                            Func_InitButtonCard(type, _gproxy.OtherCurCard.Count == 0 ? "0" : _gproxy.OtherCurCard[0]);
                        }
                        else
                        {
                            Func_InitButtonCard(type, _gproxy.OtherCurCard[0]);
                        }
                    }
                }

                _btn.Find("Grid").gameObject.SetActive(true);

                var normal = 190;//这是正常在格子内按钮的左有效位置
                var cellWidth = 260;//这是正常在格子内按钮的左宽度
                for (int i = 0; i < 3; i++)
                {
                    var count = _grid[i].transform.childCount;
                    _grid[i].cellWidth = 260;
                    _grid[i].Reposition();
                    if (count > 0)
                    {
                        _bggrid[i].gameObject.SetActive(true);
                        _bggrid[i].width = normal + cellWidth * count;
                    }
                    else
                    {
                        _bggrid[i].gameObject.SetActive(false);
                    }
                }
            }

            if (list.Contains(GASendPlayActionType.Ting))
            {
                if (_grid[0].transform.childCount > 0)
                {
                    Transform ting = _grid[0].transform.GetChild(0);
                    ting.SetSiblingIndex(_grid[0].transform.childCount - 1);
                    _grid[0].Reposition();
                }
            }
            // Hu is placed outside the grids, so hiding the grid leaves the Hu and Cancel buttons
            // as the only choices.
            if (list.Contains(GASendPlayActionType.Hu))
            {
                _btn.Find("Grid").gameObject.SetActive(false);
                _view.transform.Find("Panel/tingpai_effect").gameObject.SetActive(false);
            }

            // In auto state the whole button container is hidden, even though the buttons were
            // built.
            if (_autoState)
            {
                _btn.gameObject.SetActive(!_autoState);
            }
        }

        /// <summary>
        /// 初始化岩山茶乐暗杠按钮
        /// </summary>
        private void InitAnGangButtonCard()
        {
            // Entry 0 of OtherCurCard is skipped; each later entry gets its own gang button. Fewer
            // than two entries create nothing.
            if (_gproxy.OtherCurCard!=null && _gproxy.OtherCurCard.Count > 1)
            {
                for (int i = 1; i < _gproxy.OtherCurCard.Count; i++)
                {
                    InitAnGangCard(_gproxy.OtherCurCard[i]);
                }
            }
        }

        /// <summary>
        /// 初始化岩山茶乐摸缚按钮
        /// </summary>
        private void InitMoFuButtonCard()
        {
            // Entries are added in reverse, so the last MoFuDatas entry takes the first free grid
            // slot.
            if (_gproxy.MoFuDatas.Count > 0)
            {
                for (int i = _gproxy.MoFuDatas.Count - 1; i >= 0; i--)
                {
                    Func_InitButtonCard(GASendPlayActionType.MoFu, _gproxy.MoFuDatas[i]);
                }
            }
        }

        /// <summary>
        /// 初始化暗杠牌
        /// </summary>
        /// <param name="card"></param>
        private void InitAnGangCard(string card)
        {
            // Clones the Gang template into the first grid row with fewer than 3 buttons and names
            // it "<Gang int>_<card>" so ClickAction can parse it. If all rows are full, no button
            // is made.
            foreach (var grid in _grid)
            {
                if (grid.transform.childCount < 3)
                {
                    var child = NGUITools.AddChild(grid.gameObject, _btns[GASendPlayActionType.Gang].gameObject);
                    EffectButtonEvent.SetButtonCallBack(child, true, ClickAction, false);
                    child.SetActive(true);
                    SetName(child.transform, card);
                    child.name = SendPlayActionTypeConvert.ToInt(GASendPlayActionType.Gang) + "_" + card;
                    _gangs.Add(child);
                    break;
                }
            }
        }

        /// <summary>
        /// 悬扣等的提示
        /// </summary>
        public void SetKouCardTips()
        {
            // Shows the player's own waiting-for-kou tip and plays its animation from the current
            // state.
            waitXuanXuTips.gameObject.SetActive(true);
            waitXuanXuTips.GetComponent<Animation>().Play("waitingTips");
        }

        /// <summary>
        /// 隐藏悬扣等的提示
        /// </summary>
        public void HideKouCardTips()
        {
			// Hides the tip and samples its animation at time 0, the state SetKouCardTips plays
			// from next time.
			waitXuanXuTips.gameObject.SetActive(false);
			Main.instance.AnimationSample(waitXuanXuTips.GetComponent<Animation>(), "waitingTips", 0f);
        }

        /// <summary>
        /// 显示悬扣等的提示
        /// </summary>
        /// <param name="active"></param>
        public void SetWaitOtherKouCardTips(bool active)
        {
           
            // The shown-kou mode uses the "liang" tip and the hidden-kou mode the "kou" tip; both
            // are driven when both flags are set. The animation restarts only if the tip was
            // inactive, and hiding samples it back to time 0.
            if (_yaShanProxy.IsMingKou)
            {
                if(active){
                    if(!waitOtherLiangTips.gameObject.activeSelf)
                   waitOtherLiangTips.GetComponent<Animation>().Play("waitingTips");
                }else{
                    Main.instance.AnimationSample(waitOtherLiangTips.GetComponent<Animation>(), "waitingTips", 0f);
                }
				waitOtherLiangTips.gameObject.SetActive(active);

            }
            if (_yaShanProxy.IsAnKou)
            {
                if(active){
                    if(!waitOtherKouTips.gameObject.activeSelf)
                        waitOtherKouTips.GetComponent<Animation>().Play("waitingTips");
                }else{
                    Main.instance.AnimationSample(waitOtherKouTips.GetComponent<Animation>(), "waitingTips", 0f);
                }
                waitOtherKouTips.gameObject.SetActive(active);
            }
        }

        /// <summary>
        /// 方便牌的显示
        /// </summary>
        public void SetMySeltXuTips(bool active)
        {
            // Does nothing before the view exists.
            if(_view!=null)
            tipsxu.gameObject.SetActive(active);
        }

        /// <summary>
        /// Gives every slot with a "tips" child the unselected look, arrow shown and "xu" hidden,
        /// the same look ClickCard gives on deselect.
        /// </summary>
        public void ShowSeltCardXuArrow(){
            if(_view!=null){
                foreach (Transform child in _card) {
                    var p = child.Find("tips");
                    if (p != null)
                    {
                        p.Find("xu").gameObject.SetActive(false);// hide xu
                        p.Find("arrow/arrow").gameObject.SetActive(true); //show arrow
                    }
                }

            }
        
        }

        /// <summary>
        /// Hides both the arrow and the "xu" mark on every slot with a "tips" child.
        /// </summary>
        public void HideSeltCardXuArrow(){
            if(_view!=null){
                foreach (Transform child in _card) {
                    var p = child.Find("tips");
                    if (p != null)
                    {
                        p.Find("xu").gameObject.SetActive(false);// hide xu
                        p.Find("arrow/arrow").gameObject.SetActive(false); //not show arraow
                    }
                }
                
            }
            
        }

        /// <summary>
        /// These wrappers call the base implementations directly, so callers can get the generic
        /// hand behaviour without the overrides in this class.
        /// </summary>
        public void BaseInitView()
        {
            base.Func_InitView();
        }

        public void BaseShowUI()
        {
            base.Func_ShowUI();
        }

        public void BaseInitButtonCard(GASendPlayActionType type, string card)
        {
            base.Func_InitButtonCard(type, card);
        }

        public void BaseClickAction(UnityEngine.GameObject go)
        {
            base.ClickAction(go);
        }

        public void BaseTingCard()
        {
            base.Func_TingCard();
        }

        public void BaseUpdateDownCards()
        {
            base.Func_UpdateDownCards();
        }

        public int BaseDownCardOffset(ShowCardType type, ShowCardType myType)
        {
            return base.Func_DownCardOffset(type, myType);
        }

        public void BaseUpdateCard()
        {
            base.Func_UpdateCard();
        }

        public void BaseClickCard(UnityEngine.GameObject go)
        {
            base.ClickCard(go);
        }

        public void BaseSendCard(UnityEngine.GameObject go, bool drag)
        {
            base.Func_SendCard(go, drag);
        }

        public void BaseOnHoverCard(UnityEngine.GameObject go, bool flag)
        {
            base.Func_OnHoverCard(go, flag);
        }

        public void BaseUpdateButtons(System.Collections.Generic.List<GASendPlayActionType> myList)
        {
            base.Func_UpdateButtons(myList);
        }


        #endregion
    }
}
