namespace RenvoVio.BaseCom
{
    /// <summary>
    /// States of a seat (TableSite.g_site_state): empty, seated and waiting, playing, and 6 ready
    /// for the next hand (the value the games test for the ready icon).
    /// </summary>
    public enum GameState
    {
        GS_Empty = 0,
        GS_Waitting = 1,
        GS_Playing = 2,
        GS_PartEnd = 3,
        GS_Ready = 6,
    }
}
