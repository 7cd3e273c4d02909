/*
 * Connects the settlement screen of this mahjong variant to the rest of the game through PureMVC
 * notifications. A LOAD notification builds the TuiDaoHuSettlementView on the given transform and
 * wires the view's ready, give-up and next callbacks back into this mediator. Every other
 * notification is ignored until that has happened. SHOW, SHOW_LIUJU, HIDE and SETGIVEUPTIP are
 * forwarded to the view. The ready and next callbacks reset the table and notify other mediators,
 * and DESTROY unregisters the mediator and drops the view.
 */
using RenvoVio.BaseCom;
using MsgProto;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CalneLor
{
    public class TuiDaoHuSettlementMediator : GASettlementMediator
    {
        public TuiDaoHuSettlementMediator()
        {
        }

        /// <summary>
        /// Creates the view and subscribes the three callbacks before calling InitView, which
        /// caches the panels every other view method depends on.
        /// </summary>
        public void Init(Transform t)
        {
            gProxy = Facade.RetrieveProxy("MahjongGameProxy") as GAMahjongGameProxy;
            ViewComponent = new TuiDaoHuSettlementView(t);
            ViewComponent.clickReady += ClickReady;
            ViewComponent.clickGiveUp += Func_GiveUpFriendTable;
            ViewComponent.next += this.Next;
            ViewComponent.InitView();
        }

        /// <summary>
        /// Detaches the three view callbacks; it dereferences the view, so it relies on being
        /// reached while the view is still set.
        /// </summary>
        public override void OnRemove()
        {
            ViewComponent.clickReady -= ClickReady;
            ViewComponent.clickGiveUp -= Func_GiveUpFriendTable;
            ViewComponent.next -= this.Next;
        }

        /// <summary>
        /// Seven names are listed here, and the list is passed through
        /// Func_ListNotificationInterestsExtend, whose return value is what gets registered.
        /// </summary>
        public override IList<string> ListNotificationInterests()
        {
            List<string> list = new List<string>();
            list.Add(SHOW);
            list.Add(LOAD);
            list.Add(HIDE);
            list.Add(DESTROY);
            list.Add(SETGIVEUPTIP);
            list.Add(SHOW_LIUJU);
            list.Add(CONTINUECURRENTGAME);
            return Func_ListNotificationInterestsExtend(list);
        }

        public override void HandleNotification(INotification notification)
        {
            // Until LOAD has built the view, every other notification is dropped, which keeps the
            // cases below from using a null view; after DESTROY the same gate applies again.
            if (!notification.Name.Equals(LOAD) && ViewComponent == null)
            {
                return;
            }
            switch (notification.Name)
            {
                case LOAD:
                    {
                        Transform t = notification.Body as Transform;
                        this.Init(t);
                        // proxy is fetched only after Init, so Init itself cannot use it; Next and
                        // ClickReady read it only later, from timer or button callbacks.
                        proxy = Facade.RetrieveProxy("GameProxy") as Common.GAGameProxy;
                    }
                    break;
                case SHOW:
                    {
                        ViewComponent.ShowUI();
                    }
                    break;
                case SHOW_LIUJU:
                    {
                        ViewComponent.ShowLiuju();
                    }
                    break;
                case CONTINUECURRENTGAME:
                    {
                        Func_ContinueCurrentGame();
                    }
                    break;
                case HIDE:
                    {
                        // Hiding also detaches the per-frame countdown so it stops writing to a
                        // hidden label.
                        ViewComponent.Hide();
                        ViewComponent.StopGiveUpUpdate();
                    }
                    break;
                case SETGIVEUPTIP:
                    {
                        // Convert.ToBoolean accepts a bool or a "true"/"false" string, and a null
                        // body yields false.
                        ViewComponent.SetGiveUpButtonTip(Convert.ToBoolean(notification.Body));
                    }
                    break;
                case DESTROY:
                    {
                        // Order matters: the per-frame handler is detached first, RemoveMediator
                        // then calls OnRemove, which still needs the view to unsubscribe, and the
                        // view is cleared last so the gate above ignores anything that follows.
                        ViewComponent.StopGiveUpUpdate();
                        Facade.RemoveMediator(NAME);
                        ViewComponent = null;
                    }
                    break;
                default:
                    break;
            }
        }

        public TuiDaoHuSettlementView ViewComponent
        {
            get { return (TuiDaoHuSettlementView)m_viewComponent; }
            set { m_viewComponent = value; }
        }

        /// <summary>
        /// False when no view has been loaded or it was destroyed; otherwise it mirrors whether the
        /// settlement panel is active in the hierarchy.
        /// </summary>
        public override bool IsViewActive
        {
            get
            {
                if (ViewComponent == null)
                {
                    return false;
                }
                return ViewComponent.GetActive();
            }
        }

        /// <summary>
        /// Reached from the view's next callback once the AllFinish delay elapses. The desk model
        /// is destroyed in every case; the lucky-box effect and ending the current game happen only
        /// in a friend room.
        /// </summary>
        void Next()
        {
            this.Func_DestoryDeskModel();

            GameRoom gameroom = GameClient.GetCurGameRoom();
            if (gameroom != null)
            {
                if (gameroom.room_Type == BRoomType.RoomTypeFriend)
                {
                    // 好友桌 
                    PelleVex.GameFacade.Instance.SendNotification("openluckybox", PelleVex.LuckyType.ToPlayEffect);
                    proxy.CurGame.Func_End();
                }
            }

        }

        protected void ClickReady()
        {
            SendNotification("DeskPlayerInfoMediatorhide info");
            SendNotification("SetBankerMediatorhide");
            gProxy.Func_ResetCardData();
            gProxy.Func_ClearEventEffet();//清除效果
            SendNotification("GameMenuMediatorhide");//隐藏菜单
            SendNotification("LuckBoxMediatorhidepressbox");
            //界面事件刷新的时候禁用按钮
            SendNotification("LuckBoxMediatorsetbtnboxenable", false);
            SendNotification("LuckBoxMediatorsetbtnduihuanhuafeialpha", false);
            //隐藏任务
            SendNotification("ChallengTaskMediatorsettaskbarenable", false);


            SendNotification("DeskMediatorstop update position");
            SendNotification("DeskPlayerInfoMediatorstop update");
            SendNotification("HandCardMediatorhide");

            SendNotification("LuckBoxMediatorsetbtnboxenable", true);
            // Removing before adding keeps a single DeleteDeskModels subscription even when ready
            // is clicked in several rounds.
            GASettlementMediator settlement = Facade.RetrieveMediator(GASettlementMediator.NAME) as GASettlementMediator;
            settlement.effectFinish -= DeleteDeskModels;
            settlement.effectFinish += DeleteDeskModels;

            // Only friend games hide the screen and send the ready request here; the view's own
            // click handler still hides its inner panel after this returns.
            if (proxy.GameType == BRoomType.RoomTypeFriend)
            {
                gProxy.SettlementPlaying = false;
                ViewComponent.Hide();
                SendNotification("ready friend table", true);
                SendNotification("ChatMediatorshow");
                SendNotification("DeskPlayerInfoMediatorcan click");
            }
        }

        protected void DeleteDeskModels()
        {
            gProxy.Func_ResetCardData();
        }


        /// <summary>
        /// Fetches the mahjong proxy again instead of relying on the field, then clears the
        /// settlement-playing flag and the end flag so play can resume.
        /// </summary>
        protected override void Func_ContinueCurrentGame()
        {
            gProxy = Facade.RetrieveProxy("MahjongGameProxy") as GAMahjongGameProxy;
            gProxy.SettlementPlaying = false;
            SendNotification("continue", true);
            _isEnd = false;
        }
    }
}
