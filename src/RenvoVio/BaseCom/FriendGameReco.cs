using System;
using System.Collections.Generic;

namespace RenvoVio.BaseCom
{
    /// <summary>One finished friend-table game of the player (FriendTable.GetFriendGameReco).</summary>
    public class FriendGameReco
    {
        public string gameid = string.Empty;
        public string room_num = string.Empty;
        /// <summary>Room rules, separated by '，'.</summary>
        public string room_info = string.Empty;
        public string game_time = string.Empty;
        public List<string> game_user = new List<string>();
        public List<int> game_score = new List<int>();
        public int room_owner_site;
        public int winner_site;
    }
}
