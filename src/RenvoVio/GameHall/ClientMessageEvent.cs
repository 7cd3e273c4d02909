using System;
using System.Collections;
using System.Reflection;

using UnityEngine;
using RenvoVio.BaseCom;
using Common;
using PelleVex;

namespace RenvoVio.GameHall
{
    /// <summary>
    /// The hall's events ("Method^count^types^args", as TableMessageEvent reads them; the last
    /// string argument takes the rest of the text, so it may hold '^'). They are queued by the
    /// network thread and handled here on the main thread while InitComplete is true (it is
    /// false while a game loads), each becoming the game's notification.
    /// </summary>
    public partial class ClientMessageEvent
    {
        public static bool InitComplete = false;
        public static GameClient g_client = null;

        static ArrayList dataMessages = ArrayList.Synchronized(new ArrayList(10));

        public static void addMessage(string msg)
        {
            lock (dataMessages.SyncRoot)
            {
                dataMessages.Add(msg);
            }
        }

        /// <summary>Drops the queued events except support-server answers, whose callers wait.</summary>
        public static void InitMessage()
        {
            lock (dataMessages.SyncRoot)
            {
                for (int ii = dataMessages.Count - 1; ii >= 0; ii--)
                {
                    if (!((string)dataMessages[ii]).StartsWith("On_SupportServerData"))
                        dataMessages.RemoveAt(ii);
                }
            }
        }

        public static void ClearMessage()
        {
            lock (dataMessages.SyncRoot)
            {
                dataMessages.Clear();
            }
        }

        /// <summary>Handles every queued event, oldest first, while InitComplete stays true.</summary>
        public void DealMessage()
        {
            while (InitComplete)
            {
                string msg;
                lock (dataMessages.SyncRoot)
                {
                    if (dataMessages.Count == 0)
                        return;
                    msg = (string)dataMessages[0];
                    dataMessages.RemoveAt(0);
                }
                try
                {
                    Dispatch(msg);
                }
                catch (Exception ex)
                {
                    Debug.LogError(ex.ToString());
                }
            }
        }

        private void Dispatch(string msg)
        {
            string[] head = msg.Split(new char[] { '^' }, 3);
            MethodInfo mi = GetType().GetMethod(head[0]);
            if (mi == null)
                return;
            int count = int.Parse(head[1]);
            if (count == 0)
            {
                mi.Invoke(this, null);
                return;
            }
            string[] rest = head[2].Split(new char[] { '^' }, count + 1);
            string types = rest[0];
            object[] args = new object[count];
            for (int ii = 0; ii < count; ii++)
            {
                if (types[ii] == '0')
                    args[ii] = int.Parse(rest[1 + ii]);
                else
                    args[ii] = rest[1 + ii];
            }
            mi.Invoke(this, args);
        }

        private static void UnlockLogin()
        {
            GAUIMask.InstanceVar.Func_UnLock("elteno login");
            GAUILoading.InstanceVar.Func_Hide("elteno login");
        }

        private static void ShowBox(MessageBoxType type, string title, string text)
        {
            GameFacade.Instance.SendNotification("deal lobby messagebox",
                new GAAlertEventInfo((int)type, 0, title, text, string.Empty, "-"));
        }

        /// <summary>The hall's answer to the login: 0 logged in (the lobby opens), else refused.</summary>
        public void On_LoginHall_Re(int err_code, string err_msg)
        {
            UnlockLogin();
            if (err_code == 0)
            {
                GameSdkConfig.my_userid = g_client.GetMyUserId();
                GameSdkConfig.my_username = g_client.GetMyUserName();
                GameSdkConfig.my_md5psw = g_client.GetMyMd5UserPsw();
                MyTableInfo.m_gmember.iUserID = GameClient.hall_userinfo[0];
                MyTableInfo.m_gmember.username = g_client.GetMyUserName();
                MyTableInfo.m_gmember.userSex = GameClient.hall_userinfo[1];
                MyTableInfo.m_gmember.head_img = GameClient.hall_userinfo[2];
                MyTableInfo.m_gmember.money = GameClient.hall_userinfo[3];
                // the account joins the login's list of names (its password is filled only when remembered)
                GameFacade.Instance.SendNotification("save player information", new Account(GameSdkConfig.my_username, string.Empty, GameSdkConfig.my_md5psw));
                // and the login's remembered names ("loginname", escaped, ',' between names) keep it while remember is on
                GALoginMediator login = GameFacade.Instance.RetrieveMediator(GALoginMediator.NAME) as GALoginMediator;
                var remembered = new System.Collections.Generic.List<string>(WWW.UnEscapeURL(PlayerPrefs.GetString("loginname")).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                remembered.Remove(GameSdkConfig.my_username);
                if (login != null && login.Func_KeyPassword)
                    remembered.Add(GameSdkConfig.my_username);
                PlayerPrefs.SetString("loginname", WWW.EscapeURL(string.Join(",", remembered.ToArray())));
                PlayerPrefs.Save();
                GameFacade.Instance.SendNotification("enter lobby");
            }
            else
            {
                // the game's alert of a refused login: it logs out of the hall and offers the login again
                GameFacade.Instance.SendNotification(GAAlertMediator.LOGINHALL_FAIL,
                    new GAAlertEventInfo((int)MessageBoxType.msgtype_noon_text, 0, g_client.GetNotifyText("260008"), err_msg, string.Empty, "-"));
            }
        }

        /// <summary>The hall could not be reached: the game's alert offers the login again or a reconnect.</summary>
        public void On_ConnectFail(int reason)
        {
            UnlockLogin();
            GameFacade.Instance.SendNotification(GAAlertMediator.CONNECTFAIL,
                new GAAlertEventInfo((int)MessageBoxType.msgtype_network_error, 0, g_client.GetNotifyText("130007"), g_client.GetNotifyText("130029"), string.Empty, "-"));
        }

        /// <summary>The hall's link was lost.</summary>
        public void On_ConnectClose()
        {
            GameFacade.Instance.SendNotification("disconnect");
            ShowBox(MessageBoxType.msgtype_network_error, g_client.GetNotifyText("130007"), g_client.GetNotifyText("130029"));
        }

        /// <summary>The hall sent the rooms of gameid (GameRoomList holds them now).</summary>
        public void On_RoomList(string gameid)
        {
        }

        public void On_Flush_UserMoney()
        {
            MyTableInfo.m_gmember.money = GameClient.GetMyCurMoney();
            GameFacade.Instance.SendNotification("update role info");
        }

        /// <summary>A message box of the hall (MessageBoxType), queued for the lobby to show.</summary>
        public void On_MessageBox(int idtype, int grade, string title, string text, string iconid, string param)
        {
            GameFacade.Instance.SendNotification("deal lobby messagebox", new GAAlertEventInfo(idtype, grade, title, text, iconid, param));
        }

        /// <summary>
        /// The answer to a room login: 0 the table server took the player (the game loads and
        /// then sits down), else the room refused and the lobby may choose again.
        /// </summary>
        public void On_LoginGameRoom_Re(int err_code, string err_msg)
        {
            GAUIMask.InstanceVar.Func_UnLock("RoomMediator");
            GAUILoading.InstanceVar.Func_Hide("RoomMediator");
            if (err_code == 0)
            {
                GameFacade.Instance.SendNotification("quick start");
                return;
            }
            // the game's alert of a refused room (icon "0"): its button quick-starts in a room that fits
            GameFacade.Instance.SendNotification(GAAlertMediator.LOGINROOM_FAIL,
                new GAAlertEventInfo((int)MessageBoxType.msgtype_noon_text, 0, g_client.GetNotifyText("260008"), err_msg, "0", "-"));
        }

        /// <summary>The table server sent the player away (reason text, may be empty).</summary>
        public void On_ExitGameRoom(string reason)
        {
            TableMessageEvent.ClearTable();
            GameFacade.Instance.SendNotification("back lobby");
            if (!string.IsNullOrEmpty(reason))
                ShowBox(MessageBoxType.msgtype_noon_text, g_client.GetNotifyText("260008"), reason);
        }

        public void On_SupportServerData(int callbackId, int datacommand, string msg)
        {
            SupportConnect.On_SupportServerData(callbackId, datacommand, msg);
        }

        // the championships' events are in ClientMessageEvent.Matches.cs
    }
}
