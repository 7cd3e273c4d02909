// GameClient.GetLuckWheel returns the wheel of the table.
using System;
using System.Collections.Generic;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// The lucky wheel (luck box) of a table (GameClient.GetLuckWheel; null while none is on):
    /// games needed (gamecount) and played (cur_value), the wheel kind (wh_type), the award kind
    /// and, once drawn, the final award.
    /// </summary>
    public class LuckWheel
    {
        public bool can_show;

        public int wh_type;

        public int award_type;

        public int gamecount;

        public int cur_value;

        /// <summary>
        /// The award drawn; 0 while nothing was drawn. For friend tables it is the 1-based index
        /// of the prize in the task box list.
        /// </summary>
        public int final_award;

        private List<FrdTaskBoxItem> frd_task_box_list = new List<FrdTaskBoxItem>();

        public int GetFinalAward()
        {
            return final_award;
        }

        public List<FrdTaskBoxItem> GetFrdTaskBoxItemList()
        {
            return frd_task_box_list;
        }

        /// <summary>
        /// Reads "can_show(0/1),wh_type,award_type,gamecount,cur_value,final_award|name:odds:goodsid:image:version:type:num;...".
        /// </summary>
        public static LuckWheel Parse(string msg)
        {
            string[] parts = msg.Split('|');
            string[] f = parts[0].Split(',');
            LuckWheel wheel = new LuckWheel();
            wheel.can_show = f[0] == "1";
            wheel.wh_type = RechargeItem.ToInt(f, 1);
            wheel.award_type = RechargeItem.ToInt(f, 2);
            wheel.gamecount = RechargeItem.ToInt(f, 3);
            wheel.cur_value = RechargeItem.ToInt(f, 4);
            wheel.final_award = RechargeItem.ToInt(f, 5);
            if (parts.Length > 1)
            {
                foreach (string text in parts[1].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] a = text.Split(':');
                    FrdTaskBoxItem item = new FrdTaskBoxItem();
                    item.aw_name = a[0];
                    item.aw_odds = RechargeItem.ToInt(a, 1);
                    item.aw_goodsid = RechargeItem.ToInt(a, 2);
                    item.aw_image = a.Length > 3 && a[3].Length > 0 ? a[3] : null;
                    item.img_version = RechargeItem.ToInt(a, 4);
                    item.aw_type = RechargeItem.ToInt(a, 5);
                    item.aw_num = RechargeItem.ToInt(a, 6);
                    wheel.frd_task_box_list.Add(item);
                }
            }
            return wheel;
        }
    }
}
