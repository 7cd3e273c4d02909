/*
 * Holds registration input that GALoginProxy.Regist turns into the server's parameter list, and
 * offers one constructor for full registration and one for a guest account.
 */
namespace PelleVex
{
    public class RegisterBody
    {
        //被注册的帐号名称
        public string account = string.Empty;
        //被注册的密码
        public string pwd = string.Empty;
        //真实名称
        public string realName = string.Empty;
        //身份证号码
        public string cardId = string.Empty;
        //手机号码
        public string phoneNum = string.Empty;
        public string ms5pwd = string.Empty;

        /// <summary>
        /// ms5pwd stays empty with this constructor.
        /// </summary>
        public RegisterBody(string ac, string pwd, string rName, string cardid, string pNum)
        {
            account = ac;
            this.pwd = pwd;
            realName = rName;
            cardId = cardid;
            phoneNum = pNum;
        }

        //游客创建帐号
        public RegisterBody(string ac, string pwd, string md5pwd)
        {
            // realName, cardId and phoneNum stay empty, so Regist would send "-" for the phone.
            account = ac;
            this.pwd = pwd;
            ms5pwd = md5pwd;
        }
    }
}
