/*
 * Stores the random-name suggestions used by the change-name window and sends the unlock-name
 * request to the support server. SavePlayerRandomName replaces the list from a comma-separated
 * string. UnLockNameToserver blocks the UI while the request runs, and its callback either shows
 * an alert or sends DESTROY to GAChangeNameMediator.
 */
using System.Collections.Generic;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using PureMVC.Patterns;

namespace PelleVex
{
    public class GAChangeNameProxy : Proxy
    {
        public new const string NAME = "ChangeNameProxy";      

        /// <summary>
        /// Read by GAChangeNameMediator.Func_ClickBtnRandom in order, by index.
        /// </summary>
        public List<string> lPlayerRandomNameVar;

        public GAChangeNameProxy() : base(NAME)
        {
            lPlayerRandomNameVar = new List<string>();
        }

        /// <summary>
        /// Null, empty or "-" input keeps the current list. Otherwise the list is replaced, so
        /// "A,B,C" yields three entries in that order.
        /// </summary>
        public void SavePlayerRandomName(string names)
        {
            if (!string.IsNullOrEmpty(names) && !names.Equals("-"))
            {
                lPlayerRandomNameVar.Clear();
                string[] nameArray = names.Split(',');
                for (int i = 0; i < nameArray.Length; i++)
                {
                    lPlayerRandomNameVar.Add(nameArray[i]);
                }
            }
        }

        #region 解锁名字

        public void UnLockNameToserver()
        {
            List<string> reqDatalist = new List<string>();
            reqDatalist.Add("1");

            SupportConnect.SendToSupportServer(DataCommand.UNLOCKPLAYERNAME,reqDatalist,OnUnlockUserNameCallback);
            // The lock and loading indicator are keyed by this proxy's NAME.
            // OnUnlockUserNameCallback releases both with the same key.
            GAUIMask.InstanceVar.Func_Lock(NAME, 30);
            GAUILoading.InstanceVar.Func_Show(NAME);
            
        }

        private void OnUnlockUserNameCallback(char result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);

            // Any result other than '0' counts as success and closes the change-name window.
            if (result == '0') //失败
            {
                SendNotification(GAAlertMediator.SHOW_MESSAGE_PUBLIC, new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
            else   //成功
            {
                SendNotification(GAChangeNameMediator.DESTROY);
            }
        }

        #endregion
    }
}
