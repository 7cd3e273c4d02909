/*
 * Enters a game room. If a current room already exists, it marks the game proxy as waiting and
 * signs up in that room through the current game. Otherwise, unless a wait is already in progress,
 * it marks waiting and initializes the game from RoomProxy's game and room IDs. It then sets the
 * message game ID and starts the room login.
 */
using System;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Common;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using GameClient = RenvoVio.GameHall.GameClient;

namespace PelleVex
{
    public class GASelectGameCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            GARoomProxy roomProxy = Facade.RetrieveProxy("RoomProxy") as GARoomProxy;
            GAGameProxy gameproxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;

            var currentGameRoom = GameClient.GetCurGameRoom();
            if (currentGameRoom != null)
            {
                // With an existing room, sign-up is called even if IsWaiting was already true.
                if (!gameproxy.IsWaiting)
                {
                    gameproxy.IsWaiting = true;
                }

                gameproxy.CurGame.Func_SignUpInRoom();
            }
            else
            {
                // IsWaiting blocks a second login while one is pending, so a repeated notification
                // does nothing in this branch.
                if (!gameproxy.IsWaiting)
                {
                    gameproxy.IsWaiting = true;

                    int roomid = Convert.ToInt32(roomProxy.roomidVar);
                    GameRoom room = GameRoomList.GetRoomById(roomProxy.gameidVar, roomid);

                    gameproxy.Func_InitGame(roomProxy.gameidVar, room.room_Type);

                    XDataMessage.InitGameID(roomProxy.gameidVar);

                    // match_signupVar takes priority and is used as the enter type. If it is
                    // empty, a non-empty code logs in with type 5 and that code; otherwise a plain
                    // login is used.
                    if (string.IsNullOrEmpty(roomProxy.match_signupVar))
                    {
                        if (string.IsNullOrEmpty(roomProxy.codeVar))
                        {
                            XDataMessage.m_GameClient.startLoginGameRoom(roomProxy.gameidVar, roomid);
                        }
                        else
                        {
                            XDataMessage.m_GameClient.startLoginGameRoom(roomProxy.gameidVar, roomid, 5, roomProxy.codeVar);
                        }
                    }
                    else
                    {
                        int isEnterType = Convert.ToInt32(roomProxy.match_signupVar);
                        XDataMessage.m_GameClient.startLoginGameRoom(roomProxy.gameidVar, roomid, isEnterType);
                    }
                }
            }
        }
    }
}
