using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PelleVex
{
    /// <summary>
    /// "joinchatroom": once connected, asks the chat server to put the player in the table's
    /// room: user id, room id, then the room key, the game id (each as a length in bytes and
    /// UTF-16 text) and the number of seats.
    /// </summary>
    public class GAJoinChatRoomCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            GAChatproxy chatProxy = Facade.RetrieveProxy(GAChatproxy.NAME) as GAChatproxy;
            GAChatPlayer player = chatProxy != null ? chatProxy.chatplayer : null;
            if (player == null || !chatProxy.Connected)
            {
                return;
            }
            Chat.Net.NetPacket packet = new Chat.Net.NetPacket();
            packet.WriteProtocol((short)ChatProtocol.CLIENT_TO_SERVER_JOIN_ROOM);
            packet.WriteInt(player.uid);
            packet.WriteInt(player.roomid);
            WriteText(packet, player.key);
            WriteText(packet, player.gid);
            packet.WriteShort(player.sitounnt);
            chatProxy.Func_Send(packet);
        }

        internal static void WriteText(Chat.Net.NetPacket packet, string text)
        {
            byte[] bytes = System.Text.Encoding.Unicode.GetBytes(text ?? string.Empty);
            packet.WriteInt(bytes.Length);
            packet.WriteBytes(bytes);
        }
    }
}
