namespace VelneRel
{
    using PureMVC.Patterns;

    /// <summary>
    /// State of the Dou Di Zhu table shared by its game base, mediators and views (registered as
    /// "DdzDeskProxy"). Seat 0 is the local player; a seat value of -1 means no seat.
    /// </summary>
    public class GADdzDeskProxy : Proxy
    {
        public new const string NAME = "DdzDeskProxy";

        /// <summary>Cards left per seat; -1 is unknown, 0 played out.</summary>
        public int[] cardNum = new int[] { -1, -1, -1 };
        public int _nSetHeroHeadCount;
        public bool IsEmptyDesk;
        public bool IsShowDipai;
        public bool IsClickBgTop;
        public bool IsSelecteExit;
        public bool IsTuoGuanIng;
        public bool IsYaobuqi;
        public int NChuaiSite = -1;
        public int NDizhuSite = -1;
        public int NWhichtalk = -1;
        public int ShouDuihuanHuafeiQipaoIndex;
        /// <summary>The turn clock: seconds left and the full time it started from.</summary>
        public float ExpTime;
        public float TotalTime = 1f;
        /// <summary>The friend table's time bank: seconds left and its full time.</summary>
        public float ExpTimeBank;
        public float ExpTimeBankTotalTime;

        public GADdzDeskProxy() : base(NAME)
        {
        }

        /// <summary>Three seats at a Dou Di Zhu table.</summary>
        public int SiteCount
        {
            get { return cardNum.Length; }
        }

        /// <summary>True while a hand is being played at the table.</summary>
        public bool IsOnPlaying
        {
            get { return RenvoVio.BaseCom.GameClient.IsOnPlaying(); }
        }

        /// <summary>A hand was under way when the player came (back) to the table, so it is restored.</summary>
        public bool CanRecoveryGame
        {
            get { return RenvoVio.BaseCom.GameClient.IsOnPlaying(); }
        }
    }
}
