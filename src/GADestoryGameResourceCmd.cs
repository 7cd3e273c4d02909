/*
 * Tears down a running game on the way back to login: when both a current game and a loaded scene
 * exist, it unloads the game and its scenes, restarts audio and input, and drops current audio
 * clips. In every case it then clears button events and closes pregame results and the chat server
 * link.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Common;
using PelleVex;
using UnityEngine;
using RenvoVio.GameHall;

public class GADestoryGameResourceCmd : SimpleCommand
{
  
    #region implemented abstract members of SimpleCommand
    public override void Execute (INotification notification)
    {
            GAGameProxy game_proxy = this.Facade.RetrieveProxy("GameProxy") as GAGameProxy;
 
            if( game_proxy.CurGame != null && Main.instance.scene != null) 
            {
                // Set before unloading; the friend-table join command checks this flag before it
                // starts any join.
                ClientMessageEvent.InitComplete = true;
               
                game_proxy.CurGame.Func_BackLoginUnLoad();

                Main.instance.StartAudio();

            
                GASceneManager.InstanceVar.Func_UnLoadScenes();
                SendNotification("AlertMediatorhide same ip");
                InputMng.instance.Start("quick start");
                GAAudioClipManager.Instance.UnloadCur(true);

            }
        ButtonEvent.Clear();  
        SendNotification("closepregameresult");
      
        SendNotification("disconnectchatservercmd");
    }
    #endregion
}
