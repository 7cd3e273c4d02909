namespace PelleVex
{
    /// <summary>
    /// Mall view event (the new address page opened), raised by GAMallView and handled by GAMallMediator.
    /// </summary>
    public delegate void ShowNewAddressBtnEvent();
}
