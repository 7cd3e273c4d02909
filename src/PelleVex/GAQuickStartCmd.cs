/*
 * Moves from the hall into a game. Execute clears the "elteno login" and "RoomMediator" mask and
 * spinner keys and marks client init incomplete but table init complete. It then stops input under
 * "quick start" and sends "leave lobby" so the hall panels are torn down. Load clears the
 * match-login keys, resets the top-price match join state and prepares the current game. The game
 * is constructed only if Main has no scene, then builds its load list and starts loading, and the
 * loading bar is set to 0.75.
 */
using Common;
using RenvoVio.GameHall;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PelleVex
{
    public class GAQuickStartCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            GAUIMask.InstanceVar.Func_UnLock("elteno login");
            GAUILoading.InstanceVar.Func_Hide("elteno login");
            GAUIMask.InstanceVar.Func_UnLock("RoomMediator");
            GAUILoading.InstanceVar.Func_Hide("RoomMediator");
            ClientMessageEvent.InitComplete = false;
            TableMessageEvent.InitTableComplete = true;
            InputMng.instance.Stop("quick start");
            SendNotification("leave lobby");
            PlayBackProxy PBproxy = GameFacade.Instance.RetrieveProxy("PlayBackProxy") as PlayBackProxy;
            // Cleared so no playback code carries into this start.
            PBproxy.extern_video_code = string.Empty;
            Load();

            Main.instance.IsLoadIngGameResouse = true;
        }

        private void Load()
        {
            GAUILoading.InstanceVar.Func_Hide("login match");
            GAUIMask.InstanceVar.Func_UnLock("login match");
            GAUILoading.InstanceVar.Func_Hide("LoginFriendTable");
            GAUIMask.InstanceVar.Func_UnLock("LoginFriendTable");
            GATopPriceMatchMediator topMatchMediator = GameFacade.Instance.RetrieveMediator("TopPriceMatchMediator") as GATopPriceMatchMediator;
            topMatchMediator.ClearJoinMatchState();
            GAUIMask.InstanceVar.Func_SetMaskAlpha(255);

            GAGameProxy gameProxy = GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;

            // The game is constructed only when Main has no scene; otherwise its existing instance
            // goes straight to building the load list.
            if (Main.instance.scene == null) gameProxy.CurGame.Func_Constructor();

            gameProxy.CurGame.Func_InitLoadList();
            gameProxy.CurGame.Func_Load();

            GAUILoading.InstanceVar.Func_Hide("newwork");
            GAUIMask.InstanceVar.Func_UnLock("newwork");

            // Any exception while fetching the loading mediator or setting progress is swallowed,
            // so the load already started in Load goes on.
            try
            {
                GALoadingMediator med = GameFacade.Instance.RetrieveMediator("LoadingMediator") as GALoadingMediator;
                if (med.ViewComponent != null)
                {
                    med.ViewComponent.SetProgressValue(0.75f);
                }
            }
            catch
            {

            }
        }
    }
}
