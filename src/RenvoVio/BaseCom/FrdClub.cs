using System;
using System.Collections.Generic;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// The player's friend clubs. The list and a club exit are asked of the friend room hall
    /// (FCLUBS type, FCLUBEXIT club); its answer FCLUBS type,clubs fills the list.
    /// </summary>
    public class FrdClub
    {
        private static List<FrdClubObj> club_list;

        /// <summary>
        /// The clubs, or null while the list was never received.
        /// </summary>
        public static List<FrdClubObj> GetClubList()
        {
            return club_list;
        }

        /// <summary>
        /// Asks for the list (type 0 for the club page, 1 for the friend table page); returns 1
        /// when the friend hall must be logged in again to send it.
        /// </summary>
        public static int StartGetClubList(int type)
        {
            return GameClient.SendHallRequestOk("FCLUBS", type) ? 0 : 1;
        }

        /// <summary>
        /// Leaves a club the player is in; returns 1 when the friend hall must be logged in again
        /// to send it, 0 when sent or when the player is not in that club.
        /// </summary>
        public static int ClickExitClub(int club_id)
        {
            if (club_list == null || club_list.Find(c => c.club_id == club_id) == null)
            {
                return 0;
            }
            return GameClient.SendHallRequestOk("FCLUBEXIT", club_id) ? 0 : 1;
        }

        /// <summary>
        /// Reads the friend hall's club list "id,name,owner_name,owner_image;...".
        /// </summary>
        public static void OnClubList(string msg)
        {
            club_list = new List<FrdClubObj>();
            foreach (string text in msg.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] f = text.Split(',');
                FrdClubObj club = new FrdClubObj();
                club.club_id = RechargeItem.ToInt(f, 0);
                club.club_name = f.Length > 1 ? f[1] : string.Empty;
                club.owner_name = f.Length > 2 ? f[2] : string.Empty;
                club.owner_image = f.Length > 3 ? f[3] : string.Empty;
                club_list.Add(club);
            }
        }
    }
}
