/*
 * Has the room proxy send the login mode to the server, then sends "LoginMediatorshow". The body
 * is unused, and the send always comes before the show.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

namespace PelleVex
{
    public class GAOpenSettingCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            GARoomProxy proxy = GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy;
            proxy.Func_SendToServerLoginMode();
            SendNotification("LoginMediatorshow");
        }
    }
}
