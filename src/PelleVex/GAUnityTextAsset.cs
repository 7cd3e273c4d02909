/*
 * Wraps one text download from DownloadManager on pipe P0 and turns its text into a list of lines.
 * The two-argument constructor starts a plain download, and the version overload uses the caching
 * download. Func_Load fills the list that Func_GetContent returns; until Func_Load has run, that
 * list is null.
 */
using System;
using System.Collections.Generic;

namespace PelleVex
{
    // Unity Text资源;
    public class GAUnityTextAsset
    {
        // 文本下载器;
        private Downloader<UnityEngine.TextAsset> _textDownloaderVar;

        private static bool _bIsZipVar = false;
       
        private System.Collections.Generic.List<string> _contentVar;

        public GAUnityTextAsset(string sId, string sPath)
        {
            _textDownloaderVar = DownloadManager.instance.NewDownload<UnityEngine.TextAsset>(DownloadManager.Pipe.P0, sId, sPath);
        }

        // 加载缓存文件
        public GAUnityTextAsset(string sId, string sPath, int nVersion)
        {
            _textDownloaderVar = DownloadManager.instance.DownLoadAndCache<UnityEngine.TextAsset>(DownloadManager.Pipe.P0, sId, sPath, nVersion);
        }
        public void Func_Load()
        {
            // _bIsZipVar is initialised false and not assigned elsewhere in this class, so loading
            // takes the text path.
            if (_bIsZipVar)
            {
                Func_LoadZip();
            }
            else
            {
                Func_LoadText();
            }
        }
        private void Func_LoadText()
        {
            // Splits on '\n' and drops empty lines; unlike GAConfigManager's parsers, this keeps
            // the first line.
            _contentVar = new List<string>(_textDownloaderVar.Get().text.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
        }
        private bool Func_LoadZip()
        {
            return true;
        }
        public List<string> Func_GetContent()
        {
            return _contentVar;
        }
        public bool Func_GetCheckSum(UInt64 uCheckSum)
        {
            return true;
        }
    }
}
