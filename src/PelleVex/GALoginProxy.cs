/*
 * Sends registration and user-name check requests to the support server, and both share
 * OnRegCallBack. That callback releases the UI mask and loading indicator, then on result '1'
 * either stores the returned account and password and tells GALoginMediator to switch to the
 * finish view, or forwards the message as a name error. On result '0' it shows an alert. The proxy
 * also holds the wx fields and the isShowWeChatAccount flag used by the mediator's account
 * selection.
 */
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using System.Collections.Generic;
using UnityEngine;

namespace PelleVex
{
    public class GALoginProxy : PureMVC.Patterns.Proxy
    {
        public new const string NAME = "LoginProxy";
        /// <summary>
        /// Filled by OnRegCallBack and read by the mediator when registration leads straight to
        /// login.
        /// </summary>
        public List<string> regFinishMsg = new List<string>();

        private string _tempName = string.Empty;
        public string wxopenId = string.Empty;
        public string wxnick = string.Empty;
        public string wxheadimg = string.Empty;
        public int wxSex = 1;
        public string wxunionId = string.Empty;
        public bool isShowWeChatAccount = false;
        public GALoginProxy() : base(NAME)
        {
        }

        public void Regist(RegisterBody body)
        {
            // The mask and loading indicator stay up until OnRegCallBack runs.
            GAUIMask.InstanceVar.Func_Lock(NAME, 99);
            GAUILoading.InstanceVar.Func_Show(NAME);
            // The server receives account, password, real name, card id, phone (or "-" when empty)
            // and device id, in that order.
            var para = new List<string>();
            para.Add(body.account);
            para.Add(body.pwd);
            para.Add(body.realName);
            para.Add(body.cardId);
            if(!string.IsNullOrEmpty(body.phoneNum))
            {
                para.Add(body.phoneNum);
            }
            else
            {
                para.Add("-");
            }
            para.Add(GAEntry.DeviceID);
            SupportConnect.SendToSupportServer(DataCommand.REGISTERNORMALUSER, para, OnRegCallBack);
        }

        void OnRegCallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            if (re_result == '1')
            {
                // A comma after position 0 marks a success reply, e.g. "x,alice,pw1" stores alice
                // and pw1; the reply needs at least three fields.
                if (msg.IndexOf(',') > 0)
                {
                    regFinishMsg.Clear();
                    var para = msg.Split(',');
                    regFinishMsg.Add(para[1]);
                    regFinishMsg.Add(para[2]);
                    SendNotification(GALoginMediator.HIDEREGVIEW);
                    SendNotification(GALoginMediator.SHOWREGFINISH,true);
                }
                else
                {
                    SendNotification(GALoginMediator.UPDATEUSERNAMEERRORMSG, msg);
                }
            }
            else if (re_result == '0')
            {
                SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
        }

        /// <summary>
        /// Sends a one-element list with the same command and callback, so the reply is handled
        /// like a registration reply.
        /// </summary>
        public void CheckUserNameFromServer(string uName)
        {
            var para = new List<string>();
            para.Add(uName);
            SupportConnect.SendToSupportServer(DataCommand.REGISTERNORMALUSER, para, OnRegCallBack);
        }
    }
}
