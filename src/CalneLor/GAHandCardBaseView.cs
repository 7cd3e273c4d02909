/*
 * Drives the local player's mahjong hand on an NGUI view: it deals and redraws hand tiles from the
 * game proxy's player model, lets the player discard by click or drag through the sendCard
 * callback, and shows melds, action buttons, seat alerts and countdown bars. Func_InitView binds
 * every scene node and fills the slot maps, which are keyed by slot names "1" to MAXCOUNT; most
 * other methods index those maps, so it has to run first. Func_GetCard and Func_UpdateCard queue
 * themselves in getcard and updateCard when they are called too early, and Func_InitView replays
 * those queues at its end. A hand count that leaves remainder 2 when divided by 3 marks the moment
 * a tile must be played, and many branches test it. In ting mode, each candidate discard gets a
 * floating panel of winning tiles, and Func_CreateLine joins that panel to its tile with a
 * triangle mesh.
 */
namespace CalneLor {
    using PelleVex;
    using RenvoVio.BaseCom.Mahjong;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;

    /// <summary>
    /// Members carrying [Hotfix] can have their bodies replaced from Lua at runtime by XLua, so the
    /// behaviour described here applies only while no patch is loaded.
    /// </summary>
    [Hotfix]
    public class GAHandCardBaseView {
        /// <summary>
        /// Raised by ClickAction with the clicked action type and the card text that follows '_' in
        /// the button's name, for example ("Peng", "15") for a button named "&lt;peng id&gt;_15".
        /// </summary>
        public System.Action<GASendPlayActionType, string> sendAction;
        public System.Action cancelAuto;
        public System.Action canStartPlay;
        public System.Action tingAlert;
        public System.Action tingAlertCallBack;
        /// <summary>
        /// Invoked when the player should be offered the auto-play button, from WaitForEffect and
        /// Func_StartPlayTingAlertEffect once the proxy reports a real ting without local auto
        /// play.
        /// </summary>
        public System.Action showAutoButton;
        public System.Action fenzhangEffect;
        /// <summary>
        /// Queue of deferred Func_GetCard calls. It is filled while the slot maps are still empty
        /// and replayed at the end of Func_InitView.
        /// </summary>
        protected System.Action getcard;
        /// <summary>
        /// Queue of deferred Func_UpdateCard calls. It is filled while _view is null, and the
        /// method removes itself from the queue once it really runs.
        /// </summary>
        protected System.Action updateCard;
        protected PlayerProxy pProxy;
        /// <summary>
        /// Tile background sprites keyed by slot name ("1".."MAXCOUNT"); their colour doubles as a
        /// state marker, where Color.white means playable and _notClick means greyed.
        /// </summary>
        protected Dictionary<string, UISprite> _spritebgs;
        /// <summary>
        /// Tile face sprites (the "Sprite" child of each slot) under the same keys as _spritebgs;
        /// their spriteName is the card id sent on discard.
        /// </summary>
        protected Dictionary<string, UISprite> _spritefgs;
        protected Transform _card;
        protected Transform _down;
        protected int EveryCount = 3;
        protected Transform _btn;
        protected Transform _alert;
        /// <summary>
        /// Every button clone made by Func_InitButtonCard and InitGangCard. The clones are
        /// destroyed by Func_HideButtons and at the start of each Func_UpdateButtons.
        /// </summary>
        protected List<GameObject> _gangs;
        /// <summary>
        /// Template buttons keyed by action; they stay hidden, and visible buttons are always NGUI
        /// clones of them.
        /// </summary>
        protected Dictionary<GASendPlayActionType, Transform> _btns;
        /// <summary>
        /// Meld templates keyed by meld type; Func_UpdateDownCards clones one into each numbered
        /// slot under _down.
        /// </summary>
        protected Dictionary<ShowCardType, Transform> _downcards;
        /// <summary>
        /// Alert templates keyed by action; several actions share one template, so Minggang and
        /// Angang both show "gang", and MingGangZa and AnGangZa both show "zagang".
        /// </summary>
        protected Dictionary<GAPlayActionType, Transform> _alerts;
        /// <summary>
        /// One alert anchor per seat. Each is found under Panel_alert as the child named by the
        /// seat's integer value.
        /// </summary>
        protected Dictionary<GAPlayerSite, Transform> _sites;
        protected AutoControlProgress _progressFire;
        protected AutoControlProgress _blueProgressFire;
        protected UILabel _blueProgressLabel;
        protected UILabel storeLabel1;
        protected UILabel storeLabel2;
        protected UILabel storeLabel3;
        /// <summary>
        /// Index 0 is null on purpose, so seats 1 to 3 index their countdown labels directly; seat
        /// 0 uses the blue progress bar instead.
        /// </summary>
        protected UILabel[] storeLabels;
        protected bool _start;
        protected GameObject _auto;
        protected bool _autoState;
        /// <summary>
        /// Action list currently offered, as rebuilt by Func_UpdateButtons; ClickAction and
        /// Func_HideHuButton read it to decide what a click or timeout means.
        /// </summary>
        protected List<GASendPlayActionType> _curlist;
        /// <summary>
        /// One ting prompt panel per candidate discard, keyed by that discard's sprite name, and
        /// built by Func_InitTingItem.
        /// </summary>
        protected Dictionary<string, GameObject> _gTing;
        protected GameObject _guanghuan;
        protected GameObject _zimo;
        protected List<UISprite> _bggrid;
        protected List<UIGrid> _grid;
        protected GameObject _di;
        protected Transform _cancelTing;
        protected Transform _ting;
        protected Transform _itemTing;
        protected Transform _bgTing;
        protected bool _isTing;
        protected GameObject _effect;
        /// <summary>
        /// While false, any tile whose face equals _canPlayCurCardID is drawn greyed and refused by
        /// Func_SendCard and IsCanPlay.
        /// </summary>
        protected bool _canPlayCurCard = true;
        protected string _canPlayCurCardID = string.Empty;
        /// <summary>
        /// Greyed tint. DragCard compares a tile's colour against it to refuse dragging a greyed
        /// tile outside ting mode.
        /// </summary>
        protected Color _notClick = new Color(0.27f, 0.27f, 0.27f);
        protected Color _tingLine = new Color(1f, 0.8f, 0f);
        /// <summary>
        /// Last discard as two entries: slot name first, then face sprite name.
        /// Func_PlayFinishCardEffect consumes it on the next redraw.
        /// </summary>
        protected List<string> _curCard;
        /// <summary>
        /// Set after the local player's own peng, za, bian or zuan alert, so the next redraw skips
        /// the highlight of the newly placed tile.
        /// </summary>
        protected bool _notPlayEffect;
        protected string _tingCard = string.Empty;
        protected float _playTime;
        protected float _totleTime;
        /// <summary>
        /// Resting local y of every hand tile; raised or animated tiles are put back to this
        /// height.
        /// </summary>
        protected int _pDown = -264;
        /// <summary>
        /// Once true, Func_ShowUI skips the dealing animation; Func_Hide resets it so the next
        /// round deals again.
        /// </summary>
        protected bool _isUpdateCard;
        /// <summary>
        /// True while Func_UpdateCard rebuilds the slots; ClickCard ignores clicks during that
        /// time.
        /// </summary>
        protected bool _isUpdating;
        /// <summary>
        /// Set by Func_GetCard and cleared at the end of the next Func_UpdateCard, so that one
        /// redraw leaves the freshly drawn tile where its drop animation put it.
        /// </summary>
        protected bool _isGetCard;
        public System.Action<string> sendCard;
        /// <summary>
        /// Clone of the dragged tile that follows the pointer; the real tile (_dragRealGo) stays
        /// hidden until the drop is resolved.
        /// </summary>
        protected GameObject _dragGo;
        protected GameObject _dragRealGo;
        /// <summary>
        /// Tile last pressed, hovered or dragged. Func_SendCard discards only when the tile passed
        /// in is this same object.
        /// </summary>
        protected GameObject _selectGo;
        protected GameObject _selectSendCardGo;
        /// <summary>
        /// False from the start of a drag until the pointer is released; while false, presses do
        /// not change _selectGo.
        /// </summary>
        protected bool isDragingFinish = true;
        /// <summary>
        /// Per candidate discard: the highest fan among its winning tiles (_fans) and the total of
        /// their remaining counts (_huCount), both stored as strings for labels.
        /// </summary>
        protected Dictionary<string, string> _fans;
        protected Dictionary<string, string> _huCount;
        protected GAMahjongGameProxy _gproxy;
        /// <summary>
        /// Set once the ting alert has played (or after a restitution via DealTingRestitution) so
        /// Func_StartPlayTingAlertEffect does not play it again.
        /// </summary>
        protected bool _isShowTingEffect;
        protected float _tingEffectStartTime;
        protected GameObject _view;
        protected Dictionary<GameObject, UIToggle> _cardToggles;
        /// <summary>
        /// Alert clones still waiting on WaitForDelete; Func_Hide destroys any left over when the
        /// round view closes.
        /// </summary>
        protected List<GameObject> waitForDel;

        /// <summary>
        /// Finds the "handcard" child of root and keeps it hidden until Func_ShowUI or
        /// Func_UpdateCard activates it.
        /// </summary>
        public GAHandCardBaseView(Transform root)
        {
            this._view = root.Find("handcard").gameObject;
            this._view.SetActive(false);
        }

        /// <summary>
        /// Binds all scene nodes and input handlers, builds the button, meld, alert, seat and slot
        /// maps, and hides the transient panels. Every method that indexes the slot maps depends on
        /// it having run. At the end it replays any Func_GetCard or Func_UpdateCard calls that were
        /// queued before the view was ready.
        /// </summary>
        [Hotfix]
        public virtual void Func_InitView()
        {
            this._gproxy = GameFacade.Instance.RetrieveProxy("MahjongGameProxy") as GAMahjongGameProxy;
            UIRoot component = this._view.GetComponent<UIRoot>();
            this._view.transform.Find("Panel").gameObject.SetActive(true);
            // Fixes the UIRoot's manual height at 615, so the hard-coded pixel positions and
            // bounds used elsewhere in this class are in that scale.
            component.manualHeight = 615;
            this._card = this._view.transform.Find("Panel/card");
            this._down = this._view.transform.Find("Panel/down");
            this._btn = this._view.transform.Find("Panel_btn");
            this._alert = this._view.transform.Find("Panel_alert");
            this._alert.gameObject.SetActive(true);
            this._btn.gameObject.SetActive(false);
            this._card.gameObject.SetActive(true);
            GameObject container = this._view.transform.Find("collider/Container").gameObject;
            // Clicking the empty hand background or the full-screen collider container lowers any
            // raised tile through CardDown; the container also records presses and drives
            // HoverDown.
            UIEventListener.Get(this._btn.Find("handbg").gameObject).onClick = new UIEventListener.VoidDelegate(this.CardDown);
            UIEventListener.Get(container).onClick = new UIEventListener.VoidDelegate(this.CardDown);
            UIEventListener.Get(container).onPress = new UIEventListener.BoolDelegate(this.PressCard);
            UIEventListener.Get(container).onHover = new UIEventListener.BoolDelegate(this.HoverDown);
            this._progressFire = this._view.transform.Find("progress_fire/force").GetComponent<AutoControlProgress>();
            this._progressFire.transform.parent.gameObject.SetActive(false);
            // When either countdown bar invokes its callback, Func_HideHuButton hides the buttons,
            // but only if Hu is among the offered actions.
            this._progressFire.callBack += new System.Action(this.Func_HideHuButton);
            this._blueProgressFire = this._view.transform.Find("blueprogress_fire/force").GetComponent<AutoControlProgress>();
            this._blueProgressFire.transform.parent.gameObject.SetActive(false);
            this._blueProgressFire.callBack += new System.Action(this.Func_HideHuButton);
            this._blueProgressLabel = this._view.transform.Find("blueprogress_fire/Label").GetComponent<UILabel>();
            this.storeLabel1 = this._view.transform.Find("Storetime/1/Label").GetComponent<UILabel>();
            this.storeLabel2 = this._view.transform.Find("Storetime/2/Label").GetComponent<UILabel>();
            this.storeLabel3 = this._view.transform.Find("Storetime/3/Label").GetComponent<UILabel>();
            // Slot 0 stays null, so storeLabels[seat] lines up with seat numbers 1 to 3.
            this.storeLabels = new UILabel[] { null, this.storeLabel1, this.storeLabel2, this.storeLabel3 };
            this._bggrid = new List<UISprite>();
            this._bggrid.Add(this._btn.Find("Grid/bg1").GetComponent<UISprite>());
            EffectButtonEvent.Get(this._bggrid[0].gameObject).SetTarget(null, this._bggrid[0].gameObject);
            this._bggrid.Add(this._btn.Find("Grid/bg2").GetComponent<UISprite>());
            EffectButtonEvent.Get(this._bggrid[1].gameObject).SetTarget(null, this._bggrid[0].gameObject);
            this._bggrid.Add(this._btn.Find("Grid/bg3").GetComponent<UISprite>());
            EffectButtonEvent.Get(this._bggrid[2].gameObject).SetTarget(null, this._bggrid[0].gameObject);
            this._grid = new List<UIGrid>();
            this._grid.Add(this._btn.Find("Grid/grid1").GetComponent<UIGrid>());
            this._grid.Add(this._btn.Find("Grid/grid2").GetComponent<UIGrid>());
            this._grid.Add(this._btn.Find("Grid/grid3").GetComponent<UIGrid>());
            this._btns = new Dictionary<GASendPlayActionType, Transform>();
            this._auto = this._view.transform.Find("Panel_cancel").gameObject;
            this._cancelTing = this._view.transform.Find("Panel_cancelting");
            this._cancelTing.gameObject.SetActive(false);
            UIEventListener.Get(this._cancelTing.Find("btn_look").gameObject).onPress = new UIEventListener.BoolDelegate(this.OnToolTip);
            this._guanghuan = this._view.transform.Find("Panel/star").gameObject;
            this._ting = this._view.transform.Find("Panel/Panel_ting");
            this._ting.Find("handbg").gameObject.SetActive(false);
            this._itemTing = this._ting.Find("item");
            this._bgTing = this._ting.Find("bg1");
            this._ting.gameObject.SetActive(false);
            GameObject btn = this._auto.transform.Find("Container/btn_auto").gameObject;
            // The auto-play cancel button calls CancleAutoBtnComplete after its press finishes,
            // which slides the panel away before it turns auto play off.
            EffectButtonEvent.SetButtonCallBack(btn, true, new ButtonEvent.VoidDelegatePressFinish(this.CancleAutoBtnComplete), false);
            this._btns.Add(GASendPlayActionType.Hu, this._btn.Find("btn_hu"));
            this._btns.Add(GASendPlayActionType.Peng, this._btn.Find("btn_peng"));
            this._btns.Add(GASendPlayActionType.Gang, this._btn.Find("btn_gang"));
            this._btns.Add(GASendPlayActionType.Zuan, this._btn.Find("btn_zuan"));
            this._btns.Add(GASendPlayActionType.Bian, this._btn.Find("btn_bian"));
            this._btns.Add(GASendPlayActionType.Za, this._btn.Find("btn_za"));
            this._btns.Add(GASendPlayActionType.GangZa, this._btn.Find("btn_gangza"));
            this._btns.Add(GASendPlayActionType.Ting, this._btn.Find("btn_ting"));
            Transform tran = this._btn.Find("btn_guo");
            // The pass button gets a BoxColliderDelayActive only once (0.6 s delay, collider
            // starting inactive), because the template persists and Func_InitView may run again.
            if (tran.gameObject.GetComponent<BoxColliderDelayActive>() == null)
            {
                BoxColliderDelayActive active = tran.gameObject.AddComponent<BoxColliderDelayActive>();
                active.delaytime = 0.6f;
                active.startActive = false;
            }
            this._btns.Add(GASendPlayActionType.Cancel, tran);
            this._downcards = new Dictionary<ShowCardType, Transform>();
            this._downcards.Add(ShowCardType.PENG, this._down.Find("peng"));
            this._downcards.Add(ShowCardType.ANGANG, this._down.Find("angang"));
            this._downcards.Add(ShowCardType.MINGGANG, this._down.Find("gang"));
            this._downcards.Add(ShowCardType.ZUAN, this._down.Find("zuan"));
            this._downcards.Add(ShowCardType.BIAN, this._down.Find("bian"));
            this._downcards.Add(ShowCardType.ZA, this._down.Find("za"));
            this._downcards.Add(ShowCardType.ZAGANG, this._down.Find("gangza"));
            this._downcards.Add(ShowCardType.ZAANGANG, this._down.Find("angangza"));
            this._alerts = new Dictionary<GAPlayActionType, Transform>();
            this._alerts.Add(GAPlayActionType.Minggang, this._alert.Find("gang"));
            this._alerts.Add(GAPlayActionType.Angang, this._alert.Find("gang"));
            this._alerts.Add(GAPlayActionType.MingGangZa, this._alert.Find("zagang"));
            this._alerts.Add(GAPlayActionType.AnGangZa, this._alert.Find("zagang"));
            this._alerts.Add(GAPlayActionType.Za, this._alert.Find("za"));
            this._alerts.Add(GAPlayActionType.Hu, this._alert.Find("hu"));
            this._alerts.Add(GAPlayActionType.Bian, this._alert.Find("bian"));
            this._alerts.Add(GAPlayActionType.Zuan, this._alert.Find("zuan"));
            this._alerts.Add(GAPlayActionType.Peng, this._alert.Find("peng"));
            this._alerts.Add(GAPlayActionType.ZiMo, this._alert.Find("zimo"));
            this._alerts.Add(GAPlayActionType.QiangGangHu, this._alert.Find("qiangganghu"));
            // The alert templates start hidden; Func_CardEvent shows clones of them, never the
            // templates themselves.
            foreach (Transform alertTran in this._alerts.Values)
            {
                alertTran.gameObject.SetActive(false);
            }
            this._sites = new Dictionary<GAPlayerSite, Transform>();
            // Enum.GetValues covers every seat value, so Panel_alert must have one child per seat
            // named with its integer value.
            foreach (GAPlayerSite site in Enum.GetValues(typeof(GAPlayerSite)))
            {
                this._sites.Add(site, this._alert.Find(((int)site).ToString()));
            }
            this._alert = this._view.transform.Find("Panel_alert");
            this._spritebgs = new Dictionary<string, UISprite>();
            this._spritefgs = new Dictionary<string, UISprite>();
            this.pProxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            this._cardToggles = new Dictionary<GameObject, UIToggle>();
            // Each child of the card container is one slot named "1".."MAXCOUNT". The ContainsKey
            // guard keeps the first sprite if Func_InitView runs again with the same names.
            foreach (Transform tran2 in this._card)
            {
                UIEventListener.Get(tran2.gameObject).onClick = new UIEventListener.VoidDelegate(this.ClickCard);
                UIEventListener.Get(tran2.gameObject).onPress = new UIEventListener.BoolDelegate(this.PressCard);
                UIEventListener.Get(tran2.gameObject).onHover += new UIEventListener.BoolDelegate(this.Func_OnHoverCard);
                UISprite sprite = tran2.GetComponent<UISprite>();
                UISprite sprite2 = tran2.Find("Sprite").GetComponent<UISprite>();
                if (!this._spritebgs.ContainsKey(tran2.name))
                {
                    this._spritebgs.Add(tran2.name, sprite);
                    this._spritefgs.Add(tran2.name, sprite2);
                }
                // Every slot starts lowered; a toggle with value true is how a raised tile is
                // represented elsewhere in this class.
                tran2.GetComponent<UIToggle>().value = false;
                this._cardToggles.Add(tran2.gameObject, tran2.GetComponent<UIToggle>());
            }
            this._di = this._view.transform.Find("Panel/di").gameObject;
            this._di.SetActive(false);
            this._effect = this._view.transform.Find("Panel/shangpai_effect").gameObject;
            this._zimo = this._view.transform.Find("Panel/hupai_effect").gameObject;
            this._effect.SetActive(false);
            this._zimo.SetActive(false);
            // Replays calls that arrived before the slot maps existed; getcard is cleared inside
            // Func_GetCard's real path.
            if (this.getcard != null)
            {
                this.getcard();
            }
            if (this.updateCard != null)
            {
                this.updateCard();
            }
        }

        /// <summary>
        /// Lowers every tile's toggle. It does nothing before Func_InitView has built _cardToggles.
        /// </summary>
        [Hotfix]
        public void Func_CancleToggles()
        {
            if (this._cardToggles != null)
            {
                foreach (UIToggle toggle in this._cardToggles.Values)
                {
                    toggle.value = false;
                }
            }
        }

        /// <summary>
        /// Hover handler for tiles, active only while the game window has focus. Under auto play or
        /// during settlement, it just forces the tile down. On hover enter it makes the tile the
        /// selection, shows the same-card tip, raises it and lowers all others, and in ting mode
        /// shows only that tile's prompt panel. On hover exit it lowers the tile, hides the tip and
        /// hides that tile's panel.
        /// </summary>
        [Hotfix]
        protected virtual void Func_OnHoverCard(GameObject go, bool flag)
        {
            if (Main.instance.IsWindowFocus)
            {
                if (this._gproxy.AutoPlayState || this._gproxy.SettlementPlaying)
                {
                    this._cardToggles[go].value = false;
                    this.Func_ResetTween(go, false);
                }
                else if (flag)
                {
                    this._selectGo = go;
                    this._gproxy.Func_ShowSameCardTip(go.transform.Find("Sprite").GetComponent<UISprite>().spriteName);
                    foreach (Transform current in this._card)
                    {
                        if (current.gameObject == this._selectGo)
                        {
                            this._cardToggles[go].value = true;
                        }
                        else
                        {
                            this._cardToggles[current.gameObject].value = false;
                            this.Func_ResetTween(current.gameObject, false);
                        }
                    }
                    if (this._isTing)
                    {
                        string spriteName = go.transform.Find("Sprite").GetComponent<UISprite>().spriteName;
                        if ((this._gTing != null) && this._gTing.ContainsKey(spriteName))
                        {
                            // Clears the arrows on every tile and hides all panels before showing
                            // the hovered tile's panel, so only one prompt is visible at a time.
                            foreach (UISprite bg in this._spritebgs.Values)
                            {
                                bg.transform.Find("arrow_effect").gameObject.SetActive(false);
                            }
                            foreach (GameObject tingGo in this._gTing.Values)
                            {
                                tingGo.gameObject.SetActive(false);
                            }
                            // Recomputes the panel's x from the hovered tile's position and
                            // rebuilds its connecting line before the panel is shown.
                            this.Func_InitTingPosition(go.transform, spriteName);
                            this._gTing[spriteName].gameObject.SetActive(true);
                        }
                    }
                }
                else
                {
                    this._cardToggles[go].value = false;
                    this._gproxy.Func_HideSameCardTip();
                    this.Func_ResetTween(go, false);
                    if (this._isTing)
                    {
                        string name = go.transform.Find("Sprite").GetComponent<UISprite>().spriteName;
                        if ((this._gTing != null) && this._gTing.ContainsKey(name))
                        {
                            this._gTing[name].gameObject.SetActive(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hovering the background collider in ting mode restores the arrow markers on every white
        /// (playable) tile and hides every open prompt panel, undoing what a tile hover showed.
        /// </summary>
        [Hotfix]
        private void HoverDown(GameObject go, bool flag)
        {
            if (flag && this._isTing && (this._gTing != null))
            {
                foreach (UISprite current in this._spritebgs.Values)
                {
                    if (current.color == Color.white)
                    {
                        current.transform.Find("arrow_effect").gameObject.SetActive(true);
                        current.transform.Find("arrow_effect/item").gameObject.SetActive(true);
                    }
                    if (this._gTing.ContainsKey(current.gameObject.name))
                    {
                        this._gTing[current.gameObject.name].SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the hand and resets it through Func_InitCard. On the first show of a round
        /// (_isUpdateCard false) it loads the faces from a shuffled copy of the hand, hides every
        /// slot, disables colliders and starts the dealing animation. After a redraw has happened
        /// it only shows the view.
        /// </summary>
        [Hotfix]
        public virtual void Func_ShowUI()
        {
            this._view.SetActive(true);
            this._view.transform.Find("Panel").gameObject.SetActive(true);
            this._alert.gameObject.SetActive(true);
            this.Func_InitCard();
            if (!this._isUpdateCard)
            {
                string[] handCards = this._gproxy.PlayerModels[GAPlayerSite.MySite].HandCards;
                // The shuffle only scrambles the faces seen while tiles fly in; WaitForEffect
                // later rewrites them in model order. For example, with 13 cards, slot "5" shows
                // handCards[list[4]].
                List<int> list = this.RandomIndex(handCards.Length);
                if (handCards != null)
                {
                    foreach (Transform tran in this._card)
                    {
                        int num = Convert.ToInt32(tran.name);
                        UISprite sprite = this._spritefgs[tran.name];
                        // Slot names parse as 1-based numbers, so slots beyond the hand size keep
                        // their previous face; every collider is disabled until WaitForEffect
                        // re-enables it.
                        if (num <= handCards.Length)
                        {
                            sprite.spriteName = handCards[list[num - 1]];
                            tran.gameObject.SetActive(false);
                        }
                        tran.GetComponent<BoxCollider>().enabled = false;
                    }
                }
                this._view.transform.Find("Panel/tingpai_effect").gameObject.SetActive(false);
                Main.instance.StartCoroutine(this.WaitForEffect());
            }
        }

        /// <summary>
        /// Resets all slots to their resting state: each slot's tween is reset and any TweenAlpha
        /// is destroyed, ting mode is cancelled, meld slots are emptied and the action buttons
        /// hidden. It assumes the slot keys "1".."MAXCOUNT" exist.
        /// </summary>
        [Hotfix]
        public void Func_InitCard()
        {
            this._view.transform.Find("pai_effect").gameObject.SetActive(false);
            if (this._curCard != null)
            {
                this._curCard.Clear();
            }
            for (int i = 0; i < PelleVex.Constant.MAXCOUNT; i++)
            {
                UISprite sprite = this._spritebgs[(i + 1).ToString()];
                this.Func_ResetTween(sprite.gameObject, false);
                TweenAlpha component = sprite.GetComponent<TweenAlpha>();
                if (component != null)
                {
                    // A leftover fade from an earlier discard would make a reused slot invisible,
                    // so it is removed outright rather than reset.
                    UnityEngine.Object.DestroyImmediate(component);
                }
            }
            this.Func_CancelTing();
            this.ClearDownCards();
            this.Func_HideButtons();
        }

        /// <summary>
        /// Returns 0..max-1 in a random order using a Fisher–Yates shuffle: from the end, each
        /// position swaps with a random index at or before it. For max 3, position 2 swaps with one
        /// of 0..2 and then position 1 with 0..1; max 0 or 1 returns the list unchanged.
        /// </summary>
        [Hotfix]
        protected List<int> RandomIndex(int max)
        {
            List<int> list = new List<int>();
            for (int i = 0; i < max; i++)
            {
                list.Add(i);
            }
            System.Random random = new System.Random();
            for (int j = max - 1; j > 0; j--)
            {
                int index = random.Next(j + 1);
                int num4 = list[index];
                list[index] = list[j];
                list[j] = num4;
            }
            return list;
        }

        /// <summary>
        /// Coroutine for the dealing animation. It reveals tiles in batches, flips them all to
        /// backs, then shows the real faces in model order and enables input. Between waits it
        /// stops if the view is gone or the local seat has left the model. At the end it either
        /// waits for a discard or sets up ting auto play, then signals canStartPlay.
        /// </summary>
        [Hotfix]
        protected virtual IEnumerator WaitForEffect()
        {
            int count = 0;
            int handCardCount = 0;
            // Visible-tile targets per step, each capped by the hand size; with 13 cards the steps
            // show 4, 8, 12 and then 13 tiles, 0.15 s apart.
            int[] dealSteps = new int[] { 4, 8, 12, PelleVex.Constant.MAXCOUNT };
            for (int step = 0; step < dealSteps.Length; step++)
            {
                // The step 0 check is skipped because that step runs synchronously inside
                // Func_ShowUI's StartCoroutine call, where the view and seat are known to exist.
                if ((step > 0) && ((this._view == null) || !this._gproxy.PlayerModels.ContainsKey(GAPlayerSite.MySite)))
                {
                    yield break;
                }
                count = 0;
                handCardCount = this._gproxy.PlayerModels[GAPlayerSite.MySite].HandCards.Length;
                foreach (Transform tran in this._card)
                {
                    if ((count < dealSteps[step]) && (count < handCardCount))
                    {
                        count++;
                        tran.gameObject.SetActive(true);
                    }
                    else
                    {
                        tran.gameObject.SetActive(false);
                    }
                }
                // The deal sound plays on every step except the last, which only completes the
                // final batch.
                if (step < dealSteps.Length - 1)
                {
                    MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.SendCard);
                }
                yield return new WaitForSeconds(0.15f);
            }
            if ((this._view == null) || !this._gproxy.PlayerModels.ContainsKey(GAPlayerSite.MySite))
            {
                yield break;
            }
            count = 0;
            handCardCount = this._gproxy.PlayerModels[GAPlayerSite.MySite].HandCards.Length;
            foreach (Transform tran in this._card)
            {
                if (count < handCardCount)
                {
                    count++;
                    // Every dealt slot is switched to the "bg" background with its face hidden,
                    // then after 0.2 s back to "big" with faces on, which plays as a flip of the
                    // whole hand.
                    tran.GetComponent<UISprite>().spriteName = "bg";
                    this._spritefgs[tran.name].enabled = false;
                }
            }
            MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.ArrangementCard);
            yield return new WaitForSeconds(0.2f);
            if ((this._view == null) || !this._gproxy.PlayerModels.ContainsKey(GAPlayerSite.MySite))
            {
                yield break;
            }
            string[] handCards = this._gproxy.PlayerModels[GAPlayerSite.MySite].HandCards;
            if (handCards != null)
            {
                count = 0;
                foreach (Transform tran in this._card)
                {
                    if (count < handCardCount)
                    {
                        count++;
                        int num = Convert.ToInt32(tran.name);
                        UISprite component = tran.GetComponent<UISprite>();
                        UISprite sprite2 = tran.Find("Sprite").GetComponent<UISprite>();
                        component.spriteName = "big";
                        tran.Find("huaguo_effect").gameObject.SetActive(false);
                        if (num <= handCards.Length)
                        {
                            // Faces now come straight from handCards in slot order, replacing the
                            // shuffled faces used during the fly-in.
                            sprite2.spriteName = handCards[num - 1];
                            this._spritefgs[tran.name].enabled = true;
                        }
                    }
                    this._spritefgs[tran.name].transform.localPosition = Vector3.zero;
                    tran.GetComponent<BoxCollider>().enabled = true;
                }
            }
            // Remainder 2 (for example 14 cards) means this player must discard now, so the play
            // marker shows; otherwise the hand waits and the ting state is checked.
            bool canPlay = (handCards.Length % 3) == 2;
            this.Func_DiEffectActive(canPlay);
            if (!canPlay)
            {
                this.Func_ShowLookTing();
                // With a real ting and no local auto play, ting auto play is switched on and the
                // auto button is offered; with local auto play, the ting alert sequence starts
                // instead.
                if (this._gproxy.IsRealTing)
                {
                    if (!this._gproxy.LocalAutoPlay)
                    {
                        this._gproxy.TingAutoPlay = true;
                        this._view.transform.Find("Panel/tingpai_effect").gameObject.SetActive(true);
                        if (this.showAutoButton != null)
                        {
                            this.showAutoButton();
                        }
                    }
                    else
                    {
                        this.Func_StartPlayTingAlertEffect();
                    }
                }
            }
            if (this.canStartPlay != null)
            {
                this.canStartPlay();
            }
        }

        /// <summary>
        /// Puts the freshly drawn card (the proxy's CurCard) into slot MAXCOUNT and animates it in.
        /// If the slot maps are still empty, it appends itself to getcard so Func_InitView can
        /// replay it later. It also turns on the play marker and refreshes hover, so a tile still
        /// under the pointer stays raised.
        /// </summary>
        [Hotfix]
        public void Func_GetCard()
        {
            if ((this._spritebgs == null) || (this._spritebgs.Count == 0))
            {
                this.getcard = (System.Action) Delegate.Combine(this.getcard, new System.Action(this.Func_GetCard));
            }
            else
            {
                this._isGetCard = true;
                // Clearing the queue stops a later Func_InitView from replaying this call again.
                this.getcard = null;
                this.pProxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
                string curCard = this._gproxy.CurCard;
                UISprite sprite = this._spritebgs[PelleVex.Constant.MAXCOUNT.ToString()];
                this.PlayGetCardAnimation(sprite.gameObject);
                sprite.gameObject.SetActive(true);
                UISprite sprite2 = this._spritefgs[PelleVex.Constant.MAXCOUNT.ToString()];
                sprite2.enabled = true;
                sprite2.spriteName = curCard;
                sprite2.gameObject.SetActive(true);
                this.Func_DiEffectActive(true);
                // Under ting auto play, the ting effect follows the proxy's current auto-play
                // state.
                if (this._gproxy.TingAutoPlay)
                {
                    this._view.transform.Find("Panel/tingpai_effect").gameObject.SetActive(this._gproxy.AutoPlayState);
                }
                this.Func_ReSetOnHover();
            }
        }

        /// <summary>
        /// Rebuilds the whole hand from the player model, then re-lays the melds, re-applies
        /// greying and hover, and flashes the tile just placed. If _view is null, it queues itself
        /// in updateCard instead. It also cancels any drag first, because a redraw would otherwise
        /// leave the drag clone pointing at a slot whose face has changed.
        /// </summary>
        [Hotfix]
        public virtual void Func_UpdateCard()
        {
            if (this._view == null)
            {
                this.updateCard = (System.Action) Delegate.Combine(this.updateCard, new System.Action(this.Func_UpdateCard));
            }
            else
            {
                this._isUpdating = true;
                this.Func_ClearDragCard();
                this.updateCard = (System.Action) Delegate.Remove(this.updateCard, new System.Action(this.Func_UpdateCard));
                this._isUpdateCard = true;
                this._view.SetActive(true);
                this._view.transform.Find("Panel").gameObject.SetActive(true);
                int num = 0;
                this.pProxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
                string[] handCards = this._gproxy.PlayerModels[GAPlayerSite.MySite].HandCards;
                // Remainder 2 marks the discard phase, which decides below whether slot MAXCOUNT
                // stays visible.
                bool flag = (handCards.Length % 3) == 2;
                this.Func_DiEffectActive(flag);
                this._card.gameObject.SetActive(false);
                if (this._gproxy.PlayerModels[GAPlayerSite.MySite].DownCards.Count != 0)
                {
                    // Each meld reserves three leading slots even for a four-tile gang. With 2
                    // melds, num is 6: slots 1–6 are hidden and handCards[0] lands in slot 7.
                    num = this._gproxy.PlayerModels[GAPlayerSite.MySite].DownCards.Count * 3;
                }
                if (handCards != null)
                {
                    int num2 = 0;
                    // Rebuilds the slot maps from the scene when they are empty, as they are if
                    // Func_InitView's loop found no slots.
                    if (this._spritebgs.Count == 0)
                    {
                        foreach (Transform key in this._card)
                        {
                            int num3 = Convert.ToInt32(key.name);
                            UISprite sprite = key.GetComponent<UISprite>();
                            UISprite sprite2 = key.Find("Sprite").GetComponent<UISprite>();
                            sprite2.enabled = true;
                            if (!this._spritebgs.ContainsKey(key.name))
                            {
                                this._spritebgs.Add(key.name, sprite);
                                this._spritefgs.Add(key.name, sprite2);
                            }
                        }
                    }
                    // Outside the discard phase, a drawn slot still showing is faded out over 0.15
                    // s and hidden by AutoSendCardCallBack, instead of vanishing at once.
                    if (!flag && this._spritebgs[PelleVex.Constant.MAXCOUNT.ToString()].gameObject.activeSelf)
                    {
                        TweenAlpha alpha = this.GetTweenAlpha(this._spritebgs[PelleVex.Constant.MAXCOUNT.ToString()].gameObject);
                        alpha.tweenFactor = 0f;
                        EventDelegate.Add(alpha.onFinished, new EventDelegate.Callback(this.AutoSendCardCallBack), true);
                        alpha.PlayForward();
                    }
                    else
                    {
                        // In the discard phase, any fade on the drawn slot is removed and its tint
                        // reset to white, so it is fully visible and playable.
                        if (flag)
                        {
                            TweenAlpha tweenAlpha = this.GetTweenAlpha(this._spritebgs[PelleVex.Constant.MAXCOUNT.ToString()].gameObject);
                            if (tweenAlpha != null)
                            {
                                UnityEngine.Object.DestroyImmediate(tweenAlpha);
                            }
                            this._spritebgs[PelleVex.Constant.MAXCOUNT.ToString()].color = Color.white;
                        }
                        this._spritebgs[PelleVex.Constant.MAXCOUNT.ToString()].gameObject.SetActive(flag);
                    }
                    for (int i = 0; i < PelleVex.Constant.MAXCOUNT; i++)
                    {
                        UISprite sprite3 = this._spritebgs[(i + 1).ToString()];
                        UISprite sprite4 = this._spritefgs[(i + 1).ToString()];
                        // Slots reserved for melds are hidden; num2 counts placed cards, so
                        // leftover slots past the hand keep their previous state.
                        if (i < num)
                        {
                            sprite3.gameObject.SetActive(false);
                        }
                        else if (num2 < handCards.Length)
                        {
                            num2++;
                            sprite3.gameObject.SetActive(true);
                            sprite4.spriteName = handCards[i - num];
                            sprite4.gameObject.SetActive(true);
                            // Each placed tile is lowered, untoggled and stripped of its fade so
                            // no earlier animation lingers on a reused slot.
                            this.Func_ResetLastCard(sprite3.gameObject);
                            this.Func_ResetTween(sprite3.gameObject, false);
                            TweenAlpha tweenAlpha2 = this.GetTweenAlpha(sprite3.gameObject);
                            if (tweenAlpha2 != null)
                            {
                                UnityEngine.Object.DestroyImmediate(tweenAlpha2);
                            }
                        }
                    }
                    // With a restricted card, every face equal to _canPlayCurCardID is greyed on
                    // both sprites and all others are whitened; with no restriction, everything is
                    // whitened and the arrows are cleared.
                    if (!this._canPlayCurCard && !string.IsNullOrEmpty(this._canPlayCurCardID))
                    {
                        foreach (UISprite fg in this._spritefgs.Values)
                        {
                            string x = fg.spriteName;
                            if (this._canPlayCurCardID.Equals(x))
                            {
                                fg.color = this._notClick;
                                this._spritebgs[fg.transform.parent.name].color = this._notClick;
                            }
                            else
                            {
                                fg.color = Color.white;
                                this._spritebgs[fg.transform.parent.name].color = Color.white;
                            }
                        }
                    }
                    else
                    {
                        foreach (UISprite sprite5 in this._spritefgs.Values)
                        {
                            sprite5.color = Color.white;
                            Transform parent = sprite5.transform.parent;
                            this._spritebgs[parent.name].color = Color.white;
                            this._spritebgs[parent.name].transform.Find("arrow_effect").gameObject.SetActive(false);
                        }
                    }
                }
                // The card container was hidden during the rebuild and is shown again only now, so
                // the intermediate slot states are not seen.
                this._card.gameObject.SetActive(true);
                this.Func_UpdateDownCards();
                this.Func_PlayFinishCardEffect();
                this._isUpdating = false;
                this._isGetCard = false;
                this.Func_ReSetOnHover();
            }
        }

        /// <summary>
        /// Casts a ray from the mouse through the UI camera. If it still hits the remembered tile
        /// and that tile is a direct child of the card container, the hover-enter logic re-runs so
        /// the tile is raised again after a redraw or animation.
        /// </summary>
        [Hotfix]
        protected void Func_ReSetOnHover()
        {
            if (this._selectGo != null)
            {
                Ray ray = GAGameCamera.InstanceVar.UICameraVar.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if ((Physics.Raycast(ray, out hit) && (hit.collider.gameObject == this._selectGo)) && (hit.transform.parent == this._card))
                {
                    this.Func_OnHoverCard(this._selectGo, true);
                }
            }
        }

        /// <summary>
        /// Completion of the fade started in Func_UpdateCard; it hides the drawn slot.
        /// </summary>
        [Hotfix]
        protected void AutoSendCardCallBack()
        {
            this._spritebgs[PelleVex.Constant.MAXCOUNT.ToString()].gameObject.SetActive(false);
        }

        /// <summary>
        /// Consumes the last discard recorded in _curCard. If the hand has left the discard phase,
        /// no meld just happened and the discard was not from slot MAXCOUNT, it lights
        /// huaguo_effect on the first visible tile whose face equals the face still held by slot
        /// MAXCOUNT. It then clears _curCard and the meld flag. With no recorded discard, it turns
        /// off every highlight instead.
        /// </summary>
        [Hotfix]
        protected void Func_PlayFinishCardEffect()
        {
            if ((this._curCard != null) && (this._curCard.Count == 2))
            {
                if (((this._gproxy.GetHandCardCount % 3) != 2) && !this._notPlayEffect)
                {
                    string spriteName = this._spritefgs[PelleVex.Constant.MAXCOUNT.ToString()].spriteName;
                    // When the drawn tile itself was played, no other tile changed, so nothing is
                    // highlighted.
                    if (!this._curCard[0].Equals(PelleVex.Constant.MAXCOUNT.ToString()))
                    {
                        foreach (UISprite current in this._spritefgs.Values)
                        {
                            if (current.gameObject.activeInHierarchy && current.spriteName.Equals(spriteName))
                            {
                                current.transform.parent.Find("huaguo_effect").gameObject.SetActive(true);
                                break;
                            }
                        }
                    }
                }
                this._curCard.Clear();
                this._notPlayEffect = false;
            }
            else
            {
                foreach (UISprite current2 in this._spritefgs.Values)
                {
                    if (current2.transform.parent.Find("huaguo_effect").gameObject.activeSelf)
                    {
                        current2.transform.parent.Find("huaguo_effect").gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Lays out the local player's melds. Each meld i gets a clone of its type's template under
        /// the _down child named i+1. From the second meld on, x is the running sum of
        /// Func_DownCardOffset values, while the first keeps its authored position. For example,
        /// PENG then MINGGANG puts meld 2 at x = 200, and a ZA after that adds 200 - 27 - 14,
        /// giving 359.
        /// </summary>
        [Hotfix]
        protected virtual void Func_UpdateDownCards()
        {
            if (this._gproxy.PlayerModels[GAPlayerSite.MySite].DownCards.Count != 0)
            {
                int count = this._gproxy.PlayerModels[GAPlayerSite.MySite].DownCards.Count;
                int num = 0;
                for (int i = 0; i < count; i++)
                {
                    GAShowCardInfo info = this._gproxy.PlayerModels[GAPlayerSite.MySite].DownCards[i];
                    Transform transform = this._down.Find((i + 1).ToString());
                    if (i > 0)
                    {
                        int num3 = this.Func_DownCardOffset(this._gproxy.PlayerModels[GAPlayerSite.MySite].DownCards[i - 1].Type, info.Type);
                        num += num3;
                        float x = num;
                        Vector3 localPosition = transform.localPosition;
                        float y = localPosition.y;
                        localPosition = transform.localPosition;
                        Vector3 vector4 = new Vector3(x, y, localPosition.z);
                        transform.localPosition = vector4;
                    }
                    // The slot's previous clone is destroyed immediately, so the new clone becomes
                    // child 0 and later redraws can find and replace it.
                    if (transform.childCount != 0)
                    {
                        UnityEngine.Object.DestroyImmediate(transform.GetChild(0).gameObject);
                    }
                    GameObject go = NGUITools.AddChild(transform.gameObject, this._downcards[info.Type].gameObject);
                    // Concealed gang types show mostly face-down tiles, so their faces are set by
                    // AnGang and AnGangZa; every other meld copies its cards into faces
                    // "1/Sprite", "2/Sprite" and so on.
                    if (info.Type == ShowCardType.ZAANGANG)
                    {
                        this.AnGangZa(go, info.Cards);
                    }
                    else if (info.Type == ShowCardType.ANGANG)
                    {
                        this.AnGang(go, info.Cards);
                    }
                    else
                    {
                        for (int j = 0; j < info.Cards.Count; j++)
                        {
                            UISprite sprite = go.transform.Find((j + 1) + "/Sprite").GetComponent<UISprite>();
                            sprite.spriteName = info.Cards[j];
                        }
                    }
                    go.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Concealed gang: only the fourth tile (index 3) shows its face; the others get the fixed
        /// back sprite name and their face child hidden.
        /// </summary>
        [Hotfix]
        protected void AnGang(GameObject go, List<string> cards)
        {
            for (int i = 0; i < cards.Count; i++)
            {
                if (i == 3)
                {
                    go.transform.Find((i + 1) + "/Sprite").GetComponent<UISprite>().spriteName = cards[i];
                }
                else
                {
                    go.transform.Find((i + 1).ToString()).GetComponent<UISprite>().spriteName = "背面";
                    go.transform.Find((i + 1) + "/Sprite").gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Concealed za-gang: only the first tile shows its face; every later tile gets the fixed
        /// back sprite name and its face hidden.
        /// </summary>
        [Hotfix]
        protected void AnGangZa(GameObject go, List<string> cards)
        {
            for (int i = 0; i < cards.Count; i++)
            {
                if (i == 0)
                {
                    go.transform.Find((i + 1) + "/Sprite").GetComponent<UISprite>().spriteName = cards[i];
                }
                else
                {
                    go.transform.Find((i + 1).ToString()).GetComponent<UISprite>().spriteName = "背面";
                    go.transform.Find((i + 1) + "/Sprite").gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Horizontal step from one meld to the next, based on the previous meld's type: 200 after
        /// a peng or chi type, 173 after a gang, and 158 after za, za-gang, zuan or bian. A further
        /// 14 comes off when the next meld is neither None nor a plain gang. For example, PENG
        /// followed by PENG gives 186, and BIAN followed by PENG gives 144. Types not listed return
        /// 0.
        /// </summary>
        [Hotfix]
        protected virtual int Func_DownCardOffset(ShowCardType type, ShowCardType myType)
        {
            int num = 200;
            switch (type)
            {
                case ShowCardType.PENG:
                case ShowCardType.Chi:
                case ShowCardType.ChiLeft:
                case ShowCardType.ChiRight:
                    if (((myType != ShowCardType.None) && (myType != ShowCardType.MINGGANG)) && (myType != ShowCardType.ANGANG))
                    {
                        num -= 14;
                    }
                    return num;

                case ShowCardType.MINGGANG:
                case ShowCardType.ANGANG:
                    num -= 27;
                    if (((myType != ShowCardType.None) && (myType != ShowCardType.MINGGANG)) && (myType != ShowCardType.ANGANG))
                    {
                        num -= 14;
                    }
                    return num;

                case ShowCardType.ZA:
                case ShowCardType.ZAGANG:
                case ShowCardType.ZAANGANG:
                case ShowCardType.ZUAN:
                case ShowCardType.BIAN:
                    num -= 42;
                    if (((myType != ShowCardType.None) && (myType != ShowCardType.MINGGANG)) && (myType != ShowCardType.ANGANG))
                    {
                        num -= 14;
                    }
                    return num;
            }
            return 0;
        }

        /// <summary>
        /// Click handler for tiles, ignored during a redraw. It lowers the tile and hides the
        /// same-card tip. On the local turn, and only while the proxy allows play, it tries a click
        /// discard through Func_SendCard (the fading path) and hides that tile's ting panel. It
        /// finishes by reapplying hover to whatever is under the pointer.
        /// </summary>
        [Hotfix]
        protected virtual void ClickCard(GameObject go)
        {
            if (!this._isUpdating)
            {
                UIToggle toggle1 = this._cardToggles[go];
                toggle1.value = false;
                if (!toggle1.value)
                {
                    this._gproxy.Func_HideSameCardTip();
                    if (this._gproxy.IsMyTurn)
                    {
                        if (!this._gproxy.IsCanPlayCard)
                        {
                            return;
                        }
                        this.Func_SendCard(go, false);
                        if (this._isTing)
                        {
                            string name = go.transform.Find("Sprite").GetComponent<UISprite>().spriteName;
                            if ((this._gTing != null) && this._gTing.ContainsKey(name))
                            {
                                this._gTing[name].gameObject.SetActive(false);
                            }
                        }
                    }
                }
                else if (this._isTing)
                {
                    string name = go.transform.Find("Sprite").GetComponent<UISprite>().spriteName;
                    if ((this._gTing != null) && this._gTing.ContainsKey(name))
                    {
                        foreach (UISprite bg in this._spritebgs.Values)
                        {
                            bg.transform.Find("arrow_effect").gameObject.SetActive(false);
                        }
                        foreach (GameObject tingGo in this._gTing.Values)
                        {
                            tingGo.gameObject.SetActive(false);
                        }
                        this.Func_InitTingPosition(go.transform, name);
                        this._gTing[name].gameObject.SetActive(true);
                    }
                }
                this.Func_ReSetOnHover();
            }
        }

        /// <summary>
        /// Discards a tile. It needs a sendCard subscriber, the local turn and the discard phase,
        /// and under auto play with the ting button active only slot "14" may go. The tile must be
        /// the current _selectGo, and a restricted face is refused while _canPlayCurCard is false.
        /// A drag discard is sent and hidden immediately; a click discard fades out first and is
        /// sent by Func_SendCardCallBack.
        /// </summary>
        [Hotfix]
        protected virtual void Func_SendCard(GameObject go, bool drag = false)
        {
            bool flag = (this._gproxy.GetHandCardCount % 3) == 2;
            if (((this.sendCard != null) && this._gproxy.IsMyTurn) && flag)
            {
                if (!this._gproxy.AutoPlayState || (!this._gproxy.TingButtonActive || go.name.Equals(14.ToString())))
                {
                    // A null selection means no press, hover or drag has chosen a tile, so nothing
                    // is sent.
                    if (this._selectGo == null)
                    {
                        return;
                    }
                    if (this._selectGo == go)
                    {
                        string spriteName = go.transform.Find("Sprite").GetComponent<UISprite>().spriteName;
                        if (!spriteName.Equals(this._canPlayCurCardID) || this._canPlayCurCard)
                        {
                            if (drag)
                            {
                                this.sendCard(spriteName);
                                if (this._zimo.activeInHierarchy)
                                {
                                    MahjongSoundPlay.Instance.StopZiMoEffectSound();
                                }
                                // Records [slot name, face] so the next redraw's
                                // Func_PlayFinishCardEffect can tell whether the drawn tile or an
                                // inner tile was played.
                                if (this._curCard == null)
                                {
                                    this._curCard = new List<string>(2);
                                    this._curCard.Add(go.name);
                                    this._curCard.Add(spriteName);
                                }
                                else
                                {
                                    this._curCard.Clear();
                                    this._curCard.Add(go.name);
                                    this._curCard.Add(spriteName);
                                }
                                this.Func_ResetTween(go, false);
                                go.SetActive(false);
                                this.Func_DiEffectActive(false);
                            }
                            else
                            {
                                this._selectSendCardGo = go;
                                TweenAlpha alpha = this.GetTweenAlpha(go);
                                // The tile's own play and position tweens are stopped so it stays
                                // in place while the 0.15 s fade runs.
                                go.GetComponent<UIPlayTween>().enabled = false;
                                go.GetComponent<TweenPosition>().enabled = false;
                                alpha.tweenFactor = 0f;
                                EventDelegate.Add(alpha.onFinished, new EventDelegate.Callback(this.Func_SendCardCallBack), true);
                                alpha.PlayForward();
                            }
                        }
                    }
                }
            }
            // Whatever the outcome, the tile's ting panel is hidden when it is clicked or dropped
            // in ting mode.
            if (this._isTing)
            {
                string name = go.transform.Find("Sprite").GetComponent<UISprite>().spriteName;
                if ((this._gTing != null) && this._gTing.ContainsKey(name))
                {
                    this._gTing[name].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Completion of the click-discard fade. It sends the faded tile's face, stops the
        /// self-draw sound if that effect is showing, records the discard in _curCard and hides the
        /// tile. It does nothing if no tile was set to fade.
        /// </summary>
        [Hotfix]
        protected void Func_SendCardCallBack()
        {
            GameObject selectSendCardGo = this._selectSendCardGo;
            if (selectSendCardGo != null)
            {
                string spriteName = selectSendCardGo.transform.Find("Sprite").GetComponent<UISprite>().spriteName;
                this.sendCard(spriteName);
                if (this._zimo.activeInHierarchy)
                {
                    MahjongSoundPlay.Instance.StopZiMoEffectSound();
                }
                if (this._curCard == null)
                {
                    this._curCard = new List<string>(2);
                    this._curCard.Add(selectSendCardGo.name);
                    this._curCard.Add(spriteName);
                }
                else
                {
                    this._curCard.Clear();
                    this._curCard.Add(selectSendCardGo.name);
                    this._curCard.Add(spriteName);
                }
                this.Func_ResetTween(selectSendCardGo, false);
                selectSendCardGo.SetActive(false);
                this.Func_DiEffectActive(false);
            }
        }

        /// <summary>
        /// Records the pressed tile as the selection, but only on the local turn and outside a
        /// drag; Func_SendCard compares against this object.
        /// </summary>
        private void PressCard(GameObject go, bool val)
        {
            if ((val && this._gproxy.IsMyTurn) && this.isDragingFinish)
            {
                this._selectGo = go;
            }
        }

        /// <summary>
        /// Ends any drag: it marks dragging finished, unhooks DragOut from the clone and tells the
        /// loading overlay to drop it. The clone reference is cleared so DragCard can start a new
        /// drag.
        /// </summary>
        [Hotfix]
        protected void Func_ClearDragCard()
        {
            this.isDragingFinish = true;
            if (this._dragGo != null)
            {
                UIEventListener.Get(this._dragGo).onDragOut -= new UIEventListener.VoidDelegate(this.DragOut);
                GAUILoading.InstanceVar.DragOut();
                this._dragGo = null;
            }
        }

        /// <summary>
        /// Starts a drag for an eligible tile. It refuses greyed tiles outside ting mode, any
        /// moment other than the local discard phase, and under auto play any slot other than "14".
        /// It clones the tile, hands the clone to the overlay and hides the original. The update
        /// hook is removed before it is added so it is never registered twice. The clone starts
        /// invisible and appears after the zero-second wait in DelayShowDragCard.
        /// </summary>
        private void DragCard(GameObject go, Vector2 vec)
        {
            bool flag = (this._gproxy.GetHandCardCount % 3) == 2;
            UISprite component = go.GetComponent<UISprite>();
            if ((!this._isTing && (component != null)) && (component.color == this._notClick))
            {
                return;
            }
            if ((!this._gproxy.IsMyTurn || !flag) || (this._gproxy.AutoPlayState && !go.name.Equals(14.ToString())))
            {
                return;
            }
            if (this._dragGo == null)
            {
                this.isDragingFinish = false;
                this._dragRealGo = go;
                this._selectGo = go;
                this._dragGo = UnityEngine.Object.Instantiate<GameObject>(go);
                this._dragGo.transform.Find("arrow_effect").gameObject.SetActive(false);
                this._dragGo.name = go.name;
                GAUILoading.InstanceVar.Drag(this._dragGo, new Vector3(-572f, -318f, 0f));
                UIEventListener.Get(this._dragGo).onDragOut = new UIEventListener.VoidDelegate(this.DragOut);
                Main.updateEvent -= new System.Action(this.CheckDragState);
                Main.updateEvent += new System.Action(this.CheckDragState);
                this.SetCardAlpha(false, this._dragGo);
                Main.instance.StartCoroutine(this.DelayShowDragCard(0f));
                go.SetActive(false);
            }
        }

        /// <summary>
        /// Reveals the drag clone after the given wait, but only if the drag still exists and it is
        /// still the local turn.
        /// </summary>
        [Hotfix]
        private IEnumerator DelayShowDragCard(float val)
        {
            yield return new WaitForSeconds(val);
            if ((this._dragGo != null) && this._gproxy.IsMyTurn)
            {
                this.SetCardAlpha(true, this._dragGo);
            }
        }

        /// <summary>
        /// Hides or shows a tile's background sprite and face child together.
        /// </summary>
        private void SetCardAlpha(bool val, GameObject go)
        {
            go.GetComponent<UISprite>().enabled = val;
            go.transform.FindChild("Sprite").gameObject.SetActive(val);
        }

        /// <summary>
        /// Runs every frame during a drag. Once no touches remain and the left mouse button is up,
        /// it finishes the drag and resolves the drop through DragOut.
        /// </summary>
        private void CheckDragState()
        {
            if (((Input.touchCount == 0) && !Input.GetMouseButton(0)) && ((this._dragGo != null) && this._gproxy.IsMyTurn))
            {
                this.isDragingFinish = true;
                this.DragOut(this._dragGo);
            }
        }

        /// <summary>
        /// Returns false only when the tile's face equals the restricted card while restrictions
        /// are on; a null tile or a tile with no face child counts as playable.
        /// </summary>
        private bool IsCanPlay(GameObject go)
        {
            bool flag = false;
            if (go == null)
            {
                return true;
            }
            Transform transform = go.transform.Find("Sprite");
            if (transform == null)
            {
                return true;
            }
            string spriteName = transform.GetComponent<UISprite>().spriteName;
            if (!spriteName.Equals(this._canPlayCurCardID) || this._canPlayCurCard)
            {
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Resolves a finished drag. On the local turn, a drop whose drag container sits above
        /// local y 150 discards the real tile if its face is playable. Any other case shows the
        /// real tile again and clears the selection, so a short or refused drop just returns the
        /// tile to the hand.
        /// </summary>
        private void DragOut(GameObject go)
        {
            if (this.isDragingFinish)
            {
                Main.updateEvent -= new System.Action(this.CheckDragState);
                if (this._dragGo != null)
                {
                    if (this._gproxy.IsMyTurn)
                    {
                        if (this._dragGo == go)
                        {
                            // The y is read before Func_ClearDragCard releases the clone, since
                            // the clone's parent is the drag container that carries the drop
                            // height.
                            float y = go.transform.parent.localPosition.y;
                            this.Func_ClearDragCard();
                            if (y > 150f)
                            {
                                if (this.IsCanPlay(this._dragRealGo))
                                {
                                    this.Func_SendCard(this._dragRealGo, true);
                                }
                                else
                                {
                                    this._dragRealGo.SetActive(true);
                                    this._selectGo = null;
                                }
                            }
                            else
                            {
                                this._dragRealGo.SetActive(true);
                                this._selectGo = null;
                            }
                        }
                    }
                    else
                    {
                        this._dragRealGo.SetActive(true);
                        this._selectGo = null;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the look-ting button only while the proxy reports a real ting, with its popup
        /// collapsed. Any exception from these lookups is swallowed. It also leaves ting selection
        /// mode.
        /// </summary>
        [Hotfix]
        public void Func_ShowLookTing()
        {
            try
            {
                this._cancelTing.Find("item").gameObject.SetActive(false);
                this._cancelTing.gameObject.SetActive(this._gproxy.IsRealTing);
            }
            catch
            {
            }
            if (this._isTing)
            {
                this.Func_CancelTing();
            }
        }

        /// <summary>
        /// Starts the ting alert once under local auto play without ting auto play: other table
        /// messages are delayed 4 s, the alert plays 1 s later and the hand is redrawn now. With
        /// neither mode on, it just shows the ting effect and offers the auto button.
        /// </summary>
        [Hotfix]
        public void Func_StartPlayTingAlertEffect()
        {
            if ((!this._gproxy.TingAutoPlay && this._gproxy.LocalAutoPlay) && !this._isShowTingEffect)
            {
                RenvoVio.GameHall.TableMessageEvent.SetMessageDelayTime(4f);
                CoroutineManager.Instance.Play(1f, new System.Action(this.Func_PlayTingAlert));
                this.Func_UpdateCard();
            }
            else if (!this._gproxy.TingAutoPlay && !this._gproxy.LocalAutoPlay)
            {
                this._view.transform.Find("Panel/tingpai_effect").gameObject.SetActive(true);
                if (this.showAutoButton != null)
                {
                    this.showAutoButton();
                }
            }
        }

        private void EffectSound()
        {
            MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.Fire);
        }

        /// <summary>
        /// Plays the ting alert, but only while the view exists and the local player is in the Game
        /// state. It replaces any earlier "tingalert" clone, clones the "ting" template under that
        /// name so later lookups find it, and flies its fireBall to x = Screen.width/2 - 56, y =
        /// -57 (x = 584 on a 1280-wide screen). It plays the event voice matched to the player's
        /// sex, with userSex 1 as man and anything else as women, and a fire sound 2 s later.
        /// </summary>
        [Hotfix]
        private void Func_PlayTingAlert()
        {
            if ((this._view != null) && (this.pProxy.MyInfo.StateVar == GAPlayerState.Game))
            {
                foreach (Transform child in this._alert)
                {
                    if (this._alert.Find("tingalert") != null)
                    {
                        UnityEngine.Object.DestroyImmediate(this._alert.Find("tingalert").gameObject);
                    }
                }
                this._alert.gameObject.SetActive(true);
                this._isShowTingEffect = true;
                this._tingEffectStartTime = Time.realtimeSinceStartup;
                GameObject go = NGUITools.AddChild(this._alert.gameObject, this._alert.Find("ting").gameObject);
                go.name = "tingalert";
                go.gameObject.SetActive(true);
                TweenPosition position = go.transform.Find("fireBall").GetComponent<TweenPosition>();
                position.to = new Vector3((float)((Screen.width / 2) - 56), -57f, 0f);
                EventDelegate.Add(position.onFinished, new EventDelegate.Callback(this.Func_TingAlertTweenFinish), true);
                MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.EventAnimation);
                int userSex = this._gproxy.Players[GAPlayerSite.MySite].userSex;
                PersonSex sex = (userSex == 1) ? PersonSex.Man : PersonSex.Women;
                string fileName = this._gproxy.Func_GetSoundNumber(GAPlayerSite.MySite);
                MahjongSoundPlay.Instance.PlayEventSound("09", sex, fileName);
                CoroutineManager.Instance.Play(2f, new System.Action(this.EffectSound));
            }
        }

        /// <summary>
        /// When the fireBall arrives, the clone's cleanup is scheduled 0.1 s later.
        /// </summary>
        [Hotfix]
        private void Func_TingAlertTweenFinish()
        {
            CoroutineManager.Instance.Play(0.1f, new System.Action(this.DelayDestory));
        }

        /// <summary>
        /// Ends the alert: it notifies tingAlert, destroys the clone, leaves the ting effect on,
        /// and through TingAlertCallBack notifies tingAlertCallBack and switches ting auto play on.
        /// </summary>
        [Hotfix]
        private void DelayDestory()
        {
            if (this._view != null)
            {
                if (this.tingAlert != null)
                {
                    this.tingAlert();
                }
                Transform ting = this._alert.Find("tingalert");
                if (ting != null)
                {
                    UnityEngine.Object.DestroyImmediate(ting.gameObject);
                }
                this._view.transform.Find("Panel/tingpai_effect").gameObject.SetActive(true);
                this.TingAlertCallBack();
            }
        }

        /// <summary>
        /// Cancels the alert early. The fireBall's finish callbacks are cleared before the clone is
        /// destroyed, so the DelayDestory step never runs. The ting effect is hidden and ting auto
        /// play is switched off.
        /// </summary>
        [Hotfix]
        public void Func_DestoryTingAlert()
        {
            if (this._view != null)
            {
                Transform ting = this._alert.Find("tingalert");
                if (ting != null)
                {
                    TweenPosition position = ting.transform.Find("fireBall").GetComponent<TweenPosition>();
                    position.onFinished.Clear();
                    UnityEngine.Object.DestroyImmediate(ting.gameObject);
                }
                this._view.transform.Find("Panel/tingpai_effect").gameObject.SetActive(false);
                if (this._gproxy != null)
                {
                    this._gproxy.TingAutoPlay = false;
                }
            }
        }

        private void TingAlertCallBack()
        {
            if (this.tingAlertCallBack != null)
            {
                this.tingAlertCallBack();
            }
            this._gproxy.TingAutoPlay = true;
        }

        [Hotfix]
        public void SetTingAlertEffect(bool flag)
        {
            this._view.transform.Find("Panel/tingpai_effect").gameObject.SetActive(flag);
        }

        /// <summary>
        /// Returns a tile to its resting state: tweens on, fully opaque, toggle off, y at _pDown.
        /// With notContainLastCard false, the drawn slot keeps its position and toggle, so a
        /// running drop animation is not cut off. With true, the slot's group-1 position tween is
        /// also destroyed, which Func_Hide uses to clear every slot.
        /// </summary>
        [Hotfix]
        protected void Func_ResetTween(GameObject go, bool notContainLastCard = false)
        {
            go.GetComponent<UIPlayTween>().enabled = true;
            go.GetComponent<UISprite>().alpha = 1f;
            if (!notContainLastCard)
            {
                UISprite sprite = this._spritebgs[PelleVex.Constant.MAXCOUNT.ToString()];
                if (go.name == sprite.name)
                {
                    return;
                }
            }
            else
            {
                TweenPosition position = this.Func_GetTweenPosition(go);
                if (position != null)
                {
                    UnityEngine.Object.DestroyImmediate(position);
                }
            }
            UIToggle toggle = this._cardToggles[go];
            toggle.value = false;
            Vector3 localPosition = go.transform.localPosition;
            go.transform.localPosition = new Vector3(localPosition.x, (float)this._pDown, 0f);
        }

        /// <summary>
        /// Snaps the drawn slot down and unraises it during a redraw, except in the first redraw
        /// after Func_GetCard, which leaves the drop animation alone.
        /// </summary>
        [Hotfix]
        protected void Func_ResetLastCard(GameObject go)
        {
            UISprite sprite = this._spritebgs[PelleVex.Constant.MAXCOUNT.ToString()];
            if ((go.name == sprite.name) && !this._isGetCard)
            {
                UIToggle toggle = this._cardToggles[go];
                toggle.value = false;
                Vector3 localPosition = go.transform.localPosition;
                go.transform.localPosition = new Vector3(localPosition.x, (float)this._pDown, 0f);
            }
        }

        /// <summary>
        /// Removes any fade from the drawn slot and makes it opaque. When that slot is the one
        /// drawn: after a restitution refresh it simply snaps down and the one-shot flag is
        /// cleared; otherwise it is placed at y -231, toggled off and on, and given its drop tween
        /// from y -200 to _pDown, ending in GetCardAnimationComplete.
        /// </summary>
        private void PlayGetCardAnimation(GameObject go)
        {
            UISprite sprite = this._spritebgs[PelleVex.Constant.MAXCOUNT.ToString()];
            TweenAlpha tweenAlpha = this.GetTweenAlpha(sprite.gameObject);
            if (tweenAlpha != null)
            {
                UnityEngine.Object.DestroyImmediate(tweenAlpha);
            }
            sprite.alpha = 1f;
            if (go.name == sprite.name)
            {
                GAMahjongGameProxy gproxy = GameFacade.Instance.RetrieveProxy("MahjongGameProxy") as GAMahjongGameProxy;
                if (gproxy.IsRestitutionRefresh)
                {
                    UIToggle toggle = this._cardToggles[go];
                    toggle.value = false;
                    Vector3 localPosition = go.transform.localPosition;
                    go.transform.localPosition = new Vector3(localPosition.x, (float)this._pDown, 0f);
                    gproxy.IsRestitutionRefresh = false;
                }
                else
                {
                    Vector3 localPosition = go.transform.localPosition;
                    go.transform.localPosition = new Vector3(localPosition.x, -231f, 0f);
                    UIToggle toggle3 = this._cardToggles[go];
                    toggle3.value = false;
                    go.SetActive(false);
                    go.SetActive(true);
                    TweenPosition position = this.Func_GetTweenPosition(go);
                    position.ResetToBeginning();
                    position.tweenFactor = 0f;
                    position.PlayForward();
                    EventDelegate.Add(position.onFinished, new EventDelegate.Callback(this.GetCardAnimationComplete), true);
                }
            }
        }

        /// <summary>
        /// Toggles the drawn slot off and on after the drop, then reapplies hover so a tile under
        /// the pointer is raised again.
        /// </summary>
        private void GetCardAnimationComplete()
        {
            UISprite sprite = this._spritebgs[PelleVex.Constant.MAXCOUNT.ToString()];
            sprite.gameObject.SetActive(false);
            sprite.gameObject.SetActive(true);
            this.Func_ReSetOnHover();
        }

        /// <summary>
        /// Returns the tile's position tween in group 1, creating one if none exists. A new tween
        /// drops from y -200 to _pDown over 0.12 s at the tile's x at creation time, so the x is
        /// not updated if the tile moves later.
        /// </summary>
        [Hotfix]
        protected TweenPosition Func_GetTweenPosition(GameObject go)
        {
            TweenPosition[] components = go.GetComponents<TweenPosition>();
            for (int i = 0; i < components.Length; i++)
            {
                if (components[i].tweenGroup == 1)
                {
                    return components[i];
                }
            }
            TweenPosition position2 = go.AddComponent<TweenPosition>();
            Vector3 localPosition = go.transform.localPosition;
            float x = localPosition.x;
            position2.from = new Vector3(x, -200f, 0f);
            position2.to = new Vector3(x, (float)this._pDown, 0f);
            position2.style = UITweener.Style.Once;
            position2.tweenGroup = 1;
            position2.duration = 0.12f;
            return position2;
        }

        /// <summary>
        /// Returns the tile's first TweenAlpha, or adds one that fades from 1 to 0 once over 0.15
        /// s. An existing tween is reused with whatever settings it already has.
        /// </summary>
        [Hotfix]
        protected TweenAlpha GetTweenAlpha(GameObject go)
        {
            TweenAlpha component = go.GetComponent<TweenAlpha>();
            if (component == null)
            {
                component = go.AddComponent<TweenAlpha>();
                component.tweenGroup = 1;
                component.from = 1f;
                component.to = 0f;
                component.style = UITweener.Style.Once;
                component.duration = 0.15f;
            }
            return component;
        }

        /// <summary>
        /// Shifts faces one slot left from the given slot through 14, and hides slot MAXCOUNT in
        /// place of a copy. For example, with MAXCOUNT 14 and name "12", slot 12 takes 13's face,
        /// 13 takes 14's face, and slot 14 is hidden.
        /// </summary>
        private void ResetCardInfo(string name)
        {
            for (int i = Convert.ToInt32(name); i < 15; i++)
            {
                if (i == PelleVex.Constant.MAXCOUNT)
                {
                    this._spritebgs[i.ToString()].gameObject.SetActive(false);
                }
                else
                {
                    string str = this._spritefgs[(i + 1).ToString()].spriteName;
                    this._spritefgs[i.ToString()].spriteName = str;
                }
            }
        }

        /// <summary>
        /// Shows an action alert at the acting seat's anchor, but only while the view is active and
        /// the action has a template. The clone is destroyed after 1.5 s, or earlier by Func_Hide.
        /// The local player's own peng, za, bian or zuan sets _notPlayEffect so the next redraw
        /// does not highlight a tile.
        /// </summary>
        [Hotfix]
        public virtual void Func_CardEvent(GAPlayerSite site, GAPlayActionType type)
        {
            if (this.waitForDel == null)
            {
                this.waitForDel = new List<GameObject>();
            }
            this._alert.gameObject.SetActive(true);
            if (((this._view != null) && this._view.activeSelf) && this._alerts.ContainsKey(type))
            {
                GameObject item = NGUITools.AddChild(this._sites[site].gameObject, this._alerts[type].gameObject);
                item.SetActive(true);
                this.waitForDel.Add(item);
                Main.instance.StartCoroutine(this.WaitForDelete(item));
                if (site == GAPlayerSite.MySite)
                {
                    if (((type == GAPlayActionType.Peng) || (type == GAPlayActionType.Za)) || ((type == GAPlayActionType.Bian) || (type == GAPlayActionType.Zuan)))
                    {
                        this._notPlayEffect = true;
                    }
                }
            }
        }

        /// <summary>
        /// Waits 1.5 s, drops the clone from the pending list and destroys it.
        /// </summary>
        [Hotfix]
        protected IEnumerator WaitForDelete(GameObject go)
        {
            yield return new WaitForSeconds(1.5f);
            if (this.waitForDel.Contains(go))
            {
                this.waitForDel.Remove(go);
            }
            UnityEngine.Object.DestroyImmediate(go);
        }

        /// <summary>
        /// Rebuilds the action buttons from a copy of the offered list. When Ting is offered, it
        /// goes first only in the discard phase and is dropped otherwise. For example, [Peng, Ting,
        /// Cancel] becomes [Ting, Peng, Cancel] with 14 cards and [Peng, Cancel] with 13. Old
        /// clones are destroyed, new ones are filled with the other player's card(s), and the three
        /// grids are resized. Hu hides the grid, and auto mode hides the whole panel.
        /// </summary>
        [Hotfix]
        public virtual void Func_UpdateButtons(List<GASendPlayActionType> myList)
        {
            List<GASendPlayActionType> typeList = new List<GASendPlayActionType>(myList);
            this._cancelTing.Find("item").gameObject.SetActive(false);
            if (typeList.Contains(GASendPlayActionType.Ting))
            {
                if (this._curlist == null)
                {
                    this._curlist = new List<GASendPlayActionType>();
                }
                else
                {
                    this._curlist.Clear();
                }
                bool flag = (this._gproxy.GetHandCardCount % 3) == 2;
                if (flag)
                {
                    this._curlist.Add(GASendPlayActionType.Ting);
                }
                typeList.Remove(GASendPlayActionType.Ting);
                this._curlist.AddRange(typeList);
                typeList = this._curlist;
            }
            this._curlist = typeList;
            if (typeList.Count > 0)
            {
                this._btn.gameObject.SetActive(true);
                if (this._gangs == null)
                {
                    this._gangs = new List<GameObject>();
                }
                else
                {
                    for (int i = 0; i < this._gangs.Count; i++)
                    {
                        UnityEngine.Object.DestroyImmediate(this._gangs[i]);
                    }
                    this._gangs.Clear();
                }
                // With exactly one offered card, every button shows it, and Ting uses "0" because
                // it carries no card.
                if (this._gproxy.OtherCurCard.Count == 1)
                {
                    using (List<GASendPlayActionType>.Enumerator enumerator = typeList.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            GASendPlayActionType actionType = enumerator.Current;
                            if (actionType == GASendPlayActionType.Ting)
                            {
                                this.Func_InitButtonCard(actionType, 0.ToString());
                            }
                            else
                            {
                                this.Func_InitButtonCard(actionType, this._gproxy.OtherCurCard[0]);
                            }
                        }
                    }
                }
                else if (this._gproxy.OtherCurCard == null)
                {
                    using (List<GASendPlayActionType>.Enumerator enumerator3 = typeList.GetEnumerator())
                    {
                        while (enumerator3.MoveNext())
                        {
                            this.Func_InitButtonCard(enumerator3.Current, 0.ToString());
                        }
                    }
                }
                else
                {
                    // With several offered cards, the first one fills every non-gang button. Each
                    // further card gets its own gang or gang-za button through InitGangCard, so a
                    // choice of two gang cards yields two separate gang buttons.
                    using (List<GASendPlayActionType>.Enumerator enumerator4 = typeList.GetEnumerator())
                    {
                        while (enumerator4.MoveNext())
                        {
                            GASendPlayActionType actionType = enumerator4.Current;
                            if ((actionType != GASendPlayActionType.Gang) && (actionType != GASendPlayActionType.GangZa))
                            {
                                if (actionType == GASendPlayActionType.Ting)
                                {
                                    this.Func_InitButtonCard(actionType, 0.ToString());
                                }
                                else if ((actionType == GASendPlayActionType.Cancel) && typeList.Contains(GASendPlayActionType.Ting))
                                {
                                    // Cancel next to Ting falls back to "0" when no card is
                                    // offered, so the button name still splits into two parts.
                                    this.Func_InitButtonCard(actionType, (this._gproxy.OtherCurCard.Count == 0) ? 0.ToString() : this._gproxy.OtherCurCard[0]);
                                }
                                else
                                {
                                    this.Func_InitButtonCard(actionType, this._gproxy.OtherCurCard[0]);
                                }
                            }
                        }
                    }
                    for (int j = 1; j < this._gproxy.OtherCurCard.Count; j++)
                    {
                        this.InitGangCard(this._gproxy.OtherCurCard[j]);
                    }
                }
                this._btn.Find("Grid").gameObject.SetActive(true);
                // Each grid holds up to three buttons 260 apart, and its background is 190 + 260
                // per button wide; for example, two buttons give 710.
                int num3 = 190;
                int num4 = 260;
                for (int k = 0; k < 3; k++)
                {
                    int childCount = this._grid[k].transform.childCount;
                    this._grid[k].cellWidth = 260f;
                    this._grid[k].Reposition();
                    if (childCount > 0)
                    {
                        this._bggrid[k].gameObject.SetActive(true);
                        this._bggrid[k].width = num3 + (num4 * childCount);
                    }
                    else
                    {
                        this._bggrid[k].gameObject.SetActive(false);
                    }
                }
            }
            // With Ting present, grid 0's first button is moved to the end and the grid re-laid
            // out, which places the Ting button last on screen.
            if (typeList.Contains(GASendPlayActionType.Ting) && (this._grid[0].transform.childCount > 0))
            {
                Transform child = this._grid[0].transform.GetChild(0);
                child.SetSiblingIndex(this._grid[0].transform.childCount - 1);
                this._grid[0].Reposition();
            }
            // A Hu offer hides the grid and the ting effect, so the Hu and pass buttons placed
            // outside the grid are what remain.
            if (typeList.Contains(GASendPlayActionType.Hu))
            {
                this._btn.Find("Grid").gameObject.SetActive(false);
                this._view.transform.Find("Panel/tingpai_effect").gameObject.SetActive(false);
            }
            if (this._autoState)
            {
                this._btn.gameObject.SetActive(!this._autoState);
            }
        }

        /// <summary>
        /// Adds one extra Gang and/or GangZa button for the given card, each placed in the first
        /// grid with fewer than three buttons; if every grid is full, no button is added. Each
        /// button is named "&lt;action id&gt;_&lt;card&gt;" for ClickAction, shows the card on all
        /// four faces and is tracked for cleanup.
        /// </summary>
        private void InitGangCard(string card)
        {
            if (this._curlist.Contains(GASendPlayActionType.Gang))
            {
                using (List<UIGrid>.Enumerator enumerator = this._grid.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        UIGrid current = enumerator.Current;
                        if (current.transform.childCount < 3)
                        {
                            GameObject item = NGUITools.AddChild(current.gameObject, this._btns[GASendPlayActionType.Gang].gameObject);
                            EffectButtonEvent.SetButtonCallBack(item, true, new ButtonEvent.VoidDelegatePressFinish(this.ClickAction), false);
                            item.SetActive(true);
                            this.SetName(item.transform, card);
                            item.name = SendPlayActionTypeConvert.ToInt(GASendPlayActionType.Gang) + "_" + card;
                            this._gangs.Add(item);
                            break;
                        }
                    }
                }
            }
            if (this._curlist.Contains(GASendPlayActionType.GangZa))
            {
                using (List<UIGrid>.Enumerator enumerator = this._grid.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        UIGrid current = enumerator.Current;
                        if (current.transform.childCount < 3)
                        {
                            GameObject item2 = NGUITools.AddChild(current.gameObject, this._btns[GASendPlayActionType.GangZa].gameObject);
                            EffectButtonEvent.SetButtonCallBack(item2, true, new ButtonEvent.VoidDelegatePressFinish(this.ClickAction), false);
                            item2.SetActive(true);
                            this.SetName(item2.transform, card);
                            item2.name = SendPlayActionTypeConvert.ToInt(GASendPlayActionType.GangZa) + "_" + card;
                            this._gangs.Add(item2);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes one card id into faces 1 to 4 of a four-tile button.
        /// </summary>
        [Hotfix]
        protected void SetName(Transform t, string name)
        {
            for (int i = 1; i <= 4; i++)
            {
                UISprite sprite = t.Find(i + "/Sprite").GetComponent<UISprite>();
                sprite.spriteName = name;
            }
        }

        public void test()
        {
        }

        /// <summary>
        /// Prepares the template for one action and places a clone. The name "&lt;action
        /// id&gt;_&lt;card&gt;" is what ClickAction splits on '_'. Zuan shows card-1, card and
        /// card+1 padded to two digits ("15" gives 14, 15, 16). Bian shows n-2, n-1, n when the
        /// units digit is 2 ("22" gives 20, 21, 22) and n+2, n+1, n otherwise. Gang types show the
        /// card four times and Peng or Za three times. Cancel and Hu sit outside the grids.
        /// </summary>
        [Hotfix]
        protected virtual void Func_InitButtonCard(GASendPlayActionType type, string card)
        {
            this._btns[type].name = ((int)type) + "_" + card;
            switch (type)
            {
                case GASendPlayActionType.Zuan:
                    {
                        int num = Convert.ToInt32(card);
                        UISprite sprite = this._btns[type].Find("1/Sprite").GetComponent<UISprite>();
                        UISprite sprite2 = this._btns[type].Find("2/Sprite").GetComponent<UISprite>();
                        UISprite sprite3 = this._btns[type].Find("3/Sprite").GetComponent<UISprite>();
                        sprite.spriteName = (num - 1).ToString().PadLeft(2, '0');
                        sprite2.spriteName = num.ToString().PadLeft(2, '0');
                        sprite3.spriteName = (num + 1).ToString().PadLeft(2, '0');
                        break;
                    }
                case GASendPlayActionType.Bian:
                    {
                        int num2 = Convert.ToInt32(card);
                        UISprite sprite4 = this._btns[type].Find("1/Sprite").GetComponent<UISprite>();
                        UISprite sprite5 = this._btns[type].Find("2/Sprite").GetComponent<UISprite>();
                        UISprite sprite6 = this._btns[type].Find("3/Sprite").GetComponent<UISprite>();
                        if ((num2 % 10) == 2)
                        {
                            sprite4.spriteName = (num2 - 2).ToString().PadLeft(2, '0');
                            sprite5.spriteName = (num2 - 1).ToString().PadLeft(2, '0');
                            sprite6.spriteName = num2.ToString().PadLeft(2, '0');
                        }
                        else
                        {
                            sprite4.spriteName = (num2 + 2).ToString().PadLeft(2, '0');
                            sprite5.spriteName = (num2 + 1).ToString().PadLeft(2, '0');
                            sprite6.spriteName = num2.ToString().PadLeft(2, '0');
                        }
                        break;
                    }
                case GASendPlayActionType.Gang:
                case GASendPlayActionType.GangZa:
                    for (int i = 1; i <= 4; i++)
                    {
                        UISprite sprite10 = this._btns[type].Find(i + "/Sprite").GetComponent<UISprite>();
                        sprite10.spriteName = card;
                    }
                    break;

                case GASendPlayActionType.Peng:
                case GASendPlayActionType.Za:
                    for (int j = 1; j <= 3; j++)
                    {
                        UISprite sprite7 = this._btns[type].Find(j + "/Sprite").GetComponent<UISprite>();
                        sprite7.spriteName = card;
                    }
                    break;
            }
            // Grid actions take the first grid with room for a third button; with all three grids
            // full, the action gets no button.
            if ((type != GASendPlayActionType.Cancel) && (type != GASendPlayActionType.Hu))
            {
                using (List<UIGrid>.Enumerator enumerator = this._grid.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        UIGrid current = enumerator.Current;
                        if (current.transform.childCount < 3)
                        {
                            GameObject item = NGUITools.AddChild(current.gameObject, this._btns[type].gameObject);
                            item.name = this._btns[type].name;
                            EffectButtonEvent.SetButtonCallBack(item, true, new ButtonEvent.VoidDelegatePressFinish(this.ClickAction), false);
                            this._gangs.Add(item);
                            item.SetActive(true);
                            break;
                        }
                    }
                }
            }
            else
            {
                GameObject item = NGUITools.AddChild(this._btn.gameObject, this._btns[type].gameObject);
                item.name = this._btns[type].name;
                if (type == GASendPlayActionType.Cancel)
                {
                    // The pass clone is reparented under btn_guo_position/btn_guo and reset to the
                    // origin at unit scale, so it sits exactly on that marker.
                    item.transform.parent = this._btn.transform.Find("btn_guo_position/btn_guo");
                    item.transform.localPosition = Vector3.zero;
                    item.transform.localScale = Vector3.one;
                }
                else
                {
                    item.transform.localPosition = this._btns[type].transform.localPosition;
                }
                EffectButtonEvent.SetButtonCallBack(item, true, new ButtonEvent.VoidDelegatePressFinish(this.ClickAction), false);
                this._gangs.Add(item);
                item.SetActive(true);
                if (type == GASendPlayActionType.Hu)
                {
                    bool flag;
                    flag = (this._gproxy.GetHandCardCount % 3) == 2;
                    GameObject obj5 = item.transform.Find("zimo_effect").gameObject;
                    int num3 = 0;
                    if (!this._gproxy.IsZiMoNotBei)
                    {
                        // The fan label doubles HuFan for a self-draw (discard phase) unless the
                        // proxy's IsZiMoNotBei is set; for example, HuFan 3 with 14 cards shows
                        // "6番".
                        num3 = flag ? (this._gproxy.HuFan * 2) : this._gproxy.HuFan;
                    }
                    else
                    {
                        num3 = this._gproxy.HuFan;
                    }
                    item.transform.Find("bai_uv/fan_di/fanLabel").GetComponent<UILabel>().text = num3 + "番";
                    if (flag)
                    {
                        this._zimo.gameObject.SetActive(true);
                        obj5.SetActive(true);
                        this._view.transform.Find("Panel/tingpai_effect").gameObject.SetActive(false);
                        MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.WinByOwnDrawButtonLight);
                    }
                    else
                    {
                        obj5.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Handles an action button by parsing the type from the name prefix and the card from the
        /// suffix. Ting enters ting selection mode. When Hu is offered alongside other actions,
        /// Cancel declines only Hu. Any other click sends the action, stops the countdowns and
        /// hides the buttons. Cancel in the discard phase can instead trigger a follow-up on the
        /// proxy.
        /// </summary>
        [Hotfix]
        protected virtual void ClickAction(GameObject go)
        {
            string[] strArray = go.name.Split(new char[] { '_' });
            GASendPlayActionType type = SendPlayActionTypeConvert.ToType(Convert.ToInt32(strArray[0]));
            if (type == GASendPlayActionType.Ting)
            {
                this._cancelTing.gameObject.SetActive(false);
                this.Func_TingCard();
                this.Func_HideButtons();
                this._isTing = true;
            }
            else
            {
                if (type == GASendPlayActionType.Hu)
                {
                    this._guanghuan.gameObject.SetActive(false);
                    this._guanghuan.gameObject.SetActive(true);
                    MahjongSoundPlay.Instance.StopZiMoEffectSound();
                    MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.WinByOwnDrawButtonBoom);
                }
                bool flag = false;
                bool flag2 = false;
                // Notes whether any real action besides Hu and Cancel is offered, which decides
                // whether cancelling Hu keeps the other buttons.
                if (this._curlist != null)
                {
                    using (List<GASendPlayActionType>.Enumerator enumerator = this._curlist.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            GASendPlayActionType current = enumerator.Current;
                            if (((current != GASendPlayActionType.None) && (current != GASendPlayActionType.Hu)) && (current != GASendPlayActionType.Cancel))
                            {
                                flag2 = true;
                                break;
                            }
                        }
                    }
                }
                if ((this._curlist.Contains(GASendPlayActionType.Hu) && (type == GASendPlayActionType.Cancel)) && this._zimo.activeInHierarchy)
                {
                    MahjongSoundPlay.Instance.StopZiMoEffectSound();
                }
                // Declining Hu with other actions present hides just the Hu button and its clones,
                // keeps the grid, sends HuCancel and reports the countdown time used, so the
                // player can still pick another action.
                if ((this._curlist.Contains(GASendPlayActionType.Hu) && (type == GASendPlayActionType.Cancel)) && flag2)
                {
                    this._btns[GASendPlayActionType.Hu].gameObject.SetActive(false);
                    this._zimo.gameObject.SetActive(false);
                    this._btn.Find("Grid").gameObject.SetActive(true);
                    using (List<GameObject>.Enumerator enumerator2 = this._gangs.GetEnumerator())
                    {
                        while (enumerator2.MoveNext())
                        {
                            GameObject current = enumerator2.Current;
                            if (current.name.Equals(this._btns[GASendPlayActionType.Hu].name))
                            {
                                current.SetActive(false);
                            }
                        }
                    }
                    this._gproxy.Func_HideHuEffect();
                    if (this.sendAction != null)
                    {
                        this.sendAction(GASendPlayActionType.HuCancel, strArray[1]);
                    }
                    this._gproxy.Func_DealHuJCmd((this._progressFire != null) ? this._progressFire.UseTime : 0);
                }
                else if (this.sendAction != null)
                {
                    bool flag3 = (this._gproxy.GetHandCardCount % 3) == 2;
                    if ((type == GASendPlayActionType.Cancel) && !flag3)
                    {
                        this.Func_StopTime();
                        this.Func_StopStoreTime();
                    }
                    // Any non-cancel action, and a cancel outside the discard phase, stops both
                    // countdowns and is sent; every action except Hu then refreshes the look-ting
                    // button.
                    if ((type != GASendPlayActionType.Cancel) || !flag3)
                    {
                        this.Func_StopTime();
                        this.Func_StopStoreTime();
                        this.sendAction(type, strArray[1]);
                        if (type != GASendPlayActionType.Hu)
                        {
                            this.Func_ShowLookTing();
                        }
                    }
                    else if (flag3 && (type == GASendPlayActionType.Cancel))
                    {
                        if (this._curlist.Contains(GASendPlayActionType.Hu))
                        {
                            this.sendAction(type, strArray[1]);
                            this._gproxy.Func_DealHuJCmd((this._progressFire != null) ? this._progressFire.UseTime : 0);
                        }
                        else
                        {
                            if (this._curlist.Contains(GASendPlayActionType.Gang) || this._curlist.Contains(GASendPlayActionType.GangZa))
                            {
                                this._gproxy.DealSendCard();
                            }
                            if (this._curlist.Contains(GASendPlayActionType.Bian) || this._curlist.Contains(GASendPlayActionType.Zuan))
                            {
                                flag = true;
                            }
                        }
                    }
                    this.Func_HideButtons();
                    this._curlist.Clear();
                    if (flag)
                    {
                        this._gproxy.Func_DealSendTingCard();
                    }
                }
            }
        }

        /// <summary>
        /// Hides the button panel, the grid and every template, destroys all clones and turns off
        /// the play and self-draw effects. It is skipped before the view exists.
        /// </summary>
        [Hotfix]
        public void Func_HideButtons()
        {
            if (this._view != null)
            {
                this._btn.gameObject.SetActive(false);
                this._btn.Find("Grid").gameObject.SetActive(false);
                foreach (GASendPlayActionType key in this._btns.Keys)
                {
                    this._btns[key].gameObject.SetActive(false);
                }
                if (this._gangs != null)
                {
                    foreach (GameObject gang in this._gangs)
                    {
                        UnityEngine.Object.DestroyImmediate(gang);
                    }
                }
                this._effect.SetActive(false);
                this._zimo.SetActive(false);
                this._btns[GASendPlayActionType.Hu].Find("zimo_effect").gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Forgets the last discard and destroys the meld clone in down slots "1" to "10", stopping
        /// at the first slot that does not exist.
        /// </summary>
        private void ClearDownCards()
        {
            this._curCard = null;
            for (int i = 1; i < 11; i++)
            {
                Transform transform = this._down.Find(i.ToString());
                if (transform != null)
                {
                    if (transform.childCount != 0)
                    {
                        UnityEngine.Object.DestroyImmediate(transform.GetChild(0).gameObject);
                    }
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Starts the main countdown for tTime, which must be positive. The store countdowns are
        /// hidden first, so only one kind of bar runs.
        /// </summary>
        [Hotfix]
        public void Func_StartTime(int tTime)
        {
            if (this._view != null)
            {
                if (tTime > 0)
                {
                    this.Func_StopStoreTime();
                    this._start = true;
                    this._progressFire.SetTime(tTime);
                    this._progressFire.transform.parent.gameObject.SetActive(true);
                }
            }
        }

        [Hotfix]
        public void Func_StopTime()
        {
            if (this._view != null)
            {
                this._progressFire.transform.parent.gameObject.SetActive(false);
                this._start = false;
            }
        }

        /// <summary>
        /// Starts a store countdown for a positive tTime and stops the main bar. Seat 0 uses the
        /// blue bar, with the fifteenth play-time setting as its second parameter. Seats 1 to 3
        /// each get an AutoControlProgress on their label, added once, whose value updates flow
        /// through RefreshOhterProgressVal. Each bar is hidden before setup and shown after it.
        /// </summary>
        [Hotfix]
        public void Func_StartStoreTime(int tTime, int seat)
        {
            if (this._view != null)
            {
                if (tTime > 0)
                {
                    this.Func_StopTime();
                    if (seat == 0)
                    {
                        this._blueProgressFire.transform.parent.gameObject.SetActive(false);
                        this._blueProgressFire.SetTime(tTime, RenvoVio.BaseCom.GameBoard.play_time_setting[15]);
                        this._blueProgressFire.refreshCallBack = new System.Action<int>(this.RefreshProgressVal);
                        this._blueProgressFire.transform.parent.gameObject.SetActive(true);
                    }
                    else
                    {
                        this.storeLabels[seat].transform.parent.gameObject.SetActive(false);
                        AutoControlProgress progress = this.storeLabels[seat].GetComponent<AutoControlProgress>();
                        if (progress == null)
                        {
                            progress = this.storeLabels[seat].gameObject.AddComponent<AutoControlProgress>();
                        }
                        progress.Seat = seat;
                        progress.root = this.storeLabels[seat].transform.parent.gameObject;
                        progress.SetTime(tTime);
                        progress.refreshOtherCallBack = new System.Action<int, int>(this.RefreshOhterProgressVal);
                        this.storeLabels[seat].transform.parent.gameObject.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// Writes a store countdown's current value into its seat label, skipping the null slot 0.
        /// </summary>
        private void RefreshOhterProgressVal(int seat, int val)
        {
            if ((this.storeLabels != null) && (this.storeLabels[seat] != null))
            {
                this.storeLabels[seat].text = val.ToString();
            }
        }

        private void RefreshProgressVal(int val)
        {
            if (this._blueProgressLabel != null)
            {
                this._blueProgressLabel.text = val.ToString();
            }
        }

        /// <summary>
        /// Hides the blue bar and the three seat bars, starting at index 1 because slot 0 is null.
        /// </summary>
        [Hotfix]
        public void Func_StopStoreTime()
        {
            if (this._view != null)
            {
                this._blueProgressFire.transform.parent.gameObject.SetActive(false);
                for (int i = 1; i < this.storeLabels.Length; i++)
                {
                    this.storeLabels[i].transform.parent.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Plays the cancel panel's slide and turns auto play off once it finishes.
        /// </summary>
        private void CancleAutoBtnComplete(GameObject g)
        {
            GameObject go = this._auto.transform.Find("Container").gameObject;
            TweenPosition component = go.GetComponent<TweenPosition>();
            component.tweenFactor = 0f;
            EventDelegate.Add(component.onFinished, new EventDelegate.Callback(this.CancelAuto), true);
            component.PlayForward();
        }

        /// <summary>
        /// Rewinds the slide and restores the container anchors to 10 and 110, so the panel
        /// reappears in its resting place next time. It then hides the panel and notifies
        /// cancelAuto.
        /// </summary>
        private void CancelAuto()
        {
            this._auto.transform.Find("Container").GetComponent<TweenPosition>().ResetToBeginning();
            UIWidget component = this._auto.transform.Find("Container").GetComponent<UIWidget>();
            component.bottomAnchor.absolute = 10;
            component.topAnchor.absolute = 110;
            this._auto.gameObject.SetActive(false);
            if (this.cancelAuto != null)
            {
                this.cancelAuto();
            }
        }

        /// <summary>
        /// Enters the ting layout when the number of visible tiles is in the discard phase. It
        /// builds one prompt panel per candidate discard. With one prompt, or two prompts of fewer
        /// than five winning tiles each, panels sit above their tiles in a compact row, and two
        /// panels are spread apart and kept within x -543..484. Otherwise the wide layout from
        /// Func_InitTingPosition is used.
        /// </summary>
        [Hotfix]
        public virtual void Func_TingCard()
        {
            int num = 0;
            foreach (Transform cardTran in this._card)
            {
                if (cardTran.gameObject.activeSelf)
                {
                    num++;
                }
            }
            if ((num % 3) == 2)
            {
                this._cancelTing.gameObject.SetActive(false);
                List<TingPrompt> tingPromptList = TingPromptList.GetTingPromptList();
                if (tingPromptList != null)
                {
                    this._ting.gameObject.SetActive(true);
                    if (this._gTing == null)
                    {
                        this._gTing = new Dictionary<string, GameObject>();
                    }
                    else
                    {
                        this._gTing.Clear();
                    }
                    if (this._fans == null)
                    {
                        this._fans = new Dictionary<string, string>();
                        this._huCount = new Dictionary<string, string>();
                    }
                    else
                    {
                        this._fans.Clear();
                        this._huCount.Clear();
                    }
                    float num2 = 0f;
                    // Compact layout test, repeated in Func_InitTingPosition and Func_CreateLine
                    // so all three agree on where panels go.
                    if ((tingPromptList.Count == 1) || (((tingPromptList.Count == 2) && (tingPromptList[0].hucard_list.Count < 5)) && (tingPromptList[1].hucard_list.Count < 5)))
                    {
                        num2 = this.Func_InitTingItem(true);
                        if (tingPromptList.Count == 1)
                        {
                            this.Func_InitTingPosition();
                        }
                        else
                        {
                            List<string> list = new List<string>();
                            using (IEnumerator<UISprite> enumerator3 = this._spritefgs.Values.GetEnumerator())
                            {
                                while (enumerator3.MoveNext())
                                {
                                    UISprite current = enumerator3.Current;
                                    if (!current.gameObject.activeInHierarchy)
                                    {
                                        continue;
                                    }
                                    string spriteName = current.spriteName;
                                    // Tiles that are not candidate discards are greyed and lose
                                    // their arrow.
                                    if (!this._gTing.ContainsKey(spriteName))
                                    {
                                        current.color = this._notClick;
                                        this._spritebgs[current.transform.parent.name].color = this._notClick;
                                        this._spritebgs[current.transform.parent.name].transform.Find("arrow_effect").gameObject.SetActive(false);
                                    }
                                    else
                                    {
                                        this._spritebgs[current.transform.parent.name].transform.Find("arrow_effect").gameObject.SetActive(true);
                                        this._spritebgs[current.transform.parent.name].transform.Find("arrow_effect/item").gameObject.SetActive(true);
                                        // Among equal candidates, a tile is greyed when the next
                                        // slot or the drawn slot holds the same face, so the arrow
                                        // stays on one copy: the rightmost of adjacent duplicates,
                                        // or the drawn tile.
                                        int num5 = Convert.ToInt32(current.parent.name) + 1;
                                        if (num5 <= PelleVex.Constant.MAXCOUNT)
                                        {
                                            if (this._spritefgs[num5.ToString()].spriteName.Equals(current.spriteName) || this._spritefgs[PelleVex.Constant.MAXCOUNT.ToString()].spriteName.Equals(current.spriteName))
                                            {
                                                current.color = this._notClick;
                                                this._spritebgs[current.transform.parent.name].color = this._notClick;
                                                this._spritebgs[current.transform.parent.name].transform.Find("arrow_effect").gameObject.SetActive(false);
                                            }
                                        }
                                    }
                                    // list collects each distinct candidate face once, and each
                                    // panel is first centred over the tile being visited, so the
                                    // later of equal tiles sets the position.
                                    if (this._gTing.ContainsKey(spriteName))
                                    {
                                        if (!list.Contains(spriteName))
                                        {
                                            list.Add(spriteName);
                                        }
                                        Vector3 localPosition = current.transform.parent.localPosition;
                                        float x = localPosition.x;
                                        GameObject obj2 = this._gTing[spriteName];
                                        Vector3 vector2 = obj2.transform.localPosition;
                                        obj2.transform.localPosition = new Vector3(x, vector2.y, vector2.z);
                                        this.Func_CreateLine(current.transform.parent, obj2.transform);
                                    }
                                    if ((this._fans != null) && this._fans.ContainsKey(spriteName))
                                    {
                                        UILabel label = this._spritebgs[current.parent.name].transform.Find("arrow_effect/item/Label_fan").GetComponent<UILabel>();
                                        label.text = this._fans[spriteName] + "番";
                                        UILabel label2 = this._spritebgs[current.parent.name].transform.Find("arrow_effect/item/Label_zhang").GetComponent<UILabel>();
                                        label2.text = "胡" + this._huCount[spriteName] + "张";
                                    }
                                }
                            }
                            // The two compact panels need their centres at least num2 apart (the
                            // sum of their half widths). num6 is the first centre minus the
                            // second.
                            Vector3 vector3 = this._gTing[list[0]].transform.localPosition;
                            Vector3 vector4 = this._gTing[list[1]].transform.localPosition;
                            float num6 = vector3.x - vector4.x;
                            int width = 0;
                            // First panel left of the second. If they overlap, the second is
                            // pushed right by the overlap and the pair is then shifted together to
                            // fit the left bound -543 or the right bound 484. For example, num2
                            // 150 with centres -100 and -20 gives an overlap of 70, moving the
                            // second to 50.
                            if (num6 <= 0f)
                            {
                                float num8 = (num6 * -1f) - num2;
                                if (num8 <= 0f)
                                {
                                    vector4.x += num8 * -1f;
                                    if (vector3.x < 0f)
                                    {
                                        width = this._gTing[list[0]].transform.Find("bg1(Clone)").GetComponent<UISprite>().width;
                                        float num10 = (vector3.x - (width / 2)) - -543f;
                                        if (num10 < 0f)
                                        {
                                            vector3.x -= num10;
                                            vector4.x -= num10;
                                        }
                                    }
                                    else
                                    {
                                        width = this._gTing[list[1]].transform.Find("bg1(Clone)").GetComponent<UISprite>().width;
                                        float num11 = (vector4.x + (width / 2)) - 484f;
                                        if (num11 > 0f)
                                        {
                                            vector3.x -= num11;
                                            vector4.x -= num11;
                                        }
                                    }
                                }
                                else
                                {
                                    // Already apart: each panel is clamped to its own bound, and
                                    // if the clamp created an overlap, the panel that was not
                                    // clamped against the left bound moves away by the overlap.
                                    bool flag2 = false;
                                    width = this._gTing[list[0]].transform.Find("bg1(Clone)").GetComponent<UISprite>().width;
                                    float num12 = (vector3.x - (width / 2)) - -543f;
                                    if (num12 < 0f)
                                    {
                                        vector3.x -= num12;
                                        flag2 = true;
                                    }
                                    width = this._gTing[list[1]].transform.Find("bg1(Clone)").GetComponent<UISprite>().width;
                                    num12 = (vector4.x + (width / 2)) - 484f;
                                    if (num12 > 0f)
                                    {
                                        vector4.x -= num12;
                                    }
                                    num6 = vector3.x - vector4.x;
                                    num8 = (num6 * -1f) - num2;
                                    if (num8 <= 0f)
                                    {
                                        if (flag2)
                                        {
                                            vector4.x += num8 * -1f;
                                        }
                                        else
                                        {
                                            vector3.x += num8;
                                        }
                                    }
                                }
                                this._gTing[list[0]].transform.localPosition = vector3;
                                this.Func_CreateLine(this.Func_GetCardTransform(list[0]), this._gTing[list[0]].transform);
                                this._gTing[list[1]].transform.localPosition = vector4;
                                this.Func_CreateLine(this.Func_GetCardTransform(list[1]), this._gTing[list[1]].transform);
                            }
                            else
                            {
                                float num13 = num6 - num2;
                                if (num13 <= 0f)
                                {
                                    vector3.x += num13 * -1f;
                                    if (vector4.x < 0f)
                                    {
                                        width = this._gTing[list[1]].transform.Find("bg1(Clone)").GetComponent<UISprite>().width;
                                        float num15 = (vector4.x - (width / 2)) - -543f;
                                        if (num15 < 0f)
                                        {
                                            vector3.x -= num15;
                                            vector4.x -= num15;
                                        }
                                    }
                                    else
                                    {
                                        width = this._gTing[list[0]].transform.Find("bg1(Clone)").GetComponent<UISprite>().width;
                                        float num16 = (vector3.x + (width / 2)) - 484f;
                                        if (num16 > 0f)
                                        {
                                            vector3.x -= num16;
                                            vector4.x -= num16;
                                        }
                                    }
                                }
                                else
                                {
                                    bool flag3 = false;
                                    width = this._gTing[list[1]].transform.Find("bg1(Clone)").GetComponent<UISprite>().width;
                                    float num17 = (vector4.x - (width / 2)) - -543f;
                                    if (num17 < 0f)
                                    {
                                        vector4.x -= num17;
                                        flag3 = true;
                                    }
                                    width = this._gTing[list[0]].transform.Find("bg1(Clone)").GetComponent<UISprite>().width;
                                    num17 = (vector3.x + (width / 2)) - 484f;
                                    if (num17 > 0f)
                                    {
                                        vector3.x -= num17;
                                    }
                                    num6 = vector3.x - vector4.x;
                                    num13 = num6 - num2;
                                    if (num13 <= 0f)
                                    {
                                        if (flag3)
                                        {
                                            vector3.x += num13 * -1f;
                                        }
                                        else
                                        {
                                            vector4.x += num13;
                                        }
                                    }
                                }
                                this._gTing[list[0]].transform.localPosition = vector3;
                                this.Func_CreateLine(this.Func_GetCardTransform(list[0]), this._gTing[list[0]].transform);
                                this._gTing[list[1]].transform.localPosition = vector4;
                                this.Func_CreateLine(this.Func_GetCardTransform(list[1]), this._gTing[list[1]].transform);
                            }
                        }
                    }
                    else
                    {
                        this.Func_InitTingItem(false);
                        this._ting.gameObject.SetActive(true);
                        this.Func_InitTingPosition();
                    }
                }
            }
        }

        /// <summary>
        /// Builds one hidden panel per ting prompt under _ting, named by the discard's card value,
        /// and fills _gTing, _fans and _huCount, which use Add, so each discard value must be
        /// distinct. A panel is 63 + 54n + 20(n-1) wide for n winning tiles; n = 3 gives 265. It
        /// returns the sum of all half widths, truncated, which is the spacing used by
        /// Func_TingCard.
        /// </summary>
        [Hotfix]
        protected int Func_InitTingItem(bool defShow = false)
        {
            float num = 0f;
            List<TingPrompt> tingPromptList = TingPromptList.GetTingPromptList();
            for (int i = 0; i < tingPromptList.Count; i++)
            {
                TingPrompt item = tingPromptList[i];
                float num3 = 63 + (54 * item.hucard_list.Count) + (20 * (item.hucard_list.Count - 1));
                num += num3 / 2f;
                GameObject go = new GameObject();
                Transform transform = go.transform;
                transform.parent = this._ting;
                transform.localPosition = Vector3.zero;
                transform.localRotation = Quaternion.identity;
                transform.localScale = Vector3.one;
                go.layer = this._ting.gameObject.layer;
                go.name = item.playout_card.GetValue();
                GameObject go2 = NGUITools.AddChild(go, this._bgTing.gameObject);
                UISprite component = go2.GetComponent<UISprite>();
                component.width = (int)num3;
                int num4 = 0;
                for (int j = 0; j < item.hucard_list.Count; j++)
                {
                    HuCardItem item2 = item.hucard_list[j];
                    GameObject obj3 = NGUITools.AddChild(go2, this._itemTing.gameObject);
                    obj3.SetActive(true);
                    UISprite sprite2 = obj3.transform.Find("bg").GetComponent<UISprite>();
                    // A winning tile with none left is drawn at half opacity and marked with its
                    // "X".
                    sprite2.alpha = (item2.leftcard_num == 0) ? 0.5f : 1f;
                    UISprite sprite = obj3.transform.Find("Sprite").GetComponent<UISprite>();
                    sprite.alpha = (item2.leftcard_num == 0) ? 0.5f : 1f;
                    sprite.spriteName = item2.hu_card.GetValue();
                    UILabel label2 = obj3.transform.Find("Label_fan").GetComponent<UILabel>();
                    label2.text = item2.fan_count.ToString() + "番";
                    UILabel label = obj3.transform.Find("Label_zhang").GetComponent<UILabel>();
                    label.text = item2.leftcard_num.ToString() + "张";
                    obj3.transform.Find("X").gameObject.SetActive(item2.leftcard_num == 0);
                    // The highest fan across a prompt's winning tiles becomes the discard's fan
                    // label; the sum of remaining counts becomes its tile count.
                    if (item2.fan_count > num4)
                    {
                        num4 = item2.fan_count;
                    }
                }
                this._fans.Add(item.playout_card.GetValue(), num4.ToString());
                int num6 = 0;
                using (List<HuCardItem>.Enumerator enumerator = item.hucard_list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        HuCardItem current = enumerator.Current;
                        num6 += current.leftcard_num;
                    }
                }
                this._huCount.Add(item.playout_card.GetValue(), num6.ToString());
                go2.SetActive(true);
                go.SetActive(false);
                this._gTing.Add(go.name, go);
            }
            return (int)num;
        }

        /// <summary>
        /// Wide layout: it greys non-candidates, arrows and labels candidates with their best fan
        /// and winning tile count, greys a candidate whose next slot holds the same face, and
        /// positions each candidate's panel over it.
        /// </summary>
        [Hotfix]
        protected void Func_InitTingPosition()
        {
            List<TingPrompt> tingPromptList = TingPromptList.GetTingPromptList();
            using (IEnumerator<UISprite> enumerator = this._spritefgs.Values.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    UISprite current = enumerator.Current;
                    if (!current.gameObject.activeInHierarchy)
                    {
                        continue;
                    }
                    string spriteName = current.spriteName;
                    if (!this._gTing.ContainsKey(spriteName))
                    {
                        current.color = this._notClick;
                        this._spritebgs[current.transform.parent.name].color = this._notClick;
                        this._spritebgs[current.transform.parent.name].transform.Find("arrow_effect").gameObject.SetActive(false);
                    }
                    else
                    {
                        if ((tingPromptList.Count == 1) || (((tingPromptList.Count == 2) && (tingPromptList[0].hucard_list.Count < 5)) && (tingPromptList[1].hucard_list.Count < 5)))
                        {
                            this._spritebgs[current.transform.parent.name].transform.Find("arrow_effect").gameObject.SetActive(true);
                            this._spritebgs[current.transform.parent.name].transform.Find("arrow_effect/item").gameObject.SetActive(true);
                        }
                        else
                        {
                            this._spritebgs[current.transform.parent.name].transform.Find("arrow_effect").gameObject.SetActive(true);
                            this._spritebgs[current.transform.parent.name].transform.Find("arrow_effect/item").gameObject.SetActive(true);
                        }
                        if ((this._fans != null) && this._fans.ContainsKey(spriteName))
                        {
                            UILabel label = this._spritebgs[current.parent.name].transform.Find("arrow_effect/item/Label_fan").GetComponent<UILabel>();
                            label.text = this._fans[spriteName] + "番";
                            UILabel label2 = this._spritebgs[current.parent.name].transform.Find("arrow_effect/item/Label_zhang").GetComponent<UILabel>();
                            label2.text = "胡" + this._huCount[spriteName] + "张";
                        }
                        int num = Convert.ToInt32(current.parent.name) + 1;
                        if ((num <= PelleVex.Constant.MAXCOUNT) && this._spritefgs[num.ToString()].spriteName.Equals(current.spriteName))
                        {
                            current.color = this._notClick;
                            this._spritebgs[current.transform.parent.name].color = this._notClick;
                            this._spritebgs[current.transform.parent.name].transform.Find("arrow_effect").gameObject.SetActive(false);
                        }
                    }
                    if (this._gTing.ContainsKey(spriteName))
                    {
                        this.Func_InitTingPosition(current.transform.parent, spriteName);
                    }
                }
            }
        }

        /// <summary>
        /// Centres the named panel over the tile, then clamps it so half its width stays inside x
        /// -543..484, and rebuilds its line. For example, a tile at 450 with a 200-wide panel gives
        /// 450 + 100 - 484 = 66 over the bound, so the panel moves to 384.
        /// </summary>
        [Hotfix]
        protected void Func_InitTingPosition(Transform tIndex, string name)
        {
            Vector3 localPosition = tIndex.localPosition;
            float x = localPosition.x;
            GameObject obj2 = this._gTing[name];
            Vector3 vector2 = obj2.transform.localPosition;
            int width = obj2.transform.Find("bg1(Clone)").GetComponent<UISprite>().width;
            if (x < 0f)
            {
                float num2 = (x - (width / 2)) - -543f;
                if (num2 < 0f)
                {
                    x -= num2;
                }
            }
            else
            {
                float num3 = (x + (width / 2)) - 484f;
                if (num3 > 0f)
                {
                    x -= num3;
                }
            }
            obj2.transform.localPosition = new Vector3(x, vector2.y, vector2.z);
            this.Func_CreateLine(tIndex, this._gTing[name].transform);
        }

        /// <summary>
        /// Switches the auto-play overlay. Under auto play, the main countdown panel is made
        /// transparent instead of hidden, and raised tiles are lowered with the last one set as
        /// NGUI's selected object. Each call takes 2 s off a running countdown. When actions are
        /// offered, the button panel is hidden under auto play and shown again when it ends.
        /// </summary>
        [Hotfix]
        public void Func_SetAutoActivate(bool flag)
        {
            if (this._view != null)
            {
                this._autoState = flag;
                this._auto.SetActive(flag);
                this._progressFire.transform.parent.GetComponent<UIPanel>().alpha = flag ? 0 : 1;
                if (this._progressFire.time > 0f)
                {
                    this._progressFire.time -= 2f;
                }
                if (flag)
                {
                    using (IEnumerator<UIToggle> enumerator = this._cardToggles.Values.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            UIToggle current = enumerator.Current;
                            if (current.value)
                            {
                                UICamera.selectedObject = current.gameObject;
                                this.Func_ResetTween(current.gameObject, false);
                            }
                        }
                    }
                }
                if ((this._curlist != null) && (this._curlist.Count != 0))
                {
                    this._btn.gameObject.SetActive(!flag);
                }
            }
        }

        [Hotfix]
        public void Func_DiEffectActive(bool flag)
        {
            this._di.SetActive(flag);
        }

        /// <summary>
        /// Press-and-hold tooltip on the look-ting button: pressing lists the winning tiles for the
        /// current ting, and releasing hides the list. It is shown only while the proxy reports a
        /// real ting; otherwise the whole button is hidden.
        /// </summary>
        protected void OnToolTip(GameObject goLook, bool flag)
        {
            Transform transform;
            List<HuCardItem> huPromptList;
            if (this._view == null)
            {
                return;
            }
            this._cancelTing.Find("item").gameObject.SetActive(flag);
            if (!flag)
            {
                return;
            }
            if (!this._gproxy.IsRealTing)
            {
                this._cancelTing.gameObject.SetActive(false);
                return;
            }
            huPromptList = TingPromptList.GetHuPromptList();
            if (huPromptList == null)
            {
                return;
            }
            transform = this._cancelTing.Find("item");
            transform.gameObject.SetActive(false);
            if (transform.childCount > 0)
            {
                int index = 0;
                while (index < transform.childCount)
                {
                    UnityEngine.Object.DestroyImmediate(transform.GetChild(0).gameObject);
                    index++;
                }
            }
            // The list width is 60 + 54n + 20(n-1). Its background is placed at half that width,
            // so the list grows to the right of the item anchor.
            float width = 60 + (54 * huPromptList.Count) + (20 * (huPromptList.Count - 1));
            GameObject go = NGUITools.AddChild(transform.gameObject, this._bgTing.gameObject);
            UISprite component = go.GetComponent<UISprite>();
            component.width = (int)width;
            go.transform.localPosition = new Vector3(width / 2f, 0f, 0f);
            for (int i = 0; i < huPromptList.Count; i++)
            {
                HuCardItem item = huPromptList[i];
                GameObject obj4 = NGUITools.AddChild(go, this._itemTing.gameObject);
                obj4.SetActive(true);
                UISprite sprite = obj4.transform.Find("Sprite").GetComponent<UISprite>();
                sprite.spriteName = item.hu_card.GetValue();
                UILabel label2 = obj4.transform.Find("Label_fan").GetComponent<UILabel>();
                label2.text = item.fan_count.ToString() + "番";
                UILabel label = obj4.transform.Find("Label_zhang").GetComponent<UILabel>();
                label.text = item.leftcard_num.ToString() + "张";
                obj4.transform.Find("X").gameObject.SetActive(item.leftcard_num == 0);
                UISprite sprite2 = obj4.transform.Find("bg").GetComponent<UISprite>();
                sprite2.alpha = (item.leftcard_num == 0) ? 0.5f : 1f;
                sprite.alpha = (item.leftcard_num == 0) ? 0.5f : 1f;
                go.SetActive(true);
            }
            transform.gameObject.SetActive(true);
        }

        private void CancelTing(GameObject go)
        {
            this.HideCancleTing();
        }

        /// <summary>
        /// Toggles the play effect off and on so it restarts from the beginning, alongside the
        /// used-card sound.
        /// </summary>
        [Hotfix]
        public void Func_EffectCard()
        {
            MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.UsedCard);
            this._effect.SetActive(false);
            this._effect.SetActive(true);
        }

        /// <summary>
        /// Leaves ting mode: it destroys every prompt panel and whitens slots "1" to "14", clearing
        /// their arrows. It does nothing when ting mode is not active.
        /// </summary>
        [Hotfix]
        public void Func_CancelTing()
        {
            if (this._isTing)
            {
                this._isTing = false;
                this._ting.gameObject.SetActive(false);
                if (this._gTing != null)
                {
                    foreach (GameObject tingGo in this._gTing.Values)
                    {
                        UnityEngine.Object.DestroyImmediate(tingGo);
                    }
                }
                for (int i = 1; i < 15; i++)
                {
                    this._spritefgs[i.ToString()].color = Color.white;
                    this._spritebgs[i.ToString()].color = Color.white;
                    this._spritebgs[i.ToString()].transform.Find("arrow_effect").gameObject.SetActive(false);
                }
                this._itemTing.gameObject.SetActive(false);
            }
        }

        [Hotfix]
        public void HideCancleTing()
        {
            this._cancelTing.gameObject.SetActive(false);
        }

        /// <summary>
        /// Resets the view for the end of a round: flags back to defaults, buttons, ting, effects
        /// and alerts hidden, every slot fully reset including the drawn slot, and pending alert
        /// clones destroyed. The next Func_ShowUI therefore deals with the animation again.
        /// </summary>
        [Hotfix]
        public void Func_Hide()
        {
            if (this._view != null)
            {
                this._isUpdateCard = false;
                this._isShowTingEffect = false;
                if (this._di != null)
                {
                    this._di.SetActive(false);
                    this._ting.gameObject.SetActive(false);
                    this._effect.SetActive(false);
                    this.Func_HideButtons();
                    this.Func_CancelTing();
                    this._btn.gameObject.SetActive(false);
                    this._cancelTing.gameObject.SetActive(false);
                    this._guanghuan.SetActive(false);
                    this._notPlayEffect = false;
                    this._canPlayCurCard = true;
                    using (IEnumerator<UISprite> enumerator = this._spritebgs.Values.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            UISprite current = enumerator.Current;
                            this.Func_ResetTween(current.gameObject, true);
                            current.transform.Find("huaguo_effect").gameObject.SetActive(false);
                        }
                    }
                    this._view.transform.Find("Panel").gameObject.SetActive(false);
                }
                this._view.transform.Find("Panel_btn").gameObject.SetActive(false);
                if (this._curlist != null)
                {
                    this._curlist.Clear();
                }
                this._alert = this._view.transform.Find("Panel_alert");
                if (this._alert.Find("tingalert") != null)
                {
                    UnityEngine.Object.DestroyImmediate(this._alert.Find("tingalert").gameObject);
                }
                this._alert.gameObject.SetActive(false);
                this._progressFire.transform.parent.gameObject.SetActive(false);
                if ((this.waitForDel != null) && (this.waitForDel.Count > 0))
                {
                    using (List<GameObject>.Enumerator enumerator2 = this.waitForDel.GetEnumerator())
                    {
                        while (enumerator2.MoveNext())
                        {
                            UnityEngine.Object.DestroyImmediate(enumerator2.Current);
                        }
                    }
                    this.waitForDel.Clear();
                }
            }
        }

        /// <summary>
        /// Setting false captures the proxy's current card as the restricted face; setting true
        /// lifts the restriction and forgets the face.
        /// </summary>
        public bool CanPlayCurCard
        {
            [Hotfix]
            get
            {
                return this._canPlayCurCard;
            }
            [Hotfix]
            set
            {
                this._canPlayCurCard = value;
                if (value)
                {
                    this._canPlayCurCardID = string.Empty;
                }
                else
                {
                    this._canPlayCurCardID = this._gproxy.CurCard;
                }
            }
        }

        /// <summary>
        /// Builds or updates the triangle joining a prompt panel to its tile. The two base corners
        /// sit 14 above the panel's lower edge at ±width/8 of the tile's width, and the apex sits
        /// 10 + y above the tile's top. y is 20, or 33 when the tile is NGUI's selected object,
        /// which also snaps the panel to y 0 (compact) or 80 (wide). The mesh is drawn in _tingLine
        /// colour at render queue 2900.
        /// </summary>
        [Hotfix]
        protected GameObject Func_CreateLine(Transform card, Transform root)
        {
            int y = 20;
            if ((UICamera.selectedObject != null) && UICamera.selectedObject.name.Equals(card.name))
            {
                List<TingPrompt> tingPromptList = TingPromptList.GetTingPromptList();
                if (tingPromptList == null)
                {
                    return null;
                }
                if ((tingPromptList.Count == 1) || (((tingPromptList.Count == 2) && (tingPromptList[0].hucard_list.Count < 5)) && (tingPromptList[1].hucard_list.Count < 5)))
                {
                    y = 33;
                    Vector3 vector1 = root.localPosition;
                    root.localPosition = new Vector3(vector1.x, 0f, 0f);
                }
                else
                {
                    y = 33;
                    Vector3 vector2 = root.localPosition;
                    root.localPosition = new Vector3(vector2.x, 80f, 0f);
                }
            }
            Vector3[] vertices = new Vector3[3];
            Vector3 vector3 = root.localPosition;
            Vector3 localPosition = card.localPosition;
            int height = root.Find("bg1(Clone)").GetComponent<UISprite>().height;
            int width = card.GetComponent<UISprite>().width;
            int num4 = card.GetComponent<UISprite>().height;
            vertices[0] = new Vector3((vector3.x - (width / 8)), (vector3.y - (height / 2)) + 14f, vector3.z);
            vertices[1] = new Vector3((vector3.x + (width / 8)), (vector3.y - (height / 2)) + 14f, vector3.z);
            vertices[2] = new Vector3(localPosition.x, (localPosition.y + (num4 / 2)) + 10f + y, localPosition.z);
            Transform transform = root.Find("line");
            UITexture component = this._ting.Find("Texture").GetComponent<UITexture>();
            GameObject gameObject = null;
            if (transform == null)
            {
                gameObject = new GameObject();
                gameObject.name = "line";
                // The line is a child of the panel offset by minus the panel's position, so
                // vertices given in the panel's parent space land at the right place.
                gameObject.transform.parent = root;
                Transform transform2 = gameObject.transform;
                Vector3 vector5 = root.localPosition;
                float num5 = -vector5.x;
                vector5 = root.localPosition;
                float num6 = -vector5.y;
                vector5 = root.localPosition;
                transform2.localPosition = new Vector3(num5, num6, vector5.z);
                gameObject.transform.localScale = Vector3.one;
                Mesh mesh = gameObject.AddComponent<MeshFilter>().mesh;
                Material material = gameObject.AddComponent<MeshRenderer>().material;
                gameObject.GetComponent<MeshRenderer>().receiveShadows = false;
                gameObject.GetComponent<MeshRenderer>().castShadows = false;
                material.shader = component.shader;
                material.mainTexture = component.mainTexture;
                material.color = this._tingLine;
                gameObject.layer = root.gameObject.layer;
                int[] triangles = new int[] { 0, 1, 2 };
                mesh.vertices = vertices;
                mesh.triangles = triangles;
                MaterialRenderQuene quene = gameObject.AddComponent<MaterialRenderQuene>();
                quene.RenderQuene = 2900;
                // The line object is toggled off and on so its renderer starts fresh with the new
                // mesh.
                gameObject.gameObject.SetActive(false);
                gameObject.gameObject.SetActive(true);
                return gameObject;
            }
            gameObject = transform.gameObject;
            Mesh mesh2 = gameObject.GetComponent<MeshFilter>().mesh;
            int[] numArray2 = new int[] { 0, 1, 2 };
            mesh2.vertices = vertices;
            mesh2.triangles = numArray2;
            Vector3 vector8 = root.localPosition;
            float num8 = -vector8.x;
            Vector3 vector9 = root.localPosition;
            float num9 = -vector9.y;
            vector9 = root.localPosition;
            Vector3 linePosition = new Vector3(num8, num9, vector9.z);
            gameObject.transform.localPosition = linePosition;
            return gameObject;
        }

        /// <summary>
        /// Returns the slot of the last visible tile whose face matches, since the loop keeps
        /// overwriting; null when none matches.
        /// </summary>
        [Hotfix]
        protected Transform Func_GetCardTransform(string name)
        {
            Transform transform = null;
            using (IEnumerator<UISprite> enumerator = this._spritefgs.Values.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    UISprite current = enumerator.Current;
                    if (current.gameObject.activeInHierarchy && current.spriteName.Equals(name))
                    {
                        transform = current.transform.parent;
                    }
                }
            }
            return transform;
        }

        public void UpdatePlayTime()
        {
        }

        private void Card_Click(GameObject g)
        {
            MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.Card);
        }

        /// <summary>
        /// Lowers every raised tile. In ting mode, each visible white tile gets its arrow back and
        /// its own prompt panel hidden.
        /// </summary>
        [Hotfix]
        protected void CardDown(GameObject go)
        {
            using (IEnumerator<UISprite> enumerator = this._spritebgs.Values.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    UIToggle toggle = this._cardToggles[enumerator.Current.gameObject];
                    if (toggle.value)
                    {
                        this.Func_ResetTween(toggle.gameObject, false);
                    }
                    if (this._isTing)
                    {
                        if (!enumerator.Current.gameObject.activeInHierarchy)
                        {
                            continue;
                        }
                        if (enumerator.Current.color == Color.white)
                        {
                            enumerator.Current.transform.Find("arrow_effect").gameObject.SetActive(true);
                            enumerator.Current.transform.Find("arrow_effect/item").gameObject.SetActive(true);
                            string spriteName = enumerator.Current.transform.Find("Sprite").GetComponent<UISprite>().spriteName;
                            this._gTing[spriteName].gameObject.SetActive(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Plays the self-draw effect over the winner's drawn slot. The world position is projected
        /// to the screen by the scene camera and back to world space by the UI camera, which is set
        /// first if NGUI has none. A WinSite of -1 uses the world origin, and a winner missing from
        /// the model skips the effect.
        /// </summary>
        [Hotfix]
        public void Func_ShowZiMoEffect()
        {
            int winSite = this._gproxy.CurInfo.WinSite;
            Vector3 zero = Vector3.zero;
            if (winSite != -1)
            {
                if (!this._gproxy.PlayerModels.ContainsKey((GAPlayerSite)winSite))
                {
                    return;
                }
                zero = this._gproxy.PlayerModels[(GAPlayerSite)winSite].Func_CardPosition(PelleVex.Constant.MAXCOUNT);
            }
            zero = GAGameCamera.InstanceVar.SceneCameraVar.GetComponent<Camera>().WorldToScreenPoint(zero);
            zero.z = 0f;
            if (UICamera.currentCamera == null)
            {
                UICamera.currentCamera = GAGameCamera.InstanceVar.UICameraVar.GetComponent<Camera>();
            }
            Vector3 vector = UICamera.currentCamera.ScreenToWorldPoint(zero);
            Transform transform = this._view.transform.Find("pai_effect");
            transform.position = vector;
            transform.gameObject.SetActive(false);
            transform.gameObject.SetActive(true);
            MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.ZiMoFire);
        }

        [Hotfix]
        public void DealTingRestitution()
        {
            this._isShowTingEffect = true;
        }

        /// <summary>
        /// Under local auto play, selects and discards the drawn tile through the fading click
        /// path, provided that slot is visible.
        /// </summary>
        [Hotfix]
        public void Func_PlayLastCard()
        {
            GameObject gameObject = this._spritebgs[PelleVex.Constant.MAXCOUNT.ToString()].gameObject;
            if (this._gproxy.LocalAutoPlay && gameObject.activeInHierarchy)
            {
                this._selectGo = gameObject;
                this.Func_SendCard(gameObject, false);
            }
        }

        /// <summary>
        /// Restricts discarding of the given face until CanPlayCurCard is set back to true.
        /// </summary>
        [Hotfix]
        public void HaveNotPlayCard(string str)
        {
            this._canPlayCurCard = false;
            this._canPlayCurCardID = str;
        }

        [Hotfix]
        public void Func_FenZhangEffect()
        {
            if (!this._alert.Find("fenzhang").gameObject.activeSelf)
            {
                this._alert.Find("fenzhang").gameObject.SetActive(true);
            }
        }

        private void Func_FenZhangFinish(GameObject go)
        {
            go.SetActive(true);
            if (this.fenzhangEffect != null)
            {
                this.fenzhangEffect();
            }
        }

        /// <summary>
        /// Shows a clone of the "baozhuang" alert that is destroyed after 1.5 s or when Func_Hide
        /// runs.
        /// </summary>
        public void ZhangMaoEffect()
        {
            if (this.waitForDel == null)
            {
                this.waitForDel = new List<GameObject>();
            }
            GameObject item = NGUITools.AddChild(this._alert.gameObject, this._alert.Find("baozhuang").gameObject);
            item.SetActive(true);
            this.waitForDel.Add(item);
            Main.instance.StartCoroutine(this.WaitForDelete(item));
        }

        public void MulitEffect(string weizhi)
        {
        }

        [Hotfix]
        private void Func_FinishMulitEffect()
        {
        }

        /// <summary>
        /// Called by the countdown bars; it hides the buttons only while Hu is offered, so timeouts
        /// with other offers leave them visible.
        /// </summary>
        [Hotfix]
        private void Func_HideHuButton()
        {
            if ((this._curlist != null) && this._curlist.Contains(GASendPlayActionType.Hu))
            {
                this.Func_HideButtons();
            }
        }

        public bool ResetUpdateCard
        {
            [Hotfix]
            get
            {
                return this._isUpdateCard;
            }
            [Hotfix]
            set
            {
                this._isUpdateCard = value;
            }
        }
    }
}
