/*
 * Holds one friend room from the player's list and turns the server's comma-separated room line
 * into its fields. Parse builds the room from that line. SetSites later fills in its seat arrays,
 * from either the players reply or the scores reply. info_step records how far those replies have
 * got, and it never moves backwards.
 */
using System.Collections.Generic;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// One friend room of the player's list (FrdCenterClient): its number, game and rules, its
    /// state (0 waiting, 1 playing, 2 over) and progress, and once asked for (info_step 1 the
    /// players, 2 the scores) the seats' players and scores.
    /// </summary>
    public class FriendRoomObj
    {
        public string room_num = string.Empty;
        public string gameid = string.Empty;
        public string gamename = string.Empty;
        public int gamestate;
        public int cur_game_count;
        public int game_count_max;
        public int cur_user_count;
        public int user_count_max;
        public int di_fen;
        public int cost_way;
        public int createroom_cost;
        public int disable_daoju;
        public int req_regmobile;
        public int club_id;
        public List<int> speplay_ways = new List<int>();
        public int owner_uid;
        public string owner_uname = string.Empty;
        public bool myIsRoomOwner;
        public string end_time = string.Empty;
        /// <summary>
        /// -1 means no winner seat was given. Parse keeps -1 when field 18 is missing or empty.
        /// </summary>
        public int winner_site = -1;
        public string winner_username = string.Empty;

        /// <summary>
        /// 0: only the room's own fields are known; 1: its players; 2: its scores too.
        /// </summary>
        public int info_step;

        /// <summary>
        /// Four parallel arrays indexed by seat. SetSites always replaces all four together, so
        /// their lengths stay equal, and they stay empty until SetSites is called.
        /// </summary>
        public int[] site_userid = new int[0];
        public string[] site_username = new string[0];
        public string[] site_userimg = new string[0];
        public int[] site_score = new int[0];

        /// <summary>
        /// Reads room_num,gameid,gamename,gamestate,cur_game_count,game_count_max,cur_user_count,
        /// user_count_max,di_fen,cost_way,createroom_cost,disable_daoju,req_regmobile,club_id,
        /// speplay_ways (':' separated),owner_uid,owner_uname,end_time,winner_site,winner_username;
        /// myIsRoomOwner is set when owner_uid is myUserId.
        /// </summary>
        public static FriendRoomObj Parse(string text, int myUserId)
        {
            // Split always returns at least one element, so f[0] is safe even for an empty line.
            // Every later field is read only after a length check or through RechargeItem.ToInt
            // with its index.
            string[] f = text.Split(',');
            FriendRoomObj room = new FriendRoomObj();
            room.room_num = f[0];
            room.gameid = f.Length > 1 ? f[1] : string.Empty;
            room.gamename = f.Length > 2 ? f[2] : string.Empty;
            room.gamestate = RechargeItem.ToInt(f, 3);
            room.cur_game_count = RechargeItem.ToInt(f, 4);
            room.game_count_max = RechargeItem.ToInt(f, 5);
            room.cur_user_count = RechargeItem.ToInt(f, 6);
            room.user_count_max = RechargeItem.ToInt(f, 7);
            room.di_fen = RechargeItem.ToInt(f, 8);
            room.cost_way = RechargeItem.ToInt(f, 9);
            room.createroom_cost = RechargeItem.ToInt(f, 10);
            room.disable_daoju = RechargeItem.ToInt(f, 11);
            room.req_regmobile = RechargeItem.ToInt(f, 12);
            room.club_id = RechargeItem.ToInt(f, 13);
            if (f.Length > 14)
            {
                // RemoveEmptyEntries makes an empty field give no ways, and stray colons are
                // skipped: "2::5:" gives [2, 5]. A non-numeric entry makes int.Parse throw
                // FormatException, so the whole Parse fails.
                foreach (string way in f[14].Split(new char[] { ':' }, System.StringSplitOptions.RemoveEmptyEntries))
                {
                    room.speplay_ways.Add(int.Parse(way));
                }
            }
            room.owner_uid = RechargeItem.ToInt(f, 15);
            room.owner_uname = f.Length > 16 ? f[16] : string.Empty;
            room.end_time = f.Length > 17 ? f[17] : string.Empty;
            // The field must be a number when present, because int.Parse throws on anything else.
            // An empty field gives -1, the same as a missing one.
            room.winner_site = f.Length > 18 && f[18].Length > 0 ? int.Parse(f[18]) : -1;
            room.winner_username = f.Length > 19 ? f[19] : string.Empty;
            // An owner_uid of 0 from a short line still matches a myUserId of 0.
            room.myIsRoomOwner = room.owner_uid == myUserId;
            return room;
        }

        /// <summary>
        /// Reads the seats "userid:name:image:score;..." (scores, when given, make info_step 2).
        /// </summary>
        public void SetSites(string text, bool withScores)
        {
            // A trailing ';' or an empty text gives no empty seats. "7:Ann:-:12;9:Bob::-4" gives
            // two seats with scores 12 and -4.
            string[] sites = text.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
            // Fresh arrays on every call, so seats from an earlier reply are dropped rather than
            // merged.
            site_userid = new int[sites.Length];
            site_username = new string[sites.Length];
            site_userimg = new string[sites.Length];
            site_score = new int[sites.Length];
            for (int i = 0; i < sites.Length; i++)
            {
                string[] s = sites[i].Split(':');
                site_userid[i] = RechargeItem.ToInt(s, 0);
                site_username[i] = s.Length > 1 ? s[1] : string.Empty;
                site_userimg[i] = s.Length > 2 ? s[2] : string.Empty;
                site_score[i] = RechargeItem.ToInt(s, 3);
            }
            // A players-only reply never lowers the step. If the scores already made info_step 2,
            // Max(2, 1) keeps it at 2, while a first players reply moves 0 to 1.
            info_step = withScores ? 2 : System.Math.Max(info_step, 1);
        }
    }
}
