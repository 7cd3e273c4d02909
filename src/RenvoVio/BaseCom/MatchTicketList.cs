// Written by helper "screens" (issue 8: lobby screens).
using System.Collections.Generic;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// The player's match tickets as the support server last listed them, per sort type (0: newest
    /// first, 1: by sign-up count); the server sends each list already in its order.
    /// </summary>
    public class MatchTicketList
    {
        private static Dictionary<int, List<MatchTicket>> ticket_lists = new Dictionary<int, List<MatchTicket>>();

        public static List<MatchTicket> GetMatchTicketList(int sort_type)
        {
            List<MatchTicket> list;
            if (ticket_lists.TryGetValue(sort_type, out list))
            {
                return list;
            }
            return new List<MatchTicket>();
        }

        public static void SetMatchTicketList(int sort_type, List<MatchTicket> list)
        {
            ticket_lists[sort_type] = list;
        }
    }
}
