// The hall's answers
// FROOMS, FROOMINFO, FADBAN and FCLUBS are read by OnHallData.
using System;
using System.Collections.Generic;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// The player's friend rooms as the hall lists them ("friend room hall"): LoginFriendRoomHall
    /// asks for the list, GetFriendRoomInfo for a room's players (0) or scores (1); the answers
    /// keep the list here for the lobby's friend room page. The hall may also send a pop-up banner.
    /// </summary>
    public class FrdCenterClient
    {
        private static List<FriendRoomObj> friendRooms = new List<FriendRoomObj>();

        private static Friend_Pup_Adban pupAdBanner;

        public static List<FriendRoomObj> GetCurFriendRoomList()
        {
            return friendRooms;
        }

        public static FriendRoomObj GetFriendRoomByRoomNum(string roomNum)
        {
            return friendRooms.Find(room => room.room_num == roomNum);
        }

        /// <summary>
        /// Forgets a finished room the player removed from the list.
        /// </summary>
        public static void ReMoveFriendRoom(string roomNum)
        {
            friendRooms.RemoveAll(room => room.room_num == roomNum);
        }

        public static void LoginFriendRoomHall()
        {
            GameClient.SendHallRequest("FROOMS");
        }

        /// <summary>
        /// Asks for a room's players (type 0) or its scores (type 1).
        /// </summary>
        public static void GetFriendRoomInfo(string roomNum, int type)
        {
            GameClient.SendHallRequest("FROOMINFO", roomNum, type);
        }

        public static Friend_Pup_Adban GetPupAdBanner()
        {
            return pupAdBanner;
        }

        public static void ClearPupAdBanner()
        {
            pupAdBanner = null;
        }

        /// <summary>
        /// Takes the friend hall's answers: FROOMS rooms (the friend hall is logged in), FROOMINFO
        /// room,type,seats, FADBAN banner, FCLUBS type,clubs (FrdClub.OnClubList); false for any other.
        /// </summary>
        internal static bool OnHallData(string[] f)
        {
            switch (f[0])
            {
                case "FROOMS":
                    OnFriendRooms(f[1], GameClient.hall_userinfo[0]);
                    GameClient.PostClientEvent("On_LoginFriendHall_Re", 0);
                    return true;
                case "FROOMINFO":
                    OnFriendRoomInfo(f[1], int.Parse(f[2]), f[3]);
                    GameClient.PostClientEvent("On_FriendRoomInfo", f[1], int.Parse(f[2]));
                    return true;
                case "FADBAN":
                    OnPupAdBanner(f[1]);
                    return true;
                case "FCLUBS":
                    FrdClub.OnClubList(f[2]);
                    GameClient.PostClientEvent("On_FrdClubList", int.Parse(f[1]));
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The hall's list: rooms (FriendRoomObj.Parse) separated by '|'.
        /// </summary>
        public static void OnFriendRooms(string msg, int myUserId)
        {
            List<FriendRoomObj> rooms = new List<FriendRoomObj>();
            foreach (string text in msg.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                rooms.Add(FriendRoomObj.Parse(text, myUserId));
            }
            friendRooms = rooms;
        }

        /// <summary>
        /// A room's seats (type 0 players, 1 with their scores), as FriendRoomObj.SetSites reads.
        /// </summary>
        public static void OnFriendRoomInfo(string roomNum, int type, string sites)
        {
            FriendRoomObj room = GetFriendRoomByRoomNum(roomNum);
            if (room != null)
            {
                room.SetSites(sites, type == 1);
            }
        }

        /// <summary>
        /// "pic_vesion,link_url", or "-" for no banner.
        /// </summary>
        public static void OnPupAdBanner(string msg)
        {
            if (msg == "-")
            {
                pupAdBanner = null;
                return;
            }
            string[] f = msg.Split(',');
            pupAdBanner = new Friend_Pup_Adban();
            pupAdBanner.pic_vesion = RechargeItem.ToInt(f, 0);
            pupAdBanner.link_url = f.Length > 1 ? f[1] : "-";
        }
    }
}
