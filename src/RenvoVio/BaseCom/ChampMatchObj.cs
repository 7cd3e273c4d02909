using System;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// One championship the hall offers (MatchRoom): its id, game, room, sign-up kind and cost.
    /// </summary>
    public class ChampMatchObj
    {
        public int match_id;
        public string gameid = string.Empty;
        public int room_id;
        public string match_name = string.Empty;
        public int bm_type;
        public int bm_value;
        public string match_start_time = string.Empty;

        /// <summary>
        /// Reads "match_id,gameid,room_id,match_name,bm_type,bm_value,match_start_time" and, when the
        /// hall sends them, ",bm_state,bm_user_count,match_state,user_mstate,award_desc,
        /// match_time_long,signup_start_time,signup_end_time,part_start_time,awards,ranking,bm_notify"
        /// (awards: "mc_start|mc_end|aw_type|aw_value|aw_desc" joined by '/'; ranking:
        /// "my_ranking|my_score|live_count|cur_difen|rise_ranking|rise_score").
        /// </summary>
        public static ChampMatchObj Parse(string text)
        {
            string[] f = text.Split(',');
            ChampMatchObj m = new ChampMatchObj();
            int.TryParse(f[0], out m.match_id);
            m.gameid = f.Length > 1 ? f[1] : string.Empty;
            if (f.Length > 2)
                int.TryParse(f[2], out m.room_id);
            m.match_name = f.Length > 3 ? f[3] : string.Empty;
            if (f.Length > 4)
                int.TryParse(f[4], out m.bm_type);
            if (f.Length > 5)
                int.TryParse(f[5], out m.bm_value);
            m.match_start_time = f.Length > 6 ? f[6] : string.Empty;
            if (f.Length > 18)
            {
                int.TryParse(f[7], out m.bm_state);
                int.TryParse(f[8], out m.bm_user_count);
                int v;
                int.TryParse(f[9], out v);
                m.match_state = (ChampMatch_State)v;
                int.TryParse(f[10], out v);
                m.user_mstate = (UserChMatch_State)v;
                m.award_desc = f[11];
                int.TryParse(f[12], out m.match_time_long);
                m.signup_start_time = f[13];
                m.signup_end_time = f[14];
                m.part_start_time = f[15];
                foreach (string a in f[16].Split('/'))
                {
                    string[] p = a.Split('|');
                    if (p.Length < 5)
                        continue;
                    Match_Award_Item item = new Match_Award_Item();
                    int.TryParse(p[0], out item.mc_start);
                    int.TryParse(p[1], out item.mc_end);
                    int.TryParse(p[2], out item.aw_type);
                    int.TryParse(p[3], out item.aw_value);
                    item.aw_desc = p[4];
                    m.awarditemList.Add(item);
                }
                string[] r = f[17].Split('|');
                if (r.Length >= 6)
                {
                    int.TryParse(r[0], out m.champmatch_Ranking.my_ranking);
                    int.TryParse(r[1], out m.champmatch_Ranking.my_score);
                    int.TryParse(r[2], out m.champmatch_Ranking.live_count);
                    int.TryParse(r[3], out m.champmatch_Ranking.cur_difen);
                    int.TryParse(r[4], out m.champmatch_Ranking.rise_ranking);
                    int.TryParse(r[5], out m.champmatch_Ranking.rise_score);
                }
                m.bm_notify = f[18];
            }
            return m;
        }
        // The match's and the player's
        // state, the standing, the sign-up window and what the top price match list shows.
        public ChampMatch_State match_state;
        public UserChMatch_State user_mstate;
        public ChampMatch_Ranking champmatch_Ranking = new ChampMatch_Ranking();
        /// <summary>Per stage (0..3) its rules; [i][0] == 0 shows the player's rank after it, else the table's.</summary>
        public int[][] rule_set = new int[][] { new int[] { 0 }, new int[] { 0 }, new int[] { 0 }, new int[] { 0 } };
        /// <summary>0: not signed up, 1: signed up.</summary>
        public int bm_state;
        public int bm_user_count;
        public string bm_notify = string.Empty;
        /// <summary>The match's banner setting ("_" separated), empty for none.</summary>
        public string adbann_setting = string.Empty;
        public int set_to_top;
        public string award_desc = string.Empty;
        public System.Collections.Generic.List<Match_Award_Item> awarditemList = new System.Collections.Generic.List<Match_Award_Item>();
        /// <summary>How long the match lasts, minutes.</summary>
        public int match_time_long;
        public string signup_start_time = string.Empty;
        public string signup_end_time = string.Empty;
        /// <summary>When the next stage starts (empty: not known).</summary>
        public string part_start_time = string.Empty;

        private static int SecondsUntil(string time)
        {
            DateTime t;
            if (string.IsNullOrEmpty(time) || !DateTime.TryParse(time, out t))
                return -1;
            return (int)Math.Ceiling((t - DateTime.Now).TotalSeconds);
        }

        /// <summary>Seconds until the match starts; negative once it has started (or no start is known).</summary>
        public int GetStartLeaveTime()
        {
            return SecondsUntil(match_start_time);
        }

        /// <summary>Seconds until the next stage starts; negative when none is coming.</summary>
        public int GetGamePartStartTime()
        {
            return SecondsUntil(part_start_time);
        }

        /// <summary>0 while sign-up is open, the seconds until it opens when not yet, -1 once it closed.</summary>
        public int GetSignUpLeaveTime()
        {
            int open = SecondsUntil(signup_start_time);
            if (open > 0)
                return open;
            int close = string.IsNullOrEmpty(signup_end_time) ? GetStartLeaveTime() : SecondsUntil(signup_end_time);
            return close > 0 ? 0 : -1;
        }

        /// <summary>Minutes until sign-up opens (0 when open).</summary>
        public int GetStartSignUpTime()
        {
            int open = SecondsUntil(signup_start_time);
            return open > 0 ? (open + 59) / 60 : 0;
        }

        public int GetMatchTimeLong()
        {
            return match_time_long;
        }
    }
}
