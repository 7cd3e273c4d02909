using System;
using System.Collections.Generic;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// The game accounts bound to the WeChat (or other third party) identity that just signed in,
    /// as the login server lists them when there is more than one: each "id,username,password".
    /// </summary>
    public class WxLoginAccount
    {
        public static List<string> accountList;

        /// <summary>
        /// The third party login kind the list belongs to (6: a WeChat login).
        /// </summary>
        public static int login_type;

        /// <summary>
        /// Reads "login_type|id,username,password;id,username,password;...".
        /// </summary>
        public static void OnAccountList(string msg)
        {
            string[] parts = msg.Split('|');
            login_type = int.Parse(parts[0]);
            accountList = new List<string>();
            if (parts.Length > 1)
            {
                accountList.AddRange(parts[1].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
            }
        }
    }
}
