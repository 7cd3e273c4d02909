namespace PelleVex
{
    /// <summary>
    /// Mall view event (a scanned prize exchanged), raised by GAMallView and handled by GAMallMediator.
    /// </summary>
    public delegate void FlickingSubmitEvent(string SupermarketID, string PrizeID, string num);
}
