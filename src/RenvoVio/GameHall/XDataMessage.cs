using System;

using UnityEngine;
using RenvoVio.BaseCom;
using PelleVex;

namespace RenvoVio.GameHall
{
    /// <summary>
    /// The game's way into the network client: it makes the one GameClient and the hall and table
    /// event handlers at start (InitStart), and every frame (Main.updateEvent) hands the queued
    /// server events to them on the main thread.
    /// </summary>
    public class XDataMessage
    {
        public static GameClient m_GameClient;
        public static ClientMessageEvent clientMsgEvent;
        public static TableMessageEvent tblMessageEvent;
        public static int tableId = 0;

        /// <summary>Makes the client and the handlers once and hooks them to the frame loop.</summary>
        public static void InitStart()
        {
            if (m_GameClient != null)
                return;
            m_GameClient = new GameClient(string.Empty);
            clientMsgEvent = new ClientMessageEvent();
            tblMessageEvent = new TableMessageEvent();
            ClientMessageEvent.g_client = m_GameClient;
            TableMessageEvent.g_client = m_GameClient;
            Main.updateEvent += Update;
        }

        /// <summary>One frame: the hall events, one table event, one stored setting.</summary>
        public static void Update()
        {
            if (clientMsgEvent != null)
                clientMsgEvent.DealMessage();
            if (tblMessageEvent != null)
                tblMessageEvent.DealMessage();
            GameClient.DealMessage();
        }

        public static ClientMessageEvent GetClientMessageEvent()
        {
            return clientMsgEvent;
        }

        public static void StartLoginGameHall(LoginData data)
        {
            InitStart();
            GameSdkConfig.my_username = data.username;
            m_GameClient.StartLoginHall(data);
        }

        public static void LogoutHall()
        {
            if (m_GameClient != null)
                m_GameClient.LogoutHall();
            TableMessageEvent.ClearTable();
        }

        public static void ExitApp()
        {
            LogoutHall();
            Application.Quit();
        }

        public static void InitGameID(string gameid)
        {
            GlobalVar.GAME_ID = gameid ?? string.Empty;
        }

        public static void AddTableMessage(int tableid, string msg)
        {
            TableMessageEvent.addMessage(msg);
        }

        public static void InitTableMessage(int tableid)
        {
            TableMessageEvent.InitMessage();
        }

        public static TableWin GetGameTableWin(GameTable gtable)
        {
            return new TableWin(gtable);
        }

        public static int GetNetWorkState()
        {
            return GameClient.GetNetWorkState();
        }

        /// <summary>Sits down at the first free seat.</summary>
        public static void click_site_down()
        {
            site_down(-1, string.Empty);
        }

        internal static void site_down(int site, string invite_code)
        {
            if (m_GameClient != null)
                m_GameClient.SiteDown(site, invite_code);
        }

        internal static void set_table_input(int input, int g_start)
        {
            if (m_GameClient != null)
                m_GameClient.SetTableInput(input, g_start);
        }

        internal static void sendPlayAction(string msg)
        {
            if (m_GameClient != null)
                m_GameClient.SendPlayAction(msg);
        }
    }
}
