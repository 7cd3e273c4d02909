namespace CalneLor
{
    /// <summary>Kind of a match's award pool: happy beans, diamonds or a prize (shown by picture).</summary>
    public enum MatchAward_Type
    {
        MAT_NONE = 0,
        MAT_KLDB = 1,
        MAT_ZS = 2,
        MAT_HD = 3
    }
}
