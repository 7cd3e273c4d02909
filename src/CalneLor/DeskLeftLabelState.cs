namespace CalneLor
{
    /// <summary>State of the desk's middle label: 0 shows the auto play mark, 1 the tiles left in the wall.</summary>
    public enum DeskLeftLabelState
    {
        Tuo_Guan = 0,
        Sheng_Pai = 1
    }
}
