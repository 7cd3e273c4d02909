// Stand-in for the game's servers on 127.0.0.1: config/resource web server (8090, serves data/),
// login/hall server (8587), support server (9200..9209), table server (8600, handed out by
// the hall) and chat server (8610).
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Server.Chat;
using Server.Hall;
using Server.Net;
using Server.Support;
using Server.Tables;
using Server.Web;

namespace Server
{
    /// <summary>
    /// A further server of the stand-in (chat, ...): every non-abstract class of this program
    /// that implements it (with a constructor taking no arguments) is made and started by
    /// Program.Start, and disposed with the others.
    /// </summary>
    public interface IExtraServer : IDisposable
    {
        void Start(Program.Host host);
    }

    public class Program
    {
        public const int WebPort = 8090;
        public const int HallPort = 8587;
        public const int SupportPort = 9200;
        public const int SupportPortCount = 10;
        public const int TablePort = 8600;
        public const int ChatPort = 8610;

        /// <summary>
        /// All servers running. One set runs in a process: a Start while it runs gives the same
        /// host again, and the servers stop when every Start has been matched by a Dispose.
        /// </summary>
        public class Host : IDisposable
        {
            public Accounts Accounts;
            public RoomTable Rooms;
            public ConfigWebServer Web;
            public HallServer Hall;
            public TableServer Tables;
            public SupportServer Support;
            public ChatServer Chat;
            public List<IExtraServer> Extras = new List<IExtraServer>();

            public void Dispose()
            {
                lock (typeof(Program))
                {
                    if (running == this)
                    {
                        if (--users > 0)
                            return;
                        running = null;
                    }
                }
                foreach (IExtraServer x in Extras)
                    x.Dispose();
                if (Chat != null) Chat.Dispose();
                if (Support != null) Support.Dispose();
                if (Tables != null) Tables.Dispose();
                if (Hall != null) Hall.Dispose();
                if (Web != null) Web.Dispose();
            }
        }

        static Host running;
        static int users;

        /// <summary>
        /// Starts every server (or gives the running ones). dataDir is served over HTTP;
        /// accountsFile (may be null) keeps the accounts between runs.
        /// </summary>
        public static Host Start(string dataDir, string accountsFile)
        {
            lock (typeof(Program))
            {
                if (running != null)
                {
                    users++;
                    return running;
                }
                Host started = StartNew(dataDir, accountsFile);
                running = started;
                users = 1;
                return started;
            }
        }

        static Host StartNew(string dataDir, string accountsFile)
        {
            Host h = new Host();
            try
            {
                h.Accounts = new Accounts(accountsFile);
                h.Rooms = new RoomTable();
                h.Web = new ConfigWebServer(dataDir, WebPort);
                h.Hall = new HallServer(HallPort, h.Accounts, h.Rooms);
                h.Tables = new TableServer(TablePort, h.Accounts, h.Hall);
                h.Hall.TablePort = h.Tables.Port;
                h.Support = new SupportServer(SupportPort, SupportPortCount, h.Accounts, h.Hall);
                h.Chat = new ChatServer(ChatPort);
                foreach (Type t in typeof(Program).Assembly.GetTypes())
                {
                    if (t.IsAbstract || t.IsInterface || !typeof(IExtraServer).IsAssignableFrom(t))
                        continue;
                    IExtraServer x = (IExtraServer)Activator.CreateInstance(t);
                    h.Extras.Add(x);
                    x.Start(h);
                }
            }
            catch (Exception)
            {
                h.Dispose();
                throw;
            }
            return h;
        }

        public static Host Start(string dataDir)
        {
            return Start(dataDir, null);
        }

        /// <summary>The data/ folder: the first argument, else data/ in this or a parent folder.</summary>
        static string FindData(string[] args)
        {
            if (args.Length > 0)
                return args[0];
            string dir = Directory.GetCurrentDirectory();
            while (dir != null)
            {
                string d = Path.Combine(dir, "data");
                if (Directory.Exists(d))
                    return d;
                dir = Path.GetDirectoryName(dir);
            }
            return "data";
        }

        public static int Main(string[] args)
        {
            string data = FindData(args);
            string accounts = args.Length > 1 ? args[1] : null;
            using (Start(data, accounts))
            {
                Log.Write("servers up: web " + WebPort + " (" + Path.GetFullPath(data) + "), hall " + HallPort +
                    ", support " + SupportPort + ", tables " + TablePort + ", chat " + ChatPort);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
