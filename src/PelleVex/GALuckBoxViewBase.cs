/*
 * Drives the luck box view, its progress button and its chest-opening reward animation.
 * Func_InitView must run first, because it finds every child transform by path, sets the icon
 * textures and leaves the end panel, reward icons and particles hidden. Func_UpdateProcess reads
 * the LuckWheel from GameClient and writes the remaining-count text on the box button.
 * Func_PlayEffect starts two coroutines on Main.instance: one plays four timed sounds, and
 * WaitForFirstOver plays the chest animation, then chains through Func_PlayNext into
 * WaitForSecondOver, which shows the reward and finally raises PlayBoxEffectFinish. Several
 * virtual methods are empty hooks for derived views.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RenvoVio.BaseCom;
using UnityEngine;

namespace PelleVex {
    /// <summary>
    /// Holds references found once in Func_InitView and reused by every later call, so none of the
    /// members below work on a view that has not been initialised.
    /// </summary>
    public class GALuckBoxViewBase : GAViewBase {
        public System.Action checkDuiHuanHuaFei;

        public GALuckBoxViewBase(UIAsset asset)
        : base(asset) {
        }

        /// <summary>
        /// Scene transforms and objects resolved by path in Func_InitView; they stay null until
        /// then.
        /// </summary>
        protected UnityEngine.Transform _panel;
        protected UnityEngine.Transform _btnPanel;
        protected UnityEngine.Transform _boxpanel;
        protected UnityEngine.Transform _endpanel;
        protected UnityEngine.Transform _boxpanelAnimalRun;
        protected UnityEngine.GameObject _btnBox;
        protected UnityEngine.GameObject _btnDuihuan;
        protected UnityEngine.GameObject _ftableBtnBox;
        /// <summary>
        /// Not assigned in this class; Func_UpdateHuafeiProgress leaves the bar alone while it
        /// stays null.
        /// </summary>
        protected UnityEngine.Transform _ProgressBar;
        /// <summary>
        /// Not assigned in this class; it must be set before Func_SetDuiHuaFeiPopActive or
        /// Func_UpdateHuafeiPopLabel run.
        /// </summary>
        protected UnityEngine.Transform _pop;
        protected UILabel _progressinfo;
        protected UILabel _rewardlable;
        /// <summary>
        /// Objects under panelend/chest. InitRewardPartial turns all reward particles off, and
        /// Func_SetRewardpartical then turns on at most one of them.
        /// </summary>
        protected UnityEngine.GameObject _effectbox;
        protected UnityEngine.GameObject _effectbg;
        protected UnityEngine.GameObject _effectPangxie;
        protected UnityEngine.GameObject _effectcoin;
        protected UnityEngine.GameObject _effectBisaipai;
        protected UnityEngine.GameObject _effectLpA;
        protected UnityEngine.GameObject _effectLpB;
        protected UnityEngine.GameObject _effectBlueDiamond;
        protected UnityEngine.GameObject _effectRedDiamond;
        /// <summary>
        /// Reward icons under chest_ui/Reward. InitReward hides all of them before Func_UpdateRward
        /// shows the one matching the award kind.
        /// </summary>
        protected UnityEngine.GameObject _rewardPx;
        protected UnityEngine.GameObject _rewardCoin;
        protected UnityEngine.GameObject _rewardbisaipai;
        protected UnityEngine.GameObject _rewardLpA;
        protected UnityEngine.GameObject _rewardLpB;
        protected UnityEngine.GameObject _rewardRedDiamond;
        protected UnityEngine.GameObject _rewardBlueDiamond;
        protected UnityEngine.GameObject _rewardShiwu;
        /// <summary>
        /// Raised at the very end of WaitForSecondOver, only when set. It runs inside a try, so an
        /// exception from a handler is swallowed.
        /// </summary>
        public System.Action PlayBoxEffectFinish;
        /// <summary>
        /// Fired from the NGUI onPress of _btnBox through Func_PressBtnBoxEvent, with the pressed
        /// object and whether it is pressed down.
        /// </summary>
        public delegate void PressBtnBox(UnityEngine.GameObject go, bool ispress);

        public event PressBtnBox pressBtnBox;

        /// <summary>
        /// The button panel is shown while it is being wired and hidden again at the end. The end
        /// panel is hidden both early and last, so the view starts with only the box panels in
        /// their scene state.
        /// </summary>
        protected override void Func_InitView() {
            base.Func_InitView();
            _panel = _view.transform;
            _btnPanel = _panel.Find("right/panelBtn");
            _btnPanel.gameObject.SetActive(true);

            _boxpanel = _panel.Find("panelBox");
            _boxpanel.Find("text/huafeiquan").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_01");
            _boxpanel.Find("text/dou").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_03");
            _boxpanel.transform.Find("text/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("290015");

            _boxpanelAnimalRun = _panel.Find("panelBoxAnimalRun");
            _boxpanelAnimalRun.Find("text/huafeiquan").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_01");
            _boxpanelAnimalRun.Find("text/dou").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_03");
            // Fixed local offsets for the two icons in the animal-run variant of the box panel;
            // the plain box panel keeps its scene positions.
            _boxpanelAnimalRun.Find("text/huafeiquan").transform.localPosition = new Vector3(50f, 18, 0);
            _boxpanelAnimalRun.Find("text/dou").transform.localPosition = new Vector3(155f, 18, 0);

            _endpanel = _panel.Find("panelend");
            _endpanel.gameObject.SetActive(false);

            _btnBox = _btnPanel.Find("BtnBox").gameObject;
            _ftableBtnBox = _btnPanel.Find("ftableBtnBox").gameObject;
            _ftableBtnBox.gameObject.SetActive(false);
            // Subscribes once per initialisation, so running Func_InitView again would add a
            // second handler and raise pressBtnBox twice per press.
            UIEventListener.Get(_btnBox).onPress += Func_PressBtnBoxEvent;
            _progressinfo = _btnBox.transform.Find("info").GetComponent<UILabel>();

            _rewardlable = _endpanel.Find("chest/chest_ui/Reward/count").GetComponent<UILabel>();

            _rewardPx = _endpanel.Find("chest/chest_ui/Reward/pangxie").gameObject;
            _rewardCoin = _endpanel.Find("chest/chest_ui/Reward/coin").gameObject;
            _rewardbisaipai = _endpanel.Find("chest/chest_ui/Reward/bisaiquan").gameObject;
            _rewardLpA = _endpanel.Find("chest/chest_ui/Reward/lpA").gameObject;
            _rewardLpB = _endpanel.Find("chest/chest_ui/Reward/lpB").gameObject;
            // Gives the crab reward icon the same "common_01" texture used by the huafeiquan icons
            // above.
            _rewardPx.GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_01");
            _rewardRedDiamond = _endpanel.Find("chest/chest_ui/Reward/reddiam").gameObject;
            _rewardBlueDiamond = _endpanel.Find("chest/chest_ui/Reward/bluediam").gameObject;
            _rewardShiwu = _endpanel.Find("chest/chest_ui/Reward/shiwuAward").gameObject;
            // The diamond and shiwuAward icons are not hidden here; InitReward hides them before
            // any reward is shown.
            _rewardCoin.gameObject.SetActive(false);
            _rewardPx.gameObject.SetActive(false);
            _rewardbisaipai.SetActive(false);
            _rewardLpA.SetActive(false);
            _rewardLpB.SetActive(false);

            _effectbox = _endpanel.Find("chest/chest_effect").gameObject;
            _effectbg = _endpanel.Find("chest/chest_ui").gameObject;
            _effectPangxie = _endpanel.Find("chest/chest_ui/Reward_partical/PX").gameObject;
            _effectcoin = _endpanel.Find("chest/chest_ui/Reward_partical/coin").gameObject;
            _effectBisaipai = _endpanel.Find("chest/chest_ui/Reward_partical/bsq").gameObject;
            _effectLpA = _endpanel.Find("chest/chest_ui/Reward_partical/lpA").gameObject;
            _effectLpB = _endpanel.Find("chest/chest_ui/Reward_partical/lpB").gameObject;
            _effectBlueDiamond = _endpanel.Find("chest/chest_ui/Reward_partical/bluedia").gameObject;
            _effectRedDiamond = _endpanel.Find("chest/chest_ui/Reward_partical/reddia").gameObject;
            // Swaps the texture on the crab particle's renderer material, so its particles match
            // the "common_01" icon.
            _effectPangxie.GetComponent<ParticleSystem>().GetComponent<Renderer>().material.mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_01");
            _effectcoin.SetActive(false);
            _effectPangxie.SetActive(false);
            _effectBisaipai.SetActive(false);
            _effectbox.SetActive(false);
            _effectbg.SetActive(false);
            _effectLpA.SetActive(false);
            _effectLpB.SetActive(false);
            _endpanel.gameObject.SetActive(false);
            _btnPanel.gameObject.SetActive(false);
        }

        public virtual void Func_SetLuckBoxButtonRenderQ(int renderQ) {
            // The buttons live under the "right" child's UIPanel, so its starting render queue
            // decides how they sort against other panels.
            _panel.Find("right").GetComponent<UIPanel>().startingRenderQueue = renderQ;
        }

        public virtual void Func_SetLuckBoxButtonPanelDepth(int depth) {
            _panel.Find("right").GetComponent<UIPanel>().depth = depth;
        }

        /// <summary>
        /// Alpha is 1 when clickable and 0.4 otherwise, and a disabled state also hides the box
        /// panel. The alpha goes on the whole _btnPanel widget, which Func_SetBtnDuihuanHuafeiAlpha
        /// also writes, so whichever of the two runs last sets the shared transparency.
        /// </summary>
        public virtual void Func_SetBtnBoxAlpha(bool isCanClick) {
            float alptVar;
            alptVar = 1;
            if (!isCanClick) {
                alptVar = 0.4f;
                Func_ShowBoxPanel(false);
            }

            _btnPanel.GetComponent<UIWidget>().alpha = alptVar;
            // Turning the collider off stops NGUI from sending presses, so a dimmed button cannot
            // be tapped.
            _btnBox.GetComponent<Collider>().enabled = isCanClick;
        }

        /// <summary>
        /// Same 1 or 0.4 alpha rule as Func_SetBtnBoxAlpha on the same panel widget. Disabling also
        /// closes the pop and turns off the _btnDuihuan collider.
        /// </summary>
        public virtual void Func_SetBtnDuihuanHuafeiAlpha(bool isCanClick) {
            float alptVar;
            alptVar = 1;
            if (!isCanClick) {
                alptVar = 0.4f;
                Func_SetDuiHuaFeiPopActive(false);
            }
            _btnPanel.GetComponent<UIWidget>().alpha = alptVar;
            Func_SetBtnDuihuanHuafeiEnable(isCanClick);
        }

        public virtual void Func_SetBtnDuihuanHuafeiEnable(bool isCanClick) {
            _btnDuihuan.GetComponent<Collider>().enabled = isCanClick;
        }

        protected void Func_PressBtnBoxEvent(UnityEngine.GameObject go, bool press) {
            // A null sender is ignored; otherwise the press is forwarded to the pressBtnBox
            // subscribers.
            if (go != null) {
                pressBtnBox(go, press);
            }
        }

        public void Func_ShowUI() {
            _btnPanel.gameObject.SetActive(true);
        }

        /// <summary>
        /// Does nothing before the view exists. Otherwise it always activates the root view, even
        /// when flag is false, and only toggles the box panel itself.
        /// </summary>
        public virtual void Func_ShowBoxPanel(bool flag) {
            if (_view == null) {
                return;
            }
            _view.SetActive(true);
            _boxpanel.gameObject.SetActive(flag);
        }

        public virtual void Func_ShowBoxPanelAnimalRun(bool flag) {
            if (_view == null) {
                return;
            }
            _view.SetActive(true);
            _boxpanelAnimalRun.gameObject.SetActive(flag);
        }

        public virtual void Func_InitSet() {
        }

        public virtual void Func_SetNextValue(int val) {
        }

        /// <summary>
        /// Shows the box button when a LuckWheel exists and hides it otherwise. The remaining count
        /// is gamecount minus cur_value, e.g. 10 and 7 give 3. wh_type 0 and 2 pass that count to
        /// the three-argument overload; 1 and 3 use the two-argument overload, which computes it
        /// again; types 2 and 3 select the "game" text. Any other wh_type shows the button but
        /// leaves the text as it was.
        /// </summary>
        public virtual void Func_UpdateProcess() {
            if (_view == null) {
                return;
            }
            LuckWheel luckwheel = GameClient.GetLuckWheel();
            if (luckwheel != null) {
                _view.SetActive(true);
                _btnBox.gameObject.SetActive(true);
                int lastcount = luckwheel.gamecount - luckwheel.cur_value;
                if (luckwheel.wh_type == 0) {
                    Func_LuckBoxMisson(luckwheel, lastcount, false);
                }
                else if (luckwheel.wh_type == 1) {
                    Func_LuckBoxMisson(luckwheel, false);
                }
                else if (luckwheel.wh_type == 2) {
                    Func_LuckBoxMisson(luckwheel, lastcount, true);
                }
                else if (luckwheel.wh_type == 3) {
                    Func_LuckBoxMisson(luckwheel, true);
                }
            }
            else {
                _btnBox.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Computes the remaining count itself. Zero picks one of two fixed texts and any other
        /// value is inserted into a formatted text; a negative count, when cur_value exceeds
        /// gamecount, also takes the formatted branch.
        /// </summary>
        public virtual void Func_LuckBoxMisson(LuckWheel luckwheel, bool isGame) {
            _btnBox.gameObject.SetActive(true);
            _progressinfo.gameObject.SetActive(true);
            int lastcount = luckwheel.gamecount - luckwheel.cur_value;
            if (lastcount == 0) {
                if (!isGame) {
                    _progressinfo.text = GATextManager.Instance.GetByID("270001");
                }
                else {
                    _progressinfo.text = GATextManager.Instance.GetByID("270002");
                }
            }
            else {
                if (!isGame) {
                    _progressinfo.text = GATextManager.Instance.GetByID("270003", lastcount.ToString());
                }
                else {
                    _progressinfo.text = GATextManager.Instance.GetByID("270004", lastcount.ToString());
                }
            }
        }

        /// <summary>
        /// Uses the caller's lastCount as given instead of reading it from luckwheel, and picks
        /// from a separate set of four text IDs.
        /// </summary>
        public virtual void Func_LuckBoxMisson(LuckWheel luckwheel, int lastCount, bool isGame) {
            _btnBox.gameObject.SetActive(true);
            _progressinfo.gameObject.SetActive(true);

            if (lastCount == 0) {
                if (!isGame) {
                    _progressinfo.text = GATextManager.Instance.GetByID("270005");
                }
                else {
                    _progressinfo.text = GATextManager.Instance.GetByID("270006");
                }
            }
            else {
                if (!isGame) {
                    _progressinfo.text = GATextManager.Instance.GetByID("270007", lastCount.ToString());
                }
                else {
                    _progressinfo.text = GATextManager.Instance.GetByID("270008", lastCount.ToString());
                }
            }
        }

        /// <summary>
        /// Only starts when a LuckWheel exists: it hides the box and button panels, then runs the
        /// animation chain and the sound sequence side by side on Main.instance. Any exception is
        /// swallowed, so a failure here just plays nothing.
        /// </summary>
        public virtual void Func_PlayEffect() {
            try {
                LuckWheel luckwheel = GameClient.GetLuckWheel();
                if (luckwheel != null) {
                    Func_ShowBoxPanel(false);
                    _btnPanel.gameObject.SetActive(false);
                    Main.instance.StartCoroutine(WaitForFirstOver());
                    Main.instance.StartCoroutine(PlayLuckBoxSound());
                }
            }
            catch {
            }
        }

        /// <summary>
        /// Plays four sound IDs parsed from strings at about 0.5 s, 0.95 s, 1.45 s and 1.46 s after
        /// the effect starts.
        /// </summary>
        public virtual IEnumerator PlayLuckBoxSound() {
            LuckWheel luckwheel = GameClient.GetLuckWheel();
            yield return new WaitForSeconds(0.5f);
            var wnh = "049000102";
            GAAudioClipManager.Instance.PlaySoundStart(uint.Parse(wnh), false);
            yield return new WaitForSeconds(0.45f);
            var wnd = "049000103";
            GAAudioClipManager.Instance.PlaySoundStart(uint.Parse(wnd), false);

            yield return new WaitForSeconds(0.50f);
            var swk = "049000100";
            GAAudioClipManager.Instance.PlaySoundStart(uint.Parse(swk), false);

            yield return new WaitForSeconds(0.01f);
            var sdc = "049000101";
            GAAudioClipManager.Instance.PlaySoundStart(uint.Parse(sdc), false);
        }

        /// <summary>
        /// Phase one sets the reward particle from the LuckWheel award type, opens the end panel
        /// and chest, and starts the chest effect. A null LuckWheel throws inside the first try, so
        /// the remaining steps of that block are skipped.
        /// </summary>
        public virtual IEnumerator WaitForFirstOver() {
            try {
                LuckWheel luckwheel = GameClient.GetLuckWheel();
                Func_SetRewardpartical((AwardKinds)luckwheel.award_type);
                _endpanel.gameObject.SetActive(true);
                _endpanel.transform.Find("chest").gameObject.SetActive(true);
                _effectbox.SetActive(true);
                _btnPanel.gameObject.SetActive(true);
            }
            catch {
            }
            // Waits one frame so the Animator has entered its state before its clip length is
            // read.
            yield return 0;
            var a_acg = 0.0f;
            try {
                Func_ShowBoxPanel(false);
                // If the Animator is missing or the read fails, a_acg stays 0 and the wait below
                // ends immediately.
                a_acg = _effectbox.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length;
            }
            catch {
            }

            yield return new WaitForSeconds(a_acg);

            try {
                Func_ShowBoxPanel(false);
                _btnPanel.gameObject.SetActive(false);
            }
            catch {
            }
            // Outside any try, so phase two always starts once this coroutine gets this far.
            Func_PlayNext();
        }

        /// <summary>
        /// Clears every reward particle, then turns on the one for the given kind. challebgB and
        /// dizmondBox share the LpB particle, no case turns on the diamond particles, and an
        /// unlisted kind leaves all of them off.
        /// </summary>
        public virtual void Func_SetRewardpartical(AwardKinds kinds) {
            InitRewardPartial();
            switch (kinds) {
                case AwardKinds.crab:
                    _effectPangxie.SetActive(true);
                    break;
                case AwardKinds.coin:
                    _effectcoin.SetActive(true);
                    break;
                case AwardKinds.bisaijuan:
                    _effectBisaipai.SetActive(true);
                    break;
                case AwardKinds.challengA:
                    _effectLpA.SetActive(true);
                    break;
                case AwardKinds.challebgB:
                case AwardKinds.dizmondBox:
                    _effectLpB.SetActive(true);
                    break;
            }
        }

        public void InitRewardPartial() {
            _effectcoin.SetActive(false);
            _effectPangxie.SetActive(false);
            _effectBisaipai.SetActive(false);
            _effectLpA.SetActive(false);
            _effectLpB.SetActive(false);
            _effectBlueDiamond.SetActive(false);
            _effectRedDiamond.SetActive(false);
        }

        public void Func_PlayNext() {
            // Runs phase two as its own coroutine on Main.instance, so this method returns at
            // once.
            Main.instance.StartCoroutine(WaitForSecondOver());
        }

        /// <summary>
        /// Phase two swaps the chest effect for the reward background and waits one frame. It then
        /// reads the background clip length, fills in the reward, waits that long and raises
        /// PlayBoxEffectFinish. Each step is wrapped in its own try, so a failure only skips that
        /// step.
        /// </summary>
        public virtual IEnumerator WaitForSecondOver() {
            var a_acg = 0.0f;
            try {
                _effectbox.SetActive(false);
                _effectbg.SetActive(true);
            }
            catch {
            }
            yield return 0;

            try {
                Func_ShowBoxPanel(false);
                a_acg = _effectbg.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length;
                Func_UpdateRward();
            }
            catch {
            }

            yield return new WaitForSeconds(a_acg);

            try {
                Func_ShowBoxPanel(false);
                if (PlayBoxEffectFinish != null) {
                    PlayBoxEffectFinish();
                }
            }
            catch {
            }
        }

        /// <summary>
        /// Takes the award kind and amount from the GALuckBoxProxy, not from the LuckWheel used for
        /// the particles, so the icon and the particle can differ if the two sources disagree.
        /// </summary>
        public virtual void Func_UpdateRward() {
            LuckWheel luckwheel = GameClient.GetLuckWheel();
            GALuckBoxProxy proxy = GameFacade.Instance.RetrieveProxy("LuckBoxProxy") as GALuckBoxProxy;
            InitReward();
            switch ((AwardKinds)proxy.AwardType) {
                case AwardKinds.crab:

                    _rewardPx.SetActive(true);
                    break;
                case AwardKinds.coin:
                    _rewardCoin.SetActive(true);
                    break;
                case AwardKinds.bisaijuan:
                    _rewardbisaipai.SetActive(true);
                    break;
                case AwardKinds.challengA:
                    _rewardLpA.SetActive(true);
                    break;
                case AwardKinds.challebgB:
                case AwardKinds.dizmondBox:
                    _rewardLpB.SetActive(true);
                    break;
            }
            string coubntVar = string.Empty;
            // The "0,000" format pads to four digits, so it is used only from 1000 upward: 12345
            // becomes "x12,345" with the culture's group separator, while 999 takes the plain
            // branch and stays "x999" instead of "0,999".
            if (proxy.FinalAward >= 1000) {
                coubntVar = "x" + proxy.FinalAward.ToString("0,000");
            }
            else {
                coubntVar = "x" + proxy.FinalAward;
            }
            _rewardlable.text = coubntVar;
        }

        /// <summary>
        /// Hides all eight reward icons so at most one is visible after Func_UpdateRward.
        /// </summary>
        public void InitReward() {
            _rewardCoin.gameObject.SetActive(false);
            _rewardPx.gameObject.SetActive(false);
            _rewardbisaipai.SetActive(false);
            _rewardLpA.SetActive(false);
            _rewardLpB.SetActive(false);
            _rewardBlueDiamond.SetActive(false);
            _rewardRedDiamond.SetActive(false);
            _rewardShiwu.gameObject.SetActive(false);
        }

        /// <summary>
        /// Stops both chest effects and closes the end panel. The button panel is re-enabled before
        /// Func_Hide, so it is already active when the view is next shown.
        /// </summary>
        public void Func_HideEffect() {
            Func_ShowBoxPanel(false);
            _btnPanel.gameObject.SetActive(true);
            _effectbox.SetActive(false);
            _effectbg.SetActive(false);
            _endpanel.gameObject.SetActive(false);
            Func_Hide();
        }

        /// <summary>
        /// Without a LuckWheel the box panel and button are always hidden and flag is ignored;
        /// otherwise flag alone decides whether the button shows.
        /// </summary>
        public virtual void Func_UpdateButton(bool flag) {
            if (_view != null) {
                LuckWheel luckwheel = GameClient.GetLuckWheel();
                if (luckwheel == null) {
                    Func_ShowBoxPanel(false);
                    _btnBox.gameObject.SetActive(false);
                }
                else {
                    _btnBox.gameObject.SetActive(flag);
                }
            }
        }

        public virtual void Func_SetDuiHuanHuafeiPanelActive(bool active) {
        }

        /// <summary>
        /// Samples the appear animation at time 0 to reset the pop, plays it only when showing, and
        /// refreshes the label in both cases.
        /// </summary>
        public virtual void Func_SetDuiHuaFeiPopActive(bool isactive) {
            if (_view != null) {
                _pop.gameObject.SetActive(isactive);
                Main.instance.AnimationSample(_pop.GetComponent<Animation>(), "btnDuihuan_pop_appear", 0);
                if (isactive) {
                    _pop.GetComponent<Animation>().Play("btnDuihuan_pop_appear");
                }
                Func_UpdateHuafeiPopLabel();
            }
        }

        /// <summary>
        /// Progress is PangXieVar divided by the target parsed from text "240103" in float
        /// division, e.g. 30 of 50 gives a bar value of 0.6 and "60%". The label is truncated to a
        /// whole number and capped at 100, but the bar value itself is not capped here. float.Parse
        /// throws if that text is not numeric.
        /// </summary>
        public virtual void Func_UpdateHuafeiProgress() {
            PlayerProxy playerproxy;
            int huafeiCount;
            float tgtHuaFei;
            float proc;
            if (_view != null) {
                playerproxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
                huafeiCount = playerproxy.MyInfo.PangXieVar;
                tgtHuaFei = float.Parse(GATextManager.Instance.GetByID("240103"));
                proc = ((float)huafeiCount) / tgtHuaFei * 100;
                if (_ProgressBar != null) {
                    _ProgressBar.GetComponent<UIProgressBar>().value = huafeiCount / tgtHuaFei;
                    _ProgressBar.Find("Label").GetComponent<UILabel>().text = (proc > 100 ? 100 : (int)proc) + "%";
                }
            }
        }

        public virtual void Func_UpdateHuafeiPopLabel() {
            string wtgt;
            if (_view != null) {
                wtgt = GATextManager.Instance.GetByID("240103");
                // Inserts the same target text "240103" into the template "240104", so the pop and
                // the progress bar read the same target.
                _pop.Find("Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("240104", wtgt);
            }
        }

        public virtual void Func_SetHuafeiAchorData() {
            if (_view != null) {
                // Sets the default anchor offset first, then overrides it for the CHICKEN and
                // DUIZI game types.
                _btnDuihuan.GetComponent<UIAnchor>().relativeOffset = new Vector2(-0.05f, 0.3f);
                if (GlobalVar.GetGameIdType(GlobalVar.GAME_ID) == RenvoVio.BaseCom.GameId_Type.CHICKEN || GlobalVar.GetGameIdType(GlobalVar.GAME_ID) == RenvoVio.BaseCom.GameId_Type.DUIZI) {
                    _btnDuihuan.GetComponent<UIAnchor>().relativeOffset = new Vector2(-0.05f, -0.04f);
                }
            }
        }

        /// <summary>
        /// Empty hook for derived views that show a box on friend tables; this method and the ones
        /// below do nothing here.
        /// </summary>
        public virtual void InitFriendTableBox(bool flag) {
        }

        public virtual void HideFriendTableBox() {
        }

        public virtual void Func_SetFtableBtnBox(Transform par) {
        }

        public virtual void Func_PopFtableBoxTips(bool active) {
        }
    }
}
