/*
 * Builds a YanShanDeskPlayerInfoView as this mediator's view and adds two notification names that
 * show or hide its liang markers. The base HandleNotification runs first for every notification,
 * so the two extra cases only add to what the base does. Ys_ViewComponent casts the shared
 * m_viewComponent field, so it needs Func_InitViewComponent to have stored a
 * YanShanDeskPlayerInfoView first.
 */
using PelleVex;
using PureMVC.Interfaces;
using System.Collections.Generic;
using UnityEngine;

namespace CalneLor
{
    public class YanShanDeskPlayerInfoMediator : GADeskPlayerInfoMediator
    {
        public const string SHOWLIANGINFO = "DeskPlayerInfoMediatorshow liang info";
        public const string HIDELIANGINFO = "DeskPlayerInfoMediatorhide liang info";

        public YanShanDeskPlayerInfoMediator()
            : base()
        {
        }

        public override void Func_InitViewComponent(Transform root)
        {
            ViewComponent = new YanShanDeskPlayerInfoView(root);
        }

        public override void Func_InitExtend()
        {
            base.Func_InitExtend();
        }

        public override void Func_OnRemoveExtend()
        {
            base.Func_OnRemoveExtend();
        }

        /// <summary>
        /// The names are added before the base call, so the list the base returns includes them;
        /// PureMVC only delivers notifications a mediator lists here.
        /// </summary>
        public override IList<string> Func_ListNotificationInterestsExtend(IList<string> list)
        {
            list.Add(SHOWLIANGINFO);
            list.Add(HIDELIANGINFO);
            return base.Func_ListNotificationInterestsExtend(list);
        }

        public override void HandleNotification(INotification notification)
        {
            base.HandleNotification(notification);
            switch (notification.Name)
            {
                case SHOWLIANGINFO:
                    Ys_ViewComponent.SHowLiangInfo();
                    break;
                case HIDELIANGINFO:
                    Ys_ViewComponent.HideLiangInfo();
                    break;
            }
        }

        public YanShanDeskPlayerInfoView Ys_ViewComponent
        {
            get
            {
                // An explicit cast, so a view of another type throws InvalidCastException here
                // instead of yielding null.
                return (YanShanDeskPlayerInfoView)m_viewComponent;
            }
            set
            {
                m_viewComponent = value;
            }
        }


    }
}
