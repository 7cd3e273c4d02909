/*
 * Abstract base that moves a downloadable resource through the status values and lets subclasses
 * supply the actual work. StartDownload either calls Func_Init, marks the resource Downloading and
 * subscribes to Main.updateDownloadEvent, or, when the resource is already Done, only calls
 * Func_ReInit. On each raise of that event, WaitForDownloadFinish asks _downloader whether it is
 * finished. When it is, the status becomes Done, the handler unsubscribes and Func_PostProcess
 * runs. Pause and Clear unsubscribe the handler and change the status, so polling stops until
 * StartDownload is called again.
 */
using System;
using XLua;

namespace PelleVex {

    /// <summary>
    /// The numeric order matters because Pause compares with Instantiated using &lt;, so None,
    /// Downloading and Done all fall below it.
    /// </summary>
    public enum DownloadableResourcesStatus {

        None = 0,
        Downloading = 1,
        Done = 2,
        Instantiated = 3,
		Pause =4
    }

    [Hotfix]
    public abstract class AbstractDownloadableResources: IDownloadableResources {

        protected IDownloader _downloader;
        protected DownloadableResourcesStatus _status;

        protected int _id;
        protected string _name;
        /// <summary>
        /// The StartDownload overloads that take a callback store it, together with _load; this
        /// class never reads either value itself.
        /// </summary>
        protected Action<string> _finish;
		protected bool _load;

        public AbstractDownloadableResources(int id,string name) 
        {
            _status = DownloadableResourcesStatus.None;
            _downloader = null;
            _id = id;
            _name = name;
        }

        /// <summary>
        /// The url is used as the name and the id is 0; _type is set only after the chained
        /// constructor has already set the status to None.
        /// </summary>
        public AbstractDownloadableResources(AssetType type, string url)
            : this(0, url)
        {
            _type = type;
        }

        protected AssetType _type;

        /// <summary>Name of the resource (the asset's name in its bundle).</summary>
        protected string m_name
        {
            get { return _name; }
        }

        public int id
        {
            get { return _id;  }
            set { _id = value; }
        }

        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public bool started
        {
            // True for Downloading, Done and Instantiated, and false for None and Pause.
            get { return !(_status.Equals(DownloadableResourcesStatus.None) || _status.Equals(DownloadableResourcesStatus.Pause));  }
        }

        public bool isDone
        {
			get { return _status.Equals(DownloadableResourcesStatus.Done); }
        }

        public bool instantiated
        {
            get { return _status.Equals(DownloadableResourcesStatus.Instantiated); }
        }
		public bool isPause
		{
			get { return _status.Equals(DownloadableResourcesStatus.Pause); }
		}

		public bool isDownloading
        {
            get { return _status.Equals(DownloadableResourcesStatus.Downloading); }
        }

        public float progress
        {
            get {
				// Before a downloader exists the progress is 0.
				if (_downloader == null)
					return 0f;
				else
					return _downloader.ProgressFloat();
			}
        }
		
		protected abstract void Func_Init();

		protected abstract void Func_ReInit();

        protected abstract void Func_PostProcess();

        public virtual void StartDownload()
        {
            // This overload leaves _finish and _load as they were from any earlier call.
            if(!isDone)//如果游戏尚未下载 则重新下载
			{
				Func_Init();
				_status = DownloadableResourcesStatus.Downloading;
				// Polling starts with the next raise of the event, and WaitForDownloadFinish
				// removes itself once the download is done.
				Main.updateDownloadEvent += WaitForDownloadFinish;
			}
			else//如果已经下载则只从资源中提取一份新的
			{
				Func_ReInit();
			}

        }
        public virtual void StartDownload(Action<string> finish)
        {
            // The load flag defaults to true.
            StartDownload(finish,true);
        }
        public virtual void StartDownload(Action<string> finish,bool load)
        {
            _finish = finish;
            _load = load;

            if (!isDone)//如果游戏尚未下载 则重新下载
            {
                Func_Init();
                _status = DownloadableResourcesStatus.Downloading;
                Main.updateDownloadEvent += WaitForDownloadFinish;
            }
            else//如果已经下载则只从资源中提取一份新的
            {
                Func_ReInit();
            }

        }


        /// <summary>
        /// This reads _downloader without a null check, so Func_Init has to leave it set before the
        /// event first fires. It unsubscribes before Func_PostProcess, so post-processing runs once
        /// for each completion.
        /// </summary>
        void WaitForDownloadFinish()
        {
            if (_downloader.IsDone())
            {
                _status = DownloadableResourcesStatus.Done;
                Main.updateDownloadEvent -= WaitForDownloadFinish;

                Func_PostProcess();
            }
        }

        public void Pause()
        {
			Main.updateDownloadEvent -= WaitForDownloadFinish;
			// For example, Done (2) becomes Pause (4), so isDone turns false and a later
			// StartDownload runs Func_Init again. Instantiated (3) and Pause itself are left
			// unchanged.
			if (_status < DownloadableResourcesStatus.Instantiated)
                _status =DownloadableResourcesStatus.Pause;

        }

        public void Resume()
        {
            
        }

        public void Clear()
        {
			Main.updateDownloadEvent -= WaitForDownloadFinish;
            // Resetting to None makes the next StartDownload take the Func_Init path again.
            _status = DownloadableResourcesStatus.None;
           
		}
    }

    
}
