/*
 * Downloads web images into a per-path texture cache and shows them on NGUI-style UITexture
 * components. With version -1 a request is a plain WWW; any other version goes through CachingMng.
 * A coroutine on Main.instance waits for the request, hands the bytes to CachingMng.CacheFile and
 * records the texture and version in _dict. Func_LoadTexture2D groups concurrent requests for one
 * path in downloadingRes, and CheckTimeOut, run through Main.updateEvent, replays still-pending
 * requests after 10 seconds. The special-item route instead uses the single shared www field with
 * its own timeout and cancel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PelleVex;
using UnityEngine;

public class GALoadWebTexture
{
    public GameObject objVar;
    public GameObject goTempVar;
    private static GALoadWebTexture _instanceVar;
    /// <summary>
    /// The WWW most recently handed to any coroutine. Each coroutine overwrites it when it starts,
    /// so Progress reports only the latest download.
    /// </summary>
    private WWW currentDownloaderVar;

    /// <summary>
    /// Keyed by path. A hit also needs an equal version, so asking for another version downloads
    /// again and replaces the entry.
    /// </summary>
    private Dictionary<string, TextureInfo> _dict = new Dictionary<string, TextureInfo>();
    /// <summary>
    /// Lazily created singleton. The class is not a MonoBehaviour, so every coroutine here runs on
    /// Main.instance and per-frame checks hook Main.updateEvent.
    /// </summary>
    public static GALoadWebTexture InstanceVar
    {
        get
        {
            if (_instanceVar == null)
            {
                _instanceVar = new GALoadWebTexture();
            }
            return _instanceVar;
        }
    }

    /// <summary>
    /// Warms the cache without a target object. The callback gets 1 on a cache hit or success and 0
    /// on an error. An empty path returns without calling back.
    /// </summary>
    public void Func_SilentDownLoadTexture2D(string path, int version, Action<int> callback = null)
    {
        if (!path.Equals(string.Empty))
        {
            if (_dict.ContainsKey(path) && _dict[path].versionVar == version)
            {
                if (callback != null)
                    callback(1);
                return;
            }
            WWW www;
            // The second argument gets a "?time=" suffix built from local time in "yyyyMMddhhmmss"
            // form, where hh is the 12-hour clock.
            if (version == -1)
                www = new WWW(path);
            else
                www = CachingMng.LoadFromCacheOrDownload(path, path + "?time=" + DateTime.Now.ToString("yyyyMMddhhmmss"), version);
            Main.instance.StartCoroutine(Func_SilentLoadTexture(www, version, path, callback));
        }
    }
    private IEnumerator Func_SilentLoadTexture(WWW www, int version, string path, Action<int> callback = null)
    {
        currentDownloaderVar = www;
        yield return www;
        if (www.error == null)
        {
            var macth = www.url;
            if (www.url.Contains("?"))
                macth = www.url.Substring(0, www.url.LastIndexOf('?'));
            CachingMng.CacheFile(macth, www.bytes, version);

            var info = new TextureInfo();
            info.urlVar = path;
            info.versionVar = version;
            info.textureVar = www.texture;
            // Overwriting rather than adding keeps one entry per path when a newer version
            // arrives.
            if (_dict.ContainsKey(path))
                _dict[path] = info;
            else
                _dict.Add(path, info);

            if (callback != null)
                callback(1);
        }
        else
        {
            if (callback != null)
                callback(0);
        }
    }

    /// <summary>
    /// On a cache hit the texture goes straight onto the existing UITexture, so go must already
    /// carry one. The download route adds the component when it is missing.
    /// </summary>
    public void Func_LoadTexture2D(GameObject go, string path, int version = -1, Action<int> callback = null)
    {
        if (go == null || path.Equals(string.Empty))
            return;
        if (_dict.ContainsKey(path) && _dict[path].versionVar == version)
        {
            go.GetComponent<UITexture>().mainTexture = _dict[path].textureVar;
            if (callback != null)
                callback(1);
            return;
        }
        DownloadInfo info = new DownloadInfo();
        info.go = go;
        info.path = path;
        info.version = version;
        info.callback = callback;
        // A download for this path is already running. This request is added to its list and gets
        // the texture and its callback when that download finishes.
        if (downloadingRes.ContainsKey(path))
        {
            downloadingRes[path].Add(info);
            return;
        }
        // The request that starts the download is element 0 of the list. Its callback also reaches
        // the coroutine directly, which is why the completion loops there start at index 1.
        List<DownloadInfo> listTemp = new List<DownloadInfo>();
        listTemp.Add(info);
        downloadingRes.Add(path, listTemp);

        WWW www;
        if (version == -1)
            www = new WWW(path);
        else
            www = CachingMng.LoadFromCacheOrDownload(path, path + "?time=" + DateTime.Now.ToString("yyyyMMddhhmmss"), version);
        Main.instance.StartCoroutine(Func_LoadTexture(www, go, version, path, callback));

        // The timer restarts with every newly started download. Unsubscribing before subscribing
        // keeps CheckTimeOut attached only once.
        currentTime = Time.time;
        Main.updateEvent -= CheckTimeOut;
        Main.updateEvent += CheckTimeOut;

    }

    float currentTime;
    Dictionary<string, List<DownloadInfo>> downloadingRes = new Dictionary<string, List<DownloadInfo>>();
    /// <summary>
    /// After 10 seconds with requests still listed, it snapshots every pending list and re-requests
    /// each entry whose object still exists. The first entry per path starts a new download and
    /// later ones join its list.
    /// </summary>
    void CheckTimeOut()
    {
        if (Time.time - currentTime > 10.0f)
        {
            Main.updateEvent -= CheckTimeOut;
            if (downloadingRes.Count > 0)
            {
                List<List<DownloadInfo>> listDownloadInfoTemp = new List<List<DownloadInfo>>();
                foreach (var res in downloadingRes.Values)
                {
                    listDownloadInfoTemp.Add(res);
                }

                // Clearing comes before replaying because Func_LoadTexture2D only queues when the
                // path is already in downloadingRes.
                downloadingRes.Clear();
                for (int i = 0; i < listDownloadInfoTemp.Count; i++)
                {
                    List<DownloadInfo> listTemp = listDownloadInfoTemp[i];
                    if (listTemp != null && listTemp.Count > 0)
                    {
                        for (int j = 0; j < listTemp.Count; j++)
                        {
                            DownloadInfo info = listTemp[j];
                            if (info.go != null)
                            {
                                Func_LoadTexture2D(info.go, info.path, info.version, info.callback);
                            }
                            else
                            {
                                downloadingRes.Remove(info.path);
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// 特色礼包专用图片下载
    /// </summary>
    public void Func_LoadTextureSpecialItem(GameObject go, string path, int version, Action<int> callback = null)
    {
        // The timeout in seconds comes from a text entry and falls back to "10" when that is
        // empty. It is set before the argument checks, and Convert.ToInt32 throws on non-numeric
        // text.
        string time = GATextManager.Instance.GetByID("260031");
        if (string.IsNullOrEmpty(time))
            time = "10";
        distance = Convert.ToInt32(time);

        if (go == null || path.Equals(string.Empty))
            return;
        if (_dict.ContainsKey(path) && _dict[path].versionVar == version)
        {
            go.GetComponent<UITexture>().mainTexture = _dict[path].textureVar;
            if (callback != null)
                callback(1);
            return;
        }

        // Assigns the shared www field, so a second special-item download replaces the one being
        // watched and cancelled.
        if (version == -1)
            www = new WWW(path);
        else
            www = CachingMng.LoadFromCacheOrDownload(path, path + "?time=" + DateTime.Now.ToString("yyyyMMddhhmmss"), version);
        isWWWOKVar = false;
        startTimeVar = Time.realtimeSinceStartup;
        Main.updateEvent -= Func_CheckTimeOut;
        Main.updateEvent += Func_CheckTimeOut;
        Main.instance.StartCoroutine(Func_LoadTexture(go, version, path, callback));
    }
    /// <summary>
    /// Stops watching once the coroutine sets isWWWOKVar. After distance seconds it disposes and
    /// clears www, which the coroutine then sees as null and reports 0.
    /// </summary>
    void Func_CheckTimeOut()
    {
        if (isWWWOKVar)
        {
            Main.updateEvent -= Func_CheckTimeOut;
            return;
        }
        if (Time.realtimeSinceStartup - startTimeVar > distance)
        {
            if (www != null)
            {
                www.Dispose();
                www = null;
            }
            currentDownloaderVar = null;
            Main.updateEvent -= Func_CheckTimeOut;
        }
    }
    /// <summary>
    /// Cancels the current special-item download immediately, in the same way as the timeout.
    /// </summary>
    public void Func_StopSpecialItem()
    {
        if (www != null)
        {
            www.Dispose();
            www = null;
        }
        currentDownloaderVar = null;
        Main.updateEvent -= Func_CheckTimeOut;
    }
    /// <summary>
    /// Copies www into request before waiting, so that after resuming, a null www shows the
    /// download was cancelled by timeout or Func_StopSpecialItem.
    /// </summary>
    IEnumerator Func_LoadTexture(GameObject go, int version, string path, Action<int> callback = null)
    {
        currentDownloaderVar = www;
        WWW request = www;
        yield return request;
        // The empty catch swallows any exception raised after the wait, including from callbacks,
        // so no callback may run in that case.
        try
        {
            isWWWOKVar = true;
            if (www == null || request == null)
            {
                callback(0);
                yield break;
            }
            if (request.error == null)
            {
                var macth = request.url;
                if (request.url.Contains("?"))
                    macth = request.url.Substring(0, request.url.LastIndexOf('?'));
                CachingMng.CacheFile(macth, request.bytes, version);
                if (go == null)
                    yield break;
                var uiTexure = go.GetComponent<UITexture>();
                if (uiTexure == null)
                    uiTexure = go.AddComponent<UITexture>();
                Texture2D _tureTemp = request.texture;
                uiTexure.mainTexture = _tureTemp;
                var info = new TextureInfo();
                info.urlVar = path;
                info.versionVar = version;
                info.textureVar = _tureTemp;
                if (_dict.ContainsKey(path))
                    _dict[path] = info;
                else
                    _dict.Add(path, info);
                if (callback != null)
                    callback(1);
            }
            else
            {
                if (callback != null)
                    callback(0);
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Waits for a grouped download, then takes and removes its waiting list. If go was destroyed,
    /// the bytes are cached but no texture is applied and no callback runs.
    /// </summary>
    IEnumerator Func_LoadTexture(WWW www, GameObject go, int version, string path, Action<int> callback = null)
    {
        currentDownloaderVar = www;
        yield return www;
        List<DownloadInfo> listGo = null;
        if (downloadingRes.ContainsKey(path))
        {
            listGo = downloadingRes[path];
            downloadingRes.Remove(path);
        }

        if (www.error == null)
        {
            var macth = www.url;
            if (www.url.Contains("?"))
                macth = www.url.Substring(0, www.url.LastIndexOf('?'));
            CachingMng.CacheFile(macth, www.bytes, version);
            if (go == null)
                yield break;
            Texture2D _tureTemp = www.texture;
            // Every listed object that still exists gets the same Texture2D, with a UITexture
            // added where missing.
            if (listGo != null)
            {
                for (int i = 0; i < listGo.Count; i++)
                {
                    if (listGo[i] != null && listGo[i].go != null)
                    {
                        var ui_texTemp = listGo[i].go.GetComponent<UITexture>();
                        if (ui_texTemp == null)
                            ui_texTemp = listGo[i].go.AddComponent<UITexture>();
                        ui_texTemp.mainTexture = _tureTemp;
                    }
                }
            }
            var uiTexure = go.GetComponent<UITexture>();
            if (uiTexure == null)
                uiTexure = go.AddComponent<UITexture>();

            uiTexure.mainTexture = _tureTemp;
            var info = new TextureInfo();
            info.urlVar = path;
            info.versionVar = version;
            info.textureVar = _tureTemp;
            if (_dict.ContainsKey(path))
                _dict[path] = info;
            else
                _dict.Add(path, info);
            if (callback != null)
                callback(1);
            // Index 0 is the requester whose callback already ran as the callback parameter.
            // Starting at 1 avoids calling it twice.
            if (listGo != null)
                for (int i = 1; i < listGo.Count; i++)
                    if (listGo[i] != null && listGo[i].callback != null)
                        listGo[i].callback(1);
        }
        else
        {
            if (callback != null)
                callback(0);
            if (listGo != null)
                for (int i = 1; i < listGo.Count; i++)
                    if (listGo[i] != null && listGo[i].callback != null)
                        listGo[i].callback(0);
        }
    }
    /// <summary>
    /// Percent from 0 to 100, rounded. A progress of 0.456 gives 46, and no downloader gives 0.
    /// </summary>
    public int Progress
    {
        get
        {
            if (currentDownloaderVar == null)
                return 0;
            return Mathf.RoundToInt(currentDownloaderVar.progress * 100);
        }
    }

    /// <summary>
    /// Destroys every cached texture and empties the cache, so UITextures still showing them lose
    /// their image. It returns true in every case.
    /// </summary>
    public bool Func_Unload()
    {
        foreach (var el in _dict.Values)
        {
            UnityEngine.Object.Destroy(el.textureVar);
        }
        _dict.Clear();
        return true;
    }

    /// <summary>
    /// Used only by the special-item route and shared by its coroutine, timeout check and stop
    /// method.
    /// </summary>
    private WWW www;
    private bool isWWWOKVar;
    private float startTimeVar;
    private Action<int> aCallbackVar;
    /// <summary>
    /// Special-item timeout in seconds, compared against realtimeSinceStartup.
    /// </summary>
    private int distance;
    private class TextureInfo
    {
        public string urlVar;
        public int versionVar;
        public Texture2D textureVar;
    }

    /// <summary>
    /// A queued request, kept so the timeout can replay it with the same object, version and
    /// callback.
    /// </summary>
    private class DownloadInfo
    {
        public GameObject go;
        public string path;
        public int version;
        public Action<int> callback;
    }
}
