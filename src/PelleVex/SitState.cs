namespace PelleVex
{
    /// <summary>
    /// Seat states of a friend room beside RenvoVio.BaseCom.GameState: ROOMER is a seat that is in
    /// the room without playing the hands (it gets no Continue button).
    /// </summary>
    public enum SitState
    {
        ROOMER = 4
    }
}
