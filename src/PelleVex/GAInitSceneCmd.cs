/*
 * Prepares the game scene after loading. It clears the loading flag, has the current game set up
 * player information, and refreshes the challenge-task, player-care and lucky-box UI through
 * notifications. For room type 5 it also runs a same-IP check, initializes and connects chat, and
 * checks location. Execute stores the chat and player proxies in fields so that the private
 * helpers ConnectChatServer and CheckLocation can use them, which means those helpers rely on
 * Execute having set the fields first. The file also holds GAInitWheelDataCmd, which initializes
 * wheel sign-up data through its proxy.
 */
using System;
using RenvoVio.BaseCom;
using Common;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using PelleVex;
using UnityEngine;
using RenvoVio.GameHall;
using GameClient = RenvoVio.GameHall.GameClient;

namespace PelleVex
{
    public class GAInitSceneCmd : SimpleCommand
    {
        private GameTable _curTalbe;
        private GAChatproxy chatproxy;
        private PlayerProxy _pProxy;

        public override void Execute(INotification notification)
        {
            Main.instance.IsLoadIngGameResouse = false;
            chatproxy = GameFacade.Instance.RetrieveProxy("Chatproxy") as GAChatproxy;

            _pProxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            GAGameProxy gameproxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            gameproxy.CurGame.Func_InitPlayerInfo();

            SendNotification("ChallengTaskMediatorhidechallengtaskbegin");
            SendNotification("ChallengTaskMediatorupdatetaskbar");

            GAChallengTaskProxy challengTaskproxy = GameFacade.Instance.RetrieveProxy("ChallengTaskProxy") as GAChallengTaskProxy;
            GameRoom gr = RenvoVio.BaseCom.GameClient.GetCurGameRoom();
            SendNotification("PlayerCareMediatordestroy effect");
            // The flag sent here is true only when the challenge proxy has no LpChallengReWu and
            // the room type is 0. For example, a room of type 5 always gives false.
            SendNotification("LuckBoxMediatorsetduihuanhuafeiactive", ((challengTaskproxy.LpChallengReWu == null) && (gr.room_Type == 0)));

            if (gr.room_Type == 5)
            {
                int state = 0;
                // Any exception from GetFriendGameState is caught and ignored, so state stays 0
                // and the same-IP check below is still requested.
                try
                {
                    state = FriendTable.GetFriendGameState();
                }
                catch
                {
                    // ignored
                }
                if (state == 0)
                {
                    SendNotification("AlertMediatorcheck same ip");
                }

                // Chat is initialized before ConnectChatServer assigns its chat player, and the
                // location check runs last.
                chatproxy.Func_Init();
                ConnectChatServer();
                CheckLocation();
            }
        }

        private void ConnectChatServer()
        {
            // User and room IDs are converted to int here, and Convert.ToInt32 throws if either
            // value is not numeric text. The same five values build both the stored chat player
            // and the pack sent with "connectchatserver".
            int userID = System.Convert.ToInt32(_pProxy.MyInfo.UserIDVar);
            int roomId = System.Convert.ToInt32(FriendTable.GetCurFriendTableId());
            string roomKey = FriendTable.GetCurFriendRoomKeys();
            string gameId = GlobalVar.GAME_ID;
            short tableUserCount = (short)TableMessageEvent.m_gameTable.site_count;

            chatproxy.chatplayer = new GAChatPlayer(userID, roomId, gameId, roomKey, tableUserCount);

            SendNotification("connectchatserver",new GAChatPack(userID, roomId, gameId, roomKey, tableUserCount));
        }

        private void CheckLocation()
        {
            GPS_proxy gpsProxy = Facade.RetrieveProxy("GPS_proxy") as GPS_proxy;
            // Location checking runs only when the GPS proxy exists and has Check set, the friend
            // game count is 0, and the client is not currently playing.
            if (gpsProxy != null && gpsProxy.Check)
                if (FriendTable.GetGameCount() == 0 && !GameClient.IsOnPlaying())
                {
                    GPSManager.Instance.InitSendData();
                    GPSManager.Instance.Check_inRoom_and_RS(false);
                }
        }
    }
}

public class GAInitWheelDataCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        var wheelProxy = GameFacade.Instance.RetrieveProxy(GAWheelToSignUpProxy.NAME) as GAWheelToSignUpProxy;
        wheelProxy.InitWheelToSignUpData();
    }
}
