namespace CalneLor
{
    /// <summary>State of a friend table (FriendTable.GetFriendGameState): past STATE_TABLE_CLOSING its end score is there.</summary>
    public enum FriendGameState
    {
        STATE_TABLE_WAITING = 0,
        STATE_TABLE_CLOSING = 1,
        STATE_TABLE_CLOSED = 2
    }
}
