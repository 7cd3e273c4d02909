namespace PelleVex
{
    /// <summary>
    /// Mall view event (a changed address submitted), raised by GAMallView and handled by GAMallMediator.
    /// </summary>
    public delegate void SendModifyAddress_SubmitEvent(string id, string provinces, string city, string area, string street, string name, string phone);
}
