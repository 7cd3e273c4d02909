/*
 * Handles the "install update apk" notification. It takes the package path from the notification
 * body, checks the file's MD5 against the proxy's apkMD5, and then either installs the package or
 * falls back. Merge updates (updateVersion -1) and direct installs use separate PlayerPrefs
 * failure counters, each compared with maxInstallFailedTime both before and after the attempt is
 * recorded. A mismatched file clears the update cache and asks GAAssetsManager to check the
 * version again, while too many failures switch to the full package or to opening apkUrl. On the
 * first recorded attempt, installing waits through Main.updateEvent for CountlyManager to finish
 * its connection, or for three seconds.
 */
using System;
using PelleVex;
using Common;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

namespace Common
{
    public class GAInstallUpdateApkCommand : SimpleCommand
    {
        private GALoadingMediator _loading = null;
        private GAIncrementallyUpdateProxy _updateProxy = null;
        private float _timeout;
        public override void Execute(INotification notification)
        {
            _updateProxy = GameFacade.Instance.RetrieveProxy(GAIncrementallyUpdateProxy.NAME) as GAIncrementallyUpdateProxy;
            _loading = GameFacade.Instance.RetrieveMediator("LoadingMediator") as GALoadingMediator;
            // Body.ToString() throws if the notification has no body.
            _updateProxy.curInstallPath = notification.Body.ToString();
            _updateProxy.mergeFinish = true;
            // The hash stays empty when there is no path, so the comparison below fails and the
            // mismatch branch runs.
            string curMD5 = string.Empty;
            
            if (!string.IsNullOrEmpty(_updateProxy.curInstallPath))
            {
                curMD5 = FileHelper.GetMD5HashFromFile(_updateProxy.curInstallPath);
            }
            string updatAPKMD5 = _updateProxy.apkMD5;
            if (_updateProxy.IsInstalMine)
            {
                SendNotification("LoadingMediatorshow");
                _loading.ViewComponent.NothingStr(GATextManager.Instance.GetByID("130154"));

            }
            if (_updateProxy.updateVersion == -1)
            {
                if (PlayerPrefs.GetInt("Incrementally Update Merge Install Time", 0) >= _updateProxy.maxInstallFailedTime)
                {
                    FullUpdate();
                    return;
                }

                int times = _updateProxy.SetFailedTime("Incrementally Update Merge Install Time", PlayerPrefs.GetInt("Incrementally Update Merge Install Time", 0), true);
                // The counter is read again here, after SetFailedTime was called with this key,
                // rather than reusing the value from the check above.
                if (string.IsNullOrEmpty(_updateProxy.curInstallPath) || !curMD5.Equals(updatAPKMD5))
                {
                    if (PlayerPrefs.GetInt("Incrementally Update Merge Install Time", 0) >= _updateProxy.maxInstallFailedTime)
                    {
                        FullUpdate();
                        return;
                    }
                    CachingMng.CleanFileUpdate();
                    // -1 asks for the incremental package again, whereas FullUpdate passes apkUrl
                    // with 0 for the full one.
                    GAAssetsManager.Instance.CheckVersionUpdate(_updateProxy.updateFile.url, -1);
                    return;
                }
            }
            else
            {
                if (PlayerPrefs.GetInt("Incrementally Update Install Time", 0) >= _updateProxy.maxInstallFailedTime)
                {
                    _updateProxy.installing = false;
                    _updateProxy.OpenUrl(_updateProxy.updateFile.apkUrl);
                    return;
                }
                int times = _updateProxy.SetFailedTime("Incrementally Update Install Time", PlayerPrefs.GetInt("Incrementally Update Install Time", 0), true);
                // Unlike the merge branch, an empty path is not tested on its own here; it reaches
                // this check as an empty MD5.
                if (!curMD5.Equals(updatAPKMD5))
                {
                    if (PlayerPrefs.GetInt("Incrementally Update Install Time", 0) >= _updateProxy.maxInstallFailedTime)
                    {
                        _updateProxy.installing = false;
                        _updateProxy.OpenUrl(_updateProxy.updateFile.apkUrl);
                        return;
                    }
                    CachingMng.CleanFileUpdate();
                    GAAssetsManager.Instance.CheckVersionUpdate(_updateProxy.updateFile.apkUrl, 0);
                    return;
                }
            }
            _updateProxy.installing = true;
            // Either counter equal to 1 marks the first recorded attempt; that case reports
            // ProcessIsInstall and defers InstallApk to OnCountlyCallback.
            if (PlayerPrefs.GetInt("Incrementally Update Merge Install Time", 0) == 1 || PlayerPrefs.GetInt("Incrementally Update Install Time", 0) == 1)
            {
                _updateProxy.ProcessIsInstall();
                // Removing before adding keeps a single subscription if Execute runs again while a
                // wait is pending.
                Main.updateEvent -= OnCountlyCallback;
                Main.updateEvent += OnCountlyCallback;
                _timeout = 0;
            }
            else {
                InstallApk();
            }
        }

        /// <summary>
        /// Runs on each Main.updateEvent and sums Time.deltaTime. It installs as soon as
        /// CountlyManager reports no connection in progress, or once more than 3 seconds have
        /// passed, and it unsubscribes first so the install happens once.
        /// </summary>
        private void OnCountlyCallback() {
            _timeout += Time.deltaTime;
            if (!CountlyManager.Instance.isProcessingConnection || _timeout > 3f)
            {
                Main.updateEvent -= OnCountlyCallback;
                InstallApk();
            }
        }

        /// <summary>
        /// On Android, calls the Java method InstallApk on Unity's current activity with the saved
        /// path; on other platforms nothing is installed. When IsInstalMine is set, the loading
        /// view stays up and installing stays true.
        /// </summary>
        private void InstallApk()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("InstallApk", _updateProxy.curInstallPath);
            }
            if (!_updateProxy.IsInstalMine)
            {
                _updateProxy.installing = false;
                if (_loading.ViewComponent != null)
                {
                    _loading.ViewComponent.SetProgressValue(1f);
                    SendNotification("LoadingMediatorhide");
                }
            }
        }

        /// <summary>
        /// Leaves this install flow and asks GAAssetsManager for the full package from apkUrl with
        /// version 0.
        /// </summary>
        private void FullUpdate()
        {
            _updateProxy.installing = false;
            GAAssetsManager.Instance.CheckVersionUpdate(_updateProxy.updateFile.apkUrl, 0);
        }
    }
}
