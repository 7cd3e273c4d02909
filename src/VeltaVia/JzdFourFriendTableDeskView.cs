/*
 * Two view classes for a four-seat friend-table game. The desk view finds per-seat anchors, head
 * images, chat tips and score labels under baseParentVar, and the menu view sets up the
 * friend-room buttons and a countdown bar. Func_InitUI in each class fills the fields the other
 * overrides read, so it has to run first. The menu view subscribes TimebankRefreshTime to
 * Main.updateEvent, which lowers dproxyVar.ExpTimeBankVar every frame; Func_StartTimerBank resets
 * that value and Func_StopTimeBankClock unsubscribes. Each cb* method calls the base
 * implementation of one override, so callers can reach base behaviour past the override.
 */
using PelleVex;
using VelneRel;
using RenvoVio;
using Common;
using RenvoVio.GameHall;
using System;
using System.Collections.Generic;

using XLua;
using UnityEngine;

namespace VeltaVia
{
	/// <summary>
	/// Desk view for the four-seat friend table, working with seats 0 to 3 under baseParentVar.
	/// </summary>
	public class JzdFourFriendTableDeskView : JzdFourDeskView
	{
		/// <summary>
		/// One chat-tip object per desk seat, indexed by the site returned from getUserDSiteByUID,
		/// so valid indices are 0 to 3.
		/// </summary>
		private GameObject[] chatTipsVar;
		private Transform playercardpos0Var;
		private Transform playercardpos1Var;
		private Transform playercardpos2Var;
		private Transform playercardpos3Var;
		private Transform playercardpos4Var;
		private Transform playerPropPos0Var;
		private Transform playerPropPos1Var;
		private Transform playerPropPos2Var;
		private Transform playerPropPos3Var;
		private Transform playerPropPos4Var;
		/// <summary>
		/// Default head texture, taken from seat 1's wxImg during Func_InitUI and put back on any
		/// seat whose user has no image URL.
		/// </summary>
		private Texture _mWxHeadDeaufltVar;

      	public JzdFourFriendTableDeskView(UIAsset asset):base(asset){

     	}

		protected override void Func_InitView ()
		{
            base.Func_InitView ();
		}
		public override void Func_InitUI ()
		{
            base.Func_InitUI ();

            // Sized for four seats; a site index outside 0 to 3 would throw
            // IndexOutOfRangeException when used.
            chatTipsVar=new GameObject[4];
            _ftableJushuVar=this.baseParentVar.Find ("3/friendgamecount").gameObject;
            playercardpos0Var = this.baseParentVar.Find ("0/playercardpos0");
            playercardpos1Var = this.baseParentVar.Find ("1/playercardpos1");
            playercardpos2Var = this.baseParentVar.Find ("2/playercardpos2");
            playercardpos3Var = this.baseParentVar.Find ("3/playercardpos3");
            playerPropPos0Var = this.baseParentVar.Find ("0/chair/playerPropPos0");
            playerPropPos1Var = this.baseParentVar.Find ("1/chair/playerPropPos1");
            playerPropPos2Var = this.baseParentVar.Find ("2/chair/playerPropPos2");
            playerPropPos3Var = this.baseParentVar.Find ("3/chair/playerPropPos3");
            // Read here, before Func_SetUsername can load a web texture into wxImg, so the
            // original default is kept.
            _mWxHeadDeaufltVar = _usernameVar [1].transform.Find ("wxImg").GetComponent<UITexture> ().mainTexture;
            // Seats 1 to 3 get press handlers on both the head and the wxImg background; seat 0
            // gets none. The handlers ignore the pressed flag, so both press and release reach
            // onPressFTableHeadVar.
            UIEventListener.Get(_headVar[1]).onPress+=OnPressUserHead1;
            UIEventListener.Get(_headVar[2]).onPress+=OnPressUserHead2;
            UIEventListener.Get(_headVar[3]).onPress+=OnPressUserHead3;
            UIEventListener.Get(_usernameVar[1].transform.Find("wxImg/bg").gameObject).onPress+=OnPressUserHead1;
            UIEventListener.Get(_usernameVar[2].transform.Find("wxImg/bg").gameObject).onPress+=OnPressUserHead2;
            UIEventListener.Get(_usernameVar[3].transform.Find("wxImg/bg").gameObject).onPress+=OnPressUserHead3;

            chatTipsVar [0]=this.baseParentVar.Find ("0/chattips").gameObject;
            chatTipsVar [1]=this.baseParentVar.Find ("1/chattips").gameObject;
            chatTipsVar [2]=this.baseParentVar.Find ("2/chattips").gameObject;
            chatTipsVar [3]=this.baseParentVar.Find ("3/chattips").gameObject;
            // Chat tips start hidden and are shown only by Func_ShowPlayerChattips.
            for(int i=0;i<chatTipsVar.Length;i++){
                chatTipsVar[i].gameObject.SetActive(false);
            }
            _ftableJushuVar.transform.Find ("difen").GetComponent<UILabel> ().text = GATextManager.Instance.GetByID("310020");
			// The current base score goes into the difennum label beside the localized difen
			// caption.
			int curDifen =RenvoVio.BaseCom.FriendTable.GetCurDifen ();
			_ftableJushuVar.transform.Find ("difennum").GetComponent<UILabel> ().text = curDifen.ToString();
            this.baseParentVar.Find("Object/Label").GetComponent<UILabel>().text = RenvoVio.BaseCom.FriendTable.GetCurFriendTableId();

		}
        void OnPressUserHead1(GameObject go,bool pressed){
            this.onPressFTableHeadVar(1);
        }
        void OnPressUserHead2(GameObject go,bool pressed){
            this.onPressFTableHeadVar(2);
        }
        void OnPressUserHead3(GameObject go,bool pressed){
            this.onPressFTableHeadVar(3);
        }
        void OnPressUserHead4(GameObject go,bool pressed){
            this.onPressFTableHeadVar(4);
        }
        /// <summary>
        /// Shows the game counter as two labels, for example GetGameCount 3 and GetMaxGameCount 8
        /// give "3" and "/8".
        /// </summary>
        public override void Func_SetFtableJuShu ()
		{
            this._ftableJushuVar.SetActive (true);
            this._ftableJushuVar.transform.Find ("Label").GetComponent<UILabel>().text=GATextManager.Instance.GetByID("310006");
			int curGame =RenvoVio.BaseCom.FriendTable.GetGameCount ();
			this._ftableJushuVar.transform.Find ("cur").GetComponent<UILabel>().text=curGame.ToString();
            this._ftableJushuVar.transform.Find ("total").GetComponent<UILabel>().text="/"+RenvoVio.BaseCom.FriendTable.GetMaxGameCount ().ToString();
		}
        /// <summary>
        /// After the base update, fills the seat's head image and owner marker. A negative NsiteVar
        /// is skipped. An empty username hides both wxImg and uid for that seat.
        /// </summary>
        public override void Func_SetUsername(VelneRel.GADeskInfo dinfo){
            base.Func_SetUsername (dinfo);
            if(dinfo.NsiteVar>=0){
                if(!string.IsNullOrEmpty(dinfo.UsernameVar)){
                    string userHeadUrl=dinfo.UserimageVar;
                    // An empty URL or "-" means no picture, so the default texture from
                    // Func_InitUI is used instead of a web load.
                    if(!string.IsNullOrEmpty(userHeadUrl)&&!userHeadUrl.Equals("-")){
                        GALoadWebTexture.InstanceVar.Func_LoadTexture2D(_usernameVar[dinfo.NsiteVar].transform.Find("wxImg").gameObject,userHeadUrl);
                    }else{
                        _usernameVar[dinfo.NsiteVar].transform.Find("wxImg").GetComponent<UITexture>().mainTexture=_mWxHeadDeaufltVar;
                    }
                    // The marker sprite is shown only on the seat that matches GetRoomOwnerSite.
                    if(RenvoVio.BaseCom.FriendTable.GetRoomOwnerSite()==dinfo.NsiteVar){
                        _usernameVar[dinfo.NsiteVar].transform.Find("wxImg/Sprite").gameObject.SetActive(true);
                    }else{
                        _usernameVar[dinfo.NsiteVar].transform.Find("wxImg/Sprite").gameObject.SetActive(false);
                    }
                    _usernameVar[dinfo.NsiteVar].transform.Find("wxImg").gameObject.SetActive(true);
                }else{
                    _usernameVar[dinfo.NsiteVar].transform.Find("wxImg").gameObject.SetActive(false);
                    _usernameVar[dinfo.NsiteVar].transform.Find("uid").gameObject.SetActive(false);
                }

            }
        }
		/// <summary>
		/// The list order is the seat order, so index 0 in the list is seat 0's card anchor.
		/// </summary>
		public override void Func_InitPlayerCardPosition ()
		{
			List<Transform> transformList = new List<Transform> ();
			transformList.Add (playercardpos0Var);
            transformList.Add(playercardpos1Var);
            transformList.Add(playercardpos2Var);
            transformList.Add(playercardpos3Var);
            oncoordinateVar("playerCard",transformList);
		}
		/// <summary>
		/// Prop anchors are passed in the same seat order as the card anchors.
		/// </summary>
		public override void Func_InitPlayerPropPosition ()
		{
			List<Transform> transformList = new List<Transform> ();
            transformList.Add(playerPropPos0Var);
            transformList.Add(playerPropPos1Var);
            transformList.Add(playerPropPos2Var);
            transformList.Add(playerPropPos3Var);
            oncoordinateVar("PlayerProp",transformList);
		}
        /// <summary>
        /// Writes each seat's running score into its uid label. _usernameVar is indexed by i, so
        /// SiteCountVar must not exceed its length.
        /// </summary>
        public override void Func_ShowJzdFiveFtableScore(){
            
            for (int i = 0; i < jzdproxyVar.SiteCountVar; i++) {
                RenvoVio.BaseCom.TableSite item =RenvoVio.BaseCom.FriendTable.GetTableSiteByDSite(i);
                _usernameVar [i].transform.Find ("uid").gameObject.SetActive (true);
                if (item != null) {
                    string ct = "+";
                    // Only positive values get a "+" prefix; negatives already carry "-" from
                    // ToString. For example 25 gives "+25", -10 gives "-10" and 0 gives "0".
                    if (item.getCurMoney () > 0) {
                        ct = "+";
                    } else {
                        ct = string.Empty;
                    }
                    _usernameVar [i].transform.Find ("uid").GetComponent<UILabel> ().text = ct + item.getCurMoney ().ToString ();
                }else{
                    _usernameVar [i].transform.Find ("uid").GetComponent<UILabel> ().text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Shows a voice-chat tip with its length on the sender's seat and hides it after that
        /// delay.
        /// </summary>
        public override void Func_ShowPlayerChattips(VelneRel.ChatInfo info){

            Int32 uid = Convert.ToInt32 (info.uid);
            Int32 time = info.length;
            RenvoVio.BaseCom.GameTable table = TableMessageEvent.m_gameTable;
      
            // -1 means the UID has no seat at this table, and then nothing is shown.
            Int32 userSiteVar = table.getUserDSiteByUID (uid);
            if (userSiteVar != -1) {
                chatTipsVar[userSiteVar].transform.Find("time").gameObject.SetActive(true);
                chatTipsVar[userSiteVar].transform.Find("time").GetComponent<UILabel>().text = time.ToString();
                // DelayHideTip is added only once per tip object and reused. Its delaytime is
                // reset on every message, so a newer message restarts the delay.
                if(chatTipsVar[userSiteVar].GetComponent<DelayHideTip>()==null){
                chatTipsVar[userSiteVar].gameObject.AddComponent<DelayHideTip>();
                }
                chatTipsVar[userSiteVar].GetComponent<DelayHideTip>().delaytime=time;
                chatTipsVar[userSiteVar].gameObject.SetActive(true);
            }
        }
        void TimeFinish(GameObject go){
            go.SetActive(false);
        }

        /// <summary>
        /// The room id label is refreshed only while _view is non-null.
        /// </summary>
        public override void Func_ShowFriendRoomId(){
            if (_view != null) {
                this.baseParentVar.Find ("Object/Label").GetComponent<UILabel> ().text = RenvoVio.BaseCom.FriendTable.GetCurFriendTableId ();
            }
        }

        // virtual method wrapper
		public	void	cbf()
		{
			// Calls the base version directly, skipping this class's override.
			base.Func_InitView ();
		}

		// virtual method wrapper
		public	void	cbg()
		{
			base.Func_InitUI ();
		}

		// virtual method wrapper
		public	void	cbh()
		{
			base.Func_SetFtableJuShu ();
		}

		// virtual method wrapper
		public	void	cbi(VelneRel.GADeskInfo P0)
		{
			base.Func_SetUsername ( P0);
		}

		// virtual method wrapper
		public	void	cbj()
		{
			base.Func_InitPlayerCardPosition ();
		}

		// virtual method wrapper
		public	void	cbk()
		{
			base.Func_InitPlayerPropPosition ();
		}

		// virtual method wrapper
		public	void	cbl()
		{
			base.Func_ShowJzdFiveFtableScore ();
		}

		// virtual method wrapper
		public	void	cbm(VelneRel.ChatInfo P0)
		{
			base.Func_ShowPlayerChattips ( P0);
		}

		// virtual method wrapper
		public	void	cbn()
		{
			base.Func_ShowFriendRoomId ();
		}

	}

	/// <summary>
	/// Menu view for the four-seat friend table: room buttons, mic and luck-box anchors, and the
	/// time-bank countdown bar.
	/// </summary>
	public class JzdFourFriendTableMenuView : JzdFourMenuView
	{
			/// <summary>
			/// Countdown bar that Func_StartTimerBank moves under the active seat's time parent.
			/// </summary>
			private UnityEngine.GameObject _timerBankerVar;
			/// <summary>
			/// Remaining time-bank seconds, rounded, recomputed every frame.
			/// </summary>
			private int tbankcurrsecond;
			/// <summary>
			/// Last value copied from tbankcurrsecond.
			/// </summary>
			private int tbankpersecone;
      	public JzdFourFriendTableMenuView(UIAsset asset):base(asset){

     	}

		protected override void Func_InitView ()
		{
            base.Func_InitView ();
			
		}
		public override void Func_InitUI ()
		{
            base.Func_InitUI ();

            _friendtablebuttonsVar=this.baseParentVar.transform.Find ("anchorbtm/friendtablebuttons").gameObject;
            _btnftbleBackLobbyVar=this._friendtablebuttonsVar.transform.Find ("btnback").gameObject;
            _btnfTablegetFriendVar=this._friendtablebuttonsVar.transform.Find ("btnfriend").gameObject;
            _btnfTablereadyVar=this._friendtablebuttonsVar.transform.Find ("btnready").gameObject;
            _btnfTableCancerReadyVar=this._friendtablebuttonsVar.transform.Find ("btncancerready").gameObject;
            _btnfTableCancerRoomVar=this._friendtablebuttonsVar.transform.Find ("btncancerroom").gameObject;
            _btnLeaveRoomVar=this._friendtablebuttonsVar.transform.Find("btnLeaveRoom").gameObject;

            // The buttons are hidden one by one and the container is turned back on, so only the
            // buttons set below end up visible.
            _friendtablebuttonsVar.SetActive(false);
            _btnftbleBackLobbyVar.SetActive (false);
            _btnfTablegetFriendVar.SetActive(false);
            _btnfTablereadyVar.SetActive(false);
            _btnfTableCancerReadyVar.SetActive(false);
            _btnfTableCancerRoomVar.SetActive(false);
            _friendtablebuttonsVar.SetActive(true);
			_btnfTablegetFriendSendTextVar=this._friendtablebuttonsVar.transform.Find ("btnshare_MicroMsg").gameObject;

			bool isInstallWechat = Main.instance.IsInstallWechat ();
				
			_btnfTablegetFriendVar.SetActive(false);
			_btnfTablegetFriendSendTextVar.SetActive(false);
			_btnfTableCancerReadyVar.SetActive(false);
            // Cancel-room shows only for the room owner and back-to-lobby only for everyone else,
            // so exactly one of the two is visible.
            _btnfTableCancerRoomVar.SetActive(RenvoVio.BaseCom.FriendTable.MyIsRoomOwner());

            _btnLeaveRoomVar.SetActive (CanShowLeaveRoomButton);
            _btnftbleBackLobbyVar.SetActive (!RenvoVio.BaseCom.FriendTable.MyIsRoomOwner ()); 
            _btnfTablereadyVar.SetActive(true);
            // Each button is its own tween target and, once the tween finishes, all of them call
            // OnPressfTableButtons, which passes the pressed GameObject on so the handler can tell
            // them apart.
            EffectButtonEvent.Get(_btnfTablegetFriendVar).SetTarget(_btnfTablegetFriendVar,_btnfTablegetFriendVar);
            EffectButtonEvent.Get(_btnfTablegetFriendVar).SetPlayTweenFinishCallBackWithObj(OnPressfTableButtons);
            EffectButtonEvent.Get(_btnfTablegetFriendSendTextVar).SetTarget(_btnfTablegetFriendSendTextVar,_btnfTablegetFriendSendTextVar);
            EffectButtonEvent.Get(_btnfTablegetFriendSendTextVar).SetPlayTweenFinishCallBackWithObj(OnPressfTableButtons);
            EffectButtonEvent.Get(_btnfTableCancerReadyVar).SetTarget(_btnfTableCancerReadyVar,_btnfTableCancerReadyVar);
            EffectButtonEvent.Get(_btnfTableCancerReadyVar).SetPlayTweenFinishCallBackWithObj(OnPressfTableButtons);
            EffectButtonEvent.Get(_btnfTableCancerRoomVar).SetTarget(_btnfTableCancerRoomVar,_btnfTableCancerRoomVar);
            EffectButtonEvent.Get(_btnfTableCancerRoomVar).SetPlayTweenFinishCallBackWithObj(OnPressfTableButtons);
            EffectButtonEvent.Get(_btnLeaveRoomVar).SetTarget(_btnLeaveRoomVar,_btnLeaveRoomVar);
            EffectButtonEvent.Get(_btnLeaveRoomVar).SetPlayTweenFinishCallBackWithObj(OnPressfTableButtons);
            EffectButtonEvent.Get(_btnftbleBackLobbyVar).SetTarget(_btnftbleBackLobbyVar,_btnftbleBackLobbyVar);
            EffectButtonEvent.Get(_btnftbleBackLobbyVar).SetPlayTweenFinishCallBackWithObj(OnPressfTableButtons);
            EffectButtonEvent.Get(_btnfTablereadyVar).SetTarget(_btnfTablereadyVar,_btnfTablereadyVar);
            EffectButtonEvent.Get(_btnfTablereadyVar).SetPlayTweenFinishCallBackWithObj(OnPressfTableButtons);
            _btnMicVar=this.baseParentVar.Find("3/btnmic").gameObject;
            _btnMicTransVar = _btnMicVar;
            // The countdown bar lives under commonVar until Func_StartTimerBank reparents it.
            _timerBankerVar = this.commonVar.transform.Find ("Progress Bar1").gameObject;
            _btnFtableLuckBoxVar=this.baseParentVar.transform.Find ("1/btnluckbox").gameObject;


            // Removing before adding keeps exactly one subscription even if Func_InitUI runs more
            // than once.
            Main.updateEvent -= this.TimebankRefreshTime;
			Main.updateEvent += this.TimebankRefreshTime;
		}

        /// <summary>
        /// Hides the room buttons when the pressed object is named "btnstartgame".
        /// </summary>
        void PressCall(GameObject go){
            if (go.name == "btnstartgame")
            {
                Func_SetfTableMenuButtonsActive(false);
            }
        }
		public override void Func_InitMIcPosition ()
		{
			this.setMicPosVar (_btnMicTransVar.transform);
		}
		public override void Func_InitFtableLuckBoxPosition ()
		{
			
			this.setLuckBoxPosVar (_btnFtableLuckBoxVar.transform);
		}
		void OnPressfTableButtons(GameObject go){
            this.onPressfTableButtonsVar(go);
		}
		/// <summary>
		/// Ignores msg and does not call the base; it always hides the waiting indicator and clears
		/// the proxy's waitingState.
		/// </summary>
		public override void Func_ShowWaiting (string msg)
		{
			GAGameProxy proxy=GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;

			_waittingVar.SetActive(false);
			proxy.waitingState=false;
		}

		public override void Func_UpdateReadyButton(bool isReady)
		{
			base.Func_UpdateReadyButton (isReady);
            // Ready and cancel-ready are always set opposite, so only one shows.
            _btnfTableCancerReadyVar.SetActive (isReady);
            _btnfTablereadyVar.SetActive (!isReady);
		}

		/// <summary>
		/// On show, in friend game state 0 only, the owner-dependent buttons are set again as in
		/// Func_InitUI; on hide, only the container is turned off.
		/// </summary>
		public override void Func_SetfTableMenuButtonsActive(bool flag)
		{
			base.Func_SetfTableMenuButtonsActive (flag);
            _friendtablebuttonsVar.SetActive (flag);
            if (flag && RenvoVio.BaseCom.FriendTable.GetFriendGameState () == 0) {
                _btnfTableCancerRoomVar.SetActive (RenvoVio.BaseCom.FriendTable.MyIsRoomOwner ());

                _btnLeaveRoomVar.SetActive (CanShowLeaveRoomButton);
                _btnftbleBackLobbyVar.SetActive (!RenvoVio.BaseCom.FriendTable.MyIsRoomOwner ()); 
			}
	
		}

		public override void Func_StartTimerBank(VelneRel.TimeInfo tinfo){
			// Only seats 0 to 3 have a time parent; any other site hides the bar and returns
			// without resetting the countdown.
			if (tinfo.Nsite < 0 || tinfo.Nsite > 3 ) {
				_timerBankerVar.SetActive (false);
				return;
			}

			// Reparenting with zero local position and unit scale places the bar exactly on the
			// seat's anchor.
			_timerBankerVar.transform.parent = this.timeParentVar [tinfo.Nsite];
			_timerBankerVar.transform.localPosition = Vector3.zero;
			_timerBankerVar.transform.localScale = Vector3.one;
			// Hides any disconnection bubble on the seat whose timer just started.
			GameFacade.Instance.SendNotification("BubbleMediatorhide disconnection tip", tinfo.Nsite);
			if (!tinfo.Isactive) {
				if (_timerBankerVar.activeSelf) {
					_timerBankerVar.SetActive (false);
				}
			} else {
				_timerBankerVar.SetActive (true);
			}
			// Remaining and total time both start at DutTime; TimebankRefreshTime then lowers only
			// the remaining value.
			dproxyVar.ExpTimeBankVar=tinfo.DutTime;
			dproxyVar.ExpTimeBankTotalTimeVar=tinfo.DutTime;

			// Resets the rounded seconds until the next frame recomputes them.
			tbankcurrsecond = 0;    
		}

		/// <summary>
		/// Runs every frame while subscribed to Main.updateEvent. The cast truncates toward zero,
		/// so adding 0.5 rounds: 4.6 gives 5 and 4.4 gives 4, while -0.7 gives 0.
		/// </summary>
		public void TimebankRefreshTime()
		{	
			try {
				dproxyVar.ExpTimeBankVar -= Time.deltaTime;
				tbankcurrsecond = (int)(dproxyVar.ExpTimeBankVar + 0.5);
				if (_timerBankerVar.gameObject.activeSelf) {
					// At or below zero, or with a non-positive total, the label is set to "0" and
					// never goes negative.
					if (tbankcurrsecond <= 0 || dproxyVar.ExpTimeBankTotalTimeVar <= 0) {
						_timerBankerVar.transform.Find ("bg1/Label").GetComponent<UILabel> ().text = "0";
					} else {
						_timerBankerVar.transform.Find ("bg1/Label").GetComponent<UILabel> ().text = tbankcurrsecond.ToString ();
					}
				}
				if (tbankcurrsecond != tbankpersecone) {
					tbankpersecone = tbankcurrsecond;
				}
			} catch {
				
			}
		}
		/// <summary>
		/// Only Func_InitUI subscribes the refresh again.
		/// </summary>
		public override void Func_StopTimeBankClock(){
            Main.updateEvent -= this.TimebankRefreshTime;
		}

        /// <summary>
        /// Shows a disconnection bubble over the talking seat only when va is -5, NWhichtalkVar is
        /// above 0 and a game is being played.
        /// </summary>
        protected override void Func_ShowNetWorkDelay(int va){
            if (va == -5 && dproxyVar.NWhichtalkVar>0 && dproxyVar.IsOnPlayingVar) {
                _timerVar.SetActive(false);

                // Seat 1 maps to RightBottom, 2 to MiddleTop and 3 to LeftBottom, all with Type2
                // bubbles.
                TipDirection dt = TipDirection.LeftBottom;
                BubbleType bty = BubbleType.Type2;
                if (dproxyVar.NWhichtalkVar == 0)
                {
                    dt = TipDirection.LeftBottom;
                }
                else if (dproxyVar.NWhichtalkVar == 1)
                {
                    dt = TipDirection.RightBottom;
                    bty = BubbleType.Type2;
                }
                else if (dproxyVar.NWhichtalkVar == 2)
                {
                    dt = TipDirection.MiddleTop;
                    bty = BubbleType.Type2;
                }
                else if (dproxyVar.NWhichtalkVar == 3)
                {
                    dt = TipDirection.LeftBottom;
                    bty = BubbleType.Type2;

                }

                // If the seat's time parent already holds an active "Progress Bar1", which
                // Func_StartTimerBank puts there, no bubble is sent.
                if(timeParentVar[dproxyVar.NWhichtalkVar].childCount>0 && timeParentVar[dproxyVar.NWhichtalkVar].Find("Progress Bar1")!=null && timeParentVar[dproxyVar.NWhichtalkVar].Find("Progress Bar1").gameObject.activeSelf){
                }else{
                    // Bubble anchored on the seat's talk object with an empty text and a 2000
                    // value.
                    GameFacade.Instance.SendNotification("BubbleMediatorshow disconnection tip", new GABubbleMessage(dproxyVar.NWhichtalkVar,dt,_talkVar[dproxyVar.NWhichtalkVar].transform,string.Empty,bty,2000));

                }
            }
        }
				

		// virtual method wrapper
		public	void	cbo()
		{
			// Calls the base version directly, skipping this class's override.
			base.Func_InitView ();
		}

		// virtual method wrapper
		public	void	cbp()
		{
			base.Func_InitUI ();
		}

		// virtual method wrapper
		public	void	cbq()
		{
			base.Func_InitMIcPosition ();
		}

		// virtual method wrapper
		public	void	cbr()
		{
			base.Func_InitFtableLuckBoxPosition ();
		}

		// virtual method wrapper
		public	void	cbs(string P0)
		{
			base.Func_ShowWaiting ( P0);
		}

		// virtual method wrapper
		public	void	cbt(bool P0)
		{
			base.Func_UpdateReadyButton ( P0);
		}

		// virtual method wrapper
		public	void	cbu(bool P0)
		{
			base.Func_SetfTableMenuButtonsActive ( P0);
		}

		// virtual method wrapper
		public	void	cbv(VelneRel.TimeInfo P0)
		{
			base.Func_StartTimerBank ( P0);
		}

		// virtual method wrapper
		public	void	cbw()
		{
			base.Func_StopTimeBankClock ();
		}

		// virtual method wrapper
		public	void	cbx(int P0)
		{
			base.Func_ShowNetWorkDelay ( P0);
		}

	}
}
