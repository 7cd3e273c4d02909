// Stand-in for the game's servers: the support server's backpack commands (the goods each player
// holds, and using a treasure box for beans or diamonds).
using System;
using System.Collections.Generic;
using Server.Hall;
using Server.Support;

namespace Server.Screens
{
    static class BackPackCommands
    {
        /// <summary>The treasure box (the client's goods index 3): opened for beans or diamonds.</summary>
        const int Box = 3;
        const int BoxBeans = 80000;
        const int BoxDiamonds = 5;

        /// <summary>Goods held by each account (goods index to count); a new player holds two boxes.</summary>
        static readonly Dictionary<int, SortedDictionary<int, int>> held = new Dictionary<int, SortedDictionary<int, int>>();

        static SortedDictionary<int, int> Of(Account a)
        {
            SortedDictionary<int, int> goods;
            if (!held.TryGetValue(a.Id, out goods))
                held[a.Id] = goods = new SortedDictionary<int, int> { { Box, 2 } };
            return goods;
        }

        /// <summary>
        /// The backpack (UserBoxGoods.Parse): index,count,lot 1 count,date,lot 2 count,date,bean
        /// price,diamond price,group,use,buy,send,exchange,log; goods separated by ';'.
        /// </summary>
        [Support("GETUsItemList", "SUPPORT_REFRESH")]
        static string List(SupportRequest r)
        {
            if (r.Account == null)
                return "0请重新登录";
            List<string> rows = new List<string>();
            lock (held)
                foreach (KeyValuePair<int, int> g in Of(r.Account))
                    rows.Add(string.Join(",", new string[] { g.Key.ToString(), g.Value.ToString(), g.Value.ToString(), "-", "0", "-", "0", "0", "1", g.Key == Box ? "1" : "0", "0", "0", "0", "0" }));
            return "1" + string.Join(";", rows.ToArray());
        }

        /// <summary>
        /// Backpack actions (action, goods, count, ...): "1" uses goods; a box gives beans when
        /// the player picked them (sent as "1"), else diamonds. The answer: goods, count, kind,
        /// diamonds, beans.
        /// </summary>
        [Support("SUPPORT_USEBOX")]
        static string Use(SupportRequest r)
        {
            Account a = r.Account;
            if (a == null)
                return "0请重新登录";
            if (r.Param(0) != "1" || r.Param(1) != Box.ToString())
                return "0该道具暂不能这样使用";
            lock (held)
            {
                SortedDictionary<int, int> goods = Of(a);
                int count;
                if (!goods.TryGetValue(Box, out count) || count < 1)
                    return "0您没有宝箱";
                if (count == 1)
                    goods.Remove(Box);
                else
                    goods[Box] = count - 1;
            }
            bool beans = r.Param(3) == "1";
            if (beans)
                r.Server.Accounts.AddMoney(a, BoxBeans);
            else
            {
                a.Diamond += BoxDiamonds;
                r.Server.Accounts.Save();
            }
            r.Server.Hall.PushMoney(a);
            return "1" + string.Join(",", new string[] { Box.ToString(), "1", r.Param(3), beans ? "0" : BoxDiamonds.ToString(), beans ? BoxBeans.ToString() : "0" });
        }
    }
}
