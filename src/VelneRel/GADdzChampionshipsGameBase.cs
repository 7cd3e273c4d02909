/*
 * Runs the championship variant of the card game on top of GADdzbarGamebase by overriding its
 * load, deal, command, settlement, restore and teardown hooks, mostly by sending named
 * notifications to the registered mediators after or before calling the base method. Loading
 * follows a fixed order: RegisterMediator, then InitLoadNonCommonList, then LoadNonCommonRes for
 * the three extra bundles. InitNonCommonRes subscribes a per-frame handler to Main.updateEvent.
 * That handler counts down expectTime and asks the desk view to refresh once per whole second. The
 * handler is unsubscribed in Func_BackLoginUnLoad and Func_DestoryExclusiveResource. Command
 * strings are read as ASCII digits, whose second character switches the ranking and exit buttons.
 */
using PelleVex;
using XLua;
using RenvoVio.GameHall;
using Common;
using RenvoVio.BaseCom;

using UnityEngine;

namespace VelneRel
{
    [Hotfix]
    public class GADdzChampionshipsGameBase : GADdzbarGamebase
    {
        #region 字段

        public const string LOGTAG = "[DdzChampionshipsGameBase]:~~~:";
	    /// <summary>
	    /// Countdown in seconds, set to 10 by the constructor, lowered each frame by
	    /// UpdateChampinshiInfo and reset to 10 once its whole-second value reaches 0.
	    /// </summary>
	    private float expectTime;

	    /// <summary>
	    /// currsecond is the floored countdown for the current frame, and persecone is the last
	    /// second already reported, so the refresh is sent only when they differ. Both start at 0.
	    /// </summary>
	    int currsecond = 0;
	    int persecone = 0;

	    #endregion

	    public GADdzChampionshipsGameBase() : base()
	    {
	        this.expectTime = 10f;
	    }

	    #region GAGameClientBase 资源加载方法

	    public override void Func_InitLoadList()
	    {
	        base.Func_InitLoadList();
	    }

	    #endregion

	    #region RegisterMediator 注册页面方法

	    public override void RegisterMediator()
	    {
	        // These five mediators are registered with the Facade so that the string notifications
	        // sent throughout this class have receivers.
	        Facade.RegisterMediator(new GADdzPokerMediator());
	        Facade.RegisterMediator(new GADdzHandPokerMediator());
	        Facade.RegisterMediator(new GADdzChampSettmentMediator());
	        Facade.RegisterMediator(new GADdzChampDeskMediator());
	        Facade.RegisterMediator(new GADdzChampMenuMediator());
	    }

	    #endregion

	    #region InitNonCommonList 页面资源加载

	    public override void InitLoadNonCommonList()
	    {
	        // These names must match those used in LoadNonCommonRes, which attaches a finish
	        // callback and sends a "<name>load" notification for each one.
	        pmVar.bundleNameVar.Add("InterestingMediator");
	        pmVar.bundleNameVar.Add("ChampionshipMediator");
	        pmVar.bundleNameVar.Add("ChampinShipRankingMediator");
	    }

	    #endregion

	    #region Func_Load 重载初始化manGameRoomVars

	    public override void Func_Load()
	    {
	        GAUIMask.InstanceVar.Func_Lock("DdzbarGamebase", 99);
		    GAUILoading.InstanceVar.Func_Show("DdzbarGamebase");
            GAUILoading.InstanceVar.Func_ShowLodingLable(GATextManager.Instance.GetByID("230006"));
			base.Func_Load();
		}

		#endregion

		#region LoadNonCommonRes 页面资源加载

		public override void LoadNonCommonRes ()
		{
            // The callback is attached before the load notification is sent, so LoadBunlefinish is
            // already in place when that mediator's load finishes. Each of the three pairs keeps
            // this order.
            GAMediatorBase.Func_SetMediatorCallBack("InterestingMediator", LoadBunlefinish);
            this.SendNotification("InterestingMediatorload");
            GAMediatorBase.Func_SetMediatorCallBack("ChampionshipMediator", LoadBunlefinish);
            this.SendNotification("ChampionshipMediatorload");
            GAMediatorBase.Func_SetMediatorCallBack("ChampinShipRankingMediator", LoadBunlefinish);
            this.SendNotification("ChampinShipRankingMediatorload");
        }
		#endregion

		#region InitNonCommonRes 页面资源初始化

        protected override void WaitChampinPeople()
        {
            // Sends the sit-down action first, then checks whether the current match has already
            // moved this user into the ready state.
            RenvoVio.GameHall.XDataMessage.click_site_down();

            MatchRoom curMatchroom = RenvoVio.GameHall.XDataMessage.m_GameClient.curMatchRoom;

            if (curMatchroom != null)
            {
                GAGameProxy gameproxyVar = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
                int currMatchID = gameproxyVar.MatchID;

                // The loading overlay and mask for "recoverygame" are removed only when the match
                // object exists and the user's state is READY_PART. In every other case they stay
                // shown.
                ChampMatchObj matchobjVar = curMatchroom.GetMatchObj(currMatchID);
                // 隐藏等待人数的
                if (matchobjVar != null && matchobjVar.user_mstate == UserChMatch_State.READY_PART)
                {
                    GAUILoading.InstanceVar.Func_Hide("recoverygame");
                    GAUIMask.InstanceVar.Func_UnLock("recoverygame");

                }

            }

        }

        public override void InitNonCommonRes()
        {
            this.SendNotification("open funny view");

            this.SendNotification("DdzMenuMediatorshowwaitting", string.Empty);

            GAUILoading.InstanceVar.Func_Hide("toppricematch");

            // Removing before adding keeps exactly one subscription even if InitNonCommonRes runs
            // more than once.
            Main.updateEvent -= this.UpdateChampinshiInfo;
            Main.updateEvent += this.UpdateChampinshiInfo;

            this.SendNotification("ChampionshipMediatorshow");
            this.SendNotification("ChampinShipRankingMediatorshow");

            this.SendNotification("DdzSettlementMediatorseletbackground");
            this.SendNotification("DdzMenuMediatorsetbuttonexittoggleactive", false);

            this.SendNotification("DdzMenuMediatorsetbtnrankingactive", false);
            this.SendNotification("DdzMenuMediatorsetbtnexitbisai", true);
            this.SendNotification("DdzDeskMediatorupdatemychampinshioinfo");

            // Marks table init as complete and pushes the championship state to the views after
            // all the show and toggle notifications above.
            this.UpdateGameState();
        }

        private void UpdateChampinshiInfo()
        {
            // Example: starting at 10 with deltaTime 0.016 gives 9.984, which floors to 9. That
            // differs from persecone 0, so one refresh is sent. Later refreshes happen at 8, 7 and
            // so on down to 0.
            expectTime -= Time.deltaTime;
            currsecond = Mathf.FloorToInt(expectTime);

            if (currsecond != persecone)
            {
                persecone = currsecond;
                this.SendNotification("DdzDeskMediatorupdatemychampinshioinfo");
            }

            // When the reported second reaches 0 the countdown restarts at 10. The next frame then
            // floors to 9, giving ten refreshes per cycle.
            if (persecone == 0)
            {
                expectTime = 10f;
            }
        }

        public void UpdateGameState()
        {
            // The flag is set before the notification is sent, so it is already true when the
            // state update goes out.
            RenvoVio.GameHall.TableMessageEvent.InitTableComplete = true;
            this.SendNotification("update championship state");
        }

        public override void Func_DealCards(string cmd)
		{
			// The base class deals first. The ranking, exit and info toggles are applied only
			// after that.
			base.Func_DealCards(cmd);

            this.SendNotification("DdzMenuMediatorsetbtnrankingactive", true);
            this.SendNotification("DdzMenuMediatorsetbtnexitbisai", true);
            this.SendNotification("DdzMenuMediatorsetbtnexitbisaienable", true);

            this.SendNotification("DdzDeskMediatorupdatemychampinshioinfo");

            this.SendNotification("ChampionshipMediatorshow alert");

            this.SendNotification("DdzMenuMediatorsettopinfoactive", true);

            this.SendNotification("DdzPokerMediatorsettopdipaiactive", false);

        }

		/// <summary>
		/// 游戏结束
		/// </summary>
		public override void Func_End()
		{
            UpdateGameState();

            this.SendNotification("DdzDeskMediatorsetheroheadnoanmation", ddzproxyVar.NDizhuSite);

            GameRoom gameRoomVar = RenvoVio.BaseCom.GameClient.GetCurGameRoom();

			// end 清理桌子
			for(int i = 0; i < 3; i++)
			{
                this.SendNotification("DdzDeskMediatorsetnomalhead" ,i);
                this.SendNotification("DdzPokerMediatorclearsendpokerbysite", i);
			}

			this.SendNotification ("DdzMenuMediatorupdatedifen", RenvoVio.GameHall.XDataMessage.m_GameClient.onebase_score.ToString());
			this.SendNotification ("openluckybox", LuckyType.Update);

			this.SendNotification ("DdzMenuMediatorupdatebeishu", "1");
            this.SendNotification("DdzDeskMediatorhidealldizhuicon");
			this.SendNotification ("DdzDeskMediatorhideallchuaiorfanhcuaiicons");

			this.SendNotification ("DdzSettlementMediatorclosesettlement");

			TableSite tblsite = RenvoVio.GameHall.GameClient.getMyPlaySite();
			if (tblsite != null)
			{
				// IsSelecteExit becomes true only when this player's end action is EA_EXIT. If no
				// site is found it keeps its previous value.
				ddzproxyVar.IsSelecteExit = tblsite.g_end_action == (sbyte)NetGameDef.EndAction.EA_EXIT ? true : false;
			}
			// The matching text and exit toggle are shown only when the player chose to continue
			// and the desk is not empty.
			if (tblsite != null && tblsite.g_end_action == (int)NetGameDef.EndAction.EA_CONTINUE && !ddzproxyVar.IsEmptyDesk)
            {
				this.SendNotification("DdzMenuMediatorsetbtntoggleexitstate", false);
				this.SendNotification("DdzMenuMediatorshowwaitting", "  新桌匹配中...");
				this.SendNotification("DdzMenuMediatorsetbuttonexittoggleactive", true);
			}

			if (gameRoomVar != null)
            {
                // The exit choice is passed on only when a current game room exists.
                RenvoVio.BaseCom.GameClient.SetExitPartState(ddzproxyVar.IsSelecteExit);
			}

			// The next part is allowed, and background music restarted, only when the desk is not
			// empty.
			if (!ddzproxyVar.IsEmptyDesk)
			{
				RenvoVio.GameHall.GameClient.SetCanStartNextPart();
				GADdzSoundHelper.instance.Func_PlayBgMusic ();
			}

			// -1 means no seat holds this role after the game ends.
			ddzproxyVar.NChuaiSite = -1;

            this.SendNotification("DdzDeskMediatorupdatemybean");

            this.SendNotification("DdzDeskMediatorupdatemycrab");

            this.SendNotification("PlayerCareMediatorhide card");
        }

		/// <summary>
		/// 初始化玩家信息.
		/// </summary>
        public override void Func_InitPlayerInfo()
        {
            base.Func_InitPlayerInfo();

            this.SendNotification("DdzMenuMediatorsetbtnrankingactive", true);
            this.SendNotification("DdzMenuMediatorsetbtnexitbisaienable", true);

            this.UpdateGameState();

            this.SendNotification("DdzDeskMediatorupdatemychampinshioinfo");
        }

		public override void Func_ReInitPlayerInfo()
		{
			ddzproxyVar.IsEmptyDesk = false;
			GameTable table = RenvoVio.GameHall.TableMessageEvent.m_gameTable;
			// Display seat 0 is skipped, so only seats 1 and up that have a TableSite get their
			// avatar and username shown.
			for (int i = 0; i < table.site_count; i++)
			{
				if (i == 0)
				{
					continue;
				}
				TableSite tablesite = table.GetTableSiteByDSite(i);
				if (tablesite != null)
				{
					this.SendNotification("DdzDeskMediatorshow persion", new GADeskInfo(i, true));
					this.SendNotification("DdzDeskMediatorshow other person name", new GADeskInfo(i, tablesite.m_player.username));
				}

			}
			this.SendNotification ("DdzMenuMediatorshowemptydeskmens", false);
			this.SendNotification ("DdzMenuMediatorsetbtnexitbisai", true);

			// Sends DdzDeskMediatorshowbaojingdeng with false for every index from 1 up to the
			// length of cardNum.
			for (int i = 1; i < this.ddzproxyVar.cardNum.Length; i++) {
				GameFacade.Instance.SendNotification ("DdzDeskMediatorshowbaojingdeng",new GADeskInfo(i, false));
			}
		}

		/// <summary>
		/// 还原牌局.
		/// </summary>
		/// <param name="cmd">Cmd.</param>
		public override void Func_Restitution(string cmd)
		{
		    // Running coroutines and any settlement animation are stopped before the UI is reset.
		    // base.Func_Restitution is called last, after this reset.
		    CoroutineManager.Instance.Stop();

		    if(GADdzSettmentScript.Instance != null)
		        GADdzSettmentScript.Instance.Func_Stop();

            this.UpdateGameState();

            this.SendNotification("DdzMenuMediatorsetbuttonexittoggleactive", false);
            this.SendNotification("ChampionshipMediatorshow");
            this.SendNotification("ChampinShipRankingMediatorshow");
            this.SendNotification("DdzMenuMediatorsetbtnexitbisai",true);
            for (int i = 1; i < this.ddzproxyVar.cardNum.Length; i++)
            {
                // Only seats whose card count is zero or less get the false flag here. Other seats
                // are left to the base restore.
                if (this.ddzproxyVar.cardNum[i] <= 0)
                {
                    GameFacade.Instance.SendNotification ("DdzDeskMediatorshowbaojingdeng",new GADeskInfo(i, false));
				}
			}

			base.Func_Restitution (cmd);
		}

	    public override void Func_BackLoginUnLoad()
	    {
	        base.Func_BackLoginUnLoad();
            // The base unload runs first. Then the per-frame handler is removed and the two
            // championship mediators are told to destroy themselves.
            Main.updateEvent -= this.UpdateChampinshiInfo;
            this.SendNotification("ChampinShipRankingMediatordestroy");
            this.SendNotification("ChampionshipMediatordestroy");
	    }

    #endregion



    #region 命令处理

    public override void Func_DealCommandsH(string cmd)
    {
        base.Func_DealCommandsH(cmd);



        // Subtracting 48 turns an ASCII digit into its value, for example '1' gives 1. The command
        // must be at least two characters long.
        int type = cmd[0] - 48;
        int state = cmd[1] - 48;

        // For example, "10" gives state 0, which disables the ranking and exit buttons and closes
        // the ranking view. Any nonzero state enables both.
        this.SendNotification("DdzMenuMediatorsetbtnrankingstate", state != 0);
        this.SendNotification("DdzMenuMediatorsetbtnexitbisaienable", state != 0);

        if (state == 0)
        {
            this.SendNotification("ChampinShipRankingMediatorcloseranking");
        }

        for (int i = 1; i < this.ddzproxyVar.cardNum.Length; i++)
        {
            GameFacade.Instance.SendNotification("DdzDeskMediatorshowbaojingdeng", new GADeskInfo(i, false));
        }

        this.SendNotification("DdzMenuMediatorsettopinfoactive", true);

        this.SendNotification("DdzPokerMediatorsettopdipaiactive", false);
    }

    public override void Func_DealCommandsI(string cmd)
    {
        base.Func_DealCommandsI(cmd);

        for (int i = 1; i < this.ddzproxyVar.cardNum.Length; i++)
        {
            GameFacade.Instance.SendNotification("DdzDeskMediatorshowbaojingdeng", new GADeskInfo(i, false));
        }

        this.SendNotification("DdzMenuMediatorsettopinfoactive", true);

        this.SendNotification("DdzPokerMediatorsettopdipaiactive", false);
    }
    public override void Func_PlayCard(string cmd)
    {
        base.Func_PlayCard(cmd);
    }

    public override void Func_ShowFirst(string msg)
    {
        base.Func_ShowFirst(msg);

    }


    public override void Func_CardEvent(string cmd)
    {
        base.Func_CardEvent(cmd);

        string param = cmd;
        // The second character is read the same way as in Func_DealCommandsH, so "x0" closes the
        // ranking view.
        int state = param[1] - 48;

        this.SendNotification("DdzMenuMediatorsetbtnrankingstate", state != 0);
        this.SendNotification("DdzMenuMediatorsetbtnexitbisaienable", state != 0);

        if (state == 0)
        {
            this.SendNotification("ChampinShipRankingMediatorcloseranking");
        }
    }



    public override void Func_Settlement(string str)
    {
        base.Func_Settlement(str);

        // After settlement the ranking and exit buttons are always disabled and the ranking view
        // is closed, whatever the command said before.
        this.SendNotification("DdzMenuMediatorsetbtnrankingstate", false);
        this.SendNotification("DdzMenuMediatorsetbtnexitbisaienable",false);
        this.SendNotification("ChampinShipRankingMediatorcloseranking");
    }

    public override void Func_CleatTable()
    {
        // Stops the same coroutine and settlement work as Func_Restitution before the empty-desk
        // members and the card display are hidden.
        CoroutineManager.Instance.Stop();

        if (GADdzSettmentScript.Instance != null)
            GADdzSettmentScript.Instance.Func_Stop();

        this.SendNotification("DdzMenuMediatorshowemptydeskmens",false);
        this.SendNotification("PlayerCareMediatorhide card");

    }
    #endregion

    #region 道具处理

    public override void Func_UsedProps(int siteFrom, int siteTo, int type, int count)
    {
        base.Func_UsedProps(siteFrom, siteTo, type, count);
    }

    #endregion

		#region 销毁mediator或其它变量资源


        public override void Func_DestoryExclusiveResource()
        {

            // Removing the handler again is harmless if Func_BackLoginUnLoad already removed it,
            // because removing a delegate that is not subscribed does nothing.
            Main.updateEvent -= this.UpdateChampinshiInfo;
            this.SendNotification("LuckBoxMediatordestroy");
            this.SendNotification("ChallengTaskMediatordestroy");
              
        }
		#endregion
    }
    }
