// Stand-in for the game's servers: the support server's commands of the account screens (bind and
// unbind a phone with a code, the code to change the password, ID verification, head portrait,
// home town). No SMS is sent: the codes stay in AccountState.
using System;
using System.Collections.Generic;
using Server.Hall;
using Server.Net;
using Server.Support;

namespace Server.AccountScreens
{
    /// <summary>The binding codes sent and the home towns set, per account, while the server runs.</summary>
    public static class AccountState
    {
        /// <summary>A code sent to a phone for an account (to bind it or to unbind it).</summary>
        public class SentCode
        {
            public string Phone;
            public string Code;
        }

        static readonly Dictionary<int, SentCode> codes = new Dictionary<int, SentCode>();
        static readonly Dictionary<int, string> towns = new Dictionary<int, string>();
        static readonly Random rnd = new Random();

        /// <summary>Makes a four-digit code (the binding page takes four) for the account and phone and "sends" it (writes it to the log).</summary>
        public static string Send(Account a, string phone)
        {
            SentCode c;
            lock (codes)
            {
                // A code asked for again for the same phone is sent again unchanged.
                if (!codes.TryGetValue(a.Id, out c) || c.Phone != phone)
                {
                    c = new SentCode { Phone = phone, Code = rnd.Next(1000, 10000).ToString() };
                    codes[a.Id] = c;
                }
            }
            Log.Write("SMS to " + phone + " (" + a.Name + "): code " + c.Code);
            return c.Code;
        }

        /// <summary>The code last sent for the account, or null.</summary>
        public static SentCode Sent(int userId)
        {
            lock (codes)
            {
                SentCode c;
                return codes.TryGetValue(userId, out c) ? c : null;
            }
        }

        /// <summary>True (and the code is used up) when code was sent for this account and phone.</summary>
        public static bool Take(Account a, string phone, string code)
        {
            lock (codes)
            {
                SentCode c;
                if (!codes.TryGetValue(a.Id, out c) || c.Phone != phone || c.Code != code)
                    return false;
                codes.Remove(a.Id);
                return true;
            }
        }

        /// <summary>The home town an account set ("-" when none).</summary>
        public static string TownOf(Account a)
        {
            lock (towns)
            {
                string t;
                return towns.TryGetValue(a.Id, out t) ? t : "-";
            }
        }

        public static void SetTown(Account a, string town)
        {
            lock (towns)
                towns[a.Id] = town;
        }
    }

    static class AccountScreensCommands
    {
        static bool IsPhone(string phone)
        {
            if (phone.Length != 11 || phone[0] != '1')
                return false;
            foreach (char c in phone)
                if (c < '0' || c > '9')
                    return false;
            return true;
        }

        static bool HasPhone(Account a)
        {
            return a.Phone.Length > 0 && a.Phone != "-";
        }

        /// <summary>
        /// SetMobile step,phone,code: the binding page's steps. Step "0": a free number gets a
        /// code ("2" + phone), a number bound to another account gets the take-over notice ("0" +
        /// text); step "1": the check before taking it over ("1" + text); step "2": the code.
        /// </summary>
        [Support("SetMobile")]
        static string SetMobile(SupportRequest r)
        {
            Account a = r.Account;
            if (a == null)
                return "0请重新登录";
            string step = r.Param(0), phone = r.Param(1).Trim();
            if (!IsPhone(phone))
                return "0手机号码格式错误";
            if (HasPhone(a))
                return "0您已绑定手机";
            Account other = r.Server.Accounts.FindByPhone(phone);
            if (step == "0" && other != null && other != a)
                return "10该手机号已绑定账号" + other.Name + "，继续将解除原账号的绑定";
            if (step == "1")
                return "11绑定后原账号将无法使用此手机号找回密码";
            AccountState.Send(a, phone);
            return "12" + phone;
        }

        /// <summary>ClinetReport_SMS "3",phone,code: binds the phone; "3,phone,id,name,reward".</summary>
        [Support("ClinetReport_SMS")]
        static string Bind(SupportRequest r)
        {
            Account a = r.Account;
            if (a == null)
                return "0请重新登录";
            string phone = r.Param(1).Trim();
            if (!AccountState.Take(a, phone, r.Param(2).Trim()))
                return "0验证码错误";
            Account other = r.Server.Accounts.FindByPhone(phone);
            if (other != null && other != a)
                other.Phone = string.Empty;
            a.Phone = phone;
            r.Server.Accounts.Save();
            return "1" + string.Join(",", new string[] { "3", phone, a.Id.ToString(), a.Name, "0" });
        }

        /// <summary>UNBINDINGPHONE "0",phone: sends a code to the bound phone; "1" + phone.</summary>
        [Support("UNBINDINGPHONE")]
        static string UnbindCode(SupportRequest r)
        {
            Account a = r.Account;
            if (a == null)
                return "0请重新登录";
            if (!HasPhone(a) || a.Phone != r.Param(1).Trim())
                return "0您还未绑定此手机";
            AccountState.Send(a, a.Phone);
            return "1" + a.Phone;
        }

        /// <summary>UnbundlePhone "1",phone,code: unbinds the phone; "1,-" (the phone left).</summary>
        [Support("UnbundlePhone")]
        static string Unbind(SupportRequest r)
        {
            Account a = r.Account;
            if (a == null)
                return "0请重新登录";
            if (!HasPhone(a) || !AccountState.Take(a, a.Phone, r.Param(2).Trim()) || a.Phone != r.Param(1).Trim())
                return "0验证码错误";
            a.Phone = string.Empty;
            r.Server.Accounts.Save();
            return "11,-";
        }

        /// <summary>CMD_SUB_SUPPORTFINDPASSWORDCODE: a code to the bound phone for changing the password.</summary>
        [Support("CMD_SUB_SUPPORTFINDPASSWORDCODE")]
        static string PasswordCode(SupportRequest r)
        {
            Account a = r.Account;
            if (a == null)
                return "0请重新登录";
            if (!HasPhone(a))
                return "0该账号未绑定手机";
            r.Server.SendPhoneCode(a);
            return "1ok";
        }

        /// <summary>
        /// OrDerIdentityapproval name,id: the real name (2 or more characters) and an 18 character
        /// ID card number whose check character matches; once only. "name,id".
        /// </summary>
        [Support("OrDerIdentityapproval")]
        static string Identity(SupportRequest r)
        {
            Account a = r.Account;
            if (a == null)
                return "0请重新登录";
            string name = r.Param(0).Trim(), id = r.Param(1).Trim().ToUpperInvariant();
            if (a.IdCard.Length > 0 && a.IdCard != "-")
                return "0您已完成实名认证";
            if (name.Length < 2 || name.Contains(","))
                return "0请输入真实姓名";
            if (!IsIdCard(id))
                return "0身份证号码错误";
            a.RealName = name;
            a.IdCard = id;
            r.Server.Accounts.Save();
            return "1" + name + "," + id;
        }

        static bool IsIdCard(string id)
        {
            if (id.Length != 18)
                return false;
            int[] w = { 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4, 2 };
            int sum = 0;
            for (int i = 0; i < 17; i++)
            {
                if (id[i] < '0' || id[i] > '9')
                    return false;
                sum += (id[i] - '0') * w[i];
            }
            return "10X98765432"[sum % 11] == id[17];
        }

        /// <summary>C2S_SaveHeadImage headid: a built-in head ("0" and 8 digits) becomes the account's head.</summary>
        [Support("C2S_SaveHeadImage")]
        static string SaveHead(SupportRequest r)
        {
            Account a = r.Account;
            if (a == null)
                return "0请重新登录";
            string id = r.Param(0).Trim();
            int head;
            if (id.Length != 9 || id[0] != '0' || !int.TryParse(id, out head) || head <= 0)
                return "0头像不存在";
            a.Head = head;
            r.Server.Accounts.Save();
            return "1" + id;
        }

        /// <summary>EditProvinceCity province,city,cityId,name: sets the home town shown as name.</summary>
        [Support("EditProvinceCity")]
        static string SetTown(SupportRequest r)
        {
            Account a = r.Account;
            if (a == null)
                return "0请重新登录";
            int province;
            string name = r.Param(3).Trim();
            if (!int.TryParse(r.Param(0), out province) || province <= 0 || name.Length == 0 || name.Contains(","))
                return "0请选择所在地";
            AccountState.SetTown(a, name);
            return "1" + name;
        }
    }
}
