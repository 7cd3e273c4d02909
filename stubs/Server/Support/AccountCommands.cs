// Stand-in for the game's servers: the support server's account commands.
using System;
using Server.Hall;

namespace Server.Support
{
    static class AccountCommands
    {
        /// <summary>
        /// REGISTERNORMALUSER account,pwd,realName,cardId,phone,deviceId makes an account
        /// ("1ok,account,pwd"); with the account alone it only checks that the name is free
        /// ("1..." free, "0..." taken).
        /// </summary>
        [Support("REGISTERNORMALUSER")]
        static string Register(SupportRequest r)
        {
            if (r.Params.Count <= 1)
            {
                string name = r.Param(0);
                if (name.Trim().Length == 0)
                    return "0账号不能为空";
                return r.Server.Accounts.FindByName(name) == null ? "1该账号可以使用" : "0账号已存在";
            }
            string error;
            Account a = r.Server.Accounts.Register(r.Param(0), r.Param(1), r.Param(2), r.Param(3), r.Param(4), r.Param(5), out error);
            if (a == null)
                return "0" + error;
            return "1ok," + a.Name + "," + r.Param(1);
        }

        /// <summary>
        /// GetPlayerExceptBagInfo: "1" + comma fields: 0 id, 1 may change name, 2 safe box
        /// password set, 3 nick, 4 city, 5 phone, 6 real name, 7 ID card, 8-12 unused, 13 WeChat binding (0 none, 1 bound).
        /// </summary>
        [Support("GetPlayerExceptBagInfo")]
        static string PlayerInfo(SupportRequest r)
        {
            Account a = r.Account;
            if (a == null)
                return "0请重新登录";
            return "1" + string.Join(",", new string[] { a.Id.ToString(), "1", "0", a.Name, Server.AccountScreens.AccountState.TownOf(a), a.Phone, a.RealName, a.IdCard,
                "0", "0", "0", "0", "0", a.OpenId.Length > 0 ? "1" : "0" });
        }
    }
}
