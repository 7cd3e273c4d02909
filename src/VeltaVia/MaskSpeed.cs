namespace VeltaVia
{
    /// <summary>
    /// Mask depths for GAUIMask.Func_Lock: Fast puts the mask over everything at once (99, the
    /// depth the other games lock "recoverygame" with).
    /// </summary>
    public static class MaskSpeed
    {
        public const int Fast = 99;
    }
}
