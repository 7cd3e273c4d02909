// Stand-in for the game's servers: Animal Run's rounds at a table. A round: the bets are open
// for a while ("F": round number and the countdown frames), each human's bets are checked
// against his money and confirmed ("K"), then the race is run: the winner is drawn (an animal
// paying more wins less often), every seat gets its stakes back times the odds ("V": room,
// winner, biggest win, the seat's result) and the money is paid; after the race has been shown
// the next round opens. Server-side players don't bet.
using System;
using System.Collections.Generic;

namespace Server.Tables
{
    [TableGameFor("dwkp")]
    public class AnimalRunGame : TableGame
    {
        /// <summary>What a stake on each animal pays when it wins (the client's TableWin.JetonOdds).</summary>
        public static readonly int[] Odds = { 2, 3, 4, 6, 8, 12 };

        /// <summary>Seconds the bets are open.</summary>
        public static int BetSeconds = 15;

        /// <summary>Seconds a race takes to show before the next round opens.</summary>
        public static int RaceSeconds = 12;

        /// <summary>Countdown frames the client shows for a full betting time.</summary>
        const int Frames = 20;

        static int nextRound = 1;

        int round;
        bool betting;
        bool shown;
        readonly Dictionary<int, int[]> bets = new Dictionary<int, int[]>();

        public override int TurnSeconds
        {
            get { return betting ? BetSeconds : RaceSeconds; }
        }

        public override void Deal()
        {
            bets.Clear();
            lock (typeof(AnimalRunGame))
                round = nextRound++;
            if (shown)
            {
                // The last race is still being shown: wait before opening the bets.
                betting = false;
                Table.SetTurn(TurnSeat());
                return;
            }
            OpenBets();
        }

        void OpenBets()
        {
            betting = true;
            Table.SendGameAll(seat => "F0" + round + "," + Frames);
            Table.SetTurn(TurnSeat());
        }

        /// <summary>The clock runs on a human's seat so that it is not played by the server at once.</summary>
        int TurnSeat()
        {
            foreach (Seat s in Table.Seats)
                if (s.IsHuman)
                    return s.Index;
            return 0;
        }

        int MaxBet
        {
            get
            {
                Server.Hall.Room r = Table.Room;
                return r.MaxLoseWin > 0 ? r.MaxLoseWin : Math.Max(1, r.BaseScore) * 1000;
            }
        }

        /// <summary>"C" and the stake on each of the six animals, e.g. "C10,0,0,20,0,0".</summary>
        public override void OnAction(int seat, string msg)
        {
            if (!betting || msg.Length < 2 || msg[0] != 'C')
                return;
            string[] f = msg.Substring(1).Split(',');
            int[] stake = new int[Odds.Length];
            int total = 0;
            for (int i = 0; i < stake.Length && i < f.Length; i++)
            {
                int v;
                if (!int.TryParse(f[i], out v) || v < 0)
                {
                    Table.SendGame(seat, "K4");
                    return;
                }
                stake[i] = v;
                total += v;
            }
            Seat s = Table.Seats[seat];
            if (total <= 0)
                return;
            if (total > s.Money || total < Table.Room.MinInput && s.Money < Table.Room.MinInput)
            {
                Table.SendGame(seat, "K1");
                return;
            }
            if (total > MaxBet)
            {
                Table.SendGame(seat, "K2");
                return;
            }
            bets[seat] = stake;
            Table.SendGame(seat, "K" + seat + "," + total);
            // Every human has bet: no need to wait for the clock.
            foreach (Seat o in Table.Seats)
                if (o.IsHuman && !bets.ContainsKey(o.Index))
                    return;
            Race();
        }

        /// <summary>The clock ran out: open the bets after a race was shown, or run the race.</summary>
        public override void BotMove(int seat)
        {
            if (!betting)
            {
                shown = false;
                OpenBets();
                return;
            }
            Race();
        }

        /// <summary>The winner: animal i wins with a chance in proportion to 1 / its odds.</summary>
        public static int DrawWinner(Random rnd)
        {
            double sum = 0;
            foreach (int o in Odds)
                sum += 1.0 / o;
            double x = rnd.NextDouble() * sum;
            for (int i = 0; i < Odds.Length; i++)
            {
                x -= 1.0 / Odds[i];
                if (x < 0)
                    return i;
            }
            return Odds.Length - 1;
        }

        void Race()
        {
            betting = false;
            int winner = DrawWinner(Table.Random);
            int[] delta = new int[Table.SiteCount];
            int bigWin = 0;
            foreach (KeyValuePair<int, int[]> b in bets)
            {
                int total = 0;
                foreach (int v in b.Value)
                    total += v;
                delta[b.Key] = b.Value[winner] * Odds[winner] - total;
                bigWin = Math.Max(bigWin, delta[b.Key]);
            }
            // Paid first, so that the seats' new money is there when the race is shown.
            Table.FinishHand(delta, string.Empty);
            Table.SendGameAll(seat => "V" + Table.Id + "," + winner + "," + bigWin + "," + delta[seat]);
            // Animal Run goes on by itself: the seated players stay in for the next round.
            shown = true;
            foreach (Seat s in Table.Seats)
                if (s.Taken)
                    s.State = 6;
            Table.TryStartHand();
        }
    }
}
