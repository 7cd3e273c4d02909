/*
 * Specializes the menu view for a friend-table game. Func_InitUI finds the friend-table buttons,
 * shows the dissolve-room or back-to-lobby button by room ownership, and routes every button's
 * tween-finish callback to onPressfTableButtonsVar. It also runs a per-seat countdown.
 * Func_StartTimerBank moves the Progress Bar1 object under the timing seat's anchor and loads
 * DutTime into dproxyVar. TimebankRefreshTime, hooked to Main.updateEvent in Func_InitUI, counts
 * that time down every frame until Func_StopTimeBankClock unhooks it. Func_ShowNetWorkDelay checks
 * the same anchors to skip the disconnection bubble while that seat's countdown is visible.
 */
using System;
using UnityEngine;
using PelleVex;

namespace VeltaVia
{
    public class YsWangSanFriendTableMenuView : YsWangSanMenuView
    {
        /// <summary>
        /// One countdown object shared by all seats, reparented to whichever seat is currently
        /// timing.
        /// </summary>
        private GameObject _timerBanker;
        /// <summary>
        /// Remaining seconds rounded to the nearest whole number, recomputed every frame.
        /// </summary>
        private int tbankcurrsecond;
        /// <summary>
        /// Holds the previous frame's tbankcurrsecond value.
        /// </summary>
        private int tbankpersecone;

        public YsWangSanFriendTableMenuView(PelleVex.UIAsset asset)
            : base(asset)
        {
        }

        protected override void Func_InitView()
        {
            base.Func_InitView();
        }

        /// <summary>
        /// Every button is hidden first, then the container is re-shown and only the buttons for
        /// the current role are turned back on. The room owner sees dissolve room, the other
        /// players see back to lobby, and everyone sees ready. Leave room follows
        /// CanShowLeaveRoomButton.
        /// </summary>
        public override void Func_InitUI()
        {
            base.Func_InitUI();

            #region 好友桌按钮
            _friendtablebuttonsVar = baseParentVar.transform.Find("anchorbtm/friendtablebuttons").gameObject;
            _btnftbleBackLobbyVar = _friendtablebuttonsVar.transform.Find("btnback").gameObject;
            _btnfTablegetFriendVar = _friendtablebuttonsVar.transform.Find("btnfriend").gameObject;
            _btnfTablereadyVar = _friendtablebuttonsVar.transform.Find("btnready").gameObject;
            _btnfTableCancerReadyVar = _friendtablebuttonsVar.transform.Find("btncancerready").gameObject;
            _btnfTableCancerRoomVar = _friendtablebuttonsVar.transform.Find("btncancerroom").gameObject;
            _btnLeaveRoomVar = _friendtablebuttonsVar.transform.Find("btnLeaveRoom").gameObject;

            _friendtablebuttonsVar.SetActive(false);
            _btnftbleBackLobbyVar.SetActive(false);
            _btnfTablegetFriendVar.SetActive(false);
            _btnfTablereadyVar.SetActive(false);
            _btnfTableCancerReadyVar.SetActive(false);
            _btnfTableCancerRoomVar.SetActive(false);

            _friendtablebuttonsVar.SetActive(true);

            _btnfTablegetFriendSendTextVar = _friendtablebuttonsVar.transform.Find("btnshare_MicroMsg").gameObject;

            var isInstallWechat = Main.instance.IsInstallWechat();
            // Both invite buttons and cancel-ready stay hidden after init.
            _btnfTablegetFriendVar.SetActive(false);
            _btnfTablegetFriendSendTextVar.SetActive(false);
            _btnfTableCancerReadyVar.SetActive(false);

            _btnfTableCancerRoomVar.SetActive(RenvoVio.BaseCom.FriendTable.MyIsRoomOwner());
            _btnLeaveRoomVar.SetActive(CanShowLeaveRoomButton);
            _btnftbleBackLobbyVar.SetActive(!RenvoVio.BaseCom.FriendTable.MyIsRoomOwner());

            _btnfTablereadyVar.SetActive(true);

            #endregion 好友桌按钮

            // Each button uses itself as both targets, and its action runs only when its press
            // tween finishes; the pressed object is handed on to onPressfTableButtonsVar.
            EffectButtonEvent.Get(_btnfTablegetFriendVar).SetTarget(_btnfTablegetFriendVar, _btnfTablegetFriendVar);
            EffectButtonEvent.Get(_btnfTablegetFriendVar).SetPlayTweenFinishCallBackWithObj(OnPressfTableButtons);

            EffectButtonEvent.Get(_btnfTablegetFriendSendTextVar).SetTarget(_btnfTablegetFriendSendTextVar, _btnfTablegetFriendSendTextVar);
            EffectButtonEvent.Get(_btnfTablegetFriendSendTextVar).SetPlayTweenFinishCallBackWithObj(OnPressfTableButtons);  //邀请好友


            EffectButtonEvent.Get(_btnfTableCancerReadyVar).SetTarget(_btnfTableCancerReadyVar, _btnfTableCancerReadyVar);
            EffectButtonEvent.Get(_btnfTableCancerReadyVar).SetPlayTweenFinishCallBackWithObj(OnPressfTableButtons);  //取消准备

            EffectButtonEvent.Get(_btnfTableCancerRoomVar).SetTarget(_btnfTableCancerRoomVar, _btnfTableCancerRoomVar);
            EffectButtonEvent.Get(_btnfTableCancerRoomVar).SetPlayTweenFinishCallBackWithObj(OnPressfTableButtons);  //解散房间


            EffectButtonEvent.Get(_btnLeaveRoomVar).SetTarget(_btnLeaveRoomVar, _btnLeaveRoomVar);
            EffectButtonEvent.Get(_btnLeaveRoomVar).SetPlayTweenFinishCallBackWithObj(OnPressfTableButtons);  //离开房间



            EffectButtonEvent.Get(_btnftbleBackLobbyVar).SetTarget(_btnftbleBackLobbyVar, _btnftbleBackLobbyVar);
            EffectButtonEvent.Get(_btnftbleBackLobbyVar).SetPlayTweenFinishCallBackWithObj(OnPressfTableButtons);  //退出好友桌游戏


            EffectButtonEvent.Get(_btnfTablereadyVar).SetTarget(_btnfTablereadyVar, _btnfTablereadyVar);
            EffectButtonEvent.Get(_btnfTablereadyVar).SetPlayTweenFinishCallBackWithObj(OnPressfTableButtons);  //准备

            // Both fields point at the same mic object; Func_InitMIcPosition reads its transform.
            _btnMicVar = baseParentVar.Find("3/btnmic").gameObject;
            _btnMicTransVar = _btnMicVar;

            // Taken from commonVar rather than a seat node, because Func_StartTimerBank moves it
            // between seats.
            _timerBanker = commonVar.Find("Progress Bar1").gameObject;

            _btnFtableLuckBoxVar = baseParentVar.transform.Find("1/btnluckbox").gameObject;//抽奖按钮

            // Removing before adding keeps a single subscription even if Func_InitUI runs again,
            // so the countdown never drops twice in one frame.
            Main.updateEvent -= TimebankRefreshTime;
            Main.updateEvent += TimebankRefreshTime;
        }

        /// <summary>
        /// Hides the friend-table buttons only when the pressed object is named "btnstartgame";
        /// other names do nothing.
        /// </summary>
        private void PressCall(GameObject go)
        {
            if (go.name == "btnstartgame")
            {
                Func_SetfTableMenuButtonsActive(false);
            }
        }

        public override void Func_InitMIcPosition()
        {
            setMicPosVar(_btnMicTransVar.transform);
        }

        public override void Func_InitFtableLuckBoxPosition()
        {
            setLuckBoxPosVar(_btnFtableLuckBoxVar.transform);
        }

        private void OnPressfTableButtons(GameObject go)
        {
            onPressfTableButtonsVar(go);
        }

        /// <summary>
        /// msg is ignored: the waiting object is hidden and waitingState is cleared on the proxy
        /// retrieved as "GameProxy", so this call never shows the waiting overlay.
        /// </summary>
        public override void Func_ShowWaiting(string msg)
        {
            var pGameProxyM = PelleVex.GameFacade.Instance.RetrieveProxy("GameProxy") as Common.GAGameProxy;
            _waittingVar.SetActive(false);
            pGameProxyM.waitingState = false;
        }

        /// <summary>
        /// After the base update, exactly one of ready and cancel-ready is visible.
        /// </summary>
        public override void Func_UpdateReadyButton(bool isReady)
        {
            base.Func_UpdateReadyButton(isReady);
            _btnfTableCancerReadyVar.SetActive(isReady); //取消准备
            _btnfTablereadyVar.SetActive(!isReady); //准备
        }

        /// <summary>
        /// Per-role buttons are re-chosen only when showing and GetFriendGameState is 0; hiding
        /// leaves them as they were under an inactive container.
        /// </summary>
        public override void Func_SetfTableMenuButtonsActive(bool flag)
        {
            base.Func_SetfTableMenuButtonsActive(flag);

            _friendtablebuttonsVar.SetActive(flag);

            if (flag && (RenvoVio.BaseCom.FriendTable.GetFriendGameState() == 0))
            {
                _btnfTableCancerRoomVar.SetActive(RenvoVio.BaseCom.FriendTable.MyIsRoomOwner());
                _btnftbleBackLobbyVar.SetActive(!RenvoVio.BaseCom.FriendTable.MyIsRoomOwner());
            }
        }

        /// <summary>
        /// A seat outside 0 to 3 hides the countdown and returns before touching dproxyVar.
        /// Otherwise the bar moves under timeParentVar[Nsite] with zero offset and unit scale, and
        /// that seat's disconnection tip is hidden. Visibility then follows Isactive, and both
        /// remaining and total time become DutTime, so DutTime 15 starts the label at 15.
        /// </summary>
        public override void Func_StartTimerBank(VelneRel.TimeInfo tinfo)
        {

            if (tinfo.Nsite < 0 || tinfo.Nsite > 3)
            {
                _timerBanker.SetActive(false);
                return;
            }

            _timerBanker.transform.parent = timeParentVar[tinfo.Nsite];

            _timerBanker.transform.localPosition = Vector3.zero;
            _timerBanker.transform.localScale = Vector3.one;

            //断线提醒
            PelleVex.GameFacade.Instance.SendNotification("BubbleMediatorhide disconnection tip", (object)tinfo.Nsite);
            if (!tinfo.Isactive)
            {
                if (_timerBanker.activeSelf)
                {
                    _timerBanker.SetActive(false);
                }
            }
            else
            {
                _timerBanker.SetActive(true);
            }

            dproxyVar.ExpTimeBankVar = tinfo.DutTime;
            dproxyVar.ExpTimeBankTotalTimeVar = tinfo.DutTime;
            tbankcurrsecond = 0;
        }

        /// <summary>
        /// Subtracts this frame's deltaTime from the remaining time, which keeps falling even while
        /// the bar is hidden. It rounds to the nearest second by adding 0.5 and truncating: 4.6
        /// gives 5, 4.4 gives 4, and -0.3 gives 0. The label is written only while the bar is
        /// active, and it shows "0" once the result is zero or less or the total is not positive.
        /// Any exception is caught and discarded, so none leaves this method.
        /// </summary>
        public void TimebankRefreshTime()
        {
            try
            {
                dproxyVar.ExpTimeBankVar -= Time.deltaTime;

                tbankcurrsecond = (int)(dproxyVar.ExpTimeBankVar + 0.5);
                if (_timerBanker.gameObject.activeSelf)
                {
                    if (tbankcurrsecond <= 0 || dproxyVar.ExpTimeBankTotalTimeVar <= 0f)
                    {
                        _timerBanker.transform.Find("bg1/Label").GetComponent<UILabel>().text = "0";
                    }
                    else
                    {
                        _timerBanker.transform.Find("bg1/Label").GetComponent<UILabel>().text = tbankcurrsecond.ToString();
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

        /// <summary>
        /// After this, the label stops changing; Func_StartTimerBank does not subscribe again, and
        /// only Func_InitUI does.
        /// </summary>
        public override void Func_StopTimeBankClock()
        {
            Main.updateEvent -= TimebankRefreshTime;
        }

        //（游戏中）断线提示
        protected override void Func_ShowNetWorkDelay(int va)
        {
            // Acts only on code -5 during play when the talking seat is above 0. It hides
            // _timerVar and picks the bubble direction by seat: 1 gives right bottom, 2 gives
            // middle top, 3 gives left bottom.
            if (va == -5)
            {
                if (dproxyVar.NWhichtalkVar > 0 && dproxyVar.IsOnPlayingVar)
                {
                    _timerVar.SetActive(false);
                    var direction = PelleVex.TipDirection.LeftBottom;
                    var bubbleType = PelleVex.BubbleType.Type2;
                    if (dproxyVar.NWhichtalkVar == 0)
                    {
                        direction = PelleVex.TipDirection.LeftBottom;
                    }
                    else if (dproxyVar.NWhichtalkVar == 1)
                    {
                        direction = PelleVex.TipDirection.RightBottom;
                        bubbleType = PelleVex.BubbleType.Type2;
                    }
                    else if (dproxyVar.NWhichtalkVar == 2)
                    {
                        direction = PelleVex.TipDirection.MiddleTop;
                        bubbleType = PelleVex.BubbleType.Type2;
                    }
                    else if (dproxyVar.NWhichtalkVar == 3)
                    {
                        direction = PelleVex.TipDirection.LeftBottom;
                        bubbleType = PelleVex.BubbleType.Type2;
                    }
                    // An active Progress Bar1 under this seat's anchor means its countdown is on
                    // screen, so no disconnection bubble is sent.
                    if (timeParentVar[dproxyVar.NWhichtalkVar].childCount > 0
                        && timeParentVar[dproxyVar.NWhichtalkVar].Find("Progress Bar1") != null
                        && timeParentVar[dproxyVar.NWhichtalkVar].Find("Progress Bar1").gameObject.activeSelf)
                        return;

                    // The bubble is anchored to the talking seat's _talkVar transform, with empty
                    // text and 2000 as its last argument.
                    PelleVex.GameFacade.Instance.SendNotification("BubbleMediatorshow disconnection tip",
                        new PelleVex.GABubbleMessage(
                        dproxyVar.NWhichtalkVar,
                        direction,
                        _talkVar[dproxyVar.NWhichtalkVar].transform,
                        string.Empty,
                        bubbleType, 2000));
                }
            }
        }
    }
}
