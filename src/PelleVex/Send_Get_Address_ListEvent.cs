namespace PelleVex
{
    /// <summary>
    /// Mall view event (the address list asked for), raised by GAMallView and handled by GAMallMediator.
    /// </summary>
    public delegate void Send_Get_Address_ListEvent();
}
