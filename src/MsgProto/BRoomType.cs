namespace MsgProto
{
    /// <summary>Room types as GameRoom.room_Type numbers them.</summary>
    public static class BRoomType
    {
        public const int RoomTypeFriend = 5;
    }
}
