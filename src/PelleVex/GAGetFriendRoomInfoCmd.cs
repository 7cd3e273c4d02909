/*
 * Routes a friend-room info body to one of two room notifications according to its infoType,
 * passing the room number along.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using PelleVex;
using Common;

namespace PelleVex
{
    public class GAGetFriendRoomInfoCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            var info = (GAFriendRoomInfo)notification.Body;
            if (info != null)
            {
                // Type 0 and type 1 pick different notifications; a null body or any other type
                // sends nothing.
                if (info.infoType == 0)
                {
                    SendNotification("RoomMediatorshowfriendroomusers", info.roomnum);
                }
                else if (info.infoType == 1)
                {
                    SendNotification("RoomMediatorshowfriendroomscore", info.roomnum);
                }
            }
        }
    }
}
