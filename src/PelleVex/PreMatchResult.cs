namespace PelleVex
{
    /// <summary>The player's result of a match: final ranking and the money won.</summary>
    public class PreMatchResult
    {
        public int LastRanking;
        public int win_money;
    }
}
