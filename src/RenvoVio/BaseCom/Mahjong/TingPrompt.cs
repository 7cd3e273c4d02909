using System.Collections.Generic;

namespace RenvoVio.BaseCom.Mahjong
{
    /// <summary>A discard that leaves a ready hand, and the tiles that then complete it.</summary>
    public class TingPrompt
    {
        public MahjongTile playout_card;
        public List<HuCardItem> hucard_list = new List<HuCardItem>();
    }
}
