/*
 * Sends the chat server a leave-room packet, built from the leave protocol code followed by the
 * user id and room id from the notification body. Nothing is sent if the proxy is missing, the
 * body is not a GAChatPack, or the chat connection is down.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PelleVex
{
    /// <summary>"leavechatroom": tells the chat server that the player (body: user and room id) leaves the room.</summary>
    public class GALeaveChatRoomCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            GAChatproxy chatProxy = Facade.RetrieveProxy(GAChatproxy.NAME) as GAChatproxy;
            GAChatPack pack = notification.Body as GAChatPack;
            if (chatProxy == null || pack == null || !chatProxy.Connected)
            {
                return;
            }
            Chat.Net.NetPacket packet = new Chat.Net.NetPacket();
            packet.WriteProtocol((short)ChatProtocol.CLIENT_TO_SERVER_LEAVE_ROOM);
            // User id is written before room id, the same order as the first two fields the join
            // command writes.
            packet.WriteInt(pack.userId);
            packet.WriteInt(pack.roomId);
            chatProxy.Func_Send(packet);
        }
    }
}
