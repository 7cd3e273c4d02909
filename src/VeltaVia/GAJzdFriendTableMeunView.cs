/*
 * Menu layer for the three-seat friend table. Func_InitView hides the normal exit controls and
 * shows the ready, leave, cancel-room and back-to-lobby buttons according to room ownership. It
 * routes the table buttons to the view's onPressfTableButtonsVar event. It also drives a per-seat
 * countdown: Func_StartTimerBank moves one shared progress-bar object under a seat and sets the
 * proxy's remaining and total time. TimebankRefreshTime then counts down each frame from
 * Main.updateEvent until Func_StopTimeBankClock detaches it.
 */
using PelleVex;
using VelneRel;
using UnityEngine;
using RenvoVio.BaseCom;
using Common;

namespace VeltaVia
{
    public class GAJzdFriendTableMeunView : GAJzdMenubaseView
    {
        private GameObject _timerBankerVar;
        private int tbankcurrsecond;
        private int tbankpersecone;
        public GAJzdFriendTableMeunView(UIAsset asset)
            : base(asset)
        {

        }

        protected override void Func_InitView()
        {
            base.Func_InitView();
            _btnExitVar.SetActive(false);
            _btnExitToogleVar.SetActive(false);
            _btnExitBisaiVar.SetActive(false);
            _anchortopVar.gameObject.SetActive(false);
            // This single countdown object is taken from commonVar and later reparented per seat
            // by Func_StartTimerBank.
            _timerBankerVar = commonVar.Find("Progress Bar1").gameObject;

            _btnLeaveRoomVar = _friendtablebuttonsVar.transform.Find("btnLeaveRoom").gameObject;
            _friendtablebuttonsVar.SetActive(true);

            _btnfTablegetFriendSendTextVar = _friendtablebuttonsVar.transform.Find("btnshare_MicroMsg").gameObject;
            // Looked up under the baseParentVar in place before it is reassigned to threePeopleVar
            // below, so this lookup must stay above that assignment.
            _btnFtableLuckBoxVar = baseParentVar.transform.Find("anchorright/btnluckbox").gameObject;
            bool isInstallWechat = Main.instance.IsInstallWechat();
            _btnfTablegetFriendVar.SetActive(false);
           
            _btnfTablegetFriendSendTextVar.SetActive(false);
            _btnfTableCancerReadyVar.SetActive(false);
            // Only the room owner sees cancel-room and only non-owners see back-to-lobby, so
            // exactly one of the two is shown.
            _btnfTableCancerRoomVar.SetActive(RenvoVio.BaseCom.FriendTable.MyIsRoomOwner());
            _btnLeaveRoomVar.SetActive(CanShowLeaveRoomButton);
            _btnftbleBackLobbyVar.SetActive(!RenvoVio.BaseCom.FriendTable.MyIsRoomOwner());
            _btnfTablereadyVar.SetActive(true);

            // Each button targets itself and, after its press tween finishes, calls
            // Func_OnPressfTableButtons, which forwards the GameObject to onPressfTableButtonsVar.
            EffectButtonEvent.Get(_btnfTablegetFriendVar).SetTarget(_btnfTablegetFriendVar, _btnfTablegetFriendVar);
            EffectButtonEvent.Get(_btnfTablegetFriendVar).SetPlayTweenFinishCallBackWithObj(Func_OnPressfTableButtons);

            EffectButtonEvent.Get(_btnfTablegetFriendSendTextVar).SetTarget(_btnfTablegetFriendSendTextVar, _btnfTablegetFriendSendTextVar);
            EffectButtonEvent.Get(_btnfTablegetFriendSendTextVar).SetPlayTweenFinishCallBackWithObj(Func_OnPressfTableButtons);

            EffectButtonEvent.Get(_btnfTableCancerReadyVar).SetTarget(_btnfTableCancerReadyVar, _btnfTableCancerReadyVar);
            EffectButtonEvent.Get(_btnfTableCancerReadyVar).SetPlayTweenFinishCallBackWithObj(Func_OnPressfTableButtons);

            EffectButtonEvent.Get(_btnfTableCancerRoomVar).SetTarget(_btnfTableCancerRoomVar, _btnfTableCancerRoomVar);
            EffectButtonEvent.Get(_btnfTableCancerRoomVar).SetPlayTweenFinishCallBackWithObj(Func_OnPressfTableButtons);

            EffectButtonEvent.Get(_btnLeaveRoomVar).SetTarget(_btnLeaveRoomVar, _btnLeaveRoomVar);
            EffectButtonEvent.Get(_btnLeaveRoomVar).SetPlayTweenFinishCallBackWithObj(Func_OnPressfTableButtons);

            EffectButtonEvent.Get(_btnftbleBackLobbyVar).SetTarget(_btnftbleBackLobbyVar, _btnftbleBackLobbyVar);
            EffectButtonEvent.Get(_btnftbleBackLobbyVar).SetPlayTweenFinishCallBackWithObj(Func_OnPressfTableButtons);
            EffectButtonEvent.Get(_btnfTablereadyVar).SetTarget(_btnfTablereadyVar, _btnfTablereadyVar);
            EffectButtonEvent.Get(_btnfTablereadyVar).SetPlayTweenFinishCallBackWithObj(Func_OnPressfTableButtons);

            // The second assignment is the one kept, so Func_InitMIcPosition positions from
            // _btnMicPcVar.
            _btnMicTransVar = _btnMicVar;
            _btnMicTransVar = _btnMicPcVar;

            baseParentVar = threePeopleVar;
            baseParentVar.gameObject.SetActive(true);

            // Removing before adding keeps a single TimebankRefreshTime subscription if the view
            // is initialised more than once.
            Main.updateEvent -= TimebankRefreshTime;
            Main.updateEvent += TimebankRefreshTime;
        }

        public override void Func_InitMIcPosition()
        {
            setMicPosVar(_btnMicTransVar.transform);
        }

        public override void Func_InitFtableLuckBoxPosition()
        {
            setLuckBoxPosVar(_btnFtableLuckBoxVar.transform);
        }

        private void Func_OnPressfTableButtons(GameObject go)
        {
            onPressfTableButtonsVar(go);
        }

        public override void Func_ShowExitToggleButton(bool active)
        {
            _btnExitToogleVar.SetActive(false);
        }

        public override void Func_UpdateReadyButton(bool isReady)
        {
            base.Func_UpdateReadyButton(isReady);
            // Exactly one of cancel-ready and ready is shown; a ready state of true shows
            // cancel-ready.
            _btnfTableCancerReadyVar.SetActive(isReady);
            _btnfTablereadyVar.SetActive(!isReady);
        }

        public override void Func_SetfTableMenuButtonsActive(bool flag)
        {
            base.Func_SetfTableMenuButtonsActive(flag);
            _friendtablebuttonsVar.SetActive(flag);
           
            //更新Cancel, Room按钮的状态
            if (flag && FriendTable.GetFriendGameState() == 0)
            {
                _btnfTableCancerRoomVar.SetActive(RenvoVio.BaseCom.FriendTable.MyIsRoomOwner());
                _btnLeaveRoomVar.SetActive(CanShowLeaveRoomButton);
                _btnftbleBackLobbyVar.SetActive(!RenvoVio.BaseCom.FriendTable.MyIsRoomOwner());
            }
        }
      
        public override void Func_ShowWaiting(string msg)
        {
            GAGameProxy proxy = PelleVex.GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;
            // After the base shows its waiting message, the waiting object is hidden again and the
            // game proxy's waitingState is cleared.
            base.Func_ShowWaiting(msg);
            _waittingVar.SetActive(false);
            proxy.waitingState = false;
        }

        protected override void Func_ShowNetWorkDelay(int va)
        {
            // Only code -5 for a seat above 0 during play shows a tip. Seat 1 gets a right-bottom
            // bubble, while seat 2 and any other seat keep the left-bottom default; the type is
            // Type2 in every case.
            if (va == -5 && dproxyVar.NWhichtalkVar > 0 && dproxyVar.IsOnPlayingVar)
            {
                TipDirection direction = TipDirection.LeftBottom;
                BubbleType type = BubbleType.Type2;
                if (dproxyVar.NWhichtalkVar == 1)
                {
                    direction = TipDirection.RightBottom;
                    type = BubbleType.Type2;
                }
                else if(dproxyVar.NWhichtalkVar == 2)
                {
                    direction = TipDirection.LeftBottom;
                    type = BubbleType.Type2;
                }
                if (timeParentVar[dproxyVar.NWhichtalkVar].childCount > 0 
                    && timeParentVar[dproxyVar.NWhichtalkVar].Find("Progress Bar1") != null
                    && timeParentVar[dproxyVar.NWhichtalkVar].Find("Progress Bar1").gameObject.activeSelf)
                { //表示有计时器
                    return;
                }
                // The bubble is anchored to that seat's talk transform with empty text;
                // Func_StartTimerBank hides it when the countdown moves to that seat.
                PelleVex.GameFacade.Instance.SendNotification("BubbleMediatorshow disconnection tip", new GABubbleMessage(dproxyVar.NWhichtalkVar, direction, _talkVar[dproxyVar.NWhichtalkVar].transform, string.Empty, type,2000));
            }
        }

        public override void Func_StartTimerBank(TimeInfo tinfo)
        {
            // Only seats 0 to 2 can hold the countdown; any other seat hides it and leaves the
            // proxy times unchanged.
            if (tinfo.Nsite < 0 || tinfo.Nsite > 2)
            {
                _timerBankerVar.SetActive(false);
                return;
            }
            _timerBankerVar.transform.parent = timeParentVar[tinfo.Nsite];
            _timerBankerVar.transform.localPosition = Vector3.zero;
            _timerBankerVar.transform.localScale = Vector3.one;
            PelleVex.GameFacade.Instance.SendNotification("BubbleMediatorhide disconnection tip", tinfo.Nsite);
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
            // Remaining and total both start at DutTime; the per-frame update counts down only the
            // remaining time.
            dproxyVar.ExpTimeBankVar = (float)(tinfo.DutTime);
            dproxyVar.ExpTimeBankTotalTimeVar = (float)(tinfo.DutTime);
            tbankcurrsecond = 0;
        }

        public void TimebankRefreshTime()
        {
            try
            {
                dproxyVar.ExpTimeBankVar -= Time.deltaTime;
                // Rounds to the nearest second by adding 0.5 and truncating: 4.6 s shows 5, 4.4 s
                // shows 4, and -0.3 s becomes 0.
                tbankcurrsecond = (int)(dproxyVar.ExpTimeBankVar + 0.5);
                // The label is written only while the countdown is visible, but the remaining time
                // keeps falling every frame regardless.
                if (_timerBankerVar.gameObject.activeSelf)
                {
                    // Shows 0 once the rounded value reaches zero or below, or when the total time
                    // is zero or less.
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
            catch{
                return;
            }
        }

        /// <summary>
        /// Only detaches the per-frame update; the label and proxy times stay as last set.
        /// </summary>
        public override void Func_StopTimeBankClock()
        {
            Main.updateEvent -= TimebankRefreshTime;
        }
    }
}
