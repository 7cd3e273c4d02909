namespace PelleVex
{
    /// <summary>
    /// A resource to bring up to date before the game goes on: it is downloaded and cached under
    /// its version, then released; what uses it later loads it from the cache. _size is its size
    /// in KB (the config's fifth column), summed for the update prompt.
    /// </summary>
    public class GAUpdateAsset : AbstractDownloadableResources
    {
        public string _url;
        public int _version;
        public int _size;

        public GAUpdateAsset(int id, string url, int version, string name, int size)
            : base(id, name)
        {
            _url = url;
            _version = version;
            _size = size;
        }

        protected override void Func_Init()
        {
            _downloader = DownloadManager.instance.NewDownload(DownloadManager.Pipe.P0, _name, _url, _version);
        }

        protected override void Func_ReInit()
        {
            Func_Finish();
        }

        protected override void Func_PostProcess()
        {
            // Cached now; the bundle is not kept open.
            _downloader.Unload(false);
            Func_Finish();
        }

        private void Func_Finish()
        {
            if (_finish != null)
            {
                _finish(_name);
            }
        }
    }
}
