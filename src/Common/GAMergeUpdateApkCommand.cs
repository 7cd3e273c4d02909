using System.IO;
using PelleVex;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

namespace Common
{
    /// <summary>
    /// Second step of an incremental update ("merge update apk", after the .patch is downloaded):
    /// checks the patch against its md5 from the server config, merges it with the installed
    /// package into a new one and hands that to "install update apk". A failed check counts as a
    /// failed merge; after maxMergeFailedTime of them the full package is downloaded instead.
    /// </summary>
    public class GAMergeUpdateApkCommand : SimpleCommand
    {
        private const string MERGE_TIME_KEY = "Incrementally Update Merge Time";

        public override void Execute(INotification notification)
        {
            var updateProxy = GameFacade.Instance.RetrieveProxy(GAIncrementallyUpdateProxy.NAME) as GAIncrementallyUpdateProxy;

            if (PlayerPrefs.GetInt(MERGE_TIME_KEY, 0) >= updateProxy.maxMergeFailedTime)
            {
                FullUpdate(updateProxy);
                return;
            }
            int times = updateProxy.SetFailedTime(MERGE_TIME_KEY, PlayerPrefs.GetInt(MERGE_TIME_KEY, 0), true);
            if (times == 1)
            {
                updateProxy.ProcessIsMerge();
            }

            string patchPath = updateProxy.updateFile.filePath;
            string patchMD5 = FileHelper.GetMD5HashFromFile(patchPath);
            if (string.IsNullOrEmpty(patchMD5) || (!string.IsNullOrEmpty(updateProxy.patchMD5) && !patchMD5.Equals(updateProxy.patchMD5)))
            {
                if (PlayerPrefs.GetInt(MERGE_TIME_KEY, 0) >= updateProxy.maxMergeFailedTime)
                {
                    FullUpdate(updateProxy);
                    return;
                }
                // A broken patch is thrown away and downloaded again.
                CachingMng.CleanFileUpdate();
                GAAssetsManager.Instance.CheckVersionUpdate(updateProxy.updateFile.url, -1);
                return;
            }

            string apkPath = Path.ChangeExtension(patchPath, ".apk");
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("MergeApk", patchPath, apkPath);
            }
            else
            {
                // Off the device no package is installed to patch: the downloaded file is the
                // package handed to the installer.
                File.Copy(patchPath, apkPath, true);
            }
            updateProxy.SetFailedTime(MERGE_TIME_KEY, PlayerPrefs.GetInt(MERGE_TIME_KEY, 0), false);
            SendNotification("install update apk", apkPath);
        }

        private void FullUpdate(GAIncrementallyUpdateProxy updateProxy)
        {
            updateProxy.installing = false;
            GAAssetsManager.Instance.CheckVersionUpdate(updateProxy.updateFile.apkUrl, 0);
        }
    }
}
