/*
 * Holds the state of an in-game update as a PureMVC proxy registered under NAME. InitUpdateFile or
 * InitUpdateApk creates the DownloadFile and records the target version. InitUpdateFile also reads
 * MD5 values and retry limits from server config rows. Callers read those limits and the
 * mergeFinish and installing flags while driving download, merge and install, and keep running
 * failure counts in PlayerPrefs through SetFailedTime. The Process* methods and OpenUrl emit
 * analytics events keyed by device ID.
 */
using QTFramework;
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PelleVex;

namespace Common
{
    public class GAIncrementallyUpdateProxy : Proxy
    {
        public static  string NAME = "IncrementallyUpdateProxy";
        /// <summary>
        /// Null until InitUpdateFile or InitUpdateApk runs, and GetUpdateSize dereferences it, so
        /// one of those must be called first.
        /// </summary>
        DownloadFile _updateFile = null;
        /// <summary>
        /// The statistics methods treat -1 as an incremental patch and any other value as a full
        /// download.
        /// </summary>
        int _updateVersion = 0;
        /// <summary>
        /// Despite their names, these three hold the configured maximum attempts exposed by the
        /// max*FailedTime properties, not a running count.
        /// </summary>
        int _downloadFailedTime = 0;
        int _mergeFailedTime = 0;
        int _installFailedTime = 0;

        string _url;
        
        public bool mergeFinish = false;
        public bool installing = false;
        public string curInstallPath;
        public string patchMD5;
        /// <summary>
        /// This is the SvrConfig row key that InitUpdateFile reads the patch and APK MD5 values
        /// from, so set it before that call.
        /// </summary>
        uint md5ConfigId;
        public string apkMD5;

        bool _isInstalMine = false;

        public DownloadFile updateFile
        {
            get { return _updateFile; }
        }
        public int updateVersion
        {
            get { return _updateVersion; }
        }
        public int maxDownloadFailedTime
        {
            get { return _downloadFailedTime; }
        }
        public int maxMergeFailedTime
        {
            get { return _mergeFailedTime; }
        }
        public int maxInstallFailedTime
        {
            get { return _installFailedTime; }
        }

        public uint Md5ConfigId
        {
            get
            {
                return md5ConfigId;
            }

            set
            {
                md5ConfigId = value;
            }
        }

        public bool IsInstalMine
        {
            get
            {
                return _isInstalMine;
            }

            set
            {
                _isInstalMine = value;
            }
        }

        public GAIncrementallyUpdateProxy()
            : base(NAME)
        {
            
        }

        public void InitUpdateFile(string url, int version)
        {
            _updateVersion = version;

            _updateFile = new DownloadFile(url, GAEntry.getUpdateFilePath);
            mergeFinish = false;
            installing = false;

            // The row's name is a semicolon-separated list whose first entry is the patch MD5. For
            // example, "abc;def" gives patchMD5 "abc", and an empty or null name gives
            // string.Empty.
            var patchmd = GAAssetsManager.Instance.SvrConfig[Md5ConfigId].name;
            var checkMDValues = new string[] { };
            if(!string.IsNullOrEmpty(patchmd))
            {
                checkMDValues = patchmd.Split(';');
            }
            if (checkMDValues.Length >0)
            {
                patchMD5 = checkMDValues[0];
            }
            else
            {
                patchMD5 = string.Empty;
            }
            apkMD5 = GAAssetsManager.Instance.SvrConfig[Md5ConfigId].url;
         
            // One config row carries all three limits: name for download, url for merge and
            // version for install. Download and merge fall back to 3 only when the text fails to
            // parse, so a parsed 0 or negative value is kept. Install falls back whenever its
            // value is not positive.
            if(!int.TryParse(GAAssetsManager.Instance.SvrConfig[100100032].name,out _downloadFailedTime))
            {
                _downloadFailedTime = 3;
            }
            if (!int.TryParse(GAAssetsManager.Instance.SvrConfig[100100032].url,out _mergeFailedTime))
            {
                _mergeFailedTime =  3;
            }

            _installFailedTime = GAAssetsManager.Instance.SvrConfig[100100032].version;
            if (_installFailedTime <= 0)
            {
                _installFailedTime =3;
            }
        }

        /// <summary>
        /// Unlike InitUpdateFile, this leaves mergeFinish, installing, the MD5 values and the retry
        /// limits as they were.
        /// </summary>
        public void InitUpdateApk(string url, int version)
        {
            _updateVersion = version;

            _updateFile = new DownloadFile(url, GAEntry.getUpdateFilePath);
        }

        public float GetUpdateSize()
        {
            return _updateFile.Remain();
        }

        public void OpenUrl(string url)
        {
            _url = url;

            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("UDID", GAEntry.DeviceID);
            CountlyManager.Emit("OpenUrl", 1, dic);

            // The browser opens only once CountlyManager calls OnOpenUrlCallback. _url holds the
            // address until then, so a second OpenUrl before that replaces it.
            CountlyManager.Instance.onProcessingConnectionFinish = OnOpenUrlCallback;
        }

        void OnOpenUrlCallback()
        {
            Application.OpenURL(_url);
        }

        #region 统计

        /// <summary>
        /// 开始下载
        /// </summary>
        public void ProcessIsDownload()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("UIID", GAEntry.DeviceID);
            if (updateVersion == -1)
            {
                CountlyManager.Emit("IcrementallyDownload", 1, dic);
            }
            else
            {
                CountlyManager.Emit("FullDownload", 1, dic);
            }
           
        }
        /// <summary>
        /// 开始合并
        /// </summary>
        public void ProcessIsMerge()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("UIID", GAEntry.DeviceID);
            CountlyManager.Emit("IcrementallyMerge", 1, dic);
        }
        /// <summary>
        /// 开始安装
        /// </summary>
        public void ProcessIsInstall()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("UIID", GAEntry.DeviceID);
            if (updateVersion == -1)
            {
                CountlyManager.Emit("IcrementallyInstall", 1, dic);
            }
            else
            {
                CountlyManager.Emit("FullDownloadInstall", 1, dic);
            }
        }
        #endregion

        /// <summary>
        /// 成功+1 失败-1
        /// </summary>
        /// <param name="key"></param>
        /// <param name="time"></param>
        /// <param name="flag"></param>
        public int SetFailedTime(string key, int time, bool flag)
        {
            // Adds one when flag is true and otherwise subtracts one, clamping at zero. For
            // example, time 0 with flag false stores 0, and time 2 with flag true stores 3. The
            // result is saved under key at once and returned so the caller can keep its copy in
            // step.
            int t = flag ? time + 1 : time - 1;
            if (t <= 0)
                t = 0;
            PlayerPrefs.SetInt(key, t);
            PlayerPrefs.Save();

            return t;
        }

        public int SetFailedTime(string key, int time)
        {
            // Stores time unchanged with no clamping, and saves PlayerPrefs so the value survives
            // a restart.
            PlayerPrefs.SetInt(key, time);
            PlayerPrefs.Save();

            return time;
        }
    }
}
