// Stand-in for the game's servers: the support server's information commands of the lobby (the
// inbox, its unread count, the logs, questions and feedback). Each account's inbox and feedback
// are kept while the server runs.
using System;
using System.Collections.Generic;
using System.Text;
using Server.Hall;

namespace Server.Support
{
    static class InfoCommands
    {
        class Message
        {
            public int Id, Type;
            public bool Read;
            public string Title, Time, Body;
        }

        class Info
        {
            public readonly List<Message> Inbox = new List<Message>();
            public readonly List<string[]> Feedback = new List<string[]>();
        }

        static readonly Dictionary<int, Info> infos = new Dictionary<int, Info>();

        /// <summary>An account's inbox and feedback; a new inbox holds the hall's welcome.</summary>
        static Info Of(Account a)
        {
            lock (infos)
            {
                Info i;
                if (!infos.TryGetValue(a.Id, out i))
                {
                    infos[a.Id] = i = new Info();
                    i.Inbox.Add(new Message { Id = 1, Type = 1, Title = "欢迎来到游戏大厅", Time = Now(),
                        Body = a.Name + "，欢迎来到游戏大厅！新玩家赠送" + Accounts.StartMoney + "金币，祝您游戏愉快。" });
                }
                return i;
            }
        }

        static string Now()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm");
        }

        /// <summary>
        /// PUSHINFOLIST: the inbox, "id,read,type,title,time;..." ("-" when empty); with a message
        /// id, that message's body, and the message counts as read.
        /// </summary>
        [Support("PUSHINFOLIST")]
        static string Inbox(SupportRequest r)
        {
            if (r.Account == null)
                return "0请重新登录";
            Info info = Of(r.Account);
            lock (info)
            {
                if (r.Params.Count > 0)
                {
                    Message m = info.Inbox.Find(x => x.Id.ToString() == r.Param(0));
                    if (m == null)
                        return "0消息不存在";
                    m.Read = true;
                    return "1" + m.Body;
                }
                List<string> rows = info.Inbox.ConvertAll(m => string.Join(",", new string[] { m.Id.ToString(), m.Read ? "1" : "0", m.Type.ToString(), m.Title, m.Time }));
                return "1" + (rows.Count == 0 ? "-" : string.Join(";", rows.ToArray()));
            }
        }

        /// <summary>
        /// ENUM_CMDID_GETNOLOOK_COUNT: the lobby's badges, "messages,bills,gifts,chats,pushes";
        /// the stand-in counts the unread messages only.
        /// </summary>
        [Support("ENUM_CMDID_GETNOLOOK_COUNT")]
        static string Unread(SupportRequest r)
        {
            if (r.Account == null)
                return "0请重新登录";
            Info info = Of(r.Account);
            lock (info)
                return "1" + info.Inbox.FindAll(m => !m.Read).Count + ",0,0,0,0";
        }

        /// <summary>
        /// SupportLog type,page: type 0 the recharge orders ("count;page;order,time,channel,amount,
        /// beans,state;..." with "-" for none; state 2 paid, 0 not: billing never pays), other types
        /// the item changes ("count;time,reason,change,remaining;..."), which the stand-in does not keep.
        /// </summary>
        [Support("SupportLog")]
        static string Log(SupportRequest r)
        {
            if (r.Account == null)
                return "0请重新登录";
            if (r.Param(0) != "0")
                return "10";
            List<string> orders = Server.Screens.Billing.OrdersOf(r.Account.Id);
            StringBuilder sb = new StringBuilder("1" + orders.Count + ";" + (r.Param(1) == "0" ? "1" : r.Param(1)));
            if (orders.Count == 0)
                sb.Append(";-");
            foreach (string o in orders)
                sb.Append(";").Append(string.Join(",", new string[] { o, Now(), "微信", Server.Screens.Billing.Price(o).ToString(), "0",
                    Server.Screens.Billing.IsPaid(o) ? "2" : "0" }));
            return sb.ToString();
        }

        /// <summary>DC_FeedBack_Init: the account's questions, "text,time,reply,reply time;..." ("-" for none).</summary>
        [Support("DC_FeedBack_Init")]
        static string Feedback(SupportRequest r)
        {
            if (r.Account == null)
                return "0请重新登录";
            Info info = Of(r.Account);
            lock (info)
            {
                List<string> rows = info.Feedback.ConvertAll(f => string.Join(",", f));
                return "1" + (rows.Count == 0 ? "-" : string.Join(";", rows.ToArray()));
            }
        }

        /// <summary>DC_FeedBack_Save text: keeps a question (commas and semicolons would split its record).</summary>
        [Support("DC_FeedBack_Save")]
        static string SaveFeedback(SupportRequest r)
        {
            if (r.Account == null)
                return "0请重新登录";
            string text = r.Param(0).Replace(',', '，').Replace(';', '；').Trim();
            if (text.Length == 0)
                return "0请输入您的问题";
            Info info = Of(r.Account);
            lock (info)
                info.Feedback.Add(new string[] { text, Now(), "-", "-" });
            return "1";
        }
    }
}
