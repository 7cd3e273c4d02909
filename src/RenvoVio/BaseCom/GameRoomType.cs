using System;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// One kind of room of a game (GameRoomList.GetRoomTypeList): the room type and the number of
    /// seats. The constants are the room types that callers compare room_Type with.
    /// </summary>
    public class GameRoomType
    {
        public const int TuoGuanRoom = (int)RoomType.RT_TuoGuan;
        public const int FriendRoom = (int)RoomType.RT_Table;

        public int room_type;
        public int site_count;

        public GameRoomType(int roomType, int siteCount)
        {
            room_type = roomType;
            site_count = siteCount;
        }
    }
}
