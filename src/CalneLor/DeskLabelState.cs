namespace CalneLor
{
    /// <summary>State of the desk's middle label in a friend table: 0 ready hand (the default mark), 1 the wall count.</summary>
    public enum DeskLabelState
    {
        readyhand = 0,
        playing = 1
    }
}
