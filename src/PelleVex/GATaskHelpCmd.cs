/*
 * Execute is empty, so sending this command's notification changes no state and shows nothing.
 */
namespace PelleVex
{
    using Common;
    using PureMVC.Interfaces;
    using PureMVC.Patterns;
    using UnityEngine;
    
    public class GATaskHelpCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
        }
    }
}
