/*
 * Resets the client for a fresh login. It unloads all downloads, sends notifications that cancel
 * the countdown and tear down alerts, room, lobby, login and game resources, clears client
 * messages and queued alerts, and stops background sound. It then restarts GameFacade. The flags
 * on the playback, alert, room and game state are set after Startup, so they apply to the
 * restarted state.
 */
using Common;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;

namespace PelleVex
{
    public class GAOpenReLoginCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            DownloadManager.instance.UnLoadAll();
            SendNotification("TopPriceMatchMediatorcancle countdown");  // 杯赛倒计时
            SendNotification("close all ui except lobby");
            SendNotification("AlertMediatordestroy");
            SendNotification("RoomMediatorDestroy");
            SendNotification("LobbyMediatordestroy");
            SendNotification("LoginMediatordestroy");
            SendNotification("destorygamereresource");
            ClientMessageEvent.ClearMessage();

            // This alert proxy reference is fetched before Startup, and the same reference is used
            // after Startup to set bCanPushToMessageQueneVar back to true.
            GAAlertProxy alertproxy = GameFacade.Instance.RetrieveProxy("AlertProxy") as GAAlertProxy;
            alertproxy.ClearQuenevent();
            SendNotification("AlertMediatorexitallalert");
            GAAudioClipManager.Instance.StopBKSound();

            // The mask is set to full alpha, 255, before the facade restarts.
            GAUIMask.InstanceVar.Func_SetMaskAlpha(255);
            Main.instance.IsLoadIngGameResouse = false;
            GameFacade.Instance.Startup();

            PlayBackProxy playbackproxy = GameFacade.Instance.RetrieveProxy("PlayBackProxy") as PlayBackProxy;
            playbackproxy.isReveiceEnterPlayBack = true;

            alertproxy.bCanPushToMessageQueneVar = true;

            GARoomProxy.iReconnectFriendHallStateVar = -1;

            GAGameProxy gameproxy = GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;
            gameproxy.IsWaiting = false;
        }
    }
}
