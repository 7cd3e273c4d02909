/*
 * Re-sends its notification as "RoomMediatorquick start" without passing any body along.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Common;

namespace PelleVex
{
    public class GAStartWaitingCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            SendNotification("RoomMediatorquick start");
        }
    }
}
