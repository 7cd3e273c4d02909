namespace RenvoVio.BaseCom
{
    /// <summary>
    /// Kinds of rooms, as GameRoom.room_Type holds them: 0 a plain table room, 1 a challenge room,
    /// 4 a championship, 5 a friend room.
    /// </summary>
    public enum RoomType
    {
        RT_Table = 0,
        RT_FullIdea = 1,
        RT_TuoGuan = 2,
        RT_Wheel = 3,
        RT_ChampMatch = 4,
        RT_Friend = 5,
    }
}
