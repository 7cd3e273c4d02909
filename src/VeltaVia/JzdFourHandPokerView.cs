/*
 * Rebuilds the local player's hand in the shared GAPokerManager card list for a four-seat table,
 * then lays the cards out, wires input handlers to them and animates each seat's card count.
 * Func_InitUI must run first: it chooses the four-seat parent, finds the card template, card
 * parent and box, and registers the per-frame update. Func_SendPokerForSelf splits the payload and
 * calls StartSendCard, which prunes and inserts hidden card objects. StartSendCard then starts
 * Func_PlayPokerSelf, which shows one card every 0.03 s and finishes with a refresh from the
 * sorted ids. isSendPokerVar and isSendOverVar mark the deal as running or finished.
 */
using VelneRel;
using PelleVex;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace VeltaVia
{
	public class JzdFourHandPokerView : GAJzdHandPokerBaseView
	{
		public JzdFourHandPokerView(UIAsset asset) : base(asset)
		{
		}

		protected override void Func_InitView()
		{
			base.Func_InitView();
		}

		protected override void Func_InitUI()
		{
			this.baseParentVar = this.fourPeopleVar;
			this._parentPhoneVar = this.baseParentVar.transform.Find("anchorbtm");
			this._parentPhoneVar.gameObject.SetActive(false);
			// Removing before adding keeps a single registration if Func_InitUI runs more than
			// once.
			Main.updateEvent -= new Action(this.Func_HandPokerViewUpdate);
			Main.updateEvent += new Action(this.Func_HandPokerViewUpdate);
			this._parentObjVar = this._parentPhoneVar;
			this._parentPhoneVar.gameObject.SetActive(true);
			this._pokernomalVar = this.commonVar.Find("poker/cardnomal").gameObject;
			this._pokerparVar = this._parentObjVar.Find("mypoker").gameObject;
			this._pokerboxVar = this._parentObjVar.Find("pokerbg").gameObject;
			this._pokerboxVar.SetActive(false);
			this.baseParentVar.gameObject.SetActive(true);
		}

		public override void Func_HandPokerViewUpdate()
		{
			// Fires each frame via Main.updateEvent; a right click only sends the notification
			// while NWhichtalkVar is 0.
			if (Input.GetMouseButtonDown(1) && this.ddzproxyVar.NWhichtalkVar == 0)
			{
				GameFacade.Instance.SendNotification("JzdMenuMediatorSendPokers");
			}
		}

		/// <summary>
		/// Needs at least six entries: 0 is the comma-separated ids in deal order, 1 is the ids to
		/// sort and refresh with, and 2 to 5 are the counts for seats 0 to 3.
		/// </summary>
		public override void Func_SendPokerForSelf(string[] poker)
		{
			string[] array = poker[0].Split(new char[]
			{
				','
			});
			string[] data = poker[1].Split(new char[]
			{
				','
			});
			data = this.Func_arrSort(data);
			this.Func_ClearMyHandPoker();
			this.StartSendCard(array, data);
			for (int i = 1; i < 5; i++)
			{
				Main.instance.StartCoroutine(this.PlayPokerNumBer(i - 1, Convert.ToInt32(poker[i + 1])));
			}
		}

		private IEnumerator PlayPokerNumBer(int site, int num)
		{
			// Counts from 0 up to num inclusive; num 13 gives 14 updates over about 0.42 s.
			for (int i = 0; i <= num; i++)
			{
				this.refreshJzdFivePokerNumVar(site, i);
				yield return new WaitForSeconds(0.03f);
			}
			yield break;
		}

		private void StartSendCard(string[] data0, string[] data1)
		{
			GAPokerManager gapokerManager = GAPokerManager.instance;
			try
			{
				// Drops any card whose numeric name is not found in data0; i-- revisits the index
				// that RemoveAt shifted. A non-numeric name throws, the catch logs it, and the
				// coroutine still starts.
				for (int i = 0; i < gapokerManager.lMyPokerVar.Count; i++)
				{
					string name = gapokerManager.lMyPokerVar[i].name;
					int id = int.Parse(name);
					int num = gapokerManager.Func_GetCardPosi(data0, id);
					if (num < 0)
					{
						UnityEngine.Object.Destroy(gapokerManager.lMyPokerVar[i]);
						gapokerManager.lMyPokerVar.RemoveAt(i);
						i--;
					}
				}
				for (int j = 0; j < data0.Length; j++)
				{
					int num2 = int.Parse(data0[j]);
					if (num2 > 0)
					{
						int num3 = 0;
						int num5 = Math.Min(j, gapokerManager.lMyPokerVar.Count);
						// A card already holding this id is reused in place and only its index is
						// kept.
						for (int k = 0; k < gapokerManager.lMyPokerVar.Count; k++)
						{
							int num4 = int.Parse(gapokerManager.lMyPokerVar[k].name);
							if (num4 == num2)
							{
								num3 = 1;
								num5 = k;
								break;
							}
						}
						if (num3 == 0)
						{
							// Inserting at j, or at the end of a shorter list, keeps the list in the
							// same order as data0; entries of 0 or less are skipped and create no card.
							gapokerManager.lMyPokerVar.Insert(num5, gapokerManager.Func_CreatePokerById(num2, this._pokerparVar.transform, this._pokernomalVar));
						}
						// New and reused cards stay hidden until Func_PlayPokerSelf positions and
						// shows them.
						gapokerManager.lMyPokerVar[num5].gameObject.SetActive(false);
					}
				}
			}
			catch (Exception ex)
			{
				Debug.LogException(ex);
			}
			Main.instance.StartCoroutine(this.Func_PlayPokerSelf(data0, data1));
		}

		public override IEnumerator Func_PlayPokerSelf(string[] data0, string[] data1)
		{
			GAPokerManager gapokerManager = GAPokerManager.instance;
			gapokerManager.isSendOverVar = false;
			gapokerManager.isSendPokerVar = true;
			float iCellwidth = gapokerManager.Func_UpdateCellwidthByPokercount(data0.Length);
			for (int i = 0; i < gapokerManager.lMyPokerVar.Count; i++)
			{
				try
				{
					GameObject item = gapokerManager.lMyPokerVar[i];
					// Centres the row on data0.Length slots; with width 40 and three ids the x
					// values are -40, 0 and 40.
					item.transform.localPosition = new Vector3((float)i * iCellwidth - iCellwidth * (float)data0.Length / 2f + iCellwidth / 2f, 0f, 0f);
					gapokerManager.Func_SetPokerDepth(item, i * 2 + 1);
					gapokerManager.Func_SetPokerColor(item, false);
					// Clearing first leaves each card with exactly one of each handler even if an
					// earlier deal wired it.
					UIEventListener.Get(item).onDragOver = null;
					UIEventListener.Get(item).onPress = null;
					UIEventListener.Get(item).onDragOut = null;
					UIEventListener.Get(item).onDrag = null;
					UIEventListener.Get(item).onPress += new UIEventListener.BoolDelegate(this.Func_Onpress);
					UIEventListener.Get(item).onDragOver += new UIEventListener.VoidDelegate(this.Func_OnDragoverPoker);
					UIEventListener.Get(item).onDragOut += new UIEventListener.VoidDelegate(this.Func_OnDragOutPoker);
					UIEventListener.Get(item).onDrag += new UIEventListener.VectorDelegate(this.Func_OnDragPoker);
					item.SetActive(true);
				}
				catch
				{
				}
				// A failure on one card is ignored so the rest are still shown, one step per wait.
				yield return new WaitForSeconds(0.03f);
			}
			yield return new WaitForSeconds(0.03f);
			try
			{
				this.Func_ReFreshMypoker(data1);
			}
			catch
			{
			}
			// Both flags are set here even if the refresh above threw.
			gapokerManager.isSendOverVar = true;
			gapokerManager.isSendPokerVar = false;
			yield break;
		}

		public override void Func_SetPokerBox(bool active)
		{
			this._pokerboxVar.SetActive(active);
		}

		public override void Func_SetPokerUpByTips(string id)
		{
			GAPokerManager gapokerManager = GAPokerManager.instance;
			int cardid = int.Parse(id);
			string text = string.Empty;
			string selectPokers = gapokerManager.Func_GetSeltPokers();
			// Asks for hint cards from the tip id and the currently selected cards; an empty
			// answer leaves the hand unchanged.
			text = RenvoVio.Client_JzdFour.TableWin.GetNotifyCards(cardid, selectPokers);
			if (!string.IsNullOrEmpty(text))
			{
				// All cards are reset first, so only the hinted ones end up raised to y 25.
				this.Func_ResetAllPokerPositionForSelf();
				string[] array = text.Split(new char[]
				{
					','
				});
				if (gapokerManager.lMyPokerVar != null && gapokerManager.lMyPokerVar.Count > 0)
				{
					for (int i = 0; i < array.Length; i++)
					{
						string a = array[i];
						for (int j = 0; j < gapokerManager.lMyPokerVar.Count; j++)
						{
							string name = gapokerManager.lMyPokerVar[j].name;
							GameObject gameObject = gapokerManager.lMyPokerVar[j];
							if (a == name)
							{
								gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, 25f, gameObject.transform.localPosition.z);
							}
						}
					}
				}
			}
		}

		public override void Func_RefreshMyPoker()
		{
			base.Func_RefreshMyPoker();
		}
	}
}
