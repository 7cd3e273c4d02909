/*
 * Keeps the device's remembered accounts and the current login data in a PureMVC proxy registered
 * as "AccountProxy". Accounts live in PlayerPrefs as numbered slots from 1 up to the
 * "playerscount" value, each key being a Constant.PrefsCfg_Key entry followed by the slot number.
 * The GetPlayerInfo overloads read the slots into _accounts and the SavePlayerInfo overloads write
 * _accounts back, escaping usernames on save and unescaping them on load. Saving a login also
 * records the username in LoginData and snapshots it into _oldData, which ResetLoginData copies
 * back after a failed login or registration.
 */
namespace PelleVex
{
    using System.Collections.Generic;
    using PureMVC.Patterns;
    using RenvoVio.BaseCom;
    using UnityEngine;
    using RenvoVio.GameHall;
    using System.Security.Cryptography;
using XLua;


    /// <summary>
    /// 账号代理
    /// </summary>
    public class AccountProxy : Proxy
    {
        /// <summary>
        /// 登录账号
        /// </summary>
        public string externUerName;


        /// <summary>
        /// 登录密码
        /// </summary>
        public string externUserPwd;

        /// <summary>
        /// 记录的账号信息
        /// </summary>
        private Dictionary<string, Account> _accounts;

        /// <summary>
        /// 登录数据
        /// </summary>
        private LoginData _logindata;

        /// <summary>
        /// 上次登录数据
        /// </summary>
        private LoginData _oldData;

        /// <summary>
        /// Hides the base NAME and is passed to the base constructor as this proxy's name.
        /// </summary>
        [Hotfix]
        public new const string NAME = "AccountProxy";
        [Hotfix]
        public AccountProxy() : base(NAME)
        {
            externUerName = string.Empty;
            externUserPwd = string.Empty;

            _accounts = new Dictionary<string, Account>();
            _logindata = new LoginData();
            _oldData = new LoginData();
        }

        #region 读出并保存玩家本地账号密码信息-正常登录模式
        /// <summary>
        /// 读出玩家本地账号密码信息
        /// param username 用户帐号
        /// param pwd 用户密码
        /// param md5psw 用户md5加密了的密码
        /// param rm_pwd 记住密码 1为记住
        /// </summary>
        [Hotfix]
        public bool GetPlayerInfo(ref string username, ref string pwd, ref string md5psw, ref int rm_pwd) //本地的账号密码
        {
            // Rebuilds _accounts from every slot, and the ref parameters end up holding the last
            // slot's values. A key missing from a slot keeps the previous slot's value, or the
            // caller's value for slot 1, and pwd is never read here, so every Account gets the
            // caller's pwd. With no saved count, _accounts is left as it was.
            function_loves3s_ios();
            int playerscount = 0;
            int i;
            if (PlayerPrefs.HasKey("playerscount"))
            {
                playerscount = PlayerPrefs.GetInt("playerscount");
            }
            if (playerscount != 0)
            {
                _accounts.Clear();
                for (i = 1; i <= playerscount; i++)
                {
                    if (PlayerPrefs.HasKey(Constant.PrefsCfg_Key[0] + i.ToString()))
                    {
                        username = PlayerPrefs.GetString(Constant.PrefsCfg_Key[0] + i.ToString());   //此处有特殊字符可能要转码解析
                    }
                    if (PlayerPrefs.HasKey(Constant.PrefsCfg_Key[2] + i.ToString()))
                    {
                        rm_pwd = PlayerPrefs.GetInt(Constant.PrefsCfg_Key[2] + i.ToString());
                    }
                    if (PlayerPrefs.HasKey(Constant.PrefsCfg_Key[3] + i.ToString()))
                    {
                        md5psw = PlayerPrefs.GetString(Constant.PrefsCfg_Key[3] + i.ToString());

                    }
                    //此时做特殊字符处理

                    username = WWW.UnEscapeURL( username);
                    // The username was unescaped just above to undo the EscapeURL applied by
                    // SavePlayerInfo, so the dictionary key is the original name.
                    Account acc = new Account(username,pwd,md5psw);
                    // Dictionary.Add throws ArgumentException on a repeated key: with two slots
                    // where slot 2 has no username key, username stays at slot 1's name and the
                    // second Add fails.
                    _accounts.Add(username, acc);


                }

            }

            // True when the last slot gave a non-empty username, or when the caller's own username
            // was non-empty and nothing overwrote it.
            return !string.IsNullOrEmpty(username);

        }

        public void function_loves3s_ios()
        {
        }
        #endregion

        #region 读出玩家本地密码信息-自动密码模式
        /// <summary>
        /// 读出玩家本地密码信息
        /// </summary>
        [Hotfix]
        public void GetPlayerInfo() //本地的账号密码
        {
            // Same slot walk as the ref overload, but into locals that start empty with remember
            // flag 1, and it also reads key index 1 as the plain password. Values still carry over
            // between slots when a key is missing, and rm_pwd is read but not passed to the
            // Account. The save methods here write only indices 0, 2 and 3, so pwd stays empty
            // unless key index 1 already exists in PlayerPrefs.
            function_lovesyyyyyyy3s_ios();
            int playerscount = 0;
            int i;
            if (PlayerPrefs.HasKey("playerscount"))
            {
                playerscount = PlayerPrefs.GetInt("playerscount");
            }
            if (playerscount !=0)
            {
                _accounts.Clear();
                string username = string.Empty;
                string pwd = string.Empty;
                string md5psw = string.Empty;
                int rm_pwd = 1;
                for (i=1; i<=playerscount; i++)
                {
                    if (PlayerPrefs.HasKey(Constant.PrefsCfg_Key[0]+i.ToString()))
                    {
                        username = PlayerPrefs.GetString(Constant.PrefsCfg_Key[0]+i.ToString());   //此处有特殊字符可能要转码解析
                    }
                    if (PlayerPrefs.HasKey(Constant.PrefsCfg_Key[1] + i.ToString()))
                    {
                        pwd = PlayerPrefs.GetString(Constant.PrefsCfg_Key[1] + i.ToString());
                    }
                    if (PlayerPrefs.HasKey(Constant.PrefsCfg_Key[2] + i.ToString()))
                    {
                        rm_pwd = PlayerPrefs.GetInt(Constant.PrefsCfg_Key[2] + i.ToString());
                    }
                    if (PlayerPrefs.HasKey(Constant.PrefsCfg_Key[3] + i.ToString()))
                    {
                        md5psw = PlayerPrefs.GetString(Constant.PrefsCfg_Key[3] + i.ToString());
                        
                    }
                    //此时做特殊字符处理

                    username = UnityEngine.WWW.UnEscapeURL(username);
                    Account acc = new Account(username, pwd, md5psw);
                    _accounts.Add(username, acc);
                    
                }
                
            }

        }

        public void function_lovesyyyyyyy3s_ios()
        {
        }
        #endregion

        #region 保存玩家本地账号密码信息-正常登录模式
        /// <summary>
        /// 保存玩家本地账号密码信息
        /// param username 用户帐号
        /// param pwd 用户密码
        /// param md5psw 用户md5加密了的密码
        /// </summary>
        [Hotfix]
        public void SavePlayerInfo(string username, string pwd, string md5psw) //保存账号密码
        {
            //先提取集合的元素
            if (_accounts.ContainsKey(username))
            {
                // A re-saved username is dropped first so it is not written twice and the Add
                // below cannot clash.
                _accounts.Remove(username);
            }
            // The list is taken before the new account is added and the account is appended after
            // it, so the account just saved always gets the highest slot. Example: saved {a, b},
            // saving a gives [b] then [b, a], written as slot 1 = b, slot 2 = a, playerscount = 2.
            List<Account> templist = new List<Account>(_accounts.Values);
            Account acc = new Account(username,pwd,md5psw);
            _accounts.Add(username,acc);
            templist.Add(acc);

            //依次保存到本地文件中
            int currentcount = 0;
            string cu_username = string.Empty;
            foreach (Account item in templist)
            {
                currentcount++;
                //特殊字符处理
                cu_username = WWW.EscapeURL(item.UserNameVar);
                PlayerPrefs.SetString(Constant.PrefsCfg_Key[0] + currentcount.ToString(), cu_username);

                // The remember flag is written as 1 for every slot and only the MD5 string is
                // stored, so the plain pwd stays in memory only.
                PlayerPrefs.SetInt(Constant.PrefsCfg_Key[2] + currentcount.ToString(), 1);
                PlayerPrefs.SetString(Constant.PrefsCfg_Key[3] + currentcount.ToString(), item.MD5PWDVar);
            }
            //设置总的计数
            PlayerPrefs.SetInt("playerscount", currentcount);

            // Slots above the new count from an earlier, larger save are not deleted, but readers
            // never go past playerscount.
            PlayerPrefs.Save();

            //设置本次玩家信息
            LoginData data = LoginData;
            // LoginData returns the live object, so this changes the current login data directly
            // before SaveOldData snapshots it.
            data.username = username;

            //保存老数据
            SaveOldData();
        }
        public void function_lovtttstsfes_ios()
        {
        }
        #endregion

        #region 保存玩家本地  迁移账号
        /// <summary>
        /// 保存玩家本地迁移账号
        /// </summary>
        [Hotfix]
        public void SavePlayerInfo() //保存账号密码
        {
            function_lovtttstsfes_ios();
            // Rewrites every slot from _accounts as it stands, in the dictionary's enumeration
            // order, without adding anything, and writes the flag and MD5 as the other overload
            // does.
            List<Account> templist = new List<Account>(_accounts.Values);

            //依次保存到本地文件中
            int currentcount = 0;
            string cu_username = string.Empty;
            foreach (Account item in templist)
            {
                currentcount++;
                //特殊字符处理
                cu_username = WWW.EscapeURL(item.UserNameVar);
                PlayerPrefs.SetString(Constant.PrefsCfg_Key[0] + currentcount.ToString(), cu_username);

                PlayerPrefs.SetInt(Constant.PrefsCfg_Key[2] + currentcount.ToString(), 1);
                PlayerPrefs.SetString(Constant.PrefsCfg_Key[3] + currentcount.ToString(), item.MD5PWDVar);
            }
            //设置总的计数
            PlayerPrefs.SetInt("playerscount", currentcount);

            PlayerPrefs.Save();

        }
        #endregion

        #region 登录的角色信息
        /// <summary>
        /// 登录数据
        /// </summary>
        [Hotfix]
        public LoginData LoginData
        {
            get { return _logindata; }
        }
        #endregion

        #region 上次登录的数据信息

        [Hotfix]
        public LoginData OldData
        {
            get { return _oldData; }
        }

        [Hotfix]
        public void SaveOldData()
        {
            // A copy, so that what a later login attempt changes leaves the saved data as it was.
            _oldData = _logindata.Copy();
        }
        #endregion

        public void function_finish_ios()
        {
        }
        #region 还原登录数据
        /// <summary>
        /// 还原登陆数据，一般在注册或登录失败的情况下
        /// </summary>
        [Hotfix]
        public void ResetLoginData()
        {
            function_finish_ios();
            // A copy again, so that the saved data stays for the next reset.
            _logindata = _oldData.Copy();
        }
        #endregion

        #region 保存的账户信息
        /// <summary>
        /// 保存的账户信息
        /// </summary>
        [Hotfix]
        public Dictionary<string, Account> Accounts
        {
            // Each read reloads from PlayerPrefs, so accounts added in memory but not saved are
            // replaced. When no count is stored, the current entries come back untouched.
            get { GetPlayerInfo();  return _accounts; }
        }
        #endregion
    }


}
