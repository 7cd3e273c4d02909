// Stand-in for the game's servers: the support server's commands of the tasks-and-events screens
// (agent code, user recall) and the friend room hall's (friend rooms, clubs), with what each account keeps for them while the server runs.
using System;
using System.Collections.Generic;
using Server.Hall;
using Server.Support;
using Server.Tables;

namespace Server.Screens
{
    /// <summary>What the events screens keep for each account while the server runs.</summary>
    public class EventsState
    {
        /// <summary>The agent code this account gives out (null: not an agent).</summary>
        public string AgentCode;
        /// <summary>The agent code this account bound (null: none); bound once.</summary>
        public string BoundCode;
        /// <summary>The clubs (their agents' codes) the account is in: binding a code joins its agent's club.</summary>
        public readonly List<string> Clubs = new List<string>();
        /// <summary>Set for a player who has been away: at login he is asked who recalled him.</summary>
        public bool Away;
        /// <summary>The account that recalled this one (0: none).</summary>
        public int RecalledBy;
        /// <summary>The players this account recalled: name and time.</summary>
        public readonly List<string[]> Recalled = new List<string[]>();
        /// <summary>The recall award steps taken.</summary>
        public readonly HashSet<int> RecallTaken = new HashSet<int>();
        /// <summary>How often friends opened the player's shared link; whether its award was taken.</summary>
        public int ShareViews;
        public bool ShareTaken;
        /// <summary>A lucky card draw waits for the player: offered at his next login.</summary>
        public bool LuckCardWaiting;

        static readonly Dictionary<int, EventsState> states = new Dictionary<int, EventsState>();

        public static EventsState Of(Account a)
        {
            lock (states)
            {
                EventsState s;
                if (!states.TryGetValue(a.Id, out s))
                {
                    s = new EventsState();
                    states[a.Id] = s;
                }
                return s;
            }
        }

        /// <summary>The state of account id when it has one (it opened an events screen), else null.</summary>
        public static EventsState Known(int id)
        {
            lock (states)
            {
                EventsState s;
                return states.TryGetValue(id, out s) ? s : null;
            }
        }

        /// <summary>The account whose agent code is code, or null.</summary>
        public static Account AgentOf(Accounts accounts, string code)
        {
            lock (states)
                foreach (KeyValuePair<int, EventsState> kv in states)
                    if (kv.Value.AgentCode == code)
                        return accounts.Get(kv.Key);
            return null;
        }

        /// <summary>Makes the account an agent with a new four-digit code; its code.</summary>
        public static string MakeAgent(Accounts accounts, Account a)
        {
            EventsState s = Of(a);
            lock (states)
            {
                if (s.AgentCode == null)
                {
                    int n = 1000 + states.Count;
                    while (AgentOf(accounts, n.ToString()) != null)
                        n++;
                    s.AgentCode = n.ToString();
                }
                return s.AgentCode;
            }
        }
    }

    /// <summary>
    /// The stand-in's one agent from its start: the account "agent" (password secret12), whose
    /// code 8888 a player can bind on the agent code page.
    /// </summary>
    class StandInAgent : IExtraServer
    {
        public const string Name = "agent";
        public const string Code = "8888";

        public void Start(Program.Host host)
        {
            string error;
            Account a = host.Accounts.FindByName(Name) ?? host.Accounts.Register(Name, "secret12", "代理", "-", "-", string.Empty, out error);
            EventsState.Of(a).AgentCode = Code;
        }

        public void Dispose()
        {
        }
    }

    public static class EventsCommands
    {
        /// <summary>Beans given for binding an agent code.</summary>
        const int BindAward = 2000;

        /// <summary>
        /// The agent code (command 77). No action: the state (FriendYhCode.OnYhCode); "1" code:
        /// looks the agent up; "2" code: binds it, once, for BindAward beans; "3": unbinding is
        /// not allowed in the first days.
        /// </summary>
        [Support("77")]
        static string AgentCode(SupportRequest r)
        {
            Account a = r.Account;
            if (a == null)
                return "0请重新登录";
            EventsState s = EventsState.Of(a);
            string action = r.Param(0), code = r.Param(1).Trim();
            if (action == string.Empty)
                return "1" + string.Join(",", new string[] { s.BoundCode ?? "-", s.AgentCode ?? "-", s.AgentCode != null ? "1" : "0", "1", "-", "5",
                    a.Phone, a.RealName.Length > 0 ? "1" : "0", "0", s.BoundCode != null ? "7" : "0", "0" });
            if (action == "3")
                return s.BoundCode == null ? "0您还没有绑定邀请码" : "0绑定7天内不能解绑";
            if (action != "1" && action != "2")
                return "0暂不支持此功能";
            if (code.Length != 4)
                return "0请输入4位邀请码";
            Account agent = EventsState.AgentOf(r.Server.Accounts, code);
            if (agent == null)
                return "0邀请码不存在";
            if (agent == a)
                return "0不能绑定自己的邀请码";
            if (action == "1")
                return "1" + string.Join(",", new string[] { agent.Name, "1", "1", "-", "1", "-", code });
            lock (s)
            {
                if (s.BoundCode != null)
                    return "0您已绑定邀请码" + s.BoundCode;
                s.BoundCode = code;
                s.Clubs.Add(code);
            }
            r.Server.Accounts.AddMoney(a, BindAward);
            return "1" + code + "," + agent.Name + "," + BindAward;
        }

        static readonly int[] RecallCounts = new int[] { 1, 3, 5, 10 };
        static readonly int[] RecallAwards = new int[] { 2000, 5000, 10000, 20000 };

        /// <summary>
        /// The user recall (move_adAwCi). "0": the page (UserReCall.OnUserReCall, beans);
        /// "5": the players recalled ("name，time;..." or "-"); "1".."4": takes that award step
        /// once, when enough players were recalled; "6" name: a player who has been away names
        /// who recalled him, once, and both count it.
        /// </summary>
        [Support("move_adAwCi")]
        static string Recall(SupportRequest r)
        {
            Account a = r.Account;
            if (a == null)
                return "0请重新登录";
            EventsState s = EventsState.Of(a);
            string action = r.Param(0);
            int step;
            lock (s)
            {
                if (action == "0")
                {
                    List<string> steps = new List<string>();
                    for (int i = 0; i < RecallCounts.Length; i++)
                        steps.Add(RecallCounts[i] + ":" + RecallAwards[i] + ":" + (s.RecallTaken.Contains(i) ? "1" : "0"));
                    return "11," + s.Recalled.Count + "|" + string.Join(";", steps.ToArray());
                }
                if (action == "5")
                {
                    if (s.Recalled.Count == 0)
                        return "1-";
                    List<string> rows = new List<string>();
                    foreach (string[] x in s.Recalled)
                        rows.Add(x[0] + "，" + x[1]);
                    return "1" + string.Join(";", rows.ToArray());
                }
                if (int.TryParse(action, out step) && step >= 1 && step <= RecallCounts.Length)
                {
                    if (s.RecallTaken.Contains(step - 1))
                        return "0奖励已领取";
                    if (s.Recalled.Count < RecallCounts[step - 1])
                        return "0召回人数不足";
                    s.RecallTaken.Add(step - 1);
                }
                else if (action != "6")
                    return "0暂不支持此功能";
            }
            if (action != "6")
            {
                r.Server.Accounts.AddMoney(a, RecallAwards[step - 1]);
                return "11," + RecallAwards[step - 1];
            }
            Account by = r.Server.Accounts.FindByName(r.Param(1).Trim());
            if (by == null)
                return "0该用户不存在";
            if (by == a)
                return "0不能填写自己";
            lock (s)
            {
                if (!s.Away)
                    return "0您不是回归玩家";
                if (s.RecalledBy != 0)
                    return "0您已填写过召回人";
                s.RecalledBy = by.Id;
            }
            EventsState b = EventsState.Of(by);
            lock (b)
                b.Recalled.Add(new string[] { a.Name, DateTime.Now.ToString("yyyy-MM-dd") });
            r.Server.Accounts.AddMoney(a, RecallAwards[0]);
            return "11," + RecallAwards[0];
        }

        const int ShareId = 1;
        const int ShareViewsNeeded = 3;
        const int ShareAward = 5000;

        /// <summary>
        /// The share gift (CMD_SHARE_GIFT): "0" the gift (ShareGift.OnShareGift: the link to share,
        /// views so far and needed, minutes left today, beans); "1" takes the beans once, when
        /// the link was opened often enough.
        /// </summary>
        [Support("CMD_SHARE_GIFT")]
        static string ShareGift(SupportRequest r)
        {
            Account a = r.Account;
            if (a == null)
                return "0请重新登录";
            EventsState s = EventsState.Of(a);
            lock (s)
            {
                if (r.Param(0) == "0")
                    return "1" + string.Join(",", new string[] { "http://127.0.0.1:" + Program.WebPort + "/share?uid=", ShareId.ToString(), "1",
                        s.ShareTaken ? "2" : s.ShareViews >= ShareViewsNeeded ? "1" : "0", Math.Min(s.ShareViews, ShareViewsNeeded).ToString(),
                        ShareViewsNeeded.ToString(), ((int)(DateTime.Today.AddDays(1) - DateTime.Now).TotalMinutes).ToString(), "0", ShareAward.ToString() });
                if (r.Param(0) != "1")
                    return "0暂不支持此功能";
                if (s.ShareTaken)
                    return "0奖励已领取";
                if (s.ShareViews < ShareViewsNeeded)
                    return "0还需" + (ShareViewsNeeded - s.ShareViews) + "位好友打开您分享的链接";
                s.ShareTaken = true;
            }
            r.Server.Accounts.AddMoney(a, ShareAward);
            return "10," + ShareAward;
        }

        /// <summary>A friend opened the link that player uid shared (share sid); false for a link never given out.</summary>
        public static bool ShareViewed(string uid, string sid)
        {
            int id;
            EventsState s = int.TryParse(uid, out id) && sid == ShareId.ToString() ? EventsState.Known(id) : null;
            if (s == null)
                return false;
            lock (s)
                s.ShareViews++;
            return true;
        }

        /// <summary>
        /// At login a player who has been away and named no one yet is asked who recalled him
        /// (MSGBOX msgtype_center_old_user, "1,0": bind the one who invited him, beans).
        /// </summary>
        [HallCommand("LOGGEDIN")]
        static void LoggedIn(HallRequest r)
        {
            EventsState s = EventsState.Of(r.Account);
            if (s.Away && s.RecalledBy == 0)
                r.Conn.Send("MSGBOX", 8, 0, "老玩家回归", string.Empty, string.Empty, "1,0");
            bool draw;
            lock (s)
            {
                draw = s.LuckCardWaiting;
                s.LuckCardWaiting = false;
            }
            if (draw)
                LuckCard(r);
        }

        /// <summary>The ten faces of the lucky card draw: kind (1 beans, 3 nothing) and amount.</summary>
        static readonly int[][] LuckCards = new int[][] { new[] { 1, 500 }, new[] { 1, 1000 }, new[] { 1, 2000 }, new[] { 1, 5000 },
            new[] { 1, 10000 }, new[] { 1, 20000 }, new[] { 3, 0 }, new[] { 3, 0 }, new[] { 1, 800 }, new[] { 1, 3000 } };
        static readonly Random LuckRandom = new Random();

        /// <summary>
        /// A lucky card draw: one of the faces is drawn and given, then the faces in a new order
        /// (LUCKCARD "won id|id,kind,amount;...") and the draw's message box (msgtype_center_lucky_card, won id).
        /// </summary>
        static void LuckCard(HallRequest r)
        {
            int won;
            List<string> faces = new List<string>();
            lock (LuckRandom)
            {
                won = LuckRandom.Next(LuckCards.Length);
                List<int> order = new List<int>();
                for (int i = 0; i < LuckCards.Length; i++)
                    order.Insert(LuckRandom.Next(order.Count + 1), i);
                foreach (int i in order)
                    faces.Add(i + "," + LuckCards[i][0] + "," + LuckCards[i][1]);
            }
            if (LuckCards[won][0] == 1)
            {
                r.Hall.Accounts.AddMoney(r.Account, LuckCards[won][1]);
                r.Hall.PushMoney(r.Account);
            }
            r.Conn.Send("LUCKCARD", won + "|" + string.Join(";", faces.ToArray()));
            r.Conn.Send("MSGBOX", 6, 0, "幸运翻牌", won.ToString(), string.Empty, "-");
        }
    }
}

namespace Server.Hall
{
    /// <summary>
    /// The friend room hall's requests of the events screens: the player's friend rooms, the
    /// banner, and his friend clubs (an agent's club, joined by binding the agent's code).
    /// </summary>
    static class FriendHallCommands
    {
        /// <summary>FROOMS: the friend rooms the player made (FriendRoomObj.Parse, '|' between), no banner.</summary>
        [HallCommand("FROOMS")]
        static void FriendRooms(HallRequest r)
        {
            List<string> rooms = new List<string>();
            foreach (FriendRoom fr in r.Hall.FriendRoomsOf(r.Account))
            {
                GameInfo g = r.Hall.Rooms.GetGame(fr.GameId);
                rooms.Add(string.Join(",", new string[] { fr.Number, fr.GameId, g != null ? g.Name : fr.GameId, "0", fr.PartsDone.ToString(),
                    fr.MaxParts.ToString(), "0", (g != null ? g.Sites : 4).ToString(), fr.Difen.ToString(), fr.CostWay.ToString(), fr.Cost.ToString(),
                    fr.NoDaoju ? "1" : "0", fr.ReqMobile ? "1" : "0", fr.Club.ToString(), fr.PlayWays.Replace(',', ':'), fr.OwnerId.ToString(), r.Account.Name, "", "", "" }));
            }
            r.Conn.Send("FADBAN", "-");
            r.Conn.Send("FROOMS", string.Join("|", rooms.ToArray()));
        }

        /// <summary>FCLUBS type: the clubs the player is in ("id,name,owner,image;...").</summary>
        [HallCommand("FCLUBS")]
        static void Clubs(HallRequest r)
        {
            SendClubs(r, r.Field(1));
        }

        /// <summary>FCLUBEXIT club: leaves the club, then the list again (type 2).</summary>
        [HallCommand("FCLUBEXIT")]
        static void ExitClub(HallRequest r)
        {
            Screens.EventsState s = Screens.EventsState.Of(r.Account);
            lock (s)
                if (!s.Clubs.Remove(r.Field(1)))
                {
                    r.Conn.Send("MSGBOX", 0, 0, "提示", "您不在该圈子中", string.Empty, "-");
                    return;
                }
            SendClubs(r, "2");
        }

        static void SendClubs(HallRequest r, string type)
        {
            Screens.EventsState s = Screens.EventsState.Of(r.Account);
            List<string> clubs = new List<string>();
            lock (s)
                foreach (string code in s.Clubs)
                {
                    Account agent = Screens.EventsState.AgentOf(r.Hall.Accounts, code);
                    clubs.Add(code + "," + agent.Name + "的圈子," + agent.Name + ",-");
                }
            r.Conn.Send("FCLUBS", type, string.Join(";", clubs.ToArray()));
        }
    }
}
