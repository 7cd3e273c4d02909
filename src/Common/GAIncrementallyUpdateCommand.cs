/*
 * Drives the download half of an in-app package update. Execute checks the saved failure counter,
 * starts the proxy's update file downloading and subscribes UpdateDownloadProgress to
 * Main.updateEvent. On each event the handler refreshes the loading view. When progress reaches 1
 * it hands off by notification: either "merge update apk", or "install update apk" with the file
 * path. A stalled or stopped download is closed and restarted by the Retry coroutine. The command
 * instance keeps its fields across these events, so the progress baseline and the stall timer
 * belong to one update run.
 */
using PelleVex;
using Common;
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using PureMVC.Interfaces;

namespace Common
{
    public class GAIncrementallyUpdateCommand : SimpleCommand
    {

        private GALoadingMediator _loading = null;

        private GAIncrementallyUpdateProxy _updateProxy = null;

        private float _totalRemain;

        private string _totalRemainStr;

        private float _startProcess;

        private float _lastProcess;

        private float _timeout;
        private bool _ProcessHaveChange;

        public override void Execute(INotification notification)
        {
            _updateProxy = GameFacade.Instance.RetrieveProxy(GAIncrementallyUpdateProxy.NAME) as GAIncrementallyUpdateProxy;

            // Once the download failure counter stored under this key reaches
            // maxDownloadFailedTime, no download is attempted and the proxy's apkUrl goes to
            // OpenUrl instead.
            if (PlayerPrefs.GetInt("Incrementally Update Download Time", 0) >= _updateProxy.maxDownloadFailedTime)
            {
                _updateProxy.OpenUrl(_updateProxy.updateFile.apkUrl);
                return;
            }
            // Only updateVersion -1 (merged later) or 0 (installed as downloaded) downloads here;
            // any other value opens updateFile.url.
            if (_updateProxy.updateVersion == -1 || _updateProxy.updateVersion == 0)
            {
                _updateProxy.updateFile.Download();
                _timeout = 0;

                _loading = GameFacade.Instance.RetrieveMediator("LoadingMediator") as GALoadingMediator;
                _totalRemain = _updateProxy.updateFile.Remain();
                _totalRemainStr = string.Format("{0:F}", _totalRemain);
                float totalSize = _updateProxy.updateFile.Total();
                // This is the fraction already on disk when this run starts. For example, total 50
                // and remain 20 give (50 - 20) / 50 = 0.6, and the progress text later scales from
                // this baseline.
                _startProcess = (totalSize - _totalRemain) / totalSize;
                // Shows the loading view only when something remains; at 1 nothing is left, and
                // the progress formula would divide by zero.
                if (1 - _startProcess != 0)
                {
                    SendNotification("LoadingMediatorshow");
                    _loading.ViewComponent.NothingStr(GATextManager.Instance.GetByID("130151", "0.00", _totalRemainStr));
                }
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    // The flag passed to SetFailedTime is true when an attempt starts and false
                    // once progress moves or the file completes, always on the key checked at the
                    // top of Execute.
                    int times = _updateProxy.SetFailedTime("Incrementally Update Download Time", PlayerPrefs.GetInt("Incrementally Update Download Time", 0), true);
                    _ProcessHaveChange = false;
                    // ProcessIsDownload is reported only for a download starting from nothing, not
                    // for a resumed one.
                    if (_startProcess == 0)
                    {
                        _updateProxy.ProcessIsDownload();
                    }
                }
               
                // The handler is subscribed whether or not the network is reachable; the stall
                // check in the handler is what recovers a download that does not move.
                Main.updateEvent += UpdateDownloadProgress;
            }
            else
            {
                _updateProxy.OpenUrl(_updateProxy.updateFile.url);
            }
        }

        private void UpdateDownloadProgress()
        {
            string currentRemain = string.Empty;
            _loading.ViewComponent.SetProgressValue(_updateProxy.updateFile.progress,false);
            if (1 - _startProcess != 0)
            {
                // This is the amount fetched in this run, scaled from the remaining size. With
                // start 0.6, progress 0.8 and 20 remaining, 20 * (0.8 - 0.6) / 0.4 = 10, shown as
                // "10.00" of "20.00".
                float curlRemanin =  _totalRemain * ((_updateProxy.updateFile.progress - _startProcess) / (1 - _startProcess));
                currentRemain = string.Format("{0:F}", curlRemanin);
                _loading.ViewComponent.NothingStr(GATextManager.Instance.GetByID("130151", currentRemain, _totalRemainStr));
            }

            if (_updateProxy.updateFile.progress >= 1f)
            {
                // Unsubscribing first keeps later events from sending the hand-off notification
                // twice.
                Main.updateEvent -= UpdateDownloadProgress;
                if (_loading.ViewComponent != null)
                {
                    _loading.ViewComponent.SetProgressValue(1f);
                    SendNotification("LoadingMediatorhide");
                }
                int times = _updateProxy.SetFailedTime("Incrementally Update Download Time", PlayerPrefs.GetInt("Incrementally Update Download Time", 0), false);
                _updateProxy.updateFile.Close();
                // -1 means the downloaded file is merged before installing; otherwise the file
                // path goes straight to the install command as the notification body.
                if (_updateProxy.updateVersion == -1)
                {
                    SendNotification("merge update apk");
                }
                else
                {
                    SendNotification("install update apk", _updateProxy.updateFile.filePath);
                }
                return;
            }
            else if (!_updateProxy.updateFile.isDownloading || _timeout >= 10)
            {
                Main.updateEvent -= UpdateDownloadProgress;
                _timeout = 0;
                _updateProxy.updateFile.Close();
                Main.instance.StartCoroutine(Retry(1f));
            }

            if ( _lastProcess == _updateProxy.updateFile.progress ) {
                _timeout += Time.deltaTime;
            } else if ( ! _ProcessHaveChange ) {
                // This is set once per Execute and Retry leaves it true, so only the first
                // movement after Execute passes false to SetFailedTime.
                _ProcessHaveChange = true;
                int times = _updateProxy.SetFailedTime("Incrementally Update Download Time", PlayerPrefs.GetInt("Incrementally Update Download Time", 0), false);
            }

            _lastProcess = _updateProxy.updateFile.progress;

        }

        /// <summary>
        /// Shows the 230003 alert for one second, waits sec, then restarts the download. Removing
        /// the handler before adding it leaves exactly one subscription even if it is still
        /// attached.
        /// </summary>
        IEnumerator Retry(float sec)
        {
            SendNotification("deal auto tween alert", new GAAlertTweenInfo(GATextManager.Instance.GetByID("230003"), 1.0f));
            yield return new WaitForSeconds(sec);
            _updateProxy.updateFile.Download();
            Main.updateEvent -= UpdateDownloadProgress;
            Main.updateEvent += UpdateDownloadProgress;
        }
    }
}
