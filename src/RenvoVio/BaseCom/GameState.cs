namespace RenvoVio.BaseCom
{
    /// <summary>
    /// States of a seat (TableSite.g_site_state): empty, playing, a hand's end, and 6 waiting for the hand, ready
    /// (the value the games test for the ready icon; a seated seat not yet ready is 1).
    /// </summary>
    public enum GameState
    {
        GS_Empty = 0,
        GS_Waitting = 6,
        GS_Playing = 2,
        GS_PartEnd = 3,
    }
}
