/*
 * Requests a phone-binding code for the number in the notification body. Requests are throttled by
 * a 60-second countdown held in GABindingNumMediator.CurTimeVar. With no countdown running, it
 * starts one as a coroutine on Main.instance and sends the request. Otherwise it only shows the
 * code-entry step for the number again. The number sits in a static field so the reply callback
 * can pass it on.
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
    public class GASendBindingCodeCmd : SimpleCommand
    {
        public static string num;
        public static int CurTime = -1;

        public override void Execute(INotification notification)
        {
            num = notification.Body.ToString();
            List<string> list = new List<string>();
            list.Add("0");
            list.Add(num);
            list.Add("123456");

            // Both -1 and 0 mean no countdown is running; setting 60 before starting the coroutine
            // sends any Execute in the meantime to the else branch.
            if (GABindingNumMediator.CurTimeVar == -1 || GABindingNumMediator.CurTimeVar == 0)
            {
                GABindingNumMediator.CurTimeVar = 60;
                Main.instance.StartCoroutine(WaitForSecond());
                SupportConnect.SendToSupportServer(DataCommand.BINDINGPHONE, list, CallBack);
            }
            else
            {
                SendNotification("BindingNumMediatorshow binding vcode", num);
            }
        }

        private void CallBack(char ch, string str)
        {
            if (ch.Equals('1'))
            {
                SendNotification("BindingNumMediatorshow binding vcode", num);
            }
            else
            {
                SendNotification("BindingNumMediatorshow result", str);
            }
        }

        IEnumerator WaitForSecond()
        {
            // Starting at 60, it sends 59 at once, 58 a second later, and so on down to 0, which
            // ends the loop and allows a new request.
            while (GABindingNumMediator.CurTimeVar != 0)
            {
                --GABindingNumMediator.CurTimeVar;
                SendNotification("BindingNumMediatorupdate time", GABindingNumMediator.CurTimeVar);
                yield return new WaitForSeconds(1);
            }
        }
    }
}
