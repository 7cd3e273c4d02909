// Stand-in for the game's servers: the hall's championships (the top price matches of a
// championship room, room type 4). It keeps each match's sign-up window, start time, cost and
// prizes and who signed up; it takes sign-ups (free, money, or a six-character ticket code) and
// withdrawals, pushes the start to the signed-up players and hands out the match room's table;
// at the match's tables each player's hands count into his match score, the players are ranked
// by it after each hand, and after his last hand the match is over for him with his award paid.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Server.Hall;
using Server.Net;

namespace Server.Matches
{
    public class Championship
    {
        public int Id;
        public string GameId;
        public int RoomId;
        public string Name;
        /// <summary>0 free, 1 ticket code, 2 money, 3 diamonds.</summary>
        public int BmType;
        public int BmValue;
        public DateTime SignUpStart;
        public DateTime Start;
        public int MinutesLong = 30;
        public string AwardDesc = string.Empty;
        /// <summary>Prize lines "from|to|type|value|text".</summary>
        public List<string> Awards = new List<string>();
        /// <summary>The ticket codes that let a player in (bm_type 1); each is used once.</summary>
        public HashSet<string> Codes = new HashSet<string>();
        /// <summary>Signed-up account ids in sign-up order, with what each paid.</summary>
        public List<int> Players = new List<int>();
        public Dictionary<int, int> Paid = new Dictionary<int, int>();
        public Dictionary<int, Conn> Links = new Dictionary<int, Conn>();
        public bool Started;
        /// <summary>Hands each player plays; after his last the match is over for him.</summary>
        public int Hands = 2;
        /// <summary>Each player's match score and hands played (account id keyed).</summary>
        public Dictionary<int, int> Scores = new Dictionary<int, int>();
        public Dictionary<int, int> HandsDone = new Dictionary<int, int>();

        static int Get(Dictionary<int, int> d, int id)
        {
            int v;
            d.TryGetValue(id, out v);
            return v;
        }

        /// <summary>The player's place by match score (1: the best; equal scores share a place).</summary>
        public int Rank(int id)
        {
            int score = Get(Scores, id);
            return 1 + Players.Count(p => Get(Scores, p) > score);
        }

        /// <summary>The money prize for a place (prize lines of type 1), 0 for none.</summary>
        public int Award(int rank)
        {
            foreach (string line in Awards)
            {
                string[] p = line.Split('|');
                if (int.Parse(p[0]) <= rank && rank <= int.Parse(p[1]) && p[2] == "1")
                    return int.Parse(p[3]);
            }
            return 0;
        }

        /// <summary>Counts a hand's result into the player's match; true while he has hands left.</summary>
        public bool CountHand(int id, int delta)
        {
            Scores[id] = Get(Scores, id) + delta;
            HandsDone[id] = Get(HandsDone, id) + 1;
            return HandsDone[id] < Hands;
        }

        /// <summary>1 sign-up, 2 joined and waiting (the start is near), 3 first stage, 7 over.</summary>
        public int State(DateTime now)
        {
            if (now >= Start.AddMinutes(MinutesLong))
                return 7;
            if (now >= Start)
                return 3;
            return now >= SignUpStart ? 1 : 0;
        }

        static string T(DateTime t)
        {
            return t.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>The match as the client's ChampMatchObj.Parse reads it, for account a.</summary>
        public string ToWire(Account a, DateTime now)
        {
            bool signed = a != null && Players.Contains(a.Id);
            // a player's match goes a stage (3 to 6) a hand, and is over (7) after his last
            bool over = signed && Started && Get(HandsDone, a.Id) >= Hands;
            int state = over ? 7 : signed && Started ? 3 + Math.Min(Get(HandsDone, a.Id), 3) : State(now);
            int user = !signed ? 0 : over ? 8 : Started ? 3 : 1;
            string ranking = string.Join("|", new string[] { signed ? Rank(a.Id).ToString() : "0", signed ? Get(Scores, a.Id).ToString() : "0",
                Players.Count.ToString(), "10", Math.Max(1, Players.Count / 2).ToString(), "0" });
            return string.Join(",", new string[] { Id.ToString(), GameId, RoomId.ToString(), Name, BmType.ToString(),
                BmValue.ToString(), T(Start), signed ? "1" : "0", Players.Count.ToString(), state.ToString(),
                user.ToString(), AwardDesc, MinutesLong.ToString(), T(SignUpStart), T(Start), T(Start),
                string.Join("/", Awards), ranking, BmType == 1 ? "请输入6位门票码" : string.Empty });
        }
    }

    public static class MatchCommands
    {
        // result codes of a sign-up (the client's SignUpResultType)
        const int Success = 0, Ended = 1, NotSignTime = 2, Closed = 3, HasCheckIn = 4, InputError = 6, GoldLess = 7;

        static readonly Dictionary<HallServer, List<Championship>> halls = new Dictionary<HallServer, List<Championship>>();
        static Timer timer;

        /// <summary>The hall's championships, made the first time a player asks (one set a game with a championship room).</summary>
        internal static List<Championship> Matches(HallServer hall)
        {
            lock (halls)
            {
                List<Championship> list;
                if (halls.TryGetValue(hall, out list))
                    return list;
                list = new List<Championship>();
                DateTime now = DateTime.Now;
                int id = 1;
                foreach (GameInfo g in hall.Rooms.Games)
                {
                    Room room = g.Rooms.Find(r => r.Type == 4);
                    if (room == null)
                        continue;
                    Championship free = new Championship { Id = id++, GameId = g.Id, RoomId = room.Id, Name = g.Name + "免费赛",
                        BmType = 0, SignUpStart = now.AddHours(-1), Start = now.AddMinutes(3), AwardDesc = "冠军奖5000金币" };
                    free.Awards.Add("1|1|1|5000|5000金币");
                    free.Awards.Add("2|2|1|2000|2000金币");
                    free.Awards.Add("3|3|1|1000|1000金币");
                    free.Awards.Add("4|10|1|200|200金币");
                    list.Add(free);
                    Championship money = new Championship { Id = id++, GameId = g.Id, RoomId = room.Id, Name = g.Name + "金币赛",
                        BmType = 2, BmValue = 50000, SignUpStart = now.AddHours(-1), Start = now.AddMinutes(40), AwardDesc = "冠军奖20万金币" };
                    money.Awards.Add("1|1|1|200000|20万金币");
                    list.Add(money);
                    Championship ticket = new Championship { Id = id++, GameId = g.Id, RoomId = room.Id, Name = g.Name + "门票赛",
                        BmType = 1, SignUpStart = now.AddHours(-1), Start = now.AddMinutes(50), AwardDesc = "冠军奖话费" };
                    ticket.Awards.Add("1|1|0|0|50元话费");
                    ticket.Codes.Add("MT" + (1000 + ticket.Id));
                    list.Add(ticket);
                    list.Add(new Championship { Id = id++, GameId = g.Id, RoomId = room.Id, Name = g.Name + "晚间赛",
                        BmType = 0, SignUpStart = now.AddHours(2), Start = now.AddHours(3), AwardDesc = "冠军奖1万金币" });
                }
                halls[hall] = list;
                if (timer == null)
                    timer = new Timer(Tick, null, 1000, 1000);
                return list;
            }
        }

        static Championship Find(HallServer hall, string id)
        {
            int mid;
            int.TryParse(id, out mid);
            List<Championship> list = Matches(hall);
            lock (list)
                return list.Find(m => m.Id == mid);
        }

        /// <summary>The match of id, or with no id (a give-up from the match's table) the started match a is in.</summary>
        static Championship FindOrMine(HallServer hall, string id, Account a)
        {
            if (id.Length > 0)
                return Find(hall, id);
            List<Championship> list = Matches(hall);
            lock (list)
                return list.Find(m => m.Started && m.Players.Contains(a.Id));
        }

        static void Event(Conn conn, string method, params object[] args)
        {
            StringBuilder sb = new StringBuilder(method);
            sb.Append('^').Append(args.Length).Append('^');
            foreach (object a in args)
                sb.Append(a is int ? '0' : '1');
            foreach (object a in args)
                sb.Append('^').Append(a);
            conn.Send("EVENT", sb.ToString());
        }

        /// <summary>Sends the list of gameid's championships (all when empty) as the player sees them.</summary>
        static void SendList(HallRequest r, string gameid)
        {
            SendList(r.Hall, r.Conn, r.Account, gameid);
        }

        static void SendList(HallServer hall, Conn conn, Account a, string gameid)
        {
            List<Championship> list = Matches(hall);
            DateTime now = DateTime.Now;
            string wire;
            lock (list)
                wire = string.Join(";", list.Where(m => gameid.Length == 0 || m.GameId == gameid).Select(m => { lock (m) return m.ToWire(a, now); }).ToArray());
            conn.Send("MATCHES", wire);
        }

        /// <summary>
        /// A hand at a match's table ended: its result counts into the player's match, after his
        /// last hand his award is paid, and he is sent the match's new state and ranking. True
        /// while he has hands left.
        /// </summary>
        public static bool HandEnd(HallServer hall, Account a, int delta)
        {
            List<Championship> list = Matches(hall);
            Championship m;
            lock (list)
                m = list.Find(x => x.Started && x.Players.Contains(a.Id));
            if (m == null)
                return false;
            bool more;
            int award = 0;
            Conn link;
            lock (m)
            {
                more = m.CountHand(a.Id, delta);
                if (!more)
                    award = m.Award(m.Rank(a.Id));
                m.Links.TryGetValue(a.Id, out link);
            }
            if (award > 0)
            {
                hall.Accounts.AddMoney(a, award);
                hall.PushMoney(a);
            }
            if (link != null && link.IsOpen)
                SendList(hall, link, a, string.Empty);
            Log.Write("match " + m.Id + ": " + a.Name + " scores " + delta + (more ? string.Empty : ", over, award " + award));
            return more;
        }

        /// <summary>A room login into a championship room: the room's matches and the sign-up list.</summary>
        [HallCommand("MATCHROOM")]
        static void MatchRoom(HallRequest r)
        {
            SendList(r, r.Field(1));
            Event(r.Conn, "On_ChampMatchList", r.Field(1));
        }

        [HallCommand("MATCHLIST")]
        static void MatchList(HallRequest r)
        {
            SendList(r, string.Empty);
            Event(r.Conn, "On_ChampMatchList", string.Empty);
        }

        [HallCommand("MATCHVIEW")]
        static void MatchView(HallRequest r)
        {
            Championship m = Find(r.Hall, r.Field(1));
            SendList(r, string.Empty);
            Event(r.Conn, "On_ChampMatchView", m != null ? m.Id : -1);
        }

        /// <summary>MATCHSIGNUP gameid,roomid,matchid,ticket code.</summary>
        [HallCommand("MATCHSIGNUP")]
        static void MatchSignUp(HallRequest r)
        {
            Championship m = Find(r.Hall, r.Field(3));
            int result = SignUp(r, m);
            SendList(r, string.Empty);
            Event(r.Conn, "On_ChampMatchSignUp", m != null ? m.Id : -1, result);
            Log.Write("hall: " + r.Account.Name + " signs up for match " + r.Field(3) + ": " + result);
        }

        static int SignUp(HallRequest r, Championship m)
        {
            if (m == null)
                return Closed;
            DateTime now = DateTime.Now;
            lock (m)
            {
                int state = m.State(now);
                if (state >= 7)
                    return Ended;
                if (state >= 3)
                    return Closed;
                if (state == 0)
                    return NotSignTime;
                if (m.Players.Contains(r.Account.Id))
                    return HasCheckIn;
                int paid = 0;
                if (m.BmType == 1)
                {
                    string code = r.Field(4).Trim();
                    if (!m.Codes.Remove(code))
                        return InputError;
                }
                else if (m.BmType == 2)
                {
                    if (r.Account.Money < m.BmValue)
                        return GoldLess;
                    r.Hall.Accounts.AddMoney(r.Account, -m.BmValue);
                    r.Hall.PushMoney(r.Account);
                    paid = m.BmValue;
                }
                else if (m.BmType == 3)
                {
                    if (r.Account.Diamond < m.BmValue)
                        return GoldLess;
                    r.Account.Diamond -= m.BmValue;
                    r.Hall.Accounts.Save();
                    r.Hall.PushMoney(r.Account);
                    paid = m.BmValue;
                }
                m.Players.Add(r.Account.Id);
                m.Paid[r.Account.Id] = paid;
                m.Links[r.Account.Id] = r.Conn;
                return Success;
            }
        }

        /// <summary>Withdraws before the start: 0 done (the fee is paid back), 1 not signed up, 2 already started.</summary>
        [HallCommand("MATCHQUIT")]
        static void MatchQuit(HallRequest r)
        {
            if (r.Field(1).Length == 0)
            {
                // leaving the wait of a started match (its table's "exit match wait") gives it up
                MatchGiveUp(r);
                return;
            }
            Championship m = Find(r.Hall, r.Field(1));
            int code;
            if (m == null)
                code = 1;
            else
            {
                lock (m)
                {
                    if (!m.Players.Contains(r.Account.Id))
                        code = 1;
                    else if (m.Started)
                        code = 2;
                    else
                    {
                        code = 0;
                        m.Players.Remove(r.Account.Id);
                        m.Links.Remove(r.Account.Id);
                        int paid;
                        if (m.Paid.TryGetValue(r.Account.Id, out paid) && paid > 0)
                        {
                            if (m.BmType == 2)
                                r.Hall.Accounts.AddMoney(r.Account, paid);
                            else
                            {
                                r.Account.Diamond += paid;
                                r.Hall.Accounts.Save();
                            }
                            r.Hall.PushMoney(r.Account);
                        }
                        m.Paid.Remove(r.Account.Id);
                    }
                }
            }
            SendList(r, string.Empty);
            Event(r.Conn, "On_ChampMatchQuit", m != null ? m.Id : -1, code);
        }

        /// <summary>Gives up a started match: the player is out of it and back in the lobby.</summary>
        [HallCommand("MATCHGIVEUP")]
        static void MatchGiveUp(HallRequest r)
        {
            Championship m = FindOrMine(r.Hall, r.Field(1), r.Account);
            if (m != null)
                lock (m)
                {
                    m.Players.Remove(r.Account.Id);
                    m.Links.Remove(r.Account.Id);
                }
            SendList(r, string.Empty);
            Event(r.Conn, "On_ChampMatchGiveUp", m != null ? m.Id : -1);
        }

        /// <summary>Logs a signed-up player into the started match's room (a table ticket, as a room login).</summary>
        [HallCommand("MATCHLOGIN")]
        static void MatchLogin(HallRequest r)
        {
            Championship m = Find(r.Hall, r.Field(1));
            bool ok;
            if (m == null)
                ok = false;
            else
                lock (m)
                {
                    ok = m.Players.Contains(r.Account.Id) && m.State(DateTime.Now) < 7;
                    if (ok)
                        m.Links[r.Account.Id] = r.Conn;
                }
            if (!ok)
            {
                r.Conn.Send("ROOMLOGIN_RE", 1, "您没有参加该比赛");
                return;
            }
            Room room = r.Hall.Rooms.GetRoom(m.GameId, m.RoomId);
            SendList(r, string.Empty);
            Event(r.Conn, "On_ChampMatchLogin", m.Id, m.GameId);
            r.Conn.Send("ROOMLOGIN_RE", 0, string.Empty, m.GameId, room.Id, r.Conn.Local, r.Hall.TablePort,
                r.Hall.NewTicket(r.Account, room, null), string.Empty);
        }

        /// <summary>TOPMATCHINFO matchid: the match's rules text, "1id,text" ("0..." for no such match).</summary>
        [Server.Support.Support("TOPMATCHINFO")]
        static string Description(Server.Support.SupportRequest r)
        {
            Championship m = Find(r.Server.Hall, r.Param(0));
            if (m == null)
                return "0比赛不存在";
            string cost = m.BmType == 0 ? "免费报名" : m.BmType == 1 ? "凭门票码报名" : "报名费" + m.BmValue + (m.BmType == 2 ? "金币" : "钻石");
            return "1" + m.Id + "," + m.Name + "：" + cost + "；" + m.Start.ToString("MM-dd HH:mm") + "开赛，比赛时长" + m.MinutesLong
                + "分钟；" + m.AwardDesc;
        }

        /// <summary>
        /// Once a second: a match whose start is StartLead seconds off is pushed to its players (the list, then the
        /// start), so that a player away from the match's page has the client's ten-second join countdown before it.
        /// </summary>
        static void Tick(object state)
        {
            List<KeyValuePair<HallServer, List<Championship>>> all;
            lock (halls)
                all = halls.ToList();
            DateTime now = DateTime.Now;
            foreach (KeyValuePair<HallServer, List<Championship>> hall in all)
            {
                List<Championship> copy;
                lock (hall.Value)
                    copy = hall.Value.ToList();
                foreach (Championship m in copy)
                {
                    List<KeyValuePair<int, Conn>> links;
                    lock (m)
                    {
                        if (m.Started || now < m.Start.AddSeconds(-StartLead))
                            continue;
                        m.Started = true;
                        links = m.Links.ToList();
                    }
                    foreach (KeyValuePair<int, Conn> c in links)
                        if (c.Value.IsOpen)
                        {
                            SendList(hall.Key, c.Value, hall.Key.Accounts.Get(c.Key), string.Empty);
                            Event(c.Value, "On_ChampMatchStart", m.Id, 1);
                        }
                }
            }
        }

        const int StartLead = 15;

        /// <summary>Moves a match's start (and sign-up window) to seconds from now (for a run that waits for it).</summary>
        public static void StartIn(HallServer hall, int matchid, int seconds)
        {
            Championship m = Find(hall, matchid.ToString());
            if (m != null)
                lock (m)
                {
                    m.Start = DateTime.Now.AddSeconds(seconds);
                    m.Started = false;
                }
        }
    }
}
