namespace RenvoVio.BaseCom.Mahjong
{
    /// <summary>A tile that completes the hand: how many of it are still unseen and what the win is worth.</summary>
    public class HuCardItem
    {
        public MahjongTile hu_card;
        public int leftcard_num;
        public int fan_count;
    }
}
