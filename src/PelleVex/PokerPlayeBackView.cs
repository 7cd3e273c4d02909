/*
 * Replays a recorded card-game round on an NGUI screen, one step at a time. Func_InitView finds
 * the widgets and wires the buttons, slider thumb and guide mask; it must run before the other
 * methods, which read those Transform fields. The position is kept in
 * playBackProxyVar.curStepIndex as the count of steps already shown, so the record drawn is
 * curStepIndex - 1, and -1 means the dealt starting state. NextStep, LastStep, slider release and
 * auto-play all redraw through the same per-step updaters, which read the step list found by
 * video_code and treat an index below zero as a reset.
 */
using VelneRel;
using RenvoVio.BaseCom;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// Base replay view: card layout, labels and step navigation are done here, while the virtual
    /// hooks left empty (table info, player events, special info) are where a derived view can add
    /// its own drawing. The seat-indexed Transform arrays are public and never assigned in this
    /// class, so they must be set, with one entry per seat, before any step is drawn.
    /// </summary>
    public class PokerPlayeBackView : GAViewBase
    {
        //是否检测王三
        public bool Check_ysWangsanVar = false;
        /// <summary>
        /// Shared playback state: step position, total steps, record id and video code all come
        /// from this proxy, so every redraw reads it instead of keeping its own copy.
        /// </summary>
        public PlayBackProxy playBackProxyVar;
        /// <summary>
        /// Root containers and their layout groups, cached by Func_InitView; the four-seat variants
        /// and top_mid are hidden there and nothing in this class shows them again.
        /// </summary>
        protected Transform peopleVar;
        protected Transform handpokerVar;
        protected Transform menuVar;

        protected Transform sendPokerVar;
        protected Transform peopleCenterVar;
        protected Transform peoplerightBottomVar;
        protected Transform peoplerightTopVar;
        protected Transform peopleleftTopVar;
        protected Transform peopleleftBottomVar;
        protected Transform peopleTop_midVar;
        protected Transform peoplerightBottom_fourVar;
        protected Transform peopleleftBottom_fourVar;
        protected Transform peopleCenter_fourVar;
        protected Transform handpokercommonVar;
        protected Transform handpokerFivePeopleVar;
        protected Transform handpokerThreePeopleVar;
        protected Transform handpokerFourPeopleVar;
        protected Transform menuFivePeopleVar;
        protected Transform menuThreePeopleVar;
        protected Transform menuFourPeopleVar;
        protected Transform menuTopVar;
        protected Transform menucenterVar;
        protected Transform menuleftBottomVar;
        protected Transform menurightBottomVar;
        protected Transform sendPokerFivePeopleVar;
        protected Transform sendPokercommonVar;
        protected Transform sendPokerThreePeopleVar;
        protected Transform sendPokerFourPeopleVar;
        protected GameObject btnShareVar;
        protected GameObject btnExitVar;
        protected GameObject btnPlayVar;
        protected GameObject btnStopVar;
        protected GameObject btnLastVar;
        protected GameObject brnNextVar;
        protected GameObject btnThumbVar;
        protected GameObject stepSliderVar;
        protected GameObject stepTipsVar;
        protected UILabel curStepVar;
        protected UILabel stepTipsLabelVar;
        /// <summary>
        /// Receives every press on the share, back, play, stop, previous and next buttons through
        /// OnPressButtons; the view itself does not decide what those buttons do, so this must be
        /// assigned before the first press.
        /// </summary>
        public System.Action<GameObject> function;
        /// <summary>
        /// Per-seat widgets indexed by seat number; the loops below index them with seats taken
        /// from the record arrays, so each needs at least as many entries as the record has seats.
        /// </summary>
        public Transform[] userInfoVar;
        public Transform[] handCardParentVar;
        public Transform[] sendCardParentVar;
        /// <summary>
        /// usertalkLabelVar holds the per-seat pass, surrender and turn labels, minciLableVar the
        /// ranking labels set by ShowEndMingCi, and delaySendVar the holders toggled by ShowDelay
        /// and ClearDelay.
        /// </summary>
        public Transform[] usertalkLabelVar;
        public Transform[] minciLableVar;
        public Transform[] eventiconVar;
        public Transform[] dizhuIconVar;
        public Transform[] delaySendVar;
        public Transform[] show_A;
        /// <summary>
        /// Card templates cloned by CreatePoker; pokerPrefebVar is the one every drawing path in
        /// this class passes in, found under Handpoker/common/poker.
        /// </summary>
        public Transform pokerPrefebVar;
        public Transform guideVar;
        public Transform pokerPrefeb_A_anVar;
        public Transform pokerPrefeb_A_hongVar;
        public Transform pokerPrefeb_A_fangVar;
        /// <summary>
        /// Seat markers read by ShowDizhuPokerIcon; -1 means no seat, so it never matches a seat
        /// index in the comparisons there.
        /// </summary>
        public int ifitstKingPosiVar = -1;
        public int isecondKingPosiVar = -1;
        public int imingpaiSiteVar = -1;
        public int iLiangWangSiteVar = -1;
        public int iJiuWangSiteVar = -1;
        public int iChuaiSiteVar = -1;
        public int iFanChuaiSiteVar = -1;
        public int iCallSiteVar = -1;
        public int iCallFriendSiteVar = -1;
        public int inianLiuSiteVar = -1;
        /// <summary>
        /// Game id that picks the icon rules in ShowDizhuPokerIcon; an id matching none of its
        /// cases leaves the card icons as the template or the reused card already had them.
        /// </summary>
        public string curGameIdVar = string.Empty;
        /// <summary>
        /// Seat map used by ClearText: entry n picks which played-card grid is checked for seat n,
        /// and its length is taken as the seat count.
        /// </summary>
        public int[] clearTextArrayVar;
        /// <summary>
        /// Card id whose card gets the lower icon under the jzdfive and jzdfour rules; it is
        /// compared with the card object's name, which CreatePoker sets to the id.
        /// </summary>
        public int iFriendCardVar = -1;
        public int iRed_AVar = -1;
        /// <summary>
        /// Seats used by the wangsan icon rule, by CheckGiveUp and by InitHandCard_change_color; -1
        /// means none.
        /// </summary>
        public int isdizhuVar = -1;
        public int istianyaoVar = -1;
        /// <summary>
        /// Per-seat flags for InitHandCard_change_color; a 1 keeps that seat's first four hand
        /// cards undimmed while the rest are darkened.
        /// </summary>
        public int[] istianchuaiVar;
        /// <summary>
        /// Step picked on the slider while dragging; it becomes the playback position only when the
        /// thumb is released.
        /// </summary>
        private int tempStep = 0;
        public int ibase_scoreVar = 0;
        public int icallBase_scoreVar = 0;
        public int ibase_beishuVar = 1;
        private float currentTime;
        /// <summary>
        /// Realtime timestamp of the last auto-play step, compared with frequency in
        /// UpdateAutoPlay.
        /// </summary>
        private float currentPlayTime;
        /// <summary>
        /// Seconds between auto-play steps; Func_InitView replaces this starting value with the
        /// parsed text entry or with 1.
        /// </summary>
        private float frequency = 0.5f;

        public PokerPlayeBackView(UIAsset asset) : base(asset)
        {
            // The proxy is looked up by name and cast with as, so it must be registered under that
            // name as a PlayBackProxy before this view is built.
            this.playBackProxyVar = GameFacade.Instance.RetrieveProxy("PlayBackProxy") as PlayBackProxy;
        }

        /// <summary>
        /// Finds every widget by its path under the view root and caches it, hides the four-seat
        /// variants, wires the controls and reads the auto-play interval; base.Func_InitView runs
        /// before any lookup through _view.
        /// </summary>
        protected override void Func_InitView()
        {
            string content;
            base.Func_InitView();
            this.peopleVar = this._view.transform.Find("People");
            this.handpokerVar = this._view.transform.Find("Handpoker");
            this.menuVar = this._view.transform.Find("Menu");
            this.sendPokerVar = this._view.transform.Find("SendPoker");
            this.peopleCenterVar = this.peopleVar.Find("Center");
            this.peopleCenter_fourVar = this.peopleVar.Find("Center_four");
            this.peopleCenter_fourVar.gameObject.SetActive(false);
            this.peoplerightBottomVar = this.peopleVar.Find("rightBottom");
            this.peoplerightTopVar = this.peopleVar.Find("rightTop");
            this.peopleleftTopVar = this.peopleVar.Find("leftTop");
            this.peopleleftBottomVar = this.peopleVar.Find("leftBottom");
            this.peoplerightBottom_fourVar = this.peopleVar.Find("rightBottom_four");
            this.peopleleftBottom_fourVar = this.peopleVar.Find("leftBottom_four");
            this.peoplerightBottom_fourVar.gameObject.SetActive(false);
            this.peopleleftBottom_fourVar.gameObject.SetActive(false);
            this.peopleTop_midVar = this.peopleVar.Find("top_mid");
            this.peopleTop_midVar.gameObject.SetActive(false);
            this.handpokercommonVar = this.handpokerVar.Find("common");
            this.handpokerFivePeopleVar = this.handpokerVar.Find("FivePeople");
            this.handpokerThreePeopleVar = this.handpokerVar.Find("ThreePeople");
            this.handpokerFourPeopleVar = this.handpokerVar.Find("FourPeople");
            this.handpokerFourPeopleVar.gameObject.SetActive(false);
            this.menuFivePeopleVar = this.menuVar.Find("FivePeople");
            this.menuThreePeopleVar = this.menuVar.Find("ThreePeople");
            this.menuFourPeopleVar = this.menuVar.Find("FourPeople");
            this.menuTopVar = this.menuVar.Find("Top");
            this.menucenterVar = this.menuVar.Find("center");
            this.menuleftBottomVar = this.menuVar.Find("leftBottom");
            this.menurightBottomVar = this.menuVar.Find("rightBottom");
            this.menuFourPeopleVar.gameObject.SetActive(false);
            this.sendPokerFivePeopleVar = this.sendPokerVar.Find("FivePeople");
            this.sendPokercommonVar = this.sendPokerVar.Find("common");
            this.sendPokerThreePeopleVar = this.sendPokerVar.Find("ThreePeople");
            this.sendPokerFourPeopleVar = this.sendPokerVar.Find("FourPeople");
            this.sendPokerFourPeopleVar.gameObject.SetActive(false);
            // Buttons are found under fixed paths; a missing path makes Find return null and the
            // .gameObject access throw, so the layout must keep these names.
            btnShareVar = this.menuleftBottomVar.Find("buttons/btnshare").gameObject;
            btnExitVar = this.menurightBottomVar.Find("buttons/btnback").gameObject;
            btnPlayVar = this.menuleftBottomVar.Find("buttons/btnplay").gameObject;
            btnStopVar = this.menuleftBottomVar.Find("buttons/btnStop").gameObject;
            btnLastVar = this.menucenterVar.Find("stepProgress/btnlast").gameObject;
            brnNextVar = this.menucenterVar.Find("stepProgress/btnNext").gameObject;
            stepSliderVar = this.menucenterVar.Find("stepProgress/Slider").gameObject;
            btnThumbVar = this.stepSliderVar.transform.Find("Thumb").gameObject;

            // Removing before adding keeps a second initialisation from registering the handler
            // twice, which would run OnpressThumb twice per press.
            UIEventListener.Get(this.btnThumbVar).onPress -= OnpressThumb;
            UIEventListener.Get(this.btnThumbVar).onPress += OnpressThumb;

            // Stop starts hidden since auto-play is not running until StartAutoPlay;
            // ShowPlayButton and ShowStopButton later swap play and stop.
            btnStopVar.SetActive(false);
            btnShareVar.SetActive(false);

            // All six buttons share OnPressButtons; share and stop are wired while hidden, so they
            // respond as soon as they are shown.
            EffectButtonEvent.SetButtonCallBack(this.btnShareVar, false, OnPressButtons);
            EffectButtonEvent.SetButtonCallBack(this.btnExitVar, false, OnPressButtons);
            EffectButtonEvent.SetButtonCallBack(this.btnPlayVar, false, OnPressButtons);
            EffectButtonEvent.SetButtonCallBack(this.btnStopVar, false, OnPressButtons);
            EffectButtonEvent.SetButtonCallBack(this.btnLastVar, false, OnPressButtons, false);
            EffectButtonEvent.SetButtonCallBack(this.brnNextVar, false, OnPressButtons, false);

            // The slider starts at 0 and its onChange goes to onStepChanged, which only previews a
            // step number; the table is redrawn from the slider only on thumb release in
            // OnpressThumb.
            this.stepSliderVar.GetComponent<UISlider>().value = 0;
            EventDelegate.Add(this.stepSliderVar.GetComponent<UISlider>().onChange, this.onStepChanged);
            this.curStepVar = this.menucenterVar.Find("stepProgress/Slider/Thumb/Label").GetComponent<UILabel>();
            this.stepTipsVar = this.menucenterVar.Find("stepProgress/StepTip/Sprite").gameObject;
            this.stepTipsLabelVar = stepTipsVar.transform.Find("Label").GetComponent<UILabel>();
            this.pokerPrefebVar = this.handpokercommonVar.Find("poker/cardnomal");
            this.pokerPrefeb_A_anVar = this.handpokercommonVar.Find("poker/show_A_an");
            this.pokerPrefeb_A_hongVar = this.handpokercommonVar.Find("poker/show_A_hong");
            this.pokerPrefeb_A_fangVar = this.handpokercommonVar.Find("poker/show_A_fang");
            this.guideVar = this._view.transform.Find("guide");
            UIEventListener.Get(this.guideVar.Find("Panel/mask").gameObject).onPress -= OnpressGuide;
            UIEventListener.Get(this.guideVar.Find("Panel/mask").gameObject).onPress += OnpressGuide;

            // The playback interval comes from a text table entry. float.TryParse writes 0 into
            // frequency when parsing fails, so the fallback to 1 second is needed, otherwise
            // auto-play would step on every frame. Parsing follows the current culture's number
            // format.
            content = GATextManager.Instance.GetByID("260044");
            if (!float.TryParse(content, out frequency))
            {
                frequency = 1f;
            }
        }

        /// <summary>
        /// Any press-down on the guide mask hides the whole guide; release events are ignored.
        /// </summary>
        private void OnpressGuide(GameObject go, bool pressed)
        {
            if (pressed)
            {
                this.guideVar.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Re-activates the view root; does nothing if the view was never created.
        /// </summary>
        public void ShowUI()
        {
            if (this._view != null)
            {
                this._view.SetActive(true);
            }
        }

        /// <summary>
        /// Shows the playback guide only when the proxy's guide flag is set. AnimationSample is
        /// called with time 0 before Play, and the guide objects are switched on only after that.
        /// </summary>
        public void InitGuide()
        {
            //回放新手指引
            if (this._view != null && playBackProxyVar.IsPlayBackGuide)
            {
                var animation = guideVar.Find("Panel/guide").GetComponent<UnityEngine.Animation>();
                Main.instance.AnimationSample(animation, "guide", 0f);
                animation.Play("guide");
                guideVar.Find("Panel/guide").gameObject.SetActive(true);
                this.guideVar.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Hook with no drawing here; InitStart and every step path call UpdateTableInfo with the
        /// same index as the card updaters, including -1 for the reset state.
        /// </summary>
        public virtual void InitTableInfo()
        {
           
        }

        public virtual void UpdateTableInfo(int Step)
        {
            
        }

        /// <summary>
        /// Turns the slider position into a step by truncating value * totalStep: with 20 steps,
        /// 0.55 gives 11 and 0.99 gives 19, so totalStep itself appears only at value 1. Only the
        /// thumb label and tip text change here.
        /// </summary>
        private void onStepChanged()
        {
            float _value = this.stepSliderVar.GetComponent<UISlider>().value;
            tempStep = (int)(_value * playBackProxyVar.totalStep);
            curStepVar.text = tempStep.ToString();
            // The tip wraps the number in the Chinese step phrase, so step 11 reads "第11步".
            stepTipsLabelVar.text = "第" + tempStep.ToString() + "步";
        }

        /// <summary>
        /// 下一步
        /// </summary>
        public virtual void NextStep()
        {
            // curStepIndex counts steps already shown, so incrementing it and drawing record
            // curStepIndex - 1 draws the step just reached. With totalStep 10 and curStepIndex 3,
            // the index becomes 4, record 3 is drawn, the slider moves to 0.4 and the label reads
            // 4.
            if (playBackProxyVar.curStepIndex <= playBackProxyVar.totalStep)
            {
                playBackProxyVar.curStepIndex++;
                int curStep = playBackProxyVar.curStepIndex - 1;
                int showStep = playBackProxyVar.curStepIndex;
                // Each updater rebuilds its widgets from the chosen record alone, since a record
                // holds every seat's hand and played cards, so no earlier step has to be replayed.
                UpdateHandCard(curStep);
                UpdateSendCard(curStep);
                ShowDelay(curStep);
                ShowEndMingCi(curStep);
                UpdatePlayerEvent(curStep);
                UpdateTableInfo(curStep);
                this.stepSliderVar.GetComponent<UISlider>().value = (float)playBackProxyVar.curStepIndex / (float)playBackProxyVar.totalStep;
                // The guard lets curStepIndex reach totalStep + 1; the updaters skip a record
                // index at or past the list length, and this cap keeps the label from reading more
                // than totalStep.
                if (showStep >= playBackProxyVar.totalStep)
                {
                    showStep = playBackProxyVar.totalStep;
                }
                curStepVar.text = showStep.ToString();
            }
        }

        /// <summary>
        /// 上一步
        /// </summary>
        public virtual void LastStep()
        {
            // Stepping back redraws the state after the previous step instead of undoing anything.
            // From curStepIndex 3 the index drops to 2 and record 1 is drawn; from 1 it drops to
            // 0, lastStep stays -1 and InitStart restores the dealt hands.
            if (playBackProxyVar.curStepIndex >= 0)
            {
                playBackProxyVar.curStepIndex--;
                int lastStep = -1;
                // An index of 0 or lower after the decrement means no step is shown, so lastStep
                // keeps -1 and the reset path runs.
                if (playBackProxyVar.curStepIndex > 0)
                {
                    lastStep = playBackProxyVar.curStepIndex - 1;
                }

                if (lastStep < 0)
                {
                    InitStart();
                }
                else
                {
                    UpdateSendCard(lastStep);
                    ShowDelay(lastStep);
                    ShowEndMingCi(lastStep);
                    UpdateHandCard(lastStep);
                    UpdatePlayerEvent(lastStep);
                    UpdateTableInfo(lastStep);
                }
                // Called at 0, the decrement reaches -1; clamping back to 0 keeps the slider and
                // label from going negative after InitStart has drawn the start.
                if (playBackProxyVar.curStepIndex <= 0)
                {
                    playBackProxyVar.curStepIndex = 0;
                }
                this.stepSliderVar.GetComponent<UISlider>().value = (float)playBackProxyVar.curStepIndex / (float)playBackProxyVar.totalStep;
                curStepVar.text = playBackProxyVar.curStepIndex.ToString();
            }
        }

        /// <summary>
        /// Forwards every wired button to the function delegate with the pressed object, so that
        /// delegate tells the buttons apart.
        /// </summary>
        private void OnPressButtons(GameObject go)
        {
            function(go);
        }

        /// <summary>
        /// Pressing the thumb stops auto-play and shows the step tip at full opacity with its fade
        /// disabled; releasing commits the previewed tempStep as the position and restarts the fade
        /// from factor 0.
        /// </summary>
        private void OnpressThumb(GameObject go, bool pressed)
        {
            if (pressed)
            {
                ShowPlayButton();
                StopAutoPlay();
                stepTipsVar.GetComponent<UISprite>().alpha = 1;
                stepTipsVar.GetComponent<TweenAlpha>().enabled = false;
                stepTipsVar.SetActive(true);
            }

            else
            {
                playBackProxyVar.curStepIndex = tempStep;
                stepTipsVar.GetComponent<TweenAlpha>().tweenFactor = 0;
                stepTipsVar.GetComponent<TweenAlpha>().enabled = true;
                stepTipsVar.GetComponent<TweenAlpha>().PlayForward();
                if (playBackProxyVar.curStepIndex <= 0)
                {
                    InitStart();
                }
                else
                {
                    // A committed position n draws record n - 1, clamped to the last record: with
                    // 20 steps, tempStep 20 draws record 19, while position 0 takes the InitStart
                    // path instead.
                    int updatestep = playBackProxyVar.curStepIndex - 1;
                    if (updatestep >= playBackProxyVar.totalStep)
                    {
                        updatestep = playBackProxyVar.totalStep - 1;
                    }
                    UpdateHandCard(updatestep);
                    UpdateSendCard(updatestep);
                    ShowDelay(updatestep);
                    ShowEndMingCi(updatestep);
                    UpdatePlayerEvent(updatestep);
                    UpdateTableInfo(updatestep);
                }
            }
        }

        /// <summary>
        /// Returns the table to the dealt state: each updater gets -1, which clears played cards,
        /// delay marks, rankings and labels, and UpdateHandCard(-1) draws nothing, so InitHandCard
        /// then rebuilds the hands from the record's dealt site_cards.
        /// </summary>
        private void InitStart()
        {
            UpdateSendCard(-1);
            ShowDelay(-1);
            ShowEndMingCi(-1);
            UpdateHandCard(-1);
            UpdatePlayerEvent(-1);
            InitHandCard();
            UpdateTableInfo(-1);
        }

        /// <summary>
        /// Runs each frame while subscribed to Main.updateEvent. Real time is compared, so
        /// Time.timeScale does not change the pace; with frequency 0.5 a step fires on the first
        /// frame more than half a second after the last one. Once curStepIndex reaches totalStep
        /// the view unsubscribes and shows the play button.
        /// </summary>
        protected void UpdateAutoPlay()
        {
            currentTime -= Time.deltaTime;
            if (Time.realtimeSinceStartup - this.currentPlayTime > this.frequency)
            {
                this.currentPlayTime = Time.realtimeSinceStartup;
                NextStep();
                if (playBackProxyVar.curStepIndex >= playBackProxyVar.totalStep)
                {
                    ShowPlayButton();
                    StopAutoPlay();
                }
            }
        }

        /// <summary>
        /// Restarting from the end sets curStepIndex to -1 and draws the start; the first tick's
        /// NextStep then moves to 0 and passes -1 to the updaters, drawing the start again before
        /// steps advance. currentPlayTime is not reset, so that first tick can fire on the next
        /// frame.
        /// </summary>
        public void StartAutoPlay()
        {
            if (playBackProxyVar.curStepIndex >= playBackProxyVar.totalStep)
            {
                playBackProxyVar.curStepIndex = -1;
                InitStart();
            }
            currentTime = Time.deltaTime;
            // Unsubscribing first keeps a repeated StartAutoPlay from stepping twice per tick.
            Main.updateEvent -= UpdateAutoPlay;
            Main.updateEvent += UpdateAutoPlay;
        }

        public void StopAutoPlay()
        {
            Main.updateEvent -= UpdateAutoPlay;
        }

        public void ShowPlayButton()
        {
            btnPlayVar.SetActive(true);
            btnStopVar.SetActive(false);
        }

        public void ShowStopButton()
        {
            btnPlayVar.SetActive(false);
            btnStopVar.SetActive(true);
        }

        /// <summary>
        /// 初始化显示玩家的叫分、明分、亮分
        /// </summary>
        public virtual void InitPlayerEvent()
        {
            
        }

        /// <summary>
        /// Draws each seat's dealt hand from site_cards, one comma-separated id string per seat,
        /// reversed before display; a missing record, video or card array leaves the hands
        /// unchanged. Seat i uses handCardParentVar[i], so that array must cover every entry.
        /// </summary>
        public virtual void InitHandCard()
        {
            FrdGameRecPartItem curRecItem = FrdGameRecList.GetFrdGamePartItem(playBackProxyVar.video_code);
            if (curRecItem != null)
            {
                FrdGamePartVideo curPartVido = curRecItem.part_video;
                if (curPartVido != null)
                {
                    string[] card = curPartVido.site_cards;
                    if (card != null)
                    {
                        for (int i = 0; i < card.Length; i++)
                        {
                            this.CreateCard(this.handCardParentVar[i], this.pokerPrefebVar, i, ReveseString(card[i]), true);
                        }
                    }
                }
            }
        }

        //更新每一步的牌，走步骤的时候调用这个函数
        public virtual void UpdateHandCard(int step)
        {
            // Redraws every seat's hand from hand_cards of record step, reversing each list first:
            // a list of "5", "9", "12" is shown as 12, 9, 5. An index below zero or past the list
            // leaves the hands as they are, which is why InitStart follows this with InitHandCard.
            FrdGameRecPartItem curRecItem = FrdGameRecList.GetFrdGamePartItem(playBackProxyVar.video_code);
            if (curRecItem != null)
            {
                FrdGamePartVideo curPartVido = curRecItem.part_video;
                if (curPartVido != null)
                {
                    List<FrdGamePartVideoStep> steplist = curPartVido.step_list;
                    if (steplist != null && steplist.Count > 0)
                    {
                        if (step >= 0 && step < steplist.Count)
                        {
                            FrdGamePartVideoStep curStep = steplist[step];
                            if (curStep != null)
                            {
                                List<string>[] curCards = curStep.hand_cards;
                                if (curCards != null && curCards.Length > 0)
                                {
                                    for (int i = 0; i < curCards.Length; i++)
                                    {
                                        CreateCard(this.handCardParentVar[i], this.pokerPrefebVar, i, ReveseArray(curCards[i].ToArray()), true);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

         //更新每一步的牌，走步骤的时候调用这个函数
        public virtual void UpdateSendCard(int step)
        {
            // For each seat in the record's putout_cards: an id list draws that seat's played
            // cards, "-1" clears them and shows the pass label, and null or empty clears them and
            // hides the label. An index below zero clears every seat's played cards, ranking and
            // talk labels; an index past the list changes nothing.
            FrdGameRecPartItem curRecItem = FrdGameRecList.GetFrdGamePartItem(playBackProxyVar.video_code);
            if (curRecItem != null)
            {
                FrdGamePartVideo curPartVido = curRecItem.part_video;
                if (curPartVido != null)
                {
                    List<FrdGamePartVideoStep> steplist = curPartVido.step_list;
                     if (steplist != null && steplist.Count > 0)
                     {
                         if (step >= 0 && step < steplist.Count)
                         {
                             FrdGamePartVideoStep curStep = steplist[step];
                             if (curStep != null)
                             {
                                 string[] curCards = curStep.putout_cards;
                                 if (curCards != null && curCards.Length > 0)
                                 {
                                     for (int i = 0; i < curCards.Length; i++)
                                     {
                                         if (!string.IsNullOrEmpty(curCards[i]))
                                         {
                                             if (curCards[i] != "-1")
                                             {
                                                 // The talk label is hidden (empty sprite name) when
                                                 // a seat shows played cards, and the sound plays
                                                 // only for the seat the record marks as current
                                                 // player.
                                                 this.ShowUserTurnlabel(new TextInfo(i, string.Empty), this.usertalkLabelVar, curStep.cur_play_site == i);
                                                 // The seat matching hong4_bomb_site gets its played
                                                 // cards cleared rather than drawn, even though its
                                                 // entry holds card ids.
                                                 if (curStep.hong4_bomb_site != i)
                                                 {
                                                     // showbox is true only for the current player, so
                                                     // only the play made at this step is framed.
                                                     CreateCard(this.sendCardParentVar[i], this.pokerPrefebVar, i, ReveseString(curCards[i]),
                                                            false, curStep.cur_play_site == i);
                                                 }
                                                 else
                                                 {
                                                     if (curStep.hong4_bomb_site >= 0)
                                                     {
                                                         ClearPoker(this.sendCardParentVar[curStep.hong4_bomb_site]);
                                                     }
                                                 }
                                                 if (curStep.cur_play_site == i)
                                                 {
                                                     GAAudioClipManager.Instance.PlaySoundStart(49000212, false);
                                                 }
                                             }
                                             //不出
                                             else
                                             {
                                                 ClearPoker(this.sendCardParentVar[i]);
                                                 this.ShowUserTurnlabel(new TextInfo(i, TextInfo.buchu), this.usertalkLabelVar, curStep.cur_play_site == i);
                                             }
                                         }
                                         else
                                         {
                                             ClearPoker(this.sendCardParentVar[i]);
                                             this.ShowUserTurnlabel(new TextInfo(i, string.Empty), this.usertalkLabelVar, curStep.cur_play_site == i);
                                         }
                                     }

                                     // After all seats are drawn, ClearText runs once for the
                                     // current player; it comes after the first loop so it sees
                                     // this step's played cards when deciding which labels to
                                     // reset.
                                     for (int i = 0; i < curCards.Length; i++)
                                     {
                                         if (curStep.cur_play_site == i)
                                         {
                                             ClearText(i, clearTextArrayVar, this.sendCardParentVar, this.handCardParentVar);
                                         }
                                     }
                                 }
                             }
                         }
                         //洗牌时站起
                         else if (step < 0)
                         {
                             // The reset loop runs over usertalkLabelVar's length, so
                             // sendCardParentVar and minciLableVar need at least that many
                             // entries.
                             for (int i = 0; i < this.usertalkLabelVar.Length; i++)
                             {
                                 ClearPoker(this.sendCardParentVar[i]);
                                 this.ShowUserTurnlabel(new TextInfo(i, string.Empty), this.minciLableVar, false);
                                 this.ShowUserTurnlabel(new TextInfo(i, string.Empty), this.usertalkLabelVar, false);
                             }
                         }
                     }
                }
            }
        }

        /// <summary>
        /// 初始化玩家人头像、ID、分数、本局分数
        /// </summary>
        public virtual void InitUserInfo()
        {
            // Fills each seat's name, ID, avatar and owner marker from the record found by
            // iRecordID, then its score for this round from the part item found by video_code.
            // Null or empty entries are skipped, so their labels keep whatever they showed before.
            int iRecordID = playBackProxyVar.iRecordID;
            FrdGameRecObj recobj = FrdGameRecList.GetFrdGameRecObj(playBackProxyVar.iRecordID);
            if (recobj != null)
            {
                string[] view_player_uname = recobj.view_player_uname;
                string[] view_play_userid = recobj.view_play_userid;
                string[] view_player_image = recobj.view_player_image;
                if (view_player_uname != null)
                {
                    for (int i = 0; i < view_player_uname.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(view_player_uname[i]))
                        {
                            Main.instance.DealUILabelClamp(this.userInfoVar[i].Find("name").GetComponent<UILabel>(), view_player_uname[i], 2);
                        }
                    }
                }
                if (view_play_userid != null)
                {
                    for (int i = 0; i < view_play_userid.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(view_play_userid[i]))
                        {
                            // Text in square brackets is NGUI colour markup: "[717171]" starts a
                            // colour and "[-]" ends it.
                            this.userInfoVar[i].Find("uid").GetComponent<UILabel>().text = "[717171]ID:[-][9f9f9f]" + view_play_userid[i];
                        }
                    }
                }
                if (view_player_image != null)
                {
                    for (int i = 0; i < view_player_image.Length; i++)
                    {
                        // An avatar of "-" is skipped like an empty one, leaving that seat's image
                        // unloaded.
                        if (!string.IsNullOrEmpty(view_player_image[i]) && !view_player_image[i].Equals("-"))
                        {
                            GALoadWebTexture.InstanceVar.Func_LoadTexture2D(this.userInfoVar[i].Find("wxImg").gameObject, view_player_image[i]);
                        }
                    }
                }
                // Only the seat equal to GetRoomOwnerDSite() shows its wxImg/Sprite marker; all
                // others are hidden, so a value outside the seat range hides every marker.
                for (int i = 0; i < this.userInfoVar.Length; i++)
                {
                    this.userInfoVar[i].Find("wxImg/Sprite").gameObject.SetActive(recobj.GetRoomOwnerDSite() == i);
                }
            }
            FrdGameRecPartItem curRecItem = FrdGameRecList.GetFrdGamePartItem(playBackProxyVar.video_code);
            if (curRecItem != null)
            {
                int[] iPartScore = curRecItem.view_part_score;
                if (iPartScore != null)
                {
                    for (int i = 0; i < iPartScore.Length; i++)
                    {
                        // The score colour follows the sign: negative keeps the red default,
                        // positive switches to green with "+", zero is green with no sign. With 15
                        // the label ends "+15", with -8 it ends "[ff3a3a]-8" because the minus
                        // comes from the number, and with 0 it ends "0".
                        string content = "[fddab6]本局:[-][ff3a3a]";
                        if (iPartScore[i] >= 0)
                        {
                            if (iPartScore[i] > 0)
                            {
                                content = "[fddab6]本局:[-][5d9633]+";
                            }
                            else
                            {
                                content = "[fddab6]本局:[-][5d9633]";
                            }
                        }
                        this.userInfoVar[i].Find("curscore").GetComponent<UILabel>().text = content + iPartScore[i];
                    }
                }
            }
        }

        /// <summary>
        /// Hook left empty in this class; nothing here calls it.
        /// </summary>
        public virtual void InitSpeInfo()
        {

        }
        //创建牌
        public void CreateCard(Transform par, Transform _pokernomal, int site, string[] cardid, bool isHandCard = false, bool showbox = false)
        {
            // Makes par's children match cardid while reusing objects: the first min(children,
            // cards) children are updated in place, missing ones are cloned from the template and
            // surplus ones are destroyed from the end. With 5 children and 3 ids, children 0 to 2
            // are updated and children 4 and 3 destroyed; a null or empty list destroys them all.
            // The base depth puts seats ten units apart, so seat 2 starts at 70.
            int depth = site * 10 + 50;
            if (cardid != null && cardid.Length > 0)
            {
                if (par.childCount == 0)
                {
                    for (int i = 0; i < cardid.Length; i++)
                    {
                        CreatePoker(par, _pokernomal.gameObject, cardid[i], cardid, site, false, isHandCard, depth, i, showbox);
                    }
                }
                else if (par.childCount > 0 && par.childCount <= cardid.Length)
                {
                    int maxIndex = 0;
                    for (int i = 0; i < par.childCount; i++)
                    {
                        CreatePoker(par, _pokernomal.gameObject, cardid[i], cardid, site, true, isHandCard, depth, i, showbox);
                        maxIndex = i;
                    }
                    for (int i = (maxIndex + 1); i < cardid.Length; i++)
                    {
                        CreatePoker(par, _pokernomal.gameObject, cardid[i], cardid, site, false, isHandCard, depth, i, showbox);
                    }
                }
                else if (par.childCount > cardid.Length)
                {
                    int maxIndex = 0;
                    int desCount = par.childCount;
                    for (int i = 0; i < cardid.Length; i++)
                    {
                        CreatePoker(par, _pokernomal.gameObject, cardid[i], cardid, site, true, isHandCard, depth, i, showbox);
                        maxIndex = i;
                    }
                    for (int i = (desCount - 1); i >= (maxIndex + 1); i--)
                    {
                        NGUITools.Destroy(par.GetChild(i).gameObject);
                    }
                }
            }
            else
            {
                NGUITools.DestroyChildren(par);
            }
            // repositionNow asks the UIGrid to lay the children out again on its next update, so
            // changed counts close up; par must carry a UIGrid.
            par.GetComponent<UIGrid>().repositionNow = true;
        }

        //创建牌
        public void CreateCard(Transform par, Transform _pokernomal, int site, string data, bool isHandCard = false, bool showbox = false)
        {
            // Same reuse rules as the array overload, taking one comma-separated string of ids:
            // "3,17" becomes two cards, and null or empty clears the grid.
            int depth = site * 10 + 50;
            if (!string.IsNullOrEmpty(data))
            {
                string[] cardid = data.Split(',');
                if (par.childCount == 0)
                {
                    for (int i = 0; i < cardid.Length; i++)
                    {
                        CreatePoker(par, _pokernomal.gameObject, cardid[i], cardid, site, false, isHandCard, depth, i, showbox);
                    }
                }
                else if (par.childCount > 0 && par.childCount <= cardid.Length)
                {
                    int maxIndex = 0;
                    for (int i = 0; i < par.childCount; i++)
                    {
                        CreatePoker(par, _pokernomal.gameObject, cardid[i], cardid, site, true, isHandCard, depth, i, showbox);
                        maxIndex = i;
                    }
                    for (int i = (maxIndex + 1); i < cardid.Length; i++)
                    {
                        CreatePoker(par, _pokernomal.gameObject, cardid[i], cardid, site, false, isHandCard, depth, i, showbox);
                    }
                }
                else if (par.childCount > cardid.Length)
                {
                    int maxIndex = 0;
                    int desCount = par.childCount;
                    for (int i = 0; i < cardid.Length; i++)
                    {
                        CreatePoker(par, _pokernomal.gameObject, cardid[i], cardid, site, true, isHandCard, depth, i, showbox);
                        maxIndex = i;
                    }
                    for (int i = (desCount - 1); i >= (maxIndex + 1); i--)
                    {
                        NGUITools.Destroy(par.GetChild(i).gameObject);
                    }
                }
            }
            else
            {
                NGUITools.DestroyChildren(par);
            }
            par.GetComponent<UIGrid>().repositionNow = true;
        }
        /// <summary>
        /// Fills one card object, either the child at index when isUpdate is set or a new clone
        /// under par. Convert.ToInt32 throws on text that is not a number, and ids of zero or below
        /// match no branch, so the object is left as it was. Ids 1 to 54 use a sprite named after
        /// the id and get game icons; ids of 55 and above use the "A" sprite with all icons hidden.
        /// </summary>
        public void CreatePoker(Transform par, GameObject prefeb, string curid, string[] card, int site, bool isUpdate, bool isHandCard, int depth, int index, bool showBox = false)
        {
            int cardid = System.Convert.ToInt32(curid);
            GameObject go;
            if (isUpdate)
            {
                go = par.GetChild(index).gameObject;
            }
            else
            {
                go = NGUITools.AddChild(par.gameObject, prefeb);
            }
            if (cardid > 0 && cardid < 55)
            {
                go.GetComponent<UISprite>().spriteName = cardid.ToString();
                // The name is set before ShowDizhuPokerIcon because that method compares go.name
                // with iFriendCardVar.
                go.name = cardid.ToString();
                // With its collider disabled the card receives no clicks or presses.
                go.GetComponent<Collider>().enabled = false;
                // The depth passed on is base + index * 2 + 5, which SetPokerDepth scales. For
                // seat 1, index 2: 60 + 4 + 5 = 69, giving sprite depth 69 * 3 + 5 = 212, icons
                // 214 and 215, press 216, and a frame depth of 222 for SetPokerBox.
                this.SetPokerDepth(go, depth + index * 2 + 5);
                this.ShowDizhuPokerIcon(this.curGameIdVar, site, card, index, go);
                // The press overlay shows only on hand cards; played cards get a frame laid out by
                // SetPokerBox, and the frame is shown only when showBox is true.
                go.transform.Find("press").gameObject.SetActive(isHandCard);
                if (!isHandCard)
                {
                    SetPokerBox(index, card.Length, site, go.transform.Find("box"), go.GetComponent<UISprite>().depth + 10);
                }
                go.transform.Find("box").gameObject.SetActive(showBox);
                go.SetActive(true);
            }
            else if (cardid >= 55)
            {
                go.GetComponent<UISprite>().spriteName = "A";
                go.name = cardid.ToString();
                go.GetComponent<Collider>().enabled = false;
                SetPokerDepth(go, depth + index * 2 + 5);
                go.transform.Find("press").gameObject.SetActive(isHandCard);
                go.transform.Find("icondown").gameObject.SetActive(false);
                go.transform.Find("icon").gameObject.SetActive(false);
                go.transform.Find("icon_guan").gameObject.SetActive(false);
                if (!isHandCard)
                {
                    SetPokerBox(index, card.Length, site, go.transform.Find("box"), go.GetComponent<UISprite>().depth + 10);
                }
                go.transform.Find("box").gameObject.SetActive(showBox);
                go.SetActive(true);
            }
        }

        /// <summary>
        /// 设置牌的层级
        /// </summary>
        /// <param name="go"></param>
        /// <param name="index"></param>
        public void SetPokerDepth(GameObject go, int index)
        {
            // Spaces the card's parts so its icons (+2, +3) and press overlay (+4) sit above the
            // card and below the next card, which is 6 units higher. An index of 10 gives depth
            // 35, icons 37 and 38, press 39. Every named child must exist on the card, or Find
            // returns null and GetComponent throws.
            go.GetComponent<UISprite>().depth = index * 3 + 5;
            int depth = go.GetComponent<UISprite>().depth;
            go.transform.Find("icon").GetComponent<UISprite>().depth = depth + 2;
            go.transform.Find("icon/Sprite").GetComponent<UISprite>().depth = depth + 3;
            go.transform.Find("icondown").GetComponent<UISprite>().depth = depth + 2;
            go.transform.Find("icondown/Sprite").GetComponent<UISprite>().depth = depth + 3;
            go.transform.Find("icon_guan").GetComponent<UISprite>().depth = depth + 2;
            go.transform.Find("icon_guan/Sprite").GetComponent<UISprite>().depth = depth + 3;
            go.transform.Find("press").GetComponent<UISprite>().depth = depth + 4;
        }

        /// <summary>
        /// Frames a row of played cards by switching six edge pieces per card: top and bottom edges
        /// on each card of a row, left corners on the first card and right corners on the last. All
        /// pieces take the given depth. A single card shows all six; up to 11 cards form one row.
        /// </summary>
        private void SetPokerBox(int index, int count, int site, Transform go, int depth)
        {
            if (go == null)
                return;
            go.Find("top").GetComponent<UISprite>().depth = depth;
            go.Find("btm").GetComponent<UISprite>().depth = depth;
            go.Find("ltop").GetComponent<UISprite>().depth = depth;
            go.Find("lbtm").GetComponent<UISprite>().depth = depth;
            go.Find("rtop").GetComponent<UISprite>().depth = depth;
            go.Find("rbtm").GetComponent<UISprite>().depth = depth;
            if (count == 1)
            {
                go.Find("top").gameObject.SetActive(true);
                go.Find("btm").gameObject.SetActive(true);
                go.Find("ltop").gameObject.SetActive(true);
                go.Find("lbtm").gameObject.SetActive(true);
                go.Find("rtop").gameObject.SetActive(true);
                go.Find("rbtm").gameObject.SetActive(true);
            }
            else if (count <= 11)
            {
                go.Find("btm").gameObject.SetActive(true);
                go.Find("top").gameObject.SetActive(true);

                if (index == 0)
                {
                    go.Find("ltop").gameObject.SetActive(true);
                    go.Find("lbtm").gameObject.SetActive(true);
                    go.Find("rtop").gameObject.SetActive(false);
                    go.Find("rbtm").gameObject.SetActive(false);
                }
                else
                {
                    go.Find("ltop").gameObject.SetActive(false);
                    go.Find("lbtm").gameObject.SetActive(false);
                }

                if (index > 0 && index < (count - 1))
                {
                    go.Find("rtop").gameObject.SetActive(false);
                    go.Find("rbtm").gameObject.SetActive(false);
                }

                if (index == (count - 1))
                {
                    go.Find("rtop").gameObject.SetActive(true);
                    go.Find("rbtm").gameObject.SetActive(true);
                }
            }
            else
            {
                // Over 11 cards, the Check_ysWangsanVar flag or seat 0 keep one framed row, set up
                // the same way as the shorter case.
                if (Check_ysWangsanVar)
                {
                    go.Find("top").gameObject.SetActive(true);
                    go.Find("btm").gameObject.SetActive(true);
                    if (index == 0)
                    {
                        go.Find("ltop").gameObject.SetActive(true);
                        go.Find("lbtm").gameObject.SetActive(true);
                        go.Find("rtop").gameObject.SetActive(false);
                        go.Find("rbtm").gameObject.SetActive(false);
                    }
                    else if (index == (count - 1))
                    {
                        go.Find("rtop").gameObject.SetActive(true);
                        go.Find("rbtm").gameObject.SetActive(true);
                        go.Find("ltop").gameObject.SetActive(false);
                        go.Find("lbtm").gameObject.SetActive(false);
                    }
                    else
                    {
                        go.Find("ltop").gameObject.SetActive(false);
                        go.Find("lbtm").gameObject.SetActive(false);
                        go.Find("rtop").gameObject.SetActive(false);
                        go.Find("rbtm").gameObject.SetActive(false);
                    }
                    return;
                }
                //默认用户
                else if (site == 0)
                {
                    go.Find("top").gameObject.SetActive(true);
                    go.Find("btm").gameObject.SetActive(true);
                    if (index == 0)
                    {
                        go.Find("ltop").gameObject.SetActive(true);
                        go.Find("lbtm").gameObject.SetActive(true);
                        go.Find("rtop").gameObject.SetActive(false);
                        go.Find("rbtm").gameObject.SetActive(false);
                    }
                    else if (index == (count - 1))
                    {
                        go.Find("rtop").gameObject.SetActive(true);
                        go.Find("rbtm").gameObject.SetActive(true);
                        go.Find("ltop").gameObject.SetActive(false);
                        go.Find("lbtm").gameObject.SetActive(false);
                    }
                    else
                    {
                        go.Find("ltop").gameObject.SetActive(false);
                        go.Find("lbtm").gameObject.SetActive(false);
                        go.Find("rtop").gameObject.SetActive(false);
                        go.Find("rbtm").gameObject.SetActive(false);
                    }
                }
                else
                {
                    // Other seats split into two rows: indices 0 to 10 form the first row with top
                    // edges, index 0 lighting only ltop and index 10 the right corners; from index
                    // 11 only bottom edges show. With 14 cards, card 11 shows btm and lbtm, card
                    // 12 only btm, and card 13 btm and rbtm.
                    if (index >= 0 && index < 11)
                    {
                        go.Find("top").gameObject.SetActive(true);
                        go.Find("btm").gameObject.SetActive(true);
                        if (index == 0)
                        {
                            go.Find("ltop").gameObject.SetActive(true);
                            go.Find("lbtm").gameObject.SetActive(false);
                            go.Find("rtop").gameObject.SetActive(false);
                            go.Find("rbtm").gameObject.SetActive(false);
                        }
                        else if (index == 10)
                        {
                            go.Find("ltop").gameObject.SetActive(false);
                            go.Find("lbtm").gameObject.SetActive(false);
                            go.Find("rtop").gameObject.SetActive(true);
                            go.Find("rbtm").gameObject.SetActive(true);
                        }
                        else
                        {
                            go.Find("ltop").gameObject.SetActive(false);
                            go.Find("lbtm").gameObject.SetActive(false);
                            go.Find("rtop").gameObject.SetActive(false);
                            go.Find("rbtm").gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        int iMax = count - 1;
                        if (index >= 11 && index < count)
                        {
                            go.Find("top").gameObject.SetActive(false);
                            go.Find("btm").gameObject.SetActive(true);
                            if (index == 11)
                            {
                                go.Find("ltop").gameObject.SetActive(false);
                                go.Find("rtop").gameObject.SetActive(false);
                                // When card 11 is also the last, as with 12 cards, it closes the
                                // second row with both bottom corners.
                                if (index != iMax)
                                {
                                    go.Find("lbtm").gameObject.SetActive(true);
                                    go.Find("rbtm").gameObject.SetActive(false);
                                }
                                else
                                {
                                    go.Find("lbtm").gameObject.SetActive(true);
                                    go.Find("rbtm").gameObject.SetActive(true);
                                }
                            }
                            else if (index == (count - 1))
                            {
                                go.Find("ltop").gameObject.SetActive(false);
                                go.Find("lbtm").gameObject.SetActive(false);
                                go.Find("rtop").gameObject.SetActive(false);
                                go.Find("rbtm").gameObject.SetActive(true);
                            }
                            else
                            {
                                go.Find("ltop").gameObject.SetActive(false);
                                go.Find("lbtm").gameObject.SetActive(false);
                                go.Find("rtop").gameObject.SetActive(false);
                                go.Find("rbtm").gameObject.SetActive(false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 清除牌
        /// </summary>
        /// <param name="par"></param>
        public void ClearPoker(Transform par)
        {
            // Destroys every child of par; an empty parent is left alone.
            if (par.childCount > 0)
            {
                NGUITools.DestroyChildren(par);
            }
        }

        /// <summary>
        /// 获取总步数
        /// </summary>
        /// <returns></returns>
        public int GetTotalSteps()
        {
            // Returns the number of step records, or 0 when the record, video or step list is
            // missing.
            FrdGameRecPartItem curRecItem = FrdGameRecList.GetFrdGamePartItem(playBackProxyVar.video_code);
            if (curRecItem != null)
            {
                FrdGamePartVideo curPartVido = curRecItem.part_video;
                if (curPartVido != null)
                {
                    List<FrdGamePartVideoStep> steplist = curPartVido.step_list;
                    if (steplist != null)
                        return steplist.Count;
                }
            }
            return 0;
        }

        /// <summary>
        /// 显示玩家的出牌节点信息（老板，要不起，出牌，思考、、、）
        /// </summary>
        /// <param name="info">info</param>
        /// <param name="par">par</param>
        /// <param name="isCurSite">是否是当前玩家</param>
        public virtual void ShowUserTurnlabel(TextInfo info, Transform[] par, bool isCurSite)
        {
            // An empty sprite name hides the seat's label and returns. Otherwise the sprite is set
            // and resized to its source size; for the pass and surrender sprites the child
            // "Sprite" is shown only for the current seat. The label's parent is activated too, so
            // a hidden group becomes visible along with it.
            if (this._view == null)
            {
                return;
            }
            if (info.TextSpitename == string.Empty)
            {
                par[info.Nsite].gameObject.SetActive(false);
                return;
            }
            par[info.Nsite].GetComponent<UISprite>().spriteName = info.TextSpitename;
            par[info.Nsite].GetComponent<UISprite>().MakePixelPerfect();
            if ((par[info.Nsite].GetComponent<UISprite>().spriteName == TextInfo.buchu)
                || (par[info.Nsite].GetComponent<UISprite>().spriteName == TextInfo.touxiang))
            {
                par[info.Nsite].Find("Sprite").gameObject.SetActive(isCurSite);
            }
            par[info.Nsite].transform.parent.gameObject.SetActive(true);
            par[info.Nsite].gameObject.SetActive(true);
        }

        public void ClearText(int site, int[] array, Transform[] sendpar, Transform[] handpar)
        {
            // Walks the seats after site in turn, wrapping to 0, for array.Length seats, so the
            // last one checked is site itself. It stops at the first seat whose played-card grid,
            // picked through array, has cards; until then each seat still holding hand cards has
            // its talk label hidden and its "delay" mark cleared. With 4 seats and site 3, the
            // order is 0, 1, 2, 3.
            int nextIndex = site + 1;
            if (nextIndex > (array.Length - 1))
            {
                nextIndex = 0;
            }
            var geo = GAPokerManager.instance;
            for (int i = 0; i < array.Length; i++)
            {
                //如果下家出牌了，说明当前站起声音播放时间会自动释放音效
                if (sendpar[array[nextIndex]].childCount > 0)
                {
                    return;
                }
                else
                {
                    //如果下家一直没有出牌，自己手中还有牌则站起，站起时不播放音效
                    if (handpar[nextIndex].childCount > 0)
                    {
                        this.ShowUserTurnlabel(new TextInfo(nextIndex, string.Empty), this.usertalkLabelVar, false);
                        ClearDelay(nextIndex);
                    }
                }
                nextIndex += 1;
                if (nextIndex > (array.Length - 1))
                {
                    nextIndex = 0;
                }
            }
        }

        /// <summary>
        /// Hides only the "delay" child of the seat's holder, leaving "delaysendcard" and the
        /// holder itself as they are; seats beyond the array are ignored.
        /// </summary>
        public void ClearDelay(int site)
        {
            if (this._view != null)
            {
                if (site < this.delaySendVar.Length)
                {
                    this.delaySendVar[site].Find("delay").gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 显示改动名次的图标
        /// </summary>
        /// <param name="step"></param>
        public virtual void ShowEndMingCi(int step)
        {
            // end_mingci_site holds a 1-based rank per seat, mapped to TextInfo.number; 0 or a
            // rank past that table hides the label. For [0, 2, 1], seat 0 is hidden, seat 1 shows
            // number[1] and seat 2 number[0]. Below zero clears ranking and talk labels for all
            // seats; past the list nothing changes.
            FrdGameRecPartItem curRecItem = FrdGameRecList.GetFrdGamePartItem(playBackProxyVar.video_code);
            if (curRecItem != null)
            {
                FrdGamePartVideo curPartVido = curRecItem.part_video;
                if (curPartVido != null)
                {
                    List<FrdGamePartVideoStep> steplist = curPartVido.step_list;
                    if (steplist != null && steplist.Count > 0)
                    {
                        if (step >= 0 && step < steplist.Count)
                        {
                            FrdGamePartVideoStep curStep = steplist[step];
                            if (curStep != null)
                            {
                                int[] mingciarr = curStep.end_mingci_site;
                                if (mingciarr != null && mingciarr.Length > 0)
                                {
                                    for (int i = 0; i < mingciarr.Length; i++)
                                    {
                                        int num = mingciarr[i];
                                        if (num > 0 && (num - 1) < TextInfo.number.Length)
                                        {
                                            this.ShowUserTurnlabel(new TextInfo(i, TextInfo.number[num - 1]), this.minciLableVar, false);
                                        }
                                        else
                                        {
                                            this.ShowUserTurnlabel(new TextInfo(i, string.Empty), this.minciLableVar, false);
                                        }
                                    }
                                }
                            }
                        }
                        //洗牌退回的时候
                        else if (step < 0)
                        {
                            for (int i = 0; i < this.usertalkLabelVar.Length; i++)
                            {
                                this.ShowUserTurnlabel(new TextInfo(i, string.Empty), this.minciLableVar, false);
                                this.ShowUserTurnlabel(new TextInfo(i, string.Empty), this.usertalkLabelVar, false);
                            }
                        }
                    }
                }
            }
        }

        public void ShowDizhuPokerIcon(string gameid, int site, string[] cardid, int i, GameObject go)
        {
            // Decorates one card by curGameIdVar. Only the last card of a seat (i == cardid.Length
            // - 1) can get the seat icon, and ids outside the four cases leave the icons
            // unchanged. Where a seat matches both king markers, the first-king branch wins
            // because it is tested first.
            switch (gameid)
            {
                // The lower icon is always hidden here, and the seat in ifitstKingPosiVar gets the
                // "地主字" sprite on its last card.
                case "ddz":
                case "jzd":
                    {
                        go.transform.Find("icondown").gameObject.SetActive(false);
                        if (i == (cardid.Length - 1) && ifitstKingPosiVar != -1 && ifitstKingPosiVar == site)
                        {
                            go.transform.Find("icon/Sprite").GetComponent<UISprite>().spriteName = "地主字";
                            go.transform.Find("icon/Sprite").GetComponent<UISprite>().MakePixelPerfect();
                            go.transform.Find("icon").gameObject.SetActive(true);
                            go.transform.Find("icon_guan").gameObject.SetActive(false);
                        }
                        else
                        {
                            go.transform.Find("icon").gameObject.SetActive(false);
                            go.transform.Find("icon_guan").gameObject.SetActive(false);
                        }
                        break;
                    }
                // The friend card gets the lower icon; the first-king seat's last card shows "王"
                // when that seat is also the call, mingpai or nianLiu seat, and "大王文字" otherwise,
                // while the second-king seat's last card also gets its icon switched on.
                case "jzdfive":
                    {
                        if (iFriendCardVar > 0 && go.name == iFriendCardVar.ToString())
                        {
                            go.transform.Find("icondown").gameObject.SetActive(true);
                        }
                        else
                        {
                            go.transform.Find("icondown").gameObject.SetActive(false);
                        }
                        if (i == (cardid.Length - 1) && ifitstKingPosiVar != -1 && ifitstKingPosiVar == site)
                        {
                            if (site == iCallSiteVar || site == imingpaiSiteVar || site == inianLiuSiteVar)
                            {
                                go.transform.Find("icon/Sprite").GetComponent<UISprite>().spriteName = "王";
                            }
                            else
                            {
                                go.transform.Find("icon/Sprite").GetComponent<UISprite>().spriteName = "大王文字";
                            }
                            go.transform.Find("icon/Sprite").GetComponent<UISprite>().MakePixelPerfect();
                            go.transform.Find("icon").gameObject.SetActive(true);
                            go.transform.Find("icon_guan").gameObject.SetActive(false);
                        }
                        else if (i == (cardid.Length - 1) && isecondKingPosiVar != -1 && isecondKingPosiVar == site)
                        {
                            if (site == inianLiuSiteVar)
                            {
                                go.transform.Find("icon/Sprite").GetComponent<UISprite>().spriteName = "王";
                            }
                            else
                            {
                                go.transform.Find("icon/Sprite").GetComponent<UISprite>().spriteName = "小王文字";
                            }
                            go.transform.Find("icon/Sprite").GetComponent<UISprite>().spriteName = "小王文字";
                            go.transform.Find("icon/Sprite").GetComponent<UISprite>().MakePixelPerfect();
                            go.transform.Find("icon").gameObject.SetActive(true);
                            go.transform.Find("icon_guan").gameObject.SetActive(false);
                        }
                        else
                        {
                            go.transform.Find("icon").gameObject.SetActive(false);
                            go.transform.Find("icon_guan").gameObject.SetActive(false);
                        }
                        break;
                    }
                // The seat icon goes to the crown child instead of icon when the king seat is the
                // call or mingpai seat, or the nianLiu seat while both king markers name the same
                // seat; otherwise "红a字" shows on icon. The second-king seat follows the same rule.
                case "jzdfour":
                    {
                        go.transform.Find("icon").gameObject.SetActive(false);
                        go.transform.Find("icon_guan").gameObject.SetActive(false);
                        if (iFriendCardVar > 0 && go.name == iFriendCardVar.ToString())
                        {
                            go.transform.Find("icondown").gameObject.SetActive(true);
                        }
                        else
                        {
                            go.transform.Find("icondown").gameObject.SetActive(false);
                        }
                        if (i == (cardid.Length - 1) && ifitstKingPosiVar != -1 && ifitstKingPosiVar == site)
                        {

                            if (site == iCallSiteVar || site == imingpaiSiteVar)
                            {
                                go.transform.Find("icon_guan/Sprite").GetComponent<UISprite>().spriteName = "皇冠";
                                go.transform.Find("icon_guan").gameObject.SetActive(true);
                            }
                            else if (site == inianLiuSiteVar && isecondKingPosiVar == ifitstKingPosiVar)
                            {
                                go.transform.Find("icon_guan/Sprite").GetComponent<UISprite>().spriteName = "皇冠";
                                go.transform.Find("icon_guan").gameObject.SetActive(true);
                            }
                            else
                            {
                                go.transform.Find("icon/Sprite").GetComponent<UISprite>().spriteName = "红a字";
                                go.transform.Find("icon").gameObject.SetActive(true);
                            }
                        }
                        else if (i == (cardid.Length - 1) && isecondKingPosiVar != -1 && isecondKingPosiVar == site)
                        {
                            if (site == iCallSiteVar || site == imingpaiSiteVar)
                            {
                                go.transform.Find("icon_guan/Sprite").GetComponent<UISprite>().spriteName = "皇冠";
                                go.transform.Find("icon_guan").gameObject.SetActive(true);
                            }
                            else if (site == inianLiuSiteVar && isecondKingPosiVar == ifitstKingPosiVar)
                            {
                                go.transform.Find("icon_guan/Sprite").GetComponent<UISprite>().spriteName = "皇冠";
                                go.transform.Find("icon_guan").gameObject.SetActive(true);
                            }
                            else
                            {
                                go.transform.Find("icon/Sprite").GetComponent<UISprite>().spriteName = "红a字";
                                go.transform.Find("icon").gameObject.SetActive(true);
                            }
                        }
                        else
                        {
                            go.transform.Find("icon").gameObject.SetActive(false);
                            go.transform.Find("icon_guan").gameObject.SetActive(false);
                        }
                        break;
                    }
                // All three icons are cleared first; the tianyao seat gets "天要", and the dizhu
                // seat gets "地主字" only when it is a different seat, so a seat holding both shows
                // "天要".
                case "wangsan":
                    {
                        go.transform.Find("icon").gameObject.SetActive(false);
                        go.transform.Find("icon_guan").gameObject.SetActive(false);
                        go.transform.Find("icondown").gameObject.SetActive(false);
                        if (this.istianyaoVar != -1 && i == (cardid.Length - 1) && this.istianyaoVar == site)
                        {
                            go.transform.Find("icon/Sprite").GetComponent<UISprite>().spriteName = "天要";
                            go.transform.Find("icon").gameObject.SetActive(true);
                        }
                        else if (this.isdizhuVar != -1 && this.isdizhuVar != this.istianyaoVar && i == (cardid.Length - 1)
                            && this.isdizhuVar == site)
                        {
                            go.transform.Find("icon/Sprite").GetComponent<UISprite>().spriteName = "地主字";
                            go.transform.Find("icon/Sprite").GetComponent<UISprite>().MakePixelPerfect();
                            go.transform.Find("icon").gameObject.SetActive(true);
                        }
                        break;
                    }
            }
        }

        public virtual void SetEventIconActive(GADeskInfo dinfo)
        {
            // Shows an event icon in the first of the slots event0 to event2 that CanSetIcon
            // accepts. Empty, Call, Ming and Liu first clear all three slots, so they start from a
            // blank row; Empty stops there, since its name is empty and every slot refuses it. A
            // negative seat does nothing.
            if (dinfo.NsiteVar < 0)
            {
                return;
            }
            eventiconVar[dinfo.NsiteVar].gameObject.SetActive(true);
            if (dinfo.eventIcon == EventIcon.Empty ||
                dinfo.eventIcon == EventIcon.Call ||
                dinfo.eventIcon == EventIcon.Ming ||
                dinfo.eventIcon == EventIcon.Liu)
            {
                for (int i = 0; i < 3; i++)
                {
                    this.eventiconVar[dinfo.NsiteVar].transform.Find("event" + i).GetComponent<UISprite>().spriteName = string.Empty;
                    this.eventiconVar[dinfo.NsiteVar].transform.Find("event" + i).gameObject.SetActive(false);
                }
            }
            // With event0 showing "小图标-大王" and event1 hidden, setting Liang is refused at slot 0
            // because of the different name and placed in slot 1.
            for (int i = 0; i < 3; i++)
            {
                string tarname = EventIconName(dinfo.eventIcon);
                var canset = CanSetIcon(tarname, dinfo.eventIcon, this.eventiconVar[dinfo.NsiteVar].transform, i);
                if (canset)
                {
                    this.eventiconVar[dinfo.NsiteVar].transform.Find("event" + i).GetComponent<UISprite>().spriteName = EventIconName(dinfo.eventIcon);
                    this.eventiconVar[dinfo.NsiteVar].transform.Find("event" + i).GetComponent<UISprite>().MakePixelPerfect();
                    this.eventiconVar[dinfo.NsiteVar].transform.Find("event" + i).gameObject.SetActive(true);
                    return;
                }
            }
        }

        /// <summary>
        /// Clears matching icons for the one given seat only; inactive holders and inactive
        /// children are skipped.
        /// </summary>
        public void ClearEventIconByType(int site, EventIcon e)
        {
            string tarname = EventIconName(e);
            for (int i = 0; i < eventiconVar.Length; i++)
            {
                if (site == i)
                {
                    var parent = eventiconVar[i];
                    if (parent.gameObject.activeSelf)
                    {
                        for (int j = 0; j < parent.childCount; j++)
                        {
                            var item = parent.GetChild(j);
                            if (item.gameObject.activeSelf)
                            {
                                if (item.GetComponent<UISprite>().spriteName == tarname)
                                {
                                    item.GetComponent<UISprite>().spriteName = string.Empty;
                                    item.gameObject.SetActive(false);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same clearing as the per-seat overload, applied to every seat's holder.
        /// </summary>
        public void ClearEventIconByType(EventIcon e)
        {
            string tarname = EventIconName(e);
            for (int i = 0; i < eventiconVar.Length; i++)
            {
                var parent = eventiconVar[i];
                if (parent.gameObject.activeSelf)
                {
                    for (int j = 0; j < parent.childCount; j++)
                    {
                        var item = parent.GetChild(j);
                        if (item.gameObject.activeSelf)
                        {
                            if (item.GetComponent<UISprite>().spriteName == tarname)
                            {
                                item.GetComponent<UISprite>().spriteName = string.Empty;
                                item.gameObject.SetActive(false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps an event to its sprite name; Empty and any value without a case give an empty name,
        /// which CanSetIcon always refuses.
        /// </summary>
        public string EventIconName(EventIcon e)
        {
            string name = string.Empty;
            switch (e)
            {
                case EventIcon.Dawang:
                    name = "小图标-大王";
                    break;
                case EventIcon.Xiaowang:
                    name = "小图标-小王";
                    break;
                case EventIcon.Call:
                    name = "小图标-喊";
                    break;
                case EventIcon.Liang:
                    name = "小图标-亮";
                    break;
                case EventIcon.Ming:
                    name = "小图标-明";
                    break;
                case EventIcon.Jiu:
                    name = "小图标-揪";
                    break;
                case EventIcon.Liu:
                    name = "小图标-溜";
                    break;
                case EventIcon.Chuai:
                    name = "踹";
                    break;
                case EventIcon.FanChuai:
                    name = "反踹";
                    break;
                case EventIcon.RedA:
                    name = "红a";
                    break;
                case EventIcon.RedA_x:
                    name = "红a_x";
                    break;
                case EventIcon.Empty:
                    name = string.Empty;
                    break;
                default:
                    break;
            }

            return name;
        }

        public bool CanSetIcon(string tarname, EventIcon e, Transform par, int index)
        {
            // Apart from Chuai, an icon is refused when any active slot already shows it or shows
            // the Liu, Ming or Call sprite, so those three block further icons for the seat. The
            // slot at position index must then be hidden, or active with the same name, so a Chuai
            // can be set again over an existing Chuai slot. Children are taken by position,
            // matching event0 to event2 only when they come first in that order.
            if (e != EventIcon.Chuai)
            {
                for (int i = 0; i < par.childCount; i++)
                {
                    var item = par.GetChild(i).gameObject;
                    var itemName = item.GetComponent<UISprite>().spriteName;
                    if ((item.activeSelf && tarname == itemName)
                        || (item.activeSelf && itemName == "小图标-溜")
                        || tarname == string.Empty
                        || (item.activeSelf && itemName == "小图标-明")
                        || (item.activeSelf && itemName == "小图标-喊"))
                    {
                        return false;
                    }
                }
            }

            var go = par.GetChild(index).gameObject;
            var n = go.GetComponent<UISprite>().spriteName;
            if ((go.activeSelf && n != tarname)
                || (go.activeSelf && n == "小图标-溜")
                || tarname == string.Empty
                || (go.activeSelf && n == "小图标-明")
                || (go.activeSelf && n == "小图标-喊"))
            {
                return false;
            }
            return true;
        }

        public virtual void UpdatePlayerEvent(int step)
        {
            
        }

        /// <summary>
        /// Returns a new array in reverse order and leaves card unchanged; an empty array gives an
        /// empty one.
        /// </summary>
        public string[] ReveseArray(string[] card)
        {
            int j = card.Length - 1;
            string[] newcard = new string[card.Length];
            for (int i = 0; i < newcard.Length; i++)
            {
                newcard[i] = card[j];
                j--;
            }
            return newcard;
        }

        /// <summary>
        /// Reverses a comma-separated list: "3,7,9" becomes "9,7,3"; an empty string splits into
        /// one empty entry and comes back empty.
        /// </summary>
        public string ReveseString(string card)
        {
            string[] tarString = card.Split(',');
            tarString = ReveseArray(tarString);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < tarString.Length; i++)
            {
                sb.Append(tarString[i]);
                if (i < tarString.Length - 1)
                {
                    sb.Append(",");
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// For seats marked 1 in cur_system_play, shows the delay holder with "delaysendcard" when
        /// the seat played cards and "delay" when it passed ("-1"); a null or empty entry shows the
        /// holder with both hidden. Other seats are hidden fully. putout_cards needs an entry for
        /// each seat in cur_system_play. Below zero hides all seats; past the list nothing changes.
        /// </summary>
        public virtual void ShowDelay(int step)
        {
            FrdGameRecPartItem curRecItem = FrdGameRecList.GetFrdGamePartItem(playBackProxyVar.video_code);
            if (curRecItem != null)
            {
                FrdGamePartVideo curPartVido = curRecItem.part_video;
                if (curPartVido != null)
                {
                    List<FrdGamePartVideoStep> steplist = curPartVido.step_list;
                    if (steplist != null && steplist.Count > 0)
                    {
                        if (step >= 0 && step < steplist.Count)
                        {
                            FrdGamePartVideoStep curStep = steplist[step];
                            if (curStep != null)
                            {
                                int[] speIndex = curStep.cur_system_play;
                                string[] slog = curStep.putout_cards;
                                if (speIndex != null && speIndex.Length > 0)
                                {
                                    for (int i = 0; i < speIndex.Length; i++)
                                    {
                                        if (curStep.cur_system_play[i] == 1)
                                        {
                                            this.delaySendVar[i].gameObject.SetActive(true);
                                            this.delaySendVar[i].Find("delaysendcard").gameObject.SetActive(!string.IsNullOrEmpty(slog[i]) && (slog[i] != "-1"));
                                            this.delaySendVar[i].Find("delay").gameObject.SetActive(slog[i] == "-1");
                                        }
                                        else
                                        {
                                            this.delaySendVar[i].Find("delaysendcard").gameObject.SetActive(false);
                                            this.delaySendVar[i].Find("delay").gameObject.SetActive(false);
                                            this.delaySendVar[i].gameObject.SetActive(false);
                                        }
                                    }
                                }
                            }
                        }
                        else if (step < 0)
                        {
                            for (int i = 0; i < this.delaySendVar.Length; i++)
                            {
                                this.delaySendVar[i].Find("delaysendcard").gameObject.SetActive(false);
                                this.delaySendVar[i].Find("delay").gameObject.SetActive(false);
                                this.delaySendVar[i].gameObject.SetActive(false);
                            }
                        }
                    }
                }
            }
        }

        private int GetSendCardCount(Transform par)
        {
            if (par != null)
            {
                return par.childCount;
            }
            return 0;
        }

        /// <summary>
        /// With bChange false, every seat's hand cards turn white. With bChange true, only the
        /// tianyao seat and seats flagged 1 in istianchuaiVar are touched: their first 3 or 4 cards
        /// are skipped and the rest darkened to (32, 32, 32), so a tianyao seat with 10 cards
        /// darkens cards 3 to 9. Seat counts come from site_cards, while colours apply to the
        /// children now in each grid.
        /// </summary>
        public void InitHandCard_change_color(bool bChange = false)
        {
            FrdGameRecPartItem curRecItem = FrdGameRecList.GetFrdGamePartItem(playBackProxyVar.video_code);
            if (curRecItem != null)
            {
                FrdGamePartVideo curPartVido = curRecItem.part_video;
                if (curPartVido != null)
                {
                    string[] card = curPartVido.site_cards;
                    if (card != null)
                    {                        
                        for (int i = 0; i < card.Length; i++)
                        {
                            int iCountTemp = 0;

                            if (bChange)
                            {
                                // The tianyao seat is tested first, so it keeps 3 cards even when
                                // its istianchuaiVar flag is 1; istianchuaiVar must be set before
                                // calling with bChange true.
                                if (i == this.istianyaoVar)
                                {
                                    iCountTemp = 3;
                                }
                                else if (this.istianchuaiVar[i] == 1)
                                {
                                    iCountTemp = 4;
                                }
                                else
                                {
                                    continue;
                                }
                            }

                            if (handCardParentVar[i].childCount > 0)
                            {
                                for (int j = 0; j < handCardParentVar[i].childCount; j++)
                                {
                                    if (bChange)
                                    {
                                        if (j < iCountTemp)
                                        {
                                            continue;
                                        }
                                    }
                                    GameObject go = this.handCardParentVar[i].GetChild(j).gameObject;
                                    UISprite curUISprite = go.transform.GetComponent<UISprite>();
                                    if (bChange)
                                    {
                                        curUISprite.color = CardSgCoLor;
                                    }
                                    else
                                    {
                                        curUISprite.color = CardNormalSgCoLor;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Both colours are built anew on each read, and both keep alpha at 255.
        /// </summary>
        public Color32 CardSgCoLor
        {
            get
            {
                return new Color32(32, 32, 32, 255);
            }
        }
        public Color32 CardNormalSgCoLor
        {
            get
            {
                return new Color32(255, 255, 255, 255);
            }
        }
        public virtual void CheckGiveUp(int step)
        {
            // When the record's cur_card equals "100" and a dizhu seat is set, that seat's played
            // cards are cleared and the surrender label is shown, with its marker on only if that
            // seat is the current player. Other records, and indexes outside the list, change
            // nothing.
            FrdGameRecPartItem curRecItem = FrdGameRecList.GetFrdGamePartItem(playBackProxyVar.video_code);
            if (curRecItem != null)
            {
                FrdGamePartVideo curPartVido = curRecItem.part_video;
                if (curPartVido != null)
                {
                    List<FrdGamePartVideoStep> steplist = curPartVido.step_list;
                    if (steplist != null && steplist.Count > 0)
                    {
                        if (step >= 0 && step < steplist.Count)
                        {
                            FrdGamePartVideoStep curStep = steplist[step];
                            if (curStep != null)
                            {
                                if (curStep.cur_card == "100" && this.isdizhuVar != -1)
                                {
                                    ClearPoker(this.sendCardParentVar[this.isdizhuVar]);
                                    this.ShowUserTurnlabel(new TextInfo(this.isdizhuVar, TextInfo.touxiang),
                                        this.usertalkLabelVar, curStep.cur_play_site == this.isdizhuVar);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs only the base initialisation, without this class's widget lookups and handlers, so
        /// none of the cached fields are set by it.
        /// </summary>
        public void fkd()
        {
            base.Func_InitView();
        }


    }


}
