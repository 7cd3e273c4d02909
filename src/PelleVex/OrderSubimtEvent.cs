namespace PelleVex
{
    /// <summary>
    /// Mall view event (the order submitted), raised by GAMallView and handled by GAMallMediator.
    /// </summary>
    public delegate void OrderSubimtEvent();
}
