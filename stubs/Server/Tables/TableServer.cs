// Stand-in for the game's servers: the table server (the hall hands out its port). It keeps
// the tables of every room, seats the players who come with a hall ticket and runs the tables'
// timers.
using System;
using System.Collections.Generic;
using System.Threading;
using Server.Hall;
using Server.Net;

namespace Server.Tables
{
    /// <summary>One player's link to the table server.</summary>
    public class TableSession
    {
        public Conn Conn;
        public Account Account;
        public Room Room;
        public FriendRoom Friend;
        public Table Table;
        public int Seat = -1;
    }

    public class TableServer : IDisposable
    {
        public readonly Accounts Accounts;
        public readonly HallServer Hall;
        readonly Listener listener;
        readonly List<Table> tables = new List<Table>();
        readonly Timer ticker;

        public TableServer(int port, Accounts accounts, HallServer hall)
        {
            Accounts = accounts;
            Hall = hall;
            listener = new Listener(port, Serve);
            ticker = new Timer(_ => Tick(), null, 100, 100);
        }

        public int Port { get { return listener.Port; } }

        void Tick()
        {
            Table[] all;
            lock (tables)
                all = tables.ToArray();
            DateTime now = DateTime.Now;
            foreach (Table t in all)
            {
                lock (t.Sync)
                {
                    try { t.Tick(now); }
                    catch (Exception ex) { Log.Write("table " + t.Id + ": " + ex); }
                }
            }
        }

        void Serve(Conn conn)
        {
            TableSession session = new TableSession { Conn = conn };
            try
            {
                string text;
                while ((text = conn.Read()) != null)
                {
                    string[] f = text.Split(Conn.SEP);
                    Handle(session, f);
                }
            }
            finally
            {
                LeaveTable(session, false);
            }
        }

        void Handle(TableSession s, string[] f)
        {
            switch (f[0])
            {
                case "TLOGIN":
                    {
                        HallServer.Ticket ticket = Hall.TakeTicket(f[2]);
                        if (ticket == null || ticket.Account.Id.ToString() != f[1])
                        {
                            s.Conn.Send("TLOGIN_RE", 1, "登录房间失败");
                            return;
                        }
                        // a login to another room leaves the table that the session sat at
                        LeaveTable(s, false);
                        s.Account = ticket.Account;
                        s.Room = ticket.Room;
                        s.Friend = ticket.Friend;
                        s.Conn.Send("TLOGIN_RE", 0, string.Empty);
                        Log.Write("table server: " + s.Account.Name + " in room " + s.Room.GameId + "/" + s.Room.Id);
                    }
                    break;
                case "SITDOWN":
                    if (s.Account != null && s.Table == null)
                    {
                        int site;
                        int.TryParse(f.Length > 1 ? f[1] : "-1", out site);
                        SitDown(s, site, null);
                    }
                    else if (s.Table != null)
                    {
                        // sitting down again at one's own table after a hand: ready for the next
                        Table t = s.Table;
                        lock (t.Sync)
                            if (s.Table == t && s.Seat >= 0)
                                t.OnAction(s.Seat, "D0");
                    }
                    break;
                case "ACT":
                    {
                        Table t = s.Table;
                        if (t != null && f.Length > 1)
                            lock (t.Sync)
                                if (s.Table == t && s.Seat >= 0)
                                    t.OnAction(s.Seat, f[1]);
                    }
                    break;
                case "INPUT":
                    break;
                case "LEAVE":
                    LeaveTable(s, false);
                    break;
            }
        }

        /// <summary>
        /// Seats s: at his friend room's table, or at a table of his room with a free seat and no
        /// hand under way (a new table when none), skipping the table he just left.
        /// </summary>
        void SitDown(TableSession s, int site, Table avoid)
        {
            Table found = null;
            lock (tables)
            {
                foreach (Table t in tables)
                {
                    if (t == avoid || t.Room != s.Room || t.Friend != s.Friend)
                        continue;
                    // read without the table's lock (a stale answer only seats elsewhere)
                    if (t.FreeSeat() >= 0 && (s.Friend != null || (!t.Playing && t.HumanCount() > 0)))
                    {
                        found = t;
                        break;
                    }
                }
                if (found == null)
                {
                    if (s.Friend != null && tables.Exists(t => t.Friend == s.Friend))
                    {
                        s.Conn.Send("TCLOSE", "房间已满");
                        return;
                    }
                    found = new Table(this, s.Room, s.Friend);
                    tables.Add(found);
                }
            }
            lock (found.Sync)
                found.AddHuman(s, site);
            lock (s.Room)
                s.Room.UserCount++;
        }

        /// <summary>Moves s to another table of his room.</summary>
        public void ChangeTable(TableSession s)
        {
            Table old = s.Table;
            LeaveTable(s, false);
            SitDown(s, -1, old);
        }

        /// <summary>Takes s off his table; tell: the client is sent back to the lobby (TCLOSE).</summary>
        public void LeaveTable(TableSession s, bool tell)
        {
            Table t = s.Table;
            if (t == null)
                return;
            lock (t.Sync)
                t.RemoveHuman(s);
            lock (s.Room)
                s.Room.UserCount = Math.Max(0, s.Room.UserCount - 1);
            bool empty;
            lock (t.Sync)
                empty = t.HumanCount() == 0;
            if (empty)
                lock (tables)
                    tables.Remove(t);
            if (tell)
                s.Conn.Send("TCLOSE", string.Empty);
        }

        public void Dispose()
        {
            ticker.Dispose();
            listener.Dispose();
        }
    }
}
