// Stand-in for the game's servers: a table of the table server (seats, server-side players,
// turn, relayed actions, settlement; at a championship's table the match's next hands).
using System;
using System.Collections.Generic;
using System.Text;
using Server.Hall;
using Server.Net;

namespace Server.Tables
{
    /// <summary>One seat: a human (Session set) or a server-side player.</summary>
    public class Seat
    {
        public int Index;
        public TableSession Session;
        public Account Account;
        public int BotId;
        public string BotName;
        public int Money;
        public int Sex;
        /// <summary>0 empty, 1 seated and waiting, 2 playing, 6 ready for the next hand.</summary>
        public int State;
        public bool AutoPlay;
        public int EndAction;
        /// <summary>Sum of the hand results at this table (friend rooms show it).</summary>
        public int TotalScore;
        public List<int> HandScores = new List<int>();
        /// <summary>Hands and their sum in the current wheel match (wheel rooms).</summary>
        public int MatchGames;
        public int MatchScore;
        /// <summary>Location the player's device sent ("state,longitude,latitude").</summary>
        public string Gps = "0,0";

        public bool Taken { get { return Session != null || BotId != 0; } }
        public bool IsBot { get { return Session == null && BotId != 0; } }
        public bool IsHuman { get { return Session != null; } }
        public int UserId { get { return Account != null ? Account.Id : BotId; } }
        public string Name { get { return Account != null ? Account.Name : BotName; } }

        /// <summary>"state,userid,name,sex,head,money,ip,gps,vip" as the client reads a seat (gps with '|' for ','); at a
        /// friend room the money is the room's score.</summary>
        public string ToWire(bool friend)
        {
            if (!Taken)
                return State + ",0,,0,0,0,";
            string name = (Name ?? string.Empty).Replace(",", " ");
            return State + "," + UserId + "," + name + "," + Sex + ",0," + (friend ? TotalScore : Money) + ",127.0.0.1," + (Gps ?? "0,0").Replace(',', '|') + "," + (Account != null ? Account.Vip : 0);
        }
    }

    /// <summary>A friend room's rules and progress (null for plain rooms).</summary>
    public class FriendRoom
    {
        public string Number;
        public string GameId;
        public int OwnerId;
        public int OwnerSeat = -1;
        public int MaxParts = 8;
        public int PartsDone;
        public int Difen = 1;
        public int CostWay;
        public int Cost = 1;
        public string PlayWays = string.Empty;
        public bool NoDaoju;
        public bool ReqMobile;
        public int Club;
        public string Keys = Guid.NewGuid().ToString("N").Substring(0, 8);
        public bool Over;
    }

    public class Table
    {
        public const string GameMark = "On_MessageFromClient^1^1^";
        static int nextId = 1;
        static int nextBot = 90001;
        static readonly string[] botNames = { "张三", "李四", "王五", "赵六", "钱七", "孙八", "周九" };

        public readonly int Id;
        public readonly Room Room;
        public readonly Seat[] Seats;
        public readonly TableGame Game;
        public readonly FriendRoom Friend;
        public readonly object Sync = new object();
        readonly TableServer server;

        public TableServer Server { get { return server; } }
        readonly Random rnd = Seed.HasValue ? new Random(Seed.Value) : new Random();

        public bool Playing;
        public int Turn = -1;
        DateTime turnDeadline = DateTime.MaxValue;
        DateTime botDue = DateTime.MaxValue;
        DateTime fillDue = DateTime.MaxValue;
        DateTime nextHandDue = DateTime.MaxValue;
        /// <summary>A championship's table whose players have played all their hands.</summary>
        bool matchOver;
        /// <summary>Seconds a server-side player waits before it moves.</summary>
        public static double BotDelay = 0.4;
        /// <summary>Seconds after a human sits before server-side players take the empty seats.</summary>
        public static double FillDelay = 1.0;
        /// <summary>Hands of a wheel match (rooms of type 2).</summary>
        public static int MatchParts = 3;
        /// <summary>Seed of the random draws (shuffles, dice) of tables made from now on; null (the default): unseeded.
        /// A test sets it to have its own table deal the same hands each run.</summary>
        public static int? Seed;

        public Table(TableServer server, Room room, FriendRoom friend)
        {
            this.server = server;
            Room = room;
            Friend = friend;
            lock (typeof(Table))
                Id = nextId++;
            Seats = new Seat[room.Sites];
            for (int i = 0; i < Seats.Length; i++)
                Seats[i] = new Seat { Index = i };
            Game = TableGames.Create(room.GameId);
            if (Game != null)
                Game.Table = this;
        }

        public int SiteCount { get { return Seats.Length; } }
        public Random Random { get { return rnd; } }

        /// <summary>The display seat of seat for a player sitting at viewer (0: himself).</summary>
        public int DSite(int seat, int viewer)
        {
            return (seat - viewer + SiteCount) % SiteCount;
        }

        public int HumanCount()
        {
            int n = 0;
            foreach (Seat s in Seats)
                if (s.IsHuman)
                    n++;
            return n;
        }

        public int FreeSeat()
        {
            foreach (Seat s in Seats)
                if (!s.Taken)
                    return s.Index;
            return -1;
        }

        // ------------------------------------------------------------------ seating

        /// <summary>Seats the session at site (or the first free seat); -1 when none is free.</summary>
        public int AddHuman(TableSession session, int site)
        {
            if (site < 0 || site >= SiteCount || Seats[site].Taken)
                site = FreeSeat();
            if (site < 0)
                return -1;
            Seat s = Seats[site];
            s.Session = session;
            s.Account = session.Account;
            s.Money = session.Account.Money;
            s.Sex = session.Account.Sex;
            s.State = Friend == null ? 6 : 1;
            s.AutoPlay = false;
            s.EndAction = 0;
            session.Table = this;
            session.Seat = site;
            if (Friend != null && Friend.OwnerId == session.Account.Id)
                Friend.OwnerSeat = site;
            // a championship's table is sat down to whole: its other players come with the player
            if (Room.Type == 4)
                SeatBots();
            SendTableAll();
            SendFriendState();
            if (Friend == null)
                fillDue = DateTime.Now.AddSeconds(FillDelay);
            return site;
        }

        /// <summary>
        /// The human at session leaves. During a hand a server-side player takes his seat so the
        /// hand goes on; otherwise the seat empties.
        /// </summary>
        public void RemoveHuman(TableSession session)
        {
            if (session.Table != this || session.Seat < 0)
                return;
            Seat s = Seats[session.Seat];
            session.Table = null;
            session.Seat = -1;
            if (Playing)
            {
                MakeBot(s);
                s.State = 2;
            }
            else
            {
                s.Session = null;
                s.Account = null;
                s.BotId = 0;
                s.State = 0;
                // server-side players leave with the last human
                if (HumanCount() == 0)
                    foreach (Seat b in Seats)
                        if (b.IsBot)
                        {
                            b.BotId = 0;
                            b.State = 0;
                        }
            }
            BroadcastSite(s.Index);
        }

        void MakeBot(Seat s)
        {
            s.Session = null;
            s.Account = null;
            s.BotId = nextBot++;
            s.BotName = botNames[rnd.Next(botNames.Length)];
            s.Sex = rnd.Next(2);
            if (s.Money <= 0)
                s.Money = Room.MinInput + Room.BaseScore * 100;
        }

        /// <summary>Server-side players take every empty seat (ready at once).</summary>
        public void FillWithBots()
        {
            if (SeatBots())
                SendTableAll();
            TryStartHand();
        }

        /// <summary>Server-side players take every empty seat, ready; true when any did.</summary>
        bool SeatBots()
        {
            bool any = false;
            foreach (Seat s in Seats)
            {
                if (s.Taken)
                    continue;
                MakeBot(s);
                s.State = 6;
                any = true;
            }
            return any;
        }

        // ------------------------------------------------------------------ messages

        /// <summary>The TABLE message for the human at viewer: every seat as he sees the table.</summary>
        public void SendTable(int viewer)
        {
            Seat v = Seats[viewer];
            if (!v.IsHuman)
                return;
            object[] f = new object[4 + SiteCount];
            f[0] = Id;
            f[1] = SiteCount;
            f[2] = viewer;
            f[3] = Room.BaseScore;
            for (int i = 0; i < SiteCount; i++)
                f[4 + i] = Seats[i].ToWire(Friend != null);
            v.Session.Conn.Send("TABLE", f);
        }

        public void SendTableAll()
        {
            foreach (Seat s in Seats)
                if (s.IsHuman)
                    SendTable(s.Index);
        }

        public void BroadcastSite(int seat)
        {
            foreach (Seat s in Seats)
                if (s.IsHuman)
                    s.Session.Conn.Send("SITE", Id, seat, Seats[seat].ToWire(Friend != null));
        }

        /// <summary>Sends the table event text ("Method^count^types^args") to the human at seat.</summary>
        public void SendEvent(int seat, string eventText)
        {
            Seat s = Seats[seat];
            if (s.IsHuman)
                s.Session.Conn.Send("TMSG", Id, eventText);
        }

        /// <summary>Sends a wire message (head and fields, e.g. "WHEEL", text) to the human at seat.</summary>
        public void SendWire(int seat, string head, params object[] fields)
        {
            Seat s = Seats[seat];
            if (s.IsHuman)
                s.Session.Conn.Send(head, fields);
        }

        /// <summary>Sends game data (the text after On_MessageFromClient's mark, e.g. "F...") to seat.</summary>
        public void SendGame(int seat, string data)
        {
            Records.HandRecords.OnGame(this, seat, data);
            SendEvent(seat, GameMark + data);
        }

        /// <summary>Sends each human the game data made for his seat.</summary>
        public void SendGameAll(Func<int, string> dataForSeat)
        {
            foreach (Seat s in Seats)
                if (s.IsHuman)
                {
                    string d = dataForSeat(s.Index);
                    if (d != null)
                        SendGame(s.Index, d);
                }
        }

        void SendPart(Seat s, string scorePara)
        {
            if (s.IsHuman)
                s.Session.Conn.Send("PART", 2, Playing ? 1 : 0, Playing ? 0 : 1, scorePara ?? string.Empty);
        }

        public void SendFriendState()
        {
            if (Friend == null)
                return;
            string state = string.Join(",", new string[] { Friend.Number, Friend.GameId, Friend.OwnerSeat.ToString(),
                Friend.PartsDone.ToString(), Friend.MaxParts.ToString(), (Friend.Over ? 2 : Friend.PartsDone > 0 || Playing ? 1 : 0).ToString(),
                Friend.Difen.ToString(), Friend.CostWay.ToString(), Friend.Cost.ToString(), Friend.Club.ToString(), "-1",
                Friend.NoDaoju ? "0" : "1", Friend.ReqMobile ? "1" : "0", Friend.Keys, Friend.PlayWays });
            foreach (Seat s in Seats)
                if (s.IsHuman)
                    s.Session.Conn.Send("FSTATE", state);
        }

        // ------------------------------------------------------------------ actions

        /// <summary>An action a human sent (sendPlayAction). Common ones are handled here, the rest go to the game.</summary>
        public void OnAction(int seat, string msg)
        {
            if (string.IsNullOrEmpty(msg))
                return;
            Seat s = Seats[seat];
            switch (msg[0])
            {
                case 'B':
                    if (msg.Length >= 3)
                    {
                        int act = msg[1] - '0';
                        int val;
                        int.TryParse(msg.Substring(2), out val);
                        if (act == 0)
                            SetReady(s, val == 1);
                        else if (act == 2)
                            s.EndAction = val;
                        else if (act == 9 && !Playing)
                            SetReady(s, true);
                    }
                    return;
                case 'H':
                    // "H"+end action: ready for the next hand (3: leave); "HB" (extra time) is not handled
                    if (msg.Length > 1 && char.IsDigit(msg[1]))
                    {
                        if (msg[1] == '3' && s.Session != null)
                            server.LeaveTable(s.Session, true);
                        else if (!Playing)
                            SetReady(s, true);
                        return;
                    }
                    break;
                case 'D':
                    // at friend tables the client's ready ("B01") readies a seat; "D0" only asks for the table
                    if (!Playing && Friend == null)
                        SetReady(s, true);
                    return;
                case 'Y':
                    if (!Playing && s.Session != null)
                        server.ChangeTable(s.Session);
                    return;
                case '@':
                    OnTableCommand(s, msg);
                    return;
                case 'Q': // the menu's cancel-auto-play button (and the game once its hand is out): auto play off
                case 'T':
                    s.AutoPlay = msg.Length > 1 && msg[1] == '1';
                    // a turn of the seat goes on as its new state has it: the server's move, or the player's own time
                    if (Turn == seat)
                        SetTurn(seat);
                    SendGame(seat, "T" + (s.AutoPlay ? "1" : "0"));
                    return;
            }
            if (Playing && Game != null)
                Game.OnAction(seat, msg);
        }

        /// <summary>The client library's own table commands: @E leave, @K kick, @U use a prop, @G location, @M a new wheel match, @R a challenge task.</summary>
        void OnTableCommand(Seat s, string msg)
        {
            char cmd = msg.Length > 1 ? msg[1] : ' ';
            string arg = msg.Length > 2 ? msg.Substring(2) : string.Empty;
            switch (cmd)
            {
                case 'E':
                    // "@E1" by the owner of a friend room closes it for everybody; once hands were
                    // played, between two hands, it ends with the final account (the clients
                    // stay to show it: the game's SendRoomEnd brings them back to the friend state)
                    if (arg == "1" && Friend != null && Friend.OwnerSeat == s.Index && !Friend.Over && Friend.PartsDone > 0 && !Playing)
                    {
                        EndFriendRoom();
                        foreach (Seat o in Seats)
                            if (o.IsHuman)
                                Game.SendRoomEnd(o.Index);
                        return;
                    }
                    if (arg == "1" && Friend != null && Friend.OwnerSeat == s.Index && !Friend.Over)
                    {
                        Friend.Over = true;
                        foreach (Seat o in Seats)
                            if (o.IsHuman && o != s)
                                server.LeaveTable(o.Session, true);
                    }
                    if (s.Session != null)
                        server.LeaveTable(s.Session, true);
                    break;
                case 'K':
                    {
                        int dsite;
                        if (Playing || Friend == null || Friend.OwnerSeat != s.Index || !int.TryParse(arg, out dsite))
                            return;
                        Seat target = Seats[(s.Index + dsite) % SiteCount];
                        if (!target.IsHuman || target == s)
                            return;
                        TableSession ts = target.Session;
                        foreach (Seat o in Seats)
                            if (o.IsHuman && o != target)
                                SendEvent(o.Index, "On_Kick_User^2^00^" + DSite(target.Index, o.Index) + "^0");
                        server.LeaveTable(ts, true);
                    }
                    break;
                case 'U':
                    {
                        string[] f = arg.Split(',');
                        int dsite, item, count;
                        if (f.Length < 3 || !int.TryParse(f[0], out dsite) || !int.TryParse(f[1], out item) || !int.TryParse(f[2], out count))
                            return;
                        int to = (s.Index + dsite) % SiteCount;
                        foreach (Seat o in Seats)
                            if (o.IsHuman)
                                SendEvent(o.Index, "On_Use_Daoju^5^00000^" + DSite(s.Index, o.Index) + "^" + DSite(to, o.Index) + "^" + item + "^" + count + "^0");
                    }
                    break;
                case 'M':
                    // signs up for a new wheel match
                    s.MatchGames = 0;
                    s.MatchScore = 0;
                    break;
                case 'R':
                    Screens.ChallengeTasks.OnAction(this, s, arg);
                    break;
                case 'G':
                    s.Gps = arg;
                    BroadcastSite(s.Index);
                    foreach (Seat o in Seats)
                        if (o.IsHuman && o != s)
                            SendEvent(o.Index, "On_Site_GpsInfo^1^0^" + DSite(s.Index, o.Index));
                    break;
            }
        }

        void SetReady(Seat s, bool ready)
        {
            s.State = ready ? 6 : 1;
            BroadcastSite(s.Index);
            foreach (Seat o in Seats)
                if (o.IsHuman)
                    SendEvent(o.Index, "On_User_Ready^2^00^" + DSite(s.Index, o.Index) + "^" + (ready ? 1 : 0));
            if (Friend != null && ready && AllHumansReady())
                fillDue = DateTime.Now.AddSeconds(FillDelay);
            if (ready && s.IsHuman)
                Screens.ChallengeTasks.OnReady(this, s);
            TryStartHand();
        }

        bool AllHumansReady()
        {
            foreach (Seat s in Seats)
                if (s.IsHuman && s.State != 6)
                    return false;
            return true;
        }

        /// <summary>Starts a hand when every seat is taken and ready and a game plays this room.</summary>
        public void TryStartHand()
        {
            if (Playing || Game == null || matchOver || (Friend != null && Friend.Over))
                return;
            foreach (Seat s in Seats)
                if (!s.Taken || s.State != 6)
                    return;
            Playing = true;
            foreach (Seat s in Seats)
            {
                s.State = 2;
                SendPart(s, null);
            }
            SendTableAll();
            SendFriendState();
            Screens.LuckBoxes.OnHandStart(this);
            Game.Deal();
        }

        /// <summary>Gives the turn to seat; the server moves for it when it is not a human's or time runs out.</summary>
        public void SetTurn(int seat)
        {
            Turn = seat;
            Seat s = Seats[seat];
            if (s.IsBot || s.AutoPlay)
            {
                botDue = DateTime.Now.AddSeconds(BotDelay);
                turnDeadline = DateTime.MaxValue;
            }
            else
            {
                botDue = DateTime.MaxValue;
                turnDeadline = DateTime.Now.AddSeconds(Game != null ? Game.TurnSeconds : 15);
            }
        }

        /// <summary>
        /// Ends the hand: delta[seat] is each seat's result in money (friend rooms: in score).
        /// Money is paid out (accounts of humans are saved, and their hall money refreshed),
        /// seats go back to waiting, and scorePara goes to the clients as the settlement's
        /// parameters. The game sends its own settlement screen data before calling this.
        /// </summary>
        public void FinishHand(int[] delta, string scorePara)
        {
            Playing = false;
            Turn = -1;
            botDue = DateTime.MaxValue;
            turnDeadline = DateTime.MaxValue;
            foreach (Seat s in Seats)
            {
                int d = s.Index < delta.Length ? delta[s.Index] : 0;
                s.TotalScore += d;
                s.HandScores.Add(d);
                if (Friend == null)
                {
                    s.Money = Math.Max(0, s.Money + d);
                    if (s.Account != null)
                    {
                        server.Accounts.AddMoney(s.Account, d);
                        server.Hall.PushMoney(s.Account);
                    }
                }
                s.State = s.IsBot ? 6 : 1;
                SendPart(s, scorePara);
            }
            SendTableAll();
            Records.HandRecords.OnHandEnd(this, delta);
            Screens.LuckBoxes.OnHandEnd(this);
            Screens.ChallengeTasks.OnHandEnd(this, delta);
            if (Room.Type == 2)
                UpdateMatch(delta);
            if (Room.Type == 4)
                UpdateChampionship(delta);
            if (Friend != null)
            {
                Friend.PartsDone++;
                if (Friend.PartsDone >= Friend.MaxParts)
                    EndFriendRoom();
                else
                    SendFriendState();
            }
            if (Friend == null && Game.NextHandSeconds > 0)
                nextHandDue = DateTime.Now.AddSeconds(Game.NextHandSeconds);
            // humans who chose to leave after the hand (end action 3) leave now
            foreach (Seat s in Seats)
                if (s.IsHuman && s.EndAction == 3)
                    server.LeaveTable(s.Session, true);
        }

        /// <summary>
        /// Wheel rooms: counts the hand into each seat's match and sends the humans their state
        /// (MATCHINFO games,base,ended,ranks,last win,award; ranks by display seat, '|' between,
        /// the receiver's first); a finished match starts again at 0.
        /// </summary>
        void UpdateMatch(int[] delta)
        {
            foreach (Seat s in Seats)
            {
                s.MatchGames++;
                s.MatchScore += s.Index < delta.Length ? delta[s.Index] : 0;
            }
            int[] ranks = new int[SiteCount];
            foreach (Seat s in Seats)
                foreach (Seat o in Seats)
                    if (o.MatchScore > s.MatchScore)
                        ranks[s.Index]++;
            foreach (Seat s in Seats)
            {
                int rank = ranks[s.Index] + 1;
                string seatRanks = rank.ToString();
                for (int d = 1; d < SiteCount; d++)
                    seatRanks += "|" + (ranks[(s.Index + d) % SiteCount] + 1);
                bool end = s.MatchGames >= MatchParts;
                int award = end && rank == 1 ? Room.BaseScore * 10 : 0;
                if (award > 0 && s.Account != null)
                {
                    server.Accounts.AddMoney(s.Account, award);
                    server.Hall.PushMoney(s.Account);
                }
                if (s.IsHuman)
                    s.Session.Conn.Send("MATCHINFO", s.MatchGames + "," + Room.BaseScore + "," + (end ? 1 : 0) + "," + seatRanks + ","
                        + (s.Index < delta.Length ? delta[s.Index] : 0) + "," + award);
            }
            foreach (Seat s in Seats)
                if (s.MatchGames >= MatchParts)
                {
                    s.MatchGames = 0;
                    s.MatchScore = 0;
                }
        }

        /// <summary>
        /// Championship tables: each player's hand counts into his match (the hall sends him its
        /// state and ranking); once no player has hands left the table deals no more.
        /// </summary>
        void UpdateChampionship(int[] delta)
        {
            bool more = false;
            foreach (Seat s in Seats)
                if (s.IsHuman)
                    more |= Matches.MatchCommands.HandEnd(server.Hall, s.Account, s.Index < delta.Length ? delta[s.Index] : 0);
            matchOver = !more;
        }

        /// <summary>
        /// The five counts of a seat's friend-room hands that the final account shows (texts
        /// 280027-280031): hands won, lost, drawn, the best and the worst hand ('|' between).
        /// </summary>
        static string HandCounts(Seat s)
        {
            int won = s.HandScores.FindAll(x => x > 0).Count, lost = s.HandScores.FindAll(x => x < 0).Count;
            int best = s.HandScores.Count > 0 ? int.MinValue : 0, worst = s.HandScores.Count > 0 ? int.MaxValue : 0;
            foreach (int x in s.HandScores)
            {
                best = Math.Max(best, x);
                worst = Math.Min(worst, x);
            }
            return won + "|" + lost + "|" + (s.HandScores.Count - won - lost) + "|" + best + "|" + worst;
        }

        void EndFriendRoom()
        {
            Friend.Over = true;
            SendFriendState();
            List<int> order = new List<int>();
            for (int i = 0; i < SiteCount; i++)
                order.Add(i);
            order.Sort((a, b) => Seats[b].TotalScore.CompareTo(Seats[a].TotalScore));
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < SiteCount; i++)
            {
                Seat s = Seats[i];
                if (i > 0)
                    sb.Append(';');
                sb.Append((s.Name ?? string.Empty).Replace(",", " ").Replace(";", " ")).Append(",,").Append(s.TotalScore).Append(',')
                  .Append(order.IndexOf(i) + 1).Append(',').Append(i == Friend.OwnerSeat ? Friend.Cost : 0).Append(',')
                  .Append(HandCounts(s));
            }
            foreach (Seat s in Seats)
                if (s.IsHuman)
                    s.Session.Conn.Send("FEND", sb.ToString(), Friend.CostWay);
        }

        // ------------------------------------------------------------------ time

        /// <summary>Runs due work: filling seats, server-side moves, time-outs.</summary>
        public void Tick(DateTime now)
        {
            if (now >= fillDue)
            {
                fillDue = DateTime.MaxValue;
                if (HumanCount() > 0 && !Playing)
                    FillWithBots();
            }
            if (now >= nextHandDue)
            {
                nextHandDue = DateTime.MaxValue;
                foreach (Seat s in Seats)
                    if (s.IsHuman && s.State == 1)
                        SetReady(s, true);
            }
            if (!Playing || Game == null || Turn < 0)
                return;
            if (now >= botDue || now >= turnDeadline)
            {
                botDue = DateTime.MaxValue;
                turnDeadline = DateTime.MaxValue;
                int seat = Turn;
                Game.BotMove(seat);
                // a move that did not pass the turn on would stall: try again later
                if (Playing && Turn == seat && botDue == DateTime.MaxValue && turnDeadline == DateTime.MaxValue)
                    botDue = now.AddSeconds(BotDelay);
            }
        }
    }
}
