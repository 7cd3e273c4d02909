using System;

namespace RenvoVio.BaseCom
{
    /// <summary>A championship ticket the player holds (MyTableInfo.GetMatchTicket counts them).</summary>
    public class MatchTicket
    {
        public int ticket_id;
        public string ticket_title = string.Empty;
        public string gameid = string.Empty;
        public int room_id;
        public int award_type;
        public int award_top;
        public int can_rebuy;
        public int match_close;
        public string match_req;
        public string match_time = string.Empty;
        /// <summary>Seconds left to sign up.</summary>
        public int ex_time;
    }
}
