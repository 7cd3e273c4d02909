/*
 * Lets the player pick a head portrait from a configured list and saves the choice to the support
 * server as a PureMVC proxy. Saving locks the UI mask and shows loading under one key, and the
 * callback releases both and restarts input. The callback then tells mediators to close and
 * refresh role info, or shows an alert. InitData reloads the config list and hands it to the head
 * portrait mediator.
 */
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;
using RenvoVio.GameHall;
using RenvoVio.BaseCom;

namespace PelleVex
{
    /// <summary>
    /// 头像模块
    /// </summary>
    public class GAHeadPortraitProxy : Proxy
    {
        /// <summary>
        /// The `new` hides the base Proxy constant; its value equals the literal key used for mask
        /// and loading.
        /// </summary>
        public new const string NAME = "HeadPortraitProxy";

        /// <summary>
        /// 头像
        /// </summary>
        private List<string> head_portrait; //设置头像
        /// <summary>
        /// 玩家数据
        /// </summary>
        private PlayerProxy playerproxy;

        /// <summary>
        /// 需要同步过去的 RelID
        /// </summary>
        private string _headid;

        public GAHeadPortraitProxy() : base(NAME)
        {
            head_portrait = new List<string>();
            _headid = string.Empty;
        }

        public void Send_SaveHeadImageMessage(string headid)
        {
            // The key given here must match the one passed to Func_UnLock and Func_Hide in the
            // callback.
            GAUIMask.InstanceVar.Func_Lock("HeadPortraitProxy", 30);
            GAUILoading.InstanceVar.Func_Show("HeadPortraitProxy");

            List<string> _data = new List<string>();
            _data.Add(headid);
            _headid = headid;
            SupportConnect.SendToSupportServer(DataCommand.C2S_SaveHeadImage, _data, Set_HeadID_CallBack);
        }

        internal void Set_HeadID_CallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock("HeadPortraitProxy");
            GAUILoading.InstanceVar.Func_Hide("HeadPortraitProxy");
            InputMng.instance.Start(NAME);

            // A result other than '1' or '0' only restores the UI and input, with no notification.
            if (re_result == '1')
            {
                SendNotification("HeadPortraitMediatorDestroy");
                SendNotification("update role info");
            }
            if (re_result == '0')
            {
                SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }

        }

        /// <summary>
        /// 初始化配置
        /// </summary>
        public void InitConfig()
        {
            List<string> list;

            list = GAConfigManager.instance.Parse(GAConfigManager.ConfigLib.head_portrait);

            // Clearing before refilling stops repeated calls from duplicating entries, and keeps
            // the same list instance.
            head_portrait.Clear();
            foreach (string v in list)
                head_portrait.Add(v);
        }

        public List<string> GetConfig()
        {
            InitConfig();
            // Returns the internal list itself, so later InitConfig calls change what callers
            // hold.
            return head_portrait;
        }

        public void InitData()
        {
            GAUIMask.InstanceVar.Func_Lock("HeadPortraitProxy", 30);
            InitConfig();
            SendNotification("HeadPortraitMediatorshow");
            SendNotification("HeadPortraitMediatorInitTypeList", head_portrait);
        }

        public void InitID(string typeid)
        {
        }
    }
}
