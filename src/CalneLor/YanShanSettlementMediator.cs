/*
 * Builds the settlement view for the current room: YanShanSettlementFriendView for room type 5 and
 * YanShanSettlementView otherwise. The other overrides pass straight to the base.
 */
using PelleVex;
using System.Collections.Generic;

namespace CalneLor
{
    public class YanShanSettlementMediator : GASettlementMediator
    {
        public override void OnRegister()
        {
            base.OnRegister();
        }

        public override void Func_InitExtend()
        {
            base.Func_InitExtend();
        }

        public override void Func_OnRemoveExtend()
        {
            base.Func_OnRemoveExtend();
        }

        public override void Func_InitViewComponent(UnityEngine.Transform root)
        {
            // The room is read when the view is created, so a missing room also gets the standard
            // view.
            var room = RenvoVio.BaseCom.GameClient.GetCurGameRoom();
            if (room != null && room.room_Type == 5)
                ViewComponent = new YanShanSettlementFriendView(root);
            else
                ViewComponent = new YanShanSettlementView(root);
        }

        public override IList<string> Func_ListNotificationInterestsExtend(IList<string> list)
        {
            return base.Func_ListNotificationInterestsExtend(list);
        }

        public override void HandleNotification(PureMVC.Interfaces.INotification notification)
        {
            base.HandleNotification(notification);
        }

        /// <summary>
        /// Hides the base property with a typed one. The cast holds for both views because the
        /// friend view derives from YanShanSettlementView.
        /// </summary>
        public new YanShanSettlementView ViewComponent
        {
            get { return (YanShanSettlementView)m_viewComponent; }
            set { m_viewComponent = value; }
        }
    }
}
