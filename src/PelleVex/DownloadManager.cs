/*
 * Throttles and de-duplicates asset downloads through one shared instance. Every creation method
 * first looks up its key in _assetPool and returns the downloader already stored there. Otherwise
 * it builds a downloader and records it in its Pipe's list and in the pool. It then either starts
 * the downloader at once or appends it to a first-in, first-out waiting list when all slots are
 * taken or block is set. RemoveDownload frees a slot, and clearing block drains that waiting list.
 * IsDone and IsAllDone read the per-pipe lists, while Unload and UnLoadAll leave those lists, the
 * waiting list and the slot counter untouched.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PelleVex
{
    public class DownloadManager
    {
        /// <summary>
        /// Created eagerly by the static initializer; the constructor is private, so instance is
        /// the only way to reach it.
        /// </summary>
        private static readonly DownloadManager _singleton = new DownloadManager();
        /// <summary>
        /// When true, no new download starts and new requests queue instead; write it through block
        /// so that clearing it drains the queue.
        /// </summary>
        private bool _block;
        /// <summary>
        /// Slot limit compared against curConcurrentDownload before any Start in this class.
        /// </summary>
        private int _maxConcurrentDownload;
        /// <summary>
        /// Incremented right before each Start and decremented by RemoveDownload; lowering the
        /// limit below it leaves it above the limit until enough removals bring it down.
        /// </summary>
        public int curConcurrentDownload;
        /// <summary>
        /// One list per Pipe value, indexed by (int)pipe. A downloader joins its pipe's list when
        /// created, whether it starts or queues, and leaves only through RemoveDownload.
        /// </summary>
        private List<List<IDownloader>> _downloadingItems;
        /// <summary>
        /// Downloaders created while no slot was free or block was set; CheckWaitingDownloadList
        /// starts them in insertion order.
        /// </summary>
        private List<IDownloader> _waitingDownloadList;
        /// <summary>
        /// Maps a key to its downloader so a repeated request returns the same object. The key is
        /// the raw sPath or GetUrl(sPath), depending on the method, so one path can end up under
        /// two keys.
        /// </summary>
        private Dictionary<string, IDownloader> _assetPool;
        public bool block
        {
            get
            {
                return this._block;
            }
            set
            {
                this._block = value;
                // Only the change to false acts here; setting true stops future starts but leaves
                // running downloads alone.
                if (!this._block)
                {
                    this.CheckWaitingDownloadList();
                }
            }
        }
        public int maxConcurrentDownload
        {
            get
            {
                return this._maxConcurrentDownload;
            }
            set
            {
                this._maxConcurrentDownload = value;
                // Persists the limit under the maxConcurrentDownload key. The constructor writes
                // the field directly, so its default of 10 is not saved. Raising the limit does
                // not start queued downloads by itself: they wait for the next RemoveDownload or
                // block change, and a new request can start ahead of them.
                PlayerPrefs.SetInt("maxConcurrentDownload", value);
                PlayerPrefs.Save();
            }
        }
        public static DownloadManager instance
        {
            get
            {
                return DownloadManager._singleton;
            }
        }
        private DownloadManager()
        {
            this._maxConcurrentDownload = 10;
            this._downloadingItems = new List<List<IDownloader>>();
            // Relies on Singles being the last Pipe member: the loop adds seven lists, for values
            // 0 to 6, so a member added after Singles would index past the end.
            for (DownloadManager.Pipe pipe = DownloadManager.Pipe.P0; pipe <= DownloadManager.Pipe.Singles; pipe++)
            {
                this._downloadingItems.Add(new List<IDownloader>());
            }
            this._assetPool = new Dictionary<string, IDownloader>();
            this._waitingDownloadList = new List<IDownloader>();
        }
        public Downloader<T> DownLoadAndCache<T>(DownloadManager.Pipe pipe, string sName, string sPath, Action<string> UserPostProcess) where T : UnityEngine.Object
        {
            // This shorthand sets both disableCached and forceoverride to true, while the
            // versioned overloads below pass false for both.
            return this.DownLoadAndCache<T>(pipe, sName, sPath, -1, UserPostProcess, true, true);
        }
        public Downloader<T> DownLoadAndCache<T>(DownloadManager.Pipe pipe, string sName, string sPath, int nVersion, Action<string> UserPostProcess) where T : UnityEngine.Object
        {
            return this.DownLoadAndCache<T>(pipe, sName, sPath, nVersion, UserPostProcess, false, false);
        }
        public Downloader<T> DownLoadAndCache<T>(DownloadManager.Pipe pipe, string sName, string sPath, int nVersion) where T : UnityEngine.Object
        {
            return this.DownLoadAndCache<T>(pipe, sName, sPath, nVersion, null, false, false);
        }
        public Downloader<T> DownLoadAndCache<T>(DownloadManager.Pipe pipe, string sName, string sPath, int nVersion, Action<string> UserPostProcess, bool disableCached, bool forceoverride = false) where T : UnityEngine.Object
        {
            UnityEngine.Debug.Log("DownLoadAndCache<T> version: " + nVersion + "~~~path:" + sPath+"~~_assetPool.ContainsKey (sPath):"+ _assetPool.ContainsKey(sPath));
            // Keyed by the raw sPath, not GetUrl, unlike NewDownload<T>. A hit is cast with as,
            // which gives null if the key holds a downloader of another type.
            if (this._assetPool.ContainsKey(sPath))
            {
                UnityEngine.Debug.Log("key~~~path:" + sPath);
                return this._assetPool[sPath] as Downloader<T>;
            }
            Downloader<T> downloader = new Downloader<T>(pipe, sName, sPath, nVersion, ThreadPriority.Normal, UserPostProcess, disableCached, forceoverride);
            // The pool and pipe list are filled before the start decision, so a queued downloader
            // already counts as not done for IsDone and is returned by later lookups.
            this._assetPool.Add(sPath, downloader);
            this._downloadingItems[(int)pipe].Add(downloader);
            // Slot gate repeated in every creation method. For example, with a limit of 10 and 9
            // running, this request starts and the count becomes 10; the next request queues.
            if (this.curConcurrentDownload < this.maxConcurrentDownload && !this.block)
            {
                this.curConcurrentDownload++;
                downloader.Start();
            }
            else
            {
                this._waitingDownloadList.Add(downloader);
            }
            return downloader;
        }
        public Downloader<T> NewDownload<T>(DownloadManager.Pipe pipe, string sName, string sPath) where T : UnityEngine.Object
        {
            return this.NewDownload<T>(pipe, sName, sPath, -1, ThreadPriority.Normal, null);
        }
        public Downloader<T> NewDownload<T>(DownloadManager.Pipe pipe, string sName, string sPath, Action<string> UserPostProcess) where T : UnityEngine.Object
        {
            return this.NewDownload<T>(pipe, sName, sPath, -1, ThreadPriority.Normal, UserPostProcess);
        }
        public Downloader<T> NewDownload<T>(DownloadManager.Pipe pipe, string sName, string sPath, Action<string> UserPostProcess, bool isClearCache) where T : UnityEngine.Object
        {
            return this.NewDownload<T>(pipe, sName, sPath, -1, ThreadPriority.Normal, UserPostProcess, isClearCache);
        }
        public Downloader<T> NewDownload<T>(DownloadManager.Pipe pipe, string sName, string sPath, int nVersion) where T : UnityEngine.Object
        {
            return this.NewDownload<T>(pipe, sName, sPath, nVersion, ThreadPriority.Normal, null);
        }
        public Downloader<T> NewDownload<T>(DownloadManager.Pipe pipe, string sName, string sPath, bool noCache) where T : UnityEngine.Object
        {
            return this.NewDownload<T>(pipe, sName, sPath, -1, ThreadPriority.Normal, null, noCache);
        }
        public Downloader<T> NewDownload<T>(DownloadManager.Pipe pipe, string sName, string sPath, int nVersion, ThreadPriority priority, Action<string> UserPostProcess) where T : UnityEngine.Object
        {
            return this.NewDownload<T>(pipe, sName, sPath, nVersion, ThreadPriority.Normal, UserPostProcess, false);
        }
        public Downloader<T> NewDownload<T>(DownloadManager.Pipe pipe, string sName, string sPath, int nVersion, ThreadPriority priority, Action<string> UserPostProcess, bool noCache) where T : UnityEngine.Object
        {
            // Looks up GetUrl(sPath), so the prefixed string is both the pool key and the address
            // handed to the downloader.
            if (this._assetPool.ContainsKey(this.GetUrl(sPath)))
            {
                return this._assetPool[this.GetUrl(sPath)] as Downloader<T>;
            }
            // noCache goes into the constructor slot that DownLoadAndCache fills with
            // disableCached.
            Downloader<T> downloader = new Downloader<T>(pipe, sName, this.GetUrl(sPath), nVersion, priority, UserPostProcess, noCache, false);
            this._downloadingItems[(int)pipe].Add(downloader);
            this._assetPool.Add(this.GetUrl(sPath), downloader);
            if (this.curConcurrentDownload < this.maxConcurrentDownload && !this.block)
            {
                this.curConcurrentDownload++;
                downloader.Start();
            }
            else
            {
                this._waitingDownloadList.Add(downloader);
            }
            return downloader;
        }
        public GameObjectDownloader NewGameObjectDownload(DownloadManager.Pipe pipe, string sName, string sPath)
        {
            return this.NewGameObjectDownload(pipe, sName, sPath, -1, ThreadPriority.Normal, null);
        }
        public GameObjectDownloader NewGameObjectDownload(DownloadManager.Pipe pipe, string sName, string sPath, int nVersion)
        {
            return this.NewGameObjectDownload(pipe, sName, sPath, nVersion, ThreadPriority.Normal, null);
        }
        public GameObjectDownloader NewGameObjectDownload(DownloadManager.Pipe pipe, string sName, string sPath, Action<string> UserPostProcess)
        {
            return this.NewGameObjectDownload(pipe, sName, sPath, -1, ThreadPriority.Normal, UserPostProcess);
        }
        public GameObjectDownloader NewGameObjectDownload(DownloadManager.Pipe pipe, string sName, string sPath, int nVersion, ThreadPriority priority, Action<string> UserPostProcess)
        {
            // Keyed and downloaded by GetUrl(sPath), like NewDownload<T>.
            if (this._assetPool.ContainsKey(this.GetUrl(sPath)))
            {
                return this._assetPool[this.GetUrl(sPath)] as GameObjectDownloader;
            }
            GameObjectDownloader gameObjectDownloader = new GameObjectDownloader(pipe, sName, this.GetUrl(sPath), nVersion, priority, UserPostProcess);
            this._downloadingItems[(int)pipe].Add(gameObjectDownloader);
            this._assetPool.Add(this.GetUrl(sPath), gameObjectDownloader);
            if (this.curConcurrentDownload < this.maxConcurrentDownload && !this.block)
            {
                this.curConcurrentDownload++;
                gameObjectDownloader.Start();
            }
            else
            {
                this._waitingDownloadList.Add(gameObjectDownloader);
            }
            return gameObjectDownloader;
        }
        public NguiDownloader NewNguiDownload(DownloadManager.Pipe pipe, string sName, string sPath)
        {
            return this.NewNguiDownload(pipe, sName, sPath, -1, ThreadPriority.Normal, null);
        }
        public NguiDownloader NewNguiDownload(DownloadManager.Pipe pipe, string sName, string sPath, int nVersion)
        {
            return this.NewNguiDownload(pipe, sName, sPath, nVersion, ThreadPriority.Normal, null);
        }
        public NguiDownloader NewNguiDownload(DownloadManager.Pipe pipe, string sName, string sPath, Action<string> UserPostProcess)
        {
            return this.NewNguiDownload(pipe, sName, sPath, -1, ThreadPriority.Normal, UserPostProcess);
        }
        public NguiDownloader NewNguiDownload(DownloadManager.Pipe pipe, string sName, string sPath, int nVersion, ThreadPriority priority, Action<string> UserPostProcess)
        {
            // sPath is used as given, with no GetUrl prefix, for both key and downloader.
            if (this._assetPool.ContainsKey(sPath))
            {
                return this._assetPool[sPath] as NguiDownloader;
            }
            NguiDownloader nguiDownloader = new NguiDownloader(pipe, sName, sPath, nVersion, priority, UserPostProcess);
            this._downloadingItems[(int)pipe].Add(nguiDownloader);
            this._assetPool.Add(sPath, nguiDownloader);
            if (this.curConcurrentDownload < this.maxConcurrentDownload && !this.block)
            {
                this.curConcurrentDownload++;
                nguiDownloader.Start();
            }
            else
            {
                this._waitingDownloadList.Add(nguiDownloader);
            }
            return nguiDownloader;
        }
        public Downloader NewDownload(DownloadManager.Pipe pipe, string sName, string sPath, int nVersion)
        {
            return this.NewDownload(pipe, sName, sPath, nVersion, ThreadPriority.Normal, null);
        }
        public Downloader NewDownload(DownloadManager.Pipe pipe, string sName, string sPath, int nVersion, Action<string> UserPostProcess)
        {
            return this.NewDownload(pipe, sName, sPath, nVersion, ThreadPriority.Normal, UserPostProcess);
        }
        public Downloader NewDownload(DownloadManager.Pipe pipe, string sName, string sPath, int nVersion, ThreadPriority priority, Action<string> UserPostProcess)
        {
            // Shares _assetPool with the generic methods; a key first created by another method of
            // a different downloader type yields null here because of the as cast.
            if (this._assetPool.ContainsKey(sPath))
            {
                return this._assetPool[sPath] as Downloader;
            }
            Downloader downloader = new Downloader(pipe, sName, sPath, nVersion, priority, UserPostProcess);
            this._downloadingItems[(int)pipe].Add(downloader);
            this._assetPool.Add(sPath, downloader);
            if (this.curConcurrentDownload < this.maxConcurrentDownload && !this.block)
            {
                this.curConcurrentDownload++;
                downloader.Start();
            }
            else
            {
                this._waitingDownloadList.Add(downloader);
            }
            return downloader;
        }
        public LevelDownloader NewLevelDownload(DownloadManager.Pipe pipe, string sName, string sPath, int nVersion)
        {
            return this.NewLevelDownload(pipe, sName, sPath, nVersion, ThreadPriority.Normal, null);
        }
        public LevelDownloader NewLevelDownload(DownloadManager.Pipe pipe, string sName, string sPath, int nVersion, ThreadPriority priority, Action<string> UserPostProcess)
        {
            // Prefixed with GetUrl; NewLeveUpdatelDownload below differs only in using sPath
            // unprefixed.
            if (this._assetPool.ContainsKey(this.GetUrl(sPath)))
            {
                return this._assetPool[this.GetUrl(sPath)] as LevelDownloader;
            }
            LevelDownloader levelDownloader = new LevelDownloader(pipe, sName, this.GetUrl(sPath), nVersion, priority, UserPostProcess);
            this._downloadingItems[(int)pipe].Add(levelDownloader);
            this._assetPool.Add(this.GetUrl(sPath), levelDownloader);
            if (this.curConcurrentDownload < this.maxConcurrentDownload && !this.block)
            {
                this.curConcurrentDownload++;
                levelDownloader.Start();
            }
            else
            {
                this._waitingDownloadList.Add(levelDownloader);
            }
            return levelDownloader;
        }
        public LevelDownloader NewLeveUpdatelDownload(DownloadManager.Pipe pipe, string sName, string sPath, int nVersion, ThreadPriority priority, Action<string> UserPostProcess)
        {
            if (this._assetPool.ContainsKey(sPath))
            {
                return this._assetPool[sPath] as LevelDownloader;
            }
            LevelDownloader levelDownloader = new LevelDownloader(pipe, sName, sPath, nVersion, priority, UserPostProcess);
            this._downloadingItems[(int)pipe].Add(levelDownloader);
            this._assetPool.Add(sPath, levelDownloader);
            if (this.curConcurrentDownload < this.maxConcurrentDownload && !this.block)
            {
                this.curConcurrentDownload++;
                levelDownloader.Start();
            }
            else
            {
                this._waitingDownloadList.Add(levelDownloader);
            }
            return levelDownloader;
        }
        private string GetUrl(string sPath)
        {
            // Plain concatenation with no separator inserted; the result serves as both pool key
            // and download address for the methods that call it.
            return GAEntry.getpath + sPath;
        }
        public void RemoveDownload(DownloadManager.Pipe pipe, IDownloader downloader)
        {
            // Remove does nothing when the downloader is not in that pipe's list, but the slot
            // count is still decremented, so pass the pipe used at creation.
            this._downloadingItems[(int)pipe].Remove(downloader);
            this.curConcurrentDownload--;
            // A call with the count already at 0 would give -1 and let one extra download start
            // past the limit, so it is reset to 0.
            if (this.curConcurrentDownload < 0)
            {
                this.curConcurrentDownload = 0;
            }
            // Hands the freed slot to the oldest queued downloader, if there is one.
            this.CheckWaitingDownloadList();
        }
        private void CheckWaitingDownloadList()
        {
            // Starts queued downloaders oldest first, recursing once per start until slots are
            // full, block is set or the queue is empty. Example: with a limit of 10, 7 running and
            // 5 queued, it starts three, leaving the count at 10 and two still queued.
            if (this.curConcurrentDownload < this.maxConcurrentDownload && !this.block && this._waitingDownloadList.Count > 0)
            {
                this.curConcurrentDownload++;
                this._waitingDownloadList[0].Start();
                this._waitingDownloadList.RemoveAt(0);
                this.CheckWaitingDownloadList();
            }
        }
        public void Unload(string sUrl)
        {
            // Only drops the pool entry. The downloader is not unloaded and stays in its pipe
            // list, so the next request for this key creates a fresh downloader. A null sUrl makes
            // ContainsKey throw.
            if (this._assetPool.ContainsKey(sUrl))
            {
                this._assetPool.Remove(sUrl);
            } else if (sUrl.Contains (GAEntry.getpath)&& sUrl.Contains ("configlist")) {
                var oldUrl = CachingMng.FileUrlToServerUrl (sUrl);
                if (this._assetPool.ContainsKey(oldUrl))
                {
                    this._assetPool.Remove(oldUrl);
                }
            }
        }
        public void UnLoadAll()
        {
            // Keys are copied first so the dictionary can change while downloaders unload without
            // breaking enumeration; the ContainsKey check skips any key already removed by then.
            List<string> list = new List<string>();
            foreach (KeyValuePair<string, IDownloader> current in this._assetPool)
            {
                list.Add(current.Key);
            }
            foreach (string current2 in list)
            {
                if (this._assetPool.ContainsKey(current2))
                {
                    // Each pooled downloader gets Unload(true) before the pool is cleared.
                    this._assetPool[current2].Unload(true);
                }
            }
            this._assetPool.Clear();
        }
        public bool IsAllDone()
        {
            // Queued downloaders sit in their pipe lists too, so this stays false until
            // RemoveDownload has taken every created downloader out.
            for (DownloadManager.Pipe pipe = DownloadManager.Pipe.P0; pipe <= DownloadManager.Pipe.Singles; pipe++)
            {
                if (!this.IsDone(pipe))
                {
                    return false;
                }
            }
            return true;
        }
        public bool IsDone()
        {
            // Checks only P0; the other pipes are ignored.
            return this.IsDone(DownloadManager.Pipe.P0);
        }
        public bool IsDone(DownloadManager.Pipe pipe)
        {
            return this._downloadingItems[(int)pipe].Count == 0;
        }
        public List<IDownloader> GetDownloadingItems(DownloadManager.Pipe pipe)
        {
            // Returns the live list, not a copy, so changes made by the caller alter what IsDone
            // reports.
            return this._downloadingItems[(int)pipe];
        }
        public int Count
        {
            get
            {
                // Counts pool entries, including finished and still-queued downloaders, not active
                // downloads.
                return this._assetPool.Count;
            }
        }
        /// <summary>
        /// Values double as indexes into _downloadingItems: P5 is the fifth member, so its index is
        /// 4, and scene and Singles are 5 and 6.
        /// </summary>
        public enum Pipe
        {
            P0,
            P1,
            P2,
            P3,
            P5,
            scene,
            Singles
        }
    }
}
