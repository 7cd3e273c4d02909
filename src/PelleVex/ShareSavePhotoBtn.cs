namespace PelleVex
{
    /// <summary>
    /// Mall view event (the share picture saved to the photos), raised by GAMallView and handled by GAMallMediator.
    /// </summary>
    public delegate void ShareSavePhotoBtn(byte[] data);
}
