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

        /// <summary>
        /// Reads "name,state,gamecount,cur_gamecount,curvalue,selected,award of the last hand|
        /// costs|tickets|award types|awards" (':' between the three tasks' values, awards ';'
        /// between tasks and ':' between the awards of each game won).
        /// </summary>
        public static LpRenWu Parse(string msg)
        {
            string[] parts = msg.Split('|');
            string[] f = parts[0].Split(',');
            LpRenWu task = new LpRenWu();
            task.rw_name = f[0];
            task.rw_state = RechargeItem.ToInt(f, 1);
            task.rw_gamecount = RechargeItem.ToInt(f, 2);
            task.cur_gamecount = RechargeItem.ToInt(f, 3);
            task.rw_curvalue = RechargeItem.ToInt(f, 4);
            task.cur_item_selected = RechargeItem.ToInt(f, 5);
            task.partEndAward = RechargeItem.ToInt(f, 6);
            task.rw_cost = Ints(parts[1]);
            task.req_lpticket = Ints(parts[2]);
            task.rw_award_type = Ints(parts[3]);
            string[] awards = parts[4].Split(';');
            task.rw_award = new int[awards.Length][];
            for (int i = 0; i < awards.Length; i++)
                task.rw_award[i] = Ints(awards[i]);
            if (task.cur_item_selected >= 0 && task.cur_item_selected < task.rw_award_type.Length)
                task.cur_award_type = task.rw_award_type[task.cur_item_selected];
            task.cur_award = task.partEndAward;
            return task;
        }

        private static int[] Ints(string text)
        {
            string[] f = text.Split(':');
            int[] v = new int[f.Length];
            for (int i = 0; i < f.Length; i++)
                v[i] = RechargeItem.ToInt(f, i);
            return v;
        }
    }
}
