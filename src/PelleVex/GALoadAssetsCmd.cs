/*
 * Loads game assets by calling the current game's Func_Load through the "GameProxy" proxy.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;
using Common;
using PelleVex;

namespace PelleVex
{
    public class GALoadAssetsCmd : SimpleCommand
    {
        GameObject _discard;
        GameObject _leftHand;
        GameObject _rightHand;
        GameObject _mahjong;

        Dictionary<string, GameObject> _models;
        GALoadingMediator loadingMediator;

        /// <summary>
        /// The loading mediator is fetched in the constructor, so it is looked up when the command
        /// object is created rather than when it executes.
        /// </summary>
        public GALoadAssetsCmd()
        {
            loadingMediator = GameFacade.Instance.RetrieveMediator("LoadingMediator") as GALoadingMediator;
        }

        public override void Execute(INotification notification)
        {
            GAGameProxy gameproxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            gameproxy.CurGame.Func_Load();
        }
    }
}
