/*
 * Typed layer over AbstractDownloader that reads assets of type T from the downloaded assetBundle,
 * while the constructor only forwards its arguments. The no-argument Get looks up the downloader's
 * own name, returns null when no bundle is loaded, and yields null through the "as" cast when the
 * asset is not a T. Get(int) indexes into every asset of type T and returns null when the index is
 * past the end.
 */
using UnityEngine;
using System;
using XLua;
using Object = UnityEngine.Object;
namespace PelleVex
{
    [Hotfix]
    public class Downloader<T> : AbstractDownloader where T : Object
    {
        public Downloader(DownloadManager.Pipe pipe, string sName, string sUrl, int nVersion, ThreadPriority priority, Action<string> UserPostProcess, bool disableCached = false, bool forceoverride = false)
            : base(pipe, sName,sUrl, nVersion, priority, UserPostProcess, disableCached, forceoverride)
        {
        }
		public virtual T Get()
		{
			if(this.assetBundle == null)
			{
				return null;
			}
			
			return assetBundle.LoadAsset(_sName) as T;
		}
		public virtual T Get(int nIndex)
		{
			Object []objs=assetBundle.LoadAllAssets(typeof(T));
			
			if(objs !=null && nIndex<objs.Length)
			{
				return objs[nIndex] as T;
			}
			
			return null;
		}
		public virtual T Get(string name)
		{
			return assetBundle.LoadAsset(name) as T;
		}

        public Object[] content
        {
            get
            {
                return assetBundle.LoadAllAssets(typeof(T));
            }
        }

    }
}
