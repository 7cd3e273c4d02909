using System;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// A challenge task at a table: win rw_gamecount games for an award. rw_state 0 none, 1 under
    /// way, 2 done, 3 failed.
    /// </summary>
    public class LpRenWu
    {
        public string rw_name = string.Empty;
        public int rw_state;
        public int rw_gamecount;
        public int cur_gamecount;
        public int rw_curvalue;
        public int[] rw_cost = new int[0];
        public int[] req_lpticket = new int[0];
        public int[] rw_award_type = new int[0];
        public int[][] rw_award = new int[0][];
        public int cur_item_selected;
        public int cur_award;
        public int cur_award_type;
        private int partEndAward;

        /// <summary>The award of the hand just ended, 0 when none.</summary>
        public int GetPartEndAward()
        {
            return partEndAward;
        }

        public void ReSetLpResult()
        {
            partEndAward = 0;
            cur_award = 0;
        }
    }
}
