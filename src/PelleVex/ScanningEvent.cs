namespace PelleVex
{
    /// <summary>
    /// Mall view event (the scanner opened), raised by GAMallView and handled by GAMallMediator.
    /// </summary>
    public delegate void ScanningEvent();
}
