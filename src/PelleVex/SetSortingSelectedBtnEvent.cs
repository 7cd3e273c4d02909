namespace PelleVex
{
    /// <summary>
    /// Mall view event (a sorting button picked), raised by GAMallView and handled by GAMallMediator.
    /// </summary>
    public delegate void SetSortingSelectedBtnEvent(string name);
}
