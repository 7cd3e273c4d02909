namespace PelleVex
{
    /// <summary>
    /// Mall view event (the submit button of the item page), raised by GAMallView and handled by GAMallMediator.
    /// </summary>
    public delegate void Second_SubmitEvent();
}
