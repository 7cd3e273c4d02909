namespace PelleVex
{
    /// <summary>
    /// Mall view event (a shoe exchange (to beans or diamonds) picked), raised by GAMallView and handled by GAMallMediator.
    /// </summary>
    public delegate void SelectPXToDouEvent(UnityEngine.GameObject go);
}
