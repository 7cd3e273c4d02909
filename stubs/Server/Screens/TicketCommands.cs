// Stand-in for the game's servers: the support server's match tickets: each player holds a ticket
// to each ticket championship of the hall (stubs/Server/Matches), that is its own six-character
// code for the match's sign-up; a used code or a started match closes the ticket.
using System;
using System.Collections.Generic;
using System.Linq;
using Server.Hall;
using Server.Matches;
using Server.Support;

namespace Server.Screens
{
    static class TicketCommands
    {
        /// <summary>The ticket matches given to each account.</summary>
        static readonly Dictionary<int, HashSet<int>> given = new Dictionary<int, HashSet<int>>();

        static string Code(Account a)
        {
            return "T" + (a.Id % 100000).ToString("D5");
        }

        /// <summary>
        /// The player's tickets (MatchTicketList.OnTicketList): newest first, then by sign-ups,
        /// each as id,title,game,room,award type,top award,rebuy,closed,condition,start,minutes left.
        /// </summary>
        [Support("S2CMD_GET_MATCH_TICKET_LIST")]
        static string List(SupportRequest r)
        {
            Account a = r.Account;
            if (a == null)
                return "0请重新登录";
            List<Championship> matches = MatchCommands.Matches(r.Server.Hall);
            DateTime now = DateTime.Now;
            List<KeyValuePair<Championship, string>> tickets = new List<KeyValuePair<Championship, string>>();
            lock (matches)
            {
                HashSet<int> mine;
                if (!given.TryGetValue(a.Id, out mine))
                    given[a.Id] = mine = new HashSet<int>();
                foreach (Championship m in matches.Where(m => m.BmType == 1))
                {
                    if (mine.Add(m.Id))
                        m.Codes.Add(Code(a));
                    bool closed = m.State(now) >= 3 || !m.Codes.Contains(Code(a));
                    tickets.Add(new KeyValuePair<Championship, string>(m, string.Join(",", new string[] { m.Id.ToString(), m.Name, m.GameId,
                        m.RoomId.ToString(), "0", "0", "0", closed ? "1" : "0", "门票码" + Code(a), m.Start.ToString("HH:mm"),
                        Math.Max(0, (int)(m.Start - now).TotalMinutes).ToString() })));
                }
            }
            return "1" + string.Join(";", tickets.OrderByDescending(t => t.Key.Start).Select(t => t.Value).ToArray()) + "|"
                + string.Join(";", tickets.OrderByDescending(t => t.Key.Players.Count).Select(t => t.Value).ToArray());
        }
    }
}
