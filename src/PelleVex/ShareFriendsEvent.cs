namespace PelleVex
{
    /// <summary>
    /// Mall view event (the share picture sent to friends), raised by GAMallView and handled by GAMallMediator.
    /// </summary>
    public delegate void ShareFriendsEvent(byte[] bb);
}
