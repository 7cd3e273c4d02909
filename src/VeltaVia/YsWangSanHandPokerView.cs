/*
 * Manages the local player's hand of cards on the four-player table layout. It finds the hand
 * container and card template, deals a server card list into GAPokerManager.instance.lMyPokerVar,
 * lays the cards out and wires their press and drag handlers, and later reconciles the hand with a
 * new card string. Each overriding method first checks its static XLua DelegateBridge and, when
 * one is set, passes the call to it instead of running the C# body. Dealing runs
 * Func_SendPokerForSelf, then StartSendCard, then the Func_PlayPokerSelf coroutine, which sets
 * isSendPokerVar and isSendOverVar on the shared manager; Func_UpdateMypokers waits on those flags
 * so a refresh does not run during a deal.
 */
using VelneRel;
using PelleVex;
using RenvoVio.Client_Wangsan;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using XLua;

namespace VeltaVia
{
	public class YsWangSanHandPokerView : GAJzdHandPokerBaseView
	{
		/// <summary>
		/// The bridges start null, so the C# bodies run; a bridge set from outside replaces the
		/// body of the method it is named after.
		/// </summary>
		private static DelegateBridge _c__Hotfix0_ctor;
		private static DelegateBridge __Hotfix0_Func_InitView;
		private static DelegateBridge __Hotfix0_Func_InitUI;
		private static DelegateBridge __Hotfix0_Func_HandPokerViewUpdate;
		private static DelegateBridge __Hotfix0_Func_SendPokerForSelf;
		private static DelegateBridge __Hotfix0_PlayPokerNumBer;
		private static DelegateBridge __Hotfix0_StartSendCard;
		private static DelegateBridge __Hotfix0_Func_PlayPokerSelf;
		private static DelegateBridge __Hotfix0_Func_SetPokerBox;
		private static DelegateBridge __Hotfix0_Func_SetPokerUpByTips;
		private static DelegateBridge __Hotfix0_Func_RefreshMyPoker;
		private static DelegateBridge __Hotfix0_Func_UpdateMypokers;

		public YsWangSanHandPokerView(UIAsset asset) : base(asset)
		{
			if (_c__Hotfix0_ctor != null)
			{
				_c__Hotfix0_ctor.__Gen_Delegate_Imp17(this, asset);
			}
		}

		/// <summary>
		/// The BaseFunc_ wrappers let code holding this instance reach the base-class
		/// implementations that the overrides below hide.
		/// </summary>
		public void BaseFunc_InitView()
		{
			base.Func_InitView();
		}

		public void BaseFunc_InitUI()
		{
			base.Func_InitUI();
		}

		public void BaseFunc_HandPokerViewUpdate()
		{
			base.Func_HandPokerViewUpdate();
		}

		public void BaseFunc_SendPokerForSelf(string[] poker)
		{
			base.Func_SendPokerForSelf(poker);
		}

		public IEnumerator BaseFunc_PlayPokerSelf(string[] data0, string[] data1)
		{
			return base.Func_PlayPokerSelf(data0, data1);
		}

		public void BaseFunc_SetPokerBox(bool active)
		{
			base.Func_SetPokerBox(active);
		}

		public void BaseFunc_SetPokerUpByTips(string id)
		{
			base.Func_SetPokerUpByTips(id);
		}

		public void BaseFunc_RefreshMyPoker()
		{
			base.Func_RefreshMyPoker();
		}

		public IEnumerator BaseFunc_UpdateMypokers(string data)
		{
			return base.Func_UpdateMypokers(data);
		}

		protected override void Func_InitView()
		{
			if (__Hotfix0_Func_InitView != null)
			{
				__Hotfix0_Func_InitView.__Gen_Delegate_Imp6(this);
			}
			else
			{
				base.Func_InitView();
			}
		}

		protected override void Func_InitUI()
		{
			if (__Hotfix0_Func_InitUI != null)
			{
				__Hotfix0_Func_InitUI.__Gen_Delegate_Imp6(this);
				return;
			}
			// The four-player root becomes the parent. Its "anchorbtm" child becomes both
			// _parentPhoneVar and the base _parentObjVar, under which "mypoker" and "pokerbg" are
			// looked up.
			base.baseParentVar = base.fourPeopleVar;
			this._parentPhoneVar = base.baseParentVar.transform.Find("anchorbtm");
			this._parentPhoneVar.gameObject.SetActive(false);
			// Removing before adding leaves a single subscription if Func_InitUI runs again, so
			// the update handler is not called twice per frame.
			Main.updateEvent -= new Action(this.Func_HandPokerViewUpdate);
			Main.updateEvent += new Action(this.Func_HandPokerViewUpdate);
			base._parentObjVar = this._parentPhoneVar;
			this._parentPhoneVar.gameObject.SetActive(true);
			this._pokernomalVar = base.commonVar.Find("poker/cardnomal").gameObject;
			this._pokerparVar = base._parentObjVar.Find("mypoker").gameObject;
			this._pokerboxVar = base._parentObjVar.Find("pokerbg").gameObject;
			// The card box starts hidden until Func_SetPokerBox shows it.
			this._pokerboxVar.SetActive(false);
			base.baseParentVar.gameObject.SetActive(true);
		}

		public override void Func_HandPokerViewUpdate()
		{
			if (__Hotfix0_Func_HandPokerViewUpdate != null)
			{
				__Hotfix0_Func_HandPokerViewUpdate.__Gen_Delegate_Imp6(this);
			}
			else if (Input.GetMouseButtonDown(1) && base.ddzproxyVar.NWhichtalkVar == 0)
			{
				GameFacade.Instance.SendNotification("JzdMenuMediatorSendPokers");
			}
		}

		public override void Func_SendPokerForSelf(string[] poker)
		{
			if (__Hotfix0_Func_SendPokerForSelf != null)
			{
				__Hotfix0_Func_SendPokerForSelf.__Gen_Delegate_Imp17(this, poker);
			}
			else
			{
				string[] array = null;
				string[] array2 = null;
				// With three or more entries, entry 1 is the hand and entry 2 is a second list,
				// which gets sorted. With fewer, entry 0 is the hand and the second list stays
				// null. For example, {"a","3,5,7","9,2"} gives the hand 3,5,7 and a sorted second
				// list built from 9 and 2.
				if (poker.Length > 2)
				{
					array = poker[1].Split(new char[]
					{
						','
					});
					array2 = poker[2].Split(new char[]
					{
						','
					});
				}
				else
				{
					array = poker[0].Split(new char[]
					{
						','
					});
				}
				if (array2 != null)
				{
					array2 = base.Func_arrSort(array2);
				}
				// The base hand is cleared before StartSendCard rebuilds the card list.
				base.Func_ClearMyHandPoker();
				this.StartSendCard(array, array2);
			}
		}

		private IEnumerator PlayPokerNumBer(int site, int num)
		{
			if (__Hotfix0_PlayPokerNumBer != null)
			{
				return __Hotfix0_PlayPokerNumBer.__Gen_Delegate_Imp47(this, site, num);
			}
			return this.PlayPokerNumBerRoutine(site, num);
		}

		private IEnumerator PlayPokerNumBerRoutine(int site, int num)
		{
			// The counter runs from 0 to num inclusive, so num = 3 makes four calls (0, 1, 2, 3),
			// one every 0.03 s.
			for (int count = 0; count <= num; count++)
			{
				base.refreshJzdFivePokerNumVar.Invoke(site, count);
				yield return new WaitForSeconds(0.03f);
			}
		}

		private void StartSendCard(string[] data0, string[] data1)
		{
			if (__Hotfix0_StartSendCard != null)
			{
				__Hotfix0_StartSendCard.__Gen_Delegate_Imp19(this, data0, data1);
				return;
			}
			GAPokerManager instance = GAPokerManager.instance;
			try
			{
				// Card objects whose numeric name Func_GetCardPosi cannot find in data0 (a
				// negative result) are destroyed. The i-- stops RemoveAt from making the loop skip
				// the next card.
				for (int i = 0; i < instance.lMyPokerVar.Count; i++)
				{
					string name = instance.lMyPokerVar[i].name;
					int num = int.Parse(name);
					int num2 = instance.Func_GetCardPosi(data0, num);
					if (num2 < 0)
					{
						UnityEngine.Object.Destroy(instance.lMyPokerVar[i]);
						instance.lMyPokerVar.RemoveAt(i);
						i--;
					}
				}
				// Ids of 0 or less are skipped. A missing card is inserted at its index among the
				// positive ids of data0, so the list follows data0's order.
				int num6 = 0;
				for (int j = 0; j < data0.Length; j++)
				{
					int num3 = int.Parse(data0[j]);
					if (num3 > 0)
					{
						int num4 = 0;
						for (int k = 0; k < instance.lMyPokerVar.Count; k++)
						{
							int num5 = int.Parse(instance.lMyPokerVar[k].name);
							if (num5 == num3)
							{
								num4 = 1;
								break;
							}
						}
						if (num4 == 0)
						{
							instance.lMyPokerVar.Insert(num6, instance.Func_CreateYsWangSanPokerById(num3, this._pokerparVar.transform, this._pokernomalVar));
						}
						// Every card is hidden here so the coroutine can reveal them one at a
						// time.
						instance.lMyPokerVar[num6].gameObject.SetActive(false);
						num6++;
					}
				}
			}
			catch
			{
			}
			// The deal coroutine runs on Main.instance, and it starts even if the rebuild above
			// threw part way through.
			Main.instance.StartCoroutine(this.Func_PlayPokerSelf(data0, data1));
		}

		public override IEnumerator Func_PlayPokerSelf(string[] data0, string[] data1)
		{
			if (__Hotfix0_Func_PlayPokerSelf != null)
			{
				return __Hotfix0_Func_PlayPokerSelf.__Gen_Delegate_Imp66(this, data0, data1);
			}
			return this.PlayPokerSelfRoutine(data0, data1);
		}

		private IEnumerator PlayPokerSelfRoutine(string[] data0, string[] data1)
		{
			GAPokerManager instance = GAPokerManager.instance;
			instance.isSendOverVar = false;
			instance.isSendPokerVar = true;
			// The cell width comes from data0's length, so it includes any ids of 0 or less that
			// were skipped.
			float cellWidth = instance.Func_UpdateCellwidthByPokercount(data0.Length);
			for (int i = 0; i < instance.lMyPokerVar.Count; i++)
			{
				try
				{
					GameObject poker = instance.lMyPokerVar[i];
					// This formula centres the row on x = 0. With cellWidth 40 and 5 cards, card 0
					// sits at 0 - 100 + 20 = -80 and card 4 at 160 - 100 + 20 = 80.
					poker.transform.localPosition = new Vector3(cellWidth * i - cellWidth * data0.Length / 2f + cellWidth / 2f, 0f, 0f);
					// Depth 2i+1 gives each card to the right a higher odd depth, so it draws over
					// the card before it.
					instance.Func_SetPokerDepth(poker, i * 2 + 1);
					instance.Func_SetPokerColor(poker, false);
					// Clearing the four handlers before adding them leaves exactly one of each on
					// a reused card object.
					UIEventListener.Get(poker).onDragOver = null;
					UIEventListener.Get(poker).onPress = null;
					UIEventListener.Get(poker).onDragOut = null;
					UIEventListener.Get(poker).onDrag = null;
					UIEventListener.Get(poker).onPress += new UIEventListener.BoolDelegate(this.Func_Onpress);
					UIEventListener.Get(poker).onDragOver += new UIEventListener.VoidDelegate(this.Func_OnDragoverPoker);
					UIEventListener.Get(poker).onDragOut += new UIEventListener.VoidDelegate(this.Func_OnDragOutPoker);
					UIEventListener.Get(poker).onDrag += new UIEventListener.VectorDelegate(this.Func_OnDragPoker);
					poker.SetActive(true);
				}
				catch
				{
				}
				// The wait inside the loop reveals one card every 0.03 s.
				yield return new WaitForSeconds(0.03f);
			}
			yield return new WaitForSeconds(0.03f);
			try
			{
				// The second list is applied after the deal. A failure here is swallowed, so the
				// flags below are still reset.
				this.Func_ReFreshMypoker(data1);
			}
			catch
			{
			}
			// Setting over to true and sending to false releases the wait loop in
			// UpdateMypokersRoutine.
			instance.isSendOverVar = true;
			instance.isSendPokerVar = false;
		}

		public override void Func_SetPokerBox(bool active)
		{
			if (__Hotfix0_Func_SetPokerBox != null)
			{
				__Hotfix0_Func_SetPokerBox.__Gen_Delegate_Imp12(this, active);
			}
			else
			{
				this._pokerboxVar.SetActive(active);
			}
		}

		public override void Func_SetPokerUpByTips(string id)
		{
			if (__Hotfix0_Func_SetPokerUpByTips != null)
			{
				__Hotfix0_Func_SetPokerUpByTips.__Gen_Delegate_Imp17(this, id);
				return;
			}
			GAPokerManager instance = GAPokerManager.instance;
			// int.Parse throws on an id that is not numeric.
			int id2 = int.Parse(id);
			string text = string.Empty;
			string selectCards = instance.Func_GetSeltPokers();
			// The suggested cards come from the tip id and the currently selected cards. An empty
			// result leaves the hand untouched.
			text = TableWin.GetNotifyCards(id2, selectCards);
			if (!string.IsNullOrEmpty(text))
			{
				// Positions are reset first, so only the suggested cards end up raised to y 25.
				base.Func_ResetAllPokerPositionForSelf();
				string[] array = text.Split(new char[]
				{
					','
				});
				if (instance.lMyPokerVar != null && instance.lMyPokerVar.Count > 0)
				{
					for (int i = 0; i < array.Length; i++)
					{
						string text2 = array[i];
						for (int j = 0; j < instance.lMyPokerVar.Count; j++)
						{
							string name = instance.lMyPokerVar[j].name;
							GameObject gameObject = instance.lMyPokerVar[j];
							// Suggestions are matched to card object names by exact string
							// equality.
							if (text2 == name)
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
			if (__Hotfix0_Func_RefreshMyPoker != null)
			{
				__Hotfix0_Func_RefreshMyPoker.__Gen_Delegate_Imp6(this);
			}
			else
			{
				base.Func_RefreshMyPoker();
			}
		}

		public override IEnumerator Func_UpdateMypokers(string data)
		{
			if (__Hotfix0_Func_UpdateMypokers != null)
			{
				return __Hotfix0_Func_UpdateMypokers.__Gen_Delegate_Imp60(this, data);
			}
			return this.UpdateMypokersRoutine(data);
		}

		private IEnumerator UpdateMypokersRoutine(string data)
		{
			// If the view is gone, the coroutine ends before touching the hand.
			if (this._view == null)
			{
				yield break;
			}
			GAPokerManager instance = GAPokerManager.instance;
			// The loop waits one frame at a time while a deal is in progress.
			while (!instance.isSendOverVar && instance.isSendPokerVar)
			{
				yield return 0;
			}
			// The string "0" stands for an empty hand and clears it.
			if (data.Length == 1 && data == "0")
			{
				this.Func_ClearMyHandPoker();
				yield break;
			}
			// The view is checked again because it may have been closed during the wait.
			if (this._view == null)
			{
				yield break;
			}
			try
			{
				// lAddPokersVar collects the ids of cards created in this pass; the count is
				// checked at the end.
				instance.lAddPokersVar.Clear();
				string[] cards = data.Split(new char[]
				{
					','
				});
				cards = this.Func_arrSort(cards);
				for (int i = 0; i < instance.lMyPokerVar.Count; i++)
				{
					// A null entry ends the removal pass early.
					if (instance.lMyPokerVar[i] == null)
					{
						break;
					}
					string name = instance.lMyPokerVar[i].name;
					int cardId = int.Parse(name);
					int position = instance.Func_GetCardPosi(cards, cardId);
					if (position < 0)
					{
						UnityEngine.Object.Destroy(instance.lMyPokerVar[i]);
						instance.lMyPokerVar.RemoveAt(i);
						i--;
					}
				}
				for (int j = 0; j < cards.Length; j++)
				{
					int cardId = int.Parse(cards[j]);
					// Ids below 1 are skipped. New cards are inserted at j, their index in the
					// sorted string, and that index counts skipped ids too.
					if (cardId < 1)
					{
						continue;
					}
					bool found = false;
					for (int k = 0; k < instance.lMyPokerVar.Count; k++)
					{
						if (instance.lMyPokerVar[k] == null)
						{
							break;
						}
						if (int.Parse(instance.lMyPokerVar[k].name) == cardId)
						{
							found = true;
							break;
						}
					}
					if (!found)
					{
						instance.lAddPokersVar.Add(cardId.ToString());
						instance.lMyPokerVar.Insert(j, instance.Func_CreateYsWangSanPokerById(cardId, this._pokerparVar.transform, this._pokernomalVar));
					}
				}
				float cellWidth = instance.Func_UpdateCellwidthByPokercount(instance.lMyPokerVar.Count);
				for (int index = 0; index < instance.lMyPokerVar.Count; index++)
				{
					GameObject poker = instance.lMyPokerVar[index];
					instance.Func_SetPokerColor(poker, false);
					instance.Func_SetPokerDepth(poker, index * 2 + 1);
					if (poker.GetComponent<TweenPosition>() != null)
					{
						UnityEngine.Object.Destroy(poker.GetComponent<TweenPosition>());
					}
					TweenPosition tween = poker.AddComponent<TweenPosition>();
					float offset = 10f;
					// More than 17 cards shrinks the slide-in offset from 10 to 0.5.
					if (instance.lMyPokerVar.Count > 17)
					{
						offset = 0.5f;
					}
					// The target x uses cards.Length, while the cell width above uses the list
					// count.
					float targetX = cellWidth * index - cellWidth * cards.Length / 2f + cellWidth / 2f;
					// Cards up to and including the middle slide in from the left, and the rest
					// from the right, over 0.3 s. With 5 cards, 5 / 2 = 2, so indices 0 to 2 start
					// at targetX - 10 and indices 3 and 4 start at targetX + 10.
					if (index <= instance.lMyPokerVar.Count / 2)
					{
						tween.from = new Vector3(targetX - offset, 0f, 0f);
					}
					else
					{
						tween.from = new Vector3(targetX + offset, 0f, 0f);
					}
					tween.to = new Vector3(targetX, 0f, 0f);
					tween.duration = 0.3f;
					// Func_ShowDizhuPokerIcon is given 0, the sorted card ids and this card's
					// index.
					instance.Func_ShowDizhuPokerIcon(0, cards, index, poker);
					UIEventListener.Get(poker).onDragOver = null;
					UIEventListener.Get(poker).onPress = null;
					UIEventListener.Get(poker).onDragOut = null;
					UIEventListener.Get(poker).onDrag = null;
					UIEventListener.Get(poker).onPress += new UIEventListener.BoolDelegate(this.Func_Onpress);
					UIEventListener.Get(poker).onDragOver += new UIEventListener.VoidDelegate(this.Func_OnDragoverPoker);
					UIEventListener.Get(poker).onDragOut += new UIEventListener.VoidDelegate(this.Func_OnDragOutPoker);
					UIEventListener.Get(poker).onDrag += new UIEventListener.VectorDelegate(this.Func_OnDragPoker);
				}
				// The insert animation plays only when exactly two cards were added.
				if (instance.lAddPokersVar.Count == 2)
				{
					Main.instance.StartCoroutine(this.Func_PlayInsertPokerAnmition());
				}
			}
			catch
			{
			}
		}
	}
}
