using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using GameClient = RenvoVio.BaseCom.GameClient;

namespace PelleVex
{
    /// <summary>
    /// The signed-in player as the lobby shows it. What the hall keeps (id, name, sex, head,
    /// money, diamonds, VIP grade, tickets) is read from the hall client's user data
    /// (GameClient.hall_userinfo) as it stands; the rest (state, bindings, phone, ID card, home
    /// town) is kept here and set by the account commands from their server replies.
    /// </summary>
    public class Player
    {
        public Player()
        {
            PhoneVar = string.Empty;
            IDCardVar = string.Empty;
            HailFromVar = string.Empty;
            StateVar = GAPlayerState.Normal;
        }

        public string UserIDVar
        {
            get { return GameClient.hall_userinfo[0].ToString(); }
        }

        public string NickVar
        {
            get
            {
                RenvoVio.GameHall.GameClient client = XDataMessage.m_GameClient;
                return client == null ? string.Empty : (client.GetMyUserName() ?? string.Empty);
            }
        }

        /// <summary>Beans (the table money).</summary>
        public int MyBeanVar
        {
            get { return GameClient.GetMyCurMoney(); }
        }

        /// <summary>Crabs (the prize tickets).</summary>
        public int PangXieVar
        {
            get { return GameClient.GetMyLpTicketA(); }
        }

        public int DiamonVar
        {
            get { return GameClient.GetMyDiamond(); }
        }

        /// <summary>Diamonds kept in the box (the red diamonds).</summary>
        public int MyDiamonDBoxVar
        {
            get { return GameClient.GetMyRedDiamond(); }
        }

        /// <summary>Coins: the beans as the safe box counts them.</summary>
        public int CoinVar
        {
            get { return GameClient.GetMyCurMoney(); }
        }

        /// <summary>The player's grade (the VIP grade).</summary>
        public int LevelVar
        {
            get { return GameClient.GetMyVipGrade(); }
        }

        public string HeadIDVar
        {
            get { return GameClient.hall_userinfo[2].ToString(); }
        }

        /// <summary>1 male, 2 female, as the hall keeps it.</summary>
        public GAGender SexVar
        {
            get { return GameClient.hall_userinfo[1] == 2 ? GAGender.Female : GAGender.Male; }
        }

        public GAPlayerState StateVar { get; set; }

        public string PhoneVar { get; set; }

        /// <summary>A phone is bound when the server's reply names one ("-" or empty: none).</summary>
        public bool IsBindingPhoneVar
        {
            get { return !string.IsNullOrEmpty(PhoneVar) && PhoneVar != "-"; }
        }

        public string IDCardVar { get; set; }

        /// <summary>The ID card is verified when the server's reply names one ("-" or empty: none).</summary>
        public bool IsBindingIDCardVar
        {
            get { return !string.IsNullOrEmpty(IDCardVar) && IDCardVar != "-"; }
        }

        public bool IsChangeNameVar { get; set; }

        public bool IsSetBoxPwdVar { get; set; }

        /// <summary>Home town (province and city) as the player set it.</summary>
        public string HailFromVar { get; set; }

        /// <summary>State of the WeChat binding of the account.</summary>
        public int IWCTStateVar { get; set; }
    }
}
