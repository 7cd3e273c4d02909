/*
 * Forwards the player's ready choice, carried as a bool body, to the friend table, then asks the
 * UI to hide cards when the player owns the room and no game has been counted yet.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using PelleVex;
using Common;

namespace PelleVex
{
    public class GAFriendReadyCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            bool isup = (bool)notification.Body;
            RenvoVio.BaseCom.FriendTable.ClickReadyOk(isup);
            GAGameProxy gameProxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            if (RenvoVio.BaseCom.FriendTable.MyIsRoomOwner() && gameProxy.GetGameCount == 0)
            {
                SendNotification("PlayerCareMediatorhide card");
                // The second notification goes out only while the game client reports play in
                // progress.
                if (RenvoVio.BaseCom.GameClient.IsOnPlaying())
                {
                    SendNotification("PlayerCareMediatordisable hickout button");
                }
            }
        }
    }
}
