/*
 * Handles the return from a game to the lobby in two phases. Execute runs at once: it clears the
 * delayed-exit loading and mask, uses the "back lobby lock" mask key to ignore a repeated request,
 * marks the player as GameEnd, resets the match ID, tells the current game to go back, and starts
 * EnterLobby on Main. EnterLobby waits for the game to finish unloading, clears the current game,
 * hides the loading UI and sends "enter lobby". It may then raise a lobby message box, based on a
 * semicolon-separated server config value, a per-user date in PlayerPrefs and the player's
 * PangXieVar.
 */
using Common;
using RenvoVio.BaseCom;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections;
using RenvoVio.GameHall;
using GameClient = RenvoVio.GameHall.GameClient;
using UnityEngine;
using System;

namespace PelleVex
{
    /// <summary>
    /// 返回大厅
    /// </summary>
    public class GABackLobbyCmd : SimpleCommand
    {
        /// <summary>
        /// Kept between Execute and the coroutine; the value "noMoney" makes EnterLobby skip the
        /// message-box check.
        /// </summary>
        private string backLobbyMessage = string.Empty;
        public override void Execute(INotification notification)
        {
            if (notification.Body != null)
            {
                backLobbyMessage = notification.Body as string;
            }
            //----当前好友房数据请求-----------------------------------------------
            FriendEndScore pEndScore = FriendTable.GetFriendEndScore();
            if (pEndScore != null)
            {
                //方便进入房间刷新最新room odd数据
                GARoomProxy pRoomProxy = Facade.RetrieveProxy(GARoomProxy.NAME) as GARoomProxy;
                // Runs before the current-game check, so it happens even when no game is loaded.
                pRoomProxy.Func_SetSaveLoginHallMode(1);
            }
            //---------取消延迟退出大厅
            Main.instance.StopDelayBackLobby();
            GAGameProxy gameProxy = Facade.RetrieveProxy(GAGameProxy.NAME) as GAGameProxy;
            // Without a current game, none of the locks, state changes or the coroutine below run.
            if (gameProxy.CurGame == null)
            {
                return;
            }
            GAUILoading.InstanceVar.Func_Hide("ExitGameDelayCmd");
            GAUIMask.InstanceVar.Func_UnLock("ExitGameDelayCmd");
            //防止在点击返回大厅的时候，连续快速点击2下
            if (GAUIMask.InstanceVar.IsExitsKey("back lobby lock"))
            {
                return;
            }
            // The key is set before any of the work starts, so a second call while it exists
            // returns at the check above.
            GAUIMask.InstanceVar.Func_Lock("back lobby lock");
            GAUIMask.InstanceVar.Func_SetMaskAlpha(255);
            GAUILoading.InstanceVar.Func_Show("destorygamereresource", 50);
            GAUIMask.InstanceVar.Func_Lock("destorygamereresource", 50);
            PlayerProxy playerProxy = Facade.RetrieveProxy(PlayerProxy.NAME) as PlayerProxy;
            playerProxy.MyInfo.StateVar = GAPlayerState.GameEnd;
            gameProxy.MatchID = -1;
            gameProxy.CurGame.Func_BackLobby();
            TableMessageEvent.ClearTable();
            GAAudioClipManager.Instance.PlayBKSoundStart(49000001, true);
            Main.instance.StartAudio();
            GATopPriceMatchMediator match = GameFacade.Instance.RetrieveMediator("TopPriceMatchMediator") as GATopPriceMatchMediator;
            match.ClearJoinMatchState();
            Main.instance.StartCoroutine(EnterLobby());
        }

        private IEnumerator EnterLobby()
        {
            GAGameProxy gameProxy = Facade.RetrieveProxy(GAGameProxy.NAME) as GAGameProxy;
            // Suspends the coroutine until the game reports its resources unloaded; CurGame must
            // stay set until then, so it is cleared only afterwards.
            yield return new WaitUntil(gameProxy.CurGame.Func_UnLoadFinish);
            gameProxy.CurGame = null;
            // Waits one more frame before hiding the loading UI and entering the lobby.
            yield return 0;
            GAUILoading.InstanceVar.Func_Hide("destorygamereresource");
            GAUIMask.InstanceVar.Func_UnLock("destorygamereresource");
            SendNotification("enter lobby", "back lobby");
            string preDateAndScoreStr = GAAssetsManager.Instance.SvrConfig[100100031].url;
            if (preDateAndScoreStr == null)
            {
                yield break;
            }
            // Used by position below: [0] is compared with the day count, [1] equal to "0" turns
            // the prompt off, [2] is the PangXieVar threshold, so the value needs at least three
            // parts.
            string[] preDateScore = preDateAndScoreStr.Split(';');
            if (preDateScore[1] == "0")
            {
                yield break;
            }
            PlayerProxy RUserProxy = Facade.RetrieveProxy(PlayerProxy.NAME) as PlayerProxy;

            Debug.Log(RUserProxy.MyInfo.UserIDVar);

            if (!string.IsNullOrEmpty(backLobbyMessage) && backLobbyMessage.Equals("noMoney"))
            {
                yield break;
            }
            if (!GameClient.has_exchange_reco)
            {
                string userName = "BackLobbyCmd_PreDate" + RUserProxy.MyInfo.UserIDVar;
                string preDate = PlayerPrefs.GetString(userName);
                // On the first visit the current time is only stored, and the code then falls
                // through to the PangXieVar check.
                if (preDate == string.Empty)
                {
                    PlayerPrefs.SetString(userName, DateTime.Now.ToString());
                    PlayerPrefs.Save();
                }
                else
                {
                    // Example: with preDateScore[0] = "3" and a stored date two days back, 2 < 3
                    // ends the coroutine and keeps the old date; at three days it stores the
                    // current time and goes on.
                    int subDate = DateConvert.DateDiffReturnDay(Convert.ToDateTime(preDate), DateTime.Now);
                    if (subDate < Convert.ToInt32(preDateScore[0]))
                    {
                        yield break;
                    }
                    else
                    {
                        PlayerPrefs.SetString(userName, DateTime.Now.ToString());
                        PlayerPrefs.Save();
                    }
                }

                RUserProxy = Facade.RetrieveProxy(PlayerProxy.NAME) as PlayerProxy;
                // The message box is raised only when PangXieVar is strictly greater than the
                // third config field.
                if (RUserProxy.MyInfo.PangXieVar > Convert.ToInt32(preDateScore[2]))
                {
                    GAAlertEventInfo _a = new GAAlertEventInfo(
100, 0, string.Empty, string.Empty, string.Empty, string.Empty);
                    GameFacade.Instance.SendNotification("deal lobby messagebox", _a);
                }
            }
        }
    }
}
