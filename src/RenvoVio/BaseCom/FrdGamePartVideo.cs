using System.Collections.Generic;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// The video of one hand of a friend table: how it began (game_init_data: banker, base score,
    /// ... by game; the cards dealt to each seat; the scores brought in), its steps, and how it
    /// ended (game_end_data, game_end_exdata).
    /// </summary>
    public class FrdGamePartVideo
    {
        public string game_time = string.Empty;

        public int[] game_init_data = new int[0];

        /// <summary>The cards dealt to each seat, as one string of card codes.</summary>
        public string[] site_cards = new string[0];

        /// <summary>The kou cards dealt to each seat (YanShan), two characters a card.</summary>
        public string[] kou_cards;

        public int[] init_score = new int[0];

        public List<FrdGamePartVideoStep> step_list = new List<FrdGamePartVideoStep>();

        public int[] game_end_data = new int[0];

        public string[] game_end_exdata = new string[0];
    }
}
