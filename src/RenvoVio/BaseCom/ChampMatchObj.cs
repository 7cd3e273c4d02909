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

        /// <summary>Reads "match_id,gameid,room_id,match_name,bm_type,bm_value,match_start_time".</summary>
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
            return m;
        }
    }
}
