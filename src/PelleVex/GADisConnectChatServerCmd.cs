using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PelleVex
{
    /// <summary>"disconnectchatservercmd": leaves voice chat for good (no reconnect) when the table ends.</summary>
    public class GADisConnectChatServerCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            GAChatproxy chatProxy = Facade.RetrieveProxy(GAChatproxy.NAME) as GAChatproxy;
            if (chatProxy == null)
            {
                return;
            }
            chatProxy.Func_Disconnect(true);
            chatProxy.Func_StopUpdate();
            chatProxy.CanplayVoiceVar.Clear();
        }
    }
}
