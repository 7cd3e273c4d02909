// Stand-in for the game's servers: the support server's safe box commands (beans kept apart from
// the player's money, taken out with the box password once one is set).
using System;
using System.Collections.Generic;
using Server.Hall;
using Server.Support;

namespace Server.Screens
{
    static class SafeBoxCommands
    {
        class Box
        {
            public int Money;
            public int Crabs;
            public string Password;
        }

        static readonly Dictionary<int, Box> boxes = new Dictionary<int, Box>();

        static Box Of(Account a)
        {
            lock (boxes)
            {
                Box b;
                if (!boxes.TryGetValue(a.Id, out b))
                    boxes[a.Id] = b = new Box();
                return b;
            }
        }

        /// <summary>0 carried beans, 1 carried crabs, 2 beans in the box, 3 crabs in the box, 4 unused, 5 password set.</summary>
        static string Info(Account a, Box b)
        {
            return string.Join(",", new string[] { a.Money.ToString(), "0", b.Money.ToString(), b.Crabs.ToString(), "0", b.Password != null ? "1" : "0" });
        }

        [Support("User_Bank_Main", "User_Bank_Set_Main")]
        static string Main(SupportRequest r)
        {
            if (r.Account == null)
                return "0请重新登录";
            return "1" + Info(r.Account, Of(r.Account));
        }

        /// <summary>Puts beans in the box: a whole positive amount, at most what the player carries.</summary>
        [Support("User_Bank_Save_Money")]
        static string Save(SupportRequest r)
        {
            Account a = r.Account;
            if (a == null)
                return "0请重新登录";
            int amount;
            if (!int.TryParse(r.Param(0), out amount) || amount <= 0)
                return "0请输入正确的存入数量";
            Box b = Of(a);
            lock (b)
            {
                if (amount > a.Money)
                    return "0携带的快乐豆不足";
                r.Server.Accounts.AddMoney(a, -amount);
                b.Money += amount;
            }
            r.Server.Hall.PushMoney(a);
            return "1" + Info(a, b);
        }

        /// <summary>Takes beans out (amount, password): the password must match once one is set.</summary>
        [Support("User_Bank_Get_Money")]
        static string Take(SupportRequest r)
        {
            Account a = r.Account;
            if (a == null)
                return "0请重新登录";
            int amount;
            if (!int.TryParse(r.Param(0), out amount) || amount <= 0)
                return "0请输入正确的取出数量";
            Box b = Of(a);
            lock (b)
            {
                if (b.Password != null && b.Password != r.Param(1))
                    return "0保险柜密码错误";
                if (amount > b.Money)
                    return "0保险柜中的快乐豆不足";
                b.Money -= amount;
                r.Server.Accounts.AddMoney(a, amount);
            }
            r.Server.Hall.PushMoney(a);
            return "1" + Info(a, b);
        }

        /// <summary>Sets the box password the first time: 6 digits.</summary>
        [Support("User_Bank_Set_SetBankPsw")]
        static string SetPassword(SupportRequest r)
        {
            Account a = r.Account;
            if (a == null)
                return "0请重新登录";
            string pw = r.Param(0);
            if (pw.Length != 6)
                return "0密码须为6位数字";
            foreach (char c in pw)
                if (c < '0' || c > '9')
                    return "0密码须为6位数字";
            Box b = Of(a);
            lock (b)
            {
                if (b.Password != null)
                    return "0已设置过保险柜密码";
                b.Password = pw;
            }
            return "1保险柜密码设置成功";
        }
    }
}
