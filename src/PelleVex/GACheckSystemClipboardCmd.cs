/*
 * Looks for a shared room ID or replay code in text copied to the system clipboard and starts the
 * matching join or playback. Execute clears the clipboard before parsing and looks up the proxies.
 * It always runs the room check, and runs the replay check only when there is no current game room
 * and no scene. Both checks write the number found between square brackets into sKeyCode.
 */
using Common;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using RenvoVio.BaseCom;

namespace PelleVex
{
	public class GACheckSystemClipboardCmd : SimpleCommand
	{
		private string sKeyCode = string.Empty;

		private GARoomProxy rproxy;

		private PlayBackProxy pbp;

		private GAShareProxy sp;

		public override void Execute(INotification notification)
		{
			string text = notification.Body.ToString();
			clearCilpBoard();
			sp = (GameFacade.Instance.RetrieveProxy("ShareProxy") as GAShareProxy);
			pbp = (GameFacade.Instance.RetrieveProxy("PlayBackProxy") as PlayBackProxy);
			rproxy = (GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy);
			GameRoom curGameRoom = GameClient.GetCurGameRoom();
			checkRoomID(text);
			if (curGameRoom == null && Main.instance.scene == null)
			{
				checkVideoCode(text);
			}
		}

		/// <summary>
		/// The replay check stops early on empty text, a missing marker text for 130208, an
		/// external video code already set, or an open poker or mahjong playback view.
		/// </summary>
		private void checkVideoCode(string s)
		{
			if (string.IsNullOrEmpty(s))
			{
				return;
			}
			string byID = GATextManager.Instance.GetByID("130208");
			if (string.IsNullOrEmpty(byID))
			{
				return;
			}
			if (!string.IsNullOrEmpty(pbp.extern_video_code))
			{
				return;
			}
			if (GameFacade.Instance.HasMediator("PokerPlayBackMediator"))
			{
				PokerPlayBackMediator pokerPlayBackMediator = base.Facade.RetrieveMediator("PokerPlayBackMediator") as PokerPlayBackMediator;
				if (!pokerPlayBackMediator.isNull)
				{
					return;
				}
			}
			if (GameFacade.Instance.HasMediator("MahjongPlayBackMediator"))
			{
				MahjongPlayBackMediator mahjongPlayBackMediator = base.Facade.RetrieveMediator("MahjongPlayBackMediator") as MahjongPlayBackMediator;
				if (!mahjongPlayBackMediator.isNull)
				{
					return;
				}
			}
			// The marker text must split on commas into exactly two parts, and both parts must
			// appear in the copied text.
			string[] array = byID.Split(',');
			if (array.Length != 2 || !s.Contains(array[0]) || !s.Contains(array[1]))
			{
				return;
			}
			if (!s.Contains("[") || !s.Contains("]"))
			{
				return;
			}
			// Takes the text between the first '[' and the next ']'. For "x[123]y", startIndex is
			// 1, num is 5 and sKeyCode is "123".
			int startIndex = s.IndexOf("[");
			int num = s.IndexOf("]", startIndex);
			sKeyCode = s.Substring(startIndex + 1, num - startIndex - 1);
			if (!CheckTextFormat(sKeyCode))
			{
				return;
			}
			// Contains is a substring test, so a code already stored under "replay code", or any
			// part of it, is skipped.
			if (PlayerPrefs.HasKey("replay code") && PlayerPrefs.GetString("replay code").Contains(sKeyCode))
			{
				return;
			}
			if (Main.instance.scene != null && !string.IsNullOrEmpty(sKeyCode))
			{
				return;
			}
			GameFacade.Instance.SendNotification("fast start playback", sKeyCode);
		}

		/// <summary>
		/// The room check follows the same marker, bracket and number rules as the replay check. It
		/// uses text ID 130209, the "copy room id" preference and the fastjoinfriendtable
		/// notification instead.
		/// </summary>
		private void checkRoomID(string s)
		{
			string byID = GATextManager.Instance.GetByID("130209");
			if (string.IsNullOrEmpty(byID))
			{
				return;
			}
			string[] array = byID.Split(',');
			if (array.Length == 2 && s.Contains(array[0]) && s.Contains(array[1]))
			{
				if (!s.Contains("[") || !s.Contains("]"))
				{
					return;
				}
				int startIndex = s.IndexOf("[");
				int num = s.IndexOf("]", startIndex);
				sKeyCode = s.Substring(startIndex + 1, num - startIndex - 1);
				if (!CheckTextFormat(sKeyCode))
				{
					return;
				}
				if (PlayerPrefs.HasKey("copy room id") && PlayerPrefs.GetString("copy room id").Contains(sKeyCode))
				{
					return;
				}
				GameFacade.Instance.SendNotification("fastjoinfriendtable", sKeyCode);
			}
		}

		private void clearCilpBoard()
		{
			GameFacade.Instance.SendNotification("clean system clipboard");
		}

		/// <summary>
		/// A value passes only if Convert.ToUInt32 parses it. "42" passes, while "-1", "abc" or
		/// "4294967296" throw and return false.
		/// </summary>
		private bool CheckTextFormat(string s)
		{
			try
			{
				System.Convert.ToUInt32(s);
				return true;
			}
			catch (System.Exception)
			{
				return false;
			}
		}
	}
}
