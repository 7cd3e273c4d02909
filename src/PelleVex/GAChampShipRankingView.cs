/*
 * Shows the championship ranking popup after each game of a match. Func_ShowRanking reads the
 * current match object and takes a UI mask lock under the mediator's name. It then uses the
 * match's rule set for the finished game to pick either the personal ranking panel or the table
 * ranking panel. Each panel method fills labels and textures from the ranking data and swallows
 * any exception. The lock is released through the mediator, or here when no game table exists. All
 * three panels start hidden.
 */
using UnityEngine;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;

namespace PelleVex
{
	public class GAChampShipRankingView : GAViewBase
	{
		#region 私有属性

		private Transform _myRankingVar;                 //我的排名
		private Transform _curTableRankingVar;           //桌上排名
		private Transform finalVar;
		#endregion

		public GAChampShipRankingView(UIAsset asset) : base(asset)
		{
		}

		#region 父类重载

		protected override void Func_InitView()
		{
			base.Func_InitView();
			// The three panels are looked up once by child name; the show and close methods toggle
			// them afterwards.
			_myRankingVar = _view.transform.Find("MyRanking");
			_curTableRankingVar = _view.transform.Find("CurTableRanking");
			finalVar = _view.transform.Find("CurTableRankingfinal");
			_myRankingVar.gameObject.SetActive(false);
			_curTableRankingVar.gameObject.SetActive(false);
			finalVar.gameObject.SetActive(false);
		}

		#endregion

		#region 显示当局排名界面
		/// <summary>
		/// 显示当局排名界面
		/// </summary>
		public void Func_ShowRanking()
		{
			ChampMatchObj matchObj = XDataMessage.m_GameClient.curMatchRoom.GetCurChampMatchObj();
			if (matchObj != null)
			{
				// The lock is taken for every match state, not only the four completed games. The
				// mediator's HIDE, DESTROY and CLOSERANKING notifications release it.
				GAUIMask.InstanceVar.Func_Lock("ChampinShipRankingMediator", 10);
				ChampMatch_State state = matchObj.match_state;
				if (ChampMatch_State.Complete_Game1 == state)
				{
					// The first value of the finished game's rule entry selects the panel: 0 shows
					// the player's own ranking and any other value shows the table ranking. For
					// example, Complete_Game3 reads rule_set[2][0].
					if (matchObj.rule_set[0][0] == 0)
					{
						Func_ShowMyRanking(matchObj);
					}
					else
					{
						Func_ShowCurTableRanking(matchObj);
					}
				}
				else if (ChampMatch_State.Complete_Game2 == state)
				{
					if (matchObj.rule_set[1][0] == 0)
					{
						Func_ShowMyRanking(matchObj);
					}
					else
					{
						Func_ShowCurTableRanking(matchObj);
					}
				}
				else if (ChampMatch_State.Complete_Game3 == state)
				{
					if (matchObj.rule_set[2][0] == 0)
					{
						Func_ShowMyRanking(matchObj);
					}
					else
					{
						Func_ShowCurTableRanking(matchObj);
					}
				}
				else if (ChampMatch_State.Complete_Game4 == state)
				{
					if (matchObj.rule_set[3][0] == 0)
					{
						Func_ShowMyRanking(matchObj);
					}
					else
					{
						Func_ShowCurTableRanking(matchObj);
					}
				}
			}
		}
		#endregion

		#region 显示我的排名
		/// <summary>
		/// 显示我的排名
		/// </summary>
		/// <param name="matchObj">Match object.</param>
		public void Func_ShowMyRanking(ChampMatchObj matchObj)
		{
			_view.SetActive(true);
			_curTableRankingVar.gameObject.SetActive(false);
			_myRankingVar.gameObject.SetActive(true);
			try
			{
				ChampMatch_State match_state = matchObj.match_state;
				ChampMatch_Ranking champmatch_Ranking = matchObj.champmatch_Ranking;
				string status = string.Empty;
				// Only the first three games have a status text; after Complete_Game4 the status
				// stays empty.
				if (match_state == ChampMatch_State.Complete_Game1)
				{
					status = GATextManager.Instance.GetByID("250081");
				}
				else if (match_state == ChampMatch_State.Complete_Game2)
				{
					status = GATextManager.Instance.GetByID("250082");
				}
				else if (match_state == ChampMatch_State.Complete_Game3)
				{
					status = GATextManager.Instance.GetByID("250083");
				}
				// The promotion text is built from text 250084 with the cutoff rank and the status
				// as arguments.
				_myRankingVar.transform.Find("Promotion").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("250084", champmatch_Ranking.rise_ranking.ToString(), status);

				_myRankingVar.Find("myScore/scoreinfo/number").GetComponent<UILabel>().text = champmatch_Ranking.my_ranking.ToString();
				_myRankingVar.Find("myScore/scoreinfo/scorenum").GetComponent<UILabel>().text = champmatch_Ranking.my_score.ToString();

				_myRankingVar.Find("lifeline/infoLife/number").GetComponent<UILabel>().text = champmatch_Ranking.rise_ranking.ToString();
				_myRankingVar.Find("lifeline/infoLife/scorenumber").GetComponent<UILabel>().text = champmatch_Ranking.rise_score.ToString();
				// A lower rank number is better. A rank at or above the cutoff, such as rank 3
				// against cutoff 8, puts the score block at y 15; otherwise it goes to y -170.
				if (champmatch_Ranking.my_ranking <= champmatch_Ranking.rise_ranking)
				{
					_myRankingVar.Find("myScore").transform.localPosition = new Vector3(0f, 15f, 0f);
				}
				else
				{
					_myRankingVar.Find("myScore").transform.localPosition = new Vector3(0f, -170f, 0f);
				}
			}
			catch
			{

			}
		}
		#endregion

		#region 显示当前牌桌排序
		/// <summary>
		/// 显示当前牌桌排序
		/// </summary>
		/// <param name="matchObj">Match object.</param>
		public void Func_ShowCurTableRanking(ChampMatchObj matchObj)
		{
			try
			{
				GameTable gameTable = TableMessageEvent.m_gameTable;
				// Without a table there is nothing to list, so the mask lock is released here
				// instead of by the mediator.
				if (gameTable == null)
				{
					GAUIMask.InstanceVar.Func_UnLock("ChampinShipRankingMediator");
					return;
				}
				_view.SetActive(true);
				Transform tableRanking = _curTableRankingVar;
				_curTableRankingVar.gameObject.SetActive(false);
				_myRankingVar.gameObject.SetActive(false);
				finalVar.gameObject.SetActive(false);

				ChampMatch_State match_state = matchObj.match_state;
				ChampMatch_Ranking champmatch_Ranking = matchObj.champmatch_Ranking;

				// The final game, and the DDZ and PK_10 game types, use the final panel; other
				// types keep the current-table panel.
				if (match_state == ChampMatch_State.Complete_Game4)
				{
					tableRanking = finalVar;
					tableRanking.Find("Items/ddztips").gameObject.SetActive(false);
				}
				else
				{
					switch (GlobalVar.GetGameIdType(GlobalVar.GAME_ID))
					{
						case GameId_Type.DDZ_CHAMPINSHIP:
						case GameId_Type.PK_10:
							tableRanking = finalVar;
							tableRanking.Find("Items/ddztips").gameObject.SetActive(true);
							break;
						case GameId_Type.MJ_CHAMPINSHIP:
						case GameId_Type.MJ_SZPK:
							tableRanking.Find("Items/ddztips").gameObject.SetActive(false);
							break;
					}
				}
				tableRanking.gameObject.SetActive(true);
				int[] PtorodList = champmatch_Ranking.table_ranking;
				// table_ranking holds one seat value per rank, and entry i fills row item(i+1)
				// with the player found at that seat.
				for (int i = 0; i < gameTable.site_count; i++)
				{
					TableSite tSite = gameTable.GetTableSiteByDSite(PtorodList[i]);
					if (tSite != null)
					{
						GameMember gameMember = tSite.m_player;
						string iTemName = "Items/" + "item" + (i + 1);
						Transform iTem = tableRanking.Find(iTemName);
						iTem.Find("Score").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("250085", gameMember.getCurMoney().ToString());

						string iconIndex = gameMember.head_img.ToString();
						// An 8-digit head image id is padded to 9 digits, so 12345678 becomes
						// 012345678.
						iconIndex = (iconIndex.Length == 8 ? "0" + iconIndex : iconIndex);

						iTem.Find("info/Texture").GetComponent<UITexture>().mainTexture = GAHeadPortraitView.Func_FindHeadIconToID(iconIndex);//更换当前玩家头像
						iTem.Find("info/Label").GetComponent<UILabel>().text = gameMember.username;

						iTem.Find("direct").gameObject.SetActive((PtorodList[i] == 0));//自己显示箭头
						iTem.Find("mybg").gameObject.SetActive((PtorodList[i] == 0));
					}
				}
				// The fourth row is shown only for tables with more than three seats.
				tableRanking.Find("Items/item4").gameObject.SetActive((gameTable.site_count > 3));
			}
			catch
			{

			}
		}
		#endregion

		#region 关闭显示当局排名界面
		/// <summary>
		/// 关闭显示当局排名界面
		/// </summary>
		public void Func_CloseRanking()
		{
			// Hides the three panels but leaves _view itself active.
			_curTableRankingVar.gameObject.SetActive(false);
			_myRankingVar.gameObject.SetActive(false);
			finalVar.gameObject.SetActive(false);
		}
		#endregion
	}
}
