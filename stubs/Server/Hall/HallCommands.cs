// Stand-in for the game's servers: the extension point of the hall for requests it does not
// handle itself (matches, ...).
using System;
using System.Collections.Generic;
using System.Reflection;
using Server.Net;

namespace Server.Hall
{
    /// <summary>One hall request of a logged-in player as a handler sees it.</summary>
    public class HallRequest
    {
        public HallServer Hall;
        public Conn Conn;
        public Account Account;
        /// <summary>The request's fields; [0] is its name.</summary>
        public string[] Fields;

        public string Field(int i)
        {
            return i < Fields.Length ? Fields[i] : string.Empty;
        }
    }

    /// <summary>
    /// Marks a static method void M(HallRequest) as the handler of the named hall requests
    /// (e.g. "MATCHLIST", "MATCHSIGNUP"). Put handlers in any class of stubs/Server/Hall/; they
    /// answer on r.Conn (MSGBOX, EVENT with a ClientMessageEvent call, or a message the client
    /// library reads).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class HallCommandAttribute : Attribute
    {
        public readonly string[] Names;

        public HallCommandAttribute(params string[] names)
        {
            Names = names;
        }
    }

    public static class HallCommands
    {
        static Dictionary<string, MethodInfo> handlers;

        static Dictionary<string, MethodInfo> Handlers
        {
            get
            {
                if (handlers == null)
                {
                    handlers = Marked<HallCommandAttribute>(a => a.Names);
                }
                return handlers;
            }
        }

        /// <summary>The server's static methods marked with attribute A, under each name names(a) gives.</summary>
        public static Dictionary<string, MethodInfo> Marked<A>(Func<A, string[]> names) where A : Attribute
        {
            Dictionary<string, MethodInfo> d = new Dictionary<string, MethodInfo>();
            foreach (Type t in Assembly.GetExecutingAssembly().GetTypes())
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    foreach (A a in m.GetCustomAttributes(typeof(A), false))
                        foreach (string n in names(a))
                            d[n] = m;
            return d;
        }

        /// <summary>Runs the handler of f[0]; without one the player is told the feature is not there.</summary>
        public static void Run(HallServer hall, Conn conn, Account account, string[] f)
        {
            MethodInfo m;
            if (!Handlers.TryGetValue(f[0], out m))
            {
                Log.Write("hall: no handler for " + f[0]);
                conn.Send("MSGBOX", 0, 0, "提示", "暂未开放", string.Empty, "-");
                return;
            }
            try
            {
                m.Invoke(null, new object[] { new HallRequest { Hall = hall, Conn = conn, Account = account, Fields = f } });
            }
            catch (Exception ex)
            {
                Log.Write("hall " + f[0] + ": " + (ex.InnerException ?? ex).Message);
            }
        }
    }
}
