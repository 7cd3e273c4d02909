/*
 * Builds and drives the three-player friend-room menu. On init it looks up child nodes under the
 * three-player root and hides the normal exit and top controls. It shows or hides the room buttons
 * by room ownership and a text setting, and routes each button's tween-finish callback into one
 * handler that forwards the pressed object to onPressfTableButtonsVar. A shared countdown bar is
 * re-parented under one of three seat anchors when a turn timer starts, and counted down each
 * frame through Main.updateEvent until Func_StopTimeBankClock unsubscribes it. Network-delay
 * bubbles appear beside the talking seat only when that seat's timer bar is not shown there.
 */
using System;
using UnityEngine;
using PelleVex;
using BaseCom = RenvoVio.BaseCom;
using Common;

namespace VelneRel
{
	public class GADdzFriendTableMenuView : GADdzMenuView
	{
        /// <summary>
        /// Invoked by Func_InitMIcPosition without a null check, so it must be assigned before that
        /// call.
        /// </summary>
        public Action<Transform> setMicPosVar;
        public Action<Transform> setLuckBoxPosVar;
        /// <summary>
        /// Receives the pressed GameObject for every friend-room button wired in Func_InitView; it
        /// is invoked without a null check.
        /// </summary>
        public Action<GameObject> onPressfTableButtonsVar;

        private Transform _anchorbtmVar;

        /// <summary>
        /// The single countdown bar, found under commonVar and moved between seat anchors on each
        /// timer start.
        /// </summary>
        private GameObject _timerBankerVar;
        /// <summary>
        /// Remaining seconds rounded to the nearest whole number, recomputed every frame from
        /// ExpTimeBank; tbankpersecone keeps the last value seen.
        /// </summary>
        private int tbankcurrsecond;
        private int tbankpersecone;

		public GADdzFriendTableMenuView(UIAsset asset) : base(asset)
		{
            // Sized for seat indexes 0 to 2, which Func_StartTimerBank and Func_ShowNetWorkDelay
            // use to index it.
            timeParentVar = new Transform[3];
		}
			
		protected override void Func_InitView()
		{
			// The base setup runs first because the lookups below read inherited fields such as
			// threePeopleVar, commonVar and _btnExitVar.
			base.Func_InitView();


			//初始化三人房子节点
			baseParentVar = threePeopleVar;
            _anchorbtmVar = baseParentVar.transform.Find("anchorbtm");
			_btnFtableLuckBoxVar = baseParentVar.transform.Find("anchorright/btnluckbox").gameObject;
            _btnMicVar = baseParentVar.transform.Find("anchorright/btnmic").gameObject;
            _btnMicPcVar = baseParentVar.transform.Find("anchorright/btnmicpc").gameObject;

            _btnExitVar.SetActive(false);
            _btnExitToogleVar.SetActive(false);
            _btnExitBisaiVar.SetActive(false);
            _anchortopVar.gameObject.SetActive(false);

            _timerBankerVar = commonVar.Find("Progress Bar1").gameObject;
            _friendtablebuttonsVar = _anchorbtmVar.transform.Find("friendtablebuttons").gameObject;
			_btnftbleBackLobbyVar = _friendtablebuttonsVar.transform.Find("btnback").gameObject;
			_btnfTablegetFriendVar = _friendtablebuttonsVar.transform.Find("btnfriend").gameObject;
            _btnfTablegetFriendSendTextVar = _friendtablebuttonsVar.transform.Find("btnshare_MicroMsg").gameObject;
			_btnfTablereadyVar = _friendtablebuttonsVar.transform.Find("btnready").gameObject;
			_btnfTableCancerReadyVar = _friendtablebuttonsVar.transform.Find("btncancerready").gameObject;
			_btnfTableCancerRoomVar = _friendtablebuttonsVar.transform.Find("btncancerroom").gameObject;
			_btnLeaveRoomVar = _friendtablebuttonsVar.transform.Find ("btnLeaveRoom").gameObject;
			// Several buttons are set more than once below, and the last call wins: ready ends
			// shown, cancel-room follows ownership, and leave and back follow
			// CanShowLeaveRoomButton, while invite, share and cancel-ready stay hidden.
			_btnftbleBackLobbyVar.SetActive(false);
			_btnfTablereadyVar.SetActive(false);
			_btnfTableCancerRoomVar.SetActive(false);
			_friendtablebuttonsVar.SetActive(true);
			bool isInstall = PelleVex.Main.instance.IsInstallWechat();
			_btnfTablegetFriendVar.SetActive(false);
            _btnfTablegetFriendSendTextVar.SetActive(false);
			_btnfTableCancerReadyVar.SetActive(false);
			_btnfTableCancerRoomVar.SetActive(RenvoVio.BaseCom.FriendTable.MyIsRoomOwner());
			_btnLeaveRoomVar.SetActive(CanShowLeaveRoomButton);
			_btnftbleBackLobbyVar.SetActive(CanShowLeaveRoomButton);
			_btnfTablereadyVar.SetActive(true);

			// Each button targets itself, and its tween-finish callback passes that object on, so
			// the single handler tells buttons apart by GameObject.
			EffectButtonEvent.Get (this._btnfTablegetFriendVar).SetTarget (this._btnfTablegetFriendVar, this._btnfTablegetFriendVar);
			EffectButtonEvent.Get (this._btnfTablegetFriendVar).SetPlayTweenFinishCallBackWithObj (Func_OnPressfTableButtons);

            EffectButtonEvent.Get(this._btnfTablegetFriendSendTextVar).SetTarget(this._btnfTablegetFriendSendTextVar, this._btnfTablegetFriendSendTextVar);
			EffectButtonEvent.Get (this._btnfTablegetFriendSendTextVar).SetPlayTweenFinishCallBackWithObj (Func_OnPressfTableButtons);

			EffectButtonEvent.Get (this._btnfTableCancerReadyVar).SetTarget (this._btnfTableCancerReadyVar, this._btnfTableCancerReadyVar);
			EffectButtonEvent.Get (this._btnfTableCancerReadyVar).SetPlayTweenFinishCallBackWithObj (Func_OnPressfTableButtons);

			EffectButtonEvent.Get (this._btnfTableCancerRoomVar).SetTarget (this._btnfTableCancerRoomVar, this._btnfTableCancerRoomVar);
			EffectButtonEvent.Get (this._btnfTableCancerRoomVar).SetPlayTweenFinishCallBackWithObj (Func_OnPressfTableButtons);

			EffectButtonEvent.Get (this._btnLeaveRoomVar).SetTarget (this._btnLeaveRoomVar, this._btnLeaveRoomVar);
			EffectButtonEvent.Get (this._btnLeaveRoomVar).SetPlayTweenFinishCallBackWithObj (Func_OnPressfTableButtons);

			EffectButtonEvent.Get (this._btnftbleBackLobbyVar).SetTarget (this._btnftbleBackLobbyVar, this._btnftbleBackLobbyVar);
			EffectButtonEvent.Get (this._btnftbleBackLobbyVar).SetPlayTweenFinishCallBackWithObj (Func_OnPressfTableButtons);

			EffectButtonEvent.Get (this._btnfTablereadyVar).SetTarget (this._btnfTablereadyVar, this._btnfTablereadyVar);
			EffectButtonEvent.Get (this._btnfTablereadyVar).SetPlayTweenFinishCallBackWithObj (Func_OnPressfTableButtons);


            // The PC mic button is stored last, so its transform is the one Func_InitMIcPosition
            // reports.
            _btnMicTransVar = this._btnMicVar;
            _btnMicTransVar = this._btnMicPcVar;

			Func_UpdateFTableStartGameButton ();


			this.baseParentVar.gameObject.SetActive (true);
            // Removing before adding keeps a repeated init from subscribing the per-frame
            // countdown twice.
            Main.updateEvent -= Func_TimebankRefreshTime;
            Main.updateEvent += Func_TimebankRefreshTime;
		}

		/// <summary>
		/// True only for the room owner when text ID 260040 is not "0"; for example, an owner with
		/// "1" sees the button, and a non-owner never does.
		/// </summary>
		bool CanShowLeaveRoomButton
		{
			get{
				string answer = GATextManager.Instance.GetByID("260040");
				return RenvoVio.BaseCom.FriendTable.MyIsRoomOwner() && answer.Equals("0") != true;
			}
		}

		private void Func_OnPressfTableButtons(GameObject go)
		{
			this.onPressfTableButtonsVar (go);
		}

        public void Func_InitMIcPosition()
		{
            this.setMicPosVar (this._btnMicTransVar.transform);
		}

        public void Func_InitFtableLuckBoxPosition()
        {
            this.setLuckBoxPosVar(this._btnFtableLuckBoxVar.transform);
        }

		public override void Func_UpdateReadyButton(bool isReady)
		{
			base.Func_UpdateReadyButton (isReady);
			// Exactly one of the two is visible: isReady true shows cancel-ready and hides ready.
			_btnfTableCancerReadyVar.SetActive (isReady);
			_btnfTablereadyVar.SetActive (!isReady);
		}

		/// <summary>
		/// 设置好友房按钮显示
		/// </summary>
		public override void Func_SetfTableMenuButtonsActive(bool flag)
		{
			base.Func_SetfTableMenuButtonsActive (flag);
			_friendtablebuttonsVar.SetActive (flag);
			// Per-button visibility is refreshed only when showing the buttons and the friend game
			// state is 0; otherwise only the container changes. Here back-to-lobby goes to
			// non-owners, unlike init, where it follows CanShowLeaveRoomButton.
			if (flag&&BaseCom.FriendTable.GetFriendGameState() == 0) {
				_btnfTableCancerRoomVar.SetActive (RenvoVio.BaseCom.FriendTable.MyIsRoomOwner ());
				_btnLeaveRoomVar.SetActive (CanShowLeaveRoomButton);
				_btnftbleBackLobbyVar.SetActive(!RenvoVio.BaseCom.FriendTable.MyIsRoomOwner());
			}
		}

		/// <summary>
		/// Refreshs the wait game view.
		/// </summary>
		public override void Func_ShowWaiting(string msg)
		{
			// After the base call, the waiting panel is hidden and the proxy's waitingState is
			// cleared, so the friend room never keeps the waiting overlay.
			GAGameProxy proxy = GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;
			base.Func_ShowWaiting (msg);
			this._waittingVar.SetActive(false);
			proxy.waitingState = false;
		}

		/// <summary>
		/// 禁用退出房间按钮
		/// </summary>
		public override void Func_ShowExitToggleButton(bool active)
		{
			// The toggle stays hidden whatever value active has.
			this._btnExitToogleVar.SetActive (false);
		}

        /// <summary>
        /// 开始计时器方法;
        /// </summary>
        public override void Func_StartTimerBank(TimeInfo tinfo)
        {
            // Seats outside 0 to 2 hide the bar and return before timeParentVar would be indexed
            // out of range.
            if (tinfo.Nsite < 0 || tinfo.Nsite > 2)
            {
                this._timerBankerVar.SetActive(false);
                return;
            }

            // Re-parenting, then zeroing the local position and resetting the scale, places the
            // bar exactly on the seat anchor.
            this._timerBankerVar.transform.parent = timeParentVar[tinfo.Nsite];
            this._timerBankerVar.transform.localPosition = Vector3.zero;
            this._timerBankerVar.transform.localScale = Vector3.one;


			//hidetiptime
			PelleVex.GameFacade.Instance.SendNotification("BubbleMediatorhide disconnection tip", tinfo.Nsite);

            //计时器显示
            if (!tinfo.Isactive)
            {
                // Inactive info only hides the bar; the countdown values below are still reset
                // either way.
                if (this._timerBankerVar.activeSelf)
                {
                    this._timerBankerVar.SetActive(false);
                }
            }
            else
            {
                this._timerBankerVar.SetActive(true);
            }

            // Remaining and total time both start at DutTime, and Func_TimebankRefreshTime lowers
            // only ExpTimeBank.
            dproxyVar.ExpTimeBank = tinfo.DutTime;
            dproxyVar.ExpTimeBankTotalTime = tinfo.DutTime;

            tbankcurrsecond = 0;
		}


		public void Func_TimebankRefreshTime()
		{
			try
			{
                // Time.deltaTime is subtracted each frame, then adding 0.5 and truncating rounds
                // to the nearest second: 3.4 gives 3, 3.6 gives 4, and -0.3 gives 0.
                dproxyVar.ExpTimeBank -= Time.deltaTime;

                tbankcurrsecond = (int)(dproxyVar.ExpTimeBank + 0.5);
                if (this._timerBankerVar.gameObject.activeSelf)
                {
                    // The label is only written while the bar is active, and it shows 0 once the
                    // rounded value reaches zero or no total was set, so it never shows a negative
                    // number.
                    if (tbankcurrsecond <= 0 ||dproxyVar.ExpTimeBankTotalTime<=0f)
                    {
                        this._timerBankerVar.transform.Find("bg1/Label").GetComponent<UILabel>().text = "0";
                    }
                    else
                    {
                        this._timerBankerVar.transform.Find("bg1/Label").GetComponent<UILabel>().text = tbankcurrsecond.ToString();
                    }
                }

                if (tbankcurrsecond != tbankpersecone)
                {
                    tbankpersecone = tbankcurrsecond;
                }

			}catch{ }

		}

        /// <summary>
        /// 显示网络异常提示消息;
        /// </summary>
        protected override void Func_ShowNetWorkDelay(int va)
        {
            // Only code -5, with a seat talking (NWhichtalk above 0) during play, raises the
            // bubble.
            if (va == -5 && dproxyVar.NWhichtalk > 0 && dproxyVar.IsOnPlaying)
            {
                TipDirection tipD = TipDirection.LeftBottom;
                BubbleType bType = BubbleType.Type2;

                // Seat 1 gets a right-bottom tip and seat 2 a left-bottom one; the bubble type is
                // Type2 in every branch.
                if (dproxyVar.NWhichtalk == 1)
                {
                    tipD = TipDirection.RightBottom;
                    bType = BubbleType.Type2;
                }
                else if (dproxyVar.NWhichtalk == 2)
                {
                    tipD = TipDirection.LeftBottom;
                    bType = BubbleType.Type2;
                }

                // The bubble is skipped when that seat's anchor holds an active "Progress Bar1",
                // that is, when the timer bar is already shown there.
                if (!(this.timeParentVar[dproxyVar.NWhichtalk].childCount > 0 && this.timeParentVar[dproxyVar.NWhichtalk].Find("Progress Bar1") != null && this.timeParentVar[dproxyVar.NWhichtalk].Find("Progress Bar1").gameObject.activeSelf))
                {
					PelleVex.GameFacade.Instance.SendNotification("BubbleMediatorshow disconnection tip", 
					new GABubbleMessage(dproxyVar.NWhichtalk, tipD, this._talkVar[dproxyVar.NWhichtalk].transform,
						string.Empty, bType, 2000));
                }
            }

        }

        public override void Func_StopTimeBankClock()
        {
            // Stops the per-frame countdown; Func_InitView subscribes it again.
            Main.updateEvent -= Func_TimebankRefreshTime;
        }

    }
}
