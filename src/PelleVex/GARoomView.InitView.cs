/*
 * Builds the room-selection view once its root object exists: Func_InitView resolves the five
 * pages (game list, main hall, normal rooms, wheel rooms, friend hall) under "RoomPanel", records
 * them in _panelVar, and wires their buttons through EffectButtonEvent or UIEventListener to
 * handler methods. Many friend-hall buttons share the single handler Func_onPress, so that handler
 * has to tell them apart by the object it receives. Some controls are shown or hidden from
 * switches read through GATextManager by ID. Two per-frame handlers are hooked onto
 * Main.updateEvent, and a fixed number of children is collected from several grids, so the scene
 * hierarchy must match the paths and counts used here.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;
using RenvoVio.BaseCom;

namespace PelleVex
{
	//房间列表
	public partial class GARoomView : GAViewBase
	{
		/// <summary>
		/// Four public events for subscribers; none of them is raised anywhere in this method.
		/// </summary>
		public event GARoomView.EnterRoomEvent enterroomVar;

		public event GARoomView.BackOffMainPanelEvent backoffmainpanelVar;

		public event GARoomView.ShowRegistrationPanelEvent showregistrationPanelVar;

		public event GARoomView.InvitationSubmitEvent invitationsubmiteventVar;

        /// <summary>
        /// Runs the base setup first, then fills every Transform field that the other handlers
        /// read, so those handlers depend on this method having completed.
        /// </summary>
        protected override void Func_InitView()
        {
            base.Func_InitView();

            // The "as" cast leaves _playerproxyVar null if the registered proxy is not a
            // PlayerProxy.
            _playerproxyVar = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;

            // These lists are cleared in place and keep their instances, whereas the collections
            // below are replaced with new ones; gamelistVar and _wheelroomlistVar are filled
            // further down without being cleared here.
            _roomtypelistVar.Clear();

            this.friendcodeVar.Clear();
            this.friendKeycodeVar.Clear();

            this._normalthreeroomlistVar.Clear();

            gameroomlistVar = new List<GameRoom>();

            // Keys are "GamePanel", "MainPanel", "NormalPanel", "WheelPanel" and "FriendPage" (not
            // "FriendPanel"), so lookups must use exactly these strings; a new dictionary each
            // time keeps Add from throwing on a repeated key.
            _panelVar = new Dictionary<string, Transform>();

            gameroomtypelistVar = new List<GameRoomType>();

            // Every path below is relative to this view root, so renaming a node in the prefab
            // breaks the matching Find, which then returns null.
            RoomPanelVar = _view.transform;

            //游戏选择页面
            GamePanelVar = RoomPanelVar.Find("RoomPanel/GamePage");
            GameScrollVar = GamePanelVar.Find("SelectGameScroll");
            _panelVar.Add("GamePanel", GamePanelVar);

            //大厅主页面
            MainPanelVar = RoomPanelVar.Find("RoomPanel/MainPage");
			_panelVar.Add("MainPanel", MainPanelVar);
			MainScrollVar = MainPanelVar.Find("SelectRoomScroll");

            //正常房间页面
            NormalPanelVar = RoomPanelVar.Find("RoomPanel/NormalPage");
            _panelVar.Add("NormalPanel", NormalPanelVar);
            NormalScrollVar = NormalPanelVar.Find("SelectRoomScroll");

			//转盘房间页面
			WheelPanelVar = RoomPanelVar.Find("RoomPanel/WheelPage");
			// The registration panel starts hidden; the wheel room items wired further down call
			// Func_ShowRegistrationPanel.
			WheelPanelVar.transform.Find("RegistrationPanel").gameObject.SetActive (false);
			_panelVar.Add("WheelPanel", WheelPanelVar);
			WheelScrollVar = WheelPanelVar.Find("SelectRoomScroll");

            //朋友房页面
            FriendPanelVar = RoomPanelVar.Find("RoomPanel/FriendPage");
            _panelVar.Add("FriendPage", FriendPanelVar);



            //选择游戏
            blackforceVar = GamePanelVar.Find("forcebk");

            // Only the game and main page sliders are kept as UISlider components; the normal and
            // wheel sliders are stored as bare Transforms.
            GamePanel_SliderVar = GamePanelVar.Find("Slider").GetComponent<UISlider>();
            GameUpdateCloseBtnVar = GamePanelVar.Find("Updatetips/Close");
            RedDiamondVar = RoomPanelVar.Find("RoomPanel/FriendPage/Red_Diamond");


            _goldTipVar = FriendPanelVar.Find("btn_gold/goldtips/goldtips").gameObject;

			// Standard wiring for a button: Get the component, SetTarget, then register the
			// callback that receives the object. Close and back buttons also set
			// IsPressTruePlaySound to false.
			EffectButtonEvent.Get (GameUpdateCloseBtnVar.gameObject).SetTarget (GameUpdateCloseBtnVar.gameObject);
			EffectButtonEvent.Get (GameUpdateCloseBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj (Func_CloseUpdatePanel);
			EffectButtonEvent.Get (GameUpdateCloseBtnVar.gameObject).IsPressTruePlaySound = false;

            //下载游戏
            GameUpdateDownBtnVar = GamePanelVar.Find("Updatetips/DownLoadBtn");
            EffectButtonEvent.Get(GameUpdateDownBtnVar.gameObject).SetTarget(GameUpdateDownBtnVar.gameObject);
            EffectButtonEvent.Get(GameUpdateDownBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(Func_DownLoadStart);

			//朋友房按钮

			FriendBtnVar = RoomPanelVar.Find ("RoomPanel/Friend");
			// The friend button uses the three-argument SetTarget with an explicit OnClick
			// trigger, the same form used for room type and wheel items.
			EffectButtonEvent.Get (FriendBtnVar.gameObject).SetTarget (FriendBtnVar.gameObject, FriendBtnVar.gameObject, ButtonEvent.Trigger.OnClick);
			EffectButtonEvent.Get (FriendBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj (Func_ShowFriendPanel);
			EffectButtonEvent.Get (FriendBtnVar.gameObject).ToggleHuXiEffect (false);
			string tipIsOpenfriendVar=GATextManager.Instance.GetByID("260036");
			// The friend button is hidden only when text ID "260036" is exactly "0"; any other
			// value shows it.
			FriendBtnVar.gameObject.SetActive(tipIsOpenfriendVar.Equals("0")?false:true);
			// Stores the texture the head icon has at init time, before anything else in this view
			// changes it.
			this.defaultHeadIconVar = FriendPanelVar.Find("BottomLeft/WxHeadIcon").gameObject.GetComponent <UITexture>().mainTexture;
			// A BoxCollider is added because NGUI's UIEventListener only receives clicks on
			// objects with a collider; both this head box and the refresh button at the flush path
			// lead to Func_SendWxAuthorization.
			FriendPanelVar.Find ("BottomLeft/WxHeadBox").gameObject.AddComponent<BoxCollider> ();
			UIEventListener.Get (FriendPanelVar.Find ("BottomLeft/WxHeadBox").gameObject).onClick += Func_SendWxAuthorization;
			FriendPanelVar.Find ("BottomLeft/WxHeadBox").GetComponent<UIWidget> ().autoResizeBoxCollider = false;
			FriendPanelVar.Find ("BottomLeft/WxHeadBox").GetComponent<UIWidget> ().autoResizeBoxCollider = true;
			// The collider ends up as a fixed 88 by 88 square with zero depth.
			FriendPanelVar.Find ("BottomLeft/WxHeadBox").GetComponent<BoxCollider> ().size = new Vector3 (88f, 88f, 0f);

			//Main Panel

			MainPanel_SliderVar = MainPanelVar.Find("Slider").GetComponent<UISlider>();
			MainPanel_BackOffVar = MainPanelVar.Find("BackOff");
			EffectButtonEvent.Get(MainPanel_BackOffVar.gameObject).SetTarget(MainPanel_BackOffVar.gameObject);
			// The main page's back button returns to the game list; the normal and wheel back
			// buttons below both return to the main page instead.
			EffectButtonEvent.Get(MainPanel_BackOffVar.gameObject).SetPlayTweenFinishCallBackWithObj(Func_BackOffGameListPanel);
			EffectButtonEvent.Get (MainPanel_BackOffVar.gameObject).IsPressTruePlaySound = false;

            //Second Panel

            SecondPanel_SliderVar = NormalPanelVar.Find("Slider");
            SecondPanel_BackOffVar = NormalPanelVar.Find("BackOff");
            EffectButtonEvent.Get(SecondPanel_BackOffVar.gameObject).SetTarget(SecondPanel_BackOffVar.gameObject);
            EffectButtonEvent.Get(SecondPanel_BackOffVar.gameObject).SetPlayTweenFinishCallBackWithObj(Func_BackOffMainPanel);
			EffectButtonEvent.Get (SecondPanel_BackOffVar.gameObject).IsPressTruePlaySound = false;

            // Two separate grids on the normal page, under SelectRoomScroll and SelectRoomScroll1,
            // are kept, along with the child named "0" as the item prefab.
            SecondPanel_UiTableVar = NormalPanelVar.Find("SelectRoomScroll/UiGrid");
            SecondPanel_UiTable1Var = NormalPanelVar.Find("SelectRoomScroll1/UiGrid");
            NorItemprefabVar = NormalPanelVar.Find("0");
			
            

			//Wheel Panel

			Wheel_SliderVar = WheelPanelVar.Find("Slider");
			Wheel_BackOffVar = WheelPanelVar.Find("BackOff");
			EffectButtonEvent.Get(Wheel_BackOffVar.gameObject).SetTarget(Wheel_BackOffVar.gameObject);
			EffectButtonEvent.Get(Wheel_BackOffVar.gameObject).SetPlayTweenFinishCallBackWithObj(Func_BackOffMainPanel);
			EffectButtonEvent.Get (Wheel_BackOffVar.gameObject).IsPressTruePlaySound = false;
			Wheel_RulesVar = WheelPanelVar.Find ("btn_rules");
			Wheel_RulesCloseVar = WheelPanelVar.Find("center/Panel/CloseBtn");
			EffectButtonEvent.Get (Wheel_RulesCloseVar.gameObject).SetTarget (Wheel_RulesCloseVar.gameObject);
			EffectButtonEvent.Get (Wheel_RulesCloseVar.gameObject).SetPlayTweenFinishCallBackWithObj (Func_HideWheel_Rules);
			EffectButtonEvent.Get (Wheel_RulesCloseVar.gameObject).IsPressTruePlaySound = false;
			Wheel_bk2Var = WheelPanelVar.Find ("center/Panel/bk/bk2");
			EffectButtonEvent.Get (Wheel_RulesVar.gameObject).SetTarget (Wheel_RulesVar.gameObject);
			EffectButtonEvent.Get (Wheel_RulesVar.gameObject).SetPlayTweenFinishCallBackWithObj (Func_ShowWheel_Rules);
			Wheel_UiTableVar = WheelPanelVar.Find ("SelectRoomScroll/UiGrid");
			// Both the wheel rules popup ("center") and the blackforceVar overlay on the game page
			// start hidden; Func_ShowWheel_Rules and Func_HideWheel_Rules are wired to the rules
			// open and close buttons.
			WheelPanelVar.Find ("center").gameObject.SetActive(false);
			blackforceVar.gameObject.SetActive (false);
			WhellItemprefabVar = WheelPanelVar.Find("0");



            //Friend Panel

            FriendPanel_BackOffVar = FriendPanelVar.Find("BackOff");
			FriendPanel_BackOffVar.Find("effect").gameObject.SetActive(false);
            EffectButtonEvent.Get(FriendPanel_BackOffVar.gameObject).SetTarget(FriendPanel_BackOffVar.gameObject);
            // The friend hall's back button has its own return handler, separate from the main
            // page's.
            EffectButtonEvent.Get(FriendPanel_BackOffVar.gameObject).SetPlayTweenFinishCallBackWithObj(Func_BackOffGameListPanelFromFriendHall);

            FriendPanel_RecordShowBtnVar = FriendPanelVar.Find("RecordShowBtn");
            EffectButtonEvent.Get(FriendPanel_RecordShowBtnVar.gameObject).SetTarget(FriendPanel_RecordShowBtnVar.gameObject);
            EffectButtonEvent.Get(FriendPanel_RecordShowBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(Func_ShowRecordList);

            FriendPanel_RuleShowBtnVar = FriendPanelVar.Find("RuleShowBtn");
            EffectButtonEvent.Get(FriendPanel_RuleShowBtnVar.gameObject).SetTarget(FriendPanel_RuleShowBtnVar.gameObject);
            EffectButtonEvent.Get(FriendPanel_RuleShowBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(Func_ShowRuleHelp);

            FriendPanel_JoinBtnVar = FriendPanelVar.Find("MainBK/JoinGame");
            EffectButtonEvent.Get(FriendPanel_JoinBtnVar.gameObject).SetTarget(FriendPanel_JoinBtnVar.gameObject);
            EffectButtonEvent.Get(FriendPanel_JoinBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(Func_JoinIn);

            FriendPanel_CreatTableBtnVar = FriendPanelVar.Find("MainBK/CreateRoom");
            EffectButtonEvent.Get(FriendPanel_CreatTableBtnVar.gameObject).SetTarget(FriendPanel_CreatTableBtnVar.gameObject);
            EffectButtonEvent.Get(FriendPanel_CreatTableBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(Func_CreateFriendTable);

            FriendPanel_ShareAgentCardBtnVar = FriendPanelVar.Find("BottomLeft/WxUserID/btnShareCard");
            EffectButtonEvent.Get(FriendPanel_ShareAgentCardBtnVar.gameObject).SetTarget(FriendPanel_ShareAgentCardBtnVar.gameObject);
            EffectButtonEvent.Get(FriendPanel_ShareAgentCardBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(Func_ClickAgentCard);


			FriendPanel_AgentCodeBtnVar = FriendPanelVar.Find ("BottomRight/Btn_AgentCode/Sprite");
			EffectButtonEvent.Get (FriendPanel_AgentCodeBtnVar.gameObject).SetTarget (FriendPanel_AgentCodeBtnVar.gameObject);
			EffectButtonEvent.Get (FriendPanel_AgentCodeBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj (Func_ClickAgentCode);

			FriendPanel_IamAgentBtnVar = FriendPanelVar.Find ("BottomRight/Btn_IamAgent/Sprite");
			EffectButtonEvent.Get (FriendPanel_IamAgentBtnVar.gameObject).SetTarget (FriendPanel_IamAgentBtnVar.gameObject);
			EffectButtonEvent.Get (FriendPanel_IamAgentBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj (Func_ClickIamAgent);

			FriendPanel_ClubVar = FriendPanelVar.Find ("BottomRight/Btn_Club");
			EffectButtonEvent.SetButtonCallBack (FriendPanel_ClubVar.Find ("Sprite").gameObject, false, Func_ClickCLub, true);
			// The club button stays visible unless text ID "260045" is exactly "0"; the !=
			// comparison also keeps it visible when the value is null.
			FriendPanel_ClubVar.gameObject.SetActive (GATextManager.Instance.GetByID("260045")!="0");


            FriendPanel_CreatTable_CloseBtnVar = FriendPanelVar.Find("CreatTable/CloseBtn");
            EffectButtonEvent.Get(FriendPanel_CreatTable_CloseBtnVar.gameObject).SetTarget(FriendPanel_CreatTable_CloseBtnVar.gameObject);
            EffectButtonEvent.Get(FriendPanel_CreatTable_CloseBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(Func_CloseCrearFriendTable);

            FriendPanel_CreatFriendRoomVar = FriendPanelVar.Find("CreatTable/Creat");
            EffectButtonEvent.Get(FriendPanel_CreatFriendRoomVar.gameObject).SetTarget(FriendPanel_CreatFriendRoomVar.gameObject);
            EffectButtonEvent.Get(FriendPanel_CreatFriendRoomVar.gameObject).SetPlayTweenFinishCallBackWithObj(Func_CreatFriendRoom);

            FriendPanel_KeyCode_CloseBtnVar = FriendPanelVar.Find("KeyCode/CloseBtn");
            EffectButtonEvent.Get(FriendPanel_KeyCode_CloseBtnVar.gameObject).SetTarget(FriendPanel_KeyCode_CloseBtnVar.gameObject);
            EffectButtonEvent.Get(FriendPanel_KeyCode_CloseBtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(Func_CloseKeyCode);

            WxHeadbFlushbtnVar = FriendPanelVar.Find("BottomLeft/WxUserID/btnFlush");
            EffectButtonEvent.Get(WxHeadbFlushbtnVar.gameObject).SetTarget(WxHeadbFlushbtnVar.gameObject);
            EffectButtonEvent.Get(WxHeadbFlushbtnVar.gameObject).SetPlayTweenFinishCallBackWithObj(Func_SendWxAuthorization);
            // The refresh button starts hidden, leaving the head box as the only visible way to
            // call Func_SendWxAuthorization at first.
            WxHeadbFlushbtnVar.gameObject.SetActive(false);

            Btn_storeVar = FriendPanelVar.Find("BottomLeft/Diamonds/btn_store");
            EffectButtonEvent.Get(Btn_storeVar.gameObject).SetTarget(Btn_storeVar.gameObject);
            EffectButtonEvent.Get(Btn_storeVar.gameObject).SetPlayTweenFinishCallBackWithObj(Func_OpenStore);

            // The keyboard node needs at least 12 children, or GetChild throws. Plain assignment
            // replaces any earlier onClick handler, unlike the += used on the head box.
            for (var i = 0; i < 12; i++)
            {
                var child = FriendPanelVar.Find("KeyCode/keyboard").GetChild(i);
                UIEventListener.Get(child.gameObject).onClick = Func_KeyCodeBtnEvent;
            }

            //头部标题文字
            GamePanel_titelVar = GamePanelVar.Find("titel");
            MainPanel_titelVar = MainPanelVar.Find("titel");
            NormalPanel_titelVar = NormalPanelVar.Find("titel");
            WheelPanel_titelVar = WheelPanelVar.Find("titel");

            // MakePixelPerfect resizes the title widget to the loaded texture's native size.
            GamePanel_titelVar.GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("打牌吧titel");
            GamePanel_titelVar.GetComponent<UITexture>().MakePixelPerfect();

            // Subscribed with +=, so each run of Func_InitView adds another call to
            // Func_RefreshRoomOnline on every update.
            Main.updateEvent += Func_RefreshRoomOnline;

			// Room type buttons must be named "0" to childCount-1. Find looks them up by index
			// name, and a gap returns null and throws on .gameObject. Their order in
			// _roomtypelistVar follows that index.
			// A blank placeholder holds no slots until they are looked up, so the slots that the room
			// config places (its ui_pos) count too.
			int slotCount = MainPanelVar.Find("SelectRoomScroll/Table").childCount;
			foreach (GARoomConfigData config in GARoomProxy.roomconfiglistVar.Values)
				slotCount = Math.Max(slotCount, int.Parse(config.ui_pos) + 1);
			for (int i = 0; i < slotCount; i++)
			{
				Transform temp = MainPanelVar.Find("SelectRoomScroll/Table/" + i.ToString());
				EffectButtonEvent.Get(temp.gameObject).SetTarget(temp.gameObject, temp.gameObject, ButtonEvent.Trigger.OnClick);
				EffectButtonEvent.Get(temp.gameObject).SetPlayTweenFinishCallBackWithObj(Func_RoomTypeSelectBtnEvent);
                EffectButtonEvent.Get(temp.gameObject).ToggleHuXiEffect(false);
				_roomtypelistVar.Add(temp);
			}


			for (int i = 0; i < 12; i++)
			{
                // The game table must hold children named "0" to "11". Each one starts hidden and
                // is appended to gamelistVar in index order.
                Transform temp = GamePanelVar.Find("SelectGameScroll/Table/" + i.ToString());
				temp.gameObject.SetActive (false);
				gamelistVar.Add(temp);
			}

			for (int i = 0; i < 6; i++)
			{
				// The first six sidebar children are taken in order, and their labels start empty.
				Transform temp = FriendPanelVar.FindChild("KeyCode/sidebar").GetChild(i);
				temp.FindChild("Label").GetComponent<UILabel>().text = string.Empty;
				friendKeycodeVar.Add(temp);
			}

			for(var k=0; k<5; k++)
			{
                // Wheel items are named from "1" to "5", not from "0", so _wheelroomlistVar[k]
                // holds the item named k+1 (index 0 is "1").
                Transform temp = WheelPanelVar.Find ("SelectRoomScroll/UiGrid/" + (k+1).ToString ());

				EffectButtonEvent.Get(temp.gameObject).SetTarget(temp.gameObject, temp.gameObject, ButtonEvent.Trigger.OnClick);
				EffectButtonEvent.Get(temp.gameObject).SetPlayTweenFinishCallBackWithObj(Func_ShowRegistrationPanel);
				EffectButtonEvent.Get(temp.gameObject).ToggleHuXiEffect(false);
				_wheelroomlistVar.Add(temp);
			}

            //战绩
            GameRoomListVar = FriendPanelVar.Find("GameRoomList");
            FriendScoreVar = FriendPanelVar.Find("FriendScore");
            BaseRoomVar = GameRoomListVar.Find("ScrollViewList/BaseRoom");


            // The failure notice starts hidden while "NoRoom" starts shown. Reconnect, gold, more,
            // share, share award, backpack and room-list refresh all go to Func_onPress.
            connectFriendHallfailVar = GameRoomListVar.Find("connectfail");
            connectFriendHallfailVar.gameObject.SetActive(false);
            userInfoVar = GameRoomListVar.Find("userInfo");
            camerScoreVar = FriendScoreVar.Find("camerScore");
            GameRoomListVar.Find("NoRoom").gameObject.SetActive(true);
            EffectButtonEvent.Get(connectFriendHallfailVar.Find("btnReconect").gameObject).SetTarget(connectFriendHallfailVar.Find("btnReconect").gameObject);
            EffectButtonEvent.Get(connectFriendHallfailVar.Find("btnReconect").gameObject).SetPlayTweenFinishCallBackWithObj(Func_onPress);

            ftabRoomGridVar = GameRoomListVar.Find("ScrollViewList/Grid");

            //gold Tips
            EffectButtonEvent.Get(FriendPanelVar.Find("btn_gold").gameObject).SetPlayTweenFinishCallBackWithObj(Func_onPress);
            EffectButtonEvent.Get(FriendPanelVar.Find("btn_gold").gameObject).SetTarget(FriendPanelVar.Find("btn_gold").gameObject);

            //MoreBtn
            EffectButtonEvent.Get(FriendPanelVar.Find("MoreBtn").gameObject).SetTarget(FriendPanelVar.Find("MoreBtn").gameObject);
            EffectButtonEvent.Get(FriendPanelVar.Find("MoreBtn").gameObject).SetPlayTweenFinishCallBackWithObj(Func_onPress);

            //分享
            GameObject btnShare = FriendPanelVar.Find("btn_share").gameObject;
            // Share button visibility is decided by SetShareBtnActive, passing true as the wanted
            // state.
            this.SetShareBtnActive(btnShare, true);
            EffectButtonEvent.Get(btnShare).SetTarget(btnShare);
            EffectButtonEvent.Get(btnShare).SetPlayTweenFinishCallBackWithObj(Func_onPress);

            //分享有礼
            btnShareAwardVar = FriendPanelVar.Find("share_award").gameObject;
            // The share award button passes its "bg" child as the second SetTarget argument,
            // unlike the other buttons, which pass only themselves.
            EffectButtonEvent.Get(btnShareAwardVar).SetTarget(btnShareAwardVar, FriendPanelVar.Find("share_award/bg").gameObject);
            EffectButtonEvent.Get(btnShareAwardVar).SetPlayTweenFinishCallBackWithObj(Func_onPress);
            // Called only after the share award button is found and wired.
            this.Func_ShowShareAward();

            EffectButtonEvent.Get(FriendPanelVar.Find("BottomLeft/Btn_BackPack").gameObject).SetTarget(FriendPanelVar.Find("BottomLeft/Btn_BackPack").gameObject);
            EffectButtonEvent.Get(FriendPanelVar.Find("BottomLeft/Btn_BackPack").gameObject).SetPlayTweenFinishCallBackWithObj(Func_onPress);

            EffectButtonEvent.Get(FriendPanelVar.Find("GameRoomList/btnFlushRoomList").gameObject).SetTarget(FriendPanelVar.Find("GameRoomList/btnFlushRoomList").gameObject);
            EffectButtonEvent.Get(FriendPanelVar.Find("GameRoomList/btnFlushRoomList").gameObject).SetPlayTweenFinishCallBackWithObj(Func_onPress);

            //战绩
            EffectButtonEvent.SetButtonCallBack(FriendScoreVar.Find("score/btminfo/btnDeleate").gameObject, true, Func_DeleteCurrentRecord);
            EffectButtonEvent.SetButtonCallBack(FriendScoreVar.Find("score/btminfo/btnshare").gameObject, true, Func_ShareCurrentRecord);

            btn_buyuVar = GamePanelVar.Find("buyu").gameObject;
            // A second per-frame handler, also added with += on every initialisation.
            Main.updateEvent += Func_TimeAwardUpdata;

            //快速换号
            btnFastchangeAccountVar = _view.transform.Find("RoomPanel/Btn_changeAccount").gameObject;
            // The fast account-change button is wired, then Func_SetFastChangeAccount(true) is
            // called at once.
            EffectButtonEvent.SetButtonCallBack(btnFastchangeAccountVar, false, Func_OnpressFastChangeAccount, true);
            Func_SetFastChangeAccount(true);
            
        }

		/// <summary>
		/// Sets a button's visibility from text ID "260020". A null or empty value, or "0", applies
		/// the requested state; any other value hides the button whatever state is passed. Here "0"
		/// leaves the button enabled, the reverse of the friend and club switches. Example: value
		/// "1" with state true still hides it.
		/// </summary>
		private void SetShareBtnActive(GameObject btnShare, bool state)
		{
			//是否开启分享按钮
			string tipIsOpenshareButton=GATextManager.Instance.GetByID("260020");
			if(string.IsNullOrEmpty(tipIsOpenshareButton))
			{
				btnShare.gameObject.SetActive(state);
			}
			else
			{
				if(tipIsOpenshareButton=="0")
				{
					btnShare.gameObject.SetActive(state);
				}
				else
				{
					btnShare.gameObject.SetActive(false);
				}
			}
		}
    }
}
