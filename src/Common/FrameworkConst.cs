/*
 * Declares shared enums: a bit-flag display mask in Common and, in PelleVex, plain value lists for
 * game, player, layer and network states.
 */
using System;

namespace Common
{
    /// <summary>
    /// Each member is a distinct power of two, so members combine with |. For example, GAMEINFO |
    /// BUTTON is 5, and (mask &amp; BUTTON) != 0 tests one bit. CLEAR is 0, so HasFlag(CLEAR) is
    /// true for every mask.
    /// </summary>
    [Flags]
    public enum DisplayMask : uint
    {
        CLEAR = 0u,
        GAMEINFO = 1u,
        CONSOLE = 2u,
        BUTTON = 4u,
        USERINFO = 8u,
        DOWNLOADLIST = 0x10u,
        STATS = 0x20u
    }
}

namespace PelleVex
{
    public enum LuckyType
    {
        Open,
        Update,
        ToPlayEffect,
        Destory,
        Hide,
        AnmitionFinishCallBack,
        OpenFtableLuckBox
    }
    public enum PersonSex
    {
        Man,
        Women
    }
    public enum MsgType
    {
        Nomal,
        BroadCast,
        GameDlVersion
    }

    public enum RecordState
    {
        Start,
        End,
        Cancer
    }

    public enum Shareobjective
    {
        NomalGameShare,
        MallShare,
        ChampGameShare,
        EveryDayShare,
        GetAwardShare
    }

    public enum TipDirection
    {
        LeftTop,
        LeftBottom,
        MiddleTop,
        MiddleBottom,
        RightTop,
        RightBottom,
    }

    public enum Layer
    {
        /// <summary>
        /// Values run from 5 to 31 with gaps. 1 &lt;&lt; (int)Layer.Body is 1 &lt;&lt; 31, which
        /// sets the sign bit of an int.
        /// </summary>
        UI = 5,
        Sky_box = 8,
        Ground = 9,
        Main_building = 10,
        Miner_building = 11,
        Tree = 12,
        shrub = 13,
        Main_box = 14,
        Miner_box = 15,
        Translucence = 16,
        Transparent = 17,
        Nature = 18,
        Role_special_effects = 19,
        Free_hierarchy_01 = 20,
        Free_hierarchy_02 = 21,
        Free_hierarchy_03 = 22,
        Free_hierarchy_04 = 23,
        Free_hierarchy_05 = 24,
        Free_hierarchy_06 = 25,
        Free_hierarchy_07 = 26,
        Free_hierarchy_08 = 27,
        Free_hierarchy_09 = 28,
        Free_hierarchy_10 = 29,
        Special_body = 30,
        Body = 31,
    }

    public enum GAGameRoomType
    {
        Normal,
        Speed,
        ZLS,
        INVITEGAME,
        Championship,
        Friend,
        Computer,
        Games,
        TIAOZHAN
    }

    public enum GAGender
    {
        None,
        Male,
        Female
    }

    public enum GAPlayerState
    {
        Normal,
        Escape,
        NoMsg,
        Dropped,
        Break,
        /// <summary>
        /// States jump from Break at 4 to Seat at 10. Ready, Game and GameEnd follow as 11 to 13,
        /// and Computer is set to 14.
        /// </summary>
        Seat = 10,
        Ready,
        Game,
        GameEnd,
        Computer = 14,

    }

    public enum GAPlayerSite
    {
        MySite, Right, Opposite, Left
    }

    public enum GAMobileType
    {
        iPad = 1,
        iPhone4,
        iPhone5_android
    }

    public enum GAFriendHallNetWorkState
    {
        /// <summary>
        /// No member is 0, so the default value matches no name.
        /// </summary>
        LoginFriendHall=-1,
        GetGameRecList = 1,
        GetGameRecPartInfo = 2,
        GetGameRecPartVideo = 3,
        FastStartGetGameRecPartVideo = 4,
        GetCreateRoomClubList = 5,
        GetClubList = 6,
        ExitClub = 7,
    }
}
