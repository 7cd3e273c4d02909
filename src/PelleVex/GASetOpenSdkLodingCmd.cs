using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// "set opensdk loding": while a request is out (a store, message or platform call), the
    /// screen is locked and the loading overlay shown under the body's key; the reply hides
    /// them. A lock still up after its time (seconds) is taken down.
    /// </summary>
    public class GASetOpenSdkLodingCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            GAStoreLoadingUi info = notification.Body as GAStoreLoadingUi;
            if (info == null)
            {
                return;
            }

            if (info.isShowVar)
            {
                GAUIMask.InstanceVar.Func_Lock(info.keyVar, 99);
                GAUILoading.InstanceVar.Func_Show(info.keyVar);
                if (info.timeVar > 0)
                {
                    Main.instance.StartCoroutine(Release(info.keyVar, info.timeVar));
                }
            }
            else
            {
                GAUIMask.InstanceVar.Func_UnLock(info.keyVar);
                GAUILoading.InstanceVar.Func_Hide(info.keyVar);
            }
        }

        private static System.Collections.IEnumerator Release(string key, int seconds)
        {
            yield return new WaitForSeconds(seconds);
            if (GAUILoading.InstanceVar.Func_Have(key))
            {
                GAUIMask.InstanceVar.Func_UnLock(key);
                GAUILoading.InstanceVar.Func_Hide(key);
            }
        }
    }
}
