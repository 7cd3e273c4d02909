namespace PelleVex
{
    /// <summary>
    /// Mall view event (the next main list page asked for), raised by GAMallView and handled by GAMallMediator.
    /// </summary>
    public delegate void Send_MainPage_RequestEvent(string category, string sorting, string index);
}
