using System;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// The state of the championship the player is in: games played, rankings and awards.
    /// </summary>
    public class MatchInfo
    {
        public GameRoom cur_game_room;
        public int cur_gamecount;
        public int cur_difen;
        public bool IsEnd;
        /// <summary>Rank of each display seat in the match (0: this player).</summary>
        public int[] last_paiming = new int[1];
        public int[] last_win_money = new int[1];
        public int[] last_win_pxie = new int[1];
        public int award_value;
        public int award_mult = 1;
        public int[] award_mult_base = new int[0];
        /// <summary>0 the champion's fan, 1 his score, 2 his hand, comma separated.</summary>
        public string[] champion_windata = new string[] { "0", "0", string.Empty };
    }
}
