namespace RenvoVio.BaseCom
{
    /// <summary>
    /// Kinds of rooms, as GameRoom.room_Type holds them: 1 a plain room (the lobby's "新手场"
    /// category is site count 4 and type 1), 2 a wheel (quick, ZLS) match room, 4 a
    /// championship, 5 a friend table (the games test it as RT_Table).
    /// </summary>
    public enum RoomType
    {
        RT_FullIdea = 1,
        RT_TuoGuan = 2,
        RT_ChampMatch = 4,
        RT_Table = 5,
        RT_Friend = 5,
    }
}
