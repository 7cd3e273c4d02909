namespace RenvoVio.BaseCom
{
    /// <summary>
    /// The player's standing in a championship (ChampMatchObj.champmatch_Ranking): rank and score,
    /// players still in, the base score now played, the table's seats by rank and the rank and score
    /// needed to go through.
    /// </summary>
    public class ChampMatch_Ranking
    {
        public int my_ranking;

        public int my_score;

        public int live_count;

        public int cur_difen;

        /// <summary>
        /// The seats of the player's table, best ranked first.
        /// </summary>
        public int[] table_ranking = new int[0];

        public int rise_ranking;

        public int rise_score;
    }
}
