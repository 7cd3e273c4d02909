namespace CalneLor
{
    /// <summary>Special play way 1 of a friend table; WHJ (3) plays without the banker choice.</summary>
    public enum GPlayWay
    {
        NONE = 0,
        LA = 1,
        PAO = 2,
        WHJ = 3
    }
}
