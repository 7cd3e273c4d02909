/*
 * Drives the table-side card display for a three-seat layout: the three bottom cards, the cards
 * each seat has just played, and the effects that follow some plays. Func_InitView must run first,
 * because it caches every transform the other methods use. Bottom cards flow from Func_UpdateDipai
 * into a timed coroutine that flips the large animated cards one by one and then swaps to the
 * small static row. Played cards flow from Func_ShowCard through card creation, a position and
 * scale tween, and an end effect that may start further animations. Created cards are stored in
 * the per-seat lists on GAPokerManager, so the Clear methods and GAPokerManager share that state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PelleVex;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using LitJson;

namespace VelneRel
{
	/// <summary>
	/// Inherits _view and the Func_InitView hook from GAViewLocalBase; all cached transforms below
	/// are null until Func_InitView has run.
	/// </summary>
	public class GADdzPokerView : GAViewLocalBase
	{
		private Transform _anchorltVar;
		private Transform _anchorrtVar;
		private Transform _anchorbtmVar;
		private Transform _anchorTopVar;	
		private GADdzDeskProxy ddzproxyVar;
		private float offsetOfPokerVar;
		public Action<int> refreshPokerNumVar;
		/// <summary>
		/// Effect anchors indexed by seat: 0 under the bottom anchor, 1 under the right anchor, 2
		/// under the left anchor.
		/// </summary>
		private GameObject[] _zhadanparVar = new GameObject[3];
		private GameObject _zhadanVar;
		private GameObject[] _roketParVar = new GameObject[3];
		private GameObject _roketVar;
		private GameObject _feijiVar;
		/// <summary>
		/// The large animated bottom-card group and its three cards; _dipairealVar and
		/// _dipaicardrealVar hold the small static row shown once the animation ends.
		/// </summary>
		private GameObject _dipaiLargeVar;
		private GameObject[] _dipaicardVar = new GameObject[3];
		private GameObject _dipairealVar;
		private GameObject[] _dipaicardrealVar = new GameObject[3];
		/// <summary>
		/// Hidden template passed to GAPokerManager.Func_CreatePokerById whenever a card object is
		/// built.
		/// </summary>
		private GameObject _pokernomalVar;

		public event Action showDipaiFinishVar;
		
		public Transform threePeopleVar;
		public Transform fouPeopleVar;
		public Transform fivePeopleVar;
		public Transform fourPeople_WSVar;
		public Transform baseParentVar;
		public Transform commonVar;
		/// <summary>
		/// Length of the last played "send" clip; Func_WaitZhadanfinish waits this long before
		/// starting its effect, and it stays 0 until a send effect has played.
		/// </summary>
		private float sendLendlength = 0f;


		public GADdzPokerView(UIAsset asset) : base(asset) {
			// The `as` cast yields null if the registered proxy is not a GADdzDeskProxy.
			ddzproxyVar = GameFacade.Instance.RetrieveProxy("DdzDeskProxy") as GADdzDeskProxy;
		}
		protected override void Func_InitView()
		{
			base.Func_InitView();
			threePeopleVar = _view.transform.Find("ThreePeople");
			fivePeopleVar = _view.transform.Find("FivePeople");
			fouPeopleVar = _view.transform.Find("FourPeople");
			fourPeople_WSVar= _view.transform.Find("FourPeople_WS");
			commonVar = _view.transform.Find("common");
			threePeopleVar.gameObject.SetActive(false);
			fivePeopleVar.gameObject.SetActive(false);
			fouPeopleVar.gameObject.SetActive(false);
			fourPeople_WSVar.gameObject.SetActive(false);
			// Only the three-seat layout is switched on, and every anchor below is looked up under
			// it.
			baseParentVar = threePeopleVar;
			baseParentVar.gameObject.SetActive(true);
			_anchorltVar = baseParentVar.transform.Find("anchorlt");
			_anchorrtVar = baseParentVar.transform.Find("anchorrt");
			_anchorbtmVar = baseParentVar.transform.Find("anchorbtm");
			_anchorTopVar = baseParentVar.transform.Find("anchortop");
			_dipaiLargeVar = _anchorTopVar.Find("dipailarge").gameObject;
			_dipaiLargeVar.SetActive(false);
			_dipairealVar = _anchorTopVar.Find("dipai").gameObject;
			_dipairealVar.SetActive(false);
			_dipaicardrealVar[0] = _dipairealVar.transform.Find("0").gameObject;
			_dipaicardrealVar[1] = _dipairealVar.transform.Find("1").gameObject;
			_dipaicardrealVar[2] = _dipairealVar.transform.Find("2").gameObject;
			_dipaicardVar[0] = _dipaiLargeVar.transform.Find("0").gameObject;
			_dipaicardVar[1] = _dipaiLargeVar.transform.Find("1").gameObject;
			_dipaicardVar[2] = _dipaiLargeVar.transform.Find("2").gameObject;
			_zhadanparVar[0] = _anchorbtmVar.Find("zhadanAnmition").gameObject;
			_zhadanparVar[1] = _anchorrtVar.Find("zhadanAnmition").gameObject;
			_zhadanparVar[2] = _anchorltVar.Find("zhadanAnmition").gameObject;
			_zhadanVar = commonVar.Find("zhadan").gameObject;
			_zhadanVar.SetActive(false);
			_roketParVar[0] = _anchorbtmVar.Find("huojianAnmition").gameObject;
			_roketParVar[1] = _anchorrtVar.Find("huojianAnmition").gameObject;
			_roketParVar[2] = _anchorltVar.Find("huojianAnmition").gameObject;
			_roketVar = commonVar.Find("huojian").gameObject;
			_feijiVar = commonVar.Find("feiji").gameObject;
			_pokernomalVar = commonVar.Find("poker/cardnomal").gameObject;
			_pokernomalVar.SetActive(false);
		}

		/// <summary>
		/// Puts the large bottom-card group back at its start state: face-down sprites visible,
		/// face overlays hidden, cards at 0.75 scale, and the "dipai" clip sampled at time 0. It
		/// also clears IsShowDipai so the proxy knows the cards are not revealed.
		/// </summary>
		public void Func_ShowDipai()
		{
			try
			{
				_dipaiLargeVar.SetActive(true);
				_dipaiLargeVar.transform.localPosition = Vector3.zero;
				_dipaiLargeVar.transform.localScale = Vector3.one;
				_dipairealVar.SetActive(false);
				_dipaiLargeVar.GetComponent<UIPanel>().alpha = 1;
				for (int i = 0; i < 3; i++)
				{
					_dipaicardVar[i].GetComponent<UISprite>().enabled = true;
					_dipaicardVar[i].transform.Find("cardnomal").gameObject.SetActive(false);
					_dipaicardVar[i].transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
				}
				Main.instance.AnimationSample(_dipaiLargeVar.GetComponent<Animation>(), "dipai", 0.0f);
				ddzproxyVar.IsShowDipai = false;
			}
			catch
			{
				
			}
		}

		/// <summary>
		/// Stores the three bottom-card ids in GAPokerManager.sDipaiVar, then plays the reveal. The
		/// list is cleared first, and an empty entry stops the method, so only the ids before it
		/// are kept and no animation plays.
		/// </summary>
		public void Func_UpdateDipai(string[] str)
		{
			GAPokerManager.instance.sDipaiVar.Clear();
			for (var i = 0; i < 3; i++)
			{
				if (string.IsNullOrEmpty(str[i]))
				{
					return;
				}
				GAPokerManager.instance.sDipaiVar.Add(str[i]);
			}
			_dipaiLargeVar.SetActive(true);
			_dipaiLargeVar.GetComponent<Animation>().GetComponent<Animation>().Play("dipai");
			if (_view != null)
			{
				// The coroutine runs on Main.instance, so it keeps going on that host object
				// rather than on this view.
				Main.instance.StartCoroutine(Func_PlayeChangeCard(str));
			}
		}

		/// <summary>
		/// Flips card 0 after about 0.167 s, card 1 and card 2 each about 0.083 s later, then waits
		/// about 0.783 s more, roughly 1.117 s in total. After that it shows the small row with
		/// sprite names "s" plus the id, sets IsShowDipai and raises showDipaiFinishVar.
		/// </summary>
		private IEnumerator Func_PlayeChangeCard(string[] str)
		{
			yield return new WaitForSeconds(0.1666667f);
			Func_ChangePokerimage(str, 0);
			yield return new WaitForSeconds(0.0833333358f);
			Func_ChangePokerimage(str, 1);
			yield return new WaitForSeconds(0.0833333358f);
			Func_ChangePokerimage(str, 2);
			yield return new WaitForSeconds(0.783333361f);
			try
			{
				for (var i = 0; i < 3; i++)
				{
					_dipaicardrealVar[i].GetComponent<UISprite>().spriteName = "s"+str[i];
					_dipaicardrealVar[i].GetComponent<UISprite>().MakePixelPerfect();
				}
				_dipairealVar.SetActive(true);
				_dipaiLargeVar.SetActive(false);
				ddzproxyVar.IsShowDipai = true;
				if (showDipaiFinishVar != null)
				{
					showDipaiFinishVar();
				}
			}
			catch (Exception e)
			{
				Debug.Log(e);
			}
		}

		/// <summary>
		/// Turns one large card face up by hiding its back sprite and filling the "cardnomal"
		/// overlay with a background texture, a number texture and a suit texture from
		/// GAPokerResManager. Ids above 52 get the number placed at y 30 and all others at y 56;
		/// for example, id 53 goes to y 30 and id 12 to y 56.
		/// </summary>
		void Func_ChangePokerimage(string[] str,int index)
		{
			  if (_view != null)
	            {
	                GAPokerManager _pManager = GAPokerManager.instance;
	                int _pokerId = int.Parse(str[index]);
	                _dipaicardVar[index].GetComponent<UISprite>().enabled = false;
	                _dipaicardVar[index].transform.Find("cardnomal").GetComponent<UITexture>().mainTexture =
	                    GAPokerResManager.InstanceVar.Func_GetCurTextureByName(_pManager.Func_GetPrefixTextureName() + "牌白底");
	                _dipaicardVar[index].transform.Find("cardnomal").gameObject.SetActive(true);
	                _dipaicardVar[index].transform.Find("cardnomal/num").GetComponent<UITexture>().mainTexture =
	                    GAPokerResManager.InstanceVar.Func_GetCurTextureByName(_pManager.Func_GetPokerPoint(_pokerId));
	                Transform _num = _dipaicardVar[index].transform.Find("cardnomal/num");
	                if (_pokerId > 52)
	                {
	                    _num.localPosition = new Vector3(_num.localPosition.x, 30, 0);
	                }
	                else
	                {
	                    _num.localPosition = new Vector3(_num.localPosition.x, 56, 0);
	                }
	                _dipaicardVar[index].transform.Find("cardnomal/type").GetComponent<UITexture>().mainTexture =
	                    GAPokerResManager.InstanceVar.Func_GetCurTextureByName(_pManager.Func_GetPokerType(_pokerId));
	                _pManager.Func_SetPokerPointColor(_dipaicardVar[index].transform.Find("cardnomal").gameObject, _pokerId);
	                _dipaicardVar[index].transform.Find("cardnomal/num").GetComponent<UITexture>().MakePixelPerfect();
	                _dipaicardVar[index].transform.Find("cardnomal/type").GetComponent<UITexture>().MakePixelPerfect();
	            }
		}

		/// <summary>
		/// Shows the small bottom-card row straight away, for cases where no animation is wanted.
		/// Unlike the animated path, it does not raise showDipaiFinishVar. Its storage loop skips
		/// empty or missing entries instead of stopping at them.
		/// </summary>
		public void Func_UpdateDipaiWithOutAnmition(string[] str)
		{
			_dipairealVar.SetActive(true);
			_dipaiLargeVar.GetComponent<Animation>().GetComponent<Animation>().Stop("dipai");
			_dipaiLargeVar.SetActive(false);
			for (var i = 0; i < 3; i++)
			{
				_dipaicardrealVar[i].GetComponent<UISprite>().spriteName = "s" + str[i];
				_dipaicardrealVar[i].GetComponent<UISprite>().MakePixelPerfect();
			}
			
			ddzproxyVar.IsShowDipai = true;
			//更新底牌
			GAPokerManager.instance.sDipaiVar.Clear();
			for (var i = 0; i < 3; i++)
			{
				if (i < str.Length && !string.IsNullOrEmpty(str[i]))
				{
					GAPokerManager.instance.sDipaiVar.Add(str[i]);
				}
			}
		}


		/// <summary>
		/// Start positions per seat match the ones the Clear methods restore. Only seats 0 to 2
		/// have a parent, so any other Nsite gives a null parent.
		/// </summary>
		public void Func_ShowCard(PokerInfo pinfo)
		{
			Vector3 _position = Vector3.zero;
			if (pinfo.Nsite == 0)
			{
				_position = new Vector3(0,-180,0);
			}else if (pinfo.Nsite == 1)
			{
				_position = new Vector3(-106,-152,0);
			}else if (pinfo.Nsite == 2)
			{
				_position = new Vector3(113,-152,0);
			}
			Transform par = Func_GetPokerSendParent(pinfo.Nsite);
			par.GetComponent<UIWidget>().alpha = 1;
			par.transform.localPosition = _position;
			Func_ShowSendCard(par, pinfo.Nsite, pinfo.Data, pinfo.Hvalue);
		}
		
		private Transform Func_GetPokerSendParent(int nsite)
		{
			if (nsite == 0) return _anchorbtmVar.Find("mysend").transform;
			if (nsite == 1) return _anchorrtVar.Find("card/gird").transform;
			if (nsite == 2) return _anchorltVar.Find("card/gird").transform;
			return null;
		}
		/// <summary>
		/// Tween targets per seat; seat 0 ends just above its start, and seats 1 and 2 move toward
		/// the centre.
		/// </summary>
		private Vector3 Func_GetEndPoint(int nsite)
		{
			Vector3 _point = Vector3.zero;
			if (nsite == 0)
			{
				_point = new Vector3(0,5,0);
			}else if (nsite == 1)
			{
				_point = new Vector3(-223, -174, 0);
			}else if (nsite == 2)
			{
				_point = new Vector3(228, -174, 0);
			}
			return _point;
		}

		private List<GameObject> Func_GetCurParentPokerList(int site)
		{
			GAPokerManager _pmanager = GAPokerManager.instance;
			if (site == 0) return _pmanager.lpokerMySendVar;
			if (site == 1) return _pmanager.lpokerp1sendVar;
			if (site == 2) return _pmanager.lpokerp2sendVar;
			return null;
		}

		/// <summary>
		/// Cards are drawn in a fixed depth band per seat: 50 for seat 0, 100 for seat 1, and 0 for
		/// everything else. Empty data creates nothing and starts no tween.
		/// </summary>
		private void Func_ShowSendCard(Transform par,int nsite,string data,int hval)
		{
			
			
			GAPokerManager _pManager = GAPokerManager.instance;
			List<GameObject> _list = Func_GetCurParentPokerList(nsite);
			int _depth = 50;
			if (nsite == 0) _depth = 50;
			else if (nsite == 1) _depth = 100;
			else  _depth = 0;
			if (!string.IsNullOrEmpty(data))
			{
				Func_CreatePokersForPlayer(par,nsite,data, _pManager, _list,_depth);
				par.GetComponent<UIGrid>().repositionNow = true;
				Main.instance.StartCoroutine(Func_TweenPoker(par.gameObject, nsite, hval));
			}

		}
		/// <summary>
		/// 根据玩家座位和手牌数据生成手牌
		/// </summary>
		/// <param name="nsite"></param>
		/// <param name="data"></param>
		private void Func_CreatePokersForPlayer(Transform par,int nsite,string data,GAPokerManager pm,List<GameObject> list,int depth)
		{
			// Only the part before the first ';' is read, as comma-separated ids; for example,
			// "3,17,40;x" gives 3, 17 and 40. Ids outside 1 to 54 are skipped, and a non-numeric
			// id makes Convert.ToInt32 throw.
			string[] split = data.Split(';');
			string[] _sli = split[0].Split(',');
			for (int i = 0; i < _sli.Length; i++)
			{
				int _pid = Convert.ToInt32(_sli[i]);
				if (_pid > 0 && _pid < 55)
				{
					GameObject go = pm.Func_CreatePokerById(_pid,par,_pokernomalVar);
					go.SetActive(true);
					go.GetComponent<Collider>().enabled = false;
					// Depth rises by one per card; for example, seat 1's third card (i = 2) gets
					// 102.
					pm.Func_SetPokerDepth(go, depth + i*1);
					pm.Func_ShowDizhuPokerIcon(nsite, _sli, i, go);
					list.Add(go);
				}
			}
		}
		/// <summary>
		/// 移动牌过去并设置下一个牌的状态
		/// </summary>
		/// <param name="go"></param>
		/// <returns></returns>
		private IEnumerator Func_TweenPoker(GameObject go,int nsite,int hval)
		{
			Vector3 _point = Func_GetEndPoint(nsite);
			try
			{
				go.transform.localScale = Vector3.zero;
			}
			catch (Exception e)
			{
				
			}
			yield return new WaitForSeconds(0.01f);
			try
			{
				TweenPosition.Begin(go, 0.2f, _point);
				TweenScale.Begin(go,0.2f,new Vector3(0.75f, 0.75f, 0.75f));
			}
			catch (Exception e)
			{
				
			}
			yield return new WaitForSeconds(0.2f);
			try
			{
				Func_PlaySendPokerEndEffect(go, nsite, hval);
			}
			catch (Exception e)
			{
				
			}
		}
		
		
		/// <summary>
		/// 播放出牌结束特效
		/// </summary>
		/// <param name="go"></param>
		private void Func_PlaySendPokerEndEffect(GameObject go,int nsite,int hval)
		{
			try
			{
				// Sampling at time 0 before playing restarts the clip from its first frame even if
				// it played before. The clip length is then stored for Func_WaitZhadanfinish.
				Main.instance.AnimationSample(go.GetComponent<Animation>(), "send", 0);
				go.GetComponent<Animation>().Play("send");
				sendLendlength = go.GetComponent<Animation>().clip.length;
				// An hval of 11 or 12 queues the effect in Func_WaitZhadanfinish; an hval of 7 or
				// 8 starts the Func_PlayFeijiAnmition effect straight away.
				if (hval > 10 && hval < 13)
				{
					Main.instance.StartCoroutine(Func_WaitZhadanfinish(nsite, hval));
				}
				if (hval > 6 && hval < 9)
				{
					Func_PlayFeijiAnmition();
				}
			}
			catch (Exception)
			{
			}
		}
		
		/// <summary>
		/// 根据座位清除牌
		/// </summary>
		/// <param name="site"></param>
		public void Func_ClearPokerBySite(int site)
		{
			switch (site)
			{
				case 0:
					Func_ClearMySendPoker();
					break;
				case 1:
					Func_Clearp1SendPoker();
					break;
				case 2:
					Func_Clearp2SendPoker();
					break;
			}
		}

		/// <summary>
		/// Destroys seat 0's played cards, empties its shared list, and moves the parent back to
		/// the start position that Func_ShowCard uses.
		/// </summary>
		public void Func_ClearMySendPoker()
		{
			if (GAPokerManager.instance.lpokerMySendVar != null && GAPokerManager.instance.lpokerMySendVar.Count > 0)
			{
				foreach (GameObject _pGo in GAPokerManager.instance.lpokerMySendVar)
				{
					NGUITools.Destroy(_pGo);
				}
				GAPokerManager.instance.lpokerMySendVar.Clear();
			}
			_anchorbtmVar.Find("mysend").localPosition = new Vector3(0f, -180, 0);
		}

		public void Func_Clearp1SendPoker()
		{
			if (GAPokerManager.instance.lpokerp1sendVar != null && GAPokerManager.instance.lpokerp1sendVar.Count > 0)
			{
				foreach (GameObject VARIABLE in GAPokerManager.instance.lpokerp1sendVar)
				{
					NGUITools.Destroy(VARIABLE);
				}
				GAPokerManager.instance.lpokerp1sendVar.Clear();
			}
			_anchorrtVar.Find("card/gird").localPosition = new Vector3(-106f,-152f,0f);
		}

		public void Func_Clearp2SendPoker()
		{
			if (GAPokerManager.instance.lpokerp2sendVar != null && GAPokerManager.instance.lpokerp2sendVar.Count > 0)
			{
				foreach (GameObject VARIABLE in GAPokerManager.instance.lpokerp2sendVar)
				{
					NGUITools.Destroy(VARIABLE);
				}
				GAPokerManager.instance.lpokerp2sendVar.Clear();
			}
			_anchorltVar.Find("card/gird").localPosition = new Vector3(113f,-152f,0f);
		}

		public  void Func_ClearDipai()
		{
			if (_view != null)
			{
				_dipaiLargeVar.SetActive(false);
				_dipairealVar.SetActive(false);
			}
		}

		/// <summary>
		/// Rebuilds every seat's last play without tweens. Each ';'-separated segment belongs to
		/// the seat at its index; for example, "3,4;;20" gives seat 0 two cards, seat 1 none and
		/// seat 2 one card.
		/// </summary>
		public void Func_ShowLastCards(string cmd)
		{
			if (!string.IsNullOrEmpty(cmd))
			{
				string[] _split = cmd.Split(';');
				for (int i = 0; i < _split.Length; i++)
				{
					Func_ShowLastCardByData(i, _split[i]);
				}
			}
		}

		/// <summary>
		/// Puts parents at their end points straight away. Seat 0 uses its start position here, not
		/// the tween end point. An index above 2 keeps the seat 0 parent and list without moving
		/// the parent, and gets depth 0.
		/// </summary>
		private void Func_ShowLastCardByData(int site,string data)
		{
			Transform _par = _anchorbtmVar.Find("mysend").transform;
			List<GameObject> _list = GAPokerManager.instance.lpokerMySendVar;
			switch (site)
			{
				case 0 :
					_par = _anchorbtmVar.Find("mysend").transform;
					_par.transform.localPosition = new Vector3(0f,-180f,0f);
					_list = GAPokerManager.instance.lpokerMySendVar;
					break;
				case 1:
					_par = _anchorrtVar.Find("card/gird").transform;
					_par.transform.localPosition = new Vector3(-223f,-174f,0f);
					_list = GAPokerManager.instance.lpokerp1sendVar;
					break;
				case 2:
					_par = _anchorltVar.Find("card/gird").transform;
					_par.transform.localPosition = new Vector3(228f,-174f,0f);
					_list = GAPokerManager.instance.lpokerp2sendVar;
					break;
			}
			_par.localScale = new Vector3(0.75f, 0.75f, 0.75f);
			Func_CreateLastCard(_par, site, _list, data);
		}
		
		private void Func_CreateLastCard(Transform par, int site, List<GameObject> list, string data)
		{
			int _depth = 50;
			if (site == 0) _depth = 50;
			else if (site == 1) _depth = 100;
			else _depth = 0;
			if (!string.IsNullOrEmpty(data))
			{
				string[] split = data.Split(';');
				string[] _sli = split[0].Split(',');
				for (int i = 0; i < _sli.Length; i++)
				{
					int _pid = Convert.ToInt32(_sli[i]);
					if (_pid > 0 && _pid < 55)
					{
						GameObject go = GAPokerManager.instance.Func_CreatePokerById(_pid, par, _pokernomalVar);
						go.transform.Find("icon").gameObject.SetActive(false);
						go.GetComponent<Collider>().enabled = false;
						// This depth steps by two and adds 5; for example, seat 1's third card
						// gets 100 + 4 + 5 = 109.
						GAPokerManager.instance.Func_SetPokerDepth(go, _depth + i*2+5);
						GAPokerManager.instance.Func_ShowDizhuPokerIcon(site, _sli, i, go);
						list.Add(go);
					}
				}
			}
			// The grid is repositioned even when no card was created.
			par.GetComponent<UIGrid>().repositionNow = true;
		}
		public void Func_SetTopDiPaiActive(bool active)
		{
			_dipairealVar.SetActive(active);
		}

		public void Func_PlayZhaDanAnimition(AnmitionInfo aninfo)
		{
			Main.instance.StartCoroutine(Func_WaitZhadanfinish(aninfo.Nsite, aninfo.Ntype));
		}

		/// <summary>
		/// Hides both effects, then waits for the last send clip to finish. Type 11 moves
		/// _zhadanVar under the seat's anchor and type 12 moves _roketVar; both shake the UI
		/// camera. Any other type shows nothing.
		/// </summary>
		private IEnumerator Func_WaitZhadanfinish(int site,int type)
		{
			float timer = 0;
			try
			{
				_zhadanVar.SetActive(false);
				_roketVar.SetActive(false);
			}
			catch (Exception e)
			{
			}
			yield return new WaitForSeconds(sendLendlength);
			timer = 0f;
			GameObject node = _zhadanVar;
			try
			{
				if (type == 11)
				{
					_zhadanVar.transform.parent = _zhadanparVar[site].transform;
					_zhadanVar.transform.localPosition = Vector3.zero;
					_zhadanVar.transform.localScale = Vector3.one;
					_zhadanVar.SetActive(true);
					node = _zhadanVar;
					GAGameCamera.InstanceVar.Func_PlayUiCameraShake();
				}
				else if (type == 12)
				{
					_roketVar.transform.parent = _roketParVar[site].transform;
					_roketVar.transform.localPosition = Vector3.zero;
					_roketVar.SetActive(true);
					node = _roketVar;
					GAGameCamera.InstanceVar.Func_PlayUiCameraShake();
				}
			}
			catch (Exception e)
			{
				
			}
			// One frame passes so the Animator reports the newly active state before its length is
			// read.
			yield return 0;
			try
			{
				timer = node.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length;
			}
			catch (Exception e)
			{
				
			}
			// If the length could not be read, timer stays 0 and the effects are hidden on the
			// next frame.
			yield return new WaitForSeconds(timer);
			try
			{
				_zhadanVar.SetActive(false);
				_roketVar.SetActive(false);
			}
			catch (Exception e)
			{
				
			}
		}
		
		public void Func_PlayFeijiAnmition()
		{
			Main.instance.StartCoroutine(Func_FeijiFinish());
		}
		
		/// <summary>
		/// Switching the object off and then on restarts its Animator from the start state. The
		/// coroutine then waits one frame, reads the state length, waits that long and hides the
		/// object again.
		/// </summary>
		private IEnumerator Func_FeijiFinish()
		{
			float timer = 0;
			try
			{
				_feijiVar.SetActive(false);
				_feijiVar.SetActive(true);
			}
			catch
			{
			}
			yield return 0;
			try
			{
				timer = _feijiVar.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length;
			}
			catch
			{
			}
			yield return new WaitForSeconds(timer);
			try
			{
				_feijiVar.SetActive(false);
			}
			catch
			{
			}
		}

	}

}
