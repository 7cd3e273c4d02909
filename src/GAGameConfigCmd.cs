/*
 * Runs on its notification and asks the registered room proxy to set up game info first, then the
 * room configuration.
 */
using Common;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using RenvoVio;

public class GAGameConfigCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        PelleVex.GARoomProxy proxy = PelleVex.GameFacade.Instance.RetrieveProxy("RoomProxy") as PelleVex.GARoomProxy;

        proxy.Func_InitGameInfo();
        proxy.Func_InitRoomConfig();
    }
}
