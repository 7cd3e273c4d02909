using System;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// The player sitting in a seat, as the table server describes it.
    /// </summary>
    public class GameMember
    {
        public int iUserID;
        public string username = string.Empty;
        public int userSex;
        public int head_img;
        public string wx_userimg = string.Empty;
        public string ip_value = string.Empty;
        /// <summary>Game record: wins, losses, draws.</summary>
        public int[] game_info = new int[3];
        public int money;
        /// <summary>Location sent by the player's device: "state,longitude,latitude" ("0,0" none).</summary>
        public string gps_info = "0,0";
        /// <summary>"1" when the player's VIP mark shows.</summary>
        public string isVIPShow = "0";
        /// <summary>The player's VIP grade.</summary>
        public int m_vipLvl;

        public int getCurMoney()
        {
            return money;
        }
    }
}
