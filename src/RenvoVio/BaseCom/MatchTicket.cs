/*
 * Parses one championship ticket line into its fields, reading by fixed comma position. A missing
 * trailing field gives an empty string, or null for match_req.
 */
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
        /// <summary>Minutes left to sign up.</summary>
        public int ex_time;

        /// <summary>
        /// Reads ticket_id,ticket_title,gameid,room_id,award_type,award_top,can_rebuy,match_close,
        /// match_req ("-": none, the start time shows),match_time,ex_time.
        /// </summary>
        public static MatchTicket Parse(string text)
        {
            // Field order is fixed. A comma inside the title would shift every later field by one.
            string[] f = text.Split(',');
            MatchTicket ticket = new MatchTicket();
            ticket.ticket_id = RechargeItem.ToInt(f, 0);
            ticket.ticket_title = f.Length > 1 ? f[1] : string.Empty;
            ticket.gameid = f.Length > 2 ? f[2] : string.Empty;
            ticket.room_id = RechargeItem.ToInt(f, 3);
            ticket.award_type = RechargeItem.ToInt(f, 4);
            ticket.award_top = RechargeItem.ToInt(f, 5);
            ticket.can_rebuy = RechargeItem.ToInt(f, 6);
            ticket.match_close = RechargeItem.ToInt(f, 7);
            // Both "-" and a missing field give null, so callers check match_req for null rather
            // than for "-".
            ticket.match_req = f.Length > 8 && f[8] != "-" ? f[8] : null;
            ticket.match_time = f.Length > 9 ? f[9] : string.Empty;
            ticket.ex_time = RechargeItem.ToInt(f, 10);
            return ticket;
        }
    }
}
