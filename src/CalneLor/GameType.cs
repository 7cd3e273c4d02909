namespace CalneLor
{
    /// <summary>Values of GAGameProxy.GameType (as GAGameRoomType numbers them): a plain room and a friend table.</summary>
    public static class GameType
    {
        public const int BASE = 0;
        public const int NEW_FRIEND = 5;
    }
}
