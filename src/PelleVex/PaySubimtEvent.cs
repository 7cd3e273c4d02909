namespace PelleVex
{
    /// <summary>
    /// Mall view event (the pay account submitted), raised by GAMallView and handled by GAMallMediator.
    /// </summary>
    public delegate void PaySubimtEvent();
}
