namespace PelleVex
{
    /// <summary>
    /// Mall view event (the mall closed), raised by GAMallView and handled by GAMallMediator.
    /// </summary>
    public delegate void ClosePanel(bool success);
}
