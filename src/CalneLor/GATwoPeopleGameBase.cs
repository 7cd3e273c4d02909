/*
 * Runs the client side of a two-player mahjong table on top of GAMahjongGameBase. Server messages
 * arrive as strings split on ';', ',', '_' or '-'. Their fields are written into the shared game
 * proxy `_gproxy` (hands, melds, scores, fans, turn flags), and string notifications tell the
 * mediators to redraw. Server seat "0" is always the local player. The other seat is mapped to
 * GAPlayerSite.Opposite, or rewritten from 1 to 2 before it is cast to a site. Func_CardShape must
 * run before HuAction and Func_Settlement, because it fills `_huHandcards`, `losesite` and
 * `CurInfo`, which they read.
 */
using PelleVex;
using Common;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace CalneLor
{
	public class GATwoPeopleGameBase : GAMahjongGameBase
	{
		/// <summary>
		/// Adds the luck-box and challenge-task mediators after the base list, so they are loaded
		/// along with the base mediators.
		/// </summary>
		public override void Func_InitLoadList()
		{
			base.Func_InitLoadList();
			_loadList.Add("LuckBoxMediator");
            _loadList.Add("ChallengTaskMediator");
		}

		/// <summary>
		/// Each mediator gets LoadFinish as its callback before its load notification is sent, so
		/// the callback is already attached when that load runs.
		/// </summary>
		public override void InitLoadCallBack()
		{
			base.InitLoadCallBack();
			GAMediatorBase.Func_SetMediatorCallBack("LuckBoxMediator", LoadFinish);
			SendNotification("LuckBoxMediatorload");
            GAMediatorBase.Func_SetMediatorCallBack("ChallengTaskMediator", LoadFinish);
            SendNotification("ChallengTaskMediatorload");
		}

		/// <summary>
		/// Display seat 0 is the local player and seat 1 the opponent. Only the opponent's sex sets
		/// a sound number. Any exception is swallowed, so a failure partway leaves `_players`
		/// partly filled and skips PlayPlayerEffect.
		/// </summary>
		public override void Func_InitPlayerInfo()
		{
			try
			{
				base.Func_InitPlayerInfo();
				_players.Add(GAPlayerSite.MySite, _curTalbe.GetTableSiteByDSite(0).m_player);
				_players.Add(GAPlayerSite.Opposite, _curTalbe.GetTableSiteByDSite(1).m_player);
				_gproxy.Func_SetSoundNumber(GAPlayerSite.Opposite, _curTalbe.GetTableSiteByDSite(1).m_player.userSex);
				PlayPlayerEffect();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Re-seats the player only when the last game has finished or the pile state is 0, and
		/// clears the finished flag first so this runs once. The back-lobby button is shown only
		/// while the GameProxy reports that it is waiting.
		/// </summary>
		public override void Func_WaitPeople()
		{
			base.Func_WaitPeople();
			if (_gproxy.IsGameFinish || RenvoVio.GameHall.XDataMessage.m_GameClient.GetCurPaiduiState() == 0)
			{
				_gproxy.IsGameFinish = false;
				RenvoVio.GameHall.XDataMessage.click_site_down();
				SendNotification("GameMenuMediatorset friend info");
				GAGameProxy gAGameProxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
				if (gAGameProxy.IsWaiting)
				{
					SendNotification("GameMenuMediatorshow back lobby");
				}
			}
		}

		public override void InitPosition(string msg)
		{
			base.InitPosition(msg);
			_gproxy.Func_InitPositionTwo(msg);
			// The first character is dropped before splitting. Field 5 is then passed to
			// ShowBankerInfo, but only when GetLpRenWu returns null.
			string[] array = msg.Substring(1).Split(',');
			if(RenvoVio.BaseCom.GameClient.GetLpRenWu()==null)
			  ShowBankerInfo(array[5]);
		}

		/// <summary>
		/// Values "8" and "9" suppress the waiting prompt; any other value shows it.
		/// </summary>
		public virtual void ShowBankerInfo(string val)
		{
			if (val != "8" && val != "9")
			{
				SendNotification("SetBankerMediatorshow zuo la pao ti waiting");
			}
		}

		public override void InitBanker(string cmd)
		{
			base.InitBanker(cmd);
			GABankerProxy gABankerProxy = GameFacade.Instance.RetrieveProxy("BankerProxy") as GABankerProxy;
			gABankerProxy.Func_InitBankerTwo(cmd);
		}

		/// <summary>
		/// Format is "seat;hand;meld;meld...". For the local seat, field 1 is the comma-separated
		/// card IDs. For the opponent, field 1 is only a card count.
		/// </summary>
		public override void Func_UpdateCards(string msg)
		{
			string[] array = msg.Split(';');
			if (array[0].Equals("0"))
			{
				string[] array2 = array[1].Split(',');
				_gproxy.PlayerModels[GAPlayerSite.MySite].HandCards = array2;
                // While restoring a ting state, a count of 3n+2 (for example 14) means one card
                // was just drawn, so the last ID is registered as that drawn card.
                if (_isRestitutionTing && array2.Length % 3 == 2) {
                    _gproxy.PlayerModels[GAPlayerSite.MySite].Func_GetCard(array2[array2.Length - 1]);
                }
				_gproxy.PlayerModels[GAPlayerSite.MySite].Func_ClearDownCards();
				// Melds are rebuilt from field 2 onward after the old ones are cleared, so
				// resending the full state never duplicates melds.
				for (int i = 2; i < array.Length; i++)
				{
					if (array[i] != null)
					{
						GAShowCardInfo showCardInfo = GAShowCardInfo.GetShowCardInfo(array[i], GAPlayerSite.MySite);
						_gproxy.PlayerModels[GAPlayerSite.MySite].DownCards.Add(showCardInfo);
					}
				}
				// `_canUpdateCards` is set only by Func_CardEvent, so the hand is not redrawn
				// before the first card event.
				if (_canUpdateCards)
				{
					SendNotification("HandCardMediatorupdate card");
				}
			}
			else
			{
				GAPlayerSite gAPlayerSite = GAPlayerSite.Opposite;
				// The opponent's hidden hand is filled with "bg" placeholders; for example "1;13"
				// gives 13 face-down cards.
				int num = Convert.ToInt32(array[1]);
				string[] array3 = new string[num];
				for (int j = 0; j < num; j++)
				{
					array3[j] = "bg";
				}
				_gproxy.PlayerModels[gAPlayerSite].HandCards = array3;
				_gproxy.PlayerModels[gAPlayerSite].Func_ClearDownCards();
				for (int k = 2; k < array.Length; k++)
				{
					if (array[k] != null)
					{
						GAShowCardInfo showCardInfo2 = GAShowCardInfo.GetShowCardInfo(array[k], gAPlayerSite);
						_gproxy.PlayerModels[gAPlayerSite].DownCards.Add(showCardInfo2);
					}
				}
				_gproxy.PlayerModels[gAPlayerSite].Func_UpdateCards();
			}
		}

		public override void Func_PlayCard(string msg)
		{
			// Only the first character, the seat, is replaced by the site number. For example
			// "1,23" becomes the opponent site's integer followed by ",23". This works only while
			// the seat is a single digit.
			string[] array = msg.Split(',');
			GAPlayerSite gAPlayerSite = ((array[0].Equals("0")) ? GAPlayerSite.MySite : GAPlayerSite.Opposite);
			msg = (int)gAPlayerSite + msg.Remove(0, 1);
			base.Func_PlayCard(msg);
		}

		/// <summary>
		/// Fields: [1] seat, [2] cards left in the wall, [3] the drawn card ID (read only for the
		/// local seat).
		/// </summary>
		public override void Func_GetCard(string msg)
		{
			MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.DrawAcard);
			string[] array = msg.Split(',');
			int num = ((array[1].Equals("0")) ? 0 : 2);
			SendNotification("HandCardMediatorhide button");
			_gproxy.Func_HideRedEffect();
			if (num == 0)
			{
				GAPlayerSite gAPlayerSite = (GAPlayerSite)num;
				SendNotification("DeskMediatorupdate index", gAPlayerSite);
				SendNotification("DeskPlayerInfoMediatorupdate index", gAPlayerSite);
				SendNotification("HandCardMediatorshow di effect", true);
				_gproxy.Func_GetCard(array[3]);
			}
			else
			{
				// The opponent draw adds a hidden card and turns the luck box and task bar back
				// on; Func_CardEvent turns them off on the local turn.
				_gproxy.PlayerModels[(GAPlayerSite)num].Func_GetCard();
				SendNotification("HandCardMediatorshow di effect", false);
				SendNotification("LuckBoxMediatorsetbtnboxenable", true);
				SendNotification("LuckBoxMediatorsetbtnduihuanhuafeialpha", true);
                SendNotification("ChallengTaskMediatorsettaskbarenable", true);
			}
			// The wall count is updated on both paths, after the draw is applied.
			_gproxy.Count = Convert.ToInt32(array[2]);
			SendNotification("DeskMediatorupdate num");
		}

		/// <summary>
		/// Fields: [0] seat, [2] action index, [3] "1" when the local player may discard, [4]–[8]
		/// action flags, [13] related card IDs, two characters each. The field count decides which
		/// branch parses the message.
		/// </summary>
		public override void Func_CardEvent(string msg)
		{
			_canUpdateCards = true;
			SendNotification("SetBankerMediatorhide");
			_gproxy.Func_Timer(msg);
			string[] array = msg.Split(',');
			GAPlayerSite gAPlayerSite = ((array[0].Equals("0")) ? GAPlayerSite.MySite : GAPlayerSite.Opposite);
			SendNotification("DeskPlayerInfoMediatorshow ting");
			if (gAPlayerSite == GAPlayerSite.MySite)
			{
				if (array.Length > 3 && array[3] == "1")
				{
					_gproxy.IsCanPlayCard = true;
				}
				else
				{
					_gproxy.IsCanPlayCard = false;
				}
				_gproxy.IsMyTurn = true;
				SendNotification("LuckBoxMediatorsetbtnboxenable", false);
				SendNotification("LuckBoxMediatorsetbtnduihuanhuafeialpha", false);
                SendNotification("ChallengTaskMediatorsettaskbarenable", false);
				SendNotification("HelpMediatorHide");
				// Under auto-play, an offer with flag 4 or 5 set has flags 4, 5, 7 and 8 cleared.
				// This changes only the split array that ActionList and DealAutoPlay read;
				// CardEventMsg keeps the original text.
				if (_gproxy.AutoPlayState)
				{
					if (array.Length > 8 && (array[4].Equals("1") || array[5].Equals("1")))
					{
						array[4] = "0";
						array[5] = "0";
						array[7] = "0";
						array[8] = "0";
					}
				}
			}
			else
			{
				_gproxy.IsCanPlayCard = false;
				_gproxy.IsMyTurn = false;
			}
			_gproxy.ActionIndex = array[2];
			_gproxy.CardEventMsg = msg;
			// The same list is reused and cleared, but ActionList replaces it again in every
			// branch that parses actions.
			if (actions == null)
			{
				actions = new List<GASendPlayActionType>();
			}
			else
			{
				actions.Clear();
			}
			// The length test comes first, so field 3 is read only when it exists.
			if (array.Length == 3 || array[3].Equals("1"))
			{
				SendNotification("DeskMediatorupdate index", gAPlayerSite);
				SendNotification("DeskPlayerInfoMediatorupdate index", gAPlayerSite);
			}
			// With 13 fields, OtherCurCard is not rebuilt and keeps the previous event's contents,
			// which the Hu check below then reads.
			if (array.Length == 13)
			{
                string text=_gproxy.PlayerModels[GAPlayerSite.MySite].CurCardID;
				actions = ActionList(array);
				SendNotification("HandCardMediatorupdate my action", actions);
				SendPlayGetCardEffect(array[3], array);
			}
			else
			{
				if (array.Length > 3)
				{
					if (array.Length == 15)
					{
						// A field longer than two characters is cut into two-character IDs; for
						// example "1123" becomes "11" and "23". A two-character field is stored
						// whole.
						if (array[13].Length > 2)
						{
							_gproxy.OtherCurCard.Clear();
							for (int i = 0; i < array[13].Length / 2; i++)
							{
								string item = array[13].Substring(i * 2, 2);
								_gproxy.OtherCurCard.Add(item);
							}
							actions = ActionList(array);
							SendNotification("HandCardMediatorupdate my action", actions);
							SendPlayGetCardEffect(array[3], array);
						}
						else
						{
							_gproxy.OtherCurCard.Clear();
							_gproxy.OtherCurCard.Add(array[13]);
							actions = ActionList(array);
							SendNotification("HandCardMediatorupdate my action", actions);
							SendPlayGetCardEffect(array[3], array);
						}
					}
					else if (array[13].Length > 2)
					{
						_gproxy.OtherCurCard.Clear();
						for (int j = 0; j < array[13].Length / 2; j++)
						{
							string item2 = array[13].Substring(j * 2, 2);
							_gproxy.OtherCurCard.Add(item2);
						}
						actions = ActionList(array);
						SendNotification("HandCardMediatorupdate my action", actions);
						SendPlayGetCardEffect(array[3], array);
					}
					else
					{
						_gproxy.OtherCurCard.Clear();
						_gproxy.OtherCurCard.Add(array[13]);
						actions = ActionList(array);
						SendNotification("HandCardMediatorupdate my action", actions);
						SendPlayGetCardEffect(array[3], array);
					}
				}
			}
			// The hu effect is shown only when the card is not the local player's own draw (field
			// 3 not "1") and it matches the last discarded card `_lastID`.
			if (actions.Contains(GASendPlayActionType.Hu))
			{
				_gproxy.JCMD = msg;
				if (!array[3].Equals("1") && _gproxy.OtherCurCard[0].Equals(_lastID))
				{
					_gproxy.Func_ShowHuEffect();
				}
				SendNotification("GameMenuMediatorshow sihu alert", false);
			}
			DealAutoPlay(array);
		}

		public override void Func_Settlement(string msg)
		{
			// Scores for seats 0 and 1 (fields 2 and 3) and gang scores (fields 4 and 5) are each
			// padded with "0" into four slots, one per seat position.
			string[] array = msg.Split(';');
			_gproxy.Scores.Clear();
			_gproxy.Scores.Add(array[2]);
			_gproxy.Scores.Add("0");
			_gproxy.Scores.Add(array[3]);
			_gproxy.Scores.Add("0");
			_gproxy.GangScores.Clear();
			_gproxy.GangScores.Add(array[4]);
			_gproxy.GangScores.Add("0");
			_gproxy.GangScores.Add(array[5]);
			_gproxy.GangScores.Add("0");
			_gproxy.CurInfo.Cards = array[6];
			// Field 9 holds alternating name,value pairs; for example "a,2,b,3" gives two fan
			// entries, and an odd trailing item is ignored.
			string[] array2 = array[9].Split(',');
			_gproxy.Fans.Clear();
			for (int i = 0; i < array2.Length / 2; i++)
			{
				_gproxy.Fans.Add(array2[i * 2], array2[i * 2 + 1]);
			}
			// WinSite comes from the CurInfo built by Func_CardShape. Gang counts and bankruptcy
			// data are read only when those optional fields are present.
			if (_gproxy.CurInfo.WinSite != -1)
			{
				_gproxy.MingGang.Clear();
				_gproxy.AnGang.Clear();
				if (array.Length > 10)
				{
					_gproxy.Func_SetGangCount(array[10], "00", array[11], "00");
				}
				else
				{
					_gproxy.Func_SetGangCount("00", "00", "00", "00");
				}
				if (array.Length > 13)
				{
					_gproxy.CurInfo.Func_InitBankruptcyInfo(array[12], "0", array[13], "0");
				}
			}
			SendNotification("InterestingMediatorBouncePage");
			SendNotification("HandCardMediatorhide button");
			SendNotification("HandCardMediatorshow auto cancel", false);
			SendNotification("GameMenuMediatorhide left button");
			SendNotification("GameMenuMediatorhide info");
			SendNotification("DeskPlayerInfoMediatorhide info");
			SendNotification("DeskPlayerInfoMediatorcan click", false);
			SendNotification("GameMenuMediatorautomatic play", false);
			SendNotification("GameMenuMediatorshow sihu alert", false);
			SendNotification("HandCardMediatorset ting star effect", false);
			SendNotification("PlayerCareMediatorhide card");
			// Winner "-1" is a drawn game: effects are hidden and LiuJu runs after 2 seconds.
			if (array[0].Equals("-1"))
			{
				SendNotification("SettlementMediatorshow liu ju");
				_gproxy.Func_HideRedEffect();
				_gproxy.Func_HideHuEffect();
				CoroutineManager.Instance.Play(2f, LiuJu);
			}
			else
			{
				// Server seat "1" is rewritten to 2 before the cast, as in Func_CardShape.
				winsite = (GAPlayerSite)((array[0].Equals("1") ? 2 : Convert.ToInt32(array[0])));
				// The lightning effect plays at once, and the loser's discard animation stops,
				// only when there is a loser and field 7 equals the last discarded card. A
				// self-drawn win (losesite -1) starts the lightning after 1 second.
				bool flag = _lastID.Equals(array[7]);
				if (losesite != -1 && flag)
				{
					_gproxy.Func_ShowLightningEffect(winsite == GAPlayerSite.MySite);
					Main.instance.StartCoroutine(_gproxy.PlayerModels[(GAPlayerSite)losesite].Func_StopCurPlayCard());
					CoroutineManager.Instance.Play(0f, StartLightning);
				}
				else if (losesite == -1)
				{
					CoroutineManager.Instance.Play(1f, StartLightning);
				}
				else
				{
					CoroutineManager.Instance.Play(0f, StartLightning);
				}
			}
			// These flags are reset on every path, so no further play input is accepted until the
			// next deal.
			_gproxy.SettlementPlaying = true;
			_gproxy.TingAutoPlay = false;
			_gproxy.IsMyTurn = false;
			_gproxy.IsCanPlayCard = false;
		}

		/// <summary>
		/// Fields: [0] winner, [1] loser, [2] passed to GAGameInfo, [3] the local hand, [4] the
		/// opponent's hand. The whole array is kept in `_huHandcards` for HuAction.
		/// </summary>
		public override void Func_CardShape(string msg)
		{
			string[] array = msg.Split(';');
			string[] array2 = array[3].Split(',');
			_gproxy.PlayerModels[GAPlayerSite.MySite].HandCards = array2;
			// A count of 3n+2 marks the last card as drawn, as in Func_UpdateCards.
			if (array2.Length % 3 == 2)
			{
				_gproxy.PlayerModels[GAPlayerSite.MySite].Func_GetCard();
			}
			SendNotification("HandCardMediatorupdate card");
			string[] value = array[4].Split(',');
			int winSite = (array[0].Equals("1") ? 2 : Convert.ToInt32(array[0]));
			losesite = (array[1].Equals("1") ? 2 : Convert.ToInt32(array[1]));
			GAGameInfo curInfo = new GAGameInfo(winSite, losesite, array[2]);
			_gproxy.CurInfo = curInfo;
			_huHandcards = array;
			SendNotification("DeskPlayerInfoMediatorhide info");
			SendNotification("HandCardMediatorhidecancleting");
		}

		public override void HuAction(int winsite)
		{
			SendNotification("HandCardMediatorhide");
			// Both hands are revealed from the fields that Func_CardShape kept.
			string[] array = _huHandcards[3].Split(',');
			string[] array2 = _huHandcards[4].Split(',');
			_gproxy.PlayerModels[GAPlayerSite.MySite].Func_UpdateCards();
			_gproxy.PlayerModels[GAPlayerSite.Opposite].ShowCards(array2);
			_gproxy.PlayerModels[GAPlayerSite.MySite].ShowCards(array);
			
			// Winsite 4 makes both sides play HuPai(4). Their actionFinish callbacks are cleared
			// first, and WaitForTime follows after 6 seconds. Winsite -1 only reveals the hands.
			if (winsite == 4)
			{
				_gproxy.PlayerModels[GAPlayerSite.MySite].actionFinish = null;
				_gproxy.PlayerModels[GAPlayerSite.MySite].HuPai(4);
				_gproxy.PlayerModels[GAPlayerSite.Opposite].actionFinish = null;
				_gproxy.PlayerModels[GAPlayerSite.Opposite].HuPai(4);
				CoroutineManager.Instance.Play(6f, WaitForTime);
			}
			else if (winsite != -1)
			{
				// A self-drawn win shows the zimo effect and delays DoMyself by 1 second; a win on
				// a discard calls it at once.
				if (losesite == -1)
				{
					SendNotification("HandCardMediatorshow zimo effect");
					CoroutineManager.Instance.Play(1f, DoMyself);
				}
				else
				{
					DoMyself();
				}
			}
		}

		public override void ShowDesk()
		{
			base.ShowDesk();
			SendNotification("DeskPlayerInfoMediatorshow two people");
		}

		public override void Func_DealCards(string msg)
		{
			// The two-player wall size is set before the base deal, so the base code starts from
			// that count.
			_gproxy.Count = Constant.MAX_TWO_MJ_COUNT;
			base.Func_DealCards(msg);
			char c = msg[0];
			if (c.Equals('1'))
			{
				SendNotification("GameMenuMediatorshow funny");
			}
			SendNotification("GameMenuMediatorshow info");
		}

		/// <summary>
		/// Rebuilds a game in progress from one snapshot message. The position and banker strings
		/// are rebuilt in the forms that InitPositionTwo and InitBankerTwo parse. For fields a..g
		/// the position string is "0a,b,c,d,e,f,g,".
		/// </summary>
		public override void InitGame(string msg)
		{
			_initCardCount = 0;
			string[] array = msg.Split(';');
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append("0");
			for (int i = 2; i < 9; i++)
			{
				stringBuilder.Append(array[i]);
				stringBuilder.Append(",");
			}
			_gproxy.Func_InitPositionTwo(stringBuilder.ToString());
			StringBuilder stringBuilder2 = new StringBuilder();
			stringBuilder2.Append("1");
			stringBuilder2.Append(array[7] + ",");
			stringBuilder2.Append(array[8] + ",");
			GABankerProxy gABankerProxy = Facade.RetrieveProxy("BankerProxy") as GABankerProxy;
			gABankerProxy.Func_InitBankerTwo(stringBuilder2.ToString());
			gABankerProxy.SelectState.Clear();
			string[] array2 = array[6].Split(',');
			gABankerProxy.Func_AddSelectState(GAPlayerSite.MySite, array2[0]);
			gABankerProxy.Func_AddSelectState(GAPlayerSite.Opposite, array2[1]);
			StringBuilder stringBuilder3 = new StringBuilder();
			stringBuilder3.Append(array[9] + ";");
			stringBuilder3.Append(array[10] + ";");
			int num = Convert.ToInt32(array[11]);
			int num2 = Convert.ToInt32(array[12]);
			// Position 0 is the local player and 1–3 the opponent; any other value leaves
			// `_lastSite` unchanged.
			_lastCardPosition = num2;
			if (num2 >= 0 && num2 <= 3)
			{
				_lastSite = ((num2 == 0) ? GAPlayerSite.MySite : GAPlayerSite.Opposite);
			}
			GAPlayerSite gAPlayerSite = _gproxy.BankerPositiion;
			// Both fields 9 and 10 being "0" means there is no hand to restore, so only the turn
			// index and menus are set.
			if (!(array[9].Equals("0") && array[10].Equals("0")))
			{
				_gproxy.Count = num;
				SendNotification("DeskMediatorupdate num");
				// Each player's field is "hand_melds_discards". Melds are separated by '-', and
				// "0" means none. For the opponent, the hand part is a count, not a list of IDs.
				string[] array3 = array[13].Split('_');
				stringBuilder3.Append(array3[0] + ";");
				int num3 = array3[0].Split(',').Length;
				// The side holding 3n+2 cards is the one whose turn it is. The opponent is checked
				// second, so it takes the turn if both match.
				if (num3 % 3 == 2)
				{
					gAPlayerSite = GAPlayerSite.MySite;
				}
				if (!array3[1].Equals("0"))
				{
					string[] array4 = array3[1].Split('-');
					_gproxy.PlayerModels[GAPlayerSite.MySite].DownCards.Clear();
					for (int j = 0; j < array4.Length; j++)
					{
						GAShowCardInfo showCardInfo = GAShowCardInfo.GetShowCardInfo(array4[j], GAPlayerSite.MySite);
						_gproxy.PlayerModels[GAPlayerSite.MySite].DownCards.Add(showCardInfo);
					}
				}
				if (!array3[2].Equals("0"))
				{
					// `_initCardCount` counts the discard restorations started with
					// InitCardComplete. `_lastID` is the last discard of the side that played
					// last.
					_initCardCount++;
					if (_lastSite == GAPlayerSite.MySite)
					{
						List<string> list = new List<string>(array3[2].Split(','));
						_lastID = list[list.Count - 1];
					}
					_gproxy.PlayerModels[GAPlayerSite.MySite].Func_Restitution(array3[2], InitCardComplete);
				}
				string[] array5 = array[14].Split('_');
				num3 = Convert.ToInt32(array5[0]);
				if (num3 % 3 == 2)
				{
					gAPlayerSite = GAPlayerSite.Opposite;
				}
				stringBuilder3.Append(array5[0]);
				if (!array5[1].Equals("0"))
				{
					string[] array6 = array5[1].Split('-');
					_gproxy.PlayerModels[GAPlayerSite.Opposite].DownCards.Clear();
					for (int k = 0; k < array6.Length; k++)
					{
						GAShowCardInfo showCardInfo2 = GAShowCardInfo.GetShowCardInfo(array6[k], GAPlayerSite.Opposite);
						_gproxy.PlayerModels[GAPlayerSite.Opposite].DownCards.Add(showCardInfo2);
					}
					_gproxy.PlayerModels[GAPlayerSite.Opposite].Func_UpdateCards();
				}
				if (!array5[2].Equals("0"))
				{
					_initCardCount++;
					if (_lastSite == GAPlayerSite.Opposite)
					{
						List<string> list2 = new List<string>(array5[2].Split(','));
						_lastID = list2[list2.Count - 1];
					}
					_gproxy.PlayerModels[GAPlayerSite.Opposite].Func_Restitution(array5[2], InitCardComplete);
				}
				// The combined string is "[9];[10];local hand;opponent count".
				InitCardDate(stringBuilder3.ToString(), true);
			}
			SendNotification("DeskMediatorupdate index", gAPlayerSite);
			SendNotification("DeskPlayerInfoMediatorupdate index", gAPlayerSite);
			SendNotification("GameMenuMediatorshow");
			SendNotification("GameMenuMediatorshow info");
			// When no discard restoration was started, UnLockRecoverGame is started here directly.
			if (_initCardCount == 0)
			{
				Main.instance.StartCoroutine(UnLockRecoverGame());
			}
			SendNotification("openluckybox", LuckyType.Open);
			SendNotification("LuckBoxMediatorsetduihuafeipopactive", true);
		}

		/// <summary>
		/// list[0] uses the Func_CardShape format and list[1] the Func_Settlement format. Here gang
		/// counts are always zero and bankruptcy fields 12 and 13 are read unconditionally.
		/// </summary>
		public override void InitGameEnd(List<string> list)
		{
			string[] array = list[0].Split(';');
			string[] card = array[3].Split(',');
			string[] curCard = array[4].Split(',');
			int winSite = (array[0].Equals("1") ? Convert.ToInt32("2") : Convert.ToInt32(array[0]));
			losesite = (array[1].Equals("1") ? Convert.ToInt32("2") : Convert.ToInt32(array[1]));
			GAGameInfo curInfo = new GAGameInfo(winSite, losesite, array[2]);
			_gproxy.CurInfo = curInfo;
			string[] array2 = list[1].Split(';');
			_gproxy.Scores.Clear();
			_gproxy.Scores.Add(array2[2]);
			_gproxy.Scores.Add("0");
			_gproxy.Scores.Add(array2[3]);
			_gproxy.Scores.Add("0");
			_gproxy.GangScores.Clear();
			_gproxy.GangScores.Add(array2[4]);
			_gproxy.GangScores.Add("0");
			_gproxy.GangScores.Add(array2[5]);
			_gproxy.GangScores.Add("0");
			_gproxy.CurInfo.Cards = array2[6];
			string[] array3 = array2[9].Split(',');
			_gproxy.Fans.Clear();
			for (int i = 0; i < array3.Length / 2; i++)
			{
				_gproxy.Fans.Add(array3[i * 2], array3[i * 2 + 1]);
			}
			if (_gproxy.CurInfo.WinSite != -1)
			{
				_gproxy.MingGang.Clear();
				_gproxy.AnGang.Clear();
				_gproxy.Func_SetGangCount("00", "00", "00", "00");
				_gproxy.CurInfo.Func_InitBankruptcyInfo(array2[12], "0", array2[13], "0");
			}
			SendNotification("SettlementMediatorshow", false);
		}

		public override void IsReady()
		{
			SendNotification("start give cards");
		}

		public override void GameEndInitView()
		{
			base.GameEndInitView();
		}

		public override void Func_Init()
		{
			base.Func_Init();
			SendNotification("GameMenuMediatorshow next exit");
		}

		public override void Func_InterestingPlay(string msg)
		{
			// Seat '1' is rewritten to '2', and subtracting 48 turns the digit character into the
			// site number.
			string text = msg.Substring(1);
			if (msg[0] == '1')
			{
				msg = '2' + text;
			}
			int num = msg[0] - 48;
			int length = text.Length;
			string text2 = text.Substring(0, 3);
			GAPlayerSite key = (GAPlayerSite)num;
			string item = ((_gproxy.Players[key].userSex == 1) ? "0" : "1");
			string item2 = _gproxy.Func_GetSoundNumber(key).ToString();
			string text3 = text.Substring(length - 3);
			// The sound ID is the first three characters, then the speaker's sound number, then
			// the last three. For example "123456" with sound number 1 gives 1231456. The text
			// needs at least three characters, and the result must parse as a uint.
			string text4 = text2 + item2 + text3;
			GAAudioClipManager.Instance.PlaySoundStart(uint.Parse(text4), false);
			SendNotification("DeskPlayerInfoMediatorshow tip", msg);
		}

		public override void Func_NetWorkDelayNotify(string state)
		{
			base.Func_NetWorkDelayNotify(state);
			// State "2" switches the table back to waiting, shows the player info and back-lobby
			// button, and closes the previous result.
			if (state.Equals("2"))
			{
				SendNotification("GameMenuMediatorshow waiting", true);
				SendNotification("DeskPlayerInfoMediatorshow");
				SendNotification("GameMenuMediatorshow back lobby");
				SendNotification("closepregameresult");
			}
		}

		public override void InitUI()
		{
			base.InitUI();
			SendNotification("ChallengTaskMediatorshow");
			SendNotification("ChallengTaskMediatorsettaskbaranchoroffset", 0f);
			SendNotification("InterestingMediatorset render queue", 3010);
			SendNotification("PlayerCareMediatorset render quene", 2945);
		}

		/// <summary>
		/// Same seat mapping as Func_InitPlayerInfo, but without exception handling and without
		/// PlayPlayerEffect. It calls base.Func_InitPlayerInfo.
		/// </summary>
		public override void Func_ReInitPlayerInfo()
		{
			base.Func_InitPlayerInfo();
			_players.Add(GAPlayerSite.MySite, _curTalbe.GetTableSiteByDSite(0).m_player);
			_players.Add(GAPlayerSite.Opposite, _curTalbe.GetTableSiteByDSite(1).m_player);
			_gproxy.Func_SetSoundNumber(GAPlayerSite.Opposite, _curTalbe.GetTableSiteByDSite(1).m_player.userSex);
		}

		protected override IEnumerator WaitForPlay(int rightCount, int oppoCount, int leftCount)
		{
			// The message is shown only after the base deal coroutine has finished.
			yield return base.WaitForPlay(rightCount, oppoCount, leftCount);
			ShowDealAutoMessage();
		}

		protected virtual void ShowDealAutoMessage()
		{
			// The service-fee alert uses the fee from GameClient and clears Taifei, so it is shown
			// once per time the flag is set.
			if (_gproxy.Taifei)
			{
				int gameTaiFei = RenvoVio.BaseCom.GameClient.GetGameTaiFei();
				string text = gameTaiFei.ToString();
				string info = "本局服务费  [D9D919]" + text + "[-]  快乐豆";
				SendNotification("deal auto tween alert", new GAAlertTweenInfo(info, 2f, MsgType.Nomal));
				_gproxy.Taifei = false;
			}
			// The banker-streak notice is shown only when the banker position is 0, the banker
			// count is positive and the player is waiting to leave.
			if (_gproxy.BankerPositiion == 0 && _gproxy.BankerCount > 0 && _gproxy.WaitForOut)
			{
				SendNotification("deal auto tween alert", new GAAlertTweenInfo("您已连庄，无法退出游戏。", 2f, MsgType.Nomal));
			}
		}

		public override void Func_UsedProps(int siteFrom, int siteTo, int type, int count)
		{
			GADeskPlayerInfoMediator obj = Facade.RetrieveMediator("DeskPlayerInfoMediator") as GADeskPlayerInfoMediator;
			List<Transform> friendCardsPosition = obj.ViewComponent.FriendCardsPosition;
			SendNotification("PlayerCareMediatorset effect position", friendCardsPosition);
			// Seat 1 is remapped to 2 for both ends of the prop effect, matching the site
			// numbering used elsewhere in this class.
			int site = ((siteTo != 1) ? siteTo : 2);
			int siteFrom2 = ((siteFrom != 1) ? siteFrom : 2);
			GAPropVo info = new GAPropVo(siteFrom2, site, type, count, true);
			SendNotification("PlayerCareMediatorshow prop effect", info);
		}
	}
}
