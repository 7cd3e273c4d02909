using System;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// One game that friend tables can be made for (config FriendRoom, FriendTable.InitFriendRoomSet):
    /// its server, the game counts to choose from, the diamonds each costs by cost way, and the
    /// special play ways offered.
    /// </summary>
    public class FriendTableSvrInfo
    {
        public int server_id;
        public string gameid = string.Empty;
        public string gamename = string.Empty;
        public int[] part_num_select = new int[0];
        /// <summary>The bases that the create-room screen shows, in its order (di_select indexes it).</summary>
        public int[] di_num_select = new int[0];
        /// <summary>[cost way][game count index] diamonds.</summary>
        public int[][] part_num_diamond = new int[0][];
        public int[] playways_select = new int[0];
    }
}
