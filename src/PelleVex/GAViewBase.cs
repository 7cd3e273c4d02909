/*
 * Loads an NGUI screen through the download manager and manages its life. Func_Show starts a
 * download the first time; after that it only toggles the view and raises loadFinish again.
 * Func_PostProcess, the override of the base post-process step, builds the view and raises
 * loadFinish. While the view is still null, Func_Hide and Func_Destroy leave flags (_enable,
 * _valid, isDestory) that Func_PostProcess and Func_InitView act on later.
 */
using UnityEngine;
using XLua;

namespace PelleVex{
	[GAHotfix]
	public class GAViewBase: AbstractDownloadableResources
	{
		protected GameObject _view;
		protected NguiDownloader _nguiDownloader;
		protected string _url;
		protected bool _enable=true;
		protected bool _valid=true;
		/// <summary>
		/// Set when Func_Destroy arrives before the downloader is done, so that Func_PostProcess
		/// destroys the view instead of building it.
		/// </summary>
		private bool isDestory;
		private int _version = -1;
		private string _name = string.Empty;

		public event System.Action loadFinish;

		public GAViewBase(string url , string name ,int version) : base(AssetType.NGUI , url)
		{
			_url = url;
			_version = version;
			_name = name;
		}

		public GAViewBase(UIAsset asset) : base(AssetType.NGUI , asset.Url)
		{
			this._url = asset.Url;
			this._version = asset.Version;
			this._name = asset.Name;
		}

		public virtual void Func_Show()
		{
			this.Func_Show(true);
		}

		public virtual void Func_Show(bool enable)
		{
			if(_view == null) {
				// A new show clears any hide or destroy request left over from an earlier,
				// unfinished load.
				_enable = enable;
				_valid=true;
				isDestory=false;
				_nguiDownloader=DownloadManager.instance.NewNguiDownload(DownloadManager.Pipe.P0,_name,_url,_version);
				// The downloader is kept in both fields: _nguiDownloader for the NGUI-specific Get
				// and Unload calls here, and _downloader for the base class.
				_downloader = _nguiDownloader;
				this.StartDownload();
			} else {
				_view.SetActive(enable);
				this.Func_ReInit();
			}	
		}

		protected override void Func_PostProcess()
		{
			if(isDestory){
				isDestory=false;
				Func_Destroy();
			}else{
				this.Func_InitView();
				if(loadFinish != null) {
					loadFinish();
				}
			}	
		}


		protected override void Func_Init()
		{
			

		}

		protected override void Func_ReInit()
		{
			if(loadFinish != null) {
				loadFinish();
			}
		}

		protected virtual void Func_InitView()
		{			
			_view=_nguiDownloader.Get();
			Main.instance.ResetUIRoot(_view);
            _view.name=_name;
            this._view.transform.parent = Main.instance.transform;
			// Applies requests made while _view was still null: Func_Hide left _enable false, and
			// Func_Destroy left _valid false.
			if(!_enable){
				Func_Hide();
			}
			if(!_valid){
				Func_Destroy();
			}else{	
				// Unload(false) runs only when the view is kept; a destroyed view goes through the
				// unload in Func_Destroy instead.
				_nguiDownloader.Unload(false);
			}
		}


		public float ResetView(float offset)
		{
			return 0f;
		}
	

		public virtual void Func_Hide()
		{
			if(_view != null)
			{
				_view.SetActive(false);
			}
			else
			{
				_enable = false;
			}
		}


		public virtual void Func_Destroy()
		{

			if(_view != null)
			{
				Object.DestroyImmediate(_view , true);
			
			}
			else
			{
				Main.instance.StopCoroutine("Show");
				// With no view yet, marking _valid false makes Func_InitView destroy the view as
				// soon as it is built.
				_valid = false;
			}

            _view = null;

			//以防有缓存
			if(_nguiDownloader != null)
			{
				if(_nguiDownloader.IsDone())
				{
					isDestory=false;
					try{
						_nguiDownloader.Unload(true);
					}catch{
					}
					Clear ();
					Resources.UnloadUnusedAssets();
				}else{
					// The load is still running, so cleanup is deferred: isDestory makes
					// Func_PostProcess call Func_Destroy again, which then takes the IsDone
					// branch.
					isDestory=true;
					_nguiDownloader.DestroyAssets();
				}	
			}
		}

		public NguiDownloader DownLoader{get{return _nguiDownloader;}}

		/// <summary>Set while the screen is slid aside (a page of it moves); screens that slide override it.</summary>
		public virtual bool sliderout { set { _sliderout = value; } }
		protected bool _sliderout;

		/// <summary>Set while the screen waits for data it asked for; screens that show it override it.</summary>
		public virtual bool sendingData { set { _sendingData = value; } }
		protected bool _sendingData;

		/// <summary>A plain button (no breathing effect): callBack runs when its press effect ends.</summary>
		protected void Func_SetBtnNor(GameObject btn, ButtonEvent.VoidDelegatePressFinish callBack)
		{
			EffectButtonEvent.SetButtonCallBack(btn, false, callBack);
		}
	}
}
