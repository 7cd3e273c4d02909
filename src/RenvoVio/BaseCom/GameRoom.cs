using System;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// One room of a game as the hall lists it, with the table server that serves it.
    /// </summary>
    public class GameRoom
    {
        public string gameid;
        public int room_id;
        public string room_name;
        /// <summary>RoomType value: 1 plain room, 2 wheel match, 4 championship, 5 friend table.</summary>
        public int room_Type;
        public int room_grade;
        public int site_count;
        public int base_score;
        public int min_input_value;
        public int max_lose_win;
        public int user_count;
        public bool IsShow = true;
        public int match_award_type;
        public int match_award_max;
        public int match_join_cost;
        public string match_award_desc = string.Empty;
        public int lp_award_type;
        public string lp_room_name = string.Empty;
        public int open_lptask;
        public string server_ip;
        public int server_port;

        public bool IsMatchRoom()
        {
            return room_Type == (int)RoomType.RT_ChampMatch || room_Type == (int)RoomType.RT_TuoGuan;
        }

        /// <summary>
        /// Reads one room from the hall's room list: fields separated by ',' in the order
        /// room_id, room_name, room_Type, room_grade, site_count, base_score, min_input_value,
        /// max_lose_win, user_count, server_ip, server_port.
        /// </summary>
        internal static GameRoom Parse(string gameid, string text)
        {
            string[] f = text.Split(',');
            GameRoom r = new GameRoom();
            r.gameid = gameid;
            r.room_id = int.Parse(f[0]);
            r.room_name = f[1];
            r.room_Type = int.Parse(f[2]);
            r.room_grade = int.Parse(f[3]);
            r.site_count = int.Parse(f[4]);
            r.base_score = int.Parse(f[5]);
            r.min_input_value = int.Parse(f[6]);
            r.max_lose_win = int.Parse(f[7]);
            r.user_count = int.Parse(f[8]);
            r.server_ip = f[9];
            r.server_port = int.Parse(f[10]);
            r.lp_room_name = r.room_name;
            return r;
        }
    }
}
