namespace VeltaVia
{
    /// <summary>
    /// The five bid rounds of Jzd five: call or show (喊/明撂), show the kings (亮王), catch a
    /// king (揪王), kick (踹), counter-kick (反踹).
    /// </summary>
    public enum GAFiveBlockCallScoreEnum
    {
        FirRound = 0,
        SecRound = 1,
        ThirRound = 2,
        FouRound = 3,
        FifRound = 4
    }
}
