/*
 * Specialises the typed downloader for GameObject. Every Get overload returns a new instance made
 * with GameObject.Instantiate, not the asset stored in the bundle. The no-argument and bool
 * overloads also pass that instance to Main.instance.ResetShader.
 */
using UnityEngine;
using System;
using XLua;
using Object = UnityEngine.Object;

namespace PelleVex
{
    [Hotfix]
    public class GameObjectDownloader : Downloader<GameObject>
    {
		public GameObjectDownloader(DownloadManager.Pipe pipe, string sName, string sUrl, int nVersion, ThreadPriority priority, Action<string> UserPostProcess)
            : base(pipe, sName, sUrl, nVersion, priority, UserPostProcess)
        {
        }

		public override GameObject Get()
		{
			GameObject go = (GameObject)GameObject.Instantiate(base.Get ());
			
			ResetShader(go);
			
			return go;
		}
		
		public virtual GameObject Get(bool active)
		{
			GameObject go = (GameObject)GameObject.Instantiate(base.Get ());
			
			ResetShader(go);
			
			// The copy is deactivated only when false is passed, so active stays the default.
			if(!active)
			{
				go.SetActive(false);
			}
			
			return go;
		}

		public override GameObject Get(int nIndex)
		{
			Object obj = base.Get (nIndex);
			
			// When the base lookup finds nothing, this returns null instead of instantiating.
			if(obj!=null)
			{
				return GameObject.Instantiate(obj) as GameObject;
			}
			
			return obj as GameObject;
		}

		public override GameObject Get(string name)
		{
			// Unlike the other overloads, this one does not call ResetShader on the copy.
			return (GameObject)GameObject.Instantiate(base.Get (name));
		}

        protected override void PostProcess()
        {
            base.PostProcess();
        }

        void ResetShader(GameObject go)
        {
            Main.instance.ResetShader(go);
        }

    }
}
