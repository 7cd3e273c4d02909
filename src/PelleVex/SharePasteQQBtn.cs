namespace PelleVex
{
    /// <summary>
    /// Mall view event (the share picture pasted for QQ), raised by GAMallView and handled by GAMallMediator.
    /// </summary>
    public delegate void SharePasteQQBtn(byte[] data);
}
