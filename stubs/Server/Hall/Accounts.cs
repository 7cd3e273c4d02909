// Stand-in for the game's servers: the accounts the login server keeps (in memory, and in a
// file when one is given: one account a line, fields separated by tabs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Server.Hall
{
    public class Account
    {
        public int Id;
        public string Name = string.Empty;
        public string Md5Psw = string.Empty;
        public int Sex;
        public int Head;
        public int Money;
        public int Diamond;
        public int RedDiamond;
        public int Vip;
        public int LpTicket;
        public string Machine = string.Empty;
        public string OpenId = string.Empty;
        public string WxImage = string.Empty;
        public string Phone = string.Empty;
        public string RealName = string.Empty;
        public string IdCard = string.Empty;
        public bool Guest;

        internal string ToLine()
        {
            return string.Join("\t", new string[] { Id.ToString(), Name, Md5Psw, Sex.ToString(), Head.ToString(),
                Money.ToString(), Diamond.ToString(), RedDiamond.ToString(), Vip.ToString(), LpTicket.ToString(),
                Machine, OpenId, WxImage, Phone, RealName, IdCard, Guest ? "1" : "0" });
        }

        internal static Account FromLine(string line)
        {
            string[] f = line.Split('\t');
            Account a = new Account();
            a.Id = int.Parse(f[0]); a.Name = f[1]; a.Md5Psw = f[2]; a.Sex = int.Parse(f[3]); a.Head = int.Parse(f[4]);
            a.Money = int.Parse(f[5]); a.Diamond = int.Parse(f[6]); a.RedDiamond = int.Parse(f[7]); a.Vip = int.Parse(f[8]);
            a.LpTicket = int.Parse(f[9]); a.Machine = f[10]; a.OpenId = f[11]; a.WxImage = f[12]; a.Phone = f[13];
            a.RealName = f[14]; a.IdCard = f[15]; a.Guest = f[16] == "1";
            return a;
        }
    }

    /// <summary>All accounts, looked up by id, name, machine code (guests) or WeChat openid.</summary>
    public class Accounts
    {
        public const int StartMoney = 20000;
        public const int StartDiamond = 10;

        readonly Dictionary<int, Account> byId = new Dictionary<int, Account>();
        readonly string file;
        int nextId = 100001;

        public Accounts(string file)
        {
            this.file = file;
            if (file != null && File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
                {
                    if (line.Length == 0)
                        continue;
                    Account a = Account.FromLine(line);
                    byId[a.Id] = a;
                    nextId = Math.Max(nextId, a.Id + 1);
                }
            }
        }

        public static string Md5(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder sb = new StringBuilder(32);
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty)))
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }

        public Account Get(int id)
        {
            lock (byId)
            {
                Account a;
                return byId.TryGetValue(id, out a) ? a : null;
            }
        }

        public Account FindByName(string name)
        {
            lock (byId)
            {
                foreach (Account a in byId.Values)
                    if (string.Equals(a.Name, name, StringComparison.Ordinal))
                        return a;
                return null;
            }
        }

        public Account FindByPhone(string phone)
        {
            return string.IsNullOrEmpty(phone) ? null : Find(a => a.Phone == phone);
        }

        public void SetPassword(Account a, string psw)
        {
            lock (byId)
                a.Md5Psw = Md5(psw);
            Save();
        }

        Account Find(Predicate<Account> match)
        {
            lock (byId)
            {
                foreach (Account a in byId.Values)
                    if (match(a))
                        return a;
                return null;
            }
        }

        Account Add(Account a)
        {
            lock (byId)
            {
                a.Id = nextId++;
                a.Money = StartMoney;
                a.Diamond = StartDiamond;
                byId[a.Id] = a;
            }
            Save();
            return a;
        }

        /// <summary>
        /// Makes an account. Returns null and a reason when the name is empty, taken or the
        /// password is shorter than 6.
        /// </summary>
        public Account Register(string name, string psw, string realName, string idCard, string phone, string machine, out string error)
        {
            error = null;
            if (string.IsNullOrEmpty(name) || name.Trim().Length == 0)
                error = "账号不能为空";
            else if (FindByName(name) != null)
                error = "账号已存在";
            else if (psw == null || psw.Length < 6)
                error = "密码至少6位";
            if (error != null)
                return null;
            Account a = new Account { Name = name, Md5Psw = Md5(psw), RealName = realName ?? string.Empty, IdCard = idCard ?? string.Empty,
                Phone = phone == "-" ? string.Empty : phone ?? string.Empty, Machine = machine ?? string.Empty };
            return Add(a);
        }

        /// <summary>The guest account of a device, made at its first fast login.</summary>
        public Account Guest(string machine)
        {
            Account a = Find(x => x.Guest && x.Machine == machine && machine.Length > 0);
            if (a != null)
                return a;
            a = Add(new Account { Guest = true, Machine = machine ?? string.Empty, Md5Psw = Md5(Guid.NewGuid().ToString()) });
            a.Name = "游客" + a.Id;
            Save();
            return a;
        }

        /// <summary>The account of a WeChat (or QQ) openid, made at its first login.</summary>
        public Account ByOpenId(string openid, string nick, string image, int sex)
        {
            Account a = Find(x => x.OpenId == openid);
            if (a != null)
                return a;
            a = Add(new Account { OpenId = openid, WxImage = image ?? string.Empty, Sex = sex, Md5Psw = Md5(Guid.NewGuid().ToString()) });
            a.Name = string.IsNullOrEmpty(nick) ? "玩家" + a.Id : nick;
            Save();
            return a;
        }

        /// <summary>True when psw is the password or its MD5 (a remembered password is sent as MD5).</summary>
        public static bool CheckPassword(Account a, string psw)
        {
            if (psw == null)
                return false;
            return a.Md5Psw == Md5(psw) || string.Equals(a.Md5Psw, psw, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Adds delta to the account's money (not below 0) and saves.</summary>
        public void AddMoney(Account a, int delta)
        {
            lock (byId)
                a.Money = Math.Max(0, a.Money + delta);
            Save();
        }

        public void Save()
        {
            if (file == null)
                return;
            List<string> lines = new List<string>();
            lock (byId)
                foreach (Account a in byId.Values)
                    lines.Add(a.ToLine());
            File.WriteAllLines(file, lines.ToArray(), Encoding.UTF8);
        }
    }
}
