/*
 * Picks a help panel from the string body. "FriendTable" shows the main help panel and then its
 * friend section. "FriendTableGame" shows the help panel with true; any other string shows it with
 * false.
 */
namespace PelleVex
{
    using PureMVC.Interfaces;
    using PureMVC.Patterns;
    using System;
    using UnityEngine;

    public class GAOpenHelpCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            string item = (string)notification.Body;
            // A null body makes this Equals call throw, so callers must send a string.
            if (item.Equals("FriendTable"))
            {
                SendNotification("HelpMainMediatorshow", true);
                SendNotification("HelpMainMediatorshow freind");
            }
            else if (item.Equals("FriendTableGame"))
            {
                SendNotification("HelpMediatorshow", true);
            }
            else
                SendNotification("HelpMediatorshow", false);
        }
    }
}
