// Stand-in for the game's servers: the support server (account, store, mall, task ... requests).
// A request is "command SEP callbackId SEP userid SEP md5psw SEP param..."; the answer is a
// result character ('1' done, '0' refused) followed by the message.
using System;
using System.Collections.Generic;
using System.Reflection;
using Server.Hall;
using Server.Net;

namespace Server.Support
{
    /// <summary>One support request as a handler sees it.</summary>
    public class SupportRequest
    {
        public string Command;
        public Account Account;          // null when the user id and password do not match
        public List<string> Params = new List<string>();
        public SupportServer Server;

        public string Param(int i)
        {
            return i < Params.Count ? Params[i] : string.Empty;
        }
    }

    /// <summary>
    /// Marks a static method string M(SupportRequest) as the handler of the named commands
    /// (DataCommand names). Put handlers in any class of stubs/Server/Support/; they are found
    /// by reflection. Return "1..." for done, "0..." for refused.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class SupportAttribute : Attribute
    {
        public readonly string[] Commands;

        public SupportAttribute(params string[] commands)
        {
            Commands = commands;
        }
    }

    public class SupportServer : IDisposable
    {
        public readonly Accounts Accounts;
        public readonly HallServer Hall;
        readonly List<Listener> listeners = new List<Listener>();
        /// <summary>Phone codes sent (user id to code); the stand-in's "SMS" is its log.</summary>
        public readonly Dictionary<int, string> PhoneCodes = new Dictionary<int, string>();
        readonly Random rnd = new Random();

        /// <summary>Makes a six-digit code for the account and "sends" it (writes it to the log).</summary>
        public string SendPhoneCode(Account a)
        {
            string code;
            lock (PhoneCodes)
            {
                code = rnd.Next(100000, 1000000).ToString();
                PhoneCodes[a.Id] = code;
            }
            Log.Write("SMS to " + a.Phone + " (" + a.Name + "): code " + code);
            return code;
        }

        public bool CheckPhoneCode(int userId, string code)
        {
            lock (PhoneCodes)
            {
                string c;
                return PhoneCodes.TryGetValue(userId, out c) && c == code;
            }
        }
        static Dictionary<string, MethodInfo> handlers;

        /// <summary>Listens on port .. port+count-1 (the client tries them in turn).</summary>
        public SupportServer(int port, int count, Accounts accounts, HallServer hall)
        {
            Accounts = accounts;
            Hall = hall;
            for (int i = 0; i < count; i++)
            {
                try { listeners.Add(new Listener(port + i, Serve)); }
                catch (Exception) { }
            }
        }

        static Dictionary<string, MethodInfo> Handlers
        {
            get
            {
                if (handlers == null)
                {
                    handlers = HallCommands.Marked<SupportAttribute>(a => a.Commands);
                }
                return handlers;
            }
        }

        void Serve(Conn conn)
        {
            string text = conn.Read();
            if (text == null)
                return;
            conn.SendRaw(Answer(text));
        }

        /// <summary>The answer to one request text.</summary>
        public string Answer(string text)
        {
            string[] f = text.Split(Conn.SEP);
            SupportRequest req = new SupportRequest { Command = f[0], Server = this };
            int uid;
            if (f.Length > 3 && int.TryParse(f[2], out uid))
            {
                Account a = Accounts.Get(uid);
                if (a != null && a.Md5Psw == f[3])
                    req.Account = a;
            }
            for (int i = 4; i < f.Length; i++)
                req.Params.Add(f[i]);
            MethodInfo m;
            if (!Handlers.TryGetValue(req.Command, out m))
            {
                Log.Write("support: no handler for " + req.Command);
                return "0暂不支持此功能";
            }
            try
            {
                return (string)m.Invoke(null, new object[] { req });
            }
            catch (Exception ex)
            {
                Log.Write("support " + req.Command + ": " + (ex.InnerException ?? ex).Message);
                return "0服务器错误";
            }
        }

        public void Dispose()
        {
            foreach (Listener l in listeners)
                l.Dispose();
        }
    }
}
