namespace PelleVex
{
    /// <summary>
    /// Mall view event (the phone number submitted), raised by GAMallView and handled by GAMallMediator.
    /// </summary>
    public delegate void PhoneSubimtEvent();
}
