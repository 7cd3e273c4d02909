namespace RenvoVio.BaseCom
{
    /// <summary>
    /// Where a championship is (ChampMatchObj.match_state), in the order it goes through: up to
    /// joinup players join and wait, 3 to 6 are its four game stages (the last, Final, decides the
    /// ranking), from 7 it is over. The screens compare these by order.
    /// </summary>
    public enum ChampMatch_State
    {
        None = 0,
        SignUp = 1,
        joinup = 2,
        CMSTATE_PLAYING = 3,
        Complete_Game1 = 3,
        Complete_Game2 = 4,
        Complete_Game3 = 5,
        Complete_Game4 = 6,
        Final = 6,
        Finish = 7,
        Free = 7,
    }
}
