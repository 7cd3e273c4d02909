/*
 * Handles a click on a game item in the room list. The "type" label under the clicked object
 * selects an entry in the room's game list, and that entry's server config decides what happens
 * next. For the hall entry, whose name starts with "-1", a version that differs from the running
 * one and has a download URL brings up an alert whose confirm opens that URL. Other games return
 * at once. Every remaining path, including items with no label or no config id, ends in the
 * select-game callback notification.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Common;
using UnityEngine;
using RenvoVio.GameHall;
using RenvoVio.BaseCom;

namespace PelleVex {
    public class CheckVersionCmd : SimpleCommand {
        /// <summary>
        /// Filled by CheckSelectGame and read by ConfirmToDownLoadMine when the alert is confirmed;
        /// it is cleared on each Execute so an old URL is not reused.
        /// </summary>
        private string downurl = string.Empty;
        private GAIncrementallyUpdateProxy _updateProxy;
        #region implemented abstract members of SimpleCommand
        public override void Execute (INotification notification)
        {
            downurl = string.Empty;
            if(notification.Body != null)
            {
                CheckSelectGame((GameObject)notification.Body);
            }
        }
        private void CheckSelectGame(GameObject go)
        {
            Transform trage_node = go.transform.Find("type");

            GAGameItemData mydata = null;

            string parentname = go.transform.parent.parent.parent.parent.name;


            if( trage_node != null){
                // A missing "type" child leaves mydata null, so control falls through to the
                // select-game callback.
                mydata = GARoomProxy.gameroomListVar[trage_node.GetComponent<UILabel>().text];
            }

       
       

            if(mydata != null && !string.IsNullOrEmpty(mydata.ConfigListId)){
               

                string cur_version = GAEntry.instance.VERSION_ID;
              

                // Convert.ToUInt32 throws if ConfigListId is not a valid unsigned number; url,
                // name and version all come from the same config entry.
                GAAssetsManager.Asset asset = GAAssetsManager.Instance.SvrConfig[Convert.ToUInt32(mydata.ConfigListId)];
                string[] urls = asset.url.Split(';');

                GAAssetsManager.Asset isasset = GAAssetsManager.Instance.SvrConfig[Convert.ToUInt32(mydata.ConfigListId)];
                string[] isv = isasset.name.Split(';');

                GAAssetsManager.Asset td = GAAssetsManager.Instance.SvrConfig[Convert.ToUInt32(mydata.ConfigListId)];
                int newsure = Convert.ToInt32(td.version);


                // The name needs at least two ';' parts and the url at least three. For example, a
                // name of "-1;5" with VERSION_ID "4" is a mismatch, so urls[2] is offered.
                if(isv[0] == "-1")//如果是游戏大厅
                {
                    if(isv[1] != cur_version && !string.IsNullOrEmpty(urls[2]))
                    {
                        downurl = urls[2];
                        SendNotification("AlertMediatorshow message", new AlertInfo(GATextManager.Instance.GetByID("130007"), GATextManager.Instance.GetByID("130029"), GATextManager.Instance.GetByID("130161"),
                            ConfirmToDownLoadMine, true));
                        // Returning here keeps the select-game callback from firing while the
                        // update prompt is showing.
                        return;
                    }
                }
                else//其他游戏
                {
                    string checkname = XDataMessage.m_GameClient.GetMyUserName();
                    string checkmd5 = XDataMessage.m_GameClient.GetMyMd5UserPsw();
                    string checkid = XDataMessage.m_GameClient.GetMyUserId();
                   
                    return;
                }

            }
            SendNotification("RoomMediatorselectgamecallback");

        }
        private void ComfirmToDownLoadOther()
        {
        }
        private void ConfirmToDownLoadMine()
        {
            // Opens whatever URL the last CheckSelectGame stored.
            Main.instance.OpenPageUrl(downurl);
        }
        #endregion
    }
}
