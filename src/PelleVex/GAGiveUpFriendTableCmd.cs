/*
 * Handles a request to leave a friend table; the bool body says whether the room should be closed.
 * Which confirmation alert appears depends on whether any game has been counted, whether the
 * player owns the room, and the join cost. Either the alert's confirm callback (LeaveRoom or
 * CloseRoom) or a direct path then reaches ConfirmFriendTableExit, which asks the friend table
 * whether exit is allowed and returns the player to the lobby when it is. CancerExit is the cancel
 * callback and does nothing, so cancelling only dismisses the alert.
 */
using UnityEngine;
using Common;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using PelleVex;
using RenvoVio;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;

namespace PelleVex
{
    public class GAGiveUpFriendTableCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            ShowGiveUpFriendGameAlert((bool)notification.Body);
        }

        private void ShowGiveUpFriendGameAlert(bool closeroom)
        {
            GAGameProxy gameProxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            var gamecount = gameProxy.GetGameCount;
            // With no games counted yet, some cases skip the alert entirely and exit straight away
            // without closing the room.
            if (gamecount == 0)
            {
                if (RenvoVio.BaseCom.FriendTable.MyIsRoomOwner())
                {
                    // An owner who did not ask to close the room leaves directly; only a close
                    // request is confirmed first.
                    if (closeroom)
                    {
                        SendNotification("AlertMediatorshow_message_public",
                            new AlertInfo(
                                GATextManager.Instance.GetByID("280081"),
                                GATextManager.Instance.GetByID("280012"),
                                GATextManager.Instance.GetByID("280083"),
                                GATextManager.Instance.GetByID("280084"),
                                CancerExit, CloseRoom, BtnColor.red, BtnColor.green, true));
                    }
                    else
                    {
                        ConfirmFriendTableExit(false);
                    }
                }
                else if (RenvoVio.BaseCom.FriendTable.GetJoinRoomCost() > 0)
                {
                    SendNotification("AlertMediatorshow_message_public",
                        new AlertInfo(
                            GATextManager.Instance.GetByID("280085"),
                            GATextManager.Instance.GetByID("280215"),
                            GATextManager.Instance.GetByID("280086"),
                            GATextManager.Instance.GetByID("280087"),
                            CancerExit, LeaveRoom, BtnColor.red, BtnColor.green, true));
                }
                else
                {
                    ConfirmFriendTableExit(false);
                }
            }
            else
            {
                if (RenvoVio.BaseCom.FriendTable.MyIsRoomOwner())
                {
                    SendNotification("AlertMediatorshow_message_public",
                        new AlertInfo(
                            GATextManager.Instance.GetByID("280088"),
                            GATextManager.Instance.GetByID("280089"),
                            GATextManager.Instance.GetByID("280090"),
                            GATextManager.Instance.GetByID("280091"),
                            CancerExit, CloseRoom, BtnColor.red, BtnColor.green, true));
                }
                else
                {
                    SendNotification("AlertMediatorshow_message_public",
                        new AlertInfo(
                            GATextManager.Instance.GetByID("280092"),
                            GATextManager.Instance.GetByID("280093"),
                            GATextManager.Instance.GetByID("280094"),
                            GATextManager.Instance.GetByID("280095"),
                            CancerExit, CloseRoom, BtnColor.red, BtnColor.green, true));

                }
            }

        }

        private void LeaveRoom()
        {
            ConfirmFriendTableExit(false);
        }

        private void CloseRoom()
        {
            ConfirmFriendTableExit(true);
        }

        /// <summary>
        /// CanExitFriendRoom decides the path: 0 returns to the lobby at once, 1 to 3 ask the
        /// friend table to perform the exit, and any other value does nothing.
        /// </summary>
        private void ConfirmFriendTableExit(bool closeroom)
        {
            int canexit = RenvoVio.BaseCom.FriendTable.CanExitFriendRoom();
            switch (canexit)
            {
                case 0:
                    // With a scene present the lobby is reached by "back lobby"; without one the
                    // game room is logged out first and then the lobby is entered.
                    if (Main.instance.scene != null)
                    {
                        GameFacade.Instance.SendNotification("back lobby");
                    }
                    else
                    {
                        XDataMessage.m_GameClient.LogoutGameRoom();
                        GameFacade.Instance.SendNotification("enter lobby");
                    }
                    break;
                case 1:
                case 2:
                case 3:
                    {
                        // ClickExitFriendRoom returns a result, and only 0 leads anywhere. Even
                        // then only a non-owner is sent to the lobby, in the same way as above; an
                        // owner, or results 1 and 2, stay on the current screen.
                        int issuer = RenvoVio.BaseCom.FriendTable.ClickExitFriendRoom(closeroom);
                        switch (issuer)
                        {
                            case 0:
                                if (!(RenvoVio.BaseCom.FriendTable.MyIsRoomOwner()))
                                {
                                    if (Main.instance.scene != null)
                                    {
                                        GameFacade.Instance.SendNotification("back lobby");
                                    }
                                    else
                                    {
                                        XDataMessage.m_GameClient.LogoutGameRoom();
                                        GameFacade.Instance.SendNotification("enter lobby");
                                    }
                                }
                                break;
                            case 1:
                                break;
                            case 2:
                                break;
                        }
                    }
                    break;
            }
        }

        private void CancerExit()
        {
        }

    }
}
