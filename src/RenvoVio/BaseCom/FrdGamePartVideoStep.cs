using System.Collections.Generic;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// One step of a recorded hand: who acted (cur_play_site, in the viewer's seats), what
    /// (cur_action, cur_card) and every seat's cards after it. Mahjong fills the hand, shown
    /// groups and kou cards; poker the cards put out, the kings shown, the multiple and the places.
    /// </summary>
    public class FrdGamePartVideoStep
    {
        public int cur_play_site;

        public int cur_action;

        public string cur_card = string.Empty;

        /// <summary>Index in the acting seat's shown groups of the group this step made.</summary>
        public int cur_showhand_index = -1;

        /// <summary>Each seat's hand (one card code an entry).</summary>
        public List<string>[] hand_cards;

        /// <summary>Each seat's shown groups (peng, gang, ...).</summary>
        public List<MjVideoShowHand>[] showhand_cards;

        /// <summary>Each seat's kou cards, two characters a card.</summary>
        public string[] koupai_cards;

        /// <summary>Each seat's cards put out in this step ("" none).</summary>
        public string[] putout_cards;

        /// <summary>1 for each seat the server played for in this step.</summary>
        public int[] cur_system_play;

        public int cur_beishu;

        /// <summary>The seat whose four red cards went off as a bomb in this step (-1 none).</summary>
        public int hong4_bomb_site = -1;

        public int[] wang_show_site;

        public int[] anA_show_count;

        /// <summary>The seats in the order they went out (poker with places).</summary>
        public int[] end_mingci_site;
    }
}
