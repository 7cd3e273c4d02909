/*
 * Holds server-side settings as public fields, and its class can be patched from Lua through
 * XLua's Hotfix attribute. Its constructor starts the string and list fields empty rather than
 * null.
 */
using System.Collections.Generic;
using XLua;

namespace PelleVex
{
	[Hotfix]
	public class GAFTabelSvrInfo
	{
		public GAFTabelSvrInfo()
		{
			this.game_id = string.Empty;
			// Starts as an empty list, so callers can add entries without allocating one first.
			this.playway_select = new List<int>();
		}

		public int server_id;

		public string game_id;

		public int part_select;

		public int di_select;

		public int costway_select;

		public List<int> playway_select;

		public bool disable_daoju;

		public bool isReqMobile;

		public bool isRegGps;

		public int iClubID;
	}
}
