namespace PelleVex
{
    /// <summary>
    /// Mall view event (the orders page opened), raised by GAMallView and handled by GAMallMediator.
    /// </summary>
    public delegate void GenerateOrdersEvent();
}
