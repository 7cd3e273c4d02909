/*
 * Declares PelleVex enums for awards, buttons, login kinds, game and model types, and UI window
 * ids. Several set their values by hand, so declaration order and numbers can differ.
 */
namespace PelleVex
{
    public enum ArrowType
    {
        Type1,
        Type2,
        Type3
    }

    public enum AwardCountLevel
    {
        Null,
        Level1,
        Level2,
        Level3
    }

    /// <summary>
    /// Values don't follow declaration order: challengA is 2, challebgB 3, bisaijuan 4, then
    /// dizmond 5 up to blue_diamond 8.
    /// </summary>
    public enum AwardKinds
    {
        coin,
        crab,
        bisaijuan = 4,
        challengA = 2,
        challebgB = 3,
        dizmond = 5,
        dizmondBox,
        red_diamond, 
        blue_diamond
    }

    public enum BtnColor
    {
        green,
        blue,
        red,
        gray,
    }

    public enum BubbleType
    {
        Type1,
        Type2,
        Type3
    }
    
    public enum GALoginType
    {
        NamePassWord,
        MobileID,
        UrlSchems,
        QQ,
        Wechat,
        /// <summary>
        /// OtherApp is set to 6, leaving 5 without a name.
        /// </summary>
        OtherApp = 6,
    }
    
    public enum GAMahjongGameType
    {
        CalneLor,
        ShenYangmahjong,
        HanDanMahjong,
        HongZhongMahjong
    }
    
    public enum GAModelType
    {
        Hands,
        Left,
        Right,
        Mahjong,
        Other
    }
    
    /// <summary>
    /// uint ids in blocks starting at 50000001, 52000001, 53000001 and 55000001; a member without a
    /// value is one more than the member before it.
    /// </summary>
    public enum GAUILib : uint
    {
        Login = 50000001,
        Lobby = 50000002,
        Alert,
        Account,
        QA,
        MsgActivity,
        UserInfo,
        ChangePassword,
        ScoreBoardView,
        SetVoice,
        BackPack,
        SafeBox,
        IDVerification,
        Store,
        GetPassworld,
        ChangeName,
        BindingNum,
        SetAddress,
        Mall,
        GameLoading,
        GameMenu,
        Desk,
        PlayerInfo,
        SetBanker,
        HandCard,
        RoomType,
        HeadPortrait,
        Interesting,
        Settlement,
        TicketsView, Task, Flicking, LuckBox, Help, GetAward,
        WheelToSignUp,
        /// <summary>
        /// ZLS is 50000038 and RANK is 50000039, the same as VIPinfo below, so those two names
        /// share one value.
        /// </summary>
        ZLS = 50000038,
        RANK,
        Log,
        UserRecall,
        RentaVelBarGameMenu = 52000001,
        RentaVelBarDesk,
        RentaVelBarGameUi,
        RentaVelBarTipUi,
        DdzDesk = 53000001,
        DdzPoker,
        Ddzmenu,
        DdzSettlement,
        Handpoker,
        DdzFriendTable,
        DdzGameScene,
        hhdzGameMenu = 55000001,
        hhdzDesk,
        hhdzGameUI,

        /// <summary>
        /// 回放的窗口
        /// </summary>
        Record = 50000042,

        /// <summary>
        /// Counts on from Record's 50000042, ending with Animalrun at 50000051.
        /// </summary>
        TopPriceMatchSignUp,
        ChampinShipRanking,
        ChampinShipUI,
        LuckyCard,
        ChallengeTask,
        MonthCard,
        
        FriendTable,
        ChatView,
        Animalrun,
        /// <summary>
        /// 玩家名片
        /// </summary>
        PlayerCard = 50000037,

        /// <summary>
        /// VIP信息
        /// </summary>
        VIPinfo = 50000039,

        PackageGift = 50000052,

        /// <summary>
        /// 5001000 has seven digits, so it lies outside every block listed above.
        /// </summary>
        MahjongUpdate=5001000,

        /// <summary>
        /// ChoosePayType through HelpPaiXing_TDH continue from here, 50000054 to 50000064.
        /// </summary>
        AgentCode = 50000053,
        ChoosePayType,

        PokerPlayback,
        mahjongplayback,
        GPSAlert,
        Record_share,
        FriendClub,
        HelpPaiXing,
        HelpPaiXing_YS,
        HelpMain,
        HelpPaiXing_MC,
        HelpPaiXing_TDH
    }
    
    
}
