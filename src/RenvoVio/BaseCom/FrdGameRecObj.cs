using System.Collections.Generic;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// One friend-table record as the viewer sees it: the room, its rules and its players, in
    /// the viewer's seat order (index 0: the viewer, or the first seat when he did not play).
    /// </summary>
    public class FrdGameRecObj
    {
        public int rec_id;

        public string gameid = string.Empty;

        public string gamename = string.Empty;

        public string roomnum = string.Empty;

        public string game_time = string.Empty;

        public int site_count;

        /// <summary>The room owner's seat (real seat numbers).</summary>
        public int room_owner_site;

        /// <summary>The viewer's seat (real seat numbers).</summary>
        public int view_site;

        public List<int> spePlayWaysItem = new List<int>();

        public string[] view_player_uname = new string[0];

        public string[] view_play_userid = new string[0];

        public string[] view_player_image = new string[0];

        public int[] view_total_score = new int[0];

        public List<FrdGameRecPartItem> part_list = new List<FrdGameRecPartItem>();

        /// <summary>The owner's seat as the viewer sees it (0: himself).</summary>
        public int GetRoomOwnerDSite()
        {
            if (site_count <= 0)
                return 0;
            return ((room_owner_site - view_site) % site_count + site_count) % site_count;
        }
    }
}
