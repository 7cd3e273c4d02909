namespace PelleVex
{
    /// <summary>
    /// Time limits (seconds) of the input locks that lobby screens take while they are shown
    /// (GAUIMask.Func_Lock).
    /// </summary>
    public enum GetInstanceID
    {
        GAVip = 99,
    }
}
