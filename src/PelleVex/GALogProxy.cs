/*
 * Sends log requests to the support server and turns the replies into row lists for the log UI.
 * Send_Log_Reco_Message and SendBuYuDaoJuLog lock the UI mask and show the loader under NAME, then
 * send a DataCommand.SupportLog request whose first parameter is a type code. The recharge type is
 * answered by GetLogRechargeMsg_CallBack and every other type by GetSendBackPack_CallBack. Each
 * callback releases the mask and loader, rebuilds its list from the semicolon- and comma-separated
 * reply, and on success sends a show-UI notification followed by one carrying the list.
 */
using System.Collections.Generic;
using RenvoVio.BaseCom;
using UnityEngine;

namespace PelleVex
{
    public class GALogProxy : PureMVC.Patterns.Proxy
    {
        public static string NAME = "LogProxy";

        public static string titel = string.Empty;

        public List<RechargeData> rechargelist = new List<RechargeData>();

        public List<BackPackLogData> backpackloglist = new List<BackPackLogData>();

        /// <summary>
        /// Holds the numeric value of the last type passed to Send_Log_Reco_Message, e.g. 2 for
        /// LogType.bisai.
        /// </summary>
        public static int currentid;

        /// <summary>
        /// Shared page counter; the one-argument ReceivesMessageType sets it back to 1.
        /// </summary>
        public static int curpage = 1;

        /// <summary>
        /// Values start at 0 in declaration order, so recharge is 0 and dekaronG is 4; these
        /// numbers are sent as the first request parameter.
        /// </summary>
        public enum LogType : uint
        {
            recharge,
            pangxie,
            bisai,
            dekaronR,
            dekaronG
        }

        public class RechargeData
        {
            public string ordernumber;
            public string timer;
            public string channel;
            public string amount;
            public string dou;
            public string state;

            public RechargeData()
            {
                this.ordernumber = string.Empty;
                this.timer = string.Empty;
                this.channel = string.Empty;
                this.amount = string.Empty;
                this.dou = string.Empty;
                this.state = string.Empty;
            }
        }

        public class BackPackLogData
        {
            public string PrizeName;
            public string timer;
            public string changes_reason;
            public string changes_num;
            public string remaining;

            public BackPackLogData()
            {
                this.PrizeName = string.Empty;
                this.timer = string.Empty;
                this.changes_reason = string.Empty;
                this.changes_num = string.Empty;
                this.remaining = string.Empty;
            }
        }

        public GALogProxy() : base(NAME)
        {

        }

        /// <summary>
        /// Blocks input and shows the loader before the request, so both stay up until a callback
        /// releases them under NAME; always asks for the first page.
        /// </summary>
        public void Send_Log_Reco_Message(LogType type)
        {
            GAUIMask.InstanceVar.Func_Lock(NAME, 20);
            GAUILoading.InstanceVar.Func_Show(NAME);
            currentid = (int) type;
            ReceivesMessageType(type);
        }

        /// <summary>
        /// Requests a given page without touching curpage; LogType.pangxie with page 3 sends ["1",
        /// "3"].
        /// </summary>
        public void ReceivesMessageType(LogType type, int page)
        {
            var receiver_param = new List<string>();
            receiver_param.Add(((uint)type).ToString());
            receiver_param.Add(page.ToString());
            SendToSupportServer(type, receiver_param);
        }

        /// <summary>
        /// First-page request: resets curpage and sends "0" as the page, so LogType.bisai sends
        /// ["2", "0"].
        /// </summary>
        public void ReceivesMessageType(LogType type)
        {
            curpage = 1;
            var receiver_param = new List<string>();
            receiver_param.Add(((uint)type).ToString());
            receiver_param.Add("0");
            SendToSupportServer(type, receiver_param);
        }

        /// <summary>
        /// Picks the reply handler by type; a value outside the enum hits default and sends
        /// nothing.
        /// </summary>
        void SendToSupportServer(LogType type, List<string> pxie_param)
        {
            switch (type)
            {
                #region recharge
                case LogType.recharge: RenvoVio.GameHall.SupportConnect.SendToSupportServer(DataCommand.SupportLog, pxie_param, GetLogRechargeMsg_CallBack); break;
                #endregion
                #region backpack
                case LogType.pangxie:
                case LogType.bisai:
                case LogType.dekaronR:
                case LogType.dekaronG:
                    RenvoVio.GameHall.SupportConnect.SendToSupportServer(DataCommand.SupportLog, pxie_param, GetSendBackPack_CallBack);
                    break;
                #endregion
                default: break;
            }
        }

        /// <summary>
        /// Sends type code 9 with the given id and reuses the backpack handler, so the reply must
        /// use the same row format.
        /// </summary>
        public void SendBuYuDaoJuLog(string id)
        {
            GAUIMask.InstanceVar.Func_Lock(NAME, 99);
            GAUILoading.InstanceVar.Func_Show(NAME);
            var receiver_param = new List<string>();
            receiver_param.Add("9");
            receiver_param.Add(id);
            RenvoVio.GameHall.SupportConnect.SendToSupportServer(DataCommand.SupportLog, receiver_param, GetSendBackPack_CallBack);
        }

        #region 回调
        internal void GetSendBackPack_CallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            // Cleared before the result check, so a failed reply also leaves the list empty
            // instead of holding the previous rows.
            backpackloglist.Clear();
            if (re_result == '1')
            {
                // Field 0 is a total not used further; each later field is one row of four
                // comma-separated values. "5;t1,r1,-3,7" yields one row with time t1, reason r1,
                // change -3 and remaining 7.
                var result = msg.Split(';');
                var total = result[0];
                if (result.Length > 1)
                {
                    for (var i = 1; i < result.Length; i++)
                    {
                        var _backpackdata = new BackPackLogData();
                        var _itemdata = result[i].Split(',');
                        // The reply carries no prize name, so it stays empty.
                        _backpackdata.PrizeName = string.Empty;
                        _backpackdata.timer = _itemdata[0];
                        _backpackdata.changes_reason = _itemdata[1];
                        _backpackdata.changes_num = _itemdata[2];
                        _backpackdata.remaining = _itemdata[3];
                        backpackloglist.Add(_backpackdata);
                    }
                }
                SendNotification("LogMediatorShowUI");
                // The proxy's own list instance is passed, so the next callback's Clear also
                // empties what the receiver holds.
                SendNotification("LogMediatorinit backpack data", backpackloglist);
            }
            else if (re_result == '0')
            {
            }

        }

        internal void GetLogRechargeMsg_CallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            rechargelist.Clear();
            if (re_result == '1')
            {
                // Rows start at field 2; fields 0 and 1 are skipped. A field 2 of "-" means no
                // rows and an empty list is sent. Each row has six values: order number, time,
                // channel, amount, dou and state, e.g. "A1,t,c,6,600,2".
                var result = msg.Split(';');
                if (result[2] != "-")
                {
                    for (var i = 2; i < result.Length; i++)
                    {
                        var _rechrgedata = new RechargeData();
                        var _itemdata = result[i].Split(',');
                        _rechrgedata.ordernumber = _itemdata[0];
                        _rechrgedata.timer = _itemdata[1];
                        _rechrgedata.channel = _itemdata[2];
                        _rechrgedata.amount = _itemdata[3];
                        _rechrgedata.dou = _itemdata[4];
                        _rechrgedata.state = _itemdata[5];
                        rechargelist.Add(_rechrgedata);
                    }
                }
                SendNotification("LogMediatorShowUI");
                SendNotification("LogMediatorinit recharge data", rechargelist);
            }
            else if (re_result == '0')
            {
            }
        }

        internal void GetLogGameMsg_CallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            backpackloglist.Clear();
            if (re_result == '1')
            {

            }
            else if (re_result == '0')
            {
            }

        }

        internal void GetLogPhoneMsg_CallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            if (re_result == '1')
            {
            }
            else if (re_result == '0')
            {
            }
        }
        #endregion
    }

}
