namespace PelleVex
{
    /// <summary>
    /// Mall view event (a category button picked), raised by GAMallView and handled by GAMallMediator.
    /// </summary>
    public delegate void SetCategorySelectedBtnEvent(string name);
}
