namespace VeltaVia
{
    /// <summary>States of a friend room (FriendTable.GetFriendGameState()): 2 once its final account is in.</summary>
    public enum FriendTableGameState
    {
        GAME_STATE_WILL_END = 2
    }
}
