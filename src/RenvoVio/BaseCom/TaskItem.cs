namespace RenvoVio.BaseCom
{
    /// <summary>
    /// One task of the task page: its kind (task_type 0 flicking, 1 mall, 2 store, 3/4 a game),
    /// state, progress (cur_value of max_value), minutes left (ex_time) and what it points at.
    /// </summary>
    public class TaskItem
    {
        public int task_id;

        public int task_type;

        public int task_state;

        public string task_title = string.Empty;

        public int task_icon_id;

        public int task_icon_vesion;

        public int cur_value;

        public int max_value;

        public int ex_time;

        public string gameid = string.Empty;

        public int room_id;

        public int goods_id;

        public int shop_id;

        /// <summary>
        /// Reads task_id,task_type,task_state,task_title,task_icon_id,task_icon_vesion,cur_value,
        /// max_value,ex_time,gameid,room_id,goods_id,shop_id.
        /// </summary>
        public static TaskItem Parse(string text)
        {
            string[] f = text.Split(',');
            TaskItem item = new TaskItem();
            item.task_id = RechargeItem.ToInt(f, 0);
            item.task_type = RechargeItem.ToInt(f, 1);
            item.task_state = RechargeItem.ToInt(f, 2);
            item.task_title = f.Length > 3 ? f[3] : string.Empty;
            item.task_icon_id = RechargeItem.ToInt(f, 4);
            item.task_icon_vesion = RechargeItem.ToInt(f, 5);
            item.cur_value = RechargeItem.ToInt(f, 6);
            item.max_value = RechargeItem.ToInt(f, 7);
            item.ex_time = RechargeItem.ToInt(f, 8);
            item.gameid = f.Length > 9 ? f[9] : string.Empty;
            item.room_id = RechargeItem.ToInt(f, 10);
            item.goods_id = RechargeItem.ToInt(f, 11);
            item.shop_id = RechargeItem.ToInt(f, 12);
            return item;
        }
    }
}
