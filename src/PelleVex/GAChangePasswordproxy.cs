/*
 * Requests a password-reset verification code from the support server and reports the result to
 * the UI through notifications. GetCheckCode locks the mask and shows the loading indicator under
 * NAME, and OnCzGetCode releases both when the reply arrives, so each request leaves them held
 * until its answer comes back. On success the reply starts the countdown and shows a message built
 * from the player's phone number, masked by DealPhoneNum.
 */
using System;
using System.Collections.Generic;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using PureMVC.Patterns;
using UnityEngine;

namespace PelleVex
{
    public class GAChangePasswordproxy : Proxy
    {
        public new const string NAME = "ChangePasswordproxy";

        public GAChangePasswordproxy()
            : base(NAME)
        {

        }

        public void GetCheckCode()
        {
            GAUIMask.InstanceVar.Func_Lock(NAME, 30);
            GAUILoading.InstanceVar.Func_Show(NAME);
            // The request carries no parameter list, only the command, and the server's answer is
            // delivered to OnCzGetCode.
            SupportConnect.SendToSupportServer(DataCommand.CMD_SUB_SUPPORTFINDPASSWORDCODE, (List<string>)null, OnCzGetCode);
        }

        private void OnCzGetCode(char result, string msg)
        {         
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            if (result == '0')//'0失败
            {
                SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
            else
            {
                SendNotification("GetPasswardMediatorSTARTDAOJISHI");
                PlayerProxy playerProxy = (PlayerProxy)Facade.RetrieveProxy("PlayerProxy");
                string num = DealPhoneNum(playerProxy.MyInfo.PhoneVar);
                String message = GATextManager.Instance.GetByID("200098", num);
                SendNotification("GetPasswardMediatorUODATEINFO", message);
            }
        }      

        public string DealPhoneNum(string msg)
        {
            // Null, empty, or "-" input yields an empty string, so the message then shows no
            // number.
            if (!string.IsNullOrEmpty(msg) && !msg.Equals("-"))
            {
                string str = string.Empty;
                for (int i = 0; i < msg.Length; i++)
                {
                    char ch = msg[i];
                    // Positions 3 through 8 are masked, so "13812345678" becomes "138******78",
                    // and the shorter "12345" becomes "123**".
                    if (i > 2 && i < 9)
                    {
                        ch = '*';
                    }
                    str = str + ch;
                }
                return str;
            }
            return string.Empty;
        }
    }
}
