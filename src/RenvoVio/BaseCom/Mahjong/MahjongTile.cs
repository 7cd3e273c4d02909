namespace RenvoVio.BaseCom.Mahjong
{
    /// <summary>
    /// A tile of the ting prompt. Its value is the tile's id, two characters: the suit ('1' wan,
    /// '2' tiao, '3' tong, '4' honours) and the rank ('1' to '9'; honours '1' to '7': east,
    /// south, west, north, red, green, white). The id is also the tile's sprite name.
    /// </summary>
    public class MahjongTile
    {
        private readonly string _value;

        public MahjongTile(string value)
        {
            _value = value;
        }

        public string GetValue()
        {
            return _value;
        }

        public override string ToString()
        {
            return _value;
        }
    }
}
