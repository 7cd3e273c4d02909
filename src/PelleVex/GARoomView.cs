/*
 * Holds the state of a room view built on GAViewBase: panel and button Transforms, sliders, prefab
 * references, item lists, selection strings, counters and callback delegates. None of that state
 * is read here; the constructor only hands the UIAsset to the base class and creates the text key
 * manager. Two events, functionVar and roomtypeselectVar, use hand-written add and remove
 * accessors with a compare-and-swap retry loop, so concurrent subscribers do not overwrite each
 * other's handlers.
 */
namespace PelleVex
{
    using RenvoVio;
    using RenvoVio.BaseCom;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using UnityEngine;

    public partial class GARoomView : GAViewBase
    {
        /// <summary>
        /// Private delegate behind the functionVar event; only the class itself can invoke it,
        /// while outside code can only add or remove handlers through the accessors.
        /// </summary>
        private Action<string> function;
        /// <summary>
        /// Private delegate behind the roomtypeselectVar event, updated by that event's accessors.
        /// </summary>
        private RoomTypeSelectEvent roomtypeselect;
        private EnterRoomEvent enterroom;
        private BackOffMainPanelEvent backoffmainpanel;
        private ShowRegistrationPanelEvent showregistrationPanel;
        private InvitationSubmitEvent invitationsubmitevent;
        /// <summary>
        /// Public Action fields, unlike events, let any holder of a reference invoke them or
        /// replace the whole delegate with a plain assignment.
        /// </summary>
        public Action _testVar;
        public Action openClubVar;
        private Transform RoomPanelVar;
        private Transform GamePanelVar;
        private Transform MainPanelVar;
        private Transform NormalPanelVar;
        private Transform WheelPanelVar;
        private Transform FriendPanelVar;
        private Transform GameUpdateCloseBtnVar;
        private Transform GameUpdateDownBtnVar;
        private Transform FriendBtnVar;
        private UISlider MainPanel_SliderVar;
        private UISlider GamePanel_SliderVar;
        private Transform MainPanel_BackOffVar;
        private Transform SecondPanel_SliderVar;
        private Transform SecondPanel_UiTableVar;
        private Transform SecondPanel_UiTable1Var;
        private Transform SecondPanel_BackOffVar;
        private Transform Wheel_SliderVar;
        private Transform Wheel_UiTableVar;
        private Transform Wheel_BackOffVar;
        private Transform Wheel_RulesVar;
        private Transform Wheel_RulesCloseVar;
        private Transform Wheel_bk2Var;
        private Transform GameScrollVar;
        private Transform MainScrollVar;
        private Transform WheelScrollVar;
        private Transform NormalScrollVar;
        private Transform GamePanel_titelVar;
        private Transform MainPanel_titelVar;
        private Transform NormalPanel_titelVar;
        private Transform WheelPanel_titelVar;
        private Transform RulesPanelCloseVar;
        private Transform FriendPanel_BackOffVar;
        private Transform FriendPanel_RecordShowBtnVar;
        private Transform FriendPanel_RuleShowBtnVar;
        private Transform FriendPanel_JoinBtnVar;
        private Transform FriendPanel_CreatTableBtnVar;
        private Transform FriendPanel_CreatTable_CloseBtnVar;
        private Transform FriendPanel_KeyCode_CloseBtnVar;
        private Transform Friendtable1Var;
        private Transform Friendtable2Var;
        private Transform Friendtable3Var;
        private Transform Friendtable4Var;
        private Transform WxbtnFlushVar;
        private Transform Btn_storeVar;
        private Transform FriendPanel_CreatFriendRoomVar;
        private Transform FriendPanel_BtnDetailTipVar;
        private Transform WxHeadbFlushbtnVar;
        private Transform FriendPanel_ShareAgentCardBtnVar;
        private Transform FriendPanel_AgentCodeBtnVar;
        private Transform FriendPanel_IamAgentBtnVar;
        private Transform FriendPanel_CheckRealAgentVar;
        private Transform FriendPanel_ClubVar;
        private Transform RedDiamondVar;
        /// <summary>
        /// Unlike the lists declared after it, this dictionary has no initializer, so it is null
        /// until something assigns it.
        /// </summary>
        public Dictionary<string, Transform> _panelVar;
        /// <summary>
        /// These lists are created empty at construction, so items can be added or counted without
        /// a null check.
        /// </summary>
        private List<Transform> _roomtypelistVar = new List<Transform>();
        private List<GameObject> _normalroomlistVar = new List<GameObject>();
        private List<GameObject> _friendrecordlistVar = new List<GameObject>();
        private List<Transform> _wheelroomlistVar = new List<Transform>();
        private List<GameObject> _normalthreeroomlistVar = new List<GameObject>();
        private PlayerProxy _playerproxyVar;
        /// <summary>
        /// gamelistVar is created empty, but gameroomlistVar and gameroomtypelistVar below have no
        /// initializer and start as null.
        /// </summary>
        public List<Transform> gamelistVar = new List<Transform>();
        public List<GameRoom> gameroomlistVar;
        public List<GameRoomType> gameroomtypelistVar;
        private Transform GameTypePrefabVar;
        private Transform RoomPrefabVar;
        private Transform NorItemprefabVar;
        private Transform WhellItemprefabVar;
        /// <summary>
        /// Selection strings start as string.Empty rather than null, so string operations on them
        /// cannot throw before a value is set.
        /// </summary>
        public string room_typeVar = string.Empty;
        public string suite_countVar = string.Empty;
        public string gameidVar = string.Empty;
        private string gametypeVar = string.Empty;
        private string gamecsvVar = string.Empty;
        private Transform currgameitemVar;
        private Transform currroomVar;
        private Transform currgameroomVar;
        private Transform blackforceVar;
        /// <summary>
        /// Public callback fields; each is null until assigned, so invoking one before assignment
        /// throws a NullReferenceException.
        /// </summary>
        public Action<bool> showtask_and_ticketsVar;
        public Action openstoreVar;
        public Action creatfriendtableinfoVar;
        public Action<List<string>> joinfriendtableVar;
        public Action creatfriendtableVar;
        public Action<string> seletcfriendrecordtabVar;
        public Action<string> initfriendrecordtabVar;
        public Action<string> deleteCurRecordVar;
        private float refroomtimerVar;
        private Texture defaultHeadIconVar;
        private List<string> friendcodeVar = new List<string>();
        private List<Transform> friendKeycodeVar = new List<Transform>();
        private bool isUpdateVar;
        private int iShowPageVar;
        private GameObject btnRankVar;
        private GameObject rankTipVar;
        private GameObject btnShareAwardVar;
        /// <summary>
        /// Maps an int key to a list of ints; created empty, so lookups need a ContainsKey or
        /// TryGetValue check before indexing.
        /// </summary>
        private Dictionary<int, List<int>> diVar = new Dictionary<int, List<int>>();
        private List<int> lIteratorVar = new List<int>();
        private List<int> lDefaultDiVar = new List<int>();
        /// <summary>
        /// Starts at -1 instead of the default 0, so the initial value differs from index 0.
        /// </summary>
        private int lastfriendtabletypeVar = -1;
        private int friendTableChooseModeIndexVar;
        private List<int> lPlayWayVar = new List<int>();
        private List<int> lPersonNumVar = new List<int>();
        private int payCostwayVar;
        private int partSelectVar;
        private bool isShowPopVar;
        private int iShowPopCountVar;
        private int iCurrentShowPopCountVar;
        public GameObject btnFastchangeAccountVar;
        public Action fastChangeAccountVar;
        private GATextKeyManager textKeyManagerVar;
        public Action leaveFriendHallVar;
        protected Transform GameRoomListVar;
        protected Transform FriendScoreVar;
        protected Transform BaseRoomVar;
        protected Transform userInfoVar;
        protected Transform camerScoreVar;
        protected Transform ftabRoomGridVar;
        protected Transform connectFriendHallfailVar;
        /// <summary>
        /// Public string callbacks with the same null-until-assigned rule as the other Action
        /// fields.
        /// </summary>
        public Action<string> sendGetRoomUserListVar;
        public Action<string> sendGetRoomScoreVar;
        public Action<string> sendJoinRoomVar;
        public Action<string> sendInviteUrlVar;
        private GameObject _goldTipVar;
        private bool ishowAwardTipsVar;
        private float awardtimerVar;
        private GameObject btn_buyuVar;
        private List<string> lClubListDataVar = new List<string>();
        private List<string> lClubListIDVar = new List<string>();
        private int iClubListIndexVar;
        private List<FriendTableSvrInfo> friendTableSvrInfolistVar = new List<FriendTableSvrInfo>();
        private GameId_Type myEnumB;
        private GAConfigManager.ConfigLib myEnumA;
        private int iWaitForSecondsTime;
        private Transform tjianTou;
        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        private string currentRecoreRoomNumber = string.Empty;

        /// <summary>
        /// Passes the asset to GAViewBase, then creates the text key manager so textKeyManagerVar
        /// is set for the object's whole lifetime.
        /// </summary>
        public GARoomView(UIAsset asset) : base(asset)
        {
            this.textKeyManagerVar = new GATextKeyManager();
        }

        /// <summary>
        /// Custom event accessors that update the private function field with a lock-free retry
        /// loop instead of a lock.
        /// </summary>
        public event Action<string> functionVar
        {
            add
            {
                // Takes a snapshot of the current delegate, which may be null when there are no
                // subscribers.
                Action<string> function = this.function;
                while (true)
                {
                    Action<string> comparand = function;
                    // Delegate.Combine builds a new delegate from the snapshot and the handler;
                    // the stored delegate is never changed in place.
                    Action<string> action3 = (Action<string>) Delegate.Combine(comparand, value);
                    // CompareExchange stores the combined delegate only if the field still holds
                    // the snapshot, and it returns whatever the field held before the call.
                    function = Interlocked.CompareExchange<Action<string>>(ref this.function, action3, comparand);
                    // Equal references mean the swap succeeded. Otherwise another thread changed
                    // the field first, and the loop retries with the value just returned. Example:
                    // two threads add A and B while the field is null. Thread one stores A; thread
                    // two's exchange returns A instead of null, so it retries and stores A+B.
                    if (ReferenceEquals(function, comparand))
                    {
                        return;
                    }
                }
            }
            remove
            {
                Action<string> function = this.function;
                while (true)
                {
                    Action<string> source = function;
                    // Delegate.Remove drops the last occurrence of the handler. If the handler is
                    // not in the list, it returns the snapshot unchanged. Removing the only
                    // handler gives null.
                    Action<string> action3 = (Action<string>) Delegate.Remove(source, value);
                    // Same compare-and-swap as in add; a concurrent change makes the loop retry
                    // with the fresh value.
                    function = Interlocked.CompareExchange<Action<string>>(ref this.function, action3, source);
                    if (ReferenceEquals(function, source))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Same lock-free add and remove pattern as functionVar, applied to the roomtypeselect
        /// field.
        /// </summary>
        public event RoomTypeSelectEvent roomtypeselectVar
        {
            add
            {
                RoomTypeSelectEvent roomtypeselect = this.roomtypeselect;
                while (true)
                {
                    RoomTypeSelectEvent a = roomtypeselect;
                    RoomTypeSelectEvent event3 = (RoomTypeSelectEvent) Delegate.Combine(a, value);
                    // The write succeeds only if no other thread replaced roomtypeselect since the
                    // snapshot was taken.
                    roomtypeselect = Interlocked.CompareExchange<RoomTypeSelectEvent>(ref this.roomtypeselect, event3, a);
                    // A mismatch means a concurrent change; the loop combines again from the value
                    // just read.
                    if (ReferenceEquals(roomtypeselect, a))
                    {
                        return;
                    }
                }
            }
            remove
            {
                RoomTypeSelectEvent roomtypeselect = this.roomtypeselect;
                while (true)
                {
                    RoomTypeSelectEvent source = roomtypeselect;
                    // Removing a handler that was never added leaves the delegate unchanged and
                    // still ends the loop on the first pass.
                    RoomTypeSelectEvent event3 = (RoomTypeSelectEvent) Delegate.Remove(source, value);
                    // A concurrent change makes the comparison fail and the removal retry with the
                    // current delegate.
                    roomtypeselect = Interlocked.CompareExchange<RoomTypeSelectEvent>(ref this.roomtypeselect, event3, source);
                    if (ReferenceEquals(roomtypeselect, source))
                    {
                        return;
                    }
                }
            }
        }
    }
}
