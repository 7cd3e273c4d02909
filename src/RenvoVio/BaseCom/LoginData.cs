using System;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// What a hall login sends (XDataMessage.StartLoginGameHall). login_type: 0 account and
    /// password, 1 fast login by machine code, 4 WeChat (openid); other values are sent as given.
    /// </summary>
    public class LoginData
    {
        public string server_ip;
        public int server_port;
        public int login_type;
        public string username;
        public string userpsw;
        public string machinecode;
        public int os_type;
        public int device_type;
        public string openid;
        public string wx_nickname;
        public string wx_unionid;
        public string wx_userimg;
        public int usersex;
        public string login_friend_roomnum;

        /// <summary>A copy of the fields (AccountProxy keeps the last login's data apart).</summary>
        public LoginData Copy()
        {
            return (LoginData)MemberwiseClone();
        }
    }
}
