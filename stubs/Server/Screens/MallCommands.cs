// Stand-in for the game's servers: the support server's mall commands: the goods (list, details,
// stock), the player's receiving addresses, exchanges paid with the player's points (lottery
// tickets), beans or a prize the player holds, and the orders they make.
using System;
using System.Collections.Generic;
using Server.Hall;
using Server.Support;

namespace Server.Screens
{
    static class MallCommands
    {
        class Goods
        {
            public string Id, Name, Note;
            /// <summary>The list's type: under 10 priced in points, 10 and above in beans (2, 12: recommended).</summary>
            public int Type;
            /// <summary>How it is delivered (the client's PrizeVirtual): 1 sent to an address.</summary>
            public string Style;
            public int Price, Stock, Sold;
        }

        static readonly List<Goods> goods = new List<Goods>
        {
            new Goods { Id = "1", Name = "保温杯", Note = "不锈钢保温杯一个，包邮到家", Type = 12, Style = "1", Price = 5000, Stock = 20 },
            new Goods { Id = "2", Name = "雨伞", Note = "晴雨两用伞一把，包邮到家", Type = 2, Style = "1", Price = 300, Stock = 10 },
        };

        /// <summary>Orders of each account, newest first: id, number, goods id, name, price, count, time, state, channel, icon.</summary>
        static readonly Dictionary<int, List<string[]>> orders = new Dictionary<int, List<string[]>>();
        static int nextOrder = 1;

        /// <summary>
        /// Prizes each account holds (AwardItem.Parse fields: id, type, title, icon, icon type,
        /// icon version, got, match, match start, ranking, goods, shop, seconds left, phone
        /// needed, share count, share max); a new player holds a welcome prize, the umbrella.
        /// </summary>
        static readonly Dictionary<int, List<string[]>> prizes = new Dictionary<int, List<string[]>>();
        static int nextPrize = 1;

        static List<string[]> PrizesOf(Account a)
        {
            List<string[]> list;
            if (!prizes.TryGetValue(a.Id, out list))
                prizes[a.Id] = list = new List<string[]> { new string[] { (nextPrize++).ToString(), "2", "新手奖励：雨伞", "2", "0", "1",
                    DateTime.Now.ToString("yyyy-MM-dd"), "", "", "0", "2", "0", (7 * 86400).ToString(), "0", "0", "0" } };
            return list;
        }

        /// <summary>The prize (by id, or any when id is null) the account holds for the goods, or null.</summary>
        static string[] PrizeFor(Account a, string goodsId, string id)
        {
            return PrizesOf(a).Find(p => p[10] == goodsId && (id == null || p[0] == id));
        }

        /// <summary>The player's prizes (AwardList.OnAwardList): the share page and its award, then the prizes.</summary>
        [Support("AVAILIABLEACTIVITYLISTS")]
        static string Awards(SupportRequest r)
        {
            if (r.Account == null)
                return "0请重新登录";
            List<string> rows = new List<string>();
            lock (goods)
                foreach (string[] p in PrizesOf(r.Account))
                    rows.Add(string.Join(",", p));
            return "1-,0|" + string.Join(";", rows.ToArray());
        }

        static Goods Find(string id)
        {
            return goods.Find(g => g.Id == id);
        }

        static List<string[]> OrdersOf(Account a)
        {
            List<string[]> list;
            if (!orders.TryGetValue(a.Id, out list))
                orders[a.Id] = list = new List<string[]>();
            return list;
        }

        /// <summary>
        /// The goods list (category, sorting, page): "category;sorting;pages;page;goods;..." with
        /// a goods as id,name,price,type,icon ("-": none),praise.
        /// </summary>
        [Support("CMD_MALL_LIST")]
        static string List(SupportRequest r)
        {
            if (r.Account == null)
                return "0请重新登录";
            List<string> rows = new List<string>();
            lock (goods)
                foreach (Goods g in goods)
                    rows.Add(string.Join(",", new string[] { g.Id, g.Name, g.Price.ToString(), g.Type.ToString(), "-", "0" }));
            return "1" + r.Param(0) + ";" + r.Param(1) + ";1;1;" + string.Join(";", rows.ToArray());
        }

        /// <summary>
        /// A goods' details (GAMallProxy.GetGoods_DetailCallBack; a prize's goods asked for by
        /// GAGetTherewardsCmd as the nameless command 30): 23 fields, stock at 9, delivery at 14.
        /// </summary>
        [Support("CMD_MALL_DETAIL", "30")]
        static string Detail(SupportRequest r)
        {
            if (r.Account == null)
                return "0请重新登录";
            lock (goods)
            {
                Goods g = Find(r.Param(0));
                if (g == null)
                    return "0商品已下架";
                return "1" + string.Join(",", new string[] { g.Id, g.Name, g.Price.ToString(), g.Type.ToString(), "0", "0", "0", "0",
                    g.Sold.ToString(), g.Stock.ToString(), "0", "0", "0", "0", g.Style, g.Note, "-", "0", "0", "0", "0", "0", "0" });
            }
        }

        /// <summary>
        /// Asks to exchange (goods, delivery, price, count, input): the stock and the player's
        /// points or beans must cover it. The answer names the player's first address ("0":
        /// none yet), where the order will go.
        /// </summary>
        [Support("CMD_MALL_EXCHANGE")]
        static string Exchange(SupportRequest r)
        {
            Account a = r.Account;
            if (a == null)
                return "0请重新登录";
            int count;
            string error = Check(a, r.Param(0), r.Param(3), null, out count);
            if (error != null)
                return "0" + error;
            ScreensState s = ScreensState.Of(a);
            string address;
            lock (s)
                address = s.Addresses.Count > 0 ? s.Addresses[0][0] : "0";
            Goods g = Find(r.Param(0));
            return "1" + string.Join(";", new string[] { g.Id, g.Style, g.Price.ToString(), count.ToString(), "0", address });
        }

        /// <summary>
        /// Why the account can't take count of the goods now, or null; a prize it holds for
        /// the goods (that prize, or any when prizeId is null) pays for them.
        /// </summary>
        static string Check(Account a, string id, string num, string prizeId, out int count)
        {
            Goods g;
            lock (goods)
                g = Find(id);
            if (!int.TryParse(num, out count) || count < 1)
                return "兑换数量错误";
            if (g == null)
                return "商品已下架";
            if (g.Stock < count)
                return "库存不足";
            int price = g.Price * count;
            if (PrizeFor(a, g.Id, prizeId) != null)
                return null;
            if (g.Type >= 10 ? a.Money < price : a.LpTicket < price)
                return g.Type >= 10 ? "快乐豆不足" : "奖券不足";
            return null;
        }

        /// <summary>
        /// The order (goods, delivery, price or the prize paying for it, count, address id, name,
        /// phone, address): the prize, or else the points or beans, are taken, the stock goes
        /// down and the order is kept. The answer: goods, delivery, order number, spent, points
        /// left, beans left.
        /// </summary>
        [Support("CMD_MALL_PRECHECK")]
        static string Order(SupportRequest r)
        {
            Account a = r.Account;
            if (a == null)
                return "0请重新登录";
            ScreensState s = ScreensState.Of(a);
            lock (s)
                if (!s.Addresses.Exists(x => x[0] == r.Param(4)))
                    return "0请选择收货地址";
            Goods g;
            string[] order, prize;
            int count;
            lock (goods)
            {
                string error = Check(a, r.Param(0), r.Param(3), r.Param(2), out count);
                if (error != null)
                    return "0" + error;
                g = Find(r.Param(0));
                prize = PrizeFor(a, g.Id, r.Param(2));
                if (prize != null)
                    PrizesOf(a).Remove(prize);
                g.Stock -= count;
                g.Sold += count;
                order = new string[] { (nextOrder++).ToString(), DateTime.Now.ToString("yyyyMMddHHmmss") + a.Id, g.Id, g.Name,
                    prize != null ? "0" : (g.Price * count).ToString(), count.ToString(), DateTime.Now.ToString("yyyy-MM-dd HH:mm"), "0", "0", "0" };
                OrdersOf(a).Insert(0, order);
            }
            if (prize == null && g.Type >= 10)
            {
                r.Server.Accounts.AddMoney(a, -g.Price * count);
                r.Server.Hall.PushMoney(a);
            }
            else if (prize == null)
            {
                a.LpTicket -= g.Price * count;
                r.Server.Accounts.Save();
            }
            return "1" + string.Join(",", new string[] { g.Id, g.Style, order[1], order[4], a.LpTicket.ToString(), a.Money.ToString() });
        }

        [Support("CMD_MALL_ORDER_LIST")]
        static string Orders(SupportRequest r)
        {
            if (r.Account == null)
                return "0请重新登录";
            lock (goods)
            {
                List<string> rows = new List<string>();
                foreach (string[] o in OrdersOf(r.Account))
                    rows.Add(string.Join(",", o));
                return "1" + (rows.Count == 0 ? "-" : string.Join(";", rows.ToArray()));
            }
        }

        /// <summary>An order's delivery: order id, courier, tracking number, note (not sent yet).</summary>
        [Support("CMD_MALL_EXPRESS_INFO")]
        static string Express(SupportRequest r)
        {
            if (r.Account == null)
                return "0请重新登录";
            lock (goods)
                if (!OrdersOf(r.Account).Exists(o => o[0] == r.Param(0)))
                    return "0订单不存在";
            return "1" + r.Param(0) + ";-;-;等待发货";
        }

        [Support("CMD_MALL_ADDRESS_LIST")]
        static string AddressList(SupportRequest r)
        {
            if (r.Account == null)
                return "0请重新登录";
            ScreensState s = ScreensState.Of(r.Account);
            lock (s)
            {
                if (s.Addresses.Count == 0)
                    return "1-";
                List<string> rows = new List<string>();
                foreach (string[] addr in s.Addresses)
                    rows.Add(string.Join(",", addr));
                return "1" + string.Join(";", rows.ToArray());
            }
        }

        /// <summary>
        /// Saves an address (id "0": a new one, answered with its id): name, an 11 digit phone,
        /// province, city, area and street are needed; at most 6 addresses.
        /// </summary>
        [Support("CMD_MALL_ADDRSET_MODIFY")]
        static string SaveAddress(SupportRequest r)
        {
            if (r.Account == null)
                return "0请重新登录";
            string[] addr = new string[7];
            for (int i = 0; i < 7; i++)
                addr[i] = r.Param(i).Replace(",", " ").Replace(";", " ").Trim();
            if (addr[5].Length == 0 || addr[4].Length == 0 || addr[1].Length == 0 || addr[2].Length == 0 || addr[3].Length == 0)
                return "0收货信息不完整";
            if (addr[6].Length != 11 || !IsDigits(addr[6]))
                return "0手机号码格式错误";
            ScreensState s = ScreensState.Of(r.Account);
            lock (s)
            {
                if (addr[0] == "0")
                {
                    if (s.Addresses.Count >= 6)
                        return "0最多保存6个收货地址";
                    addr[0] = (s.NextAddressId++).ToString();
                    s.Addresses.Insert(0, addr);
                    return "1" + addr[0];
                }
                int index = s.Addresses.FindIndex(x => x[0] == addr[0]);
                if (index < 0)
                    return "0地址不存在";
                s.Addresses[index] = addr;
                return "1" + addr[0];
            }
        }

        [Support("CMD_MALL_ADDRSET_DELETE")]
        static string DeleteAddress(SupportRequest r)
        {
            if (r.Account == null)
                return "0请重新登录";
            ScreensState s = ScreensState.Of(r.Account);
            lock (s)
            {
                int removed = s.Addresses.RemoveAll(x => x[0] == r.Param(0));
                return removed > 0 ? "1" + r.Param(0) : "0地址不存在";
            }
        }

        static bool IsDigits(string text)
        {
            foreach (char c in text)
                if (c < '0' || c > '9')
                    return false;
            return true;
        }
    }
}
