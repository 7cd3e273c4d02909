// Written by helper "screens" (issue 8: lobby screens).
using System;
using System.Collections.Generic;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// The player's friend clubs. The list and a club exit go through the friend room hall: a
    /// request is queued here and sent when the hall is (re)logged in, whose answer fills the list.
    /// </summary>
    public class FrdClub
    {
        private static List<FrdClubObj> club_list;

        /// <summary>
        /// Kind of club list asked for at the next friend hall login; -1 when none is pending.
        /// </summary>
        public static int pending_list_type = -1;

        /// <summary>
        /// Club to leave at the next friend hall login; -1 when none is pending.
        /// </summary>
        public static int pending_exit_club = -1;

        /// <summary>
        /// The clubs, or null while the list was never received.
        /// </summary>
        public static List<FrdClubObj> GetClubList()
        {
            return club_list;
        }

        /// <summary>
        /// Queues a list request; returns 1 when the friend hall must be logged in to send it.
        /// </summary>
        public static int StartGetClubList(int type)
        {
            pending_list_type = type;
            return 1;
        }

        /// <summary>
        /// Queues leaving a club the player is in; returns 1 when the friend hall must be logged in
        /// to send it, 0 when the player is not in that club.
        /// </summary>
        public static int ClickExitClub(int club_id)
        {
            if (club_list == null || club_list.Find(c => c.club_id == club_id) == null)
            {
                return 0;
            }
            pending_exit_club = club_id;
            return 1;
        }

        /// <summary>
        /// Reads the friend hall's club list "id,name,owner_name,owner_image;..." and drops the
        /// requests it answers.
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
            pending_list_type = -1;
            pending_exit_club = -1;
        }
    }
}
