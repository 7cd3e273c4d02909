namespace RenvoVio.BaseCom
{
    /// <summary>
    /// The player's state in a championship (ChampMatchObj.user_mstate), the server's numbers:
    /// 1 signed up, 2 waiting for a table, 3 seated, 4 playing a stage, 5 through to the next
    /// stage, 6 waiting for the final ranking, 7 left, 8 the match ended for the player. The
    /// screens of each game name them their own way, so each number has several names.
    /// </summary>
    public enum UserChMatch_State
    {
        None = 0,
        SignUp = 1,
        apply = 1,
        UserChMatch_Free = 1,
        Ready = 2,
        wait = 2,
        UserChMatch_Rank = 2,
        Enter = 3,
        stand = 3,
        UserChMatch_ComWaiting = 3,
        Playing = 4,
        mtable = 4,
        UserChMatch_BeKnockOut = 4,
        Waiting = 5,
        READY_PART = 5,
        UserChMatch_Ready = 5,
        over = 6,
        exit = 7,
        end = 8,
    }
}
