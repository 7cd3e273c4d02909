/*
 * Forwards the battery value, turned to text with ToString, to the current game; nothing happens
 * when the game proxy or the current game is missing.
 */
using Common;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using RenvoVio.GameHall;
namespace PelleVex
{
    public class GAGetbatterycmd  : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            GAGameProxy _gameproxy = GameFacade.Instance.RetrieveProxy(GAGameProxy.NAME) as GAGameProxy;
            if (_gameproxy != null && _gameproxy.CurGame != null)
            {
                _gameproxy.CurGame.Func_UpdateAndroidBattery(notification.Body.ToString());
            }
        }
    }
}
