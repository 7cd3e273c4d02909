/*
 * Holds one remembered login as a username, a plain password and a stored password string kept
 * under the MD5 name, each read and written through its own property. AccountProxy creates these
 * while loading or saving accounts in PlayerPrefs and keys them by username.
 */
namespace PelleVex
{
using XLua;

    /// <summary>
    /// 账户信息对象
    /// </summary>
    public class Account
    {
        /// <summary>
        /// 登录账户
        /// </summary>
        private string _usernameVar;
        /// <summary>
        /// 登录密码
        /// </summary>
        private string _pswVar;
        /// <summary>
        /// md5加密的密码
        /// </summary>
        private string _md5pswVar;

        /// <summary>
        /// 记住密码
        /// </summary>
        private int _rmpwd;
        [Hotfix]
        public Account()
        {
            _usernameVar = string.Empty;
            _pswVar = string.Empty;
            _md5pswVar = string.Empty;
            // _rmpwd starts at 1, the same value AccountProxy writes as the remember flag for
            // every saved slot.
            _rmpwd = 1;
        }

        [Hotfix]
        public Account(string name, string pwd, string md5)
        {
            _usernameVar = string.Empty;
            _pswVar = string.Empty;
            _md5pswVar = string.Empty;
            _rmpwd = 1;
            // The empty defaults set just above are replaced here by the arguments, so a null
            // argument leaves the field null rather than empty.
            _usernameVar = name;
            _pswVar = pwd;
            _md5pswVar = md5;
            function_lovessss_ios();

            function_love_ios();

        }

        public void function_love_ios()
        {
        }

        [Hotfix]
        public string UserNameVar
        {
            get { return _usernameVar; }
            set { _usernameVar = value; }
        }

        [Hotfix]
        public string MD5PWDVar
        {
            get { return _md5pswVar; }
            set { _md5pswVar = value; }
        }

        public void function_lovessss_ios()
        {
        }

        [Hotfix]
        public string PSWVar
        {
            get { return _pswVar; }
            set { _pswVar = value; }
        }
    }

}
