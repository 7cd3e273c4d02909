namespace RenvoVio.BaseCom
{
    /// <summary>
    /// The phone bill match's recharge task shown in the lobby: recharge pay_need (yuan) to get
    /// the match's ticket; pay_done is what was recharged so far.
    /// </summary>
    public class Recharge_Match_Task
    {
        public int pay_need;

        public int pay_done;
    }
}
