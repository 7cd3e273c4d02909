using RenvoVio.BaseCom;
using PelleVex;

namespace RenvoVio.GameHall
{
    /// <summary>
    /// The friend room hall's events (FrdCenterClient.OnHallData keeps what they carry first).
    /// </summary>
    public partial class ClientMessageEvent
    {
        /// <summary>The friend room hall took the player (its room list came): 0 done.</summary>
        public void On_LoginFriendHall_Re(int err_code)
        {
            GAUIMask.InstanceVar.Func_UnLock(GARoomProxy.CONNECTFRIENDTABLE);
            GAUILoading.InstanceVar.Func_Hide(GARoomProxy.CONNECTFRIENDTABLE);
            GameFacade.Instance.SendNotification("login friendhall", err_code);
        }

        /// <summary>A friend room's players (type 0) or scores (1) came.</summary>
        public void On_FriendRoomInfo(string roomnum, int type)
        {
            GameFacade.Instance.SendNotification("getfriendroominfo", new GAFriendRoomInfo(roomnum, type));
        }

        /// <summary>
        /// The club list came: asked by the club page (0), the friend table page (1), or after
        /// leaving a club (2).
        /// </summary>
        public void On_FrdClubList(int type)
        {
            GAUIMask.InstanceVar.Func_UnLock("openfriendclub");
            GAUILoading.InstanceVar.Func_Hide("openfriendclub");
            if (type == 0)
                GameFacade.Instance.SendNotification(FriendClubMediator.SHOW, FrdClub.GetClubList());
            else if (type == 1)
                GameFacade.Instance.SendNotification(GARoomMediator.REFRESHCLUBDATA);
            else
                GameFacade.Instance.SendNotification(FriendClubMediator.UPDATECLUBDATA, FrdClub.GetClubList());
        }

        /// <summary>The friend-table records came (FrdGameRecList).</summary>
        public void On_FrdGameRecList()
        {
            GameFacade.Instance.SendNotification(GARecordMediator.GET_ALL_RECORD);
        }

        /// <summary>A record's hands came.</summary>
        public void On_FrdGameRecPartInfo(int rec_id)
        {
            GameFacade.Instance.SendNotification(GARecordMediator.GET_DETAIL_RECORD, rec_id);
        }

        /// <summary>A hand's video came (none when the code is unknown).</summary>
        public void On_FrdGameRecPartVideo(string video_code)
        {
            GameFacade.Instance.SendNotification(GARecordMediator.SHOW_RECORD_BY_VIDEO_CODE, video_code);
        }
    }
}
