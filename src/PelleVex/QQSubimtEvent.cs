namespace PelleVex
{
    /// <summary>
    /// Mall view event (the QQ number submitted), raised by GAMallView and handled by GAMallMediator.
    /// </summary>
    public delegate void QQSubimtEvent();
}
