// Stand-in for the game's servers: the lucky box (lucky wheel) of plain-room mahjong tables whose
// game shows one (MengCun, and the tables of two). A hand a player finishes fills his box; a full
// box is drawn (when the hand that fills it starts): the draw costs its beans and gives a random
// prize of the list, and the box starts again. The table tells the player his box when a hand
// starts and ends (WHEEL, LuckWheel.Parse).
using System;
using System.Collections.Generic;
using Server.Tables;

namespace Server.Screens
{
    public static class LuckBoxes
    {
        /// <summary>Hands that fill a box.</summary>
        public const int Games = 1;
        /// <summary>Beans a draw costs.</summary>
        public const int Cost = 200;
        /// <summary>The prizes (beans) a draw gives one of.</summary>
        public static readonly int[] Prizes = new int[] { 300, 500, 800, 1000, 2000, 5000 };

        static readonly Dictionary<int, int> filled = new Dictionary<int, int>();
        /// <summary>The prize of the box that the hand under way fills (drawn when it starts), by account.</summary>
        static readonly Dictionary<int, int> drawn = new Dictionary<int, int>();
        static readonly Random random = new Random();

        static bool HasBox(Table table)
        {
            return table.Friend == null && table.Room.Type <= 1 && table.Game is Mahjong.MahjongGame && (table.Room.GameId == "mcmj" || table.SiteCount == 2);
        }

        /// <summary>
        /// A hand starts: a box that it will fill is drawn now, so the player's game knows the
        /// prize when its settlement ends (WHEEL).
        /// </summary>
        public static void OnHandStart(Table table)
        {
            if (!HasBox(table))
                return;
            foreach (Seat s in table.Seats)
            {
                if (!s.IsHuman || s.Account == null)
                    continue;
                int n, prize = 0;
                lock (filled)
                {
                    filled.TryGetValue(s.Account.Id, out n);
                    if (n + 1 >= Games)
                        prize = Prizes[random.Next(Prizes.Length)];
                    drawn[s.Account.Id] = prize;
                }
                Send(table, s, n, prize);
            }
        }

        /// <summary>A hand ended: each player's box fills; a full one costs its beans and gives its prize.</summary>
        public static void OnHandEnd(Table table)
        {
            if (!HasBox(table))
                return;
            foreach (Seat s in table.Seats)
            {
                if (!s.IsHuman || s.Account == null)
                    continue;
                int n, prize;
                lock (filled)
                {
                    filled.TryGetValue(s.Account.Id, out n);
                    drawn.TryGetValue(s.Account.Id, out prize);
                    drawn.Remove(s.Account.Id);
                    n = prize > 0 ? 0 : n + 1;
                    filled[s.Account.Id] = n;
                }
                if (prize > 0)
                {
                    table.Server.Accounts.AddMoney(s.Account, prize - Cost);
                    s.Money = s.Account.Money;
                    table.Server.Hall.PushMoney(s.Account);
                }
                Send(table, s, prize > 0 ? Games : n, prize);
            }
        }

        /// <summary>can_show,wh_type,award_type (0: beans),gamecount,cur_value,final_award</summary>
        static void Send(Table table, Seat s, int played, int prize)
        {
            table.SendWire(s.Index, "WHEEL", "1,0,0," + Games + "," + played + "," + prize);
        }
    }
}
