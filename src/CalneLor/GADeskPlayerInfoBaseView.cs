/*
 * Drives a mahjong table's seat-info UI under the root's "gameinfo" child: own and opponents'
 * names and head portraits, banker summaries, a tooltip panel, turn highlights, the ting marker,
 * and a separate friend-room layout with ready icons, scores, owner markers and voice timers. The
 * constructor only finds and hides the view; Func_InitView must then run once to resolve every
 * child transform and proxy before any other method is used. Func_ShowUI or Func_ShowFriendUI
 * opens a layout, Func_UpdateRoleInfo refills it, and Func_PlayEffect reveals the other seats one
 * after another before enabling the colliders and raising _anifinish. Clicks on seats and invite
 * slots are passed out through showFriendCard and _invite.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PelleVex;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using GameClient = RenvoVio.GameHall.GameClient;
using Common;

namespace CalneLor
{
	/// <summary>
	/// Seat children in every panel are named by the integer value of GAPlayerSite, so paths are
	/// built as (int)site + "/child". Subclasses can override the tooltip, banker-info and
	/// friend-title methods.
	/// </summary>
	public class GADeskPlayerInfoBaseView
	{
		private GameTable	    _curTalbe;

		/// <summary>
		/// Seat-to-member map, null until Func_InitView. Func_ShowUI, Func_UpdateRoleInfo and
		/// Func_ShowFriendUI replace it with whatever gproxy.Players returns. The reveal methods
		/// treat a Count of 4 as a full table; any other count reveals only seat "2".
		/// </summary>
		private Dictionary<GAPlayerSite, GameMember> _players = null;
		
		protected Transform _deskInfo;
		protected Transform _bankInfo;
		protected Transform _startInfo;
		protected Transform _collider;
		protected Transform _tip;
		protected Transform _myInfo;
		protected Transform _friend;
		/// <summary>
		/// Resolves the same "Panel_playerinfo" child as _deskInfo, so hiding one hides the other.
		/// </summary>
		protected Transform _friendInfo;
		protected Transform _inviteRoot;

		protected Transform _friendCard;
		
		/// <summary>
		/// Raised once the seat reveal ends, by Func_CardEffectFinish or by the Func_ShowInfo
		/// coroutine.
		/// </summary>
		public Action                  _anifinish;
		public Action                  _invite;
		/// <summary>
		/// Receives the seat parsed from the clicked collider's parent name in Func_ClickCard.
		/// </summary>
		public Action<GAPlayerSite>    showFriendCard;

		private UILabel _left;
		private UILabel _right;
		private UILabel _opposite;
		private UILabel _myLabel;
		
		protected PlayerProxy 			pProxy;
		
		protected GameObject           _view = null;

		protected GAMahjongGameProxy 	gproxy;
		protected GAGameProxy            gameproxy;

		/// <summary>
		/// Placeholder texture copied onto friend-room icons before any web image is requested, so
		/// a seat never keeps a previous player's picture.
		/// </summary>
		private UITexture deftex;

		/// <summary>
		/// Requires a "gameinfo" child under root. Nothing else is resolved here, so Func_InitView
		/// has to follow before the other methods.
		/// </summary>
		public GADeskPlayerInfoBaseView(Transform root)
		{
			_view = root.Find("gameinfo").gameObject;
			_view.SetActive(false);
		}
		
		public void Func_InitView()
		{
			deftex = _view.transform.Find("defaulticon").GetComponent<UITexture>();
			// Proxies are fetched by name with "as", so a missing or differently typed proxy
			// leaves the field null and the first later member access throws.
			gproxy = GameFacade.Instance.RetrieveProxy("MahjongGameProxy") as GAMahjongGameProxy;
			gameproxy = GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;
			
			_players = new Dictionary<GAPlayerSite, GameMember>();
			
			_collider = _view.transform.Find("boxcollider");
			_collider.gameObject.SetActive(false);
			
			_deskInfo = _view.transform.Find("Panel_playerinfo");
			_deskInfo.gameObject.SetActive(false);
		
			_deskInfo.transform.Find("info").gameObject.SetActive(true);
		
			_deskInfo.transform.Find("info/Label_type").GetComponent<UILabel>().text = GATextManager.Instance.GameTypeString;
			
			_bankInfo = _view.transform.Find("Panel_bankerinfo");
			
			var tex = _bankInfo.Find("0/icon_pangxie").GetComponent<UITexture>();
			tex.mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_01");

			Transform obj = _bankInfo.Find("0/Label_gold");
			obj.GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ShrinkContent;
			
			// The int-plus-string concatenation yields child paths such as "1/Label_info",
			// matching the seat-number naming of the banker panel.
			_left = _bankInfo.Find((int)GAPlayerSite.Left + "/Label_info").GetComponent<UILabel>();
			_left.text = string.Empty;
			
			_right = _bankInfo.Find((int)GAPlayerSite.Right + "/Label_info").GetComponent<UILabel>();
			
			// The own seat's Label_info is optional and checked for null. The Left, Right and
			// Opposite labels are assumed to exist.
			if (_bankInfo.Find((int)GAPlayerSite.MySite + "/Label_info") != null)
			{
				_myLabel = _bankInfo.Find((int)GAPlayerSite.MySite + "/Label_info").GetComponent<UILabel>();
			}
			
			_opposite = _bankInfo.Find((int)GAPlayerSite.Opposite + "/Label_info").GetComponent<UILabel>();
			
			_bankInfo.gameObject.SetActive(false);
			
			_startInfo = _view.transform.Find("Panel_playerinfo_start");
			_startInfo.gameObject.SetActive(false);
			_tip = _view.transform.Find("tip");
			
			_myInfo = _view.transform.Find("Panel_myinfo");
			
			pProxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
			
			var gameRoom = GameClient.GetCurGameRoom();
			
			// Every GAPlayerSite value must have matching children in _startInfo, _collider and
			// _deskInfo, or Find returns null and the chained call throws.
			foreach (GAPlayerSite pos in System.Enum.GetValues(typeof(GAPlayerSite)))
			{
				_startInfo.Find((int)pos + "/Label_name").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ShrinkContent;
				
				// In room type 5, every seat's collider shows the tooltip while pressed. Otherwise
				// only the own seat does, and other seats open the friend card on click. The
				// handlers are assigned with "=", so any earlier handler on that event is
				// replaced.
				var collider = _collider.Find((int)pos + "/bg_info").gameObject;
				//筹码房
				if(gameRoom.room_Type == 5)
				{
					UIEventListener.Get(collider).onPress = Func_OnToolTip;
				}
				else if (pos == GAPlayerSite.MySite)
				{
					UIEventListener.Get(collider).onPress = Func_OnToolTip;	
				}
				else
				{
					UIEventListener.Get(collider).onClick = Func_ClickCard;
				}
				
				_deskInfo.Find((int)pos + "/effect").gameObject.SetActive(false);
			}
			
			var texMy = _myInfo.Find("0/icon_pangxie").GetComponent<UITexture>();
			texMy.mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_01");
			
			_friend = _view.transform.Find("Panel_playerinfo_friend");
			_friendInfo = _view.transform.Find("Panel_playerinfo");
			
			// Invite slots "1", "2" and "3" start with their BoxColliders disabled. Nothing here
			// enables them, so clicks reach Func_InviteFriend only after other code turns them on.
			_inviteRoot = _view.transform.Find("invite_collider");
			_inviteRoot.gameObject.SetActive(false);
			var rightInvite = _inviteRoot.Find("1/bg_info").gameObject;
			var leftInvite = _inviteRoot.Find("2/bg_info").gameObject;
			var opInvite = _inviteRoot.Find("3/bg_info").gameObject;
			
			rightInvite.GetComponent<BoxCollider> ().enabled = false;
			leftInvite.GetComponent<BoxCollider>().enabled = false;
			opInvite.GetComponent<BoxCollider> ().enabled = false;
				
			// The handler is attached with "+=", so each extra call of Func_InitView adds one more
			// invocation of Func_InviteFriend per click.
			UIEventListener.Get(leftInvite).onClick += Func_InviteFriend;
			
			// In two-player games only the "2" invite slot gets a handler, and no GPS alerts are
			// attached.
			if(!gproxy.isTwoPeople)
			{
				UIEventListener.Get(rightInvite).onClick += Func_InviteFriend;
				UIEventListener.Get(opInvite).onClick += Func_InviteFriend;
				
				Func_SetGpsWarningParnent();
			}
		}

		/// <summary>
		/// Called with flag true on press and false on release, so the panel is visible only while
		/// held. Room type 5 needs an own-seat banker entry. Other non-match rooms show the banker
		/// panel. A match room shows the own-info panel only when its type is 4. A null room does
		/// nothing.
		/// </summary>
		protected virtual void Func_OnToolTip(GameObject go , bool flag)
		{
			if(_view != null)
			{
				var curRoom = GameClient.GetCurGameRoom();
				if(curRoom != null && curRoom.room_Type == 5)
				{
					var banker = GameFacade.Instance.RetrieveProxy("BankerProxy") as GABankerProxy;
					if(!banker.BankerInfos.ContainsKey(GAPlayerSite.MySite))
					{
						return;
					}
					
					if(flag)
						Func_UpdateBankerInfo();
					_bankInfo.gameObject.SetActive(flag);
				}
				else if (curRoom != null && !curRoom.IsMatchRoom())
				{
					if(flag)
						Func_UpdateBankerInfo();
					_bankInfo.gameObject.SetActive(flag);
				}
				else if (curRoom != null && curRoom.room_Type == 4)
				{
					// Unlike the banker branches, the info is refreshed on release as well as on
					// press.
					Func_UpdateMyInfo();
					_myInfo.gameObject.SetActive(flag);
				}
			}
		}
		
		/// <summary>
		/// Shows only the own seat in the desk panel and hides the other seats, so the reveal in
		/// Func_PlayEffect can bring them in. It also disables every seat's BoxCollider until
		/// Func_CanClick turns them back on. NGUITools.SetLayer applies layer 8 to the panel and
		/// all its children.
		/// </summary>
		public void Func_ShowUI()
		{
			_view.SetActive(true);
			_players = gproxy.Players;
			_deskInfo.gameObject.SetActive(false);
			
			NGUITools.SetLayer(_deskInfo.gameObject, 8);

			foreach (GAPlayerSite pos in System.Enum.GetValues(typeof(GAPlayerSite)))
			{
				_collider.Find((int)pos + "/bg_info").GetComponent<BoxCollider>().enabled = false;
				if ((int)pos == (int)GAPlayerSite.MySite)
				{
					var lv = _deskInfo.Find((int)pos + "/Label_lv").GetComponent<UILabel>();
					lv.applyGradient = false;
					
					lv.text = string.Empty;
					
					var name = _deskInfo.Find((int)pos + "/Label_name").GetComponent<UILabel>();
					name.applyGradient = false;
					name.text = pProxy.MyInfo.NickVar;
					
					var id = pProxy.MyInfo.HeadIDVar;
					
					// A head id of "0" means no chosen portrait, so one is picked from the
					// portrait config by gender. Any id is zero-padded to nine characters, e.g.
					// "12" becomes "000000012".
					if (id.Equals((0).ToString()))
					{
						// Male maps to 1, so Func_SetHeadIcon keeps config lines that end in '0'.
						// Any other sex maps to 0 and keeps lines that end in '1'.
						var icon = Func_SetHeadIcon((pProxy.MyInfo.SexVar == GAGender.Male) ? 1 : 0);
						icon = icon.PadLeft(9, '0');
						_deskInfo.Find((int)pos + "/icon").GetComponent<UITexture>().mainTexture = GAHeadPortraitView.Func_FindHeadIconToID(icon);
					}
					else 
					{
						id = id.PadLeft(9, '0');
						_deskInfo.Find((int)pos + "/icon").GetComponent<UITexture>().mainTexture = GAHeadPortraitView.Func_FindHeadIconToID(id);
					}
					
					_deskInfo.Find(((int)pos).ToString()).gameObject.SetActive(true);
				}
				else
				{
					_deskInfo.Find(((int)pos).ToString()).gameObject.SetActive(false);
				}
			}
			
			_deskInfo.gameObject.SetActive(true);
			// The ting marker is cleared on every show; Func_CanTing sets it again.
			_deskInfo.Find("0/img_ting").gameObject.SetActive(false);
		}
		
		/// <summary>
		/// Two-player layout: hides the own seat's "up" and "down" pieces and seat colliders "1"
		/// and "3", leaving colliders "0" and "2".
		/// </summary>
		public void Func_ShowTwoPeople()
		{
			_deskInfo.Find("0/up").gameObject.SetActive(false);
			_deskInfo.Find("0/down").gameObject.SetActive(false);
			_collider.Find("1").gameObject.SetActive(false);
			_collider.Find("3").gameObject.SetActive(false);
		}
		
		/// <summary>
		/// Refreshes the name, cleared level label and portrait of each seat present in
		/// gproxy.Players. Seats missing from the map keep whatever they showed before. Returns
		/// early if the view is gone.
		/// </summary>
		public void Func_UpdateRoleInfo()
		{
			if (_view == null)
			{
				return; // maybe human has quit game
			}

			Debug.LogWarning("~~~~~~~~~~~~~~~~~update player card info::: " + gproxy.Players.Count + "~~~~~~~~~~~~~~~~~");

			_players = gproxy.Players;
			
			NGUITools.SetLayer(_deskInfo.gameObject, 8);

			foreach (GAPlayerSite pos in System.Enum.GetValues(typeof(GAPlayerSite)))
			{
				
				if (!_players.ContainsKey(pos))
				{
					continue;
				}
				string str = _players[pos].game_info[0].ToString();
				var lv = _deskInfo.Find((int)pos + "/Label_lv").GetComponent<UILabel>();
				lv.text = string.Empty;
				
				var name = _deskInfo.Find((int)pos + "/Label_name").GetComponent<UILabel>();
				name.text = _players[pos].username;
				
				var id = _players[pos].head_img.ToString();
				if (id.Equals((0).ToString()))
				{
					// Here the member's userSex is compared with 1 directly; 1 passes 1 to
					// Func_SetHeadIcon and any other value passes 0.
					var icon = Func_SetHeadIcon((_players[pos].userSex == 1) ? 1 : 0);
					icon = icon.PadLeft(9, '0');
					var tex = GAHeadPortraitView.Func_FindHeadIconToID(icon);
					_deskInfo.Find((int)pos + "/icon").GetComponent<UITexture>().mainTexture = tex;
				}
				else 
				{
				    id = id.PadLeft(9, '0');
					_deskInfo.Find((int)pos + "/icon").GetComponent<UITexture>().mainTexture = GAHeadPortraitView.Func_FindHeadIconToID(id);
				}
			}
			
			_deskInfo.gameObject.SetActive(true);
		}

		public void Func_PlayEffect()
		{
			Func_PlayRight(); 
		}
		
		/// <summary>
		/// Shows the other seats at once, with no sound or delay: "1", "2" and "3" for four
		/// players, otherwise only "2".
		/// </summary>
		public void Func_ShowOtherCard()
		{
			if(_view != null)
			{
				if(_players.Count == 4)
				{ 
					_deskInfo.Find("3").gameObject.SetActive(true);
					_deskInfo.Find("2").gameObject.SetActive(true);
					_deskInfo.Find("1").gameObject.SetActive(true);
				}
				else
				{
					_deskInfo.Find("2").gameObject.SetActive(true);
				}
			}
		}

		/// <summary>
		/// First step of the reveal chain Right, then Oppo, then Left, then finish. Each step plays
		/// the slide sound, enables the seat's Animator and hands the next step to CoroutineManager
		/// with 0.3. Every step re-checks _view, because the table may be left while steps are
		/// pending.
		/// </summary>
		private void Func_PlayRight()
		{
			if (_view == null)
			{
				return; // maybe human has quit game
			}
			if(_players.Count == 4)
			{
				MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.MingPianSlider);
				_deskInfo.Find("3").GetComponent<Animator>().enabled = true;
				_deskInfo.Find("3").gameObject.SetActive(true);
				
				CoroutineManager.Instance.Play(.3f,Func_PlayOppo);
			}
			else
			{
				Func_PlayOppo();
			}
		}
		
		private void Func_PlayOppo()
		{
			if (_view == null)
			{
				return; // maybe human has quit game
			}
			MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.MingPianSlider);
			_deskInfo.Find("2").GetComponent<Animator>().enabled = true;
			_deskInfo.Find("2").gameObject.SetActive(true);
			
			CoroutineManager.Instance.Play(.3f, Func_PlayLeft);
		}
		
		private void Func_PlayLeft()
		{
			if (_view == null)
			{
				return; // maybe human has quit game
			}
			if(_players.Count == 4)
			{
				MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.MingPianSlider);
				_deskInfo.Find("1").GetComponent<Animator>().enabled = true;
				_deskInfo.Find("1").gameObject.SetActive(true);
				
				CoroutineManager.Instance.Play(.3f, Func_CardEffectFinish);
			}
			else
			{
				Func_CardEffectFinish();
			}
		}
		
		/// <summary>
		/// Activates the collider root but not the individual BoxColliders, which stay as
		/// Func_ShowUI or Func_CanClick left them. It does not check _view.
		/// </summary>
		private void Func_CardEffectFinish()
		{
			_collider.gameObject.SetActive(true);
			
		    if (_anifinish != null)
		    {
			    _anifinish.Invoke();
		    }
		}

		/// <summary>
		/// Reaches the same end state as the animated reveal immediately, without sounds, and then
		/// runs the same finish step.
		/// </summary>
		public void Func_SetPlayerInfo()
		{
			if(_view == null)
			{
				return;
			}
			if(_players.Count == 4)
			{
				_deskInfo.Find("3").GetComponent<Animator>().enabled = true;
				_deskInfo.Find("3").gameObject.SetActive(true);
			}
			
			_deskInfo.Find("2").GetComponent<Animator>().enabled = true;
			_deskInfo.Find("2").gameObject.SetActive(true);
			
			if(_players.Count == 4)
			{ 
				_deskInfo.Find("1").GetComponent<Animator>().enabled = true;
				_deskInfo.Find("1").gameObject.SetActive(true);
			}
			
			Func_CardEffectFinish();
		}

		/// <summary>
		/// Coroutine form of the reveal using WaitForSeconds. With four players: seat 3 at 0 s,
		/// seat 2 at 0.3 s, seat 1 at 0.6 s, finish at 0.9 s. With any other count: seat 2 at 0 s,
		/// finish at 0.3 s. Unlike the callback chain, it does not enable Animators.
		/// </summary>
		IEnumerator Func_ShowInfo()
		{
			if (_view == null)
			{
				yield break; // maybe human has quit game
			}
			if (_players.Count == 4)
			{
				MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.MingPianSlider);
				_deskInfo.Find("3").gameObject.SetActive(true);

				// After each wait _view is checked again, so a table left during the pause stops
				// the sequence.
				yield return new WaitForSeconds(.3f);
				if (_view == null)
				{
					yield break;
				}
			}

		    MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.MingPianSlider);
		    _deskInfo.Find("2").gameObject.SetActive(true);
		    
		    yield return new WaitForSeconds(.3f);
		    if (_view == null)
		    {
			    yield break;
		    }

			if (_players.Count == 4)
			{
				MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.MingPianSlider);
				_deskInfo.Find("1").gameObject.SetActive(true);

				yield return new WaitForSeconds(.3f);
				if (_view == null)
				{
					yield break;
				}
			}

			_collider.gameObject.SetActive(true);
		    if (_anifinish != null)
		    {
			    _anifinish.Invoke();
		    }
		}

		/// <summary>
		/// Fills the own-info panel's bean and crab-count labels from a freshly fetched PlayerProxy
		/// rather than the cached pProxy.
		/// </summary>
		protected void Func_UpdateMyInfo ()
		{
			var pr = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
			
			var gold = _myInfo.Find("0/Label_gold").GetComponent<UILabel>();
			gold.text = pr.MyInfo.MyBeanVar.ToString();
			
			var pangxie = _myInfo.Find("0/Label_pangxie").GetComponent<UILabel>();
			pangxie.text = pr.MyInfo.PangXieVar.ToString();
		}

		/// <summary>
		/// Fills the own seat with the current money and each opponent with a summary from
		/// Func_GetStringInfo. Right and Left panels without a banker entry are deactivated, and
		/// nothing here reactivates them on a later call.
		/// </summary>
		public virtual void Func_UpdateBankerInfo()
		{
			var banker = GameFacade.Instance.RetrieveProxy("BankerProxy") as GABankerProxy;
			var pr = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
			
			var my = _bankInfo.Find((int)GAPlayerSite.MySite + "");
			
			var gold = my.Find("Label_gold").GetComponent<UILabel>();
			gold.text = GameClient.GetMyCurMoney().ToString();
			
			var curRoom = GameClient.GetCurGameRoom();
			
			// In room type 5 the own seat's money, crab and background widgets are hidden, and the
			// gold label is then rewritten with the bean count.
			if(curRoom != null && curRoom.room_Type == 5)
			{
				my.Find("icon_gold").gameObject.SetActive(false);
				my.Find("Label_gold").gameObject.SetActive(false);
				my.Find("bg_info").gameObject.SetActive(false);
				
				my.Find("icon_pangxie").gameObject.SetActive(false);
				my.Find("Label_pangxie").gameObject.SetActive(false);
				
				gold.text = pr.MyInfo.MyBeanVar.ToString();
			}
			
			var pangxie = my.Find("Label_pangxie").GetComponent<UILabel> ();
			pangxie.text = pr.MyInfo.PangXieVar.ToString();
			
			var tmpLable = my.Find("Label_info");
			if (tmpLable != null && banker.BankerInfos.ContainsKey(GAPlayerSite.MySite))
			{
				var lable = tmpLable.GetComponent<UILabel>();
				// The MySite entry is read only when present. Func_OnToolTip checks
				// this only for room type 5.
				var info = banker.BankerInfos[GAPlayerSite.MySite];
				var tmp = Func_GetStringInfo(info);
				// An empty summary, meaning every field was "0", falls back to a fixed text.
				lable.text = string.IsNullOrEmpty(tmp) ? "没事" : tmp;
			}

			var right = _bankInfo.Find((int)GAPlayerSite.Right + "");
			if (banker.BankerInfos.ContainsKey(GAPlayerSite.Right))
			{
				var rBank = banker.BankerInfos[GAPlayerSite.Right];
				var lable = right.Find("Label_info").GetComponent<UILabel>();
				
				var tmp = Func_GetStringInfo(rBank);
				lable.text = string.IsNullOrEmpty(tmp) ? "没事" : tmp;
			}
			else
			{
				right.gameObject.SetActive(false);
			}

			var opsite = _bankInfo.Find((int)GAPlayerSite.Opposite + "");
			// Opposite is read only when present; unlike Left and Right, its panel is not hidden.
			if (banker.BankerInfos.ContainsKey(GAPlayerSite.Opposite))
			{
				var opBank = banker.BankerInfos[GAPlayerSite.Opposite];
				var opLable = opsite.Find("Label_info").GetComponent<UILabel>();
				
				var opTmp = Func_GetStringInfo(opBank);
				opLable.text = string.IsNullOrEmpty(opTmp) ? "没事" : opTmp;
			}

			var left = _bankInfo.Find((int)GAPlayerSite.Left + "");
			if (banker.BankerInfos.ContainsKey(GAPlayerSite.Left))
			{
				var lBank = banker.BankerInfos[GAPlayerSite.Left];
				var lable = left.Find("Label_info").GetComponent<UILabel>();
				
				var tmp = Func_GetStringInfo(lBank);
				lable.text = string.IsNullOrEmpty(tmp) ? "没事" : tmp;
			}
			else
			{
				left.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Appends a space, a fixed character and the value for each of Zuo, Pao, Ti and La that is
		/// not the string "0", in that order. E.g. Zuo "1", Pao "0", Ti "2", La "0" gives " 座 1 提
		/// 2" with a leading space. The comparison is on strings, so "00" counts as non-zero.
		/// </summary>
		protected string Func_GetStringInfo(GABankerInfo info)
		{
			string tmp = string.Empty;
			if (!info.Zuo.Equals((0).ToString()))
			{
				tmp = tmp + " 座 " + info.Zuo;
			}
			if (!info.Pao.Equals((0).ToString()))
			{
				tmp = tmp + " 跑 " + info.Pao;
			}
			if (!info.Ti.Equals((0).ToString()))
			{
				tmp = tmp + " 提 " + info.Ti;
			}
			if (!info.La.Equals((0).ToString()))
			{
				tmp = tmp + " 拉 " + info.La;
			}
			
			return tmp;
		}

		/// <summary>
		/// Seat colliders "0" to "3" are addressed by fixed names, so all four must exist even in
		/// two-player layouts.
		/// </summary>
		public void Func_CanClick(bool flag)
		{
			_collider.Find("0/bg_info").GetComponent<BoxCollider>().enabled = flag;
			_collider.Find("1/bg_info").GetComponent<BoxCollider>().enabled = flag;
            _collider.Find("2/bg_info").GetComponent<BoxCollider>().enabled = flag;
            _collider.Find("3/bg_info").GetComponent<BoxCollider>().enabled = flag;
		}
		
		/// <summary>
		/// Turns on the "effect" highlight of the seat whose child name equals the seat number and
		/// turns it off on every other seat. Every child other than "info" must have an "effect"
		/// child.
		/// </summary>
		public void Func_UpdateIndex(GAPlayerSite site)
		{
			string str = ((int)site).ToString();
			foreach (Transform t in _deskInfo )
			{
				if (t.name == "info")
					continue;
				if (t.name.Equals(str))
				{
					t.Find("effect").gameObject.SetActive(true);
					
				}
				else
				{
					t.Find("effect").gameObject.SetActive(false);
				}
			}
		}
		
		/// <summary>
		/// Hides the whole view, clears every seat highlight and clears the own seat's ting marker.
		/// _deskInfo is null-checked in case Func_InitView never ran.
		/// </summary>
		public void Func_Hide()
		{
			if (_view != null)
			{
				_view.SetActive(false);
				if(_deskInfo != null)
				{
					foreach (Transform t in _deskInfo)
					{
						if (t.name != "info")
						{
							t.Find("effect").gameObject.SetActive(false);
						}
					}
					_deskInfo.Find("0/img_ting").gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Same highlight clearing as Func_Hide, but the view stays visible; _deskInfo must already
		/// be set.
		/// </summary>
		public void Func_StopUpdate()
		{
			foreach (Transform t in _deskInfo)
			{
				if (t.name != "info")
				{
					t.Find("effect").gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Room type 5 keeps its ting marker in the friend panel, so the matching marker is cleared
		/// there; other rooms clear the desk panel's marker.
		/// </summary>
		public void Func_HideInfo()
		{
			if (_view != null)
			{
				if(_bankInfo.gameObject.activeInHierarchy)
				{
					_bankInfo.gameObject.SetActive(false);
				}
			
				var gameRoom = GameClient.GetCurGameRoom();
				if(gameRoom != null && gameRoom.room_Type == 5)
				{
					_friend.Find("0/img_ting").gameObject.SetActive(false);
				}
				else
				{
					_deskInfo.Find("0/img_ting").gameObject.SetActive(false);
				}
				
				_myInfo.gameObject.SetActive(false);
			}
		}
		
		/// <summary>
		/// Shows the own seat's ting marker from IsRealTing, in the friend panel for room type 5
		/// and in the desk panel otherwise.
		/// </summary>
		public void Func_CanTing()
		{
			var pr = GameFacade.Instance.RetrieveProxy("MahjongGameProxy") as GAMahjongGameProxy;
			var gameRoom = GameClient.GetCurGameRoom();
			if(gameRoom != null && gameRoom.room_Type == 5)
			{
				_friend.Find("0/img_ting").gameObject.SetActive(pr.IsRealTing);
			}
			else
			{
				_deskInfo.Find("0/img_ting").gameObject.SetActive(pr.IsRealTing);
			}
		}
		
		public void Func_HideInfo(GAPlayerSite site)
		{
			if (_view != null)
			{
				var gameRoom = GameClient.GetCurGameRoom();
				
				if(gameRoom != null && gameRoom.room_Type == 5)
				{
					_friend.Find("0/img_ting").gameObject.SetActive(false);
				}
				else
				{
					// Outside room type 5 the given seat's whole desk entry is hidden, not just
					// its marker.
					_deskInfo.Find(((int)site).ToString()).gameObject.SetActive(false);
					_deskInfo.Find("0/img_ting").gameObject.SetActive(false);
				}
			}
		}
		
		/// <summary>
		/// Strips '\r' from each config line and keeps those whose last character is the wanted
		/// digit, returning the first kept line or an empty string. E.g. for sex 0, "201" is kept
		/// (LastIndexOf("1") is 2, Length - 1 is 2) and "105" is not. An empty line is also kept,
		/// since both sides are -1, and the caller pads it to "000000000".
		/// </summary>
		private string Func_SetHeadIcon(int sex)
		{
			string str = string.Empty;
			var proxy = GameFacade.Instance.RetrieveProxy("HeadPortraitProxy") as GAHeadPortraitProxy;
			var lines = proxy.GetConfig();
			var lstStr = new List<string>();
			for (int i = 0; i < lines.Count; i++)
			{
				string tmp = lines[i].Replace("\r", string.Empty);
				int last = 0;
				if (sex == 1)
				{
					last = tmp.LastIndexOf("0");
				}
				else
				{
					last = tmp.LastIndexOf("1");
				}
				if (last == tmp.Length - 1)
				{
					lstStr.Add(tmp);
				}
			}
			if (lstStr.Count > 0)
			{
				str = lstStr[0];
			}
			return str;
		}
		
		/// <summary>
		/// The seat number is used as the tip child's name; an unknown seat returns null.
		/// </summary>
		public Transform Func_GetTipRoot(int seat)
		{
			return _tip.Find(seat.ToString());
		}
		
		//好友房
		public void Func_ShowFriendUI()
		{
			// Hides the normal desk, banker, start and own-info panels, then fills and shows the
			// friend layout. Only the own seat's BoxCollider is enabled here; other seats'
			// colliders are activated per player in Func_UpdateMyFriendTableInfo.
			_view.SetActive(true);
			_players = gproxy.Players;
			
			_deskInfo.gameObject.SetActive(false);
			_bankInfo.gameObject.SetActive(false);
			_startInfo.gameObject.SetActive(false);
			_myInfo.gameObject.SetActive(false);
			
			_friendInfo.gameObject.SetActive(false);
			
			NGUITools.SetLayer(_friend.gameObject, 8);
			NGUITools.SetLayer(_friendInfo.gameObject, 8);
			
			Func_UpdateMyFriendTableInfo();
			Func_ShowFriendTableInfo(true);
			
			_inviteRoot.gameObject.SetActive(true);
			_collider.gameObject.SetActive(true);
			_collider.Find("0/bg_info").GetComponent<BoxCollider>().enabled = true;
			
			Func_UpdateFriendScore();
		}
		
		/// <summary>
		/// Fills the own seat from FriendTable, shows the "up", "down" and "op" pieces for empty
		/// neighbouring seats, sets ready icons and owner markers, and builds the GPS seat lists.
		/// </summary>
		private void Func_UpdateMyFriendTableInfo()
		{
			// 显示自己的信息
			var my = _friend.Find("0");
			var name = my.Find("Label_name").GetComponent<UILabel>();
			name.text = FriendTable.GetWxUserName();
			
			var tex = my.Find("icon").GetComponent<UITexture>();
			tex.mainTexture = deftex.mainTexture;
			
			// An empty name or "-" skips the web load, leaving the placeholder texture.
			var name1 = FriendTable.GetWxUserImage();
			if (!string.IsNullOrEmpty(name1))
			{
				if (!name1.Equals("-"))
				{
					GALoadWebTexture.InstanceVar.Func_LoadTexture2D(tex.gameObject, name1);
				}
			}
			
			if(gproxy.isTwoPeople)
			{
				my.Find("up").gameObject.SetActive(false);
				my.Find("down").gameObject.SetActive(false);
			}
			else
			{
				my.Find("up").gameObject.SetActive(!_players.ContainsKey(GAPlayerSite.Left));
				my.Find("down").gameObject.SetActive(!_players.ContainsKey(GAPlayerSite.Right));
			}
			
			my.Find("op").gameObject.SetActive(!_players.ContainsKey(GAPlayerSite.Opposite));
			
			_friend.gameObject.SetActive(true);
			my.gameObject.SetActive(true);
			var readyIcon = my.Find("ready").gameObject;
			readyIcon.SetActive(false);

			// If no game table exists, the method returns before the owner markers, other seats
			// and GPS notifications are updated.
			int curGameCount  = gameproxy.GetGameCount;
			
			if(TableMessageEvent.m_gameTable == null)
			{
				return;
			}

			// Both branches set the own ready icon from site state 6 for the own seat, so owner
			// status and game count do not change the result.
			if(FriendTable.MyIsRoomOwner() && curGameCount == 0)
			{
				var tableSite = TableMessageEvent.m_gameTable.GetTableSiteByDSite(gproxy.Func_GetSeat(GAPlayerSite.MySite));
				if(tableSite != null)
				{
					readyIcon.SetActive(tableSite.g_site_state == 6);
				}
			}
			else if(TableMessageEvent.m_gameTable != null)
			{
				var table = TableMessageEvent.m_gameTable.GetTableSiteByDSite(gproxy.Func_GetSeat(GAPlayerSite.MySite));
				if(table != null)
				{
					readyIcon.SetActive(table.g_site_state == 6);
				}
			}
			
			// The owner's site is compared with each seat's client seat from gproxy.Func_GetSeat
			// to place the owner marker.
			int onSite  = FriendTable.GetRoomOwnerSite();
			var strShowAlert = string.Empty;
			var strHideAlert = string.Empty;
			foreach(GAPlayerSite pos in System.Enum.GetValues(typeof(GAPlayerSite)))
			{
				// Two-player games skip Right and Left entirely, so their panels and colliders
				// keep their previous state.
				if(gproxy.isTwoPeople)
				{
					if(pos == GAPlayerSite.Right || pos == GAPlayerSite.Left)
					{
						continue;
					}
				}
				int p = (int)pos;
				
				int clientSeat = gproxy.Func_GetSeat(pos);
				
				bool isShow = (onSite == clientSeat);
				
				_friend.Find(p + "/roomowner").gameObject.SetActive(isShow);
				
				var collider = _collider.Find(p + "/bg_info").gameObject;
				
				if(pos != GAPlayerSite.MySite)
				{
					// For other seats, the tooltip press handler from Func_InitView is removed and
					// clicks open the friend card instead.
					UIEventListener.Get(collider).onPress -= Func_OnToolTip;
					UIEventListener.Get(collider).onClick = Func_ClickCard;
				}
				
				var trInfo = _friend.Find(p + "");
				var rdIcon = trInfo.Find("ready").gameObject;
				
				if (pos != GAPlayerSite.MySite)
				{
					if(_players.ContainsKey(pos))
					{
						if(!trInfo.gameObject.activeSelf)
						{
							MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.MingPianSlider);
						}
						
						trInfo.gameObject.SetActive(true);
						var nameLabel = trInfo.Find("Label_name").GetComponent<UILabel>();
						nameLabel.text = gproxy.Players[pos].username;
						
						var tex1 = trInfo.Find("icon").GetComponent<UITexture>();
						tex1.mainTexture = deftex.mainTexture;
						
						var name2 = gproxy.Players[pos].wx_userimg;
						if (!string.IsNullOrEmpty(name2))
						{
							if (!name2.Equals("-"))
							{
								GALoadWebTexture.InstanceVar.Func_LoadTexture2D(tex1.gameObject, name2);
							}
						}

						rdIcon.SetActive(false);
						
						// A seat whose table site is not found keeps its ready icon off.
						var s = TableMessageEvent.m_gameTable.GetTableSiteByDSite(gproxy.Func_GetSeat(pos));
						if (s != null)
						{
							rdIcon.SetActive(s.g_site_state == 6);
						}
						
						collider.SetActive(true);
						// Before the first game, while not playing, seated seat numbers are joined
						// with commas; e.g. seats 1 and 3 give "1,3".
						if (FriendTable.GetGameCount() == 0 && !GameClient.IsOnPlaying())
						{
							if (string.IsNullOrEmpty(strShowAlert))
							{
								strShowAlert = p.ToString();
							}
							else
							{
								strShowAlert = strShowAlert + "," + p;
							}
						}
					}
					else
					{
						trInfo.gameObject.SetActive(false);
						collider.SetActive(false);
						// Seat number 0 never joins the list of empty seats.
						if (FriendTable.GetGameCount() == 0 && p != 0 && !GameClient.IsOnPlaying())
						{
							if (string.IsNullOrEmpty(strHideAlert))
							{
								strHideAlert = p.ToString();
							}
							else
							{
								strHideAlert = strHideAlert + "," + p;
							}
						}
					}
				}
			}
			// The empty-seat list is sent with "0" and the seated list with "1", and only under
			// the same no-game, not-playing condition used to build them.
			if (FriendTable.GetGameCount() == 0 && !GameClient.IsOnPlaying())
			{
				GameFacade.Instance.SendNotification("GPSMediatorFlushPlayer", strHideAlert, "0");
				GameFacade.Instance.SendNotification("GPSMediatorFlushPlayer", strShowAlert, "1");
			}
		}

		/// <summary>
		/// Clears the ready icon of every seat in the friend panel; each GAPlayerSite value needs a
		/// "ready" child.
		/// </summary>
		public void Func_HideReadyIcon()
		{
			foreach(GAPlayerSite pos in System.Enum.GetValues(typeof(GAPlayerSite)))
			{
				GameObject readyIcon = _friend.Find((int)pos + "/ready").gameObject;
				readyIcon.SetActive(false);
			}
		}

		/// <summary>
		/// Hides the title, shows the game-type text and moves it to y = 120 while keeping its x
		/// and z.
		/// </summary>
		public virtual void Func_ShowFriendTableInfo(bool active)
		{
			var info = _friend.Find("info");
			info.Find("Label_title").gameObject.SetActive(false);
			
			info.gameObject.SetActive(true);
			
			var name = info.Find("Label_type").GetComponent<UILabel>();
			name.text = GATextManager.Instance.GameTypeString;
			
			name.transform.localPosition = new Vector3(name.transform.localPosition.x, 120f, name.transform.localPosition.z);
		}

		private void Func_InviteFriend(GameObject go)
		{
			if (_invite != null)
			{
				_invite.Invoke();
			}
		}

		/// <summary>
		/// The clicked object's parent name must be a seat number, e.g. "2" becomes
		/// (GAPlayerSite)2; a non-numeric name makes Convert.ToInt32 throw.
		/// </summary>
		private void Func_ClickCard(GameObject go)
		{
			string str = go.transform.parent.name;
			
			var clickIndex = (GAPlayerSite)Convert.ToInt32(str);
			
			if (showFriendCard != null)
			{
				showFriendCard.Invoke(clickIndex);
			}
		}

		/// <summary>
		/// Seated players show their table money: positive values in green with "+", zero as "0" in
		/// green, negatives in red, e.g. 15 gives "+15" and -7 gives "-7". A missing table site
		/// counts as 0. Empty seats show a green "0".
		/// </summary>
		private void Func_UpdateFriendScore()
		{
			if(TableMessageEvent.m_gameTable == null)
			{
				return;
			}
			
			var table = TableMessageEvent.m_gameTable;
			
			foreach(GAPlayerSite pos in System.Enum.GetValues(typeof(GAPlayerSite)))
			{
				Transform tPlayer = _friend.Find((int)pos+"");
				var greensocre = tPlayer.Find("Label_green").GetComponent<UILabel>();
				greensocre.gameObject.SetActive(false);
				var redscore = tPlayer.Find("Label_red").GetComponent<UILabel>();
				redscore.gameObject.SetActive(false);
				
				if(_players.ContainsKey(pos))
				{
					var serverSeat = gproxy.Func_GetSeat(pos);
					var ts = table.GetTableSiteByDSite(serverSeat);
					var curmoney = ts != null ?ts.m_player.getCurMoney() : 0;
					if(curmoney >= 0)
					{
						
						greensocre.gameObject.SetActive(true);
						greensocre.text = curmoney > 0 ? "+" + curmoney : curmoney.ToString();
					}
					else
					{
						redscore.gameObject.SetActive(true);
						redscore.text = curmoney + string.Empty;
					}
				}
				else
				{
					greensocre.gameObject.SetActive(true);
					greensocre.text = "0";
				}
			}
		}

		/// <summary>
		/// Waits the DelayHideTip's delaytime and then destroys the object immediately; the object
		/// must carry a DelayHideTip.
		/// </summary>
		IEnumerator Func_WaitForDelete(GameObject go)
		{
			var lastTip = go.GetComponent<DelayHideTip>();
			yield return new WaitForSeconds(lastTip.delaytime);
			GameObject.DestroyImmediate(go);
		}
		
		/// <summary>
		/// Expects "userId,seconds". E.g. "1234,5" finds the seat whose member's iUserID prints as
		/// "1234", sets its timer's delaytime to 5 and shows the label "5'". A DelayHideTip is
		/// added if the timer root lacks one.
		/// </summary>
		public void Func_ShowVoiceAlert(string str)
		{
			var split = str.Split(',');
			foreach (var site in gproxy.Players.Keys)
			{
				if (gproxy.Players[site].iUserID.ToString().Equals(split[0]))
				{
					var tipRoot = _friend.Find((int)site + "/time");
				
					var delayHide = tipRoot.GetComponent<DelayHideTip>();

					if (delayHide == null)
					{
						delayHide = tipRoot.gameObject.AddComponent<DelayHideTip>();
					}
					var showT = Convert.ToInt32(split[1]);
					
					delayHide.delaytime = showT;

					tipRoot.gameObject.SetActive(true);
					
					var timeLab = tipRoot.Find("Label").GetComponent<UILabel>();
					timeLab.text = split[1] + "'";
				}
			}
		}

		private List<Transform> v3s;
		/// <summary>
		/// Built lazily on first access and then cached, so later camera or layout changes are not
		/// reflected. Each of the friend icons "0" to "3" is cloned under the collider root, named
		/// like "2icon", placed at the UI-camera position matching where the scene camera shows the
		/// original, and left inactive.
		/// </summary>
		public List<Transform> FriendCardsPosition
		{
			get 
			{
				if (v3s == null)
				{
					v3s = new List<Transform>();
					for(int i = 0;i < 4;i++)
					{
						var icon = _friend.Find(i + "/icon");
						var screenCamera = GAGameCamera.InstanceVar.SceneCameraVar.GetComponent<Camera>();
						var result = screenCamera.WorldToScreenPoint(icon.position);
						// Depth is set to 0 before ScreenToWorldPoint, so the point is taken at
						// distance 0 from the UI camera.
						result.z = 0f;
						var NGUICamera = GAGameCamera.InstanceVar.UICameraVar.GetComponent<Camera>();
						var pos = NGUICamera.ScreenToWorldPoint(result);
						
						var go = NGUITools.AddChild(_collider.gameObject, icon.gameObject);
						go.name = i + "icon";
						go.transform.position = pos;
						go.SetActive(false);
						
						v3s.Add(go.transform);
					}
				}
				return v3s;
			}
		}
		
		/// <summary>
		/// Attaches a GPS alert object under each invite slot "1", "2" and "3", each with its own
		/// fixed argument string, and then asks the proxy to check its GPS config. Nothing happens
		/// if the proxy is not registered.
		/// </summary>
		private void Func_SetGpsWarningParnent()
		{
			var gpsProxy = GameFacade.Instance.RetrieveProxy("GPS_proxy") as GPS_proxy;
			if (gpsProxy != null)
			{
				string str = "1,0";
				var tr = _inviteRoot.Find("1").transform;
				gpsProxy.SetParent(tr.Find("GPSAlert").gameObject, str);
				
				str = "2,0";
				tr = _inviteRoot.Find("2").transform;
				gpsProxy.SetParent(tr.Find("GPSAlert").gameObject, str);
				
				str = "3,1";
				tr = _inviteRoot.Find("3").transform;
				gpsProxy.SetParent(tr.Find("GPSAlert").gameObject, str);
				
				gpsProxy.Check_Gps_config();
			}
		}
	}
}
