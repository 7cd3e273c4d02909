/*
 * Sends the InterestingMediator "load" notification and then its "Getconfig" notification, in that
 * order.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

namespace PelleVex
{
    public class GAOpenFunnyCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            SendNotification("InterestingMediatorload");
            SendNotification("InterestingMediatorGetconfig");
        }
    }
}
