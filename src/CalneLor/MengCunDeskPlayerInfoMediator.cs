/*
 * Mediator for the per-seat player info panel on the MengCun table. It builds its view from a
 * transform handed in by the caller rather than from an asset. Its extend hooks defer entirely to
 * the base player-info mediator, and Mc_ViewComponent exposes the stored view with its concrete
 * type.
 */
using System.Collections.Generic;
using UnityEngine;
using XLua;
using PureMVC.Interfaces;
using PelleVex;

namespace CalneLor
{
    [Hotfix]
    public class MengCunDeskPlayerInfoMediator : GADeskPlayerInfoMediator
    {
        public MengCunDeskPlayerInfoMediator()
        {
        }

        [Hotfix]
        public override void Func_InitViewComponent(Transform root)
        {
            base.ViewComponent = new MengCunDeskPlayerInfoView(root);
        }

        [Hotfix]
        public override void Func_InitExtend()
        {
            base.Func_InitExtend();
        }

        [Hotfix]
        public override void Func_OnRemoveExtend()
        {
            base.Func_OnRemoveExtend();
        }

        [Hotfix]
        public override IList<string> Func_ListNotificationInterestsExtend(IList<string> list)
        {
            return base.Func_ListNotificationInterestsExtend(list);
        }

        [Hotfix]
        public MengCunDeskPlayerInfoView Mc_ViewComponent
        {
            get
            {
                // The cast throws if the stored view is not a MengCunDeskPlayerInfoView.
                return (MengCunDeskPlayerInfoView)this.m_viewComponent;
            }
            set
            {
                this.m_viewComponent = value;
            }
        }
    }
}
