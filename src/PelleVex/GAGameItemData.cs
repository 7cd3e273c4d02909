/*
 * Holds a record made only of string fields, and its class can be patched from Lua through XLua's
 * Hotfix attribute. The constructor sets every field to an empty string, so no field starts as
 * null. Nothing here parses or checks the values.
 */
using XLua;

namespace PelleVex
{
	[Hotfix]
	public class GAGameItemData
	{
		public GAGameItemData()
		{
			// All eighteen fields are set below, so string methods can be called on a new instance
			// without null checks.
			this.game_type = string.Empty;
			this.game_icon = string.Empty;
			this.button_color = string.Empty;
			this.game_state = string.Empty;
			this.ui_pos = string.Empty;
			this.game_csv = string.Empty;
			this.game_name = string.Empty;
			this.bk_name = string.Empty;
			this.game_titel = string.Empty;
			this.room_background = string.Empty;
			this.IOS_Address = string.Empty;
			this.ANDROID_Address = string.Empty;
			this.WINDOWS_Address = string.Empty;
			this.PACKAGE_NAME = string.Empty;
			this.ConfigListId = string.Empty;
			this.Md5Id = string.Empty;
			// These two limit fields are strings, not numbers, so any numeric comparison needs a
			// parse first.
			this.gameswitch_vipgrade_limit = string.Empty;
			this.gameswitch_grade_limit = string.Empty;
		}

		public string game_type;

		public string game_icon;

		public string button_color;

		public string game_state;

		public string ui_pos;

		public string game_csv;

		public string game_name;

		public string bk_name;

		public string game_titel;

		public string room_background;

		public string IOS_Address;

		public string ANDROID_Address;

		public string WINDOWS_Address;

		public string PACKAGE_NAME;

		public string ConfigListId;

		public string Md5Id;

		public string gameswitch_vipgrade_limit;

		public string gameswitch_grade_limit;
	}
}
