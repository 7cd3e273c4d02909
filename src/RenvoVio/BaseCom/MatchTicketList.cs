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

        /// <summary>
        /// Reads the ticket list answer: the newest-first list, '|', the list by sign-ups; tickets
        /// separated by ';' (as MatchTicket.Parse reads them).
        /// </summary>
        public static void OnTicketList(string msg)
        {
            string[] lists = msg.Split('|');
            for (int sort_type = 0; sort_type < lists.Length; sort_type++)
            {
                List<MatchTicket> list = new List<MatchTicket>();
                foreach (string text in lists[sort_type].Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries))
                {
                    list.Add(MatchTicket.Parse(text));
                }
                SetMatchTicketList(sort_type, list);
            }
        }
    }
}
