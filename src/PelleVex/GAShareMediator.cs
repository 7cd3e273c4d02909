using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PelleVex
{
    /// <summary>
    /// The friend room invite share: SHOW shares the invite that GAShareProxy was given, as text
    /// ("open wechat share with text"). It has no screen of its own, so DESTROY has nothing to
    /// close.
    /// </summary>
    public class GAShareMediator : Mediator
    {
        public new const string NAME = "ShareMediator";
        public const string SHOW = NAME + "show";
        public const string DESTROY = NAME + "destroy";

        public GAShareMediator()
            : base(NAME)
        {
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string> { SHOW, DESTROY };
        }

        public override void HandleNotification(INotification notification)
        {
            if (notification.Name == SHOW)
            {
                SendNotification("open wechat share with text");
            }
        }
    }
}
