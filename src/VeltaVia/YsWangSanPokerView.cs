/*
 * Runs a four-seat card table view on top of GAJzdPokerBaseView. Func_InitUI looks up each seat's
 * anchors by child name "0" to "3" under one layout root, and the seat index later selects from
 * those arrays. To show a seat's played cards, it clears that seat's list in GAPokerManager,
 * builds card objects from the data string into the seat's grid, then runs a coroutine that tweens
 * the grid from the seat's "start" node to its "end" node and plays the send and bomb animations.
 * Func_ShowLastCardByData redraws a seat's last play directly at "end", with no tween. Many
 * overrides are empty, so those base features do nothing at this table.
 */
using VelneRel;
using PelleVex;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace VeltaVia
{
	public class YsWangSanPokerView:GAJzdPokerBaseView
	{

		/// <summary>
		/// One node per seat, each with "start" and "end" children; these are the tween endpoints
		/// and the positions the clear methods reset grids to.
		/// </summary>
		private Transform[] send = new Transform[4];
		private Transform[] mingpai = new Transform[4];

		private GameObject mingpaiItem;

		private GameObject seltFriendCard;
		/// <summary>
		/// Countdown node; RefreshTime writes the remaining seconds into its "Label" child.
		/// </summary>
		private GameObject _timer;
		private string[] cardData = new string[8];
		private Transform[] friendCard = new Transform[4];
		private Transform friendCardInTop;
		/// <summary>
		/// The base arrays hold exactly four entries, one per seat, which Func_InitUI fills by
		/// index.
		/// </summary>
		public YsWangSanPokerView(UIAsset asset) : base(asset)
		{
			_zhadanparVar = new GameObject[4];
			_roketParVar = new GameObject[4];
			pokergirdVar = new Transform[4];
		}

		protected override void Func_InitView()
		{
			base.Func_InitView();
			baseParentVar.gameObject.SetActive(true);
		}

		/// <summary>
		/// 不同主题桌布下的UI相同位置
		/// </summary>
		protected override void Func_InitUI()
		{
			// Every later per-seat lookup is relative to this root, so a seat index maps straight
			// to a child name; shared templates and effects come from commonVar instead.
			baseParentVar = fourPeople_WSVar;
			_zhadanparVar[0] = baseParentVar.Find("0/zhadanAnmition").gameObject;
			_zhadanparVar[1] = baseParentVar.Find("1/zhadanAnmition").gameObject;
			_zhadanparVar[2] = baseParentVar.Find("2/zhadanAnmition").gameObject;
			_zhadanparVar[3] = baseParentVar.Find("3/zhadanAnmition").gameObject;

			_zhadanVar = commonVar.Find("zhadan").gameObject;
			_zhadanVar.SetActive(false);

			_roketParVar[0] = baseParentVar.Find("0/huojianAnmition").gameObject;
			_roketParVar[1] = baseParentVar.Find("1/huojianAnmition").gameObject;
			_roketParVar[2] = baseParentVar.Find("2/huojianAnmition").gameObject;
			_roketParVar[3] = baseParentVar.Find("3/huojianAnmition").gameObject;
			_roketVar = commonVar.Find("huojian").gameObject;
			_feijiVar = commonVar.Find("feiji").gameObject;

			_pokernomalVar = commonVar.Find("poker/cardnomal").gameObject;
			_pokernomalVar.SetActive(false);

			pokergirdVar[0]=(baseParentVar.Find("0/card/gird"));
			pokergirdVar[1] = (baseParentVar.Find("1/card/gird"));
			pokergirdVar[2] =( baseParentVar.Find("2/card/gird"));
			pokergirdVar[3] = (baseParentVar.Find("3/card/gird"));

			send[0] = baseParentVar.Find("0/send");
			send[1] = baseParentVar.Find("1/send");
			send[2] = baseParentVar.Find("2/send");
			send[3] = baseParentVar.Find("3/send");

			mingpai[0] = baseParentVar.Find("0/card_mingPai");
			mingpai[1] = baseParentVar.Find("1/card_mingPai");
			mingpai[2] = baseParentVar.Find("2/card_mingPai");
			mingpai[3] = baseParentVar.Find("3/card_mingPai");

			mingpaiItem = this.commonVar.transform.Find("poker/cardsmingpai").gameObject;

			seltFriendCard = this.baseParentVar.transform.Find("chooseFriendCard").gameObject;
			_timer = seltFriendCard.transform.Find("time").gameObject;
			friendCard[0] = baseParentVar.Find("0/friendcard");
			friendCard[1] = baseParentVar.Find("1/friendcard");
			friendCard[2] = baseParentVar.Find("2/friendcard");
			friendCard[3] = baseParentVar.Find("3/friendcard");
			// Card template used by Func_ShowSendCard for every id, and by Func_CreateLastCard for
			// ids up to 52; hidden so the template itself never shows on the table.
			_pokernomalFiveVar = commonVar.Find("poker/cardFour").gameObject;
			_pokernomalFiveVar.SetActive(false);

			// The top friend card and its parent start hidden.
			friendCardInTop = baseParentVar.Find("top/friendcard/cardnomalfive");
			friendCardInTop.gameObject.SetActive(false);
			friendCardInTop.transform.parent.gameObject.SetActive(false);
		}
		/// <summary>
		/// Friend-card selection is left empty here, so calls from the base do nothing.
		/// </summary>
		public override void Func_ShowSeltFriendCardUI(string[] data)
		{

		}

		public override void Func_PlaySeltCard(string id)
		{

		}

		public override void Func_CloseSletCardUI()
		{

		}

		/// <summary>
		/// persecone keeps the last second that was seen; curTime is the remaining time in seconds.
		/// </summary>
		protected int currsecond;
		protected int persecone;
		float curTime;
		/// <summary>
		/// Meant to run once per frame from Main.updateEvent: it lowers curTime by the frame delta
		/// and rounds to the nearest second (2.6 gives 3, 0.4 gives 0). Negative values display as
		/// "0". Any exception, such as a missing Label, is swallowed.
		/// </summary>
		protected void RefreshTime()
		{
			try
			{
				curTime -= Time.deltaTime;
				currsecond = (int)(curTime + 0.5f);
				if (currsecond != persecone)
				{
					persecone = currsecond;
				}

				if (currsecond >= 0)
				{
					_timer.transform.Find("Label").GetComponent<UILabel>().text = currsecond.ToString();
				}
				else
				{
					_timer.transform.Find("Label").GetComponent<UILabel>().text = "0";
				}

				if (currsecond <= 0)
				{
					// This runs only once, because the handler removes itself from
					// Main.updateEvent on the next line.
					seltTimeOverVar("0");

					Main.updateEvent -= RefreshTime;
				}
			}
			catch
			{

			}
		}
		/// <summary>
		/// Makes the seat's grid fully opaque before filling it, in case an earlier fade left it
		/// transparent.
		/// </summary>
		public override void Func_ShowCard(PokerInfo pinfo)
		{
			var par = pokergirdVar[pinfo.Nsite];

			par.GetComponent<UIWidget>().alpha = 1f;
			Func_ShowSendCard(par, pinfo.Nsite, pinfo.Data,pinfo.Hvalue);
		}
		/// <summary>
		/// 显示本方发牌
		/// </summary>
		/// <param name="par"></param>
		public override void Func_ShowSendCard(Transform par, int nsite, string data,int hval)
		{
			// Only the part of data before the first ';' is read, as comma-separated ids; for
			// "3,17,0;x", cards 3 and 17 are built and 0 is skipped. Depth starts at 50 + seat*50,
			// so seat 2 gets depths 100, 101 and up, and later seats draw above earlier ones. A
			// skipped id still uses up its index i. A non-numeric id throws, and the catch leaves
			// the cards already built in the list.
			try
			{
				var lpoker = GAPokerManager.instance;

				var lpokersite = Func_GetCurParentPokerList(nsite);
				// Drops the seat's previous play first, so the list and grid hold only the current
				// cards.
				Func_ClearPokerBySite(nsite);
				int bdepth = 50 + (nsite) * 50;
				if (!string.IsNullOrEmpty(data))
				{
					string[] body = data.Split(';');
					string[] site = body[0].Split(',');

					for (int i = 0; i < site.Length; i++)
					{
						int pid = Convert.ToInt32(site[i]);

						if (pid > 0)
						{
							GameObject go;
							if (pid > 52)
							{
								go = lpoker.Func_CreatePokerById(pid, par, _pokernomalFiveVar);
							}
							else
							{
								go = lpoker.Func_CreateJzdFiveSendPokerById(pid, par, _pokernomalFiveVar);
							}
							// Disables the collider so played cards cannot be clicked.
							go.GetComponent<Collider>().enabled = false;
							lpoker.Func_SetPokerDepth(go, bdepth + i);
							lpoker.Func_ShowDizhuPokerIcon(nsite, site, i, go);
							lpokersite.Add(go);
						}
					}
					// Asks UIGrid to lay out the new children again; the tween is started only
					// when data was non-empty.
					par.GetComponent<UIGrid>().repositionNow = true;

					Main.instance.StartCoroutine(Func_TweenPoker(par.gameObject, nsite,hval));
				}
			}
			catch
			{

			}

		}

		/// <summary>
		/// Maps sites 0 to 4 to GAPokerManager's per-seat lists; any other value returns null.
		/// </summary>
		public override List<GameObject> Func_GetCurParentPokerList(int site)
		{
			var lpoker = GAPokerManager.instance;
			if (site == 0)
			{
				return lpoker.lpokerMySendVar;
			}
			else if (site == 1)
			{
				return lpoker.lpokerp1sendVar;
			}
			else if (site == 2)
			{
				return lpoker.lpokerp2sendVar;
			}
			else if (site == 3)
			{
				return lpoker.lpokerp3sendVar;
			}
			else if (site == 4)
			{
				return lpoker.lpokerp4sendVar;
			}
			return null;
		}
		/// <summary>
		/// Puts the seat's grid at its start node, tweens it in world space to the end node and
		/// replays the scale tween from factor 0, then waits 0.16 s and plays the end effect. Each
		/// stage has its own try, so a failing tween still lets the effect run.
		/// </summary>
		public override IEnumerator Func_TweenPoker(GameObject go,int nsite,int hval)
		{
			//以便显示发牌位置
			yield return new WaitForSeconds(0.010f);

			try
			{
				//设置补间动画播放参数
				TweenPosition tp = go.GetComponent<TweenPosition>();
				tp.tweenFactor = 0f;
				tp.transform.position = send[(int)nsite].transform.Find("start").position;//去掉动画播放异常（设置from 定位）

				tp.from = send[(int)nsite].transform.Find("start").position;
				tp.to = send[(int)nsite].transform.Find("end").position;
				tp.worldSpace = true;
				tp.PlayForward();

				TweenScale ts = go.GetComponent<TweenScale>();
				ts.tweenFactor = 0f;
				ts.PlayForward();

			}
			catch (Exception)
			{
			}
			yield return new WaitForSeconds(0.12f + 0.04f);
			try
			{
				//播放发牌后获得图效果
				Func_PlaySendPokerEndEffect(go,nsite,hval);
			}
			catch (Exception)
			{

			}
		}

		/// <summary>
		/// Sampling the clip at time 0 before Play makes it start from its first frame; its length
		/// is stored in sendLendlength, and then the bomb animation is queued for this seat with
		/// hval.
		/// </summary>
		public override void Func_PlaySendPokerEndEffect(GameObject go, int nsite,int hval)
		{
			try
			{
				Main.instance.AnimationSample(go.GetComponent<Animation>(), "send_p4", 0f);
				go.GetComponent<Animation>().Play("send_p4");
				sendLendlength = (go.GetComponent<Animation>()["send_p4"].clip.length);
				Func_PlayZhaDanAnimition(new AnmitionInfo(nsite, hval));
			}
			catch (Exception)
			{

			}
		}
		/// <summary>
		/// 清除上次出牌
		/// </summary>
		public override void Func_ClearMySendPoker()
		{

			if (_view == null) return;
			var lpoker = GAPokerManager.instance;
			if (lpoker.lpokerMySendVar != null && lpoker.lpokerMySendVar.Count > 0)
			{
				foreach (var item in lpoker.lpokerMySendVar)
				{
					NGUITools.Destroy(item);
				}
				lpoker.lpokerMySendVar.Clear();
			}
			this.baseParentVar.Find("0/card/gird").localPosition = this.send[0].transform.Find("start").localPosition;
		}

		/// <summary>
		/// Site values outside 0 to 4 fall through and nothing is cleared.
		/// </summary>
		public override void Func_ClearPokerBySite(int site)
		{
			switch (site)
			{
				case 0:Func_ClearMySendPoker();
					break;
				case 1: Func_Clearp1SendPoker();
					break;
				case 2: Func_Clearp2SendPoker();
					break;
				case 3: Func_Clearp3SendPoker();
					break;
				case 4: Func_Clearp4SendPoker();
					break;
			}
		}
		/// <summary>
		/// Same steps as Func_ClearMySendPoker, for seats 1, 2 and 3.
		/// </summary>
		public override void Func_Clearp1SendPoker()
		{
			if (_view == null) return;
			var lpoker = GAPokerManager.instance;
			if (lpoker.lpokerp1sendVar != null && lpoker.lpokerp1sendVar.Count > 0)
			{
				foreach (var item in lpoker.lpokerp1sendVar)
				{
					NGUITools.Destroy(item);
				}
				lpoker.lpokerp1sendVar.Clear();
			}
			this.baseParentVar.Find("1/card/gird").localPosition = this.send[1].transform.Find("start").localPosition;
		}
		public override void Func_Clearp2SendPoker()
		{
			if (_view == null) return;
			var lpoker = GAPokerManager.instance;
			if (lpoker.lpokerp2sendVar != null && lpoker.lpokerp2sendVar.Count > 0)
			{
				foreach (var item in lpoker.lpokerp2sendVar)
				{
					NGUITools.Destroy(item);
				}
				lpoker.lpokerp2sendVar.Clear();
			}
			this.baseParentVar.Find("2/card/gird").localPosition = this.send[2].transform.Find("start").localPosition;
		}
		public override void Func_Clearp3SendPoker()
		{
			if (_view == null) return;
			var lpoker = GAPokerManager.instance;
			if (lpoker.lpokerp3sendVar != null && lpoker.lpokerp3sendVar.Count > 0)
			{
				foreach (var item in lpoker.lpokerp3sendVar)
				{
					NGUITools.Destroy(item);
				}
				lpoker.lpokerp3sendVar.Clear();
			}
			this.baseParentVar.Find("3/card/gird").localPosition = this.send[3].transform.Find("start").localPosition;
		}
		public override void Func_ClearDipai()
		{
		}
		public override void Func_SetTopDiPaiActive(bool active)
		{
		}
		/// <summary>
		/// 根据服务器返回数据显示 上次出的牌 服务器位置数据
		/// </summary>
		/// <param name="site"></param>
		/// <param name="data"></param>
		public override void Func_ShowLastCardByData(int site, string data)
		{
			Transform par = baseParentVar.Find("0/card/gird").transform;

			List<GameObject> list = GAPokerManager.instance.lpokerMySendVar;

			switch (site)
			{
				case 0:
					par = baseParentVar.Find("0/card/gird").transform;
					list = GAPokerManager.instance.lpokerMySendVar;
					break;
				case 1:
					par = baseParentVar.Find("1/card/gird").transform;
					list = GAPokerManager.instance.lpokerp1sendVar;
					break;
				case 2:
					par = baseParentVar.Find("2/card/gird").transform;
					list = GAPokerManager.instance.lpokerp2sendVar;
					break;
				case 3:
					par = baseParentVar.Find("3/card/gird").transform;
					list = GAPokerManager.instance.lpokerp3sendVar;
					break;
			}
			//修改父物体的位置

			par.localPosition = this.send[site].transform.Find("end").localPosition;
			par.localScale = new Vector3(0.525f,0.5f,1f);
			Func_CreateLastCard(par, site, list, data);
		}

		/// <summary>
		/// 创建上次出牌
		/// </summary>
		public override void Func_CreateLastCard(Transform par, int site, List<GameObject> list, string data)
		{
			//根据nsite 获取牌的深度

			int ns = site;

			// Seats 1 and 3 swap depth bases: seat 1 uses 200 and seat 3 uses 100. Depth is base +
			// i*2 + 5, so seat 0's third card (i=2) gets 59.
			if (site == 1)
			{
				ns = 3;
			}
			else if (site == 3)
			{
				ns = 1;
			}
			int bdepth = 50 + (ns * 50);

			par.GetComponent<UIWidget>().alpha = 1f;
			if (!string.IsNullOrEmpty(data))
			{
				string[] body = data.Split(';');
				string[] psite = body[0].Split(',');

				for (int i = 0; i < psite.Length; i++)
				{

					int pid = Convert.ToInt32(psite[i]);

					// Only ids 1 to 54 are built. Ids above 52 use the _pokernomalVar template;
					// the others use the five template. Each card's "icon" child is hidden.
					if (pid > 0 && pid<55)
					{
						GameObject go;
						if (pid > 52)
						{
							go = GAPokerManager.instance.Func_CreatePokerById(pid, par, _pokernomalVar);
						}
						else
						{
							go = GAPokerManager.instance.Func_CreateJzdFiveSendPokerById(pid, par,_pokernomalFiveVar);
						}
						go.transform.Find("icon").gameObject.SetActive(false);

						go.GetComponent<Collider>().enabled = false;
						GAPokerManager.instance.Func_SetPokerDepth(go, bdepth + i * 2 + 5);
						GAPokerManager.instance.Func_ShowDizhuPokerIcon(site, psite, i, go);
						list.Add(go);
					}
				}
			}
			// Lays out again even when data is empty, so an emptied grid is redrawn.
			par.GetComponent<UIGrid>().repositionNow = true;

		}
		/// <summary>
		/// Bottom cards, open-hand cards, bomb, friend-card and A-card displays are empty overrides
		/// at this table.
		/// </summary>
		public override void Func_ShowDipai()
		{

		}

		public override void Func_ShowMingPai(PokerInfo pinfo)
		{

		}

		public override void Func_PlayGetBombPokerAnmition(string msg)
		{

		}
		public override void Func_ShowHeiTao4Animition(int site)
		{

		}
		public override void Func_ShowFriendCardAnimition(GADeskInfo dinfo)
		{

		}

		public override void Func_ShowSeltFriendCard(GADeskInfo dinfo)
		{

		}
		public override void Func_ShowSeltFriendCardInTop(GADeskInfo dinfo)
		{
		}
		public override void Func_CancerSeltFriendCard(int cardid)
		{

		}
		public override void Func_ShowSmallBackAanimation(string[] body, string site)
		{

		}
		public override void Func_ShowSmallBackANoanimation(string[] body, string site)
		{

		}
		public override void Func_ClearBackA(int site)
		{

		}
		public override void Func_ShowRedAAnimation(string site, string type)
		{

		}
		public override void Func_ShowRedANoAnimation(string site, string type)
		{

		}
		public override void Func_ClearRedA(string site)
		{

		}
	}
}
