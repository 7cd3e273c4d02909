/*
 * Opens the friend-club room list. It locks the UI and shows a loading indicator, starts the club
 * list request for the given type, and records a reconnect state for the friend hall. When the
 * request returns a positive result, it logs into the friend room hall.
 */
using Common;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using PureMVC.Patterns;
using PureMVC.Interfaces;

namespace PelleVex
{
    //开启好友房
    public class GAOpenFriendClubCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            int type = 0;
            if (notification.Body != null)
            {
                type = (int)notification.Body;
            }
            GAUIMask.InstanceVar.Func_Lock("openfriendclub", 99);
            GAUILoading.InstanceVar.Func_Show("openfriendclub");
            int nresult = FrdClub.StartGetClubList(type);
            // Types other than 0 and 1 leave the reconnect state as it was.
            if (type == 0)
            {
                GARoomProxy.iReconnectFriendHallStateVar = 6;
            }
            else if (type == 1)
            {
                GARoomProxy.iReconnectFriendHallStateVar = 5;
            }
            if (nresult>0)
            {
                GARoomProxy roomproxy = GameFacade.Instance.RetrieveProxy(GARoomProxy.NAME) as GARoomProxy;
                roomproxy.Func_LoginFriendRoomHall();
            }
        }
    }
}
