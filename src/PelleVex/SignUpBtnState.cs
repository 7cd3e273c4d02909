namespace PelleVex
{
    /// <summary>
    /// State of the top price match's sign-up button (GATopPriceMatchView.Func_SetBtnSignUpState).
    /// </summary>
    public enum SignUpBtnState
    {
        signup = 0,
        retire = 1,
        enter = 2,
    }
}
