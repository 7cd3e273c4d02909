/*
 * Completes a login from a platform callback string. A non-empty result other than "-" is split on
 * semicolons. Its openid and username are written into the account proxy's login data with login
 * type 3, and the game hall login then starts with a mask lock and a loading indicator. Otherwise
 * the login view is shown again.
 */
using Common;
using UnityEngine;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using PureMVC.Patterns;
using PureMVC.Interfaces;

namespace PelleVex
{
    public class GAUseTecentQQToLoginCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            string info = notification.Body as string;
            if (!string.IsNullOrEmpty(info) && info != "-")
            {
                // Fields 0 and 4 are used, so the result needs at least five parts.
                string[] backValueString = info.Split(';');
                AccountProxy accountProxy = GameFacade.Instance.RetrieveProxy(AccountProxy.NAME) as AccountProxy;
                LoginData data = accountProxy.LoginData;
                data.openid = backValueString[0];
                data.username = backValueString[4];
                data.login_type = 3;
                Login(data);
            }
            else
            {
                Confrmbtn();
            }
        }

        private void Confrmbtn()
        {
            SendNotification(GALoginMediator.NAME + Constant.SHOW);
        }

        private void Login(LoginData logindata)
        {
            RenvoVio.GameHall.XDataMessage.StartLoginGameHall(logindata);
            GAUIMask.InstanceVar.Func_Lock("elteno login", 30);
            GAUILoading.InstanceVar.Func_Show("elteno login");
            Main.instance.isServerOn = true;
        }
    }
}
