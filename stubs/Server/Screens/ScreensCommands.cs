// Stand-in for the game's servers: the support server's commands of the lobby screens (store and
// recharge through the billing stand-in, month card, tasks, change name);
// the mall's commands and the prizes are in MallCommands.cs.
using System;
using System.Collections.Generic;
using System.Text;
using Server.Hall;
using Server.Support;

namespace Server.Screens
{
    /// <summary>
    /// The billing stand-in: every order is unpaid until a test's own call marks it paid.
    /// </summary>
    public static class Billing
    {
        static readonly HashSet<string> paid = new HashSet<string>();
        static readonly Dictionary<string, int> orders = new Dictionary<string, int>();
        static int nextOrder = 1;

        /// <summary>A new order of an account for a price (yuan); its id.</summary>
        public static string NewOrder(int userId, int price)
        {
            lock (paid)
            {
                string id = "CZ" + userId + "_" + (nextOrder++);
                orders[id] = price;
                return id;
            }
        }

        /// <summary>Only a test calls this: the order counts as paid.</summary>
        public static void MarkPaid(string order)
        {
            lock (paid)
                paid.Add(order);
        }

        public static bool IsPaid(string order)
        {
            lock (paid)
                return paid.Contains(order);
        }

        /// <summary>The orders an account made, oldest first.</summary>
        public static List<string> OrdersOf(int userId)
        {
            lock (paid)
                return new List<string>(orders.Keys).FindAll(o => o.StartsWith("CZ" + userId + "_"));
        }

        /// <summary>The order's price, or -1 for an order that was never made.</summary>
        public static int Price(string order)
        {
            lock (paid)
            {
                int price;
                return orders.TryGetValue(order, out price) ? price : -1;
            }
        }

        /// <summary>A paid order gives its goods once: after this it is no longer paid.</summary>
        public static bool Take(string order)
        {
            lock (paid)
                return paid.Remove(order);
        }
    }

    /// <summary>What the screens keep for each account while the server runs.</summary>
    public class ScreensState
    {
        public int[] TaskState = new int[] { 3, 0 };
        public int MonthCardDays;
        public bool MonthCardTakenToday;
        public readonly List<string[]> Addresses = new List<string[]>();
        public int NextAddressId = 1;

        static readonly Dictionary<int, ScreensState> states = new Dictionary<int, ScreensState>();

        public static ScreensState Of(Account a)
        {
            lock (states)
            {
                ScreensState s;
                if (!states.TryGetValue(a.Id, out s))
                {
                    s = new ScreensState();
                    states[a.Id] = s;
                }
                return s;
            }
        }
    }

    static class ScreensCommands
    {
        /// <summary>Beans per yuan of a bean recharge; diamonds per yuan of a diamond recharge.</summary>
        const int BeansPerYuan = 10000;
        const int DiamondsPerYuan = 10;

        static readonly int[] Prices = new int[] { 6, 30, 98 };

        static readonly string[] TaskTitles = new string[] { "每日登录", "完成3局对局" };
        static readonly int[] TaskRewards = new int[] { 2000, 5000 };
        static readonly int[] TaskMax = new int[] { 1, 3 };

        const int MonthCardPrice = 30;
        const int MonthCardAll = 300000;
        const int MonthCardFirst = 100000;
        const int MonthCardDay = 10000;
        const int MonthCardDays = 30;

        /// <summary>
        /// The recharge lists (RechargeItemList.OnRechargeList): flags (no real-name check, diamonds
        /// on, not iOS, next VIP grade at 100 yuan), then bean and diamond offers, none of them
        /// recommended (the store keys a recommended offer at 0 twice).
        /// </summary>
        static string RechargeLists()
        {
            StringBuilder sb = new StringBuilder("0,1,0,100|");
            for (int i = 0; i < Prices.Length; i++)
            {
                int p = Prices[i];
                sb.Append(string.Join(",", new string[] { "0", p.ToString(), (p * BeansPerYuan).ToString(), (p * BeansPerYuan / 10).ToString(), "0", "0", "10", "0", "0", "0", "0", "", "-1" }));
                sb.Append(i + 1 < Prices.Length ? ";" : "|");
            }
            for (int i = 0; i < Prices.Length; i++)
            {
                int p = Prices[i];
                sb.Append(string.Join(",", new string[] { "1", p.ToString(), "0", "0", (p * DiamondsPerYuan).ToString(), "0", "0", "0", "0", "0", "0", "", "-1" }));
                if (i + 1 < Prices.Length)
                    sb.Append(";");
            }
            return sb.ToString();
        }

        [Support("GetRechargeCommand")]
        static string Recharge(SupportRequest r)
        {
            if (r.Account == null)
                return "0请重新登录";
            return "1" + RechargeLists();
        }

        /// <summary>
        /// The favourable recharge (RechargeItem_Yh): the first recharge gift of 6 yuan, on offer
        /// in the lobby (its package gift) until bought, opening the store's pay type chooser
        /// (step 5). The hall sends it at login (RECHARGEYH).
        /// </summary>
        internal const string FavourableOffer = "1,6,首充礼包,1,1,5";

        /// <summary>The favourable recharge and the recharge lists.</summary>
        [Support("VIPRequest")]
        static string Favourable(SupportRequest r)
        {
            if (r.Account == null)
                return "0请重新登录";
            return "1" + FavourableOffer + "#" + RechargeLists();
        }

        /// <summary>The VIP page asks for the pay link first; the recharge goes through the store.</summary>
        [Support("C_GET_PAY_LINK")]
        static string PayLink(SupportRequest r)
        {
            return r.Account == null ? "0请重新登录" : "1-";
        }

        /// <summary>
        /// Recharges (channel, action, game id, order or price ...): action 8 makes a QR code
        /// order ("x,x,x,order,qr text"); action 0 checks an order: unpaid gives '9', paid gives
        /// the goods once; action 4 is a cancel or fail report. A recharge card (more fields, the
        /// card type first) goes through the billing too and is refused unpaid.
        /// </summary>
        [Support("SendRecharge", "SendRechargeFingerGame")]
        static string SendRecharge(SupportRequest r)
        {
            Account a = r.Account;
            if (a == null)
                return "0请重新登录";
            string action = r.Param(1);
            if (r.Params.Count >= 6)
                return "0充值卡未支付，请确认卡号和密码";
            if (action == "8")
            {
                int price;
                if (!int.TryParse(r.Param(3), out price) || price <= 0)
                    return "0充值金额错误";
                string order = Billing.NewOrder(a.Id, price);
                return "1" + string.Join(",", new string[] { r.Param(0), "8", r.Param(2), order, "weixin://pay/" + order });
            }
            if (action == "4")
                return "1";
            if (action == "0")
            {
                string order = r.Param(3);
                int price = Billing.Price(order);
                if (price < 0)
                    return "0订单不存在";
                if (!Billing.Take(order))
                    return "9订单尚未支付";
                int beans = price * BeansPerYuan;
                r.Server.Accounts.AddMoney(a, beans);
                // UpdatePlayerInforCzSucess: 1 price, 2 store beans, 4 currency (0 beans), 8 amount.
                return "1" + string.Join(",", new string[] { "1", price.ToString(), a.Money.ToString(), "0", "0", "0", "0", "0", beans.ToString(), "0", "0" });
            }
            return "0暂不支持此支付方式";
        }

        /// <summary>A recharge left unconfirmed is checked again: unpaid ones stay unpaid.</summary>
        [Support("CN_SENDCZNOFIFY")]
        static string DelayedOrder(SupportRequest r)
        {
            return Billing.IsPaid(r.Param(3)) ? SendRecharge(new SupportRequest { Command = "SendRecharge", Account = r.Account, Server = r.Server, Params = new List<string> { r.Param(0), "0", r.Param(2), r.Param(3) } }) : "0订单尚未支付";
        }

        /// <summary>
        /// The month card: the card text (VipMonthCard.Parse); "2" takes today's coins, once a day
        /// and only with days left.
        /// </summary>
        [Support("QUERY_VIP_MONTH_CARD")]
        static string MonthCard(SupportRequest r)
        {
            Account a = r.Account;
            if (a == null)
                return "0请重新登录";
            ScreensState s = ScreensState.Of(a);
            if (r.Param(0) == "2")
            {
                if (s.MonthCardDays <= 0)
                    return "0您还没有月卡";
                if (s.MonthCardTakenToday)
                    return "0今日已领取";
                s.MonthCardTakenToday = true;
                r.Server.Accounts.AddMoney(a, MonthCardDay);
            }
            return "1" + string.Join(",", new string[] { MonthCardPrice.ToString(), MonthCardAll.ToString(), MonthCardFirst.ToString(), MonthCardDay.ToString(), MonthCardDays.ToString(), s.MonthCardDays.ToString(), s.MonthCardTakenToday ? MonthCardDay.ToString() : "0" });
        }

        /// <summary>The task list (TaskList.OnTaskList): state 3 may be taken, 4 was taken.</summary>
        [Support("任务中心_请求任务列表")]
        static string Tasks(SupportRequest r)
        {
            if (r.Account == null)
                return "0请重新登录";
            ScreensState s = ScreensState.Of(r.Account);
            List<string> tasks = new List<string>();
            for (int i = 0; i < TaskTitles.Length; i++)
            {
                int state = s.TaskState[i];
                int cur = state >= 3 ? TaskMax[i] : 0;
                tasks.Add(string.Join(",", new string[] { (i + 1).ToString(), "3", state.ToString(), TaskTitles[i], (i + 1).ToString(), "1", cur.ToString(), TaskMax[i].ToString(), "1440", "0", "0", "0", "0" }));
            }
            return "1" + string.Join(";", tasks.ToArray());
        }

        /// <summary>A task's reward: only a finished task not taken yet gives it.</summary>
        [Support("任务中心_请求领取任务")]
        static string TakeTask(SupportRequest r)
        {
            Account a = r.Account;
            if (a == null)
                return "0请重新登录";
            int id;
            if (!int.TryParse(r.Param(0), out id) || id < 1 || id > TaskTitles.Length)
                return "0任务不存在";
            ScreensState s = ScreensState.Of(a);
            lock (s)
            {
                if (s.TaskState[id - 1] == 4)
                    return "0奖励已领取";
                if (s.TaskState[id - 1] != 3)
                    return "0任务尚未完成";
                s.TaskState[id - 1] = 4;
            }
            r.Server.Accounts.AddMoney(a, TaskRewards[id - 1]);
            return "1领取成功，获得" + TaskRewards[id - 1] + "快乐豆";
        }

        static readonly string[] NameFirst = new string[] { "快乐", "幸运", "开心", "逍遥", "无敌" };
        static readonly string[] NameSecond = new string[] { "雀神", "牌王", "小白", "高手", "玩家" };
        static readonly Random NameRandom = new Random();

        /// <summary>Suggested names for the change name page: three free ones, comma separated.</summary>
        [Support("GETRODOMNAME")]
        static string RandomNames(SupportRequest r)
        {
            if (r.Account == null)
                return "0请重新登录";
            List<string> names = new List<string>();
            lock (NameRandom)
            {
                while (names.Count < 3)
                {
                    string name = NameFirst[NameRandom.Next(NameFirst.Length)] + NameSecond[NameRandom.Next(NameSecond.Length)] + NameRandom.Next(10, 100);
                    if (!names.Contains(name) && r.Server.Accounts.FindByName(name) == null)
                        names.Add(name);
                }
            }
            return "1" + string.Join(",", names.ToArray());
        }

        /// <summary>
        /// Changes the player's name (new name twice): 2 to 12 characters, no comma, not taken.
        /// </summary>
        [Support("ClinetReport_ChangePlayerName")]
        static string ChangeName(SupportRequest r)
        {
            Account a = r.Account;
            if (a == null)
                return "0请重新登录";
            string name = r.Param(0).Trim();
            if (name.Length < 2 || name.Length > 12 || name.Contains(","))
                return "0昵称须为2到12个字符";
            if (name != r.Param(1).Trim())
                return "0两次输入的昵称不一致";
            Account other = r.Server.Accounts.FindByName(name);
            if (other != null && other != a)
                return "0该昵称已被使用";
            a.Name = name;
            r.Server.Accounts.Save();
            return "1" + name;
        }
    }
}
