namespace PelleVex
{
    /// <summary>
    /// Mall view event (an order of the order list picked), raised by GAMallView and handled by GAMallMediator.
    /// </summary>
    public delegate void SelectOrdersEvent(string id);
}
