namespace PelleVex
{
    /// <summary>
    /// Mall view event (an address deleted), raised by GAMallView and handled by GAMallMediator.
    /// </summary>
    public delegate void DeleteAddressBtnEvent(string id);
}
