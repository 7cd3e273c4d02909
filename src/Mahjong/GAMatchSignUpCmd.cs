/*
 * A PureMVC command that looks up the proxy registered as "GameProxy" and asks its current game to
 * run Func_ZLSMatchSignUp.
 */
using Common;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PelleVex;
namespace Mahjong
{
    public class GAMatchSignUpCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            GAGameProxy gameproxy = GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;
            gameproxy.CurGame.Func_ZLSMatchSignUp();
        }
    }
}
