/*
 * Extends the mahjong game base for a four-seat table. It adds two mediators to the load list and
 * registers their load callbacks, maps the table's display seats to on-screen positions, and
 * handles server messages for position, banker, dealing and network delay by passing them to
 * proxies and sending UI notifications. Most overrides call the base first and then add four-seat
 * behaviour. The shared proxy _gproxy holds flags such as IsGameFinish, Taifei and BankerCount,
 * which these overrides read and reset.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using RenvoVio.BaseCom;
using LitJson;
using PelleVex;
using Common;
using RenvoVio.GameHall;
using GameClient = RenvoVio.GameHall.GameClient;
using CalneLor;

namespace CalneLor
{
public class GAFourPeopleGameBase : GAMahjongGameBase
{
	public GAFourPeopleGameBase ()
	{

	}

	public override void Func_InitLoadList ()
	{
		base.Func_InitLoadList ();

		// The names added here are the same ones given callbacks in InitLoadCallBack, so each load
		// reports back through LoadFinish.
		_loadList.Add ("LuckBoxMediator");
		_loadList.Add ("ChallengTaskMediator");
	}

	public override void InitLoadCallBack ()
	{
		base.InitLoadCallBack ();

		// The callback is registered before the load notification goes out, so it is in place when
		// the mediator finishes.
		GAMediatorBase.Func_SetMediatorCallBack ("LuckBoxMediator", this.LoadFinish);
		this.SendNotification ("LuckBoxMediatorload");

		GAMediatorBase.Func_SetMediatorCallBack ("ChallengTaskMediator", this.LoadFinish);
		this.SendNotification ("ChallengTaskMediatorload");
	}

	public override void Func_InitPlayerInfo ()
	{
		try {
			base.Func_InitPlayerInfo ();

			// Display seat 0 is the local player, 1 is Right, 2 is Opposite and 3 is Left.
			// Dictionary.Add throws if a position is already present. The catch absorbs that, and
			// the remaining steps, including PlayPlayerEffect, are skipped.
			this._players.Add (GAPlayerSite.MySite, this._curTalbe.GetTableSiteByDSite (0).m_player);
			this._players.Add (GAPlayerSite.Left, this._curTalbe.GetTableSiteByDSite (3).m_player);
			this._players.Add (GAPlayerSite.Opposite, this._curTalbe.GetTableSiteByDSite (2).m_player);
			this._players.Add (GAPlayerSite.Right, this._curTalbe.GetTableSiteByDSite (1).m_player);

		// Sound numbers are set from each opponent's userSex; the local seat gets none here.
		this._gproxy.Func_SetSoundNumber(GAPlayerSite.Left,this._curTalbe.GetTableSiteByDSite (3).m_player.userSex);
		this._gproxy.Func_SetSoundNumber(GAPlayerSite.Opposite,this._curTalbe.GetTableSiteByDSite (2).m_player.userSex);
		this._gproxy.Func_SetSoundNumber(GAPlayerSite.Right,this._curTalbe.GetTableSiteByDSite (1).m_player.userSex);

		this.PlayPlayerEffect ();
		
		} catch (Exception ex) {
				
		}
	}

	public override void Func_WaitPeople ()
	{
		base.Func_WaitPeople ();

		// A seat-down is requested when the last game has finished or the pile state reads 0.
		// Clearing IsGameFinish first keeps a later wait from repeating it.
		if (this._gproxy.IsGameFinish || XDataMessage.m_GameClient.GetCurPaiduiState () == 0) {
			this._gproxy.IsGameFinish = false;

			XDataMessage.click_site_down ();

			GAGameProxy gp = Facade.RetrieveProxy ("GameProxy") as GAGameProxy;

			if (gp.IsWaiting) {
				this.SendNotification ("GameMenuMediatorshow back lobby");
			}
		}

	}

	public override void InitPosition (string msg)
	{
		base.InitPosition (msg);

		this._gproxy.Func_InitPosition (msg);
	
		// The first character is dropped before splitting on commas, so at least eight fields must
		// follow it for sz[7] to exist.
		string[] sz = msg.Substring (1).Split (',');

		if (GameClient.GetLpRenWu () == null) {
			// Banker info is shown only when GetLpRenWu returns null.
			this.ShowBankerInfo (sz [7]);
		}
		
	}

	public virtual void ShowBankerInfo (string val)
	{
		// Any value other than "8" or "9" shows the banker waiting panel; those two leave it
		// hidden.
		if (val != "8" && val != "9") {
			this.SendNotification ("SetBankerMediatorshow zuo la pao ti waiting");
		}
	}

	public override void InitBanker (string cmd)
	{
		base.InitBanker (cmd);

		GABankerProxy bp = GameFacade.Instance.RetrieveProxy ("BankerProxy") as GABankerProxy;
		bp.Func_InitBanker (cmd);
	}

	public override void Func_DealCards (string msg)
	{
		// Count is set to 99 before the base call, so the base deal logic sees that value.
		this._gproxy.Count = 99;
		base.Func_DealCards (msg);

		// An empty msg throws here. A leading '1' also shows the funny menu.
		char firstc = msg [0];

		if (firstc.Equals ('1')) {
			this.SendNotification ("GameMenuMediatorshow funny");
		}
	
		this.SendNotification ("GameMenuMediatorshow info");
	}

	public override void InitGame (string msg)
	{
		base.InitGame (msg);

		this.SendNotification ("GameMenuMediatorshow info");

		this.SendNotification ("openluckybox", LuckyType.Open);

		this.SendNotification ("LuckBoxMediatorsetduihuafeipopactive", true);
		
	}

	public override void IsReady ()
	{
		this.SendNotification ("start give cards");
	}

	public override void Func_Init ()
	{
		base.Func_Init ();

		this.SendNotification ("GameMenuMediatorshow next exit");
	}

	public override void Func_NetWorkDelayNotify (string state)
	{
		base.Func_NetWorkDelayNotify (state);

		if (state.Equals ("2")) {
			this.SendNotification ("GameMenuMediatorshow waiting", true);
			this.SendNotification ("DeskPlayerInfoMediatorshow");
			this.SendNotification ("GameMenuMediatorshow back lobby");
			this.SendNotification ("closepregameresult");
		}
	}

	public override void InitUI ()
	{
		base.InitUI ();

		this.SendNotification ("ChallengTaskMediatorshow");
		this.SendNotification ("ChallengTaskMediatorsettaskbaranchoroffset", 0f);

		this.SendNotification ("InterestingMediatorset render queue", 3010);
	}

	public override void Func_ReInitPlayerInfo ()
	{
		// Repeats the seat mapping of Func_InitPlayerInfo without its try block or
		// PlayPlayerEffect, so a duplicate position throws to the caller.
		base.Func_InitPlayerInfo ();

		this._players.Add (GAPlayerSite.MySite, this._curTalbe.GetTableSiteByDSite (0).m_player);
		this._players.Add (GAPlayerSite.Left, this._curTalbe.GetTableSiteByDSite (3).m_player);
		this._players.Add (GAPlayerSite.Opposite, this._curTalbe.GetTableSiteByDSite (2).m_player);
		this._players.Add (GAPlayerSite.Right, this._curTalbe.GetTableSiteByDSite (1).m_player);
		
		this._gproxy.Func_SetSoundNumber(GAPlayerSite.Left,this._curTalbe.GetTableSiteByDSite (3).m_player.userSex);
		this._gproxy.Func_SetSoundNumber(GAPlayerSite.Opposite,this._curTalbe.GetTableSiteByDSite (2).m_player.userSex);
		this._gproxy.Func_SetSoundNumber(GAPlayerSite.Right,this._curTalbe.GetTableSiteByDSite (1).m_player.userSex);
	}

	protected override IEnumerator WaitForPlay (int rightCount, int oppoCount, int leftCount)
	{
		// Yielding the base coroutine makes these alerts wait until its sequence completes.
		yield return base.WaitForPlay (rightCount, oppoCount, leftCount);

		// Taifei is cleared after the alert, so the fee from GetGameTaiFei is announced once each
		// time the flag is set.
		if (this._gproxy.Taifei) {
			string yongjin = GameClient.GetGameTaiFei ().ToString ();
			
			string res = "本局服务费  [D9D919]" + yongjin + "[-]  快乐豆";

			this.SendNotification ("deal auto tween alert", new GAAlertTweenInfo (res, 2, MsgType.Nomal));

			this._gproxy.Taifei = false;
		}

		// The warning appears only when the local player is banker, BankerCount is above zero and
		// WaitForOut is set.
		if (this._gproxy.BankerPositiion == GAPlayerSite.MySite) {
			if (this._gproxy.BankerCount > 0 && this._gproxy.WaitForOut) {	
				this.SendNotification ("deal auto tween alert", new GAAlertTweenInfo ("您已连庄，无法退出游戏。", 2, MsgType.Nomal));
			}
		}

	}
}
}
