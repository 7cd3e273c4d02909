/*
 * Opens the user-info panel. Execute saves the caller name, requests the player's info minus the
 * bag from the support server, and locks the UI under "UserInfoMediatoropen". The callback
 * unlocks, and on '0' shows the server text in an alert. Otherwise it copies fields from the
 * comma-separated reply into PlayerProxy.MyInfo, then sends "UserInfoMediatorshow" with the saved
 * name.
 */
namespace PelleVex
{
    using RenvoVio.BaseCom;
    using RenvoVio.GameHall;
    using PureMVC.Interfaces;
    using PureMVC.Patterns;
    using System;
    using UnityEngine;

    public class GAOpenUserInfoCmd : SimpleCommand
    {
        /// <summary>
        /// Set in Execute and read only in CallBack, so the name survives the server round trip.
        /// </summary>
        private string fromname;

        public override void Execute(INotification notification)
        {
            // The caller name is kept and forwarded when the panel opens; the lobby sends none.
            this.fromname = (notification.Body ?? string.Empty).ToString();
            SupportConnect.SendToSupportServer(RenvoVio.BaseCom.DataCommand.GetPlayerExceptBagInfo, null, new SupportConnCallBack(this.CallBack));
            GAUIMask.InstanceVar.Func_Lock("UserInfoMediatoropen", 30);
            GAUILoading.InstanceVar.Func_Show("UserInfoMediatoropen");
        }

        private void CallBack(char ch, string str)
        {
            GAUIMask.InstanceVar.Func_UnLock("UserInfoMediatoropen");
            GAUILoading.InstanceVar.Func_Hide("UserInfoMediatoropen");
            if (ch == '0')
            {
                base.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), str));
            }
            else
            {
                PlayerProxy proxy = base.Facade.RetrieveProxy("PlayerProxy") as PlayerProxy;
                Player myInfo = proxy.MyInfo;
                GAUIMask.InstanceVar.Func_UnLock("UserInfoMediatoropen");
                // Fields are read by index: 1 and 2 become flags, 4, 5 and 7 are copied trimmed,
                // and 13 is parsed as an int. A reply with fewer than 14 fields throws before the
                // panel is shown.
                string[] strArray = str.Split(new char[] { ',' });
                // Only a trimmed "1" sets the flag; e.g. " 1" gives true, while "0" or "2" gives
                // false.
                if (strArray[1].Trim().Equals("1"))
                {
                    myInfo.IsChangeNameVar = true;
                }
                else
                {
                    myInfo.IsChangeNameVar = false;
                }
                if (strArray[2].Trim().Equals("1"))
                {
                    myInfo.IsSetBoxPwdVar = true;
                }
                else
                {
                    myInfo.IsSetBoxPwdVar = false;
                }
                myInfo.HailFromVar = strArray[4].Trim();
                myInfo.PhoneVar = strArray[5].Trim();
                myInfo.IDCardVar = strArray[7].Trim();
                // Convert.ToInt32 throws on a non-numeric field, so the panel is not shown.
                myInfo.IWCTStateVar = System.Convert.ToInt32(strArray[13].Trim());
                base.SendNotification("UserInfoMediatorshow", this.fromname);
            }
        }
    }
}
