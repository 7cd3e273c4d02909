/*
 * Builds the friend-room version of the five-seat menu view. It caches the friend-table buttons,
 * shows or hides them by room ownership, ready state and game state, and sends every button's
 * tween-finish callback to onPressfTableButtonsVar. A single banker timer bar is moved under the
 * acting seat by Func_StartTimerBank, which also seeds the time-bank values on dproxyVar.
 * Func_TimebankRefreshTime, subscribed to Main.updateEvent in Func_InitUI, then counts those
 * values down each frame until Func_StopTimeBankClock unsubscribes it. Func_ShowNetWorkDelay shows
 * a disconnection bubble for the talking seat unless the timer bar is active there.
 */
namespace VeltaVia
{
    using System;
    using UnityEngine;
    using Common;
    using BaseCom = RenvoVio.BaseCom;
    using PelleVex;
    using VelneRel;
    using XLua;


    [Hotfix]
    public class GAJzdFiveFriendTableMenuView : GAJzdFiveMenuView
    {
        public GAJzdFiveFriendTableMenuView(UIAsset asset)
            : base(asset)
        {

        }

        protected override void Func_InitView()
        {
            base.Func_InitView();
        }

        /// <summary>
        /// A single "Progress Bar1" object shared by all seats and moved to whichever seat is
        /// acting.
        /// </summary>
        private GameObject _timerBankerVar;
        /// <summary>
        /// Remaining time-bank seconds, rounded to the nearest whole second each frame.
        /// </summary>
        private int tbankcurrsecond;
        private int tbankpersecone;
        public override void Func_InitUI()
        {
            base.Func_InitUI();

            this._friendtablebuttonsVar = this._anchorbtmVar.transform.Find("friendtablebuttons").gameObject;

            this._btnftbleBackLobbyVar = this._friendtablebuttonsVar.transform.Find("btnback").gameObject;

            this._btnfTablegetFriendVar = this._friendtablebuttonsVar.transform.Find("btnfriend").gameObject;
            this._btnfTablereadyVar = this._friendtablebuttonsVar.transform.Find("btnready").gameObject;

            this._btnfTableCancerReadyVar = this._friendtablebuttonsVar.transform.Find("btncancerready").gameObject;
            this._btnfTableCancerRoomVar = _friendtablebuttonsVar.transform.Find("btncancerroom").gameObject;

            this._btnLeaveRoomVar = this._friendtablebuttonsVar.transform.Find("btnLeaveRoom").gameObject;

            // The group is turned off, its buttons are disabled, and the group is turned back on.
            // This leaves the group visible while each button is then controlled on its own.
            this._friendtablebuttonsVar.SetActive(false);

            this._btnftbleBackLobbyVar.SetActive(false);
            this._btnfTablegetFriendVar.SetActive(false);
            this._btnfTablereadyVar.SetActive(false);

            this._btnfTableCancerReadyVar.SetActive(false);
            this._btnfTableCancerRoomVar.SetActive(false);

            this._friendtablebuttonsVar.SetActive(true);

            this._btnfTablegetFriendSendTextVar = this._friendtablebuttonsVar.transform.Find("btnshare_MicroMsg").gameObject;

            bool mHasInstallWechatVar = Main.instance.IsInstallWechat();

            //关闭几个特殊按钮
            this._btnfTablegetFriendVar.SetActive(false);
            this._btnfTablegetFriendSendTextVar.SetActive(false);
            this._btnfTableCancerReadyVar.SetActive(false);

            //更新 显示状态

            this._btnfTableCancerRoomVar.SetActive(RenvoVio.BaseCom.FriendTable.MyIsRoomOwner());
            // The room owner sees cancel-room and non-owners see back-to-lobby; leave-room follows
            // CanShowLeaveRoomButton.
            this._btnLeaveRoomVar.SetActive(CanShowLeaveRoomButton);
            this._btnftbleBackLobbyVar.SetActive(!RenvoVio.BaseCom.FriendTable.MyIsRoomOwner());

            this._btnfTablereadyVar.SetActive(true);

            //设置通用属性

            EffectButtonEvent.Get(this._btnfTablegetFriendVar).SetTarget(this._btnfTablegetFriendVar, this._btnfTablegetFriendVar); //设置目标

            // Each button is its own target and uses the same finish callback, so the handler
            // receives the pressed button object and can tell the buttons apart by it.
            EffectButtonEvent.Get(this._btnfTablegetFriendVar).SetPlayTweenFinishCallBackWithObj(this.Func_OnPressfTableButtons);//设置完成回调

            //设置通用属性

            EffectButtonEvent.Get(this._btnfTablegetFriendSendTextVar).SetTarget(this._btnfTablegetFriendSendTextVar, this._btnfTablegetFriendSendTextVar); //设置目标

            EffectButtonEvent.Get(this._btnfTablegetFriendSendTextVar).SetPlayTweenFinishCallBackWithObj(this.Func_OnPressfTableButtons);//设置完成回调

            //设置通用属性
            EffectButtonEvent.Get(this._btnfTableCancerReadyVar).SetTarget(this._btnfTableCancerReadyVar, this._btnfTableCancerReadyVar); //设置目标

            EffectButtonEvent.Get(this._btnfTableCancerReadyVar).SetPlayTweenFinishCallBackWithObj(this.Func_OnPressfTableButtons);//设置完成回调

            EffectButtonEvent.Get(this._btnfTableCancerRoomVar).SetTarget(this._btnfTableCancerRoomVar, this._btnfTableCancerRoomVar); //设置目标

            EffectButtonEvent.Get(this._btnfTableCancerRoomVar).SetPlayTweenFinishCallBackWithObj(this.Func_OnPressfTableButtons);//设置完成回调


            EffectButtonEvent.Get(this._btnLeaveRoomVar).SetTarget(this._btnLeaveRoomVar, this._btnLeaveRoomVar); //设置目标

            EffectButtonEvent.Get(this._btnLeaveRoomVar).SetPlayTweenFinishCallBackWithObj(this.Func_OnPressfTableButtons);//设置完成回调



            EffectButtonEvent.Get(this._btnftbleBackLobbyVar).SetTarget(this._btnftbleBackLobbyVar, this._btnftbleBackLobbyVar);

            EffectButtonEvent.Get(this._btnftbleBackLobbyVar).SetPlayTweenFinishCallBackWithObj(this.Func_OnPressfTableButtons); 

            EffectButtonEvent.Get(this._btnfTablereadyVar).SetTarget(this._btnfTablereadyVar, this._btnfTablereadyVar); 

            EffectButtonEvent.Get(this._btnfTablereadyVar).SetPlayTweenFinishCallBackWithObj(this.Func_OnPressfTableButtons);


            //手机端
            this._btnMicVar = this._anchorlbVar.Find("btnmic").gameObject;


            //PC端
            this._btnMicPcVar = this._anchorlbVar.Find("btnmicPc").gameObject;


            this._btnMicTransVar = this._btnMicVar;

            _timerBankerVar = this.commonVar.Find("Progress Bar1").gameObject;


            // This overwrites the mobile mic assignment above, so the PC mic button is what
            // Func_InitMIcPosition passes to setMicPosVar.
            this._btnMicTransVar = this._btnMicPcVar;

            this._btnFtableLuckBoxVar = this.baseParentVar.transform.Find("anchorrt/btnluckbox").gameObject;


            // Removing the handler before adding it keeps exactly one subscription, even if
            // Func_InitUI runs more than once.
            Main.updateEvent -= Func_TimebankRefreshTime;
            Main.updateEvent += Func_TimebankRefreshTime;

        }

        private void Func_PressCall(GameObject go)
        {
            // Only an object named "btnstartgame" has an effect, and it hides the friend-table
            // menu buttons.
            if (go.name == "btnstartgame")
            {
                this.Func_SetfTableMenuButtonsActive(false);
            }
        }

        public override void Func_InitMIcPosition()
        {
            this.setMicPosVar(this._btnMicTransVar.transform);
        }

        public override void Func_InitFtableLuckBoxPosition()
        {
            this.setLuckBoxPosVar(this._btnFtableLuckBoxVar.transform);

        }


        private void Func_OnPressfTableButtons(GameObject go)
        {
            this.onPressfTableButtonsVar(go);
        }

        /// <summary>
        /// The message is ignored; the waiting indicator is hidden and GameProxy's waitingState is
        /// cleared instead.
        /// </summary>
        public override void Func_ShowWaiting(string msg)
        {
            GAGameProxy Gproxy = GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;

            this._waittingVar.SetActive(false);

            Gproxy.waitingState = false;
        }


        /// <summary>
        /// When ready, the cancel-ready button shows and the ready button hides; when not ready,
        /// the reverse.
        /// </summary>
        public override void Func_UpdateReadyButton(bool isReady)
        {
            base.Func_UpdateReadyButton(isReady);

            this._btnfTableCancerReadyVar.SetActive(isReady);
            this._btnfTablereadyVar.SetActive(!isReady);
        }


        public override void Func_SetfTableMenuButtonsActive(bool flag)
        {
            base.Func_SetfTableMenuButtonsActive(flag);

            this._friendtablebuttonsVar.SetActive(flag);

            // Owner-dependent buttons are refreshed only when the menu is being shown and the
            // friend game state is 0. Otherwise they keep their previous visibility.
            if (flag && BaseCom.FriendTable.GetFriendGameState()==0)
            {
                this._btnfTableCancerRoomVar.SetActive(RenvoVio.BaseCom.FriendTable.MyIsRoomOwner());
                this._btnLeaveRoomVar.SetActive(CanShowLeaveRoomButton);
                this._btnftbleBackLobbyVar.SetActive(!RenvoVio.BaseCom.FriendTable.MyIsRoomOwner());

            }

        }

        public override void Func_StartTimerBank(TimeInfo tinfo)
        {
            // A seat outside 0..4 hides the bar and returns before the time-bank values are
            // touched.
            if (tinfo.Nsite < 0 || tinfo.Nsite > 4)
            {
                _timerBankerVar.SetActive(false);
                return;
            }

            // Parenting the bar to the seat's timer anchor, with zero local position and unit
            // scale, places it exactly on that anchor.
            _timerBankerVar.transform.parent = timeParentVar[tinfo.Nsite];
            _timerBankerVar.transform.localPosition = Vector3.zero;
            _timerBankerVar.transform.localScale = Vector3.one;

            // Hides any disconnection bubble for this seat, the counterpart of the show
            // notification in Func_ShowNetWorkDelay.
            GameFacade.Instance.SendNotification(
                "BubbleMediatorhide disconnection tip",
                tinfo.Nsite);

            if (!tinfo.Isactive)
            {
                if (_timerBankerVar.activeSelf)
                {
                    _timerBankerVar.SetActive(false);
                }
            }
            else
            {
                _timerBankerVar.SetActive(true);
            }

            // Remaining time and total time both start at DutTime, and the rounded second counter
            // is reset.
            dproxyVar.ExpTimeBankVar = tinfo.DutTime;
            dproxyVar.ExpTimeBankTotalTimeVar = tinfo.DutTime;
            tbankcurrsecond = 0;
        }

        public void Func_TimebankRefreshTime()
        {
            // Any exception is caught and discarded, so a failure in this frame's update does not
            // propagate out of Main.updateEvent.
            try
            {
                // The countdown runs every frame while subscribed, even when the bar is hidden.
                dproxyVar.ExpTimeBankVar -= Time.deltaTime;

                // Adding 0.5 before truncating rounds to the nearest second: 2.4 becomes 2 and 2.6
                // becomes 3. A value of -0.3 gives 0 because truncation goes toward zero.
                tbankcurrsecond = (int)(dproxyVar.ExpTimeBankVar + 0.5);

                if (_timerBankerVar.gameObject.activeSelf)
                {
                    // The label is clamped to "0" when the rounded time runs out or when no total
                    // was set.
                    if (tbankcurrsecond <= 0 || dproxyVar.ExpTimeBankTotalTimeVar <= 0.0f)
                    {
                        _timerBankerVar.transform.Find("bg1/Label").GetComponent<UILabel>().text = "0";

                    }
                    else
                    {
                        _timerBankerVar.transform.Find("bg1/Label").GetComponent<UILabel>().text = tbankcurrsecond.ToString();
                    }
                }
                if (tbankcurrsecond != tbankpersecone)
                {
                    tbankpersecone = tbankcurrsecond;
                }
            }
            catch
            {

            }

        }

        public override void Func_StopTimeBankClock()
        {
            // Only unsubscribes; the bar's visibility and the remaining time are left as they are.
            Main.updateEvent -= Func_TimebankRefreshTime;
        }

        protected override void Func_ShowNetWorkDelay(int va)
        {
            // Acts only on code -5 during play with a talking seat above 0. Seats 1 to 4 map to
            // RightBottom, RightTop, LeftTop and LeftBottom bubble directions.
            if (va == -5 && dproxyVar.NWhichtalkVar > 0 && dproxyVar.IsOnPlayingVar)
            {
                _timerVar.SetActive(false);

                var direction = TipDirection.LeftBottom;
                var type = BubbleType.Type2;

                if (dproxyVar.NWhichtalkVar == 0)
                {
                    direction = TipDirection.LeftBottom;
                }
                else if (dproxyVar.NWhichtalkVar == 1)
                {
                    direction = TipDirection.RightBottom;
                    type = BubbleType.Type2;
                }
                else if (dproxyVar.NWhichtalkVar == 2)
                {
                    direction = TipDirection.RightTop;
                    type = BubbleType.Type2;
                }
                else if (dproxyVar.NWhichtalkVar == 3)
                {
                    direction = TipDirection.LeftTop;
                    type = BubbleType.Type2;
                }
                else if (dproxyVar.NWhichtalkVar == 4)
                {
                    direction = TipDirection.LeftBottom;
                    type = BubbleType.Type2;
                }

                // No bubble is shown when this seat's timer parent holds an active "Progress
                // Bar1", which is the banker bar placed there by Func_StartTimerBank.
                if (timeParentVar[dproxyVar.NWhichtalkVar].childCount > 0 && timeParentVar[dproxyVar.NWhichtalkVar].Find("Progress Bar1") != null && timeParentVar[dproxyVar.NWhichtalkVar].Find("Progress Bar1").gameObject.activeSelf)
                {

                }
                else
                {
                    // The bubble is anchored to the seat's talk transform with empty text, and
                    // 2000 is passed as the last argument.
                    GameFacade.Instance.SendNotification("BubbleMediatorshow disconnection tip", (object)(
                        new GABubbleMessage(dproxyVar.NWhichtalkVar, direction,
                        _talkVar[dproxyVar.NWhichtalkVar].transform, string.Empty,
                        type, 2000)));
                }
            }
        }

    }
}
