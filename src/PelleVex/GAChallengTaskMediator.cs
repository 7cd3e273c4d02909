/*
 * Connects the challenge-task screen to the rest of the game through PureMVC notifications. While
 * the base class's waiting flag is set, a LOAD notification builds the view in Func_Init, and
 * every notification is handed to Func_Enqueue. Otherwise each listed notification is forwarded to
 * a matching GAChallengTaskView call. Button clicks on the view come back through Func_Function. A
 * challenge click first locks the view's buttons, then asks GAChallengTaskProxy to send the
 * request. The buttons are unlocked again either when an ONLPRENWUCLICK result arrives or after a
 * 15-second coroutine, whichever comes first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;
using XLua;

namespace PelleVex
{
    /// <summary>
    /// The mediator's lifecycle is: Func_Init creates and wires the view, HandleNotification drives
    /// it, and OnRemove unwires it.
    /// </summary>
    [Hotfix]
    public class GAChallengTaskMediator : GAMediatorBase
    {
        /// <summary>
        /// 中介者名称。
        /// </summary>
        public new const string NAME = "ChallengTaskMediator";

        #region //监听消息号
        
        #region//正常消息
        
            /// <summary>
            /// Each message name is NAME plus a suffix, so LOAD is "ChallengTaskMediatorload".
            /// Senders should use these constants rather than typing the strings, because several
            /// suffixes differ from the constant names.
            /// </summary>
            public const string LOAD = NAME + "load";
            public const string SHOW = NAME + "show";
            public const string CLOSE = NAME + "close";
            public const string HIDE = NAME + "hide";
            public const string DESTROY = NAME + "destroy";
            public const string SETTASKBARACTIVE = NAME + "settaskbaractive";
            public const string SETTASKBARENABLE = NAME + "settaskbarenable";
            public const string SETTASKBARANCHOROFFSET = NAME + "settaskbaranchoroffset";
            public const string SHOWCHALLENGTASKBEGIN = NAME + "showchallengtaskbegin";
            /// <summary>
            /// The string here ends in "showchallengtasksucessover", not "showchallengtaskover", so
            /// only senders that use the constant will reach this case.
            /// </summary>
            public const string SHOWCHALLENGTASKOVER = NAME + "showchallengtasksucessover";
            public const string HIDECHALLENGTASKBEGIN = NAME + "hidechallengtaskbegin";
            public const string HIDECHALLENGTASKOVER = NAME + "hidechallengtaskover";
            public const string UPDATETASKBAR = NAME + "updatetaskbar";
            public const string ONLPRENWUCLICK = NAME + "onlprenwuclick";
            public const string SETTASKBARRENDERQ = NAME + "settaskbarrenderq";
            public const string SETBUTTONSTATE = NAME + "setbuttonstate";
            public const string OPENTASKBAR = NAME + "opentaskbar";
            public const string CLOSETASKBAR = NAME + "closetaskbar";
            public const string CLOSECHALLENGTIPS = NAME + "closechallengtips";

        #endregion
        
        #endregion

        #region public

        /// <summary>
        /// 活动界面构造函数。
        /// </summary>
        public GAChallengTaskMediator()
            : base(NAME)
        {
        }

        /// <summary>
        /// 当注册时。
        /// </summary>
        [DoNotToLua]
        public override void OnRegister()
        {
            base.OnRegister();
        }

        //初始化界面
        [DoNotToLua]
        public override void Func_Init()
        {
            // The view is built from the ChallengeTask UI asset, and all four view events are
            // subscribed before Func_Show runs. This way any event the view raises from that point
            // on already reaches this mediator.
            ViewComponent = new GAChallengTaskView(GAAssetsManager.Instance.GetUIAsset(GAUILib.ChallengeTask));
            ViewComponent.loadFinish += Func_LoadFinish;

            ViewComponent.functionVar += Func_Function;
            ViewComponent.noTicketVar += Func_NoTicket;
            ViewComponent.noMoneyVar += Func_NoMoney;
            ViewComponent.Func_Show();
            base.Func_Init();
        }


        /// <summary>
        /// 当删除时。
        /// </summary>
        [DoNotToLua]
        public override void OnRemove()
        {
            // These lines remove exactly the handlers added in Func_Init, so the view no longer
            // calls back into a mediator that has been removed from the facade.
            ViewComponent.loadFinish -= Func_LoadFinish;
            ViewComponent.functionVar -= Func_Function;

            ViewComponent.noTicketVar -= Func_NoTicket;
            ViewComponent.noMoneyVar -= Func_NoMoney;

            base.OnRemove();
        }

        /// <summary>
        /// 列出要监听的通知。
        /// </summary>
        /// <returns>需要监听的消息列表。</returns>
        [DoNotToLua]
        public override IList<string> ListNotificationInterests()
        {
            // PureMVC only delivers notifications whose names appear in this list. A new message
            // constant needs an entry here as well as a case in HandleNotification.
            return new List<string>
           {
                SHOW,
                LOAD,
                CLOSE,
                HIDE,
                DESTROY,
                SETTASKBARACTIVE,
                SETTASKBARENABLE,
                SETTASKBARANCHOROFFSET,
                SHOWCHALLENGTASKBEGIN,
                SHOWCHALLENGTASKOVER,
                HIDECHALLENGTASKBEGIN,
                HIDECHALLENGTASKOVER,
                ONLPRENWUCLICK,
                UPDATETASKBAR,
                SETTASKBARRENDERQ,
                OPENTASKBAR,
                CLOSECHALLENGTIPS,
                CLOSETASKBAR
            };
        }

        /// <summary>
        /// 处理已经监听的通知。
        /// </summary>
        /// <param name="notification">通知消息。</param>
        [DoNotToLua]
        public override void HandleNotification(PureMVC.Interfaces.INotification notification)
        {
            // While waiting, no view calls are made. LOAD additionally runs Func_Init to create
            // the view, and then the notification, LOAD included, goes to Func_Enqueue just like
            // every other one.
            if (waiting)
            {
                if (notification.Name.Equals(LOAD))
                {
                    Func_Init();
                }
                
                #region //切换ui资源后直接执行中介者的消息队列
                Func_Enqueue(notification);
                #endregion
            }
            else
            {
                // DESTROY sets ViewComponent to null, so most cases check for null first. The LOAD
                // and SHOW cases call the view without that check.
                switch (notification.Name)
                {
                    case LOAD:
                        // LOAD calls Func_Show(false) and SHOW calls Func_Show(true). Both reuse
                        // the view that already exists.
                        ViewComponent.Func_Show(false);
                        break;
                    case SHOW:
                        ViewComponent.Func_Show(true);
                        break;
                    // CLOSE and HIDE do the same thing: they hide the view and keep it, whereas
                    // DESTROY discards it.
                    case CLOSE:
                        if (ViewComponent != null)
                        {
                            ViewComponent.Func_Hide();
                        }
                        break;
                    case HIDE:
                        if (ViewComponent != null)
                        {
                            ViewComponent.Func_Hide();
                        }
                        break;
                    case DESTROY:
                        if (ViewComponent != null)
                        {
                            ViewComponent.Func_Destroy();
                            // Clearing the reference after Func_Destroy makes every later
                            // null-guarded case a no-op until the view is created again.
                            ViewComponent = null;
                        }
                        break;
                    case SETTASKBARACTIVE:
                        if (ViewComponent != null)
                        {
                            // Bodies are unboxed by casting, so the boxed type must match exactly.
                            // For example, SETTASKBARANCHOROFFSET needs a boxed float; an int 5
                            // would throw InvalidCastException.
                            ViewComponent.Func_SetTaskBarActive((bool) notification.Body);
                        }
                        break;
                    case SETTASKBARENABLE:
                        if (ViewComponent != null)
                        {
                            ViewComponent.Func_SetTaskBarEnable((bool) notification.Body);
                        }
                        break;
                    case SETTASKBARANCHOROFFSET:
                        if (ViewComponent != null)
                        {
                            ViewComponent.Func_SetTaskBarPosition((float) notification.Body);
                        }
                        break;
                    case SHOWCHALLENGTASKBEGIN:
                        if (ViewComponent != null)
                        {
                            ViewComponent.Func_ShowChallengTaskBegin((RenvoVio.BaseCom.LpRenWu) notification.Body);
                        }
                        break;
                    case SHOWCHALLENGTASKOVER:
                        if (ViewComponent != null)
                        {
                            ViewComponent.Func_ShowChallengOver();
                            
                        }
                        break;
                    case HIDECHALLENGTASKBEGIN:
                        if (ViewComponent != null)
                        {
                            ViewComponent.Func_HideChallengTaskBeginImmediate();
                        }
                        break;
                    case HIDECHALLENGTASKOVER:
                        if (ViewComponent != null)
                        {
                            ViewComponent.Func_HideChallengTaskSucess();
                        }
                        break;
                    case ONLPRENWUCLICK:
                        // The body must be a ChallengCallBackInfo. GAChallengTaskProxy.ClickRenWu
                        // sends one of these for refresh clicks.
                        Func_OnChallengCallBack((ChallengCallBackInfo)notification.Body);
                        break;
                    case UPDATETASKBAR:
                        if (ViewComponent != null)
                        {
                            ViewComponent.Func_UpdateTaskBar();
                        }
                        break;
                    case SETTASKBARRENDERQ:
                        if (ViewComponent != null)
                        {
                            ViewComponent.Func_SetTaskPanelRenderQ((int) notification.Body);
                        }
                        break;
                    case SETBUTTONSTATE:
                        if (ViewComponent != null)
                        {
                            ViewComponent.Func_UpDateFlushBtnView((bool) notification.Body);
                        }
                        break;
                    case OPENTASKBAR:
                        if (ViewComponent != null)
                        {
                            ViewComponent.Func_OpenBar();
                        }
                        break;
                    case CLOSECHALLENGTIPS:
                        if (ViewComponent != null)
                        {
                            ViewComponent.Func_CloseChallengTips();
                        }
                        break;
                    case CLOSETASKBAR:
                        if (ViewComponent != null)
                        {
                            ViewComponent.Func_CloseBar();
                        }
                        break;
                    default:
                        break;
                }
            }

        }

        
        /// <summary>
        /// 获取视图。
        /// </summary>
        public new GAChallengTaskView ViewComponent
        {
            get
            {
                return (GAChallengTaskView) m_viewComponent;
            }
            set
            {
                m_viewComponent = value;
            }
        }
        #endregion

        #region 逻辑
        //界面的逻辑处理
        public void Func_Function(GameObject go)
        {
            // The click is dispatched on the clicked object's own name first and then, separately,
            // on its parent's name, so one click can trigger both switches.
            switch (go.name)
            {
                case "btnClose":
                    // btnClose goes through Func_SkipTask, which sends the same "back lobby"
                    // message that btnSkip and btn_back send directly.
                    Func_SkipTask();
                    break;
                case "btnStart":
                    Func_ConfirmChalleng();
                    break;
                case "btnSkip":
                case "btn_back":
                    SendNotification("back lobby");
                    break;
            }

            if (go != null)
            {
                // A click on any object whose parent is Task1, Task2 or Task3 selects cost index
                // 0, 1 or 2. For example, a child of "Task2" calls Func_UpdateCost(1).
                switch (go.transform.parent.name)
                {
                    case "Task1":
                        ViewComponent.Func_UpdateCost(0);
                        break;
                    case "Task2":
                        ViewComponent.Func_UpdateCost(1);
                        break;
                    case "Task3":
                        ViewComponent.Func_UpdateCost(2);
                        break;
                } 
            }

            
        }

        //出发挑战任务的回调响应
        private void Func_OnChallengCallBack(ChallengCallBackInfo cinfo)
        {
            //防止消息丢失解锁按钮交互
            if (ViewComponent != null)
            {
                // This re-enables the buttons that Func_ClickLock disabled, doing it as soon as
                // any result arrives instead of waiting for the 15-second fallback.
                ViewComponent.Func_UpDateFlushBtnView(true);
            }

            // Action 1 is a challenge attempt. Its errcode 2 opens the no-ticket alert, 4 opens
            // the no-money alert, and 0 is success. Any other errcode, and any action other than
            // 1, 2 or 3, only re-enables the buttons.
            switch (cinfo.action)
            {
                case 1: //点击挑战
                    if (cinfo.errcode == 2)
                    {
                        Func_NoTicket();
                    }
                    else if (cinfo.errcode == 4)
                    {
                        Func_NoMoney();
                    }
                    else if (cinfo.errcode == 0)
                    {
                        // On success, the current game's player info is refreshed if a game
                        // exists. Then the task bar is updated, the begin panel is hidden, the
                        // tips are shown and the view's own player info is refreshed.
                        var gameProxy = GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;
                        if (gameProxy.CurGame != null)
                        {
                            gameProxy.CurGame.Func_UpdateMyInfo();
                        }

                        if ((ViewComponent != null))
                        {
                            ViewComponent.Func_UpdateTaskBar();
                            ViewComponent.Func_HideChallengTaskBegin();
                            ViewComponent.Func_ShowChallengTips();
                            ViewComponent.Func_UpdateMyInfo();
                        }
                        GameFacade.Instance.SendNotification("netdelaynotify", "2"); //显示网络延时
                        // Success sends false to the LuckBox mediator's active toggle, and actions
                        // 2 and 3 send true. The two paths switch that element in opposite
                        // directions.
                        SendNotification("LuckBoxMediatorsetduihuanhuafeiactive", false);
                        RenvoVio.GameHall.TableMessageEvent.SetMessageDelayTime(2f);
                    }
                    break;
                case 2: //刷新任务
                case 3: //获取下轮任务
                    SendNotification("LuckBoxMediatorsetduihuanhuafeiactive", true);
                    // Refresh (2) and next round (3) close the begin panel through the immediate
                    // variant, not the Func_HideChallengTaskBegin call used after a successful
                    // challenge.
                    ViewComponent.Func_HideChallengTaskBeginImmediate();
                    break;
            }


        }

        //离开挑战页面的弹窗：
        private void Func_SkipTask()
        {
            // This is also the first-button callback of both alert dialogs below.
            SendNotification("back lobby");
        }

        //跳转商城
        private void Func_GotoCharge()
        {
            //跳转至商城购买页
            if (Main.instance.scene != null)
            {
                // Only when a scene is loaded does the player first get sent back to the lobby,
                // with body "noMoney". "open store" with -10 is sent in every case.
                SendNotification("back lobby", "noMoney");
            }
            SendNotification("open store", -10);
        }

        private void Func_CancerChalleng()
        {
        }

        //确认挑战
        private void Func_ConfirmChalleng()
        {
            // Locking first keeps the buttons disabled while the request is pending, so a second
            // click cannot send a duplicate. Action 1 means challenge, and the selected index
            // comes from the proxy, which starts at -1.
            Func_ClickLock();
            var chellagTaskProxy = GameFacade.Instance.RetrieveProxy(GAChallengTaskProxy.NAME) as GAChallengTaskProxy;
            chellagTaskProxy.ClickRenWu(1, chellagTaskProxy.Selectitem_index);
        }


        //任务券
        private void Func_NoTicket()
        {
            // The alert's texts all come from GATextManager IDs. The red first button calls
            // Func_SkipTask and the green second button calls Func_GotoCharge.
            SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("270036"), GATextManager.Instance.GetByID("270037"), GATextManager.Instance.GetByID("270014"), GATextManager.Instance.GetByID("270015"), Func_SkipTask, Func_GotoCharge, BtnColor.red, BtnColor.green, true));
        }
        //资金不足
        private void Func_NoMoney()
        {
            var chellagTaskProxy = GameFacade.Instance.RetrieveProxy(GAChallengTaskProxy.NAME) as GAChallengTaskProxy;
            int needmoney;

            // The required amount is the room's minimum input plus the selected task's cost. For
            // example, a minimum of 1000 and rw_cost[1] = 500 give 1500, which the view formats
            // for the message. Selectitem_index must be a valid index into rw_cost here.
            needmoney = RenvoVio.BaseCom.GameClient.GetRoomMinInput() + chellagTaskProxy.LpChallengReWu.rw_cost[chellagTaskProxy.Selectitem_index];

            SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("270009"), GATextManager.Instance.GetByID("270013", ViewComponent.Func_TarnsFormNum(needmoney)), GATextManager.Instance.GetByID("270014"), GATextManager.Instance.GetByID("270015"), Func_SkipTask, Func_GotoCharge, BtnColor.red, BtnColor.green, true));
           
        }
        #endregion

        /// <summary>
        /// Each call starts its own unlock coroutine on Main.instance, and earlier ones are not
        /// stopped. A timer from an older click can therefore re-enable the buttons during a newer
        /// request.
        /// </summary>
        private void Func_ClickLock()
        {
            if (ViewComponent != null)
            {
                ViewComponent.Func_UpDateFlushBtnView(false);
            }
            Main.instance.StartCoroutine(WaitUnLock());

        }
        //操作时间过长，解锁
        private IEnumerator WaitUnLock()
        {
           
            // After 15 seconds the buttons are re-enabled, unless the view has been destroyed in
            // the meantime.
            yield return new WaitForSeconds(15f);
            if (ViewComponent != null)
            {
                ViewComponent.Func_UpDateFlushBtnView(true);
            }
        }
    }
}
