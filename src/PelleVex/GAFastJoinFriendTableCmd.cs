/*
 * Joins a friend table using the room number in the notification body. The number is stored on the
 * room proxy first and cleared again on each path that cannot join. From the hall with no room,
 * the join starts at once. Inside a friend room (room type 5) whose game has ended and is no
 * longer playing, it shows a loading lock, waits about a second through Main's per-frame update
 * event, then leaves the current room and joins. Joining closes other UI, resets alerts and loads
 * the friend-room config; without a WeChat user name it shows an alert offering WeChat
 * authorisation instead.
 */
using System.Collections;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Common;
using RenvoVio.GameHall;
using GameClient = RenvoVio.GameHall.GameClient;
using RenvoVio.BaseCom;

namespace PelleVex
{
    public class GAFastJoinFriendTableCmd : SimpleCommand
    {
        /// <summary>
        /// Fetched once when the command object is built and shared by every method; its
        /// Func_FriendTableRoomId carries the target room from Execute to the delayed
        /// EnterNextGame.
        /// </summary>
        private GARoomProxy roomProxy = (GARoomProxy)GameFacade.Instance.RetrieveProxy("RoomProxy");

        /// <summary>
        /// Time.time at the start of the wait, which UpdateWait compares against.
        /// </summary>
        private float currentTime;

        #region implemented abstract members of SimpleCommand
        public override void Execute (INotification notification)
        {
            string tarroom = notification.Body.ToString();

            //用于解决在亲友圈进入该房间出错的情况
            var tableRoom = GameClient.GetCurGameRoom();

            // Stored before any checks so later steps can read it; the branches that cannot join
            // reset it to "".
            roomProxy.Func_FriendTableRoomId = tarroom;

            var wxuserName = XDataMessage.m_GameClient.GetMyUserName();
            if (!string.IsNullOrEmpty(tarroom) && !string.IsNullOrEmpty(wxuserName))
            {
                // Joining needs client init complete, no game resources loading and an enabled UI
                // camera; otherwise only the stored room id is cleared.
                if (ClientMessageEvent.InitComplete  && Main.instance.IsLoadIngGameResouse == false && GAGameCamera.InstanceVar.UICameraVar.GetComponent<UICamera>().enabled == true)
                {
                    // No loaded scene and no current room means the player is in the hall, so the
                    // join starts right away.
                    if (Main.instance.scene == null && tableRoom == null)
                    {
                        GPSManager.Instance.SendBeforeJoin();
                        DealJoinRoom(tarroom);
                    }
                    else if (tableRoom != null && tableRoom.room_Type == 5)
                    {
                        string curGameId = FriendTable.GetCurFriendTableId();
                        if(!string.IsNullOrEmpty(curGameId))
                        {
                            bool isGameEnd = FriendTable.CheckIsGameEnd(curGameId);
                            // Only a finished game that is no longer in play allows the switch; an
                            // unfinished one clears the stored id.
                            if (isGameEnd && !GameClient.IsOnPlaying())
                            {
                                var endScore = FriendTable.GetFriendEndScore();
                                if (endScore != null)
                                {
                                    GARoomProxy proxy = (GARoomProxy)Facade.RetrieveProxy("RoomProxy");
                                    // When end scores exist, the saved hall login mode is set to 1
                                    // before the switch.
                                    proxy.Func_SetSaveLoginHallMode(1);
                                }
                                GAUILoading.InstanceVar.Func_Show("InitFriendTable");
                                GAUIMask.InstanceVar.Func_Lock("InitFriendTable", 99);
                                currentTime = UnityEngine.Time.time;
                                // Removing before adding ensures that a repeated command never
                                // subscribes UpdateWait twice.
                                Main.updateEvent -= UpdateWait;
                                Main.updateEvent += UpdateWait;
                            }
                            else
                            {
                                roomProxy.Func_FriendTableRoomId = "";
                            }
                        }
                    }
                    else
                    {
                        roomProxy.Func_FriendTableRoomId = "";
                    }
                }
                else
                {
                    roomProxy.Func_FriendTableRoomId = "";
                }

            }
        }

       

        /// <summary>
        /// Runs each frame through Main.updateEvent. Once more than 1.0 s has passed (for example,
        /// a start at 10.0 and now 11.05), it unsubscribes itself, removes the lock and loading
        /// panel, and calls EnterNextGame once.
        /// </summary>
        private void UpdateWait()
        {
            if(UnityEngine.Time.time - currentTime > 1.0f)
            {
                Main.updateEvent -= UpdateWait;
                GAUILoading.InstanceVar.Func_Hide("InitFriendTable");
                GAUIMask.InstanceVar.Func_UnLock("InitFriendTable");
                EnterNextGame();
            }
        }
        /// <summary>
        /// Maps the stored room number to a game id and compares it with the current room's game
        /// id. If a current room exists with a different id, the game returns to the lobby, the
        /// proxy's game is cleared and the join begins with a pre-join GPS send. Otherwise,
        /// including when there is no current room, the client logs out of its game room and joins.
        /// </summary>
        private void EnterNextGame()
        {
            string curRoomid = FriendTable.GetFriendGameId(roomProxy.Func_FriendTableRoomId);
            var curRoom = GameClient.GetCurGameRoom();

            if (curRoom != null && curRoom.gameid != curRoomid)
            {
                GAGameProxy _game_proxy = this.Facade.RetrieveProxy("GameProxy") as GAGameProxy;
                if (_game_proxy.CurGame != null)
                {
                    _game_proxy.CurGame.Func_BackLobby();
                }
                _game_proxy.CurGame = null;
                GPSManager.Instance.SendBeforeJoin();
                DealJoinRoom(roomProxy.Func_FriendTableRoomId);
            }
            else
            {
                XDataMessage.m_GameClient.LogoutGameRoom();
                DealJoinRoom(roomProxy.Func_FriendTableRoomId);
            }
        }
        /// <summary>
        /// Coroutine form of the switch: it sends the current game back to the lobby, waits until
        /// Func_UnLoadFinish returns true, then clears the game and joins roomid.
        /// </summary>
        private IEnumerator EnterGame(string roomid)
        {
            GAGameProxy _game_proxy = this.Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            if (_game_proxy.CurGame != null)
            {
                _game_proxy.CurGame.Func_BackLobby();
            }
            yield return new UnityEngine.WaitUntil(_game_proxy.CurGame.Func_UnLoadFinish);
            _game_proxy.CurGame = null;
            DealJoinRoom(roomid);
        }


        /// <summary>
        /// Closes all non-lobby UI, empties the alert queue, allows queueing again and exits open
        /// alerts. It then initialises the friend-room settings from config and joins only when a
        /// WeChat user name exists; otherwise it shows an alert whose confirm runs WxSyncCall.
        /// </summary>
        private void DealJoinRoom (string tarRoomnum)
        {
            SendNotification("close all ui except lobby");

            GAAlertProxy alertProxy = GameFacade.Instance.RetrieveProxy("AlertProxy") as GAAlertProxy;
            alertProxy.ClearQuenevent();
            alertProxy.bCanPushToMessageQueneVar = true;

            GameFacade.Instance.SendNotification("AlertMediatorexitallalert");

            string config = GAConfigManager.instance.Get(GAConfigManager.ConfigLib.FriendRoom);
            RenvoVio.BaseCom.FriendTable.InitFriendRoomSet(config);
            string wxusername = RenvoVio.BaseCom.FriendTable.GetWxUserName();
            if(!string.IsNullOrEmpty(wxusername))
            {
                roomProxy.Func_JoinInFriendTable(tarRoomnum);
            }
            else
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow message", new AlertInfo(GATextManager.Instance.GetByID("260008"),GATextManager.Instance.GetByID("280000"), GATextManager.Instance.GetByID("260005"),WxSyncCall, false));
            }
           
        }

        /// <summary>
        /// Starts WeChat login authorisation and sets the room proxy's auth flag when WeChat is
        /// installed and sending is supported; otherwise it falls back to Cancer.
        /// </summary>
        private void WxSyncCall()
        {
            if (Main.instance.IsInstallWechat() && Main.instance.IsSuportSendToWechat())
            {
                GameFacade.Instance.SendNotification("openwechatauth", "login");
                roomProxy.IsWechatAuthVar = true;
            }
            else
            {
                Cancer();
            }
        }

        /// <summary>
        /// Clears the WeChat auth flag and returns to the lobby through the message-box and
        /// enter-lobby notifications.
        /// </summary>
        void Cancer()
        {

            roomProxy.IsWechatAuthVar = false;
            GameFacade.Instance.SendNotification("deal lobby messagebox", null);
            GameFacade.Instance.SendNotification("enter lobby");
        }
        /// <summary>
        /// Result handler for a friend-table query. '0' returns to the lobby, and '1' joins the
        /// stored room or asks for WeChat auth as DealJoinRoom does. Any other character only
        /// removes the lock and the loading panel.
        /// </summary>
        void GetFriendTableCallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock("FastJoinFriendTableCmd");
            GAUILoading.InstanceVar.Func_Hide("FastJoinFriendTableCmd");
            if (re_result == '0')
            {
               //取消
               //进入大厅
                Cancer();
            }
            else if (re_result == '1')
            {
                GPSManager.Instance.SendBeforeJoin();
                //进入房间
                var wxusername = RenvoVio.BaseCom.FriendTable.GetWxUserName();
                if (!string.IsNullOrEmpty(wxusername))
                {
                    roomProxy.Func_JoinInFriendTable(roomProxy.Func_FriendTableRoomId);
                }
                else
                {
                    GameFacade.Instance.SendNotification("AlertMediatorshow message", new AlertInfo(GATextManager.Instance.GetByID("260008"),GATextManager.Instance.GetByID("280000"), GATextManager.Instance.GetByID("260005"),WxSyncCall, false));
                }
            }
        }

        #endregion
    }
}
