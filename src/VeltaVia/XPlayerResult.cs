namespace VeltaVia
{
    /// <summary>
    /// The table server's answer codes to a sit-down (Func_TakeInCallBack's err_code), as the
    /// Dou Di Zhu table reads them too: 6 closes the table, the others come with a message.
    /// </summary>
    public enum XPlayerResult
    {
        PR_SUCCESS = 0,
        PR_RESULT_INVALID = 3,
        PR_GOLD_NOT_ENOUGH = 4,
        PR_TABLE_CLOSED = 6,
        PR_LOW_SCORE = 7,
        PR_HIGH_SCORE = 8
    }
}
