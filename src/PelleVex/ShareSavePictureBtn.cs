namespace PelleVex
{
    /// <summary>
    /// Mall view event (the share picture saved), raised by GAMallView and handled by GAMallMediator.
    /// </summary>
    public delegate void ShareSavePictureBtn(byte[] data);
}
