using System;
using System.Text;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// Where GameClient hands what the servers said: hall events and table events, each as
    /// "Method^count^types^arg1^arg2..." (types: one flag an argument, '0' an int, '1' a string).
    /// It is called on the network thread; the subclass queues the text for the main thread.
    /// </summary>
    public class ClientMessage
    {
        public ClientMessage()
        {
        }

        public virtual void On_ClientMsgEvent(String msg)
        {
        }

        public virtual void On_TableMsgEvent(Int32 tableid, String msg)
        {
        }

        public virtual void Init_TableMsgEvent(Int32 tableid)
        {
        }

        /// <summary>
        /// Builds the event text for method with args: ints get type '0', anything else '1' and
        /// its ToString(). Example: Format("On_Site_StandUp", 2) gives "On_Site_StandUp^1^0^2".
        /// </summary>
        public static string Format(string method, params object[] args)
        {
            StringBuilder sb = new StringBuilder(method);
            sb.Append('^').Append(args.Length).Append('^');
            foreach (object a in args)
                sb.Append(a is int ? '0' : '1');
            foreach (object a in args)
                sb.Append('^').Append(a == null ? string.Empty : a.ToString());
            return sb.ToString();
        }
    }
}
