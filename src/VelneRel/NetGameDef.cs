namespace VelneRel
{
    /// <summary>Table-server values the poker games compare with.</summary>
    public class NetGameDef
    {
        /// <summary>A seat's choice for after the hand (TableSite.g_end_action): 0 play on, 3 leave.</summary>
        public enum EndAction
        {
            EA_CONTINUE = 0,
            EA_EXIT = 3
        }
    }
}
