// Stand-in for the game's servers: the login/hall server. It logs players in (account and
// password, fast login by device, WeChat/QQ openid), sends the user's numbers and the room
// table, hands out table-server tickets for a room or a friend room, and pushes money changes.
using System;
using System.Collections.Generic;
using System.Threading;
using Server.Net;
using Server.Tables;

namespace Server.Hall
{
    public class HallServer : IDisposable
    {
        public class Ticket
        {
            public Account Account;
            public Room Room;
            public FriendRoom Friend;
        }

        class Session
        {
            public Conn Conn;
            public Account Account;
        }

        public readonly Accounts Accounts;
        public readonly RoomTable Rooms;
        public int TablePort;
        readonly Listener listener;
        readonly Dictionary<string, Ticket> tickets = new Dictionary<string, Ticket>();
        readonly Dictionary<string, FriendRoom> friendRooms = new Dictionary<string, FriendRoom>();
        readonly Dictionary<string, Room> friendRoomRooms = new Dictionary<string, Room>();
        readonly List<Session> sessions = new List<Session>();
        readonly Random rnd = new Random();

        public HallServer(int port, Accounts accounts, RoomTable rooms)
        {
            Accounts = accounts;
            Rooms = rooms;
            listener = new Listener(port, Serve);
        }

        public int Port { get { return listener.Port; } }

        /// <summary>The ticket (once) that a table-server login shows.</summary>
        public Ticket TakeTicket(string key)
        {
            lock (tickets)
            {
                Ticket t;
                if (key == null || !tickets.TryGetValue(key, out t))
                    return null;
                tickets.Remove(key);
                return t;
            }
        }

        /// <summary>The friend rooms not over that the account made.</summary>
        public List<FriendRoom> FriendRoomsOf(Account a)
        {
            lock (friendRooms)
                return new List<FriendRoom>(friendRooms.Values).FindAll(fr => fr.OwnerId == a.Id && !fr.Over);
        }

        /// <summary>Sends the account's money to its hall link (after a hand, a purchase ...).</summary>
        public void PushMoney(Account a)
        {
            lock (sessions)
                foreach (Session s in sessions)
                    if (s.Account == a)
                        s.Conn.Send("USERMONEY", a.Money, a.Diamond, a.RedDiamond);
        }

        void Serve(Conn conn)
        {
            Session s = new Session { Conn = conn };
            lock (sessions)
                sessions.Add(s);
            try
            {
                string text;
                while ((text = conn.Read()) != null)
                {
                    string[] f = text.Split(Conn.SEP);
                    if (Handle(s, f))
                        break;
                }
            }
            finally
            {
                lock (sessions)
                    sessions.Remove(s);
            }
        }

        static string F(string[] f, int i)
        {
            return i < f.Length ? f[i] : string.Empty;
        }

        /// <summary>Handles one request; true when the link is to close.</summary>
        bool Handle(Session s, string[] f)
        {
            switch (f[0])
            {
                case "LOGIN":
                    Login(s, f);
                    break;
                case "LOGOUT":
                    return true;
                case "GETMONEY":
                    if (s.Account != null)
                        s.Conn.Send("USERMONEY", s.Account.Money, s.Account.Diamond, s.Account.RedDiamond);
                    break;
                case "ROOMLOGIN":
                    RoomLogin(s, F(f, 1), F(f, 2));
                    break;
                case "FCREATE":
                    FriendCreate(s, f);
                    break;
                case "FQUERY":
                    {
                        FriendRoom fr;
                        lock (friendRooms)
                            friendRooms.TryGetValue(F(f, 1), out fr);
                        s.Conn.Send("FQUERY_RE", F(f, 1), fr != null && !fr.Over ? fr.GameId : string.Empty);
                    }
                    break;
                case "FJOIN":
                    FriendJoin(s, F(f, 1));
                    break;
                case "ALMS":
                    if (s.Account != null && s.Account.Money < 1000)
                    {
                        Accounts.AddMoney(s.Account, 2000);
                        PushMoney(s.Account);
                        s.Conn.Send("MSGBOX", 0, 0, "救济金", "获得救济金2000", string.Empty, "-");
                    }
                    break;
                default:
                    if (s.Account != null)
                        HallCommands.Run(this, s.Conn, s.Account, f);
                    break;
            }
            return false;
        }

        void Login(Session s, string[] f)
        {
            int type;
            int.TryParse(F(f, 1), out type);
            string name = F(f, 2), psw = F(f, 3), machine = F(f, 4), openid = F(f, 7);
            Account a = null;
            string error = null;
            if (type == 1)
                a = Accounts.Guest(machine);
            else if (type != 0 && openid.Length > 0)
            {
                // 4 WeChat (nick in wx_nickname), 3 QQ (nick in the user name)
                int sex;
                int.TryParse(F(f, 11), out sex);
                string nick = F(f, 8).Length > 0 ? F(f, 8) : name;
                a = Accounts.ByOpenId(openid, nick, F(f, 10), sex);
            }
            else if (type != 0)
                error = "登录方式错误";
            else if (name.Trim().Length == 0)
                error = "请输入账号";
            else
            {
                a = Accounts.FindByName(name);
                if (a == null)
                    error = "账号不存在";
                else if (!Accounts.CheckPassword(a, psw))
                {
                    error = "密码错误";
                    a = null;
                }
            }
            if (a == null)
            {
                s.Conn.Send("LOGIN_RE", 1, error ?? "登录失败");
                Log.Write("hall: login refused for '" + name + "': " + error);
                return;
            }
            s.Account = a;
            // the rooms first, so the lobby opened by the login answer finds them
            foreach (GameInfo g in Rooms.Games)
                s.Conn.Send("ROOMS", g.Id, g.Name, Rooms.RoomsWire(g, s.Conn.Local, TablePort));
            // the first recharge gift on offer (stubs/Server/Screens), which the lobby's package gift shows
            s.Conn.Send("RECHARGEYH", Screens.ScreensCommands.FavourableOffer);
            s.Conn.Send("LOGIN_RE", 0, string.Empty, a.Id, a.Name, a.Md5Psw, a.Sex, a.Head, a.Money, a.Diamond, a.RedDiamond, a.Vip, a.LpTicket);
            Log.Write("hall: " + a.Name + " (" + a.Id + ") logged in");
            // what the hall tells a player at login (stubs/Server/Screens/EventsCommands.cs)
            HallCommands.Run(this, s.Conn, a, new string[] { "LOGGEDIN" });
        }

        internal string NewTicket(Account a, Room room, FriendRoom friend)
        {
            string key = Guid.NewGuid().ToString("N");
            lock (tickets)
                tickets[key] = new Ticket { Account = a, Room = room, Friend = friend };
            return key;
        }

        void RoomLogin(Session s, string gameid, string roomid)
        {
            if (s.Account == null)
                return;
            int id;
            int.TryParse(roomid, out id);
            Room room = Rooms.GetRoom(gameid, id);
            if (room == null || room.Type == 5)
            {
                s.Conn.Send("ROOMLOGIN_RE", 1, "房间不存在");
                return;
            }
            if (s.Account.Money < room.MinInput)
            {
                s.Conn.Send("ROOMLOGIN_RE", 2, "您的金币不足" + room.MinInput + "，不能进入该房间");
                return;
            }
            if (room.Type == 4)
            {
                // a championship room: its matches and their sign-up (stubs/Server/Matches)
                HallCommands.Run(this, s.Conn, s.Account, new string[] { "MATCHROOM", gameid, roomid });
                return;
            }
            s.Conn.Send("ROOMLOGIN_RE", 0, string.Empty, gameid, room.Id, s.Conn.Local, TablePort, NewTicket(s.Account, room, null), string.Empty);
        }

        /// <summary>
        /// FCREATE gameid,parts,difen,costway,playways,nodaoju,mobile,gps,club: a friend room with
        /// a new six-digit number; the owner pays the diamonds (1 each 8 games) and goes in.
        /// </summary>
        void FriendCreate(Session s, string[] f)
        {
            if (s.Account == null)
                return;
            Room room;
            FriendRoom fr;
            int error = NewFriendRoom(s.Account, f, out fr, out room);
            if (error != 0)
            {
                s.Conn.Send("ROOMLOGIN_RE", error, error == 1 ? "游戏不存在" : "钻石不足");
                return;
            }
            PushMoney(s.Account);
            SendFriendTicket(s, fr, room);
        }

        /// <summary>Makes the friend room of FCREATE's fields f for owner, who pays: 0, 1 for an unknown
        /// game or 3 when the owner is short of diamonds.</summary>
        public int NewFriendRoom(Account owner, string[] f, out FriendRoom fr, out Room room)
        {
            fr = null;
            room = Rooms.AddFriendRoom(F(f, 1));
            if (room == null)
                return 1;
            fr = new FriendRoom { GameId = room.GameId, OwnerId = owner.Id };
            int.TryParse(F(f, 2), out fr.MaxParts);
            if (fr.MaxParts <= 0)
                fr.MaxParts = 8;
            int.TryParse(F(f, 3), out fr.Difen);
            int.TryParse(F(f, 4), out fr.CostWay);
            fr.PlayWays = F(f, 5);
            fr.NoDaoju = F(f, 6) == "1";
            fr.ReqMobile = F(f, 7) == "1";
            int.TryParse(F(f, 9), out fr.Club);
            fr.Cost = Math.Max(1, fr.MaxParts / 8);
            if (owner.Diamond < fr.Cost)
                return 3;
            owner.Diamond -= fr.Cost;
            Accounts.Save();
            lock (friendRooms)
            {
                do
                    fr.Number = rnd.Next(100000, 1000000).ToString();
                while (friendRooms.ContainsKey(fr.Number));
                friendRooms[fr.Number] = fr;
                friendRoomRooms[fr.Number] = room;
            }
            Log.Write("hall: friend room " + fr.Number + " (" + fr.GameId + ") made by " + owner.Name);
            return 0;
        }

        void FriendJoin(Session s, string number)
        {
            if (s.Account == null)
                return;
            FriendRoom fr;
            Room room;
            lock (friendRooms)
            {
                friendRooms.TryGetValue(number, out fr);
                friendRoomRooms.TryGetValue(number, out room);
            }
            if (fr == null || fr.Over)
            {
                s.Conn.Send("ROOMLOGIN_RE", 1, "房间号不存在");
                return;
            }
            SendFriendTicket(s, fr, room);
        }

        void SendFriendTicket(Session s, FriendRoom fr, Room room)
        {
            s.Conn.Send("ROOMLOGIN_RE", 0, string.Empty, room.GameId, room.Id, s.Conn.Local, TablePort,
                NewTicket(s.Account, room, fr), room.ToWire(s.Conn.Local, TablePort));
        }

        public void Dispose()
        {
            listener.Dispose();
        }
    }
}
