namespace PelleVex
{
    /// <summary>
    /// Body of the "set opensdk loding" notification: show (true) or hide (false) the loading mask
    /// under a key, with the lock's time limit in seconds.
    /// </summary>
    public class GAStoreLoadingUi
    {
        public bool isShowVar;

        public string keyVar;

        public int timeVar;

        public GAStoreLoadingUi(bool isShow, string key, int time)
        {
            isShowVar = isShow;
            keyVar = key;
            timeVar = time;
        }
    }
}
