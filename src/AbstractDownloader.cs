/*
 * Base downloader for a single resource, driven by a Unity WWW request. Start picks either a
 * direct request or a cache-aware one from CachingMng, then runs TryFinishDownload as a coroutine
 * on a DownloadScript component it adds to the Main object. On success the bytes may be written to
 * the local cache, the instance is marked ready, PostProcess removes it from its DownloadManager
 * pipe, and the user callback receives the resource name. On failure Error shows an alert whose
 * retry button calls ReTry. When _forceoverride is set, ReTry lowers the version on each attempt.
 * TimeOut, when subscribed to Main.updateEvent, raises the same error if progress stalls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Diagnostics;
using PelleVex;

/// <summary>
/// 下载器抽象。
/// </summary>
public abstract class AbstractDownloader : IDownloader {
	/// <summary>
	/// Shared base constructor; the download is not ready until TryFinishDownload succeeds.
	/// </summary>
	private AbstractDownloader(DownloadManager.Pipe pipe,string sName){
		_pipe = pipe;
		_sName = sName;
		_isReady =false;
	}

	/// <summary>
	/// 初始化下载器。
	/// </summary>
	/// <param name="pipe">Pipe.下载管道</param>
	/// <param name="sName">S name.资源名</param>
	/// <param name="sUrl">S net url.网络Url</param>
	/// <param name="nVersion">N version.版本号，版本号为-1，不管CRC是匹配都覆盖，版本号为0时，版本号与本地不同，则覆盖，</param>
	/// <param name="disableCached">是否禁用缓存Disable cached.</param>
	/// <param name="UserPostProcess">User Post Process.后处理</param>
	/// 
	protected AbstractDownloader(DownloadManager.Pipe pipe, string sName, string sUrl, int nVersion,
		ThreadPriority priority,System.Action<string> UserPostProcess,bool disableCached = false,bool forceoverride=false)
		: this(pipe,sName)
	 {
		_sUrl = sUrl;
		_userPost = UserPostProcess;
		_version = nVersion;
		_priority = priority;
		_disableCached = disableCached;
		_forceoverride = forceoverride;
	}
	/// <summary>
	/// 开始下载。
	/// </summary>
	public void Start()
	{
		Main.instance.StopTimeOutCheck();

		// 为了动态统计解压时间加上
		_startTime = Time.time;

		if (_disableCached == true)
		{
			_downloader = new WWW(_sUrl);
		}
		else{
			_downloader = CachingMng.LoadFromCacheOrDownload(_sUrl,_version);
		}
		_downloader.threadPriority = _priority;
		_downloadScript= Main.instance.gameObject.AddComponent<DownloadScript>();
		// The coroutine runs on a fresh DownloadScript component. Error destroys that component,
		// which stops the coroutine.
		_downloadScript.StartCoroutine(TryFinishDownload(_userPost,_version));

    }
	private void ReTry(){
		Main.instance.StartCoroutine(WaitReTry());
	}

	IEnumerator WaitReTry(){
		yield return new WaitForSeconds(1f);
        UnityEngine.Debug.Log("WaitReTry:"+ _version+"~~~_forceoverride:"+_forceoverride);
        // Each retry with force override lowers the version by one. For example, 1 becomes 0,
        // which re-enables caching; the next retry gives -1, which switches the URL back from the
        // config server to the file path. At -1 the guard fails, so later retries keep that state.
        if (_forceoverride == true && _version >= 0)
        {
        	_version--;
        	if (_version <= 0)
        	{
        		_disableCached = false;
        	}

        	//版本降到-1时，改用文件地址下载
        	if (_version == -1)
        	{
        		_sUrl = CachingMng.FileServerUrlToFileUrl(_sUrl);
        	}
        }
        
        Start();
    }

    private void Exit(){
    	//退出游戏
    	GameFacade.Instance.SendNotification("exit application");
    }

	private void Wait()
	{
		// Removing the handler before adding it keeps TimeOut subscribed only once, even if Wait
		// runs repeatedly.
		Main.updateEvent -= TimeOut;
 		Main.updateEvent += TimeOut;
	}

	void Error(){
		UnityEngine.Object.Destroy(_downloadScript);
		// The alert's callback is ReTry, so the user's confirm restarts the download. The
		// downloader also leaves its pipe at once.
		GameFacade.Instance.SendNotification("AlertMediatorshow message", 
			new AlertInfo(GATextManager.Instance.GetByID("260008"),GATextManager.Instance.GetByID("130002"),GATextManager.Instance.GetByID("130003"), ReTry, false));
			DownloadManager.instance.RemoveDownload(_pipe, this);
	}

	/// <summary>
	/// 试图完成下载。
	/// </summary>
	/// <returns>The finish download.</returns>
	/// <param name="UserPostProcess">User post process.</param>
	IEnumerator TryFinishDownload(System.Action<string> UserPostProcess,int nVersion)
	{
		// Yielding a WWW suspends the coroutine until the request finishes, whether it succeeds or
		// fails.
		yield return _downloader;
		if (!String.IsNullOrEmpty(_downloader.error))
		{
						Error();
						yield break;
		
		}
		//如果是自定义文件，则放入缓存中
		if (_disableCached == false)
		{
				// CacheFile does nothing for version -1 or for a version already cached.
				CachingMng.CacheFile(_sUrl,_downloader.bytes,nVersion);
		}

		_isReady = true;
		Main.updateEvent -= TimeOut;
		// The pipe entry is removed through PostProcess before the user callback runs.
		CoroutineHelper.Invoke(PostProcess);
        if (UserPostProcess != null)
        {
            UserPostProcess(_sName);
        }
  	}

  	float _lastProgress = 0;
  	float _timeOutStart;
  	void TimeOut(){
        try
        {
        	// Stall check every 30 seconds. If progress moved less than 0.0001 since the previous
        	// check, for example 0.42 then 0.42, the download is treated as failed.
        	if (Time.time - _timeOutStart > 30)
        	{
        		_timeOutStart = Time.time;
        		if (Mathf.Abs(ProgressFloat() - _lastProgress) < 0.0001f)
        		{
	        		Main.updateEvent -= TimeOut;
	        		Error();
	        		_downloader = null;
    			}
    			_lastProgress = ProgressFloat();
	        }
	       
	       
        }catch {
			// Any exception simply unsubscribes the check, so it never runs again for this
			// download.
			Main.updateEvent -= TimeOut;
		}
  	}

	/// <summary>
	/// 后处理。
	/// </summary>
	protected virtual void PostProcess()
	{
		DownloadManager.instance.RemoveDownload(_pipe, this);
	}

	/// <summary>
	/// 下载文件或者Bundle的文件名.
	/// </summary>
	/// <value>The name.</value>
	public string name    {  get { return _sName; }    }

	/// <summary>
	/// 返回下载器的标识符.
	/// </summary>
	/// <returns>The ident.</returns>
	public string Identifier() { return "[" + _sName + "]"; }

	/// <summary>
	/// 下载器的管道。
	/// </summary>
	/// <returns>The pip.</returns>
	public DownloadManager.Pipe Pipe() { return _pipe; }

	/// <summary>
	/// 下载的网络地址.
	/// </summary>
	/// <returns>The net.</returns>
	public string Url() { return _sUrl; }

	/// <summary>
	/// 输出下载过程。
	/// </summary>
	/// <returns>The float.</returns>
	public float ProgressFloat()
	{
		// Returns 0 when there is no request, when it failed, or when reading it throws.
		if(_downloader==null)
		{
			return 0f;
		}
        
        try {
        	if (!string.IsNullOrEmpty(_downloader.error))
			{
				return 0f;
			}
			return _downloader.progress;
        }catch{
        	return 0f;
        }
	}

	/// <summary>
	/// 打印下载进度
	/// </summary>
	/// <returns>The progress.</returns>
	public string Progress()
	{
		// Unlike ProgressFloat, this assumes _downloader is not null.
		if(!string.IsNullOrEmpty(_downloader.error))
		{
			return "(" + _downloader.url + ") " + _downloader.error;
		}
		return string.Format("{0:P2}", _downloader.progress);
	}

	/// <summary>
	/// 是否下载成功.
	/// </summary>
	/// <returns><c>true</c>, if done was ised, <c>false</c> otherwise.</returns>
	public bool IsDone()
	{
		if(_downloader==null)
		{
			return false;
		}
		try{
			if( string.IsNullOrEmpty(_downloader.error))
			{
					// Success needs both no error and _isReady, which only TryFinishDownload sets.
					return _isReady;
			}

		}catch{

		}
		return false;
	}


	/// <summary>
	/// 取AssetBundle。
	/// </summary>
	/// <value>The asset bundle.</value>
	public AssetBundle assetBundle
	{
		get
		{ 
			// The bundle is read from the WWW once and then reused, both here and in
			// GetAssetBundle.
			if (_assetBundle == null)
			{
                _assetBundle = _downloader.assetBundle;
			}
			return _assetBundle;
		}
	}

    public AssetBundle GetAssetBundle()
    {
        if (_assetBundle == null)
        {
            _assetBundle = _downloader.assetBundle;
        }
        return _assetBundle;
    }


    
	/// <summary>
	/// 停止下载.
	/// </summary>
	public void Stop()
	{
		DownloadManager.instance.RemoveDownload(_pipe, this);
	}


	/// <summary>
	/// 释放资源.
	/// </summary>
	/// <param name="unloadAll">If set to <c>true</c> unload all.</param>
	public void Unload(bool unloadAll)
	{
		try
		{
			//当assetbundle的母体unload时，下面的unload会报错
			if( unloadAll )
			{
				// Assets are destroyed before their bundles are unloaded.
				DestroyAssets();
			}

			DownloadManager.instance.Unload(_sUrl);

			if( _assetBundle!=null)
			{
				_assetBundle.Unload(unloadAll);
			}

			if( _downloader!=null)
			{

				if( _downloader.assetBundle!=null)
				{
					_downloader.assetBundle.Unload(unloadAll);
				}

				// Disposing the WWW and clearing it makes ProgressFloat and IsDone report 0 and
				// false afterwards.
				_downloader.Dispose();
				_downloader = null;
			}

		}
		catch
		{}
	}

	public void DestroyAssets()
	{
		if (_assets == null)
		{
			return;
		}
		try{
		foreach(UnityEngine.Object o in _assets)
		{
			if( o!=null)
			{
				// The second argument, true, allows asset objects to be destroyed, not only scene
				// instances.
				UnityEngine.Object.DestroyImmediate(o, true);
			}
		}
		}catch{
			
		}
	}

	/// <summary>
	/// 获取下载器对象.
	/// </summary>
	/// <value>The www.</value>
	public WWW www
	{
		get
		{
			return _downloader;
		}
	}
	//========================================
	protected float _startTime;
	protected float _decryptTime;
	protected WWW _downloader;
	protected AssetBundle _assetBundle;
	protected DownloadManager.Pipe _pipe;
	protected string _sName;
	protected bool _isReady;
	protected bool _isCached;
	protected string _sUrl;
	protected System.Action<string> _userPost;
	protected int _version;
	protected ThreadPriority _priority;
	protected object[] _assets;
    private DownloadScript _downloadScript;
	protected bool _disableCached = false;
	protected bool _forceoverride;
}
