/*
 * Wraps an AnimationClip stored in a downloadable asset bundle, along with its id, name, url,
 * version and preload flag. Func_Init creates the downloader. Func_PostProcess then either
 * extracts a copy of the clip or unloads the bundle. Func_ReInit rebuilds the clip from a finished
 * download, and Func_Unload destroys the clip and releases the bundle.
 */
using System;
using UnityEngine;
using XLua;

namespace PelleVex
{
    //动画资源 - 延展自可下载资源
    [Hotfix]
    public class GAAnimationResource : AbstractDownloadableResources
    {
        //变量
        private AnimationClip _animVar;
        private int _idVar;
        private string _nameVar;
        private string _urlVar;
        private int _versionVar;

        private bool _isCachedVar;
        private bool _isStaticVar;

        private int _boneVar;

        private int _typeVar;

        private int _groupVar;

        public Action<AnimationClip> callbackVar;

        //构造
        public GAAnimationResource(int id, string name, string path, int version, bool isStatic, int type)
            : base(id, name)
        {
            _idVar = id;
            _nameVar = name;
            _urlVar = path;
            _versionVar = version;
            // Cached state is checked against GAEntry.getpath joined to the url, at this version;
            // PostProcess sets it true once the clip is extracted.
            _isCachedVar = CachingMng.IsVersionCached(GAEntry.getpath + _urlVar, version);
            _isStaticVar = isStatic;
            _typeVar = type;
        }

        //初始化
        protected override void Func_Init()
        {
            // Every later step reads the bundle through this downloader, so it must exist before
            // PostProcess or ReInit run.
            _downloader = DownloadManager.instance.NewDownload<AnimationClip>(DownloadManager.Pipe.P2, _nameVar, _urlVar, _versionVar);
        }

		//重新初始化
		protected override void Func_ReInit()
		{
			// Nothing is rebuilt and _finish is not called until the download is done.
			if(!isDone)
			{
				return;
			}

            // An instantiated copy is kept, renamed so it carries the resource name rather than a
            // clone name.
            _animVar = UnityEngine.Object.Instantiate(_downloader.GetAssetBundle().LoadAsset(_nameVar, typeof(AnimationClip))) as AnimationClip;
            _animVar.name = _nameVar;

			if(_finish != null)
			{
				_finish(_nameVar);
			}
		}
		
		//动画
		public AnimationClip animation
		{
			get
			{
				return _animVar;
			}
		}
		
		//后处理
		protected override void Func_PostProcess()
		{
			// The clip is only extracted for preloaded resources or those flagged for loading.
			if(_isStaticVar || _load)
			{
                _animVar = UnityEngine.Object.Instantiate(_downloader.GetAssetBundle().LoadAssetAsync(_nameVar, typeof(AnimationClip)).asset) as AnimationClip;
                _animVar.name = _nameVar;
				_isCachedVar = true;
                
				if(callbackVar != null)
				{
					// The callback fires once and is then cleared, so a later PostProcess cannot
					// deliver the clip to it again.
					callbackVar(_animVar);
					callbackVar = null;
				}
			}
			else
			{
                // Otherwise the bundle and its loaded objects are dropped at once, keeping only
                // the metadata.
                _downloader.Unload(true);
                Clear();
			}

			if(_finish != null)
			{
				_finish(_nameVar);
			}
		}

		//卸载物体
		public void Func_Unload(bool force)
		{
			try
			{
				if(_animVar != null)
				{
					// The true flag permits destroying asset objects; any exception during this
					// teardown is swallowed.
					UnityEngine.Object.DestroyImmediate(_animVar, true);
				}

				if(_downloader == null)
				{
					return;
				}

                _downloader.Unload(true);
                Clear();
			}
			catch
			{}
		}

		//骨骼数
		public int BoneVar
		{
			get
			{
				return _boneVar;
			}
		}

        //类型
        public int TypeVar
        {
            get
            {
                return _typeVar;
            }
        }

        public int GroupVar
        {
            get
            {
                return _groupVar;
            }
        }

        public int ID
        {
            get
            {
                return _idVar;
            }
        }

        public string Name
        {
            get
            {
                return _nameVar;
            }
        }

        public string Url
        {
            get
            {
                return _urlVar;
            }
        }

        public int Version
        {
            get
            {
                return _versionVar;
            }
        }

        public bool IsCached
        {
            get
            {
                return _isCachedVar;
            }
            set
            {
                _isCachedVar = value;
            }
        }

        public AbstractDownloader DownLoader
        {
            get
            {
                return _downloader as AbstractDownloader;
            }
        }

        //是否是预加载
        public bool IsStatic
        {
            get
            {
                return _isStaticVar;
            }
        }
    }
}
