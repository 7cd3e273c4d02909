using UnityEngine;
using System;

using System.Security.Cryptography;
using Debug = UnityEngine.Debug;

namespace PelleVex
{
/// <summary>
/// Maps resource URLs to local cache paths. The cached version of each file is kept in PlayerPrefs
/// under its cache path.
/// </summary>
public class CachingMng
{
    public static void CleanCache()
    {
        //清理软件缓存地址信息
        Debug.Log("CleanCache~~");
        // Clears every PlayerPrefs key, not only the cache version records.
        PlayerPrefs.DeleteAll();
        FileHelper.DeleteFolder(GAEntry.getCachePath);
    }

	public static void CleanFileCache()
	{
		FileHelper.DeleteFolder(GAEntry.getCachePath);
	}

    public static void CleanFileUpdate()
    {
        FileHelper.DeleteFolder(GAEntry.getUpdateFilePath);
    }


	/// <summary>
	/// Deletes only when the recorded version matches the given one.
	/// </summary>
	public static void CleanFileCache(string url, int version)
	{
        if (IsVersionCached(url, version))
        {
            string cacheUrl = CacheUrl(url);
            if (PlayerPrefs.HasKey(cacheUrl))
    		{
    			PlayerPrefs.DeleteKey(cacheUrl);
    		}

            if (FileHelper.IsFileExist(cacheUrl))
            {
                FileHelper.DeleteFile(cacheUrl);
            }
        }  
	}

	/// <summary>
	/// 判断已缓存资源的版本是否是需要的版本
	/// </summary>
	/// <returns><c>true</c>, if version cached was ised, <c>false</c> otherwise.</returns>
	/// <param name="url">URL.</param>
	/// <param name="version">Version.</param>
	public static bool IsVersionCached(string url, int version)
	{
        bool result = false;
		// Version -1 never counts as cached.
		if( version == -1)
		{
			return result;
		}

		// A missing record reads as -1, which never matches here because -1 has already returned.
		if (version == UnityEngine.PlayerPrefs.GetInt(CacheUrl(url), -1))
		{
			result = FileHelper.IsFileExist(CacheUrl(url));
		}
		return result;
	}


	/// <summary>
	/// 判断请求的资源是否需要更新
	/// </summary>
	/// <returns><c>true</c>, if new was ised, <c>false</c> otherwise.</returns>
	/// <param name="url">URL.</param>
	/// <param name="version">Version.</param>
	public static bool nUpdateVersion(string url, int version)
	{
		// False for -1 even though -1 is never cached.
		return !IsVersionCached(url, version) && version != -1;
	}


	/// <summary>
	/// 记录请求的资源的缓存版本
	/// </summary>
	/// <returns><c>true</c>, if as used was marked, <c>false</c> otherwise.</returns>
	/// <param name="url">URL.</param>
	/// <param name="version">Version.</param>
	public static bool MarkAsUsed(string url, int version)
	{
		UnityEngine.PlayerPrefs.SetInt(CacheUrl(url), version);
		UnityEngine.PlayerPrefs.Save();

        // Writers and readers both pass an already mapped path, so CacheUrl is applied twice on
        // each side. Both sides must keep doing the same.
        if (version != -1) return IsVersionCached(CacheUrl(url), version);

        return true;
	}

	public static WWW LoadFromCacheOrDownload(string url, int version)
	{     
		string requestUrl = url;
		if (IsVersionCached(CacheUrl(url), version))
		{
			requestUrl = "file:///" + CacheUrl (url);
		}
		else if (version >= 0 && IsFileUrl(url))
		{
			// Uncached path URLs with version 0 or above are fetched from the file server. Version
			// -1 keeps the path URL.
			requestUrl = url.Replace(GAEntry.getpath, GAEntry.getFileServer);
		}

        WWW loadInstance = new WWW(requestUrl);
		return loadInstance;
	}

	/// <summary>
	/// The cache is looked up by realUrl while the request uses url.
	/// </summary>
	public static WWW LoadFromCacheOrDownload(string realUrl,string url, int version)
	{     
		string requestUrl = url;
		if (IsVersionCached(CacheUrl(realUrl), version))
		{
			requestUrl = "file:///" + CacheUrl(realUrl);
		}
		else if (version >= 0 && IsFileUrl(url))
		{
			requestUrl = url.Replace(GAEntry.getpath, GAEntry.getFileServer);
		}

		WWW loadInstance = new WWW(requestUrl);
		return loadInstance;
	}

	/// <summary>
	/// 缓存网络下载来的资源
	/// </summary>
	/// <param name="url">URL.</param>
	/// <param name="info">Info.</param>
	/// <param name="version">Version.</param>
	public static void CacheFile(string url, byte[] info, int version,bool forceoverride = false)
    {
        Debug.Log("cacheFile 1:" + version);
        // Version -1 is never written to disk or recorded.
        if (version == -1)
        {
            return;
        }
		// Rewrites the file only when this version is not already recorded.
		if (!IsVersionCached(CacheUrl(url), version))
        {

            Debug.Log("cacheFile 2:" + version);
			FileHelper.CreateFile(CacheUrl(url), info);
			int nVersion = version;
			if (forceoverride == true)
			{
				// A forced override is recorded as version 0.
				nVersion = 0;
			}
			MarkAsUsed(CacheUrl(url),nVersion);
		}
	}

    #region  url

    /// <summary>
    /// 判断请求的网络地址是否是缓存地址
    /// </summary>
    /// <returns><c>true</c>, if cache URL was ised, <c>false</c> otherwise.</returns>
    /// <param name="url">URL.(请求的网络地址的绝对路径)</param>
    public static bool IsCacheUrl(string url)
    {
        // True when none of the mappings in CacheUrl changed the string.
        return url.Equals(CacheUrl(url));
    }

    /// <summary>
    /// 判断请求的地址是否是自定义的Unity资源服务器
    /// </summary>
    /// <returns><c>true</c>, if file URL was ised, <c>false</c> otherwise.</returns>
    /// <param name="url">URL.</param>
    public static bool IsFileUrl(string url)
    {
        return url.Contains(GAEntry.getpath);
    }

    public static bool IsIconUrl(string url)
    {
        return url.Contains(GAEntry.getIconPath);
    }

    /// <summary>
    /// 判断请求的地址是否是资源服务器的地址
    /// </summary>
    /// <returns><c>true</c>, if file server URL was ised, <c>false</c> otherwise.</returns>
    /// <param name="url">URL.</param>
    public static bool IsFileServerUrl(string url)
    {
        return url.Contains(GAEntry.getFileServer)||url.Contains(GAEntry.getConfigServer);
    }

    /// <summary>
    /// 将自定义文件服务器安置的文件地址转换为Unity资源支持的文件地址
    /// </summary>
    /// <returns>The bundle URL.</returns>
    /// <param name="url">URL.</param>
    public static string FileServerUrlToFileUrl(string url)
    {
        // Only the config server is mapped, so file-server URLs come back unchanged.
        String path = url.Replace(GAEntry.getConfigServer, GAEntry.getpath);
        return path;
    }

    /// <summary>
    /// 将Unity容器上的资源转为自定义文件服务器的资源地址
    /// </summary>
    /// <returns>The service URL.</returns>
    /// <param name="url">URL.</param>
    public static string FileUrlToServerUrl(string url)
    {
        return url.Replace(GAEntry.getpath, GAEntry.getConfigServer);
    }

    /// <summary>
    /// 将相对网络地址和绝对网络地址转化为本地缓存地址
    /// </summary>
    /// <returns>The URL.</returns>
    /// <param name="url">URL.</param>
    public static string CacheUrl(string url)
    {
       String localCachedPath = url;
       // The mappings are tried in order: path, then icon path, then either server.
       if (IsFileUrl(url))
       {
           localCachedPath = url.Replace(GAEntry.getpath, GAEntry.getCachePath);
       }
       else if (IsIconUrl(url))
        {
            localCachedPath = url.Replace(GAEntry.getIconPath, GAEntry.getCachePath);
        }
       else if (IsFileServerUrl(url))
       {
           localCachedPath = url.Replace(GAEntry.getFileServer, GAEntry.getCachePath);
           localCachedPath = localCachedPath.Replace(GAEntry.getConfigServer, GAEntry.getCachePath);
       }

       if (url.StartsWith("file:///"))
       {
           localCachedPath = url.Replace("file:///", string.Empty);
       }
            
       return localCachedPath;
    }

    #endregion

}
}
