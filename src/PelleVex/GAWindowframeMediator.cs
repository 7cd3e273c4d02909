using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PelleVex
{
    /// <summary>
    /// The window frame of the PC build. Registered with the others; no code sends it a
    /// notification, so it listens to none.
    /// </summary>
    public class GAWindowframeMediator : GAMediatorBase
    {
        public new const string NAME = "WindowframeMediator";

        public GAWindowframeMediator() : base(NAME)
        {
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string>();
        }

        public override void HandleNotification(INotification notification)
        {
        }
    }
}
