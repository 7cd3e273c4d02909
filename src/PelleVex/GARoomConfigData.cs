/*
 * Holds a record of string fields, and its class can be patched from Lua through XLua's Hotfix
 * attribute. The constructor sets each of its ten fields to an empty string.
 */
using XLua;

namespace PelleVex
{
	[Hotfix]
	public class GARoomConfigData
	{
		public GARoomConfigData()
		{
			// Empty rather than null, so a new instance can be read without null checks.
			this.gameid = string.Empty;
			this.iconbk = string.Empty;
			this.icon = string.Empty;
			this.btncolor = string.Empty;
			this.ui_pos = string.Empty;
			this.csv_name = string.Empty;
			this.game_name = string.Empty;
			this.game_ticp = string.Empty;
			this.game_titel = string.Empty;
			this.game_BK = string.Empty;
		}

		public string gameid;

		public string iconbk;

		public string icon;

		public string btncolor;

		public string ui_pos;

		public string csv_name;

		public string game_name;

		public string game_ticp;

		public string game_titel;

		public string game_BK;
	}
}
