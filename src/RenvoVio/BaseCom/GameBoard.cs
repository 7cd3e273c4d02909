using System;

namespace RenvoVio.BaseCom
{
    /// <summary>The tables' time settings: seconds allowed for each kind of move (index 15: a
    /// mahjong discard).</summary>
    public class GameBoard
    {
        public static int[] play_time_setting = new int[] { 15, 15, 15, 15, 15, 15, 15, 15, 15, 15, 15, 15, 15, 15, 15, 15, 15, 15, 15, 15 };
    }
}
