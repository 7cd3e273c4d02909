/*
 * Chooses what to open when the player asks to change the password. A player with a bound phone
 * goes straight to the password-recovery view. Without one, a player with no user name gets an
 * alert tied to the login view. A player with a user name gets a two-button alert offering to bind
 * a phone.
 */
using RenvoVio.BaseCom;
using RenvoVio.GameHall;

using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PelleVex
{
    public class GAOpenChangePassworCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            ChangePwd();
        }

        private void ChangePwd()
        {
            PlayerProxy proxy = Facade.RetrieveProxy(NotificationIndex.PlayerProxy_Name) as PlayerProxy;

            if (proxy.MyInfo.IsBindingPhoneVar)
            {
                SendNotification(NotificationIndex.GetPasswardMediator_show);
            }
            else
            {
                // A null or empty user name from the game client takes the login branch.
                if(string.IsNullOrEmpty(XDataMessage.m_GameClient.GetMyUserName()))
                {
                    SendNotification(NotificationIndex.AlertMediator_Show_Message_Public, new AlertInfo(GATextManager.Instance.GetByID("200082"), GATextManager.Instance.GetByID("130078"), GoToLogin));
                }
                else
                {
                    // CloseAlert and GotoBinding are the two button actions, matched with the red
                    // and green colors in that order.
                    SendNotification(NotificationIndex.AlertMediator_Show_Message_Public, new AlertInfo(GATextManager.Instance.GetByID("200082"), GATextManager.Instance.GetByID("200083"), GATextManager.Instance.GetByID("200084"), GATextManager.Instance.GetByID("200085"), CloseAlert, GotoBinding, BtnColor.red, BtnColor.green, false));
                }
            }
        }

        private void GoToLogin()
        {
            SendNotification(NotificationIndex.LoginMediator_show);
        }

        private void CloseAlert()
        {

        }

        private void GotoBinding()
        {
            SendNotification("BindingNumMediatorshow binding");
        }
    }
}
