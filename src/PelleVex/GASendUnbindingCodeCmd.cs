/*
 * Requests a code for unbinding the player's bound phone, taking the number from the player proxy
 * rather than the notification. The UI is masked during the request. On '1' it starts the same
 * 60-second countdown in GABindingNumMediator.CurTimeVar that binding uses and shows the unbinding
 * code-entry step. Other replies show the server's message in the binding view's result step.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using RenvoVio.BaseCom;
using RenvoVio.GameHall;

using PureMVC.Interfaces;
using PureMVC.Patterns;

using UnityEngine;

namespace PelleVex
{
    public class GASendUnbindingCodeCmd : SimpleCommand
    {
        /// <summary>
        /// Set in Execute and read in CallBack, so the code-entry step is shown for the number that
        /// was sent.
        /// </summary>
        private string num;
        public static int CurTime = -1;

        public override void Execute(INotification notification)
        {
            GAUIMask.InstanceVar.Func_Lock("SendUnbindingCodeCmd", 40);
            GAUILoading.InstanceVar.Func_Show("SendUnbindingCodeCmd");

            PlayerProxy proxy = (PlayerProxy)GameFacade.Instance.RetrieveProxy(NotificationIndex.PlayerProxy_Name);

            num = proxy.MyInfo.PhoneVar;

            List<string> list = new List<string>();
            list.Add("0");
            list.Add(num);
            list.Add("123456");
            SupportConnect.SendToSupportServer(DataCommand.UNBINDINGPHONE, list, CallBack);
        }

        private void CallBack(char ch, string str)
        {
            GAUIMask.InstanceVar.Func_UnLock("SendUnbindingCodeCmd");
            GAUILoading.InstanceVar.Func_Hide("SendUnbindingCodeCmd");
            if (ch.Equals('1'))
            {
                // The binding command shares CurTimeVar, so while any countdown runs, a '1' reply
                // only removes the mask and loading view.
                if (GABindingNumMediator.CurTimeVar == -1 || GABindingNumMediator.CurTimeVar == 0)
                {
                    GABindingNumMediator.CurTimeVar = 60;
                    Main.instance.StartCoroutine(WaitForSecond());
                    SendNotification("BindingNumMediatorshow unbinding vcode", num);
                }
            }
            else
            {
                SendNotification("BindingNumMediatorshow result", str);
            }
        }

        private void SendCloseBinding()
        {
            SendNotification(NotificationIndex.BindingNumMediator_Destroy);
        }

        IEnumerator WaitForSecond()
        {
            // Decrements the shared counter once a second and sends each new value to the view
            // until it reaches 0.
            while (GABindingNumMediator.CurTimeVar != 0)
            {
                --GABindingNumMediator.CurTimeVar;
                SendNotification("BindingNumMediatorupdate time", GABindingNumMediator.CurTimeVar);
                yield return new WaitForSeconds(1);
            }
        }
    }
}
