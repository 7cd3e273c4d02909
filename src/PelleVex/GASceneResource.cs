/*
 * Wraps one scene bundle as a downloadable resource: the constructor records its identity and
 * checks the version cache, Func_Init creates the level downloader, and Func_PostProcess either
 * loads the scene additively or discards it. A callback set by the caller runs at most once per
 * assignment, because every place that invokes it sets it to null afterwards, whether that is
 * Func_ReInit, Func_PostProcess or the loadLevelcheck coroutine. Unload releases the downloader,
 * and a forced unload also drops the pending async operation.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using XLua;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PelleVex
{
    [Serializable]
    [Hotfix]
    public class GASceneResource : AbstractDownloadableResources
    {
        public GASceneResource(int id, string name, string path, int version)
            : base(id, name)
        {
            _id = id;
            _name = name;
            _url = path;
            _version = version;
            _isCached = CachingMng.IsVersionCached(GAEntry.getpath + _url, version);
        }

        protected override void Func_Init()
        {
            // Both fields hold the same downloader, so Unload and the additive load act on one
            // object.
            _levelDownloader = DownloadManager.instance.NewLevelDownload(DownloadManager.Pipe.scene, _name, _url, _version);
            _downloader = _levelDownloader;
        }

        protected override void Func_ReInit()
        {
            // Returns early until isDone is true; after that, _finish is notified with the scene
            // name and the callback runs.
            if (!isDone) return;
            if (null != _finish)
            {
                _finish(_name);
            }
            if (null != callback)
            {
                callback();
                callback = null;
            }
        }

        protected override void Func_PostProcess()
        {
            // When _load is false, a finished async operation only fires the callback; otherwise
            // an additive load starts and a coroutine waits on it. When _load is true the
            // downloaded data is unloaded and cleared instead.
            if (!_load)
            {
                if (null != asyncOperation && asyncOperation.isDone)
                {
                    if (null != callback)
                    {
                        callback();
                        callback = null;
                    }
                }
                else
                {
                   asyncOperation = _levelDownloader.LoadAdditiveAsync();
                   // Runs on Main.instance, so the wait continues across frames after this method
                   // returns.
                   Main.instance.StartCoroutine(loadLevelcheck(asyncOperation));
                }
                // Marked cached as soon as loading is started or done.
                _isCached = true;
            }
            else
            {
                _downloader.Unload(true);
                this.Clear();
            }
            // _finish is notified on both paths, including after a discard.
            if (null != _finish)
            {
                _finish(_name);
            }
        }
        public System.Action callback;
        private LevelDownloader _levelDownloader;
        private AsyncOperation asyncOperation = null;
        /// <summary>
        /// Waits for the load, releases the downloader with false, waits one more frame, then fires
        /// and clears the callback.
        /// </summary>
        IEnumerator loadLevelcheck(AsyncOperation ao)
        {
            yield return ao;
            _downloader.Unload(false);
            yield return 0;
            if (null != callback)
            {
                callback();
                callback = null;
            }
        }

        public void Unload(bool force)
        {
            if (null != _downloader)
            {
                // A finished downloader is unloaded with its exceptions swallowed, and unused
                // assets are released; when force is true the resource is also cleared.
                if (_downloader.IsDone())
                {
                    try
                    {
                        _downloader.Unload(force);
                    }
                    catch (System.Exception)  { }

                    if (force)
                    {
                        asyncOperation = null;
                        this.Clear();
                    }
                    Resources.UnloadUnusedAssets();
                }
                else if (force)
                {
                    asyncOperation = null;
                    _downloader.DestroyAssets();
                }
            }
        }

        //properties
        private int _id;
        public int ID
        {
            get { return _id; }
        }

        private string _name;
        public string Name
        {
            get { return _name; }
        }

        private string _url;
        public string Url
        {
            get { return _url; }
        }

        private int _version;
        public int Version
        {
            get { return _version; }
        }
        private GAModelType _type;
        private bool _isCached;
    }
}
