/*
 * Manages the local player's hand of card GameObjects in a desk view. It chooses the three-seat
 * layout and the PC anchor, deals cards in from server strings, re-syncs the hand when a new card
 * list arrives, and turns press and drag input into raised or highlighted cards. All card objects
 * live in the shared list GAPokerManager.instance.lMyPokerVar, and each card's GameObject name
 * holds its numeric id, which lookups parse or compare. While Func_PlayPokerSelf deals, it holds
 * the manager's isSendPokerVar and isSendOverVar flags, and Func_UpdateMypokers polls them so it
 * never edits the list mid-deal. Func_InitView must run first, because it fills the proxy and
 * transforms every other member uses.
 */
namespace VeltaVia
{
    using VelneRel;
    using PelleVex;
    using System;
    using System.Collections;
    using UnityEngine;
    using XLua;

    /// <summary>
    /// XLua attributes expose the class to Lua. Func_InitUI and the deal and update coroutines are
    /// virtual, so a derived view can choose another seat layout or anchor.
    /// </summary>
    [Hotfix]
    [LuaCallCSharp]
    public class GAJzdHandPokerBaseView : GAViewLocalBase
    {
        /// <summary>
        /// Desk state read by this view: NWhichtalkVar gates the right-click play, IsEmptyDeskVar
        /// aborts a deal, and IsShowDipaiVar decides the closing notification of a deal.
        /// </summary>
        public GAJzdDeskProxy ddzproxyVar;
        /// <summary>
        /// Called during a deal with the running count of cards shown (1, 2, … up to the hand
        /// size). It is invoked with no null check, so it must be assigned before
        /// Func_PlayPokerSelf runs.
        /// </summary>
        public Action<int> refreshPokerNumVar;
        public Action<int, int> refreshJzdFivePokerNumVar;
        /// <summary>
        /// Template card found under common/poker/cardnomal and handed to Func_CreatePokerById for
        /// every new card.
        /// </summary>
        protected GameObject _pokernomalVar;
        /// <summary>
        /// Parent under the active anchor that new card objects are created beneath.
        /// </summary>
        protected GameObject _pokerparVar;
        /// <summary>
        /// Background box under the active anchor. Hidden at init and toggled only through
        /// Func_SetPokerBox.
        /// </summary>
        protected GameObject _pokerboxVar;
        /// <summary>
        /// The anchor currently in use. Func_InitUI always sets it to the PC anchor, and the card
        /// parent and box are looked up beneath it.
        /// </summary>
        protected Transform _parentObjVar;
        protected Transform _parentPhoneVar;
        protected Transform _parentPcVar;
        protected Transform threePeopleVar;
        protected Transform fivePeopleVar;
        protected Transform fourPeopleVar;
        protected Transform baseParentVar;
        protected Transform commonVar;
        /// <summary>
        /// Card on which the current press began. It anchors the highlight range in
        /// Func_CheckPokerColor and is cleared on release.
        /// </summary>
        private GameObject pressGo;
        /// <summary>
        /// True between press-down and release. The drag handlers ignore events while it is false.
        /// </summary>
        private bool isPressPoker;
        /// <summary>
        /// Latest drag delta with a nonzero x. Comparing its x sign with startvector shows whether
        /// the drag has turned back.
        /// </summary>
        protected Vector2 curvector;
        /// <summary>
        /// First nonzero drag delta of a press. It is rebased to curvector whenever the drag leaves
        /// the pressed card.
        /// </summary>
        protected Vector2 startvector;

        public GAJzdHandPokerBaseView(UIAsset asset) : base(asset)
        {
            this.curvector = Vector2.zero;
            this.startvector = Vector2.zero;
        }

        protected override void Func_InitView()
        {
            base.Func_InitView();
            // The proxy is fetched by its registered name. The "as" cast yields null if the name
            // maps to another type.
            this.ddzproxyVar = GameFacade.Instance.RetrieveProxy("JzdDeskProxy") as GAJzdDeskProxy;
            this.threePeopleVar = base._view.transform.Find("ThreePeople");
            this.fivePeopleVar = base._view.transform.Find("FivePeople");
            this.fourPeopleVar = base._view.transform.Find("FourPeople");
            this.commonVar = base._view.transform.Find("common");
            // All three seat layouts start hidden. Func_InitUI only toggles the anchors inside the
            // one it picks.
            this.threePeopleVar.gameObject.SetActive(false);
            this.fivePeopleVar.gameObject.SetActive(false);
            this.fourPeopleVar.gameObject.SetActive(false);
            this.Func_InitUI();
        }

        protected virtual void Func_InitUI()
        {
            // The base view always uses the three-seat layout. Both anchors are hidden first, then
            // only the PC one is shown.
            this.baseParentVar = this.threePeopleVar;
            this._parentPhoneVar = this.baseParentVar.transform.Find("anchorbtm");
            this._parentPcVar = this.baseParentVar.transform.Find("anchorbtmpc");
            this._parentPhoneVar.gameObject.SetActive(false);
            this._parentPcVar.gameObject.SetActive(false);
            this._parentObjVar = this._parentPcVar;
            this._parentPcVar.gameObject.SetActive(true);
            // Removing before adding keeps the per-frame handler registered once even if
            // Func_InitUI runs again. Removing a delegate that is absent does nothing.
            Main.updateEvent -= new Action(this.Func_HandPokerViewUpdate);
            Main.updateEvent += new Action(this.Func_HandPokerViewUpdate);
            // The template comes from the common node, but the card parent and box are found under
            // _parentObjVar, so they must be looked up after the anchor is chosen.
            this._pokernomalVar = this.commonVar.Find("poker/cardnomal").gameObject;
            this._pokerparVar = this._parentObjVar.Find("mypoker").gameObject;
            this._pokerboxVar = this._parentObjVar.Find("pokerbg").gameObject;
            this._pokerboxVar.SetActive(false);
        }

        public Transform Func_GetSceneTransform()
        {
            if (this._view != null)
            {
                return this._view.transform;
            }
            return null;
        }

        /// <summary>
        /// Runs every frame through Main.updateEvent. A right mouse button press asks the menu to
        /// play the selected cards, but only while the proxy's NWhichtalkVar is 0.
        /// </summary>
        public virtual void Func_HandPokerViewUpdate()
        {
            if (Input.GetMouseButtonDown(1) && (this.ddzproxyVar.NWhichtalkVar == 0))
            {
                GameFacade.Instance.SendNotification("JzdMenuMediatorSendPokers");
            }
        }

        public virtual void Func_SetPokerBox(bool active)
        {
            this._pokerboxVar.SetActive(active);
        }

        /// <summary>
        /// poker[0] is a comma list of the ids to deal and poker[1] a comma list used to re-face
        /// the cards afterwards, so the array needs at least two entries. Because the hand is
        /// cleared before the coroutine starts, the coroutine creates every card anew.
        /// </summary>
        public virtual void Func_SendPokerForSelf(string[] poker)
        {
            string[] array = poker[0].Split(new char[] { ',' });
            string[] strArray2 = poker[1].Split(new char[] { ',' });
            // The second list is reversed, not sorted: "3,5,9" becomes ["9","5","3"].
            strArray2 = this.Func_arrSort(strArray2);
            GameFacade.Instance.SendNotification("JzdPokerMediatorcleardipai");
            this.Func_ClearMyHandPoker();
            Main.instance.StartCoroutine(this.Func_PlayPokerSelf(array, strArray2));
        }

        /// <summary>
        /// Returns a reversed copy despite the name. For ["a","b","c"], i runs 2,1,0 and fills
        /// indexes 0,1,2 to give ["c","b","a"]. Null or empty input returns null, so callers that
        /// then read Length would throw.
        /// </summary>
        public string[] Func_arrSort(string[] arr)
        {
            if ((arr == null) || (arr.Length == 0))
            {
                return null;
            }
            int length = arr.Length;
            string[] strArray = new string[length];
            int index = 0;
            for (int i = length - 1; i >= 0; i--)
            {
                strArray[index] = arr[i];
                index++;
            }
            return strArray;
        }

        public virtual IEnumerator Func_PlayPokerSelf(string[] data0, string[] data1)
        {
            GAPokerManager instance = GAPokerManager.instance;
            // These two flags tell Func_UpdateMypokers to wait until the deal finishes. Both are
            // reset whenever this coroutine ends.
            instance.isSendOverVar = false;
            instance.isSendPokerVar = true;
            // Card spacing comes from the manager for the dealt count and is reused for every card
            // position in the deal.
            float cellwidth = instance.Func_UpdateCellwidthByPokercount(data0.Length);
            // The deal is abandoned if the desk is already empty. The flags are released here too,
            // so waiting updates can proceed.
            if (this.ddzproxyVar.IsEmptyDeskVar)
            {
                this.Func_ClearMyHandPoker();
                GAJzdSoundHelper.instance.Func_StopEffectSound("07");
                instance.isSendOverVar = true;
                instance.isSendPokerVar = false;
                yield break;
            }
            try
            {
                // Cards not in data0 are destroyed. Decrementing index after RemoveAt stops the
                // loop from skipping the card that slides into the freed slot.
                for (int index = 0; index < instance.lMyPokerVar.Count; index++)
                {
                    int cardId = int.Parse(instance.lMyPokerVar[index].name);
                    if (instance.Func_GetCardPosi(data0, cardId) < 0)
                    {
                        UnityEngine.Object.Destroy(instance.lMyPokerVar[index]);
                        instance.lMyPokerVar.RemoveAt(index);
                        index--;
                    }
                }
                int pos = 0;
                for (int i = 0; i < data0.Length; i++)
                {
                    int num3 = int.Parse(data0[i]);
                    // Only ids from 1 through 54 are placed. Other ids are ignored and do not
                    // advance pos.
                    if ((num3 > 0) && (num3 < 55))
                    {
                        int num4 = 0;
                        for (int j = 0; j < instance.lMyPokerVar.Count; j++)
                        {
                            int num6 = int.Parse(instance.lMyPokerVar[j].name);
                            if (num6 == num3)
                            {
                                num4 = 1;
                                break;
                            }
                        }
                        if (num4 == 0)
                        {
                            // Inserting at the count of valid cards so far keeps the list in the
                            // order of data0, while existing cards already sit in that same order.
                            instance.lMyPokerVar.Insert(pos, instance.Func_CreatePokerById(num3, this._pokerparVar.transform, this._pokernomalVar));
                        }
                        // Each placed card is hidden so the loop below can reveal cards one at a
                        // time.
                        instance.lMyPokerVar[pos].gameObject.SetActive(false);
                        pos++;
                    }
                }
            }
            catch
            {
            }
            for (int k = 0; k < instance.lMyPokerVar.Count; k++)
            {
                try
                {
                    GameObject go = instance.lMyPokerVar[k];
                    // Centres the hand on x = 0. For example, with cellwidth 40 and 17 cards, k=0
                    // gives 0 − 340 + 20 = −320 and k=16 gives 640 − 340 + 20 = 320. It uses
                    // data0.Length, so the hand is centred only when the list matches data0.
                    go.transform.localPosition = new Vector3((cellwidth * k) - ((cellwidth * data0.Length) / 2f) + (cellwidth / 2f), 0f, 0f);
                    // Depth rises with k, so each card draws over the one to its left.
                    instance.Func_SetPokerDepth(go, (k * 2) + 1);
                    instance.Func_SetPokerColor(go, false);
                    // Handlers are nulled before being added, so a reused card does not collect
                    // duplicate press or drag callbacks.
                    UIEventListener.Get(go).onDragOver = null;
                    UIEventListener.Get(go).onPress = null;
                    UIEventListener.Get(go).onDragOut = null;
                    UIEventListener.Get(go).onDrag = null;
                    UIEventListener.Get(go).onPress += new UIEventListener.BoolDelegate(this.Func_Onpress);
                    UIEventListener.Get(go).onDragOver += new UIEventListener.VoidDelegate(this.Func_OnDragoverPoker);
                    UIEventListener.Get(go).onDragOut += new UIEventListener.VoidDelegate(this.Func_OnDragOutPoker);
                    UIEventListener.Get(go).onDrag += new UIEventListener.VectorDelegate(this.Func_OnDragPoker);
                    this.refreshPokerNumVar(k + 1);
                    go.SetActive(true);
                }
                catch
                {
                }
                // Each card waits 0.03 s before the next appears, so a 17-card hand takes about
                // half a second to deal.
                yield return new WaitForSeconds(0.03f);
            }
            yield return new WaitForSeconds(0.03f);
            try
            {
                // The desk may have emptied during the staggered reveal, so it is checked again
                // before the cards are re-faced.
                if (this.ddzproxyVar.IsEmptyDeskVar)
                {
                    this.Func_ClearMyHandPoker();
                    instance.isSendOverVar = true;
                    instance.isSendPokerVar = false;
                    yield break;
                }
                // Renames and re-faces the cards in list order from data1, with a flip animation.
                this.Func_ReFreshMypoker(data1);
            }
            catch
            {
            }
            // If the bottom cards are not being shown, the mediator is told to turn them back.
            if (!this.ddzproxyVar.IsShowDipaiVar)
            {
                GameFacade.Instance.SendNotification("JzdPokerMediatorshowdipaiback");
            }
            // Clearing the deal flags lets a waiting Func_UpdateMypokers continue.
            instance.isSendOverVar = true;
            instance.isSendPokerVar = false;
        }

        /// <summary>
        /// Each card starts turned 180° on Y and tweens back to 0 over 0.3 s. Card i is renamed to
        /// data[i] and its face updated from that id. data is indexed by list position, so it needs
        /// at least as many entries as the list. Spacing and centring use data.Length.
        /// </summary>
        protected void Func_ReFreshMypoker(string[] data)
        {
            if ((data != null) && (data.Length > 0))
            {
                GAPokerManager instance = GAPokerManager.instance;
                float cellwidth = instance.Func_UpdateCellwidthByPokercount(data.Length);
                for (int i = 0; i < instance.lMyPokerVar.Count; i++)
                {
                    GameObject go = instance.lMyPokerVar[i];
                    go.SetActive(true);
                    go.transform.localRotation = Quaternion.Euler(new Vector3(0f, -180f, 0f));
                    TweenRotation.Begin(go, 0.3f, Quaternion.Euler(Vector3.zero));
                    go.name = data[i];
                    int cardId = int.Parse(go.name);
                    instance.Func_UpdatePokerById(go, cardId);
                    go.transform.localPosition = new Vector3((cellwidth * i) - ((cellwidth * data.Length) / 2f) + (cellwidth / 2f), 0f, 0f);
                }
            }
        }

        /// <summary>
        /// On release, every card that Func_IsPokerPressIconShow reports is toggled: a raised card
        /// (y &gt; 0) drops to 0, and any other rises to 25 and is counted. If exactly one card was
        /// raised this way, tips are requested for go. Drag state is then reset and the play
        /// button's alpha follows Func_DidPokerCanSend. On press-down, the card is only remembered
        /// and coloured.
        /// </summary>
        protected void Func_Onpress(GameObject go, bool ispress)
        {
            this.isPressPoker = ispress;
            GAPokerManager instance = GAPokerManager.instance;
            if (!ispress)
            {
                int num = 0;
                for (int i = 0; i < instance.lMyPokerVar.Count; i++)
                {
                    Transform transform = instance.lMyPokerVar[i].transform;
                    if (instance.Func_IsPokerPressIconShow(transform))
                    {
                        if (transform.localPosition.y > 0f)
                        {
                            transform.localPosition = new Vector3(transform.localPosition.x, 0f, transform.localPosition.z);
                        }
                        else
                        {
                            transform.localPosition = new Vector3(transform.localPosition.x, 25f, transform.localPosition.z);
                            num++;
                        }
                    }
                    instance.Func_SetPokerColor(transform.gameObject, false);
                }
                if (num == 1)
                {
                    this.Func_SetPokerUpByTips(go.name);
                }
                this.pressGo = null;
                this.curvector = Vector2.zero;
                this.startvector = Vector2.zero;
                bool bc = instance.Func_DidPokerCanSend();
                GameFacade.Instance.SendNotification("JzdMenuMediatorsetbtnchupaialpha", bc);
            }
            else
            {
                this.pressGo = go;
                instance.Func_SetPokerColor(go, ispress);
            }
        }

        /// <summary>
        /// During a press, a card the drag enters is highlighted unless it is the pressed card or
        /// the drag has reversed. For example, start x 5 and current x −3 give −15 &lt; 0, so no
        /// highlight. The range is then recoloured.
        /// </summary>
        protected void Func_OnDragoverPoker(GameObject go)
        {
            if (this.isPressPoker)
            {
                if (((this.pressGo != null) && (this.pressGo.name != go.name)) && ((this.curvector.x * this.startvector.x) >= 0f))
                {
                    GAPokerManager.instance.Func_SetPokerColor(go, true);
                }
                this.Func_CheckPokerColor(go);
            }
        }

        /// <summary>
        /// Leaving the pressed card rebases startvector, so reversal is measured from that point
        /// on. Leaving any other card after a reversal removes its highlight.
        /// </summary>
        protected void Func_OnDragOutPoker(GameObject go)
        {
            if (this.isPressPoker)
            {
                if ((this.pressGo != null) && (this.pressGo.name == go.name))
                {
                    this.startvector = this.curvector;
                }
                else if ((this.startvector.x * this.curvector.x) < 0f)
                {
                    GAPokerManager.instance.Func_SetPokerColor(go, false);
                }
                this.Func_CheckPokerColor(go);
            }
        }

        /// <summary>
        /// Zero-x deltas are ignored. The first nonzero one also becomes startvector.
        /// </summary>
        protected void Func_OnDragPoker(GameObject go, Vector2 vector)
        {
            if (this.isPressPoker && (vector.x != 0f))
            {
                this.curvector = vector;
                if (this.startvector.x == 0f)
                {
                    this.startvector = this.curvector;
                }
            }
        }

        /// <summary>
        /// Highlights the inclusive run of cards between the pressed card and go and clears all
        /// others. For example, pressed index 5 and go index 2 light indexes 2–5. If pressGo is not
        /// in the list, index is −1, so the run covers 0 through go's index.
        /// </summary>
        protected void Func_CheckPokerColor(GameObject go)
        {
            GAPokerManager instance = GAPokerManager.instance;
            int index = instance.lMyPokerVar.IndexOf(this.pressGo);
            int num2 = instance.lMyPokerVar.IndexOf(go);
            if (num2 != -1)
            {
                int num3 = (num2 <= index) ? num2 : index;
                int num4 = (num2 <= index) ? index : num2;
                for (int i = 0; i < instance.lMyPokerVar.Count; i++)
                {
                    if ((i < num3) || (i > num4))
                    {
                        instance.Func_SetPokerColor(instance.lMyPokerVar[i], false);
                    }
                    else
                    {
                        instance.Func_SetPokerColor(instance.lMyPokerVar[i], true);
                    }
                }
            }
        }

        /// <summary>
        /// msg is a comma list of ids. Each matching card is raised to y 25, and the play button is
        /// enabled once per match. Convert.ToInt32 throws on a non-numeric entry.
        /// </summary>
        public void Func_UpdateClickPoker(string msg)
        {
            if (!string.IsNullOrEmpty(msg))
            {
                GAPokerManager instance = GAPokerManager.instance;
                string[] strArray = msg.Split(new char[] { ',' });
                for (int i = 0; i < strArray.Length; i++)
                {
                    for (int j = 0; j < instance.lMyPokerVar.Count; j++)
                    {
                        int num3 = Convert.ToInt32(strArray[i]);
                        int num4 = Convert.ToInt32(instance.lMyPokerVar[j].name);
                        if (num3 == num4)
                        {
                            Transform transform = instance.lMyPokerVar[j].transform;
                            transform.localPosition = new Vector3(instance.lMyPokerVar[j].transform.localPosition.x, 25f, instance.lMyPokerVar[j].transform.localPosition.z);
                            GameFacade.Instance.SendNotification("JzdMenuMediatorsetbtnchupaialpha", true);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Asks TableWin.GetNotifyCards for cards suggested from the clicked id and the current
        /// selection string. On a non-empty answer, all cards are lowered first, which also sends
        /// the disabling notification, and the suggested ones are raised to 25. Matching compares
        /// names as strings, not numbers.
        /// </summary>
        public virtual void Func_SetPokerUpByTips(string id)
        {
            GAPokerManager instance = GAPokerManager.instance;
            int num = int.Parse(id);
            string cards = string.Empty;
            string pokers = instance.Func_GetSeltPokers();
            cards = RenvoVio.Client_Jzd.TableWin.GetNotifyCards(num, pokers);
            if (!string.IsNullOrEmpty(cards))
            {
                this.Func_ResetAllPokerPositionForSelf();
                string[] strArray = cards.Split(new char[] { ',' });
                if ((instance.lMyPokerVar != null) && (instance.lMyPokerVar.Count > 0))
                {
                    for (int i = 0; i < strArray.Length; i++)
                    {
                        string cardVo = strArray[i];
                        for (int j = 0; j < instance.lMyPokerVar.Count; j++)
                        {
                            string str3 = instance.lMyPokerVar[j].name;
                            GameObject obj2 = instance.lMyPokerVar[j];
                            if (cardVo == str3)
                            {
                                Transform transform = obj2.transform;
                                transform.localPosition = new Vector3(obj2.transform.localPosition.x, 25f, obj2.transform.localPosition.z);
                            }
                        }
                    }
                }
            }
        }

        private bool Func_GetIsSamePokerId(int id)
        {
            bool flag = false;
            if ((GAPokerManager.instance.lMyPokerVar != null) && (GAPokerManager.instance.lMyPokerVar.Count > 0))
            {
                foreach (GameObject obj2 in GAPokerManager.instance.lMyPokerVar)
                {
                    if (obj2.name == id.ToString())
                    {
                        flag = true;
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// Puts every card back at y 0 and disables the play button. Nothing is sent when the hand
        /// is empty.
        /// </summary>
        public void Func_ResetAllPokerPositionForSelf()
        {
            if ((GAPokerManager.instance.lMyPokerVar != null) && (GAPokerManager.instance.lMyPokerVar.Count > 0))
            {
                foreach (GameObject obj2 in GAPokerManager.instance.lMyPokerVar)
                {
                    Transform transform = obj2.transform;
                    transform.localPosition = new Vector3(obj2.transform.localPosition.x, 0f, obj2.transform.localPosition.z);
                }
                GameFacade.Instance.SendNotification("JzdMenuMediatorsetbtnchupaialpha", false);
            }
        }

        /// <summary>
        /// Destroy takes effect at the end of the frame, but the list is cleared at once, so later
        /// code in the same frame sees an empty hand.
        /// </summary>
        public void Func_ClearMyHandPoker()
        {
            if ((GAPokerManager.instance.lMyPokerVar != null) && (GAPokerManager.instance.lMyPokerVar.Count > 0))
            {
                foreach (GameObject obj2 in GAPokerManager.instance.lMyPokerVar)
                {
                    UnityEngine.Object.Destroy(obj2);
                }
                GAPokerManager.instance.lMyPokerVar.Clear();
            }
        }

        /// <summary>
        /// Runs the update only when the view exists. The coroutine runs on Main.instance.
        /// </summary>
        public void Func_UpdateMypoker(string data)
        {
            if (this._view != null)
            {
                Main.instance.StartCoroutine(this.Func_UpdateMypokers(data));
            }
        }

        public virtual IEnumerator Func_UpdateMypokers(string data)
        {
            if (this._view == null)
            {
                yield break;
            }
            GAPokerManager instance = GAPokerManager.instance;
            // Waits frame by frame while a deal is in progress, so the list is not changed under
            // Func_PlayPokerSelf.
            while (!instance.isSendOverVar && instance.isSendPokerVar)
            {
                yield return 0;
            }
            // The single string "0" means an empty hand and clears it.
            if ((data.Length == 1) && (data == "0"))
            {
                this.Func_ClearMyHandPoker();
            }
            else
            {
                if (this._view == null)
                {
                    yield break;
                }
                try
                {
                    // lAddPokersVar collects the ids that are new in this update. It drives the
                    // insert animation below.
                    instance.lAddPokersVar.Clear();
                    string[] arr = data.Split(new char[] { ',' });
                    arr = this.Func_arrSort(arr);
                    for (int index = 0; index < instance.lMyPokerVar.Count; index++)
                    {
                        // A null entry stops the removal pass; cards after it are kept as they
                        // are.
                        if (instance.lMyPokerVar[index] == null)
                        {
                            break;
                        }
                        int cardId = int.Parse(instance.lMyPokerVar[index].name);
                        if (instance.Func_GetCardPosi(arr, cardId) < 0)
                        {
                            UnityEngine.Object.Destroy(instance.lMyPokerVar[index]);
                            instance.lMyPokerVar.RemoveAt(index);
                            index--;
                        }
                    }
                    for (int i = 0; i < arr.Length; i++)
                    {
                        int num3 = int.Parse(arr[i]);
                        // Ids below 1 are skipped but still count in i, so a new card is inserted
                        // at its index in arr.
                        if (num3 < 1)
                        {
                            continue;
                        }
                        int num4 = 0;
                        for (int j = 0; j < instance.lMyPokerVar.Count; j++)
                        {
                            if (instance.lMyPokerVar[j] == null)
                            {
                                break;
                            }
                            int num6 = int.Parse(instance.lMyPokerVar[j].name);
                            if (num6 == num3)
                            {
                                num4 = 1;
                                break;
                            }
                        }
                        if (num4 == 0)
                        {
                            instance.lAddPokersVar.Add(num3.ToString());
                            instance.lMyPokerVar.Insert(i, instance.Func_CreatePokerById(num3, this._pokerparVar.transform, this._pokernomalVar));
                        }
                    }
                    // Spacing is computed from the list count, while positions below centre on
                    // arr.Length. The two agree once the list matches arr.
                    float cellwidth = instance.Func_UpdateCellwidthByPokercount(instance.lMyPokerVar.Count);
                    for (int num8 = 0; num8 < instance.lMyPokerVar.Count; num8++)
                    {
                        GameObject obj2 = instance.lMyPokerVar[num8];
                        instance.Func_SetPokerColor(obj2, false);
                        instance.Func_SetPokerDepth(obj2, (num8 * 2) + 1);
                        // Any older TweenPosition is removed, so only the new 0.3 s tween moves
                        // the card.
                        if (obj2.GetComponent<TweenPosition>() != null)
                        {
                            UnityEngine.Object.Destroy(obj2.GetComponent<TweenPosition>());
                        }
                        TweenPosition position = obj2.AddComponent<TweenPosition>();
                        // New positions tween in from a 10-unit offset outwards (0.5 when more
                        // than 17 cards). Cards at or before the middle start left and the rest
                        // start right, so the hand closes inwards over 0.3 s. With 17 cards,
                        // Count/2 is 8, so indexes 0–8 come from the left.
                        float num9 = 10f;
                        if (instance.lMyPokerVar.Count > 17)
                        {
                            num9 = 0.5f;
                        }
                        if (num8 <= (instance.lMyPokerVar.Count / 2))
                        {
                            position.from = new Vector3((cellwidth * num8) - ((cellwidth * arr.Length) / 2f) + (cellwidth / 2f) - num9, 0f, 0f);
                        }
                        else
                        {
                            position.from = new Vector3((cellwidth * num8) - ((cellwidth * arr.Length) / 2f) + (cellwidth / 2f) + num9, 0f, 0f);
                        }
                        position.to = new Vector3((cellwidth * num8) - ((cellwidth * arr.Length) / 2f) + (cellwidth / 2f), 0f, 0f);
                        position.duration = 0.3f;
                        instance.Func_ShowDizhuPokerIcon(0, arr, num8, obj2);
                        UIEventListener.Get(obj2).onDragOver = null;
                        UIEventListener.Get(obj2).onPress = null;
                        UIEventListener.Get(obj2).onDragOut = null;
                        UIEventListener.Get(obj2).onDrag = null;
                        UIEventListener.Get(obj2).onPress += new UIEventListener.BoolDelegate(this.Func_Onpress);
                        UIEventListener.Get(obj2).onDragOver += new UIEventListener.VoidDelegate(this.Func_OnDragoverPoker);
                        UIEventListener.Get(obj2).onDragOut += new UIEventListener.VoidDelegate(this.Func_OnDragOutPoker);
                        UIEventListener.Get(obj2).onDrag += new UIEventListener.VectorDelegate(this.Func_OnDragPoker);
                    }
                    // Only an update that adds exactly three cards triggers the lift animation.
                    if (instance.lAddPokersVar.Count == 3)
                    {
                        Main.instance.StartCoroutine(this.Func_PlayInsertPokerAnmition());
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// After the 0.3 s slide, the added cards are lifted to y 50. After 0.5 s more, they tween
        /// back to 0 over 0.5 s, and lAddPokersVar is cleared.
        /// </summary>
        public IEnumerator Func_PlayInsertPokerAnmition()
        {
            GAPokerManager instance = GAPokerManager.instance;
            if ((instance.lAddPokersVar == null) && (instance.lAddPokersVar.Count == 0))
            {
                yield break;
            }
            yield return new WaitForSeconds(0.3f);
            try
            {
                for (int j = 0; j < instance.lAddPokersVar.Count; j++)
                {
                    for (int k = 0; k < instance.lMyPokerVar.Count; k++)
                    {
                        if (instance.lMyPokerVar[k].name == instance.lAddPokersVar[j])
                        {
                            instance.lMyPokerVar[k].transform.localPosition = new Vector3(instance.lMyPokerVar[k].transform.localPosition.x, 50f, instance.lMyPokerVar[k].transform.localPosition.z);
                        }
                    }
                }
            }
            catch
            {
            }
            yield return new WaitForSeconds(0.5f);
            try
            {
                if ((instance.lAddPokersVar != null) && (instance.lAddPokersVar.Count > 0))
                {
                    for (int i = 0; i < instance.lMyPokerVar.Count; i++)
                    {
                        // Lifted cards are found by y being exactly 50, so cards raised to 25 by
                        // selection are left alone.
                        if (instance.lMyPokerVar[i].transform.localPosition.y == 50f)
                        {
                            TweenPosition.Begin(instance.lMyPokerVar[i], 0.5f, new Vector3(instance.lMyPokerVar[i].transform.localPosition.x, 0f, instance.lMyPokerVar[i].transform.localPosition.z));
                        }
                    }
                }
                instance.lAddPokersVar.Clear();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Names are copied into strArray first so each card is re-faced from its own id, and
        /// Func_ShowDizhuPokerIcon gets the full hand as an array. Cards are shown but not moved.
        /// </summary>
        public virtual void Func_RefreshMyPoker()
        {
            GAPokerManager instance = GAPokerManager.instance;
            if (instance.lMyPokerVar.Count > 0)
            {
                string[] strArray = new string[instance.lMyPokerVar.Count];
                for (int i = 0; i < strArray.Length; i++)
                {
                    strArray[i] = instance.lMyPokerVar[i].name;
                }
                for (int j = 0; j < instance.lMyPokerVar.Count; j++)
                {
                    GameObject go = instance.lMyPokerVar[j];
                    go.SetActive(true);
                    go.name = strArray[j];
                    int cardId = int.Parse(go.name);
                    instance.Func_UpdatePokerById(go, cardId);
                    instance.Func_ShowDizhuPokerIcon(0, strArray, j, go);
                }
            }
        }
    }
}
