using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PelleVex
{
    /// <summary>
    /// Shares a friend room invite as text: the parts that GAShareProxy holds are put together and
    /// copied to the system clipboard, from which the invited player's game reads the room number
    /// ("check system clipboard").
    /// </summary>
    public class GAShareTextToWXCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            GAShareProxy proxy = GameFacade.Instance.RetrieveProxy(GAShareProxy.NAME) as GAShareProxy;
            string text = proxy.gameNameVar + " " + proxy.roomNumVar + "\n" + proxy.titleVar + "\n" + proxy.contentVar;
            if (!string.IsNullOrEmpty(proxy.ClubIDVar))
            {
                text = text + "\n" + proxy.ClubIDVar;
            }
            GUIUtility.systemCopyBuffer = text;
        }
    }
}
