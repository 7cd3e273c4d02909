namespace CalneLor
{
    /// <summary>Phase of a friend table's hand, as the restitution message gives it.</summary>
    public enum GPhase1
    {
        waiting = 0,
        banker = 1,
        playing = 2,
        end = 3
    }
}
