// Stand-in for the game's servers: the support server's password commands (change it, get it
// back with a code sent to the bound phone).
using System;
using Server.Hall;

namespace Server.Support
{
    static class PasswordCommands
    {
        /// <summary>
        /// ResetGetCode "0",lookup("0" name, "1" phone),value: sends a code to the account's
        /// phone; "1ok,userid,name,phone".
        /// </summary>
        [Support("ResetGetCode")]
        static string GetCode(SupportRequest r)
        {
            string value = r.Param(2);
            Account a = r.Param(1) == "1" ? r.Server.Accounts.FindByPhone(value) : r.Server.Accounts.FindByName(value);
            if (a == null)
                return "0账号不存在";
            if (a.Phone.Length == 0)
                return "0该账号未绑定手机";
            r.Server.SendPhoneCode(a);
            return "1ok," + a.Id + "," + a.Name + "," + a.Phone;
        }

        /// <summary>ConfirmPhone "1",userid,code: "1" when the code is the one sent.</summary>
        [Support("ConfirmPhone")]
        static string Confirm(SupportRequest r)
        {
            int uid;
            int.TryParse(r.Param(1), out uid);
            return r.Server.CheckPhoneCode(uid, r.Param(2)) ? "1ok" : "0验证码错误";
        }

        /// <summary>ResetUserPwClose "2",userid,code,newpwd: sets the password; "1ok,userid,name".</summary>
        [Support("ResetUserPwClose")]
        static string Reset(SupportRequest r)
        {
            int uid;
            int.TryParse(r.Param(1), out uid);
            Account a = r.Server.Accounts.Get(uid);
            if (a == null || !r.Server.CheckPhoneCode(uid, r.Param(2)))
                return "0验证码错误";
            if (r.Param(3).Length < 6)
                return "0密码至少6位";
            r.Server.Accounts.SetPassword(a, r.Param(3));
            lock (r.Server.PhoneCodes)
                r.Server.PhoneCodes.Remove(uid);
            return "1ok," + a.Id + "," + a.Name;
        }

        /// <summary>
        /// ClinetReport_ChangePassword code,newpwd (the code sent to the bound phone, or the old
        /// password): "1" + the new password's MD5.
        /// </summary>
        [Support("ClinetReport_ChangePassword")]
        static string Change(SupportRequest r)
        {
            Account a = r.Account;
            if (a == null)
                return "0请重新登录";
            if (!r.Server.CheckPhoneCode(a.Id, r.Param(0)) && !Accounts.CheckPassword(a, r.Param(0)))
                return "0验证码错误";
            if (r.Param(1).Length < 6)
                return "0密码至少6位";
            r.Server.Accounts.SetPassword(a, r.Param(1));
            return "1" + a.Md5Psw;
        }
    }
}
