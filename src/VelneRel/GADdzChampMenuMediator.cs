/*
 * Drives the championship menu as a PureMVC mediator on top of the shared Ddz menu mediator.
 * Func_InitViewComponent builds a GADdzChampMenuView and stores it in m_viewComponent.
 * Func_InitExtend then subscribes to the view's ranking and button-press events, so the view must
 * already be set when it runs. Button presses become notifications: the ranking panel is shown or
 * closed, and the exit button asks for confirmation before the match is given up. Four incoming
 * notifications, registered in Func_ListNotificationInterestsExtend, are passed on to the view's
 * button setters, and each one expects a bool body.
 */
using PelleVex;
using Common;
using RenvoVio.GameHall;
using PureMVC.Interfaces;
using System;
using UnityEngine;

namespace VelneRel { 
    public class GADdzChampMenuMediator : GADdzMenuMediator
    {
        /// <summary>
        /// Notification names this mediator registers for; HandleNotification casts each body to
        /// bool, so senders must pass a bool.
        /// </summary>
        public const string SETBTNRANKINGSTATE = "DdzMenuMediatorsetbtnrankingstate";
        public const string SETBTNRANKINGACTIVE = "DdzMenuMediatorsetbtnrankingactive";
        public const string SETBTNEXITBISAIENABLE = "DdzMenuMediatorsetbtnexitbisaienable";
        public const string SETBTNEXITBISAI = "DdzMenuMediatorsetbtnexitbisai";

        public GADdzChampMenuMediator() : base() { }

        public override void Func_InitExtend()
        {
            base.Func_InitExtend();
            // Each handler added here is removed in Func_OnRemoveExtend, so repeated init and
            // remove cycles do not stack duplicate handlers on the view.
            ViewComponent.functionpressVar += Func_FunctionPress;
            ViewComponent.onPressRankingVar += Func_OnPressRanking;
        }

        public override void Func_OnRemoveExtend()
        {
            base.Func_OnRemoveExtend();
            ViewComponent.functionpressVar -= Func_FunctionPress;
            ViewComponent.onPressRankingVar -= Func_OnPressRanking;
        }

        /// <summary>
        /// 弹出排行榜
        /// </summary>
        /// <param name="pressed">是否被按下</param>
        private void Func_OnPressRanking(bool pressed)
        {
            // The view forwards the NGUI press state, so the ranking opens on press-down and
            // closes on release, and stays visible only while the button is held.
            if (pressed)
            {
                this.SendNotification("ChampinShipRankingMediatorshowchampinshipranking");
            }
            else
            {
                this.SendNotification("ChampinShipRankingMediatorcloseranking");
            }
        }

        /// <summary>
        /// 退出比赛
        /// </summary>
        /// <param name="name">按钮名称</param>
        /// <param name="ispress">按下状态</param>
        private void Func_FunctionPress(string name, bool ispress)
        {
            // The name is the pressed GameObject's name from the view, and only "btnExitGame" is
            // acted on; any other name falls through silently.
            switch (name)
            {
                case "btnExitGame":
                    // Opens a shared alert whose texts are looked up by ID, with Func_CancerExit
                    // and Func_ConfirmExit as its two button callbacks.
                    this.SendNotification("AlertMediatorshow_message_public", new PelleVex.AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("2301113"), GATextManager.Instance.GetByID("2301118"), GATextManager.Instance.GetByID("2301117"), new Action(this.Func_CancerExit), new Action(this.Func_ConfirmExit), BtnColor.red, BtnColor.green, true));

                    break;

            }
        }

        /// <summary>
        /// 取消退出
        /// </summary>
        private void Func_CancerExit()
        {
        }

        /// <summary>
        /// 确认退出
        /// </summary>
        private void Func_ConfirmExit()
        {
            // If there is no current match room, confirming does nothing; otherwise it gives up
            // the current championship match by its match_id and then sends the give-up mask
            // notification with true.
            RenvoVio.BaseCom.MatchRoom curMatchRoom = XDataMessage.m_GameClient.curMatchRoom;
            if (curMatchRoom != null)
            {
                curMatchRoom.ClickMatchGiveUp(curMatchRoom.GetCurChampMatchObj().match_id);
                this.SendNotification("top price match giveup mask", true);
            }
        }

        public override void Func_InitViewComponent()
        {
            ViewComponent = new GADdzChampMenuView(GAAssetsManager.Instance.GetUIAsset(GAUILib.Ddzmenu));
        }

        public override void HandleNotification(INotification notification)
        {
            // The base mediator handles its own notifications first; the championship cases are
            // skipped while no view exists yet.
            base.HandleNotification(notification);
            if (ViewComponent != null)
            {
                switch (notification.Name)
                {
                    case SETBTNRANKINGSTATE:
                        ViewComponent.Func_SetBtnRankIngState((bool)notification.Body);
                        break;
                    case SETBTNRANKINGACTIVE:
                        ViewComponent.Func_SetBtnRankIngActive((bool)notification.Body);
                        break;
                    case SETBTNEXITBISAIENABLE:
                        ViewComponent.Func_SetBtnExitBiSaiState((bool)notification.Body);
                        break;
                    case SETBTNEXITBISAI:
                        ViewComponent.Func_SetBtnExitBiSaiActive((bool)notification.Body);
                        break;
                }
            }
        }

        /// <summary>
        /// Hides the base property but reads and writes the same m_viewComponent field; the getter
        /// cast throws if a view of another type was stored there.
        /// </summary>
        public new GADdzChampMenuView ViewComponent
        {
            set
            {
                m_viewComponent = value;
            }
            get
            {
                return (GADdzChampMenuView)m_viewComponent;
            }
        }

        public override System.Collections.Generic.IList<string> Func_ListNotificationInterestsExtend(System.Collections.Generic.IList<string> list)
        {
            // The four championship names are added before the list is passed to the base, which
            // may add its own names and returns the final list.
            list.Add(SETBTNEXITBISAIENABLE);
            list.Add(SETBTNRANKINGSTATE);
            list.Add(SETBTNRANKINGACTIVE);
            list.Add(SETBTNEXITBISAI);

            return base.Func_ListNotificationInterestsExtend(list);
        }
    }
}
