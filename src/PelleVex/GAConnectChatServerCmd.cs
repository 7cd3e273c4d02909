using PureMVC.Interfaces;
using PureMVC.Patterns;
using RenvoVio.GameHall;

namespace PelleVex
{
    /// <summary>
    /// "connectchatserver": opens the link to the voice chat server of the friend table (the body,
    /// when there is one, is the player and room that GAInitSceneCmd has already stored as the
    /// chat player). The chat server stands beside the login server.
    /// </summary>
    public class GAConnectChatServerCmd : SimpleCommand
    {
        /// <summary>Port of the chat server on the login server's host.</summary>
        public static int ChatSvr_Port = 8610;

        public override void Execute(INotification notification)
        {
            GAChatproxy chatProxy = Facade.RetrieveProxy(GAChatproxy.NAME) as GAChatproxy;
            if (chatProxy == null || chatProxy.chatplayer == null)
            {
                return;
            }
            chatProxy.Func_Connect(GameSdkConfig.LoginSvr_Ip, ChatSvr_Port);
        }
    }
}
