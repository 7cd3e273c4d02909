namespace CalneLor
{
    /// <summary>A player's progress in a championship, in the order the match goes through it.</summary>
    public enum ChampMatchStateInfo
    {
        None = 0,
        SignUp = 1,
        MatchWait = 2,
        Matching = 3,
        MatchEnd = 4
    }
}
