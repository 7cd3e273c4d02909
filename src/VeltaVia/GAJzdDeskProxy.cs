namespace VeltaVia
{
    using PelleVex;
    using PureMVC.Patterns;
    using RenvoVio.BaseCom;

    /// <summary>
    /// State of the Jzd tables (three, four and five seats, and YsWangSan) shared by their game
    /// bases, mediators and views (registered as "JzdDeskProxy"). Seat 0 is the local player; a
    /// seat value of -1 means no seat. Arrays are sized for the largest table (five seats).
    /// </summary>
    public class GAJzdDeskProxy : Proxy
    {
        public new const string NAME = "JzdDeskProxy";
        public const int MaxSite = 5;

        /// <summary>Cards left per seat; -1 is unknown, 0 played out.</summary>
        public int[] cardNum = new int[MaxSite];
        /// <summary>Per seat: how many times the black ace came back to it (four-player table).</summary>
        public int[] BackACountArray = new int[MaxSite];
        /// <summary>Per seat: "1" when it kicked at once (天踹), "-1" when it had no say.</summary>
        public string[] TianChuaiValueVar = new string[MaxSite];
        /// <summary>Per seat: 1 once its king head has been changed.</summary>
        public int[] changeKingVar = new int[MaxSite];
        /// <summary>The cards the caller may choose a friend from (Jzd five).</summary>
        public string[] frindCardDataVar = new string[4];

        public int _nSetHeroHeadCountVar;
        public int _bombsiteVar = -1;
        public bool _isShowHeitao4Var;
        public bool _isHeiTao4HideVar;
        public bool IsEmptyDeskVar;
        public bool IsShowDipaiVar;
        public bool IsClickBgTopVar;
        public bool IsSelecteExitVar;
        public bool IsTuoGuanIngVar;
        public bool IsYaobuqiVar;
        public bool IsSendDuiHong4Var;
        public bool IsConfirmIdentityVar;
        public bool IsPardEndVar;
        public bool IsPlayFriendCardAnimationVar;
        public bool IsPlayNianLiuEffectVar;
        public bool isShowSeltFriendCardUiVar;
        public bool isShowSmallBackAFinishVar;
        public bool bFengBtnVar;
        public int CurDifenVar;
        public int GiveUpSiteVar = -1;
        public string JiaoFenStageVar = string.Empty;
        public int NJiaoFenRoundVar = -1;
        public int NYaofengCountVar;
        public int NfirstOnePosiVar = -1;
        public int NpreFirstOnePosiVar = -1;
        public int NfitstKingPosiVar = -1;
        public int NsecondKingPosiVar = -1;
        public int NCallSiteVar = -1;
        public int NCallFriendSiteVar = -1;
        public int NChuaiSiteVar = -1;
        public int NFanChuaiSiteVar = -1;
        public int NDizhuSiteVar = -1;
        public int NJiuWangSiteVar = -1;
        public int NLiangWangSiteVar = -1;
        public int NmingpaiSiteVar = -1;
        public int NnianLiuSiteVar = -1;
        public int NHeiTao4SiteVar = -1;
        public int NWhichtalkVar = -1;
        public int TianYaoVar;
        public int seltfriendPokerIdVar = -1;
        public int ShouDuihuanHuafeiQipaoIndexVar;
        /// <summary>The turn clock: seconds left and the full time it started from.</summary>
        public float ExpTimeVar;
        public float TotalTimeVar = 1f;
        /// <summary>The friend table's time bank: seconds left and its full time.</summary>
        public float ExpTimeBankVar;
        public float ExpTimeBankTotalTimeVar;

        public GAJzdDeskProxy() : base(NAME)
        {
            Func_Init();
        }

        /// <summary>
        /// Seats at the current table: the room's seat count, else by the game (five for Jzd five,
        /// four for Jzd four and YsWangSan, three otherwise).
        /// </summary>
        public int SiteCountVar
        {
            get
            {
                GameRoom room = GameClient.GetCurGameRoom();
                if (room != null && room.site_count > 0)
                {
                    return room.site_count;
                }
                GameId_Type gid = GlobalVar.GetGameIdType(GlobalVar.GAME_ID);
                if (gid == GameId_Type.JzdFive || gid == GameId_Type.JZDFIVE)
                {
                    return 5;
                }
                if (gid == GameId_Type.JzdFour || gid == GameId_Type.JZDFOUR || gid == GameId_Type.YsWangSan || gid == GameId_Type.WangSan)
                {
                    return 4;
                }
                return 3;
            }
        }

        /// <summary>True while a hand is being played at the table.</summary>
        public bool IsOnPlayingVar
        {
            get { return GameClient.IsOnPlaying(); }
        }

        /// <summary>A hand was under way when the player came (back) to the table, so it is restored.</summary>
        public bool CanRecoveryGameVar
        {
            get { return GameClient.IsOnPlaying(); }
        }

        /// <summary>
        /// Clears what one hand leaves behind: the seats of the bid, kick, kings and friend, the
        /// per-seat counts and the flags of the hand's effects.
        /// </summary>
        public void Func_Init()
        {
            for (int i = 0; i < MaxSite; i++)
            {
                cardNum[i] = -1;
                BackACountArray[i] = 0;
                TianChuaiValueVar[i] = "-1";
                changeKingVar[i] = 0;
            }
            for (int i = 0; i < frindCardDataVar.Length; i++)
            {
                frindCardDataVar[i] = string.Empty;
            }
            _nSetHeroHeadCountVar = 0;
            _bombsiteVar = -1;
            _isShowHeitao4Var = false;
            _isHeiTao4HideVar = false;
            IsShowDipaiVar = false;
            IsYaobuqiVar = false;
            IsSendDuiHong4Var = false;
            IsConfirmIdentityVar = false;
            IsPardEndVar = false;
            IsPlayFriendCardAnimationVar = false;
            IsPlayNianLiuEffectVar = false;
            isShowSeltFriendCardUiVar = false;
            isShowSmallBackAFinishVar = false;
            bFengBtnVar = false;
            GiveUpSiteVar = -1;
            JiaoFenStageVar = string.Empty;
            NJiaoFenRoundVar = -1;
            NYaofengCountVar = 0;
            NfirstOnePosiVar = -1;
            NpreFirstOnePosiVar = -1;
            NfitstKingPosiVar = -1;
            NsecondKingPosiVar = -1;
            NCallSiteVar = -1;
            NCallFriendSiteVar = -1;
            NChuaiSiteVar = -1;
            NFanChuaiSiteVar = -1;
            NDizhuSiteVar = -1;
            NJiuWangSiteVar = -1;
            NLiangWangSiteVar = -1;
            NmingpaiSiteVar = -1;
            NnianLiuSiteVar = -1;
            NHeiTao4SiteVar = -1;
            NWhichtalkVar = -1;
            TianYaoVar = 0;
            seltfriendPokerIdVar = -1;
        }
    }
}
