namespace PelleVex
{
    /// <summary>
    /// The hall's answer to a top price match sign-up (GATopPriceMatchMediator.Func_ShowSignUpCallBack).
    /// </summary>
    public enum SignUpResultType
    {
        success = 0,
        end = 1,
        notsigntime = 2,
        closed = 3,
        hascheckin = 4,
        scoreless = 5,
        inputerror = 6,
        goldless = 7,
        chipnotenough = 8,
        chipoverunit = 9,
        gold_less_backup = 10,
        level_less_backup = 11,
        hglevel_less_backup = 12,
    }
}
