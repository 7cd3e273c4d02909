using System;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// The final account of a friend table: per seat the name, image, score, ranking and what it
    /// paid, and the award of the room.
    /// </summary>
    public class FriendEndScore
    {
        public string[] user_name = new string[0];
        public string[] user_image = new string[0];
        public int[] score = new int[0];
        public int[] last_ranking = new int[0];
        public int[] cost_diamond = new int[0];
        public int[] cost_reddiamond = new int[0];
        public int[] award_value = new int[0];
        public string[] proxy_code = new string[0];
        /// <summary>Per seat, per game the score.</summary>
        public int[][] end_score_count = new int[0][];
        public int cost_way;
        public int award_type;
        public int award_obj;
        public string room_ex_time = string.Empty;
    }
}
