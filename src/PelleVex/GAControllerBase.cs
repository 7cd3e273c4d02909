/*
 * Holds the PureMVC commands that drive the startup asset update, entering the lobby, reward
 * lookup, play-time updates and UI teardown. Each runs when its notification fires and works
 * through proxies and mediators fetched by name. GAUpdateGameAssetCmd asks GAAssetsManager for
 * pending updates and waits for the loading view. It may then confirm the download size, reports
 * progress, and finally runs the callback carried in UpdateAssetsInfo. GAEnterLobbyCmd shows the
 * lobby and counts the load-finished events of the lobby and room mediators, releasing its input
 * lock only after both arrive. GAGetTherewardsCmd queries the support server for an item and fills
 * the static GAMallProxy exchange data from the comma-separated reply; the mask and spinner are
 * locked and unlocked under string keys throughout.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PelleVex
{
    // 更新资源指令
	public class GAUpdateGameAssetCmd : SimpleCommand 
	{
		/// <summary>
		/// Carries the completion callback; callBack below is taken from it and is run whether or
		/// not an update was needed.
		/// </summary>
		UpdateAssetsInfo upAsset;
		System.Action callBack;
		GALoadingMediator _loading;

		/// <summary>
		/// Total update size reported by CheckUpdateList; UpdateAsset divides it by 1024 to get the
		/// figure shown to the player in M.
		/// </summary>
		int _sizeSum;

		/// <summary>
		/// Shows the spinner and locks input under the key UpdateGameAssetCmd before the
		/// asynchronous check; both are released under that key when no update is needed or the
		/// update finishes. The notification body must be an UpdateAssetsInfo.
		/// </summary>
		public override void Execute(INotification notification)
		{
			GAUILoading.InstanceVar.Func_Show("UpdateGameAssetCmd");
			// 屏蔽UI输入 
			GAUIMask.InstanceVar.Func_Lock("UpdateGameAssetCmd", 99);
			
			upAsset = (UpdateAssetsInfo)notification.Body;
			callBack = upAsset.noUpdateOrUpdateFinish;
			GAAssetsManager.Instance.CheckUpdateList(CheckAssetsCallBack);	
		}


		// 查询更新回调
		void CheckAssetsCallBack(bool isUpdate, int sizeSum)
		{
			// With an update pending, UpdateAsset is deferred until the loading view fires
			// initFinishVar, so the size prompt and progress bar only run against a ready view.
			if(isUpdate)
			{
                // Marks the scene as not initialised while assets are being replaced.
                RenvoVio.GameHall.TableMessageEvent.InitSceneComplete = false;

				_sizeSum = sizeSum;

				// If the loading view already exists, the handler is attached before showing it;
				// otherwise it is attached after the show notification, on the mediator fetched
				// again, and hasBind keeps it from being attached twice.
				bool hasBind = false;
				_loading = Facade.RetrieveMediator("LoadingMediator") as GALoadingMediator;
				if(_loading.ViewComponent != null)
				{
					hasBind = true;
					_loading.ViewComponent.initFinishVar += UpdateAsset;
				}
				GameFacade.Instance.SendNotification("LoadingMediatorshow");
			
				_loading = Facade.RetrieveMediator("LoadingMediator") as GALoadingMediator;
				if(!hasBind)
				{
					_loading.ViewComponent.initFinishVar += UpdateAsset;
				}
			}
			else
			{
				// With nothing to update, the spinner and input lock are released and InitComplete
				// is set only when a callback was supplied.
				if(callBack != null)
				{
					GAUILoading.InstanceVar.Func_Hide ("UpdateGameAssetCmd");
					// 恢复UI输入 
					GAUIMask.InstanceVar.Func_UnLock("UpdateGameAssetCmd");

                    RenvoVio.GameHall.ClientMessageEvent.InitComplete = true;

					callBack();
				}
			}
		}

		// 更新文件
		void UpdateAsset()
		{
			// On a local-area network connection the download starts without asking about its
			// size.
			if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
			{
				Download_CallBack();
				return;
			}

			// Example: a _sizeSum of 3072 gives 3.0, which is over 2.5 and brings up the confirm
			// alert reading 3.0M; 2048 gives 2.0 and downloads directly.
			float size = _sizeSum * 1.0f / 1024;
			
			if(size > 2.5f)
			{
				string message = "发现新的版本(" + size.ToString("0.0") + "M)立即更新?";
				// Declining exits the app through ExitGame_CallBack; accepting runs the same
				// Download_CallBack as the silent paths.
				GameFacade.Instance.SendNotification("AlertMediatorshow message", new AlertInfo("获取更新", message, "退出游戏", "更新", ExitGame_CallBack, Download_CallBack, BtnColor.red, BtnColor.green, false));
			}
			else
			{
				Download_CallBack();
			}
		}
		
		// 退出游戏
		void ExitGame_CallBack()
		{
			RenvoVio.GameHall.XDataMessage.ExitApp();
		}
		
		// 下载资源
		void Download_CallBack()
		{
			// Forced unlock and hide clear the spinner and mask regardless of key, so the progress
			// bar is visible and usable during the download.
			GAUIMask.InstanceVar.Func_ForceUnLock();
			GAUILoading.InstanceVar.Func_ForceHide();
			
			// Draws the starting file count before StartUpdate, which calls SetProgress again as
			// files advance and UpdateFinish when done.
			SetProgress();
			
			GAAssetsManager.Instance.StartUpdate(UpdateFinish, SetProgress);
			
			// 更新进度显示
			Main.updateEvent -= UpdateProgress;
			// Removing before adding keeps a single UpdateProgress subscription if this method
			// runs more than once; UpdateFinish removes it again.
			Main.updateEvent += UpdateProgress;
		}
		
		// 更新进度刷新
		void UpdateProgress()
		{
			// Sets the bar to the manager's current progress value each time Main.updateEvent
			// fires, using the _loading fetched in CheckAssetsCallBack.
			_loading.ViewComponent.SetProgressValue(GAAssetsManager.Instance.curUpdateProgress, false);
		}

		// 设置进度条
		void SetProgress()
		{
			// Shows how many files are done out of the total, using the manager's current index
			// and total count.
			_loading.ViewComponent.SetProgress(GAAssetsManager.Instance.curUpdateIndex, GAAssetsManager.Instance.totalUpdateCount);
		}
		
		// 资源更新完成
		void UpdateFinish()
		{
			// 更新进度显示回收
			Main.updateEvent -= UpdateProgress;
			
			// The progress subscription is dropped before this point, so the bar stops updating
			// before the callback takes over.
			if(callBack != null)
			{
				GAUILoading.InstanceVar.Func_Hide ("UpdateGameAssetCmd");
				// 恢复UI输入 
                GAUIMask.InstanceVar.Func_UnLock ("UpdateGameAssetCmd");
                callBack ();
			}
		}
	}
			
	/// <summary>
	/// Wraps the action that GAUpdateGameAssetCmd runs when no update was found or the download
	/// completed.
	/// </summary>
	public class UpdateAssetsInfo
	{
		public System.Action noUpdateOrUpdateFinish;

		public UpdateAssetsInfo(System.Action callback)
		{
			noUpdateOrUpdateFinish = callback;
		}
	}


	// 更新游戏时间
	public class GAUpdatePlayTimeCmd : SimpleCommand
	{	
		public override void Execute (INotification notification)
		{
			// The body must be a boxed float; any other boxed type makes the unboxing cast throw.
			// A missing proxy or current game is skipped silently.
			float totalTime = (float)notification.Body;
			GAGameProxy proxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
			if (proxy != null && proxy.CurGame != null)
			{
				proxy.CurGame.Func_UpdatePlayTime(totalTime);
			}
        }
    }
    
    /// <summary>
    /// 赞猫
    /// </summary>
    public class GAZhangMaoCmd: SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            // Assumes GameProxy is registered and has a current game; neither is checked.
            GAGameProxy proxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            proxy.CurGame.Func_ZhangMao();
        }

    }

    /// <summary>
    /// 购买金币
    /// </summary>
    public class GABuyGoldCmd: SimpleCommand
    {
        public override void Execute(INotification notification)
        {
        }
    }

    public class GAEnterLobbyCmd : SimpleCommand
    {
        /// <summary>
        /// Fetched in Execute and used by EnterLobby and OnLoadFinish to move the progress bar
        /// through its view.
        /// </summary>
        GALoadingMediator loadingMediator;
        /// <summary>
        /// Holds the notification body as text; an absent body leaves it empty, which takes the
        /// default branch in both Execute and EnterLobby.
        /// </summary>
        private string message = string.Empty;
        /// <summary>
        /// Counts load-finished events from the lobby and room mediators; reaching 2 completes the
        /// lobby entry.
        /// </summary>
        private int loadFinishCount = 0;

        public override void Execute(INotification notification)
        {
            if (notification.Body != null)
                message = notification.Body.ToString();

            GARoomProxy roomProxy = GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy;

            // 返回大厅得情况下，从麻将回来不刷新大厅界面
            if (message != "back lobby" && message != "login hall")
            {
                // For any message other than back lobby or login hall, an already built room view
                // is refreshed in place: the loading view is destroyed and role info updated, then
                // the friend-table and first-menu states end the command here.
                GARoomMediator roomMed = Facade.RetrieveMediator("RoomMediator") as GARoomMediator;
                if (!roomMed.isNull)
                {
                    // 关闭进度条
                    SendNotification("LoadingMediatordestroy");
                
                    // 更新角色信息
                    SendNotification("update role info");

                                
                    // In a friend table, a non-empty name from GetWxUserName logs into the friend
                    // room hall; otherwise the player is moved back to the normal hall. Either way
                    // the command stops.
                    if (roomMed.IsFriendTable)
                    {
                        if (RenvoVio.BaseCom.FriendTable.GetWxUserName() != string.Empty && RenvoVio.BaseCom.FriendTable.GetWxUserName() != null)
                        {
                            roomProxy.Func_LoginFriendRoomHall();
                            // 通知UI刷新
                            SendNotification("RoomMediatorFriendTableSvrInfo");
                        }
                        else
                        {
                            roomMed.Func_LeaveFriendHallToNormalHall();
                        }
                        return;
                    }

                    if (roomMed.Func_isFirstMenu())
                        return;
                }
            }

            // The enter lobby lock key stops a second entry while one is loading; OnLoadFinish
            // releases it after both mediators report.
            if (GAUIMask.InstanceVar.IsExitsKey("enter lobby lock"))
                return;
            GAUIMask.InstanceVar.Func_Lock("enter lobby lock");

            // 清空好友桌号
            roomProxy.Func_FriendTableRoomId = string.Empty;

            // Cleared here and set true again when the room mediator finishes loading.
            RenvoVio.GameHall.ClientMessageEvent.InitComplete = false;
            
            // Releases the login and network waiting locks and spinners under the keys they were
            // taken with.
            GAUIMask.InstanceVar.Func_UnLock("login");
            GAUIMask.InstanceVar.Func_UnLock ("elteno login");
            GAUILoading.InstanceVar.Func_Hide("elteno login");
            //加载等待菊花
            GAUILoading.InstanceVar.Func_Hide("newwork");
            GAUIMask.InstanceVar.Func_UnLock("newwork");

            loadingMediator = Facade.RetrieveMediator("LoadingMediator") as GALoadingMediator;

            InputMng.instance.Start();

            EnterLobby ();
		}

        void EnterLobby()
        {
            // Restarts the count so OnLoadFinish sees exactly the two events of this entry.
            loadFinishCount = 0;

            GARoomProxy roomProxy = GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy;

            GALobbyMediator lobbyMed = GameFacade.Instance.RetrieveMediator("LobbyMediator") as GALobbyMediator;
            // Removing then adding keeps one OnLoadFinish subscription per mediator even if the
            // command ran before; OnLoadFinish removes each after its event.
            lobbyMed.loadFinishWithName -= OnLoadFinish;
            lobbyMed.loadFinishWithName += OnLoadFinish;

            GARoomMediator roomMed = GameFacade.Instance.RetrieveMediator("RoomMediator") as GARoomMediator;
            roomMed.loadFinishWithName -= OnLoadFinish;
            roomMed.loadFinishWithName += OnLoadFinish;

            // Reset before InHall, which may set it again when friend-hall login falls back to the
            // normal lobby.
            roomProxy.IsToFriendAuthVar = false;
            // 正常显示大厅
            if (message == "back lobby")
            {
                // Returning to the lobby uses the hall mode stored on GameProxy rather than asking
                // the room proxy; any other mode value shows nothing here.
                GAGameProxy proxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
                if (proxy.LoginHallModeVar == "login to hall")
                {
                    SendNotification("LobbyMediatorshow");
                }
                else if (proxy.LoginHallModeVar == "login to friend hall")
                {
                    SendNotification("LobbyMediatorshow friend");
                }

                roomProxy.EnterLobbyModeVar = false;
            }
            else if (message == "login hall")
            {
                // Only a login hall message sets EnterLobbyModeVar true; the other two paths clear
                // it.
                roomProxy.EnterLobbyModeVar = true;
                InHall();
            }
            else
            {
                roomProxy.EnterLobbyModeVar = false;
                InHall();
            }

            // The configured area value is passed to the address proxy before GPS data is
            // initialised.
            string ip = PelleVex.GAConfigManager.instance.Get(PelleVex.GAConfigManager.ConfigLib.area);
            AddressProxy container_address = Facade.RetrieveProxy("AddressProxy") as AddressProxy;
            container_address.InitData(ip);

            GPS_proxy container_gps_proxy = Facade.RetrieveProxy("GPS_proxy") as GPS_proxy;
            container_gps_proxy.InitData();

            // Saved volumes default to 1 when never set; vibration defaults to 0 and is on only
            // for a stored value above 0.
            GAAudioClipManager.Instance.SetBKSoundVal(PlayerPrefs.GetFloat("SetVoiceMediatorbg", 1f));
            GAAudioClipManager.Instance.SetSoundVal(PlayerPrefs.GetFloat("SetVoiceMediatoreffect", 1f));
            GAAudioClipManager.Instance.SetVibrateVal((PlayerPrefs.GetFloat("SetVoiceMediatorvibration", 0f) > 0) ? true : false);
            GAAudioClipManager.Instance.PlayBKSoundStart (49000001,true);

            // 进度条更新
            if (loadingMediator.ViewComponent != null)
            {
                // Moves the bar to 0.75; OnLoadFinish raises it to 1 once the lobby mediator
                // finishes.
                loadingMediator.ViewComponent.SetProgressValue(75 * 0.01f);
            }
        }

        void InHall()
        {
            GARoomProxy roomProxy = GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy;
            // A mode other than the two known strings shows no lobby.
            string modeInfo = roomProxy.Func_GetLoginHallMode();
            if (modeInfo == "login to hall")
            {
                SendNotification("LobbyMediatorshow");
            }
            else if (modeInfo == "login to friend hall")
            {
                // Friend-hall mode needs a name from GetWxUserName. Example: mode login to friend
                // hall with an empty name shows the normal lobby and sets IsToFriendAuthVar, so
                // OnLoadFinish later sends the friend-table info request.
                if (RenvoVio.BaseCom.FriendTable.GetWxUserName() != string.Empty && RenvoVio.BaseCom.FriendTable.GetWxUserName() != null)
                {
                    SendNotification("LobbyMediatorshow friend");
                }
                else
                {
                    modeInfo = roomProxy.Func_GetLoginHallMode();
                    if (modeInfo == "login to friend hall")
                    {
                        roomProxy.IsToFriendAuthVar = true;
                    }
                    SendNotification("LobbyMediatorshow");
                }
            }

            
        }

        private void OnLoadFinish(string name)
        {
            // Every call is counted whatever the name, so any two events end the entry.
            loadFinishCount++;
            GAAlertProxy alertProxy = GameFacade.Instance.RetrieveProxy("AlertProxy") as GAAlertProxy;

            // Each mediator's handler is removed after its first event, so a later reload of that
            // view is not counted again.
            if (name.Equals("LobbyMediator"))
            {
                GALobbyMediator lobbyMed = GameFacade.Instance.RetrieveMediator("LobbyMediator") as GALobbyMediator;
                lobbyMed.loadFinishWithName -= OnLoadFinish;

                if (loadingMediator.ViewComponent != null)
                {
                    loadingMediator.ViewComponent.SetProgressValue(1f);
                }
            }
            else if (name.Equals("RoomMediator"))
            {
                GARoomMediator roomMed = GameFacade.Instance.RetrieveMediator("RoomMediator") as GARoomMediator;
                roomMed.loadFinishWithName -= OnLoadFinish;

                // The loading view is destroyed when the room mediator finishes, whether or not
                // the lobby has already reported.
                SendNotification("LoadingMediatordestroy");

                RenvoVio.GameHall.ClientMessageEvent.InitComplete = true;
            }

            // Runs only on the second event: clears the resource-loading flag, sets the mask
            // alpha, releases back lobby lock and enter lobby lock, and refreshes role info.
            if (loadFinishCount == 2)
            {
                Main.instance.IsLoadIngGameResouse = false;
                GAUIMask.InstanceVar.Func_SetMaskAlpha(200);

                GAUIMask.InstanceVar.Func_UnLock("back lobby lock");
                GAUIMask.InstanceVar.Func_UnLock("enter lobby lock");
                SendNotification("update role info");

                GARoomProxy roomProxy = GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy;

                // In the friend-auth fallback, queued alerts are cleared and all alerts, mask
                // holders and spinners are closed before asking for friend table info; otherwise a
                // stored playback code, if any, starts playback.
                if (roomProxy.IsToFriendAuthVar == true)
                {
                    alertProxy.ClearQuenevent();
                    alertProxy.bCanPushToMessageQueneVar = true;
                    GameFacade.Instance.SendNotification("AlertMediatorexitallalert");
                    GAUIMask.InstanceVar.Func_ForceUnLock();
                    GAUILoading.InstanceVar.Func_ForceHide();

                    SendNotification("RoomMediatorSendFriendTableInfo");
                }
                else
                {
                    PlayBackProxy container = GameFacade.Instance.RetrieveProxy("PlayBackProxy") as PlayBackProxy;
                    if (!string.IsNullOrEmpty(container.extern_video_code))
                    {
                        GameFacade.Instance.SendNotification("fast start playback", container.extern_video_code);
                    }
                }
            }

            // Alerts may queue again and input restarts after every event, not only the last.
            alertProxy.bCanPushToMessageQueneVar = true;
            InputMng.instance.Start();
        }

    }

    public class GAExitGameCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            // Quits through the same ExitApp call used by the update prompt's exit button.
            RenvoVio.GameHall.XDataMessage.ExitApp();
        }
    }

    public class GAGetTherewardsCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            // The body is comma-separated and needs at least three fields: for 101,x,7 the award
            // id becomes 7 and the detail request is sent for 101; the second field is not read.
            string[] goodsID = notification.Body.ToString().Split(',');
            GAMallProxy.award_id = goodsID[2];
            Send_Goods_Detail_Message(goodsID[0]);
        }




        /// <summary>
        /// 向客户端服务器发送送 获取物品名称和类型 消息
        /// </summary>
        public void Send_Goods_Detail_Message(string ItemID)
        {
            // Locks input and shows the spinner under the key MallProxy; the callbacks below
            // release that key before anything else.
            GAUIMask.InstanceVar.Func_Lock("MallProxy", 20);
            GAUILoading.InstanceVar.Func_Show("MallProxy");

            List<string> values = new List<string>();
            //物品id
            values.Add(ItemID);
            // The item id is the only value sent; GetGoods_DetailCallBack receives the result code
            // and reply text.
            RenvoVio.GameHall.SupportConnect.SendToSupportServer((RenvoVio.BaseCom.DataCommand)30, values, GetGoods_DetailCallBack);
        }
        /// <summary>
        /// 兑换物品回调
        /// </summary>
        internal void GetGoods_DetailCallBack(char re_result, string msg)
        {
            // Released before the result is checked, so any result code frees the UI.
            GAUIMask.InstanceVar.Func_UnLock("MallProxy");
            GAUILoading.InstanceVar.Func_Hide("MallProxy");

            // Result 1 means the reply holds at least 22 comma-separated fields, read by position
            // into Detail; fewer fields make the indexing throw.
            if (re_result == '1')
            {
                string[] details = msg.Split(',');
                Detail detail = new Detail();
                detail.PrizeID = details[0];
                detail.PrizeName = details[1];
                detail.PrizeValue = details[2];
                detail.PrizeType = details[3];
                detail.LImageVersion = details[4];
                detail.SImageVersion = details[5];
                detail.BImageVersion = details[6];
                detail.DImageVersion = details[7];
                detail.Sales = details[8];
                detail.Inventory = details[9];
                detail.Clicks = details[10];
                detail.SalesValue = details[11];
                detail.SalesTimer = details[12];
                detail.SalesRemainingTimer = details[13];
                detail.PrizeVirtual = details[14];
                detail.Note = details[15];
                detail.ShareNote = details[16];
                detail.ShareReward = details[17];
                detail.SupplierID = details[18];
                detail.Evaluation = details[19];
                detail.Frequency = details[20];
                detail.LimitOfdays = details[21];
                // The detail and exchange data are kept in static GAMallProxy members, so they
                // outlast this command; the quantity is fixed at 1.
                GAMallProxy proxy = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;
                GAMallProxy.detail = detail;
                GAMallProxy.goodsexchange.name = detail.PrizeName;
                GAMallProxy.goodsexchange.id = detail.PrizeID;
                GAMallProxy.goodsexchange.style = detail.PrizeVirtual;//虚拟实物界面类型
                GAMallProxy.goodsexchange.prizevalue = detail.PrizeValue;
                GAMallProxy.goodsexchange.num = "1";

                // 库存不足不允许兑换
                if (int.Parse(detail.Inventory) < 1)
                {
                    // Inventory must parse as an integer; below 1, an alert is shown and the
                    // method returns before the award view is destroyed or rewards are
                    // initialised.
                    SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("160038"), CloseAlert));
                    return ;
                }

                SendNotification("AwardMediatordestroy");

                //实物商品信息补全
                if (detail.PrizeVirtual == "2")
                {
                    // For PrizeVirtual 2, a bound phone becomes the exchange input value; without
                    // one, a prompt offers to open binding through ShwoBangding.
                    PlayerProxy playerProxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
                    Player my = playerProxy.MyInfo;
                    if (my.IsBindingPhoneVar)
                    {
                        GAMallProxy.goodsexchange.inputvalues = my.PhoneVar;
                        List<string> values = new List<string>();
                        values.Add(GAMallProxy.goodsexchange.id);
                        values.Add(GAMallProxy.goodsexchange.style);
                        values.Add(GAMallProxy.goodsexchange.prizevalue);
                        values.Add(GAMallProxy.goodsexchange.num);
                        values.Add(GAMallProxy.goodsexchange.inputvalues);
                    }
                    else
                    {
                        //做绑定验证
                        SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), "为了您的帐号安全，请完善资料", "返回", "去绑定", CloseAlert, ShwoBangding, BtnColor.red, BtnColor.green, true));
                    }

                }
                // Runs for every item in stock, including a physical item whose player has no
                // bound phone.
                proxy.InitRewards(detail.PrizeID);
            }
            // 物品不存在
            if (re_result == '0')
            {
                // Result 0 shows the server text as the alert body; any other result only releases
                // the lock.
                SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }


        }

        private void ShwoBangding()
        {
            // Opens the binding view with the argument L.
            SendNotification("BindingNumMediatorshow binding", "L");
            GABindingNumMediator putongbindingNumMediator = GameFacade.Instance.RetrieveMediator("BindingNumMediator") as GABindingNumMediator;
        }

        void CloseAlert()
        { 
        }

        void CallBack()
        { 
        }

        void SendOpenGold()
        { 
        }

        //虚拟兑换校验回调
        internal void Get_Goods_Exchange_Check_CallBack(char re_result, string msg)
        {
            // Also releases MallProxy first. Only result 1 shows an alert, chosen by field 1 of
            // the reply: 2 shows the bound phone in a confirm alert, and any other value shows a
            // type error.
            GAUIMask.InstanceVar.Func_UnLock("MallProxy");
            GAUILoading.InstanceVar.Func_Hide("MallProxy");
            if (re_result == '1')
            {
                string[] message = msg.Split(',');
                //2 实物
                if (message[1] == "2")
                {
                    PlayerProxy playerProxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
                    Player my = playerProxy.MyInfo;

                    SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("250021"),
                        GATextManager.Instance.GetByID("250022", my.PhoneVar), GATextManager.Instance.GetByID("250023"), CallBack));
                }
                //物品类型错误
                else
                    SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("250021"), "商品类型错误"));
            }
        }

        
    }

    public class GAHideAllUiCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            // Forced unlock and hide clear the mask and spinner for all keys before the views are
            // torn down.
            GAUIMask.InstanceVar.Func_ForceUnLock();
            GAUILoading.InstanceVar.Func_ForceHide();
            
            // Each name goes to whichever mediator handles it; in PureMVC a notification with no
            // interested observer does nothing, so closing views that are not open has no effect.
            SendNotification("QAMediatorDestroy");
            SendNotification("MsgMediatordestroy");
            SendNotification("UserInfoMediatordestroy");

            SendNotification("GetPasswardMediatordestroy");
            SendNotification("SetVoiceMediatordestroy");    
            SendNotification("BackPackMediatordestroy");
            SendNotification("SafeBoxMediatorDestroy");
            SendNotification("IDVersificationMediatordestroy");
            SendNotification("StoreMediatordestroy");
            SendNotification("GetPassworldMediatordestroy");
            SendNotification("ChangeNameMediatordestroy");
            SendNotification("BindingNumMediatordestroy");
            SendNotification("MallMediatorDestroy");
            SendNotification("SetAddressMediatordestroy");
            SendNotification("HeadPortraitMediatorDestroy");
            SendNotification("TicketsMediatorDestroy");
            SendNotification("FlickingMediatordestroy");
            SendNotification("TaskMediatordestory");
            SendNotification("WheelToSignUpMediatorDestroy");
            SendNotification("LobbyMediatorCloseSharePage");
            SendNotification("RoomMediatorclosewindows");
            SendNotification("LogMediatorDestroy");
            SendNotification("AwardMediatordestroy");
            SendNotification("UserRecallMediatordestroy");
            SendNotification("TopPriceMatchMediatordestroy");
            SendNotification("LuckyCardMediatordestroy");
            SendNotification("MonthCardMediatordestroy");
            SendNotification("HelpMediatordestroy");
            SendNotification("VipMediatordestroy");
            SendNotification("AgentCodeMediatorHide");
            SendNotification("HelpPaiXingYSMediatorHide");
            SendNotification("HelpPaiXingMCMediatorHide");
            SendNotification("HelpPaiXingTDHMediatorHide");
            SendNotification("RecordMediatordestroy");
            SendNotification("MahjongPlayBackMediatordestroy");
            SendNotification("PokerPlayBackMediatordestroy");
            SendNotification("ShareMediatordestroy");
            SendNotification("FriendClubMediatordestroy");
            SendNotification("HelpMainMediatordestroy");
        }
    }
}
