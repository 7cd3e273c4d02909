// Stand-in for the game's servers: the challenge tasks of plain-room mahjong tables (LpRenWu). After a
// hand a player with no task running is offered one when he sits down again (the client clears the desk for it); he starts one of its three levels for its
// beans (and lottery tickets), then each hand he wins pays that level's award for it, until the
// task's games are won (done) or a hand is lost (failed).
using System;
using System.Collections.Generic;
using Server.Hall;
using Server.Tables;

namespace Server.Screens
{
    public static class ChallengeTasks
    {
        const string Name = "连赢3局";
        const int Games = 3;
        static readonly int[] Costs = new int[] { 1000, 3000, 50000 };
        static readonly int[] Tickets = new int[] { 0, 0, 0 };
        static readonly int[][] Awards = new int[][] { new[] { 500, 1000, 1500 }, new[] { 1500, 3000, 4500 }, new[] { 25000, 50000, 75000 } };

        /// <summary>One account's task: state 0 offered, 1 under way, 2 done, 3 failed.</summary>
        public class Task
        {
            public int State;
            public int Selected = -1;
            public int Won;
            public int LastAward;
            public bool Offered;
        }

        static readonly Dictionary<int, Task> tasks = new Dictionary<int, Task>();

        /// <summary>The account's task, or null when none was offered.</summary>
        public static Task Of(Account a)
        {
            lock (tasks)
            {
                Task t;
                return tasks.TryGetValue(a.Id, out t) ? t : null;
            }
        }

        static string Wire(Task t)
        {
            List<string> awards = new List<string>();
            foreach (int[] a in Awards)
                awards.Add(string.Join(":", Array.ConvertAll(a, x => x.ToString())));
            return string.Join(",", new string[] { Name, t.State.ToString(), Games.ToString(), t.Won.ToString(), t.Won.ToString(), t.Selected.ToString(), t.LastAward.ToString() })
                + "|" + string.Join(":", Array.ConvertAll(Costs, x => x.ToString())) + "|" + string.Join(":", Array.ConvertAll(Tickets, x => x.ToString()))
                + "|1:1:1|" + string.Join(";", awards.ToArray());
        }

        static void Send(Table table, Seat s, int act, int err, Task t)
        {
            table.SendWire(s.Index, "RENWU", act, err, t != null ? Wire(t) : string.Empty);
        }

        /// <summary>
        /// A hand of a plain room ended: a running task counts it (a win pays, a loss fails it);
        /// a player without a running task gets a new one, offered at his next ready (OnReady).
        /// </summary>
        public static void OnHandEnd(Table table, int[] delta)
        {
            if (table.Friend != null || table.Room.Type != 1 || !(table.Game is Mahjong.MahjongGame))
                return;
            foreach (Seat s in table.Seats)
            {
                if (!s.IsHuman || s.Account == null)
                    continue;
                Task t;
                lock (tasks)
                {
                    if (!tasks.TryGetValue(s.Account.Id, out t) || t.State != 1)
                        tasks[s.Account.Id] = t = new Task();
                    else if (s.Index < delta.Length && delta[s.Index] > 0)
                    {
                        t.LastAward = Awards[t.Selected][t.Won];
                        t.Won++;
                        if (t.Won >= Games)
                            t.State = 2;
                    }
                    else
                    {
                        t.LastAward = 0;
                        t.State = 3;
                    }
                }
                if (t.State == 0)
                    continue;
                if (t.LastAward > 0)
                {
                    table.Server.Accounts.AddMoney(s.Account, t.LastAward);
                    table.Server.Hall.PushMoney(s.Account);
                }
                Send(table, s, 4, 0, t);
            }
        }

        /// <summary>A player who sat down again at the table is offered the task that his last hand gave him.</summary>
        public static void OnReady(Table table, Seat s)
        {
            Task t = s.Account != null ? Of(s.Account) : null;
            if (t == null || t.State != 0 || t.Offered)
                return;
            t.Offered = true;
            Send(table, s, 0, 0, t);
        }

        /// <summary>
        /// "@R" act,level from a seat: act 1 starts the offered task at level (its beans above
        /// the room's minimum and its tickets are needed: err 4, err 2); 2 and 3 give it again.
        /// </summary>
        public static void OnAction(Table table, Seat s, string arg)
        {
            if (s.Account == null)
                return;
            string[] f = arg.Split(',');
            int act, level;
            if (f.Length < 2 || !int.TryParse(f[0], out act) || !int.TryParse(f[1], out level))
                return;
            Task t = Of(s.Account);
            if (act != 1)
            {
                Send(table, s, act, t == null ? 1 : 0, t);
                return;
            }
            int err = 0;
            lock (tasks)
            {
                if (t == null || t.State != 0 || level < 0 || level >= Costs.Length)
                    err = 1;
                else if (s.Account.LpTicket < Tickets[level])
                    err = 2;
                else if (s.Account.Money - table.Room.MinInput < Costs[level])
                    err = 4;
                else
                {
                    t.State = 1;
                    t.Selected = level;
                    s.Account.LpTicket -= Tickets[level];
                }
            }
            if (err == 0)
            {
                table.Server.Accounts.AddMoney(s.Account, -Costs[level]);
                s.Money = s.Account.Money;
                table.Server.Hall.PushMoney(s.Account);
            }
            Send(table, s, 1, err, t);
        }
    }
}
