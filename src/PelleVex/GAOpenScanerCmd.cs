/*
 * Opens a scanner behind a camera-permission check. HasCameraPermisson locks the UI mask, shows
 * the loading view and stops input, all under the key "open android scaner". Close releases those
 * three under the same key, so the acquire and release calls pair up. When the check fails, an
 * alert built from text IDs is shown with Close as its callback. Settings releases through Close
 * before anything else.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using ZXing;
namespace PelleVex
{
    public class GAOpenScanerCmd: SimpleCommand
	{
		public GAOpenScanerCmd():base()
		{
		}

        public override void Execute(INotification notification)
        {
            if (HasCameraPermisson())
            {
                OpenScanner();
            }
            else
            {
                //权限校验
                SendNotification("AlertMediatorshow message",
                    new AlertInfo(GATextManager.Instance.GetByID("140020"), GATextManager.Instance.GetByID("140026"), GATextManager.Instance.GetByID("140021"), Close, false));
            }
        }

        void Settings()
        {
            Close();
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
            }
        }

        void Close()
        {
            InputMng.instance.Start("open android scaner");
            GAUIMask.InstanceVar.Func_UnLock("open android scaner");
            GAUILoading.InstanceVar.Func_Hide("open android scaner");
        }


        /// <summary>
        /// Calling this has side effects: the mask, the loading view and the input stop are all
        /// taken here. Close is the matching release.
        /// </summary>
        bool HasCameraPermisson()
        {
            bool result = false;
            GAUIMask.InstanceVar.Func_Lock("open android scaner", 10);
            GAUILoading.InstanceVar.Func_Show("open android scaner");
            InputMng.instance.Stop("open android scaner");

            return result;
        }

        void OpenScanner()
        {
            Main.instance.StopTimeOutCheck();
        }
    }
}
