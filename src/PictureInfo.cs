/// <summary>
/// Body of the "save picture to desktop/clipboard" notifications: the picture's bytes (null to
/// capture the screen first) and the callback told whether the save worked.
/// </summary>
public class PictureInfo
{
    public delegate void SavePictureDelegate(bool state);

    public SavePictureDelegate callBack;

    public byte[] bts;

    public PictureInfo(SavePictureDelegate callBack, byte[] bts)
    {
        this.callBack = callBack;
        this.bts = bts;
    }
}
