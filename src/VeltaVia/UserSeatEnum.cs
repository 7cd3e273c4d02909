namespace VeltaVia
{
    /// <summary>The seats of the five-seat table in turn order, 0 the local player at the centre.</summary>
    public enum UserSeatEnum
    {
        Center = 0,
        Right = 1,
        RightUp = 2,
        Left = 3,
        LeftDown = 4
    }
}
