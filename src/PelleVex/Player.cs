
namespace PelleVex
{
    /// <summary>
    /// The signed-in player as the lobby shows it: id, name, money (beans, crabs, diamonds),
    /// head, level and the account's bindings. The hall login fills it; the account commands
    /// update single fields from their server replies.
    /// </summary>
    public class Player
    {
        public Player()
        {
            UserIDVar = "0";
            NickVar = string.Empty;
            PhoneVar = string.Empty;
            IDCardVar = string.Empty;
            HeadIDVar = "0";
            HailFromVar = string.Empty;
            SexVar = GAGender.Male;
            StateVar = GAPlayerState.Normal;
        }

        public string UserIDVar { get; set; }

        public string NickVar { get; set; }

        /// <summary>Beans (the table money).</summary>
        public int MyBeanVar { get; set; }

        /// <summary>Crabs (the prize money).</summary>
        public int PangXieVar { get; set; }

        public int DiamonVar { get; set; }

        public int MyDiamonDBoxVar { get; set; }

        public int CoinVar { get; set; }

        public int LevelVar { get; set; }

        public string HeadIDVar { get; set; }

        public GAGender SexVar { get; set; }

        public GAPlayerState StateVar { get; set; }

        public string PhoneVar { get; set; }

        public bool IsBindingPhoneVar { get; set; }

        public string IDCardVar { get; set; }

        public bool IsBindingIDCardVar { get; set; }

        public bool IsChangeNameVar { get; set; }

        public bool IsSetBoxPwdVar { get; set; }

        /// <summary>Home town (province and city) as the player set it.</summary>
        public string HailFromVar { get; set; }

        /// <summary>State of the WeChat binding of the account.</summary>
        public int IWCTStateVar { get; set; }
    }
}
