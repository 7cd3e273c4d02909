/*
 * Relays its trigger as a single "TicketsMediatorshow" notification, ignoring the body and keeping
 * no state.
 */
namespace PelleVex
{
    using PureMVC.Interfaces;
    using PureMVC.Patterns;
    using UnityEngine;

    public class GAOpenTicketCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            SendNotification("TicketsMediatorshow");
        }
    }
}
