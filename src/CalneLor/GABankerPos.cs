/*
 * Names the four seats a banker position can take, each constant equal to the GAPlayerSite value
 * for the same seat.
 */
using PelleVex;

namespace CalneLor
{
    /// <summary>Banker seats as GAMahjongGameProxy.BankerPositiion gives them.</summary>
    public static class GABankerPos
    {
        public const GAPlayerSite Mine = GAPlayerSite.MySite;
        public const GAPlayerSite Right = GAPlayerSite.Right;
        public const GAPlayerSite Opposite = GAPlayerSite.Opposite;
        public const GAPlayerSite Left = GAPlayerSite.Left;
    }
}
