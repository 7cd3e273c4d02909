using PelleVex;
using RenvoVio.BaseCom;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using VeltaVia;

namespace VelneRel
{
    /// <summary>
    /// Mediator of the Dou Di Zhu table view ("DdzDeskMediator"): builds the view for the room
    /// (Func_CreateView, overridden by the friend-table and championship mediators) and handles each
    /// "DdzDeskMediator..." notification as GAJzdDeskMediator does its "JzdDeskMediator..." one.
    /// </summary>
    public class GADdzDeskMediator : GAJzdDeskMediator
    {
        public new const string NAME = "DdzDeskMediator";

        /* Notifications: NAME and the suffix of GAJzdDeskMediator's (e.g. "DdzDeskMediatorshow"), but for these */

        public new const string LOAD = NAME + "load";

        //显示踹或反踹
        public new const string SHOWEVENTICONS = NAME + "showchuaiorfanchuaiicons";

        //隐藏踹和反踹
        public new const string HIDEEVENTICONS = NAME + "hideallchuaiorfanhcuaiicons";

        //显示好友桌上的账目
        public const string SHOWFRIENDTABLESCORE = NAME + "showfriendtablescore";

        //显示好友桌房间号
        public new const string SHOWFRIENDROOMID = NAME + "showfriendroomid";

        /// <summary>
        /// The mediator is registered under NAME; the Jzd table's constructor names it first.
        /// </summary>
        public GADdzDeskMediator()
        {
            m_mediatorName = NAME;
        }

        /// <summary>
        /// The table view of this mediator's room; the friend-table and championship mediators
        /// return theirs.
        /// </summary>
        protected virtual GAJzdDeskBaseView Func_CreateView(UIAsset tableUI)
        {
            return new GADdzDeskView(tableUI);
        }

        /// <summary>
        /// 初始化牌桌: the view is built here; the Jzd table's Func_Init builds none for this game,
        /// and wires and loads this one.
        /// </summary>
        public override void Func_Init()
        {
            ViewComponent = Func_CreateView(GAAssetsManager.Instance.GetUIAsset(GAUILib.DdzDesk));
            base.Func_Init();
        }

        /// <summary>
        /// The Jzd table's notifications under this table's names, and the friend-table score.
        /// </summary>
        public override IList<string> ListNotificationInterests()
        {
            List<string> names = new List<string>();
            foreach (string name in base.ListNotificationInterests())
            {
                names.Add(NAME + name.Substring(GAJzdDeskMediator.NAME.Length));
            }
            names.Add(SHOWEVENTICONS);
            names.Add(HIDEEVENTICONS);
            names.Add(SHOWFRIENDTABLESCORE);
            return names;
        }

        /// <summary>
        /// While the view is loading every notification is queued under its own name, to be sent
        /// again once loaded. Then each is handled as the Jzd table's of the same name, but for the
        /// friend room id and score, which only the friend-table view shows.
        /// </summary>
        public override void HandleNotification(INotification notification)
        {
            if (waiting)
            {
                if (notification.Name.Equals(LOAD))
                {
                    Func_Init();
                }
                Func_Enqueue(notification);
                return;
            }
            switch (notification.Name)
            {
                case SHOWFRIENDROOMID:
                    if (ViewComponent is GADdzFriendTableDeskview)
                    {
                        ((GADdzFriendTableDeskview)ViewComponent).Func_ShowFriendRoomId();
                    }
                    break;

                case SHOWFRIENDTABLESCORE:
                    if (ViewComponent is GADdzDeskView)
                    {
                        ((GADdzDeskView)ViewComponent).Func_ShowFtableScore();
                    }
                    break;
                case SHOWEVENTICONS:
                    base.HandleNotification(new Notification(GAJzdDeskMediator.SHOWEVENTICONS, notification.Body));
                    break;

                case HIDEEVENTICONS:
                    base.HandleNotification(new Notification(GAJzdDeskMediator.HIDEEVENTICONS));
                    break;
                default:
                    base.HandleNotification(new Notification(GAJzdDeskMediator.NAME + notification.Name.Substring(NAME.Length), notification.Body, notification.Type));
                    break;
            }
        }
    }
}
