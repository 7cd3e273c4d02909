/*
 * Drives the local player's hand of cards: it builds card objects into the shared
 * GAPokerManager.lMyPokerVar list, lays them out in a centred row, and lets the player select
 * cards by pressing and dragging across them. Dealing runs as a coroutine that reveals cards one
 * by one, then renames and flips them to a second, reversed id list. Func_UpdateMypokers polls the
 * manager's isSendOverVar and isSendPokerVar flags so a rebuild waits for a running deal to
 * finish. The press and drag handlers share the press flag, pressed card and drag vectors, and a
 * release raises or lowers the highlighted cards. Func_InitView must run first, since it resolves
 * the proxy and the parents every other method uses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PelleVex;
using System;
using System.Linq;

namespace VelneRel
{
	public class GADdzHandPokerView : GAViewLocalBase
	{
		/// <summary>
		/// Set in Func_InitView; supplies the NWhichtalk, IsEmptyDesk and IsShowDipai values read
		/// here.
		/// </summary>
		GADdzDeskProxy ddzproxyvar;

		Transform _parentObjvar;
		Transform _parentPhonevar;
		Transform _parentPcvar;
		/// <summary>
		/// Called during the deal with the 1-based count of cards shown so far. If it is
		/// unassigned, the call throws inside the try, so that card stays hidden until
		/// Func_ReFreshMypoker activates every card.
		/// </summary>
		public Action<int> refreshPokerNum;

		private GameObject _pokernomalvar;
		private GameObject _pokerparvar;
		private GameObject _pokerboxvar;

		public Transform threePeoplevar;
		public Transform fouPeoplevar;
		public Transform fivePeoplevar;
		public Transform baseParentvar;
		public Transform commonvar;

		/// <summary>
		/// Drag state: isPressPoker is true while a card is held, pressGo is the card pressed,
		/// curvector is the latest non-zero drag delta, and startvector is the direction the drag
		/// is compared against.
		/// </summary>
		bool isPressPoker = false;
		GameObject pressGo;
		Vector2 curvector = Vector2.zero;
		Vector2 startvector = Vector2.zero;

		public GADdzHandPokerView (UIAsset asset) : base(asset)
		{
		}

		protected override void Func_InitView ()
		{
			base.Func_InitView ();

			this.ddzproxyvar = PelleVex.GameFacade.Instance.RetrieveProxy("DdzDeskProxy") as GADdzDeskProxy;
            threePeoplevar = this._view.transform.Find("ThreePeople");
            fouPeoplevar = this._view.transform.Find("FourPeople");
            fivePeoplevar = this._view.transform.Find("FivePeople");
            commonvar = this._view.transform.Find("common");
			// All three seat layouts are hidden, then only the three-player one is reactivated as
			// the base parent.
			threePeoplevar.gameObject.SetActive(false);
			fouPeoplevar.gameObject.SetActive(false);
			fivePeoplevar.gameObject.SetActive(false);

			baseParentvar = threePeoplevar;
			baseParentvar.gameObject.SetActive(true);
			_parentPhonevar = baseParentvar.transform.Find("anchorbtm");
			_parentPcvar = baseParentvar.transform.Find("anchorbtmpc");
			// Both anchors are hidden, then the PC anchor alone is shown and becomes the parent
			// for the hand.
			_parentPhonevar.gameObject.SetActive (false);
			_parentPcvar.gameObject.SetActive (false);
			_parentObjvar = _parentPcvar;
			_parentPcvar.gameObject.SetActive (true);
			// Removing before adding keeps the handler subscribed once if the view is initialised
			// again. Removing an absent delegate does nothing.
			Main.updateEvent -= this.Func_HandPokerViewUpdate;
			Main.updateEvent += this.Func_HandPokerViewUpdate;
			
			// Template that Func_CreatePokerById clones for each card.
			_pokernomalvar = commonvar.Find("poker/cardnomal").gameObject;

			_pokerparvar = _parentObjvar.Find ("mypoker").gameObject;
			_pokerboxvar = (_parentObjvar.Find("pokerbg").gameObject);
			_pokerboxvar.SetActive (false);
		}

		public Transform Func_GetSceneTransform ()
		{
			if (this._view != null) {
				return this._view.transform;
			}

			return null;
		}

		void Func_HandPokerViewUpdate ()
		{
			// A right-button click (button 1) sends the play request only while NWhichtalk is 0.
			if (Input.GetMouseButtonDown (1) && ddzproxyvar.NWhichtalk == 0) {
				PelleVex.GameFacade.Instance.SendNotification ("DdzMenuMediatorSendPokers");	
			}
		}

		public void Func_SetPokerBox (bool active)
		{
			this._pokerboxvar.SetActive (active);
		}

		public void Func_SendPokerForSelf (string[] poker)
		{
			// poker[0] holds the ids used for the dealing animation, and poker[1] holds the final
			// ids. Both are comma-separated, and the final list is reversed.
			string[] dealPokers = poker [0].Split (',');
			string[] myPokers = poker [1].Split (',');
			myPokers = Func_arrSort (myPokers);

			// The bottom cards on show and the old hand are cleared before the deal starts. The
			// coroutine then runs on Main.instance rather than on this view.
			PelleVex.GameFacade.Instance.SendNotification ("DdzPokerMediatorcleardipai");
			Func_ClearMyHandPoker ();

			Main.instance.StartCoroutine (Func_PlayPokerSelf (dealPokers, myPokers));
		}

		/// <summary>
		/// Returns a new reversed copy, or null for null or empty input. For example,
		/// ["3","17","40"] becomes ["40","17","3"].
		/// </summary>
		string[] Func_arrSort (string[] arr)
		{
			if (arr == null || arr.Length == 0)
			{
				return null;
			}
			int len = arr.Length;
			string[] targetArr = new string[len];
			// Reversed Order by index
			int num = 0;
			for (int i = len - 1; i >= 0; i--)
			{
				targetArr[num] = arr[i];
				num++;
			}

			return targetArr;
		}

		IEnumerator Func_PlayPokerSelf (string[] data0, string[] data1)
		{
			GAPokerManager instance = GAPokerManager.instance;
			
			// These flags mark a deal in progress. Func_UpdateMypokers waits while they read "not
			// over, sending".
			instance.isSendOverVar = false;
			instance.isSendPokerVar = true;
			
			// The returned value is used only as the horizontal spacing between cards below.
			float delayTime = instance.Func_UpdateCellwidthByPokercount (data0.Length);
			
			// On an empty desk the sound is stopped and both flags are reset, so a waiting rebuild
			// can go ahead.
			if ((this.ddzproxyvar).IsEmptyDesk) {
				GADdzSoundHelper.instance.Func_StopEffectSound ("07");
				instance.isSendOverVar = true;
				instance.isSendPokerVar = false;
				yield break;
			}
			
			try {
				for (int j = 0; j < data0.Length; j++) {
					int num2 = int.Parse (data0 [j]);
					// Only ids from 1 to 54 are created. A parse failure ends the loop, and the
					// cards already added are kept.
					if (num2 > 0 && num2 < 55) {
						instance.lMyPokerVar.Add (instance.Func_CreatePokerById (num2, (this)._pokerparvar.transform, (this)._pokernomalvar));
						
						// The card just added is hidden until the layout loop below shows it.
						instance.lMyPokerVar[instance.lMyPokerVar.Count - 1].gameObject.SetActive(false);
					}
				}
				
			} catch {
			}
			
			for (int i=0; i < instance.lMyPokerVar.Count; i++)
			{
				try {
					GameObject itemgo = instance.lMyPokerVar[i];
					
					// x = w*i - w*n/2 + w/2 centres the row. With w=40 and n=17, card 0 sits at
					// -320 and card 16 at 320.
					itemgo.transform.localPosition = new Vector3 (delayTime * i - delayTime * data0.Length / 2 + delayTime/2, 0, 0);
					// Depths 1, 3, 5 and so on place each card above the one to its left.
					instance.Func_SetPokerDepth(itemgo, i * 2 + 1);
					instance.Func_SetPokerColor (itemgo, false);
					// Handlers are cleared before they are added, so each one is attached once per
					// card.
					UIEventListener.Get (itemgo).onDragOver = null;
					UIEventListener.Get (itemgo).onPress = null;
					
					UIEventListener.Get (itemgo).onDragOut = null;
					UIEventListener.Get (itemgo).onDrag = null;
					
					UIEventListener.Get (itemgo).onPress += Func_Onpress;
					UIEventListener.Get (itemgo).onDragOver += Func_OnDragoverPoker;
					UIEventListener.Get (itemgo).onDragOut += Func_OnDragOutPoker;
					UIEventListener.Get (itemgo).onDrag += Func_OnDragPoker;
					
					this.refreshPokerNum(i+1);
					itemgo.SetActive(true);
				} catch {
				}
				// The 0.03-second pause per card makes the hand appear one card at a time.
				yield return new WaitForSeconds(0.03f);
			}
			
			yield return new WaitForSeconds (0.03f);
			try {
				// Renames and flips the cards to the final ids. Any exception is swallowed, so a
				// partial relabel can remain.
				this.Func_ReFreshMypoker (data1);
				
			} catch {}
			
			if (!this.ddzproxyvar.IsShowDipai)
			{
				PelleVex.GameFacade.Instance.SendNotification ("DdzPokerMediatorshowdipaiback");
			}
			instance.isSendOverVar = true;
			instance.isSendPokerVar = false;
			yield break;
		}

		/// <summary>
		/// Flips each card from -180 to 0 degrees of Y rotation over 0.3 seconds, names it data[i],
		/// updates its face, and re-centres it using data.Length. data needs at least as many
		/// entries as the list. The card names hold the ids that other methods parse and match.
		/// </summary>
		void Func_ReFreshMypoker (string[] data)
		{
			if (ddzproxyvar.IsEmptyDesk) {
				this.Func_ClearMyHandPoker ();
				return;
			}
			GAPokerManager instance = GAPokerManager.instance;
			float num = instance.Func_UpdateCellwidthByPokercount (data.Length);
			for (int i = 0; i < instance.lMyPokerVar.Count; i++)
			{
				
				GameObject gameObject = instance.lMyPokerVar [i];
				
				gameObject.SetActive(true);
				
				gameObject.transform.localRotation = Quaternion.Euler (new Vector3 (0, -180, 0));
				TweenRotation.Begin (gameObject, 0.3f, Quaternion.Euler (Vector3.zero));
				
				gameObject.name = data [i];
				int num3 = int.Parse (gameObject.name);
				instance.Func_UpdatePokerById (gameObject, num3);
				gameObject.transform.localPosition = new Vector3 (num * i - num * data.Length / 2+ num / 2, 0);
				instance.Func_SetPokerColor (gameObject, false);
			}
		}

		/// <summary>
		/// A press records the card and highlights it. On release, each card showing the press icon
		/// is toggled: a raised card drops to y 0, and a lowered one rises to 25 and is counted.
		/// </summary>
		void Func_Onpress (GameObject go, bool ispress)
		{
			isPressPoker = ispress;
			GAPokerManager instance = GAPokerManager.instance;
			if (!ispress) {
				int num = 0;
				for (int n = 0; n < instance.lMyPokerVar.Count; n++) {
					Transform trs = instance.lMyPokerVar [n].transform;
					bool isPressIconShow = instance.Func_IsPokerPressIconShow (trs);
					if (isPressIconShow) {
						if(trs.localPosition.y > 0 ){
                            trs.localPosition =  new Vector3(trs.localPosition.x,0,trs.localPosition.z);
				        }
                        else{
					        trs.localPosition =  new Vector3(trs.localPosition.x,25,trs.localPosition.z);
							num++;
						}
					}
					instance.Func_SetPokerColor (trs.gameObject, false);

				}
				// When exactly one card was raised, as after a single tap, a suggested group is
				// raised from the released card's id.
				if (num == 1) {
					Func_SetPokerUpByTips(go.name);
				}
				pressGo = null;
				curvector = Vector2.zero;
				startvector = Vector2.zero;
                // The menu is told whether the raised cards can be played.
                bool canplay = instance.Func_DidPokerCanSend();
                PelleVex.GameFacade.Instance.SendNotification("DdzMenuMediatorsetbtnchupaialpha",canplay);

			} else {
				pressGo = go;
				instance.Func_SetPokerColor (go, ispress);
			}
		}

		void Func_OnDragoverPoker (GameObject go)
		{
 
			// Drag events count only while a card is held.
			if (!isPressPoker)
				return;

			// Highlights the entered card if it is not the pressed one and the current drag's x
			// sign agrees with the starting one. A zero product counts as agreeing.
			if (pressGo != null && pressGo.name != go.name && curvector.x * startvector.x >= 0) {
				GAPokerManager.instance.Func_SetPokerColor (go, true);

			}

			// The whole range is then recoloured anyway.
			Func_CheckPokerColor (go);
		}

		void Func_OnDragOutPoker (GameObject go)
		{
			if (!isPressPoker)
				return;
			// Leaving the pressed card resets the reference direction to the current one. Leaving
			// another card while the direction is reversed unhighlights that card.
			if (pressGo != null && pressGo.name == go.name) {
				startvector = curvector;
			} 
			else 
			if ((startvector.x * curvector.x) < 0) {
				GAPokerManager.instance.Func_SetPokerColor (go, false);
			}
			
			Func_CheckPokerColor (go);
		}

		void Func_OnDragPoker (GameObject go, Vector2 vector)
		{

			if (!isPressPoker)
				return;
			// Only non-zero horizontal deltas are recorded, and the first one also becomes
			// startvector.
			if (vector.x != 0) {
				curvector = vector;
				if (startvector.x == 0) {
					startvector = curvector;
				}
			}
		}

		/// <summary>
		/// Highlights every card between the pressed card's index and go's index, inclusive, and
		/// clears the rest. For a press at 3 and a current position of 7, cards 3 to 7 are lit. If
		/// pressGo is not in the list, its index is -1, so every card from 0 to go is lit.
		/// </summary>
		void Func_CheckPokerColor (GameObject go)
		{
			GAPokerManager instance = GAPokerManager.instance;
			int startPokerIndex = instance.lMyPokerVar.IndexOf (pressGo);
			int endPokerIndex = instance.lMyPokerVar.IndexOf (go);

			if (endPokerIndex == -1) {
				return;
			}

			int minIndex = (endPokerIndex <= startPokerIndex) ? endPokerIndex : startPokerIndex;
			int maxIndex = (endPokerIndex <= startPokerIndex) ? startPokerIndex : endPokerIndex;
			for (int i = 0; i < instance.lMyPokerVar.Count; i++) {
				if (i < minIndex || i > maxIndex) {
					instance.Func_SetPokerColor (instance.lMyPokerVar [i], false);
				} else {
					instance.Func_SetPokerColor (instance.lMyPokerVar [i], true);
				}
			}
		}

		/// <summary>
		/// Raises every card whose id appears in the comma list and enables the play button for
		/// each match. Ids with no match are ignored, and a non-numeric id throws uncaught from
		/// Convert.ToInt32.
		/// </summary>
		public void Func_UpdateClickPoker (string msg)
		{
			if (!string.IsNullOrEmpty (msg)) {
				GAPokerManager instance = GAPokerManager.instance;
				string[] array = msg.Split (new char[] { ',' });
				for (int i=0; i < array.Length; i++) {
					for (int j=0; j < instance.lMyPokerVar.Count; j++) {
						int num = Convert.ToInt32 (array [i]);
						int num2 = Convert.ToInt32 (instance.lMyPokerVar [j].name);
						if (num == num2) {
                            GAPokerManager.instance.lMyPokerVar[j].transform.localPosition = new Vector3 (instance.lMyPokerVar [j].transform.localPosition.x, 25, instance.lMyPokerVar [j].transform.localPosition.z);
							PelleVex.GameFacade.Instance.SendNotification ("DdzMenuMediatorsetbtnchupaialpha", true);	
							break;
						}
					}
				}
			}
		}

		void Func_SetPokerUpByTips (string id)
		{
			GAPokerManager instance = GAPokerManager.instance;
			int currentID = int.Parse (id);
			string pokerStr = string.Empty;

			// The external TableWin helper picks cards from the current id and the selection. An
			// empty result leaves the cards as they are.
			string SeltPokers = instance.Func_GetSeltPokers ();
			pokerStr = RenvoVio.Client_Ddz.TableWin.GetNotifyCards (currentID, SeltPokers);

			if(!string.IsNullOrEmpty (pokerStr)) {
				// Lowers and unhighlights every card first, which also disables the play button.
				// The loops below then raise each card whose name matches a suggested id.
				Func_ResetAllPokerPositionForSelf ();
				string[] tipIDs = pokerStr.Split (',');
				if (instance.lMyPokerVar != null && instance.lMyPokerVar.Count > 0) {
					foreach (string tipID in tipIDs) {
						for (int i=0; i < instance.lMyPokerVar.Count; i++) {
							string UIName = instance.lMyPokerVar [i].name;
							GameObject goPoker = instance.lMyPokerVar [i];

							if (tipID == UIName) {
                                goPoker.transform.localPosition = new Vector3(goPoker.transform.localPosition.x,25,goPoker.transform.localPosition.z);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns true if any card's name equals id. The loop keeps scanning after a match.
		/// </summary>
		bool Func_GetIsSamePokerId (int id)
		{
			bool flag = false;
			if (GAPokerManager.instance.lMyPokerVar != null && GAPokerManager.instance.lMyPokerVar.Count > 0) {
				foreach (GameObject item_poker in GAPokerManager.instance.lMyPokerVar) {
					if (item_poker.name == id.ToString ()) {
						flag = true;
					}
				}
			}
			return flag;
		}

		/// <summary>
		/// The play-disable notification is sent only when the hand is non-empty.
		/// </summary>
		public void Func_ResetAllPokerPositionForSelf ()
		{
			GAPokerManager instance = GAPokerManager.instance;
			if (instance.lMyPokerVar != null && instance.lMyPokerVar.Count > 0) {
				foreach (GameObject goPoker in instance.lMyPokerVar) {
					goPoker.transform.localPosition = new Vector3 (goPoker.transform.localPosition.x, 0, goPoker.transform.localPosition.z);

					instance.Func_SetPokerColor (goPoker, false);
				}
				PelleVex.GameFacade.Instance.SendNotification ("DdzMenuMediatorsetbtnchupaialpha", false);
			}
		}
		/// <summary>
		/// Destroys the listed cards immediately, then any children still under the card parent,
		/// then empties the list. Nothing happens when the list is already empty, including stray
		/// children.
		/// </summary>
		public void Func_ClearMyHandPoker ()
		{
			if (GAPokerManager.instance.lMyPokerVar != null && GAPokerManager.instance.lMyPokerVar.Count > 0) {
				foreach (GameObject item_poker in GAPokerManager.instance.lMyPokerVar) {
					GameObject.DestroyImmediate (item_poker);
				}
				if(_pokerparvar.transform.childCount>0)
				{
					for(int i=_pokerparvar.transform.childCount-1;i>=0;i--)
					{
						GameObject.DestroyImmediate(_pokerparvar.transform.GetChild(i).gameObject);
					}
				}
				GAPokerManager.instance.lMyPokerVar.Clear ();
			}
		}

		/// <summary>
		/// Logs the list names and the parent's children, for comparing the two.
		/// </summary>
		public void Func_PrintMyHandPokers ()
		{
			Debug.Log("PrintMyHandPokers ");
			if (_view == null) {
				return;
			}
			if (GAPokerManager.instance.lMyPokerVar != null && GAPokerManager.instance.lMyPokerVar.Count > 0) {
				Debug.Log("PrintMyHandPokers Count:"+GAPokerManager.instance.lMyPokerVar.Count);
				for (int i =0; i < GAPokerManager.instance.lMyPokerVar.Count; i++) {
					Debug.Log("PrintMyHandPokers lMyPoker:"+GAPokerManager.instance.lMyPokerVar[i].name);
				}
			}
			if(_pokerparvar.transform.childCount>0)
			{
				Debug.Log("_pokerpar Count:"+_pokerparvar.transform.childCount);
				for (int j =0; j < _pokerparvar.transform.childCount; j++) 
				{
					Debug.Log("PrintMyHandPokers _pokerpar:"+_pokerparvar.transform.GetChild(j).gameObject.name);
				}
			}
		}

		/// <summary>
		/// The old hand is destroyed at once, and the rebuild follows in a coroutine.
		/// </summary>
		public void Func_UpdateMypoker (string data)
		{
			if (_view != null) {
				Func_ClearMyHandPoker ();
				Main.instance.StartCoroutine (Func_UpdateMypokers (data));
			}
		}

		IEnumerator Func_UpdateMypokers (string data)
		{
			GAPokerManager instance = GAPokerManager.instance;
			
			if (_view == null) {
				yield break;
			}
			
			// Waits frame by frame while a deal coroutine is still running.
			while (instance.isSendOverVar == false && instance.isSendPokerVar == true) {
				yield return 0;
			}
			
			// The single value "0" stands for an empty hand.
			if (data.Length == 1 && data == "0") {
				this.Func_ClearMyHandPoker ();
			}
			else 
			if (_view != null) {
				
				try {
					string[] array = data.Split (new char[] { ',' });
					// Uses the same reversed order as the deal.
					array = this.Func_arrSort (array);
					
					for (int i = 0; i < array.Length; i++) {
						int num = int.Parse (array [i]);
						if (num > 0 && num < 55) {
							
							instance.lMyPokerVar.Add (instance.Func_CreatePokerById (num, (this)._pokerparvar.transform, (this)._pokernomalvar));
						}
					}
					float num2 = instance.Func_UpdateCellwidthByPokercount (instance.lMyPokerVar.Count);
					
					for (int j = 0; j < instance.lMyPokerVar.Count; j++) {
						
						GameObject gameObject2 = instance.lMyPokerVar [j];
						instance.Func_SetPokerDepth (gameObject2, j * 2 + 1);
						
						
						if (gameObject2.GetComponent<TweenPosition>() != null) {
							GameObject.Destroy(gameObject2.GetComponent<TweenPosition>());
						}
						
						TweenPosition twp = gameObject2.AddComponent<TweenPosition> ();
						
						float moveToCenter = 10.0f;  //移动至中间牌的效果
						// Hands of more than 17 cards use a 0.5 offset instead of 10.
						if(instance.lMyPokerVar.Count > 17){
							moveToCenter = 0.5f;
						}
						
						// The left half, including the middle card, starts shifted left, and the
						// rest starts shifted right. Both then tween to the centred slot over 0.3
						// seconds. With 20 cards, card 10 is in the left half.
						if (j <= instance.lMyPokerVar.Count / 2) {
							twp.from = new Vector3 (num2 * j - num2 * array.Length / 2 + num2 / 2 - moveToCenter, 0);
						} else {
							twp.from = new Vector3 (num2 * j - num2 * array.Length / 2 + num2 / 2 + moveToCenter, 0);
						}
						
						twp.to = new Vector3 (num2 * j - num2 * array.Length / 2 + num2 / 2, 0);
						twp.duration = 0.3f;
						
						instance.Func_SetPokerColor (gameObject2, false);
						instance.Func_ShowDizhuPokerIcon (0, array, j, gameObject2);
						
						UIEventListener.Get (gameObject2).onDragOver = null;
						UIEventListener.Get (gameObject2).onPress = null;
						
						UIEventListener.Get (gameObject2).onDragOut = null;
						UIEventListener.Get (gameObject2).onDrag = null;
						
						UIEventListener.Get (gameObject2).onPress += this.Func_Onpress;
						UIEventListener.Get (gameObject2).onDragOver += this.Func_OnDragoverPoker;
						UIEventListener.Get (gameObject2).onDragOut += this.Func_OnDragOutPoker;
						UIEventListener.Get (gameObject2).onDrag += this.Func_OnDragPoker;
						
					}
					
					// Only a hand of exactly 20 cards runs the insert animation.
					if (instance.lMyPokerVar.Count == 20) {
						Main.instance.StartCoroutine (this.Func_PlayInsertPokerAnmition (array));
					}
				} catch {
				}
			}
			
		}

		/// <summary>
		/// Waits out the 0.3-second layout tween, then lifts the cards named in sDipaiVar to y 50.
		/// After 0.5 seconds, it refreshes the icons and tweens those cards back to 0.
		/// </summary>
		IEnumerator Func_PlayInsertPokerAnmition (string[] id)
		{
			GAPokerManager instance = GAPokerManager.instance;
			yield return new WaitForSeconds (0.3f);
			try {
				for (int i = 0; i < instance.sDipaiVar.Count; i++) {
					for (int j = 0; j < instance.lMyPokerVar.Count; j++) {
						if (instance.lMyPokerVar [j].name == instance.sDipaiVar [i]) {
							instance.lMyPokerVar [j].transform.localPosition = new Vector3 (instance.lMyPokerVar [j].transform.localPosition.x, 50, instance.lMyPokerVar [j].transform.localPosition.z);
						}
					}
				}
			} catch {
			}
			yield return new WaitForSeconds (0.5f);
			
			try {
				for (int i = 0; i < instance.lMyPokerVar.Count; i++) {
					instance.Func_ShowDizhuPokerIcon (0, id, i, instance.lMyPokerVar [i]);	
					
					// The exact comparison holds because y was assigned 50 directly, not tweened.
					if (instance.lMyPokerVar[i].transform.localPosition.y == 50) {
						TweenPosition.Begin (instance.lMyPokerVar [i], 0.5f, 
							new Vector3 (instance.lMyPokerVar [i].transform.localPosition.x, 0, instance.lMyPokerVar [i].transform.localPosition.z));
					}
				}
			} catch {
			}
			yield break;
		}
	}
}
