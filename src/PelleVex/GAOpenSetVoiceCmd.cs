/*
 * Relays its trigger as a single "SetVoiceMediatorshow" notification, ignoring the body and
 * keeping no state.
 */
namespace PelleVex
{
    using PureMVC.Interfaces;
    using PureMVC.Patterns;
    using UnityEngine;

    public class GAOpenSetVoiceCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            SendNotification("SetVoiceMediatorshow");
        }
    }
}
