/*
 * Builds and runs the four-seat friend-table settlement screen. Func_InitUI looks up the child
 * objects under fourPeople_WSVar, hides them, wires the cancel-room and continue buttons and hands
 * this view to the settlement script singleton. The other methods use those lookups, so
 * Func_InitUI must run first. Func_ShowScore parses each seat's score and plays win or lose
 * effects. Func_ShowSettleMent and Func_UpdateFTableContinueGameButton choose which buttons show
 * from friend-table state. While a wait time is zero or more, the cancel-room label gets a
 * countdown through Main.updateEvent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PelleVex;
using RenvoVio;
namespace VeltaVia
{
	public class YsWangSanFriendTableSettlementView : YsWangSanSettlementView
	{



		/// <summary>
		/// Label of the cancel-room button. UpdateCancerRoomBtn resets it to cancerRoomText, and
		/// UpdateCancerRoomTime appends the remaining wait time.
		/// </summary>
		private UILabel cancerRoomLableText;
		public GameObject setttmentBtnTips;

		/// <summary>
		/// Base text of the cancel-room label, loaded from text ID "330009" near the end of
		/// Func_InitUI; it is empty until then.
		/// </summary>
		private string cancerRoomText;

		public  YsWangSanFriendTableSettlementView (PelleVex.UIAsset asset) :base(asset){
			cancerRoomText = String.Empty;
		}

		protected override void Func_InitView (){
			base.Func_InitView ();
		}
		public override void Func_InitUI(){

			baseParentVar = fourPeople_WSVar;
			baseParentVar.gameObject.SetActive(true);
			settlementfTableVar = baseParentVar.transform.Find("settlemen_fTable").gameObject;
			settlementParentVar =settlementfTableVar;
			// Seat slots are found by the child names "0" to "3", so index i here matches seat i
			// in Func_ShowScore.
			_failInfoVar[0] = settlementParentVar.transform.Find("0/"+"scorefail").gameObject;
			_failInfoVar[1] = settlementParentVar.transform.Find("1/"+"scorefail").gameObject;
			_failInfoVar[2] = settlementParentVar.transform.Find("2/"+"scorefail").gameObject;
			_failInfoVar[3] = settlementParentVar.transform.Find("3/"+"scorefail").gameObject;
			
			_sucessInfoVar[0] = settlementParentVar.transform.Find("0/"+"scoresucess").gameObject;
			_sucessInfoVar[1] = settlementParentVar.transform.Find("1/"+"scoresucess").gameObject;
			_sucessInfoVar[2] = settlementParentVar.transform.Find("2/"+"scoresucess").gameObject;
			_sucessInfoVar[3] = settlementParentVar.transform.Find("3/"+"scoresucess").gameObject;
			
			// The win effect exists only under seat "0".
			_youwinParVar = settlementParentVar.transform.Find("0/effect/youwin").gameObject;
			_youwinParVar.SetActive(false);
			_youWinanmitionVar = settlementParentVar.transform.Find("0/effect/youwin/niyingle").gameObject;
			_youWinanmitionVar.SetActive(false);
			
			_bgVar = settlementParentVar.transform.Find("background/deskbg").gameObject;
			_bgVar.SetActive(false);
			_deskBgsVar = commonVar.Find("deskbgpanel").gameObject;
			_deskBgsVar.SetActive(true);
			_deskBgVar[0] = _deskBgsVar.transform.Find("xinshoubg").gameObject;
			_deskBgVar[1] = _deskBgsVar.transform.Find("chujibg").gameObject;
			_deskBgVar[2] = _deskBgsVar.transform.Find("zhongjibg").gameObject;
			_deskBgVar[3] = _deskBgsVar.transform.Find("gaojibg").gameObject;
			_deskBgVar[4] = _deskBgsVar.transform.Find("champinshigamebg").gameObject;
			_deskBgVar[5] = _deskBgsVar.transform.Find("fivepeople").gameObject;
			// Every desk background starts hidden. Removing the handler before adding it keeps a
			// single Func_OnClick per background even if Func_InitUI runs twice.
			foreach(GameObject temp in _deskBgVar)
			{
				temp.SetActive(false);
				UIEventListener.Get(temp).onClick -= Func_OnClick;
				UIEventListener.Get(temp).onClick += Func_OnClick;
			}
			
			settlementBtnsVar = baseParentVar.transform.Find("fTablebuttons");
			btnCancerRoomVar = settlementBtnsVar.Find("btnCancerRoom");
			
			btnContinueVar = settlementBtnsVar.Find("btnContinue");
			settlementBtnsVar.gameObject.SetActive(false);//当结算的时候自己没有按时仍然结算游戏导致按钮
			Func_SeltDeskBg();
			roomidVar = commonVar.transform.Find("Tips/Roomid").gameObject;
			
			// The room-info tips panel gets render queue 1100 and is raised 116 units. Its labels
			// are cleared here and filled later by Func_ShowSpecialTips.
			commonVar.transform.Find("Tips").GetComponent<UIPanel>().startingRenderQueue = 1100;
			commonVar.transform.Find("Tips").transform.localPosition = new Vector3 (0f, 116f, 0f);
			roomidVar.GetComponent<UILabel>().text = string.Empty;
			roomidVar.transform.Find("specialLabel").GetComponent<UILabel>().text = string.Empty;
			roomidVar.GetComponent<UILabel>().text = string.Empty;
			settlementfTableVar.SetActive(false);
			
			baseParentVar.gameObject.SetActive(true);
			
			settlmentEffectVar = settlementParentVar.transform.Find("0/effect").gameObject;
			setttmentBtnTips = btnCancerRoomVar.transform.Find("tips").gameObject;
			setttmentBtnTips.transform.Find("Label").GetComponent<UILabel>().text = PelleVex.GATextManager.Instance.GetByID("330008");
			setttmentBtnTips.SetActive(false);
			
			// Cancel-room reports its name when its tween finishes. Continue also gets
			// OnpressFinish, which hides the pressed object after its callback.
			EffectButtonEvent.Get(btnCancerRoomVar.gameObject).SetTarget(btnCancerRoomVar.gameObject,btnCancerRoomVar.gameObject);
			EffectButtonEvent.Get(btnCancerRoomVar.gameObject).SetPlayTweenFinishCallBackWithObj (OnPressfTableSettleMentButtons);
			EffectButtonEvent.Get(btnContinueVar.gameObject).SetTarget(btnContinueVar.gameObject,btnContinueVar.gameObject);
			EffectButtonEvent.Get(btnContinueVar.gameObject).SetCallBackfinishWithObj (OnPressfTableSettleMentButtons,OnpressFinish);
			if (PelleVex.GAJzdSettmentScript.Instance != null) {
				PelleVex.GAJzdSettmentScript.Instance.SetPrarm (this);//bug在下一次游戏的时候用到的是上一次的parm.的解决方案
			}
			// The label must be found before Func_UpdateFTableContinueGameButton runs, because
			// that path calls UpdateCancerRoomBtn, which writes to it.
			cancerRoomLableText = btnCancerRoomVar.transform.Find("Label").GetComponent<UILabel>();
			_bgVar.transform.Find("fengdingLabel").gameObject.SetActive(false);
			cancerRoomText = PelleVex.GATextManager.Instance.GetByID("330009");
			Func_UpdateFTableContinueGameButton();
			SetGameName(true);
		}

		/// <summary>
		/// 设置游戏的名称  
		/// </summary>
		public void SetGameName(bool flag)
		{
			// Writes the fixed game name whatever flag is, then shows the gametype node.
			commonVar.Find("gametype/Label_gametype").GetComponent<UILabel>().text =  "盐山王三";
			commonVar.Find("gametype").gameObject.SetActive(true);
		}
		private void OnpressFinish(GameObject go){
			go.SetActive (false);
		}
		public override void Func_ShowSpecialTips(){
			SetGameName(true);
            List<int> playways = RenvoVio.BaseCom.FriendTable.GetSpePlayWays();
			string[] names = {PelleVex.GATextManager.Instance.GetByID("383000"),
				PelleVex.GATextManager.Instance.GetByID("383001"),
				PelleVex.GATextManager.Instance.GetByID("383002"),
				PelleVex.GATextManager.Instance.GetByID("383003"),
				PelleVex.GATextManager.Instance.GetByID("383004")};
			string[] costString ={"340009","340010","340011"};
			string str = String.Empty;
			// Play-way indexes of 5 or more are skipped. The line break depends on loop position
			// i, so it comes before positions 2, 4 and so on. For example, [0,3,1] gives "[n0]
			// [n3]  \n[n1]  ".
			for (int i = 0; i < playways.Count; i ++) {
				int index = playways [i];
				if (index < names.Length) {
					if (i > 0 && i % 2 == 0)
					{
						str += "\n";
					}
					str += ("[" + names [index] + "]  ");
				}
			}

			// With exactly two play ways the cost goes on its own line. With three, the tag added
			// below starts a new line instead.
			if (playways.Count == 2) {
				str += "\n";
			}
            // A cost way of 0 to 2 picks one of three text IDs, with the room cost filled in. Any
            // other value adds no cost text.
            if (RenvoVio.BaseCom.FriendTable.GetCurCostWay() < costString.Length)
			{
				str += ("[" + PelleVex.GATextManager.Instance.GetByID(costString [RenvoVio.BaseCom.FriendTable.GetCurCostWay()], RenvoVio.BaseCom.FriendTable.GetCurRoomCost().ToString()) + "]");
			}
            if (!RenvoVio.BaseCom.FriendTable.CanUseDaoJu())
            {
                if (playways.Count == 3)
                {
                    str += "\n";
                }
                str += ("  [" + PelleVex.GATextManager.Instance.GetByID("332008") + "]");
            }
			roomidVar.transform.Find("specialLabel").GetComponent<UILabel>().text = str;
            roomidVar.GetComponent<UILabel>().text = PelleVex.GATextManager.Instance.GetByID("310005", RenvoVio.BaseCom.FriendTable.GetCurFriendTableId());
			commonVar.transform.Find("Tips").gameObject.SetActive(true);

            if (RenvoVio.BaseCom.FriendTable.GetClubId() > 0)
            {
                // The club ID is padded to four digits, so 42 shows as "0042".
                commonVar.Find("RoomClubInfo/Label").GetComponent<UILabel>().text = PelleVex.GATextManager.Instance.GetByID("130222", RenvoVio.BaseCom.FriendTable.GetClubId().ToString().PadLeft(4, '0'));
            }
            
            // The club info panel is shown only when the club ID is above zero.
            commonVar.Find("RoomClubInfo").gameObject.SetActive(RenvoVio.BaseCom.FriendTable.GetClubId() > 0);
		}
		public override void Func_HideRoomInfo (){
			if(_view != null){
				// Both room-info panels are hidden only when _view is set; otherwise nothing
				// changes.
				commonVar.transform.Find("Tips").gameObject.SetActive(false);
                commonVar.Find("RoomClubInfo").gameObject.SetActive(false);
			}
		}
		public override void Func_UpdateFTableContinueGameButton (){
            // Only seat 0 is checked. If that seat is null, no button changes.
            RenvoVio.BaseCom.TableSite ts = RenvoVio.BaseCom.FriendTable.GetTableSiteByDSite(0);
			if (ts != null) {
                if (RenvoVio.BaseCom.FriendTable.GetGameCount() == 0)//游戏从来没有开始过，进行了对继续按钮的隐藏
                {
					settlementBtnsVar.gameObject.SetActive(false);
				}
				else{
					
					// A seat in ROOMER state never sees continue. The cancel-room button is shown
					// in both cases.
					if (ts.g_site_state == (int)PelleVex.SitState.ROOMER)
					{
						btnContinueVar.gameObject.SetActive(false);
					}
					else
					{
						btnContinueVar.gameObject.SetActive(true);
					}
					UpdateCancerRoomBtn(true);   
				}
				
			}
		}
		
		private void OnPressfTableSettleMentButtons (GameObject go){
			// Passes the pressed button's object name, "btnCancerRoom" or "btnContinue", to the
			// handler.
			onPressfTableSettleMentButtonsVar(go.name);
		}
		public override void Func_ShowSettleMent (string[] score){
			base.Func_ShowSettleMent (score);
			settlementParentVar.SetActive(true);
            // Buttons show while there is no end score yet or the state is below
            // GAME_STATE_WILL_END. Otherwise all are hidden.
            Func_SetFTableButtonsActive(RenvoVio.BaseCom.FriendTable.GetFriendEndScore() == null || RenvoVio.BaseCom.FriendTable.GetFriendGameState() < (int)FriendTableGameState.GAME_STATE_WILL_END);
		}
		
		public override void Func_ShowScore (string[] score){
			    // The background fade restarts from factor 0 on every call. The settlement panel
			    // is closed before the seats are filled.
			    _bgVar.SetActive(true);
				_bgVar.GetComponent<TweenAlpha>().enabled = true;
                _bgVar.GetComponent<TweenAlpha>().tweenFactor =0f;
                _bgVar.GetComponent<TweenAlpha>().PlayForward();
				Func_CloseFTableSettlement ();
				GAJzdDeskProxy dp = PelleVex.GameFacade.Instance.RetrieveProxy ("JzdDeskProxy") as GAJzdDeskProxy;
				_bgVar.transform.Find("fengdingLabel").gameObject.SetActive(false);
				
				// Entry 0 of score has its first character dropped before parsing. Other entries
				// are parsed whole. Non-numeric text makes int.Parse throw.
				for (int i=0; i<dp.SiteCountVar; i++) {
					int point =0;
					if(i == 0){
						point = int.Parse(score[i].Substring(1));
					}else{
						point = int.Parse(score[i]);
					}
					// Both markers are reset first, so a point of 0 leaves the seat with neither
					// effect.
					_sucessInfoVar[i].SetActive(false);
					_failInfoVar[i].SetActive(false);
					// Only seat 0 picks the sound: "04" for a positive point, "05" for zero or
					// below.
					if(i == 0){
						if(point >0){
							GAJzdSoundHelper.instance.Func_PlayEffectSound("04");
						}else{
							GAJzdSoundHelper.instance.Func_PlayEffectSound("05");
						}
						
					}
					if (point > 0) {
						Func_SucessEffect (i,point);				
					} 
					else if(point < 0 )
					{
						Func_FailEffect(i,point);
					}
				}
			if (PelleVex.GAJzdSettmentScript.Instance != null) {
				PelleVex.GAJzdSettmentScript.Instance.Func_PlayWangSanSettleMentEffect(score);
			}
		}
		/// <summary>
		/// Continue follows flag directly. The cancel button and its countdown go through
		/// UpdateCancerRoomBtn.
		/// </summary>
		public override void Func_SetFTableButtonsActive (bool flag){
			settlementBtnsVar.gameObject.SetActive(flag);
			btnContinueVar.gameObject.SetActive(flag);
			UpdateCancerRoomBtn(flag);
		}

		private void UpdateCancerRoomBtn(bool flag){
			settlementBtnsVar.gameObject.SetActive(flag);
			btnCancerRoomVar.gameObject.SetActive(flag);
			// The label is reset to its base text before any countdown starts, so an old number
			// does not stay.
			cancerRoomLableText.text = cancerRoomText;
            
			// The countdown subscribes only when shown with a wait time of 0 or more. Removing
			// first keeps one subscription across repeated calls.
			if(flag&& RenvoVio.BaseCom.FriendTable.GetPartEndWaitTime()>=0){
				Main.updateEvent -= UpdateCancerRoomTime;
				Main.updateEvent += UpdateCancerRoomTime;

			}
			else{
				Main.updateEvent-= UpdateCancerRoomTime;
			}
		}
		/// <summary>
		/// Runs every frame while subscribed. Once the wait time reaches 0 or below, the label is
		/// set to show 0, for example -2 displays as " 0", and the handler unsubscribes.
		/// </summary>
		private void UpdateCancerRoomTime(){
            cancerRoomLableText.text = cancerRoomText + " " + RenvoVio.BaseCom.FriendTable.GetPartEndWaitTime();
            if (RenvoVio.BaseCom.FriendTable.GetPartEndWaitTime() <= 0)
            {
                cancerRoomLableText.text = cancerRoomText + " " + 0;
                Main.updateEvent -= UpdateCancerRoomTime;
			}
		}
		
		public override void Func_CloseFTableSettlement(){
			base.Func_CloseFTableSettlement ();
			// Every child of the effect node is hidden before the node itself, so the next
			// Func_ShowScore starts with no effect active.
			settlementParentVar.gameObject.SetActive(false);
			SetEffectChildHide ();
			settlmentEffectVar.SetActive (false);
		}

		private void SetEffectChildHide(){
			for (int i = 0; i < settlmentEffectVar.transform.childCount; i++) {
				settlmentEffectVar.transform.GetChild (i).gameObject.SetActive (false);
			}
		}
		public override void Func_SetSettmentBtnTipsActive(bool flag){
			setttmentBtnTips.SetActive (flag);
		}


		/// <summary>
		/// Draws are not shown on this screen.
		/// </summary>
		public override void Func_ShowPingju(){

		}

		public override void Func_ShowSpecialBgEffect(bool flag){
			// Toggles the "effect" child of background slot 5 ("fivepeople"). Background music
			// starts only when enabling.
			_deskBgVar[5].transform.Find("effect").gameObject.SetActive (flag);
            if (flag)
            {
                GAJzdSoundHelper.instance.Func_PlayBgMusic(true);
            }
		}
	}
}
