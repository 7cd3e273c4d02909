/*
 * Sets up the MengCun mahjong table screen as a PureMVC mediator. It builds its view from the
 * shared desk UI asset. Once the view reports it is ready, it tells the player-info, hand-card,
 * loading, banker, settlement and menu mediators to load under the same transform. The other
 * overrides pass straight through to the base desk mediator.
 */
using System.Collections.Generic;
using UnityEngine;
using XLua;
using PureMVC.Interfaces;
using PelleVex;

namespace CalneLor
{
    [Hotfix]
    public class MengCunDeskMediator : GADeskMediator
    {
        public MengCunDeskMediator()
        {
        }

        [Hotfix]
        public override void Func_InitViewComponent()
        {
            base.ViewComponent = new MengCunDeskView(GAAssetsManager.Instance.GetUIAsset(GAUILib.Desk));
        }

        [Hotfix]
        public override void Func_InitExtend()
        {
            base.Func_InitExtend();
        }

        [Hotfix]
        public override IList<string> Func_ListNotificationInterestsExtend(IList<string> list)
        {
            return base.Func_ListNotificationInterestsExtend(list);
        }

        [Hotfix]
        public override void HandleNotification(INotification notification)
        {
            base.HandleNotification(notification);
        }

        [Hotfix]
        public MengCunDeskView Mc_ViewComponent
        {
            get
            {
                // This is an explicit cast, so reading it throws InvalidCastException if
                // m_viewComponent holds any other view type.
                return (MengCunDeskView)this.m_viewComponent;
            }
            set
            {
                this.m_viewComponent = value;
            }
        }

        [Hotfix]
        protected override void Func_InitFinish(Transform t)
        {
            // All six sub-mediators receive the same root transform t, and these notifications go
            // out in this fixed order.
            base.SendNotification("DeskPlayerInfoMediatorload", t);
            base.SendNotification("HandCardMediatorload", t);
            base.SendNotification("GameLoadingMediatorload", t);
            base.SendNotification("SetBankerMediatorload", t);
            base.SendNotification("SettlementMediatorload", t);
            base.SendNotification("GameMenuMediatorload", t);
        }
    }
}
