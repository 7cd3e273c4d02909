namespace PelleVex
{
    /// <summary>
    /// Mall view event (an item of the main list picked), raised by GAMallView and handled by GAMallMediator.
    /// </summary>
    public delegate void SelectMallItemBtnEvent(string id);
}
