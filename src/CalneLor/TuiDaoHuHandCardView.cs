/*
 * Extends the base hand card view with three Chi variants and with game-specific button, alert and
 * meld display. Func_InitView registers the centre, left and right Chi entries in the base
 * dictionaries, which the other methods index by action or meld type. Func_InitButtonCard labels
 * and clones an action button for a given card. Func_CardEvent shows a short-lived action alert at
 * a seat. Func_UpdateDownCards rebuilds the player's exposed melds from the proxy's DownCards
 * list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PelleVex;

namespace CalneLor {
	/*
	 * 牌桌手牌UI类
	 * */
	public class TuiDaoHuHandCardView : GAHandCardBaseView
	{
		#region 构造函数
		
		public TuiDaoHuHandCardView(Transform root) : base(root) {
		}
		
		#endregion

		#region 初始化UI显示

		/*
		 * 初始化方法
		 * */
		public override void Func_InitView()
		{
			// The base setup must run first because it provides _alerts, _btns, _downcards and the
			// root transforms. Dictionary.Add throws on a key that is already present, so the base
			// must not register these Chi keys itself. All three alert and meld variants share the
			// same "chi" template.
			base.Func_InitView();
			_alerts.Add(GAPlayActionType.Chi, _alert.Find("chi"));//吃
			_alerts.Add(GAPlayActionType.ChiLeft, _alert.Find("chi"));//左吃
			_alerts.Add(GAPlayActionType.ChiRight, _alert.Find("chi"));//右吃
			_btns.Add(GASendPlayActionType.Chi, _btn.Find("btn_cchi"));//吃
			_btns.Add(GASendPlayActionType.ChiLeft, _btn.Find("btn_lchi"));//左吃
			_btns.Add(GASendPlayActionType.ChiRight, _btn.Find("btn_rchi"));//右吃
			_downcards.Add(ShowCardType.Chi, _down.Find("chi"));//吃
			_downcards.Add(ShowCardType.ChiLeft, _down.Find("chi"));//左吃
			_downcards.Add(ShowCardType.ChiRight, _down.Find("chi"));//右吃
		}

		#endregion
		
		#region 初始化按钮牌

		/*
		 * 初始化用于操作的牌
		 * */
		protected override void Func_InitButtonCard(GASendPlayActionType type, string card)
		{
			// The name encodes the action and card as "type_card" and is copied onto each clone,
			// which is handed to ClickAction.
			_btns[type].name = ((int)type) + "_" + card;
			switch (type)
			{
			case GASendPlayActionType.Gang://杠
				for (int i = 1; i <= 4; i++)
				{
					UISprite _so = _btns[type].Find(i + "/Sprite").GetComponent<UISprite>();
					_so.spriteName = card;
				}
				break;
			case GASendPlayActionType.Peng://碰
				for (int i = 1; i <= 3; i++)
				{
					UISprite _so = _btns[type].Find(i + "/Sprite").GetComponent<UISprite>();
					_so.spriteName = card;
				}
				break;
			case GASendPlayActionType.Chi://吃(居中)
				// Chi in the middle: card 5 shows sprites 04, 05 and 06, padded to two digits to
				// match the sprite names.
				int icard = Convert.ToInt32(card);
				UISprite _so1 = _btns[type].Find("1/Sprite").GetComponent<UISprite>();
				UISprite _so2 = _btns[type].Find("2/Sprite").GetComponent<UISprite>();
				UISprite _so3 = _btns[type].Find("3/Sprite").GetComponent<UISprite>();
				_so1.spriteName = (icard - 1).ToString().PadLeft(2,'0');
				_so2.spriteName = (icard).ToString().PadLeft(2,'0');
				_so3.spriteName = (icard + 1).ToString().PadLeft(2,'0');
				break;
			case GASendPlayActionType.ChiLeft://吃(靠左)
				// The card is the lowest tile: card 5 shows 05, 06 and 07.
				int icard2 = Convert.ToInt32(card);
				UISprite _so4 = _btns[type].Find("1/Sprite").GetComponent<UISprite>();
				UISprite _so5 = _btns[type].Find("2/Sprite").GetComponent<UISprite>();
				UISprite _so6 = _btns[type].Find("3/Sprite").GetComponent<UISprite>();
				_so4.spriteName = (icard2).ToString().PadLeft(2,'0');
				_so5.spriteName = (icard2 + 1).ToString().PadLeft(2,'0');
				_so6.spriteName = (icard2 + 2).ToString().PadLeft(2,'0');
				break;
			case GASendPlayActionType.ChiRight://吃(靠右)
				// The card is the highest tile: card 5 shows 03, 04 and 05.
				int icard3 = Convert.ToInt32(card);
				UISprite _so7 = _btns[type].Find("1/Sprite").GetComponent<UISprite>();
				UISprite _so8 = _btns[type].Find("2/Sprite").GetComponent<UISprite>();
				UISprite _so9 = _btns[type].Find("3/Sprite").GetComponent<UISprite>();
				_so7.spriteName = (icard3 - 2).ToString().PadLeft(2,'0');
				_so8.spriteName = (icard3 - 1).ToString().PadLeft(2,'0');
				_so9.spriteName = (icard3).ToString().PadLeft(2,'0');
				break;
			default:
				break;
			}

			// Ordinary actions go into the first grid row holding fewer than three children; if
			// every row is full, no clone is made. Cancel and Hu buttons are placed on their own.
			if (type != GASendPlayActionType.Cancel && type != GASendPlayActionType.Hu) {
				foreach(var g in _grid) {
					if(g.transform.childCount < 3) {
						var obj = NGUITools.AddChild(g.gameObject, _btns[type].gameObject);
						obj.name = _btns[type].name;
						EffectButtonEvent.SetButtonCallBack(obj, true, ClickAction, false);
						_gangs.Add(obj);

						obj.SetActive(true);
						break;
					}
				}
			}
			else {
				var obj = NGUITools.AddChild(_btn.gameObject, _btns[type].gameObject);
				obj.name = _btns[type].name;
				if (type == GASendPlayActionType.Cancel) {
					// The cancel clone is moved under the fixed btn_guo anchor and reset to its
					// origin and unit scale.
					obj.transform.parent = _btn.transform.Find("btn_guo_position/btn_guo");
					obj.transform.localPosition = Vector3.zero;
					obj.transform.localScale = Vector3.one;
                }
				else {

					obj.transform.localPosition = _btns[type].transform.localPosition;
				}
				EffectButtonEvent.SetButtonCallBack(obj, true, ClickAction, false);
				_gangs.Add(obj);
				
				obj.SetActive(true);

				if (type == GASendPlayActionType.Hu) {
					// A hand count with remainder 2 mod 3 counts as self-drawn. For example, 14
					// cards gives remainder 2, so a HuFan of 4 shows "8番"; 13 cards gives
					// remainder 1 and shows "4番".
					bool isSelfZiMo = _gproxy.GetHandCardCount%3 == 2;
					var e_ziMo = obj.transform.Find("zimo_effect").gameObject;
					var fanlabel = obj.transform.Find("bai_uv/fan_di/fanLabel").GetComponent<UILabel>();
					int fanTimes = isSelfZiMo? _gproxy.HuFan*2 : _gproxy.HuFan;//推倒胡自摸加倍
					fanlabel.text = fanTimes + "番";
					if (isSelfZiMo) {
						_zimo.gameObject.SetActive(true);
						e_ziMo.SetActive(true);
						_view.transform.Find("Panel/tingpai_effect").gameObject.SetActive(false);
						MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.WinByOwnDrawButtonLight);
					}
					else {
						e_ziMo.SetActive(false);
					}
				}
			}
		}
		
		#endregion

		#region 牌事件逻辑

		public override void  Func_CardEvent (GAPlayerSite site,GAPlayActionType type) {
			
			// The list is created lazily before the first alert; each alert clone is added to it
			// and passed to WaitForDelete, which runs on Main.instance.
			if( waitForDel == null ){
				waitForDel = new List<GameObject>();
			}
			_alert.gameObject.SetActive(true);
			// Alerts appear only while the view is active and only for types registered in
			// _alerts; any other type just leaves the alert container shown.
			if (_view != null && _view.activeSelf && _alerts.ContainsKey(type)) {
				var obj = NGUITools.AddChild(_sites[site].gameObject, _alerts[type].gameObject);
				obj.SetActive(true);
				waitForDel.Add(obj);
				Main.instance.StartCoroutine(WaitForDelete(obj));

				// For the player's own Peng or Chi variants, _notPlayEffect is set to true; other
				// types and seats leave it unchanged.
				if (site == GAPlayerSite.MySite) {
					if (type == GAPlayActionType.Peng || type == GAPlayActionType.Chi 
					    || type == GAPlayActionType.ChiLeft || type == GAPlayActionType.ChiRight) {
						_notPlayEffect = true;
					}
				}
			}
			
		}

		#endregion

		#region 亮倒牌

        protected override void Func_UpdateDownCards()
        {
            int downcount, dalt, x;
            TuiDaoHuShowCardInfo cardinfo;
            Vector3 pos, newpos;
            Transform trans;
            GameObject obj;
            // When the player has no melds nothing is rebuilt, and slots already shown are left as
            // they are.
            if (_gproxy.PlayerModels[GAPlayerSite.MySite].DownCards.Count != 0)
            {
                downcount = _gproxy.PlayerModels[GAPlayerSite.MySite].DownCards.Count;
                dalt = 0;
                for (int i = 0; i < downcount; i++)
                {
                    // Each entry must be a TuiDaoHuShowCardInfo, or the cast throws; meld i is
                    // drawn into the child named i+1.
                    cardinfo = (TuiDaoHuShowCardInfo)_gproxy.PlayerModels[GAPlayerSite.MySite].DownCards[i];
					trans = _down.Find((i+1).ToString());
                    // The first slot keeps its position. Each later slot's x is the running sum of
                    // Func_DownCardOffset between consecutive meld types, so offsets of 60 and 80
                    // would place slots two and three at x 60 and x 140.
                    if (i > 0)
                    {
                        x = Func_DownCardOffset(_gproxy.PlayerModels[GAPlayerSite.MySite].DownCards[i - 1].Type, cardinfo.Type);
                        dalt = dalt + x;
                        pos = trans.localPosition;
                        newpos = new Vector3(dalt, pos.y, pos.z);
                        trans.localPosition = newpos;
                    }
                    // The previous meld model in the slot is destroyed immediately, so the new
                    // clone is the slot's only child.
                    if (trans.childCount != 0)
                        UnityEngine.Object.DestroyImmediate(trans.GetChild(0).gameObject);
                    obj = NGUITools.AddChild(trans.gameObject, _downcards[cardinfo.Type].gameObject);

                    // ANGANG melds are filled by AnGang and skip the arrow step.
                    if (cardinfo.Type == ShowCardType.ANGANG)
                    {
                        AnGang(obj, cardinfo.Cards);
                    }
                    else {
                        // For ChiLeft the first two cards swap places, so Cards {a,b,c} display as
                        // b, a, c; for ChiRight the last two swap and display as a, c, b.
                        if (cardinfo.Type == ShowCardType.ChiLeft) {
                            obj.transform.Find("1/Sprite").GetComponent<UISprite>().spriteName = cardinfo.Cards[1];
                            obj.transform.Find("2/Sprite").GetComponent<UISprite>().spriteName = cardinfo.Cards[0];
                            obj.transform.Find("3/Sprite").GetComponent<UISprite>().spriteName = cardinfo.Cards[2];
                        }
                        else if(cardinfo.Type == ShowCardType.ChiRight){
                          obj.transform.Find("1/Sprite").GetComponent<UISprite>().spriteName = cardinfo.Cards[0];
                            obj.transform.Find("2/Sprite").GetComponent<UISprite>().spriteName = cardinfo.Cards[2];
                            obj.transform.Find("3/Sprite").GetComponent<UISprite>().spriteName = cardinfo.Cards[1];   
                        }else {
							for (int j = 0; j < cardinfo.Cards.Count; j++) {
								Transform tsfm = obj.transform.Find((j + 1).ToString() + "/Sprite");
								UISprite spr = tsfm.GetComponent<UISprite>();
								spr.spriteName = cardinfo.Cards[j];
							}
						}

						// An arrow shows only when the card slot has an arrow node and neither
						// arrowDirection nor GetMyAngle is -1. The angle rotates the arrow about
						// the z axis and is applied to every card of the meld.
						for (int j = 0; j < cardinfo.Cards.Count; j++) {
							Transform tsfm = obj.transform.Find((j + 1).ToString() + "/Sprite");
							Transform tsfmArrow = tsfm.parent.Find("arrow/arrow");
							if (tsfmArrow!=null&&cardinfo.arrowDirection!=-1) {
								int arrowAngle = cardinfo.GetMyAngle;
								if (arrowAngle!=-1) {
									tsfmArrow.parent.gameObject.SetActive(true);
									Quaternion lr = tsfmArrow.localRotation;
									lr.eulerAngles = new Vector3 (0,0,arrowAngle);
									tsfmArrow.localRotation = lr;
								}
							}
						}

					}
					obj.SetActive(true);
				}
			}
        }
        #endregion
    }
}
