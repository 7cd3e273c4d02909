/*
 * Sends safe-box (bank) requests to a support server and handles their replies: opening the box,
 * depositing and withdrawing two kinds of value, and setting or resetting the box password with a
 * verification code. Each Send method locks the UI mask and shows loading under NAME, sends a
 * DataCommand with string parameters, and names the callback for the reply. Each callback takes a
 * result char and a message, releases the mask and loading under the same NAME, then on '1'
 * notifies mediators or updates the player, and on '0' shows an alert with the server message.
 * Static extractvalueVar must be set before a withdrawal is sent. The password reset runs as steps
 * "0", "1", "2", and safecodeVar carries the code from step "1" to step "2".
 */
using System;
using System.Collections.Generic;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

namespace PelleVex
{
    public class GASafeBoxProxy : Proxy
    {
        /// <summary>
        /// Filled by GetUBank_MainCallBack with the comma-split fields of the latest bank reply;
        /// being static, it is shared by every instance and kept until the next reply replaces it.
        /// </summary>
        public static List<string> _bankinfo = new List<string>();
        /// <summary>
        /// Registration name of the proxy, and also the key for the mask lock/unlock and the
        /// loading show/hide, so each callback releases what its Send method set up.
        /// </summary>
        public const string NAME = "SafeBoxProxy";
        private static GASafeBoxProxy _instanceVar;
        /// <summary>
        /// Read by both withdrawal senders as the first request parameter and as the amount shown
        /// in the success alert; the caller sets it before calling them, otherwise "0" is sent.
        /// </summary>
        public static string extractvalueVar = "0"; //要操作的值
        private PlayerProxy playerproxyVar;
        /// <summary>
        /// Holds the code from the verification step so that Send_SetNewBankPsw_Message can send it
        /// again with the new password; stays "0" if verification was never requested.
        /// </summary>
        public static string safecodeVar = "0";
        /// <summary>
        /// Amount of the latest deposit or withdrawal request, inserted into the success alert
        /// text; each money request overwrites it, so only the most recent amount is shown.
        /// </summary>
        private string safevalVar;

        #region ##构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public GASafeBoxProxy() : base(NAME)
        {
            safevalVar = string.Empty;
        }
        #endregion

        #region ##请求消息
        /// <summary>
        /// Asks for the safe-box settings view; on success the reply string goes unchanged to the
        /// mediator as the notification body.
        /// </summary>
        public void Send_USet_Main_Message()
        {
            // Blocks input under NAME with argument 30 until the callback unlocks it; every
            // request method starts this way.
            GAUIMask.InstanceVar.Func_Lock(NAME, 30);
            GAUILoading.InstanceVar.Func_Show(NAME);
            SupportConnect.SendToSupportServer(DataCommand.User_Bank_Set_Main, null, GetUSet_MainCallBack);
        }

        //请求银行数据
        public void Send_UBank_Main_Message()
        {
            GAUIMask.InstanceVar.Func_Lock(NAME, 30);
            GAUILoading.InstanceVar.Func_Show(NAME);
            SupportConnect.SendToSupportServer(DataCommand.User_Bank_Main, null, GetUBank_MainCallBack);
        }

        //解析接口信息
        private List<string> ParsingData(string data)
        {
            // Splits on every comma with no trimming and keeps empty entries: "a,,b" gives three
            // items with an empty middle one, and an empty string gives one empty item.
            List<string> info = new List<string>();
            string[] split = data.Split(new[] {','});
            for (int i = 0; i < split.Length; i++)
            {
                info.Add(split[i]);
            }
            return info;
        }

        //存钱
        public void Send_UBank_Save_Money_Message(string vaule)
        {
            GAUIMask.InstanceVar.Func_Lock(NAME, 30);
            GAUILoading.InstanceVar.Func_Show(NAME);
            // The deposit amount is sent as the given string and kept for the success alert.
            safevalVar = vaule;
            List<String> parms = new List<string>();
            parms.Add(vaule);
            SupportConnect.SendToSupportServer(DataCommand.User_Bank_Save_Money, parms, SaveBankMoneyCallBack);
        }

        //存油
        public void Send_UBank_Save_Pxie_Message(string vaule)
        {
            GAUIMask.InstanceVar.Func_Lock(NAME, 30);
            GAUILoading.InstanceVar.Func_Show(NAME);
            safevalVar = vaule;
            List<String> parms = new List<string>();
            parms.Add(vaule);
            SupportConnect.SendToSupportServer(DataCommand.User_Bank_Save_Pxie, parms, SaveBankPxieCallBack);
        }

        //取钱
        public void Send_UBank_Get_Money_Message(string vaule)
        {
            GAUIMask.InstanceVar.Func_Lock(NAME, 30);
            GAUILoading.InstanceVar.Func_Show(NAME);
            // For withdrawals the amount comes from the static extractvalueVar, not from the
            // argument; the argument is sent second, so extractvalueVar "500" and vaule "x" send
            // ["500","x"].
            safevalVar = extractvalueVar;
            List<String> parms = new List<string>();
            parms.Add(extractvalueVar);
            parms.Add(vaule);
            SupportConnect.SendToSupportServer(DataCommand.User_Bank_Get_Money, parms, GetBankMoneyCallBack);
        }

        //取油
        public void Send_UBank_Get_Pxie_Message(string vaule)
        {
            GAUIMask.InstanceVar.Func_Lock(NAME, 30);
            GAUILoading.InstanceVar.Func_Show(NAME);
            // Same parameter layout and amount source as the money withdrawal above.
            safevalVar = extractvalueVar;
            List<String> parms = new List<string>();
            parms.Add(extractvalueVar);
            parms.Add(vaule);
            SupportConnect.SendToSupportServer(DataCommand.User_Bank_Get_Pxie, parms, GetBankPxieCallBack);
        }


        //设置密码
        public void Send_USet_SetBankPsw_Message(string pw)
        {
            GAUIMask.InstanceVar.Func_Lock(NAME, 30);
            GAUILoading.InstanceVar.Func_Show(NAME);
            List<String> parms = new List<string>();
            parms.Add(pw);
            SupportConnect.SendToSupportServer(DataCommand.User_Bank_Set_SetBankPsw, parms, SetBankPswCallBack);
        }

        //重置密码
        public void Send_ReSetBankPsw_Message()
        {
            GAUIMask.InstanceVar.Func_Lock(NAME, 30);
            GAUILoading.InstanceVar.Func_Show(NAME);
            List<String> parms = new List<string>();
            // First parameter selects the reset step: "0" starts the reset, and the two methods
            // below send "1" and "2" with the same command.
            parms.Add("0");
            SupportConnect.SendToSupportServer(DataCommand.User_Bank_Set_ReSetBankPsw, parms, GetReSetBankPswCallBack);
        }

        //验证验证码
        public void Send_ReSetBankPsw_Message(string code)
        {
            GAUIMask.InstanceVar.Func_Lock(NAME, 30);
            GAUILoading.InstanceVar.Func_Show(NAME);
            List<String> parms = new List<string>();
            parms.Add("1");
            // Saved before sending, so a later step "2" carries this code even if the verification
            // reply is a failure.
            safecodeVar = code;
            parms.Add(code);
            SupportConnect.SendToSupportServer(DataCommand.User_Bank_Set_ReSetBankPsw, parms, SetBankCodeCallBack);
        }

        //设置新密码
        public void Send_SetNewBankPsw_Message(string code)
        {
            GAUIMask.InstanceVar.Func_Lock(NAME, 30);
            GAUILoading.InstanceVar.Func_Show(NAME);
            List<String> parms = new List<string>();
            // Step "2" sends the code stored at step "1" and then the new password; without a
            // prior step "1" it sends the default "0".
            parms.Add("2");
            parms.Add(safecodeVar);
            parms.Add(code);
            SupportConnect.SendToSupportServer(DataCommand.User_Bank_Set_ReSetBankPsw, parms, SetNewBankPswCallBack);
        }
        #endregion

        #region #回调

        /// <summary>
        /// Reply to reset step "0": success forwards msg to the safe-box mediator as the retrieve
        /// info, failure shows msg under title text 260008; a result other than '1' or '0' only
        /// releases the mask and loading.
        /// </summary>
        internal void GetReSetBankPswCallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            if (re_result == '1')
            {
                SendNotification("SafeBoxMediatorGetRetrieveInfo", msg);
            }

            if (re_result == '0')
            {
                SendNotification("AlertMediatorshow_message_public",
                    new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
        }

        /// <summary>
        /// Reply to step "1": a verified code opens the panel for entering the new password.
        /// </summary>
        internal void SetBankCodeCallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            if (re_result == '1')
            {
                SendNotification("SafeBoxMediatorShowSetNewSecurityPanel");
            }

            if (re_result == '0')
            {
                SendNotification("AlertMediatorshow_message_public",
                    new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
        }

        /// <summary>
        /// Reply to step "2": success shows an alert with texts 100056 and 100057 whose confirm
        /// action, ClosePanel, closes the safe-box UI.
        /// </summary>
        internal void SetNewBankPswCallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            if (re_result == '1')
            {
                SendNotification("AlertMediatorshow_message_public",
                    new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("100056"),
                        GATextManager.Instance.GetByID("100057"), ClosePanel));
            }

            if (re_result == '0')
            {
                SendNotification("AlertMediatorshow_message_public",
                    new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
        }

        private void ClosePanel()
        {
            SendNotification("SafeBoxMediatorCloseUI");
        }

        /// <summary>
        /// On success the cached player's password flag is set directly instead of asking for the
        /// bank state again, and then the select panel is shown.
        /// </summary>
        internal void SetBankPswCallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            if (re_result == '1')
            {
                playerproxyVar = Facade.RetrieveProxy("PlayerProxy") as PlayerProxy;
                Player MyInfo = playerproxyVar.MyInfo;
                MyInfo.IsSetBoxPwdVar = true;
                SendNotification("SafeBoxMediatorShowSelectPanel");
            }

            if (re_result == '0')
            {
                SendNotification("AlertMediatorshow_message_public",
                    new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
        }

        internal void GetUSet_MainCallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            if (re_result == '1')
            {
                // The server reply is passed as the notification body for the mediator to read.
                GameFacade.Instance.SendNotification("SafeBoxMediatorShowUI", msg);
            }

            if (re_result == '0')
            {
                SendNotification("AlertMediatorshow_message_public",
                    new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
        }

        internal void GetUBank_MainCallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            // Parsed before re_result is checked: a failure with the bank-state layout still
            // updates the password flag, and a plain failure message leaves it as it was.
            _bankinfo = ParsingData(msg);

            PlayerProxy playerProxy = Facade.RetrieveProxy("PlayerProxy") as PlayerProxy;
            Player player = playerProxy.MyInfo;
            // Field 5 of the comma-separated bank reply is the password-set flag.
            if (_bankinfo.Count > 5 && _bankinfo[5] == "1")
            {
                player.IsSetBoxPwdVar = true;
            }
            else if (_bankinfo.Count > 5)
            {
                player.IsSetBoxPwdVar = false;
            }
            // Sent on both success and failure, because the password flag may have been updated
            // from the reply.
            SendNotification("update role info"); 
            // Success goes by phone binding: a player without a bound phone gets the binding panel
            // first, and a bound player gets the select panel.
            if (re_result == '1')
            {
                //判断是否绑定手机
                if (!player.IsBindingPhoneVar)
                {
                    GameFacade.Instance.SendNotification("SafeBoxMediatorShowBindingPanel");
                }
                else
                {
                SendNotification("SafeBoxMediatorShowSelectPanel");
                }
            }

            if (re_result == '0')
            {
                SendNotification("AlertMediatorshow_message_public",
                    new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
        }

        internal void GetBankMoneyCallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            // Success refreshes the role display and shows text 100068 filled with safevalVar,
            // which is the extractvalueVar value captured when the request was sent; confirming
            // closes the safe-box UI.
            if (re_result == '1')
            {
                playerproxyVar = Facade.RetrieveProxy("PlayerProxy") as PlayerProxy;
                SendNotification("update role info");
                SendNotification("AlertMediatorshow_message_public",
                    new AlertInfo(GATextManager.Instance.GetByID("100069"),
                        GATextManager.Instance.GetByID("100068", safevalVar), GATextManager.Instance.GetByID("100070"),
                        ClosePanel));
            }

            if (re_result == '0')
            {
                SendNotification("AlertMediatorshow_message_public",
                    new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
        }

        internal void GetBankPxieCallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            // Any result other than '0' takes the success path here, unlike the '1' check in the
            // other callbacks, so an unexpected code also shows the success alert.
            if (re_result != '0')
            {
                SendNotification("update role info");
                SendNotification("AlertMediatorshow_message_public",
                    new AlertInfo(GATextManager.Instance.GetByID("100069"),
                        GATextManager.Instance.GetByID("100066", safevalVar), GATextManager.Instance.GetByID("100070"),
                        ClosePanel));
            }
            else
            {
                // On failure the mediator is asked to prompt for security input again before the
                // error alert, whose message is prefixed with the literal "[000000]".
                SendNotification("SafeBoxMediatorInputSecurity");
                SendNotification("AlertMediatorshow_message_public",
                    new AlertInfo(GATextManager.Instance.GetByID("260008"), "[000000]" + msg));
            }
        }

        internal void SaveBankMoneyCallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            if (re_result == '1')
            {
                playerproxyVar = Facade.RetrieveProxy("PlayerProxy") as PlayerProxy;
                Player player = playerproxyVar.MyInfo;
                // Parses the first comma field of msg as an int and subtracts the player's
                // CoinVar; int.Parse throws a FormatException when that field is not an integer,
                // and then the notifications below are not sent.
                int vaule = int.Parse(msg.Split(new[] {','})[0]) - player.CoinVar;
                SendNotification("update role info");
                SendNotification("AlertMediatorshow_message_public",
                    new AlertInfo(GATextManager.Instance.GetByID("100069"),
                        GATextManager.Instance.GetByID("100067", safevalVar), GATextManager.Instance.GetByID("100070"),
                        ClosePanel));
            }

            if (re_result == '0')
            {
                SendNotification("AlertMediatorshow_message_public",
                    new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
        }

        internal void SaveBankPxieCallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            if (re_result == '1')
            {
                // Success refreshes the role display and shows text 100065 filled with the
                // deposited amount; confirming closes the safe-box UI.
                SendNotification("update role info");
                SendNotification("AlertMediatorshow_message_public",
                    new AlertInfo(GATextManager.Instance.GetByID("100069"),
                        GATextManager.Instance.GetByID("100065", safevalVar), GATextManager.Instance.GetByID("100070"),
                        ClosePanel));
            }

            if (re_result == '0')
            {
                // The failure alert here uses title text 100069, where the other callbacks use
                // 260008.
                SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("100069"),
                    msg));
            }
        }

        #endregion
    }
}
