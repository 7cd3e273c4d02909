/*
 * Shows each seat's per-round score on the desk: the mediator listens for the score notification
 * and hands its int array body, indexed by server seat, to the view. The view adds each seat's
 * current money to that entry and shows the sum in a green or red label.
 */
using System;
using System.Collections.Generic;
using PelleVex;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using PureMVC.Interfaces;
using UnityEngine;

namespace CalneLor
{
    public class TuiDaoHuDeskPlayerInfoMediator : GADeskPlayerInfoMediator
    {
        /// <summary>
        /// 更新每一局的得分
        /// </summary>
        public const string UPDATEEVENTSCORE = "DeskPlayerInfoMediatorupdate event score";

        public TuiDaoHuDeskPlayerInfoMediator()
        {
        }

        public override void Func_InitViewComponent(Transform root)
        {
            ViewComponent = new TuiDaoHuDeskPlayerInfoView(root);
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
        /// The score notification is added before the list is passed on to the base.
        /// </summary>
        public override IList<string> Func_ListNotificationInterestsExtend(IList<string> list)
        {
            list.Add(UPDATEEVENTSCORE);

            return base.Func_ListNotificationInterestsExtend(list);
        }

        public override void HandleNotification(INotification notification)
        {
            // The base handles the notification first, so the score case runs in addition to
            // whatever the base does.
            base.HandleNotification(notification);
            switch (notification.Name)
            {
                case UPDATEEVENTSCORE:
                    // The body must be an int array indexed by server seat; any other type makes
                    // this cast throw.
                    Mc_ViewComponent.UpdateFriendEventScore((int[])notification.Body);
                    break;

            }
        }

        public TuiDaoHuDeskPlayerInfoView Mc_ViewComponent
        {
            // Casts the stored view back to the concrete type created in Func_InitViewComponent.
            get { return (TuiDaoHuDeskPlayerInfoView)m_viewComponent; }
            set { m_viewComponent = value; }
        }

    }

    public class TuiDaoHuDeskPlayerInfoView : GADeskPlayerInfoBaseView
    {
        public TuiDaoHuDeskPlayerInfoView(Transform root)
            : base(root)
        {
        }

        /// <summary>
        /// 更新每局的得分详情
        /// </summary>
        /// <param name="data"></param>
        public void UpdateFriendEventScore(int[] data)
        {
            GameTable table = TableMessageEvent.m_gameTable;
            Array _values = Enum.GetValues(typeof(GAPlayerSite));
            foreach (GAPlayerSite site in _values)
            {
                // Each seat's node under the friend panel is named by the seat's integer value.
                // Both labels are hidden first, so only one of them is visible afterward.
                Transform node = _friend.Find(((int)site).ToString());
                UILabel greenLabel = node.Find("Label_green").GetComponent<UILabel>();
                greenLabel.gameObject.SetActive(false);
                UILabel redLabel = node.Find("Label_red").GetComponent<UILabel>();
                redLabel.gameObject.SetActive(false);
                int serverSeat = gproxy.Func_GetSeat(site);
                TableSite tsite = table.GetTableSiteByDSite(serverSeat);
                // An empty seat adds zero money, so that seat shows just its score entry.
                int currentValue = tsite == null ? 0 : tsite.m_player.getCurMoney();
                // Example: an entry of -30 with current money 10 gives -20, shown in red; 0 shows
                // "0" in green with no sign; 15 shows "+15" in green.
                int tmpData = data[serverSeat] + currentValue;
                if (tmpData >= 0)
                {
                    greenLabel.gameObject.SetActive(true);
                    greenLabel.text = tmpData > 0 ? "+" + tmpData : tmpData.ToString();
                }
                else
                {
                    redLabel.gameObject.SetActive(true);
                    redLabel.text = tmpData.ToString();
                }
            }
        }
    }
}
