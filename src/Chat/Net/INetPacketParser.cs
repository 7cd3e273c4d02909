/*
 * Encode turns a NetPacket into bytes, while Decode maps bytes to bytes.
 */
namespace Chat.Net
{
    public interface INetPacketParser
    {
        byte[] Encode(NetPacket p);
        byte[] Decode(byte[] s);
    }
}
