/*
 * Bridges the hall's table logic to the server. Static helpers read the player's own seat through
 * TableMessageEvent and encode table actions as short strings, which go out through
 * XDataMessage.sendPlayAction. The instance overrides answer the base client's dialog, debug,
 * window and text hooks. Server-side preference writes are not applied at once: SavePlayerPrefs
 * queues them in dataMessages, and DealMessage stores one per call into PlayerPrefs. A value read
 * back with GetPlayerPrefs therefore appears only after DealMessage has processed it.
 */
using System;
using System.Collections;
using System.Text;

using UnityEngine;
using RenvoVio.BaseCom;
using LitJson;
using Common;
using PelleVex;


namespace RenvoVio.GameHall
{
	/// <summary>
	/// 游戏客户端类
	/// </summary>
	public class GameClient : RenvoVio.BaseCom.GameClient
	{
        internal static int tableId = 0;
        internal static int using_obligate_time = 0;
        /// <summary>
        /// Shared by addMessage and DealMessage, which both lock SyncRoot so that adding and
        /// removing a preference write happen atomically.
        /// </summary>
        static ArrayList dataMessages = ArrayList.Synchronized(new ArrayList(10));
        internal static bool loss_prepart = false;

		/// <summary>
		/// 类初始化
		/// </summary>
		public GameClient(string startinfo):
			base(startinfo)
		{
			m_clientMessage = new ClientMessage ();
			autoexit_timer = 100;
		}
		public override void showConfirmDlg(int dlg_id, string paramVal, string msg)
        {
            // No dialog is shown here; the confirmation is answered at once as if choice 1 had
            // been clicked, so any flow waiting on it continues immediately.
            clickConfirmDlg(dlg_id, paramVal, 1);
        }

		public override void closeConfirmDlg ()
		{
		}
			
		public override void printDebugMsg (string msg)
		{
		}
		
		public override TableWin getNewTableWin (GameTable gtable)
		{
			return XDataMessage.GetGameTableWin(gtable);
		}

        public override string GetNotifyText(string keyid)
        {
            return GATextManager.Instance.GetByID(keyid);
        }

        /// <summary>
        /// Maps one seat character to a number: '-' gives -1, 'A' gives 10, and a digit gives its
        /// value, e.g. '7' gives 7.
        /// </summary>
        internal static int getIntFromChar(char sitechar)
        {
            if (sitechar == '-')
                return -1;
            else if (sitechar == 'A')
                return 10;
            return sitechar - '0';
        }

        /// <summary>
        /// 取到当前桌位
        /// </summary>
        /// <returns></returns>
        internal static TableSite getMyPlaySite()
        {
            // isViewer returns false, so this yields m_tableSite, which stays null until
            // On_Flush_TableUserInfo resolves the seat.
            if (TableMessageEvent.isViewer())
            {
                return null;
            }
            else
            {
                return TableMessageEvent.m_tableSite;
            }
        }

        internal static void site_down(int site, string invite_code)
        {
            XDataMessage.site_down(site, invite_code);
        }

        internal static void set_table_input(int input, int g_start)
        {
            XDataMessage.set_table_input(input, g_start);
        }


        /// <summary>
        /// 发送消息给服务器
        /// </summary>
        /// <param name="msg"></param>
        internal static void sendPlayAction(string msg)
        {
            XDataMessage.sendPlayAction(msg);
        }


        /// <summary>
        /// 设置桌布玩法操作
        /// </summary>
        /// <param name="act"></param>
        /// <param name="actval"></param>
        private static void SetTableAction(int act, int actval)
        {
            // Concatenates 'B', the act and the value with no separator, e.g. act 2 and value 3
            // give 'B23', and act 0 with g_start 12 gives 'B012'.
            StringBuilder sb = new StringBuilder(10);
            sb.Append('B').Append(act).Append(actval);
            sendPlayAction(sb.ToString());
        }


        internal static void ReturnToSite()
        {
            // Act 9 with value 0 sends 'B90'.
            SetTableAction(9, 0);
        }

        internal static void SetPartStartValue(int g_start)
        {
            TableSite myTableSite = getMyPlaySite();
            // The local seat copy is updated before sending, and nothing is sent when no seat is
            // known.
            if (myTableSite != null)
            {
                myTableSite.g_start_part = g_start;
                SetTableAction(0, g_start);
            }
        }

        internal static void SetPartEndValue(int end_action)
        {
            TableSite myTableSite = getMyPlaySite();
            if (myTableSite != null)
            {
                myTableSite.g_end_action = end_action;
            }
            // Unlike the start and next-play setters, the end action is sent even without a seat;
            // only the local copy is skipped.
            SetTableAction(2, end_action);
        }

        internal static void SetNextPlayValue(int next_action)
        {
            TableSite myTableSite = getMyPlaySite();
            if (myTableSite != null)
            {
                myTableSite.g_next_action = next_action;
                SetTableAction(1, next_action);
            }

        }


        internal static void SetCanStartNextPart()
        {
            int g_end_action = 0;
            TableSite myTableSite = getMyPlaySite();
            // Without a seat the end action stays 0, so 'H0' is sent.
            if (myTableSite != null) g_end_action = myTableSite.g_end_action;
            sendPlayAction("H" + g_end_action);
        }

        internal static void start_use_obligate_time()
        {
            TableSite site = getMyPlaySite();
            // Sends 'HB' only when the player has a seat.
            if (site != null)
                sendPlayAction("HB");
        }

        internal static void start_get_continueTable()
        {
            sendPlayAction("D0");
        }

        internal static void clickChangeTable(int value)
        {
            sendPlayAction("Y" + value);
        }


        internal static void showMoneyInputDlg()
        {
            sendPlayAction("S0");
        }

        internal static void canShowMyJetonUI()
        {
            TableSite myTableSite = getMyPlaySite();
            if (myTableSite != null)
                sendPlayAction("J0");
        }

        ////////////////////////////////////游戏公共控制函数
        public static int GetNetWorkState()
        {
            // Codes: -1 for no network, 2 for local area network, 1 for carrier data, 0 for any
            // other reachability value.
            if (Application.internetReachability == NetworkReachability.NotReachable)
                return -1;
            if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
                return 2;
            if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
                return 1;
            return 0;
        }


        internal static void SetExitAfterPartEnd(bool exit)
        {
            int next_action = 0;
            // exit=true sends end action 3 ('B23') and false sends 0 ('B20'), through
            // SetPartEndValue, which also records the value on the seat.
            if (exit)
                next_action = 3;
            SetPartEndValue(next_action);
        }


        /////////////处理服务器配置信息
        internal static void addMessage(string msg)
        {
            lock (dataMessages.SyncRoot)
            {
                dataMessages.Add(msg);
            }
        }

        internal static void DealMessage()
        {
            lock (dataMessages.SyncRoot)
            {
                // Handles at most one queued entry per call, so the caller must keep invoking it
                // to drain the queue.
                if (dataMessages.Count > 0)
                {
                    String datastr = (string)(dataMessages[0]);
                    dataMessages.RemoveAt(0);
                    // Entries without the prefix have already been removed above and are dropped
                    // with no effect.
                    if (datastr.StartsWith("CYVIFEN_SVR_"))
                    {
                        // Splits at the first comma, so the value may itself hold commas:
                        // 'CYVIFEN_SVR_vol,3,4' stores '3,4' under the key 'CYVIFEN_SVR_vol'. A
                        // comma inside the key would move the split.
                        int index = datastr.IndexOf(',');
                        string skey = datastr.Substring(0, index);
                        string sval = datastr.Substring(index + 1);
                        PlayerPrefs.SetString(skey, sval);
                    }
                }
            }
        }

        /// <summary>
        /// Queued as "CYVIFEN_SVR_key,value" for DealMessage to store under the prefixed key.
        /// </summary>
        public override void SavePlayerPrefs(string skey, string svalue)
        {
            String btn = "CYVIFEN_SVR_" + skey + "," + svalue;
            addMessage(btn);
        }

        public override String GetPlayerPrefs(string skey)
        {
            // Reads the same prefixed key that DealMessage writes and returns null when it is
            // absent, which includes a value still waiting in the queue.
            String fullskey = "CYVIFEN_SVR_" + skey;
            String ret = null;
            if (PlayerPrefs.HasKey(fullskey))
                ret = PlayerPrefs.GetString(fullskey);
            return ret;
        }
    }
}
