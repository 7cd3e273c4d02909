using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PelleVex
{
    /// <summary>
    /// "deal lobby messagebox": queues the message box in the body, if any, and shows the next
    /// waiting one once the lobby is up.
    /// </summary>
    public class GAAlertCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            GAAlertProxy proxy = Facade.RetrieveProxy(GAAlertProxy.NAME) as GAAlertProxy;
            proxy.AddEvent(notification.Body as GAAlertEventInfo);
            proxy.DealNextEvent();
        }
    }
}
