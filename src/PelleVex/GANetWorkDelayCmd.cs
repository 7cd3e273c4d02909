/*
 * Turns a network-delay notification into a two-button alert built from the NetWorkDelayData body.
 * While the alert is up, input is paused under the "AlertMediator" key. Either button resumes
 * input first. One sends "openrelogin"; the other waits one second and then resends data to the
 * server.
 */
namespace PelleVex
{
    using RenvoVio.BaseCom;
    using PureMVC.Interfaces;
    using PureMVC.Patterns;
    using System;
    using System.Collections;
    using UnityEngine;

    public class GANetWorkDelayCmd : SimpleCommand
    {
        private NetWorkDelayData netWorkDelayData;
        public override void Execute(INotification notification)
        {
            // Any body that is not NetWorkDelayData becomes null here, and no alert is shown.
            this.netWorkDelayData = notification.Body as NetWorkDelayData;
            if (this.netWorkDelayData != null)
            {
                this.PopAlert(this.netWorkDelayData);
            }
        }

        private void PopAlert(NetWorkDelayData netWorkdata)
        {
            if (netWorkdata != null)
            {
                // Stopped before the alert is sent; ReLogin and Retry each restart it under the
                // same key.
                InputMng.instance.Stop("AlertMediator");
                base.SendNotification("AlertMediatorshow message", new AlertInfo(netWorkdata.TitleVar, netWorkdata.MsgVar, "重新登录", "重试", new System.Action(this.ReLogin), new System.Action(this.Retry), BtnColor.red, BtnColor.green, false));
            }
        }

        private void ReLogin()
        {
            InputMng.instance.Start("AlertMediator");
            base.SendNotification("openrelogin");
        }
        private void Retry()
        {
            InputMng.instance.Start("AlertMediator");
            // The command is not a MonoBehaviour, so the one-second wait runs as a coroutine
            // hosted on Main.instance.
            Main.instance.StartCoroutine(this.WaitSecondToReSend());
        }

        private IEnumerator WaitSecondToReSend()
        {
            yield return new WaitForSeconds(1f);
            SupportClient.ReSendDataToServer();
        }
    }
}
