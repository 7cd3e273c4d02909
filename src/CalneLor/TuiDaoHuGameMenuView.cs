/*
 * Shows per-seat event score wins and losses over the game menu and fills the friend-table info
 * panel. PlayEventScore checks whether any seat changed, schedules the markers under Panel_piaofen
 * and then passes the score array back through refreshEventScore, which the mediator subscribes
 * to. HideEventScore resets every marker; it runs from the constructor, before each display and on
 * Func_Hide. Func_SetFriendTableInfo reads the current friend table and writes the room number,
 * base score, game count, play way, cost way and item rule into the shared labels of the base
 * view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PelleVex;
using LitJson;

namespace CalneLor
{
	public class TuiDaoHuGameMenuView : GAGameMenuBaseView
	{

		/// <summary>
		/// Set by the mediator; while it is null, forwarded score data is dropped silently.
		/// </summary>
		public Action<int[]> refreshEventScore;

		private Transform panel_paofen;
		private GameObject[] eventWins;
		private GameObject[] eventLoses;

		public TuiDaoHuGameMenuView(Transform root) : base(root) {
			// Four seat slots, matching children "0" to "3" under Panel_piaofen, each with a win
			// marker and a lose marker.
			eventWins = new GameObject[4];
			eventLoses = new GameObject[4];

			panel_paofen = _view.transform.Find ("Panel_piaofen");

			for (int i = 0; i < eventWins.Length; i ++) {
				eventWins[i] = panel_paofen.Find(i+"/win").gameObject;
				eventLoses[i] = panel_paofen.Find(i+"/lose").gameObject;
			}

			HideEventScore ();
		}

		/// <summary>
		/// Example: cdata {3,-2,0,0} has a nonzero entry, so the markers show after 0.8 and sdata
		/// is forwarded after 2. With all zeros, or an empty cdata, sdata is forwarded at once and
		/// no marker shows.
		/// </summary>
		public void PlayEventScore (int[] cdata,int[] sdata) {
			bool hasEvent = false;
			for (int i = 0; i < cdata.Length; i ++) {
				if (cdata[i] !=0) {
					hasEvent = true;
				}
			}
			
			if (hasEvent) {
				CoroutineManager.Instance.Play(0.8f,DelayPlayEventScore,cdata);
			}

			if (hasEvent) {
				CoroutineManager.Instance.Play(2f,RefreshEventScore,sdata);
			} else {
				RefreshEventScore(sdata);
			}
		}

		private void RefreshEventScore (object obj) {
			int[] sdata = (int[])obj;
			if (refreshEventScore != null) {
				refreshEventScore(sdata);
			}
		}

		private void DelayPlayEventScore (object obj) {
			int[] cdata = (int[])obj;
			
			panel_paofen.gameObject.SetActive (true);
			HideEventScore ();
			// The panel stays visible but empty when fewer than four seat values arrive.
			if (cdata.Length<4) {
				return;
			}
			for (int i = 0; i < eventWins.Length; i ++) {
				int cscore = System.Convert.ToInt32(cdata[i]);
				// Positive values get an explicit plus sign and negatives keep their own minus;
				// zero leaves both markers hidden. Example: 3 shows "+3" on the win marker, and -2
				// shows "-2" on the lose marker.
				if (cscore>0) {
					eventWins[i].SetActive(true);
					eventWins[i].transform.Find("Label").GetComponent<UILabel>().text = "+"+cscore;
				}
				if (cscore<0) {
					eventLoses[i].SetActive(true);
					eventLoses[i].transform.Find("Label").GetComponent<UILabel>().text = ""+cscore;
				}
			}
		}

		public void HideEventScore () {
			// Lets the call run before the arrays are filled without throwing.
			if (eventWins==null||eventWins.Length==0) {
				return;
			}
			for (int i = 0; i < eventWins.Length; i ++) {
				if (eventWins[i]!=null) {
					eventWins[i].SetActive(false);
					eventLoses[i].SetActive(false);
				}
			}
		}

		#region 好友信息

		public override void Func_SetFriendTableInfo(){
			GAMahjongGameProxy iGAMahjongGameProxy = GameFacade.Instance.RetrieveProxy("MahjongGameProxy") as GAMahjongGameProxy;
			List<int> spewandwayinfo = RenvoVio.BaseCom.FriendTable.GetSpePlayWays();

			_fTableInfoTop.SetActive (true);
			//查询房间内的一些信息
			Int32 CurDifen = RenvoVio.BaseCom.FriendTable.GetCurDifen(); //底分
			Int32 curcostway = RenvoVio.BaseCom.FriendTable.GetCurCostWay(); //玩家扣卡方式
			String roomNumber = RenvoVio.BaseCom.FriendTable.GetCurFriendTableId();
			Int32 roomcost = RenvoVio.BaseCom.FriendTable.GetCurRoomCost(); //扣卡数量
			Boolean candaoju = RenvoVio.BaseCom.FriendTable.CanUseDaoJu();//是否可以使用道具
			
			Transform trans = _panelFriend.Find ("topleft/bg_jushu");
			trans.gameObject.SetActive (true);
			trans.Find ("Label_all").gameObject.SetActive (false);
			trans.Find ("Label_cur").gameObject.SetActive (false);
			UILabel jushu = trans.Find ("Label").GetComponent<UILabel> ();
			jushu.gameObject.SetActive (true);
			int vmgamecount = RenvoVio.BaseCom.FriendTable.GetMaxGameCount ();
			jushu.text = vmgamecount.ToString();
			
			_fRoomNumber.text = roomNumber; 
			_fDiFen.text = CurDifen.ToString();
			_fInfo.gameObject.SetActive(true);
			_fInfo.text = string.Empty;
			
			// Without a play-way list the room number, base score and game count still show, but
			// the play way, cost and item lines are skipped.
			if (spewandwayinfo == null||spewandwayinfo.Count == 0)
				return;
			
			//处理玩法和翻醒的信息
			//玩法
			if (_gProxy.isTwoPeople) {
				_fWanFa.gameObject.SetActive (false);
			} else {
				string[] waynames = TuiDaoHuGameMenuMediator.wayNames;
				// Only the first entry of the list selects the play-way text from wayNames.
				_fInfo.text += GATextManager.Instance.GetByID(GetWays(waynames,spewandwayinfo[0]));
				_fWanFa.gameObject.SetActive(false);

				UILabel lbline = _fWanFa.transform.Find ("lbline").GetComponent<UILabel>();
				UIEventListener.Get (_fWanFa.gameObject).onClick = Func_ShowWanFaFanXing;
				
				// Builds an underline out of spaces: a label text of 3 characters gives wordcount
				// 12, so the result is "[u]", then 11 spaces, then "[/u]".
				int wordcount = _fWanFa.text.Length*4;
				String linshi = "[u]";
				for (int i=1;i<wordcount;i++) {
					linshi+=" ";
				}
				lbline.text = linshi+"[/u]";
			}
			//扣卡方式
			switch (curcostway) {
			case 0:
				_fInfo.text += "\n" + GATextManager.Instance.GetByID("280110") + roomcost + "钻" + GATextManager.Instance.GetByID("280123");
				break;
			case 1:
				_fInfo.text += "\n" + GATextManager.Instance.GetByID("280111") + roomcost + "钻" + GATextManager.Instance.GetByID("280123");
				break;
			case 2:
				_fInfo.text += "\n" + GATextManager.Instance.GetByID("340011",roomcost.ToString());
				break;
			default:
				break;
			}
			// The note is appended only when items are not allowed.
			if (!candaoju) {
				_fInfo.text+="\n"+GATextManager.Instance.GetByID("332008");
			}
		}

		#endregion

		
		public override void Func_Hide () {
			base.Func_Hide();
			
			// The markers are cleared after the base hide, so they do not reappear when the menu
			// is shown again.
			HideEventScore ();
		}
		
	}
}
