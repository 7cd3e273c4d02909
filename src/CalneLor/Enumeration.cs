/*
 * Declares game type, play action, send action and shown-card enums; the send and display lists
 * set some numbers by hand.
 */
namespace CalneLor
{
    public enum GAGameType
    {
        MJFour, MJTwo
    }
    public enum GAPlayActionType
    {
        Play,
        Peng,
        Minggang,
        Angang,
        Zuan,
        Bian,
        Za,
        MingGangZa,
        AnGangZa,
        Hu,
        ZiMo,
        Ting,
        Cancel,
        QiangGangHu,
        MoFu,
        Chi,
        ChiLeft,
        ChiRight
    }
    public enum GASendPlayActionType
    {
        Play,
        Peng,
        Gang,
        /// <summary>
        /// Zuan is set to 4, so 3 is unused; the block from LiangKou starts at 100 and leaves 104
        /// unused.
        /// </summary>
        Zuan = 4,
        Bian,
        Za,
        GangZa,
        Hu,
        Cancel,
        Ting,
        HuCancel,
        Chi,
        ChiLeft,
        ChiRight,

        LiangKou = 100,
        Confirm = 101,
        ConfirmUneable = 102,
        CancerKou = 103,

        MoFu = 105,
        Baoting = 106,
        None = -1

    }
    public enum ShowCardType
    {
        PENG, ZA, MINGGANG, ANGANG, ZAGANG, ZAANGANG, ZUAN, BIAN, MOFU, DANZHANG, KOU_1, KOU_2, KOU_3, KOU_4,
        Chi,
        ChiLeft,
        ChiRight,
        /// <summary>
        /// MOCARD is an alias of MOFU, and both are 8.
        /// </summary>
        MOCARD = MOFU, None = -1
    }
}
