/*
 * Rebuilds and updates a card table's view from server command strings. It parses each string and
 * broadcasts named notifications to mediators, keeping the round's shared state on ddzproxyVar.
 * Func_Restitution restores the whole table after a reconnect from a semicolon-separated snapshot:
 * it hides overlays, copies seat indexes into the proxy, replays icons and per-seat counts, and
 * then starts Func_WaitUnlock. Func_DealCommandAtK applies a comma-separated update of two
 * positions and four per-seat counts, animating increases against BackACountArray. Func_SetIcon
 * derives the event icons from the proxy fields, and the other handlers call it or Func_UpdateKing
 * after changing those fields.
 */
using System;
using VelneRel;
using PelleVex;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using GameClient = RenvoVio.GameHall.GameClient;
using UnityEngine;
using XLua;

namespace VeltaVia
{
	/// <summary>
	/// The XLua Hotfix attribute lets these methods be patched from Lua. The class overrides
	/// handlers of GAFiveJzdGameBase for a four-seat-count variant.
	/// </summary>
	[Hotfix]
	public class GAFourJzdGameBase : GAFiveJzdGameBase
	{
		public GAFourJzdGameBase()
		{
		}
		/// <summary>
		/// The first character of cmd is dropped and the rest is split on ';'. Fields used: 1
		/// (flag), 4 onward (per-seat call text), 8 to 18 (seat indexes, -1 meaning none), 19 to 22
		/// (four counts), 23 to 26 (passed through to the poker mediator) and an optional 27. A
		/// shorter array throws IndexOutOfRangeException, and non-numeric fields throw
		/// FormatException.
		/// </summary>
		public override void Func_Restitution(string cmd)
		{
			// Set when any special background effect gets turned on. If it stays false while the
			// round is playing, the plain background music starts near the end.
			bool flag = false;
			string s = cmd.Substring(1);
			string[] array = s.Split(new char[]{ ';' });
			GameFacade.Instance.SendNotification("BubbleMediatorhide disconnection tip", null);
			GAUILoading.InstanceVar.Func_Show("recoverygame");
			GAUILoading.InstanceVar.Func_ShowLodingLable(GATextManager.Instance.GetByID("230005"));
			// The loading view and the mask share the key "recoverygame".
			GAUIMask.InstanceVar.Func_Lock("recoverygame", 99);
			//2 重置珍扑牌 回收积分动画
			for (int i = 0; i < this.ddzproxyVar.SiteCountVar; i++)
			{
				SendNotification("JzdPokerMediatorhide_red_a", i);
				SendNotification("JzdPokerMediatorhide_smallback_a", i);
			}
			//3 撤销倍率按钮
			int num = Convert.ToInt32(array[1]);
			SendNotification("JzdMenuMediatorhidechupaibuttons", null);
			SendNotification("JzdMenuMediatorhide chuai button", null);
			SendNotification("JzdMenuMediatorhide fan chuai button", null);
			SendNotification("JzdMenuMediatorhide jiaofen button", null);
			SendNotification("JzdMenuMediatorHIDEYAOBUQIBTN", null);

			// Every seat index below uses -1 for "none", and the checks further down test for that
			// value.
			this.ddzproxyVar.NfitstKingPosiVar = Convert.ToInt32(array[8]);
			this.ddzproxyVar.NsecondKingPosiVar = Convert.ToInt32(array[9]);
			this.ddzproxyVar.seltfriendPokerIdVar = Convert.ToInt32(array[10]);
			this.ddzproxyVar.NHeiTao4SiteVar = Convert.ToInt32(array[11]);
			this.ddzproxyVar.NCallFriendSiteVar = Convert.ToInt32(array[12]);
			this.ddzproxyVar.NCallSiteVar = Convert.ToInt32(array[13]);//叫牌玩家
			this.ddzproxyVar.NmingpaiSiteVar = Convert.ToInt32(array[14]);//明牌玩家
			this.ddzproxyVar.NLiangWangSiteVar = Convert.ToInt32(array[15]);
			this.ddzproxyVar.NJiuWangSiteVar = Convert.ToInt32(array[16]);
			this.ddzproxyVar.NChuaiSiteVar = Convert.ToInt32(array[17]);
			this.ddzproxyVar.NFanChuaiSiteVar = Convert.ToInt32(array[18]);
			this.ddzproxyVar.bFengBtnVar = false;
			//5 清理桌面
			SendNotification("JzdPokerMediatorSHOWSELTFRIENDCARD", new GADeskInfo(-1, -1));
			SendNotification("JzdSettlementMediatorshowspecialbgeffect", false);
			SendNotification("JzdPokerMediatorshowmingpai", null);
			if (array[1] == "1")
			{
				this.ddzproxyVar.isShowSeltFriendCardUiVar = false;
			}
			SendNotification("JzdPokerMediatorcancerseltfriendcard", null);
			// Seat 0 holding no cards hides the cancel-trusteeship control.
			if (this.ddzproxyVar.cardNum[0] == 0)
			{
				SendNotification("JzdMenuMediatorshoworhidecancertuoguan", false);
			}
			// Per-seat texts start at index 4. With SiteCountVar 4 they are fields 4 to 7,
			// directly before the seat indexes at 8.
			string[] array2 = new string[this.ddzproxyVar.SiteCountVar];
			for (int j = 0; j < array2.Length; j++)
			{
				array2[j] = array[4 + j];
			}
			for (int k = 0; k < array2.Length; k++)
			{
				SendNotification("JzdMenuMediatorshowtimeclock", new TimeInfo(k, -1f, false));
				// The label is kept only when every condition is false: the seat has no cards, the
				// part has not ended, the round is playing and the text is "-3". Any other case
				// clears it.
				if (this.ddzproxyVar.cardNum[k] > 0 || GameClient.IsPartEnd() || !this.ddzproxyVar.IsOnPlayingVar || array2[k] != "-3")
				{
					SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(k, string.Empty));
				}
				SendNotification("JzdPokerMediatorclearsendpokerbysite", k);
				SendNotification("JzdDeskMediatorsetnomalhead", k);
				SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(k, AnmiName.chipai));
			}
			this.Func_PlayFriendCardAnimation();
			if (this.ddzproxyVar.NfitstKingPosiVar != -1)
			{
				SendNotification("JzdDeskMediatorsetheroheadnoanmation", this.ddzproxyVar.NfitstKingPosiVar);
			}
			if (this.ddzproxyVar.NsecondKingPosiVar != -1)
			{
				SendNotification("JzdDeskMediatorsetheroheadnoanmation", this.ddzproxyVar.NsecondKingPosiVar);
			}
			if (this.ddzproxyVar.NCallSiteVar != -1)
			{
				flag = true;
				SendNotification("JzdSettlementMediatorshowspecialbgeffect", true);
			}
			if (this.ddzproxyVar.NLiangWangSiteVar != -1)
			{
				SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(this.ddzproxyVar.NLiangWangSiteVar, EventIcon.Liang));
			}
			if (this.ddzproxyVar.NJiuWangSiteVar != -1)
			{
				SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(this.ddzproxyVar.NJiuWangSiteVar, EventIcon.Jiu));
			}
			if (this.ddzproxyVar.NChuaiSiteVar != -1)
			{
				SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(this.ddzproxyVar.NChuaiSiteVar, EventIcon.Chuai));
			}
			if (this.ddzproxyVar.NFanChuaiSiteVar != -1)
			{
				SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(this.ddzproxyVar.NFanChuaiSiteVar, EventIcon.FanChuai));
			}
			// The shown-card list is read only if field 27 exists, so shorter snapshots skip it
			// without error.
			if (this.ddzproxyVar.NmingpaiSiteVar != -1 && array.Length > 27)
			{
				string[] array3 = array[27].Split(new char[]{ ',' });
				SendNotification("JzdPokerMediatorshowmingpai", new PokerInfo(this.ddzproxyVar.NmingpaiSiteVar, array3));
				SendNotification("JzdSettlementMediatorshowspecialbgeffect", true);
				flag = true;
			}
			//6 年六特判
			if (this.ddzproxyVar.NfitstKingPosiVar != -1 && this.ddzproxyVar.NsecondKingPosiVar != -1 && this.ddzproxyVar.NfitstKingPosiVar == this.ddzproxyVar.NsecondKingPosiVar)
			{
				// Equal known positions put both on one seat. That seat is recorded, and
				// IsPlayNianLiuEffectVar is set so Func_DelayExcueCommandAtY will not play its
				// talk effect again, and every seat's overlays are hidden.
				this.ddzproxyVar.NnianLiuSiteVar = this.ddzproxyVar.NfitstKingPosiVar;
				this.ddzproxyVar.IsPlayNianLiuEffectVar = true;
				SendNotification("JzdSettlementMediatorshowspecialbgeffect", true);
				flag = true;
				for (int l = 0; l < this.ddzproxyVar.SiteCountVar; l++)
				{
					SendNotification("JzdPokerMediatorhide_smallback_a", l);
					SendNotification("JzdPokerMediatorhide_red_a", l);
				}
			}
			//7 显示珍扑牌
			string[] array4 = new string[]
			{
				array[19],
				array[20],
				array[21],
				array[22]
			};
			// For each of four seats, the new count minus BackACountArray gives the delta. For
			// example, new 3 against stored 1 gives 2, which is shown without animation, and a new
			// count of 0 hides both overlays. The array layout matches the one Func_DealCommandAtK
			// builds: delta, four pass-through fields, new count.
			for (int m = 0; m < array4.Length; m++)
			{
				int num2 = Convert.ToInt32(array4[m]);
				int num3 = this.ddzproxyVar.BackACountArray[m];
				int num4 = num2 - num3;
				string[] array5 = new string[]
				{
					num4.ToString(),
					array[24],
					array[26],
					array[23],
					array[25],
					num2.ToString()
				};
				if (num4 > 0)
				{
					SendNotification("JzdPokerMediatorshow_small_back_a_noanmiation", array5, m.ToString());
				}
				if (num2 == 0)
				{
					SendNotification("JzdPokerMediatorhide_smallback_a", m);
					SendNotification("JzdPokerMediatorhide_red_a", m);
				}
			}
			if (this.ddzproxyVar.NfitstKingPosiVar != -1 && this.ddzproxyVar.NsecondKingPosiVar != -1)
			{
				// Marking identity confirmed here stops Func_DealCommandAtK from replaying the
				// confirm-identity effect after recovery.
				this.ddzproxyVar.IsConfirmIdentityVar = true;
			}

			Func_ShowUserTalk(array);


			Func_SetIcon(num == 1);
			if (this.ddzproxyVar.IsOnPlayingVar && !flag)
			{
				GAJzdSoundHelper.instance.Func_PlayBgMusic(false);
			}
			this.ddzproxyVar._isShowHeitao4Var = ((num == 1) ? true : false);
			SendNotification("JzdPokerMediatorshowheitao4animition", -1);
			SendNotification("JzdMenuMediatorshowwaitting", string.Empty);
			if (this.ddzproxyVar.NpreFirstOnePosiVar != this.ddzproxyVar.NfirstOnePosiVar)
			{
				// Only reassigns the button flag when the first-one seat changed.
				this.Func_SetFengButtonFlag(this.ddzproxyVar.NfirstOnePosiVar);
			}
			// The unlock runs as a coroutine on Main.instance, so it finishes after this method
			// returns.
			Main.instance.StartCoroutine(Func_WaitUnlock());
		}
		/// <summary>
		/// Fields: 0 and 1 are positions (negative means unknown), 2 to 5 are new counts for seats
		/// 0 to 3, 6 to 9 pass through, and 10 is "1" when the part has ended. String.Split never
		/// returns null, so the outer check always passes.
		/// </summary>
		public override void Func_DealCommandAtK(string cmd)
		{
			//1 初始化
			int num = -1;
			int num2 = -1;
			int num3 = 0;

			string[] array = cmd.Split(new char[]{ ',' });
			if (array != null)
			{
				//2 设置地主位置
				num = Convert.ToInt32(array[0]);
				num2 = Convert.ToInt32(array[1]);
				this.ddzproxyVar.IsPardEndVar = ((!(array[10] == "1")) ? false : true);
				// When both positions are equal or the part has ended, the loop breaks on its
				// first pass after checking only seat 0's count. In that case no increase
				// animation plays.
				for (int i = 2; i < 6; i++)
				{
					//3 珍扑牌转移
					int num4 = Convert.ToInt32(array[i]); //新的珍扑牌数据
					int num5 = this.ddzproxyVar.BackACountArray[i - 2];//当前珍扑牌数据
					int num6 = num4 - num5; //增减的数量
					int num7 = i - 2;
					// A count of 4 records that seat and sets num3, which triggers the
					// hide-and-Func_DealCommandsAtY step below.
					if (num4 == 4)
					{
						num3 = 4;
						this.ddzproxyVar.NnianLiuSiteVar = num7;
					}
					string[] array2 = new string[]
					{
						num6.ToString(),
						array[7],
						array[9],
						array[6],
						array[8],
						num4.ToString()
					};
					if ((num >= 0 && num2 >= 0 && num == num2) || this.ddzproxyVar.IsPardEndVar)
					{
						break;
					}
					if (num6 > 0)
					{
						SendNotification("JzdPokerMediatorshow_small_back_a", array2, num7.ToString());
					}
				}
				this.ddzproxyVar.NfitstKingPosiVar = num;
				this.ddzproxyVar.NsecondKingPosiVar = num2;
				//4 认定地主 作出思考
				if (num >= 0 && num2 >= 0 && !this.ddzproxyVar.IsConfirmIdentityVar && array[10] == "0")
				{
					// The confirm-identity effect plays only once. IsConfirmIdentityVar guards
					// against repeats, and the effect needs both positions known and field 10
					// equal to "0". The table message delay is set to 1 second first.
					TableMessageEvent.SetMessageDelayTime(1f);
					this.ddzproxyVar.IsConfirmIdentityVar = true;
					SendNotification("JzdMenuMediatorshowusertalkeffect", new SpeakEffectInfo(0, SpakeEffectType.CONFIRMIDENTITY, true));
				}
				this.Func_SetIcon(true);
				this.Func_UpdateKing();
				//6 年六特殊处理
				if (num3 == 4)
				{
					// This can run in addition to the equal-positions branch below, so
					// Func_DealCommandsAtY may be called twice in one command.
					for (int i = 0; i < this.ddzproxyVar.SiteCountVar; i++)
					{
						SendNotification("JzdPokerMediatorhide_smallback_a", i);
						SendNotification("JzdPokerMediatorhide_red_a", i);
					}
					this.Func_DealCommandsAtY(this.ddzproxyVar.NnianLiuSiteVar.ToString());
				}
				//7我 显示牌
				if (num == 0 || num2 == 0)
				{
					// Seat 0 being one of the positions refreshes the local hand.
					SendNotification("JzdHandPokerMediatorRERFESHHANDPOKERS", null);
				}
				//8 亮红A
				if (num >= 0 || num2 >= 0)
				{
					// Reaching equality here means both positions are non-negative. The method
					// returns early, so the part-end reveal below is skipped.
					if (num == num2)
					{
						this.ddzproxyVar.NnianLiuSiteVar = num;
						this.Func_DealCommandsAtY(this.ddzproxyVar.NnianLiuSiteVar.ToString());
						for (int i = 0; i < this.ddzproxyVar.SiteCountVar; i++)
						{
							SendNotification("JzdPokerMediatorhide_smallback_a", i);
							SendNotification("JzdPokerMediatorhide_red_a", i);
						}
						return;
					}
				}
				// At part end, the small backs are hidden and each known position plays a reveal
				// animation keyed by its raw field and label.
				if (array[10] == "1")
				{
					for (int i = 0; i < this.ddzproxyVar.SiteCountVar; i++)
					{
						SendNotification("JzdPokerMediatorhide_smallback_a", i);
					}
					if (num >= 0)
					{
						SendNotification("JzdPokerMediatorshow_red_a_animation", array[0], "红心A");
					}
					if (num2 >= 0)
					{
						SendNotification("JzdPokerMediatorshow_red_a_animation", array[1], "方片A");
					}
				}
			}
		}
		/// <summary>
		/// Adds hiding of both per-seat overlays after the base end handling.
		/// </summary>
		public override void Func_End()
		{
			base.Func_End();
			for (int i = 0; i < this.ddzproxyVar.SiteCountVar; i++)
			{
				SendNotification("JzdPokerMediatorhide_smallback_a", i);
				SendNotification("JzdPokerMediatorhide_red_a", i);
			}
		}
		public override void Func_DaGuoDi(string cmd)
		{
			// The first character is the seat digit and the rest is a number. For example, "314"
			// gives seat 3 and value 14, which sets the first position. Any other value sets the
			// second position.
			int num = (int)(cmd[0] - '0');
			int num2 = Convert.ToInt32(cmd.Substring(1));
			if (num2 == 14)
			{
				this.ddzproxyVar.NfitstKingPosiVar = num;
				SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(num, EventIcon.RedA));
			}
			else if (num2 == 40)
			{
				this.ddzproxyVar.NsecondKingPosiVar = num;
				SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(num, EventIcon.RedA));
			}
			else
			{
				this.ddzproxyVar.NsecondKingPosiVar = num;
				SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(num, EventIcon.RedA));
			}
			this.Func_UpdateKing();
		}
		/// <summary>
		/// Icons are chosen in priority order: the call seat, else the mingpai seat, else equal
		/// known positions (Liu plus a Chuai icon at NChuaiSiteVar), else RedA on each known
		/// position when isShow is true.
		/// </summary>
		public override void Func_SetIcon(bool isShow = true)
		{
			if (this.ddzproxyVar.NCallSiteVar != -1)
			{
				SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(this.ddzproxyVar.NCallSiteVar, EventIcon.Call));
			}
			else if (this.ddzproxyVar.NmingpaiSiteVar != -1)
			{
				SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(this.ddzproxyVar.NmingpaiSiteVar, EventIcon.Ming));
			}
			else if (this.ddzproxyVar.NfitstKingPosiVar >= 0 && this.ddzproxyVar.NsecondKingPosiVar >= 0 && this.ddzproxyVar.NfitstKingPosiVar == this.ddzproxyVar.NsecondKingPosiVar)
			{
				SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(this.ddzproxyVar.NfitstKingPosiVar, EventIcon.Liu));
				SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(this.ddzproxyVar.NChuaiSiteVar, EventIcon.Chuai));
			}
			else
			{
				if (this.ddzproxyVar.NfitstKingPosiVar != -1 && isShow)
				{
					SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(this.ddzproxyVar.NfitstKingPosiVar, EventIcon.RedA));
				}
				if (this.ddzproxyVar.NsecondKingPosiVar != -1 && isShow)
				{
					SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(this.ddzproxyVar.NsecondKingPosiVar, EventIcon.RedA));
				}
			}
		}
		/// <summary>
		/// Unlike Func_End, this hides only the small backs.
		/// </summary>
		public override void Func_Settlement(string str)
		{
			base.Func_Settlement(str);
			for (int i = 0; i < this.ddzproxyVar.SiteCountVar; i++)
			{
				SendNotification("JzdPokerMediatorhide_smallback_a", i);
			}
		}

		/// <summary>
		/// After the base handling, the local hand is rebuilt from the player's own data.
		/// </summary>
		public override void Func_DealCommandsAtY(string cmd)
		{
			base.Func_DealCommandsAtY(cmd);
			VelneRel.GAPokerManager.instance.Func_UpdateMyHandPokerByMySelf();
		}

		public override void Func_DelayExcueCommandAtY(object cmd)
		{
			// The talk effect plays only while IsPlayNianLiuEffectVar is false, and
			// Func_Restitution also sets that flag. The background effect turns off once the part
			// has ended.
			int num = Convert.ToInt32(cmd);
			this.ddzproxyVar.NnianLiuSiteVar = num;
			if (!this.ddzproxyVar.IsPlayNianLiuEffectVar)
			{
				SendNotification("JzdMenuMediatorshowusertalkeffect", new SpeakEffectInfo(num, SpakeEffectType.NianLiu, true));
				this.ddzproxyVar.IsPlayNianLiuEffectVar = true;
			}
			SendNotification("JzdSettlementMediatorshowspecialbgeffect", !this.ddzproxyVar.IsPardEndVar);
			this.Func_SetIcon(true);
		}
	}
}
