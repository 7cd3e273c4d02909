/*
 * Holds a string and an integer type code in public fields, both taken from the constructor.
 */
using XLua;

namespace PelleVex
{
	[Hotfix]
	public class GAFriendRoomInfo
	{
		public GAFriendRoomInfo(string info, int type)
		{
			this.roomnum = string.Empty;
			this.roomnum = info;
			this.infoType = type;
		}

		public string roomnum;

		public int infoType;
	}
}
