namespace PelleVex
{
    /// <summary>
    /// Mall view event (an address picked for the order), raised by GAMallView and handled by GAMallMediator.
    /// </summary>
    public delegate void SelectAddressEvent(string id);
}
