namespace VeltaVia
{
    /// <summary>A seat's choice for after the hand (TableSite.g_end_action): 0 play on, 3 leave.</summary>
    public enum MINIGAME_END_ACTION
    {
        MEA_CONTINUE = 0,
        MEA_FLEE = 3
    }
}
