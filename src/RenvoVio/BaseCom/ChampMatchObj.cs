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
    }
}
