/*
 * Queues server table events as strings and replays them on the main loop by reflection. Each
 * entry has the form 'MethodName^count^types^arg1^...'. DealMessage takes one entry per call,
 * subject to a time delay and to scene and table readiness, and On_TableMsgEvent then invokes the
 * public method of that name with converted arguments. The handlers keep the current table, own
 * seat and user id in static fields that GameClient reads. Most game data goes on to the UI as
 * GameFacade notifications, and On_MessageFromClient fans out game payloads by their leading type
 * letter.
 */
using System;
using System.Reflection;
using System.Collections;

using UnityEngine;
using RenvoVio.BaseCom;

using PelleVex;
using Common;


namespace RenvoVio.GameHall
{
	/// <summary>
	/// 事件处理
	/// </summary>
	public class TableMessageEvent
	{
        internal static Boolean InitSceneComplete = false;
		internal static GameTable m_gameTable = null;
		internal static GameMember m_gameMember = null;
		internal static TableSite m_tableSite = null;
		internal static int my_userid = -1;
        internal static string pre_userinfo_msg = null;
        internal static string[] siteinfo_msg = new string[12];

        internal static GameClient g_client = null;

        static ArrayList dataMessages = ArrayList.Synchronized(new ArrayList(10));

        internal static int pre_tableid = 0;

        /// <summary>
        /// When false, DealMessage holds back On_MessageFromClient entries until
        /// On_Flush_TableUserInfo sets it to true again.
        /// </summary>
        internal static Boolean InitTableComplete = true;

        /// <summary>
        /// Prefix of a queued client message carrying one string argument; the character right
        /// after it is the payload's type letter.
        /// </summary>
        private static string MSG_MARK = "On_MessageFromClient^1^1^";

        /// <summary>
        /// 类初始化
        /// </summary>
        internal TableMessageEvent()
		{
            // Resets the shared static delay, so creating an instance releases any pending hold.
            message_delay_time = 0;
		}

        /// <summary>
        /// 是否观战玩家
        /// </summary>
        /// <returns></returns>
        internal static bool isViewer()
        {
            // Always false, so callers such as GameClient.getMyPlaySite always treat the player as
            // seated.
            return false;
        }

		
		/// <summary>
		/// 初始化游戏成员数量，创建反射实例。
		/// </summary>
		internal static void InitMyGameMember(String msg)
        {
            if (m_gameMember == null)
            {
                m_gameMember = new GameMember();
                // '1111,' is prepended so that the first field of msg lands at index 1, e.g. msg
                // '5023,x' gives my_userid 5023. This runs only once, while m_gameMember is null.
                string cmsg = "1111," + msg;
                String[] arrstr = cmsg.Split(',');
                my_userid = int.Parse(arrstr[1]);
            }
        }
		
		/// <summary>
		/// 检查是否有玩牌的消息
		/// </summary>
		/// <returns></returns>
		internal static bool CheckHasPlayMessage()
		{
		    String mark = MSG_MARK;
		    int MSGMarkLen = mark.Length;
		    
			lock (dataMessages.SyncRoot) 
			{
				for (int ii=0; ii<dataMessages.Count;ii++)
				{
					String datastr = (string)(dataMessages[ii]);
					if (datastr.StartsWith(mark))
					{
	                    // Returns true if any queued client message of type F, J, K or H is
	                    // present anywhere in the queue, not only at its head.
	                    char dataType = datastr[MSGMarkLen];
	                    if (dataType == 'F' || dataType == 'J' || dataType == 'K' || dataType=='H')
	                        return true;
	                }
				}
            }
            
            return false;
        }

        /// <summary>
        /// Absolute Time.time before which DealMessage dispatches nothing; 0 means no hold.
        /// </summary>
        private static float message_delay_time = 0;

        internal static void SetMessageDelayTime(float delaytime)
        {
            lock (dataMessages.SyncRoot)
            {
                // E.g. delaytime 1.5 at Time.time 10 holds the queue until 11.5; a zero or
                // negative delay clears the hold.
                if (delaytime <= 0)
                    message_delay_time = 0;
                else
                    message_delay_time = Time.time + delaytime;
            }
        }
            

        internal void DealMessage()
        {
            // Nothing is dispatched until the scene reports ready, and entries keep accumulating
            // in the meantime.
            if (!InitSceneComplete)
                return;
            lock (dataMessages.SyncRoot)
            {
                try
                {
                if (message_delay_time > Time.time)
                    return;

                message_delay_time = 0;
   
                if (dataMessages.Count > 0)
                {
                    String datastr = (string)(dataMessages[0]);

                    // While the table is not ready, the head entry stays queued, and because only
                    // the head is examined, everything behind it waits as well.
                    if (!InitTableComplete && datastr.IndexOf("On_MessageFromClient") >= 0)
                        datastr=null;

                    if (datastr != null)
                    {
                        // The entry is removed before it is invoked, so one whose handler throws
                        // is logged below and dropped rather than retried.
                        dataMessages.RemoveAt(0);
                        On_TableMsgEvent(datastr);
                    }
                }
                }
                catch (System.Exception ex)
                {
                    Common.Console.LogErrorThread(ex.ToString());
                } 
            }    
        }

        public static void addMessage(String msg){
        	lock (dataMessages.SyncRoot) {
				dataMessages.Add(msg);
			}      	       
        }

        public static void InitMessage()
        {
            lock (dataMessages.SyncRoot)
            {
                try
                {
                // Clears the queue except for On_Kick_User entries; ii-- offsets the shift after
                // RemoveAt so that no entry is skipped.
                for (int ii = 0; ii < dataMessages.Count; ii++)
                {
                    String datastr = (string)(dataMessages[ii]);
                    if (datastr.IndexOf("On_Kick_User") >= 0)
                        continue;

                    dataMessages.RemoveAt(ii);
                    ii--;
                }
                }
                catch (System.Exception)
                {
                    ;
                }
            }
        }
        
        private void On_TableMsgEvent(String msg)
        {
            // Fields are split on '^': field 0 names a public method of this class, field 1 gives
            // the argument count, and field 2 holds one type character per argument ('0' parses as
            // int, anything else stays a string). The arguments start at field 3, e.g.
            // 'On_Site_Down^3^001^2^0^ok' calls On_Site_Down(2, 0, "ok"). Unknown names are
            // printed to the console and skipped.
            String[] params_str = msg.Split('^');
            MethodInfo mi = this.GetType().GetMethod(params_str[0]);
            if(mi == null)
            {
                System.Console.Out.WriteLine("exec null:" + params_str[0]);
                return;
            }
                
            int paramcont = Int32.Parse(params_str[1]);
            if (paramcont == 0)
                mi.Invoke(this, null);
            else {
	            String paramstr = params_str[2];
	            object[] paramobjs = new object[paramcont];
	            for (int ii = 0; ii < paramcont; ii++) {
	                String curparam = params_str[3+ii];
	                if (paramstr[ii]=='0')
	                    paramobjs[ii] = Int32.Parse(curparam);
	                else
	                    paramobjs[ii] = curparam;
	                
	            }
	            mi.Invoke(this, paramobjs);
	        }
        }
    
		public void On_ConnectClose()
        {
        }

        public void On_GameClientClose()
        {
            
        }

        public void On_MissMyPlayCard()
        {
        }

        public void On_MyPlay_Option(String msg)
        {
            // Ignored when no seat has been resolved yet.
            if (m_tableSite != null) {
	            m_tableSite.setActionValue(msg);
            }
        }

        /// <summary>
        /// 玩牌中取到自己携带金币数
        /// </summary>
        /// <param name="tableid"></param>
        /// <returns></returns>
        internal static int GetMyTableMoney(int tableid)
        {
            TableSite tablesite = null;
            // Uses the own seat (display site 0) of the given table, and falls back to
            // MyTableInfo.input_money when the table or the seat is not found.
            GameTable gtable = g_client.getGameTable(tableid);
            if (gtable != null)
                tablesite = gtable.GetTableSiteByDSite(0);

            if (tablesite != null)
                return tablesite.getCurMoney();
            else
                return MyTableInfo.input_money;
        }

        public void On_Table_MoneyInput(int init_input, int min_input, int max_input, int myamoney)
        {

        }

        public void On_Table_MoneyInput_Re(int err_code, String err_msg)
        {
            // Only error code 6 is forwarded to the current game, together with the current
            // table's id.
            if (err_code == 6)
            {
                GAGameProxy game_proxy = GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;
                 if (game_proxy.CurGame != null){
                    game_proxy.CurGame.Func_TakeInCallBack(m_gameTable.tableId,err_code,err_msg);
                }
            }
        }


        /// <summary>
        /// 玩家2坐下／或站起
        /// </summary>
        /// <param name="site">玩家2坐落的　位置码,　当玩家2站起时，是问号的ascii码</param>
        public void On_Site_Down(int site, int err_code, String err_msg)
        {

            GAGameProxy game_proxy = GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;
            if (game_proxy.CurGame != null){
                game_proxy.CurGame.Func_OnSiteDown(site);
                GameFacade.Instance.SendNotification("AlertMediatorcheck same ip");
            }
        }

        public void On_Site_StandUp(int usite)
        {
            GAGameProxy game_proxy = GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;
            // A stand-up at seat 0, the display seat used for the player's own site, is ignored
            // here.
            if (game_proxy.CurGame != null && usite != 0){
                game_proxy.CurGame.Func_OnSiteStandUp(usite, false);
                GameFacade.Instance.SendNotification("AlertMediatorcheck same ip");
            }
        }



        /// <summary>
        /// 台面用户信息改变．玩家进入
        /// </summary>
        /// <param name="tableid"></param>
        public void On_Flush_TableUserInfo(int tableid)
        {
            // Set first, so queued client messages resume even if the table or seat lookup below
            // fails.
            InitTableComplete = true;

            m_gameTable = g_client.getGameTable(tableid);
            if (m_gameTable == null)
                return;

            // The id is published to GameClient and XDataMessage even if the seat lookup that
            // follows fails.
            GameClient.tableId = tableid;

            XDataMessage.tableId = tableid;
            

            m_tableSite = m_gameTable.GetTableSiteByDSite(0);
            if (m_tableSite == null)
                return;

            
            bool initTable = false;
            // 'init scene' is sent when the table id differs from the last one or the table info
            // string has changed. CloseTable resets both, so the next flush always sends it.
            if (pre_tableid != m_gameTable.tableId)
            {
                pre_tableid = m_gameTable.tableId;
                initTable = true;
            }

            String msg = m_gameTable.GetTableInfo();
            if (pre_userinfo_msg == null ||
                !pre_userinfo_msg.Equals(msg) || initTable)
            {
                pre_userinfo_msg = msg;
                GameFacade.Instance.SendNotification("init scene");
            }
            
            // When isreconn_game is 0, the recovery loading view and mask are cleared.
            if (g_client.isreconn_game == 0)
            {
                GAUILoading.InstanceVar.Func_Hide("recoverygame");
                GAUIMask.InstanceVar.Func_UnLock("recoverygame");
            }
            
        }


        public static void ClearTable()
        {
            // Besides resetting the change detection, this drops the table and seat references, so
            // getMyPlaySite returns null and GameClient's seat-only sends are skipped.
            CloseTable();
            m_tableSite = null;
            m_gameTable = null;
        }

        public static void CloseTable() {

        	pre_tableid = 0;
        	pre_userinfo_msg = null;
        }


        public void BackToHall()
        {
            ClearTable();
        }


        public void On_Flush_TableUserMoney(int tableid)
        {
            // Only refreshes the table reference.
            m_gameTable = g_client.getGameTable(tableid);
        }

        public void On_Flush_TableSite(int tableid, int usite, int fullinfo)
        {
	            GameFacade.Instance.SendNotification("players join game", usite);
        }

        public void On_TableWin_ToFront()
        {
        }

        public void On_TableWinClose()
        {
            m_gameTable = null;
        }

        public void On_ExitTableByAlert(String notifymsg)
        {
            
        }
        
        public void On_WinGameRenwu(int wtype)
        {
        }


       
        public void On_MessageFromClient(string datastr)
        {
           
            if (datastr == null || datastr.Length == 0)
                return;

            // The first character picks the notification and the rest goes along as its data; null
            // or empty payloads are ignored.
            char dataType = datastr[0];
            
            string strData = datastr.Substring(1);
            switch (dataType)
            {
                case 'B':
                    GameFacade.Instance.SendNotification("newwork", strData);
                    break;
                case 'D'://for this type
                    Common.Console.LogError("This D Commands");
                    break;
                case 'X': //重登临时
                    break;
                case 'F':
                    GameFacade.Instance.SendNotification("deal cards", strData);
                    break;
                case 'Z':
                    GameFacade.Instance.SendNotification("update card", strData);
                    break;
                case 'J':
                    GameFacade.Instance.SendNotification("card event", strData);
                    break;
                case 'K':
                    GameFacade.Instance.SendNotification("play card", strData);
                    break;
                case 'L':
                    GameFacade.Instance.SendNotification("show score", strData);  
                    break;
                case 'M':
                    GameFacade.Instance.SendNotification("show zhama effect", strData);
                    break;
                case 'V'://显示胡　麻将
                    GameFacade.Instance.SendNotification("show hu", strData);
                    break;

                case 'Y'://　靠档
                    GameFacade.Instance.SendNotification("deal_y_commands", strData);
                    break;
                case 'U':
                	GameFacade.Instance.SendNotification("deal_u_commands", strData);
                    break;
                case '@':        //麻将的任务消息
                    {
                        // For '@', the second character picks a task notification. The 'D' case
                        // forwards strData with that letter kept, the other cases forward taskMsg
                        // without it, and 'X' and 'Z' do nothing.
                        char taskType = strData[0];
                        string taskMsg = strData.Substring(1);
                        switch (taskType)
                        {
                            case 'D'://任务恢复
                                GameFacade.Instance.SendNotification("restitution", strData);
                                break;
                            case 'F'://金花任务处理
                                GameFacade.Instance.SendNotification("jinhuabartask", taskMsg);
                                break;
                            case 'I':       //锦州丢数字积分
                                GameFacade.Instance.SendNotification("dealjzdnumberioner", taskMsg);
                                break;
                            case 'X'://炸弹
                                break;
                            case 'J':       //玩法的有趣玩法处理
                                GameFacade.Instance.SendNotification("interestingplay", taskMsg);
                                break;
                            case 'Z':       //组消息  
                                break;
                            case 'G':
                                GameFacade.Instance.SendNotification("daguodi", taskMsg);
                                break;
                            case 'K':
                                GameFacade.Instance.SendNotification("dealcommandsatk", taskMsg);
                                break;
                            case 'Y':
                                GameFacade.Instance.SendNotification("dealcommandsaty", taskMsg);
                                break;
                            case 'H':
                                GameFacade.Instance.SendNotification("dealcommandsath", taskMsg);
                                break;                                  
                        }
                    }
                    break;
                case 'H':
                    GameFacade.Instance.SendNotification("deal h commands", strData);
                    break;
                case 'I':
                    GameFacade.Instance.SendNotification("deal_i_commands", strData);
                    break;
                case 'G':
                    GameFacade.Instance.SendNotification("get card", strData);
                    break;
                case 'P':
                    GameFacade.Instance.SendNotification("deal_P_commands", strData);
                    break;
                case 'T':       //自动玩牌
                    GameFacade.Instance.SendNotification("auto play state", strData);
                    break;
                default:
                    break;
            }
        }

        public void CheckRecoveryGame()
        {
            GameFacade.Instance.SendNotification("BubbleMediatorhide disconnection tip");
            // Passes the pending queue object itself, not a copy, to the recovery handler.
            GameFacade.Instance.SendNotification("recoverygame", dataMessages);
        }

        public void On_ShowMatchAwardInfo()
        {
            MatchInfo matchInfo = GameClient.GetCurMatchInfo();
            GameRoom room = GameClient.GetCurGameRoom();
            // Starts the current game only before the match's first game, when cur_gamecount is 0.
            if (matchInfo.cur_gamecount == 0)
            {
                GAGameProxy game_proxy = GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;
                game_proxy.CurGame.Func_Start();
            }
        }

        public void On_Kick_User(int dsite, int err_code)
        {
            GAGameProxy game_proxy = GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;
            switch (err_code)
            {
                // Only code 0 acts, standing the seat up with the flag set to true; codes 1 to 4
                // and any other code do nothing.
                case 0:///被踢
                    if(game_proxy.CurGame!=null){
                        game_proxy.CurGame.Func_OnSiteStandUp(dsite, true);
                    }
                     break;
                case 1:
                    break;
                case 2:
                    break;
                case 3:
                    break;
                case 4:
                    break;
            }
        }


        public void On_Use_Daoju(int act_site, int to_site, int daoju_item, int use_count, int err_code)
        {
            switch (err_code)
            {
                // Only a successful use, code 0, reaches the current game.
                case 0:
                    GAGameProxy game_proxy = GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;
                    if(game_proxy.CurGame!=null){
                        game_proxy.CurGame.Func_UsedProps(act_site,to_site,daoju_item,use_count);
                    }
                    
                    break;
                case 1:
                    break;
                case 2:
                    break;
            }
        }

        public void On_User_Ready(int usite, int readyok)
        {
            // readyok is sent on as text alongside the seat number.
            GameFacade.Instance.SendNotification("onuserreadyinfriendtable", usite, readyok.ToString());
        }


        public void On_AnimalRun_Start(int part_id, int win_id)
        {
            int color_id = 0, animal_id = 0;
            System.Collections.Generic.List<float> ar = new System.Collections.Generic.List<float> ();
            // Collects a pair of values for each of 6 colours times 10 animals, giving 120 floats
            // in colour-major order. The pair for colour c and animal a starts at index
            // (c*10+a)*2, e.g. colour 1, animal 3 starts at 26.
            for (int ii = 0; ii < 6; ii++)
            {
                color_id = ii;///锦州动物棋
                for (int jj = 0; jj < 10; jj++)
                {
                    animal_id = jj;
                    float[] anim_data = RenvoVio.Client_Animal.TableWin.get_animal_range_speed(part_id, color_id, animal_id);
                    Debug.Log("anim_data[0] =  " + anim_data [0]);
                    Debug.Log("anim_data[1] =  " + anim_data [1]);
                    ar.Add(anim_data [0]);
                    ar.Add(anim_data [1]);

                }
            }
            GameFacade.Instance.SendNotification ("AnimalrunMediatorstart", ar);

        }



     
        /// <summary>
        /// 位置gps已更新
        /// </summary>
        /// <param name="usite"></param>
        public void On_Site_GpsInfo(int usite)
        {
            TableSite site = m_gameTable.GetTableSiteByDSite(usite);
            // Notifies only for another seat (usite not 0), and only while the friend-table game
            // count is 0 and no game is being played.
            if (site!=null && FriendTable.GetGameCount() == 0 && !GameClient.IsOnPlaying() && usite!=0)
                GameFacade.Instance.SendNotification("GPSMediatorset_site_down", usite, "1");
         
        }

        
        
	}
}
