/*
 * Downloads a text file by URL in a coroutine on Main.instance and reports to a callback, as (1,
 * text) on success or (0, "download error:" plus the error) on failure. Version -1 uses a plain
 * WWW request, and any other version goes through CachingMng. Every successful download is written
 * to CachingMng under its URL and version.
 */
using PelleVex;
using UnityEngine;
using System.Collections;
public class GALoadWebFiles
{
    private static GALoadWebFiles _instanceVar;

    private WWW currentDownloader;

    private class FileInfo
    {
        public string urlVar;
        
        public int versionVar;

        public string infoVar;

    }

	public GALoadWebFiles()
    {

    }

    public static GALoadWebFiles InstanceVar
    {
        get
        {
            if (_instanceVar == null)
            {
                _instanceVar = new GALoadWebFiles();
            }
            return _instanceVar;
        }
    }

    public void LoadFile(string path, int version, System.Action<int, string> callback = null)
    {
        // An empty path returns without invoking the callback.
        if (path.Equals(string.Empty))
        {
            return;
        }
        WWW _loader;
        if (version == -1)
        {
            _loader = new WWW(path);
        }
        else
        {
            _loader = PelleVex.CachingMng.LoadFromCacheOrDownload(path, version);
        }
        Main.instance.StartCoroutine(Load(_loader, version, path, callback));
    }

    IEnumerator Load(WWW www, int version, string path, System.Action<int, string> callback = null)
    {
        // Holds only the latest download, since each call replaces it.
        currentDownloader = www;
       
        yield return www;
     
        if (www.error == null)
        {
            PelleVex.CachingMng.CacheFile(www.url, www.bytes, version, false);

            FileInfo temp = new FileInfo();
            temp.urlVar = path;
            temp.versionVar = version;
            temp.infoVar = www.text;
            
            if (callback != null)
            {
                callback(1, temp.infoVar);
            }
        }
        else
        {
            if (callback != null)
            {
                callback(0, "download error:" + www.error);
            }
        }
    }
}
