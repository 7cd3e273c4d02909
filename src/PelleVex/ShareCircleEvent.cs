namespace PelleVex
{
    /// <summary>
    /// Mall view event (the share picture sent to the circle), raised by GAMallView and handled by GAMallMediator.
    /// </summary>
    public delegate void ShareCircleEvent(byte[] bb);
}
