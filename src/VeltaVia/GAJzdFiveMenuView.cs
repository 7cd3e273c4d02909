/*
 * Drives a five-seat card table screen. Func_InitUI finds the anchors and widgets under
 * fivePeopleVar and stores them in fields and in five-slot seat arrays. It also wires every
 * bidding-round and play button to a forwarding handler plus Func_FinishPress. At runtime,
 * Func_ShowJzdFiveCallButtons parses a comma-separated "round,site,time[,more]" string and shows
 * one round's button group. Func_ShowChupaiButton and Func_ShowYaobuqiBtn switch to the play
 * panel. Shared state such as the speaking seat, the current round, timer values and the feng
 * counter lives in dproxyVar. Func_InitUI must run before the other methods, since they
 * dereference the fields it fills.
 */
using System;
using PelleVex;
using VelneRel;
using Common;
using UnityEngine;
using XLua;
namespace VeltaVia
{
    public class GAJzdFiveMenuView : GAJzdMenubaseView
	{
		/// <summary>
		/// Waiting-tip sprite under the center "text" node; its parent node is switched on together
		/// with it whenever a tip is shown.
		/// </summary>
		public GameObject ShowWaitingTipsVar;
		/// <summary>
		/// The five round groups below sit under controlBtnsVar, so a group is only visible while
		/// controlBtnsVar is active; Func_ShowJzdFiveCallButtons shows at most one of them at a
		/// time.
		/// </summary>
		public GameObject fstrdBtnsVar;
		public GameObject secrdBtnsVar;
		public GameObject thdrdBtnsVar;
		public GameObject fourdBtnsVar;
		public GameObject fifrdBtnsVar;
		public GameObject firbtnnianliuVar;
		public GameObject firbtncallVar;
		public GameObject firbtncallFriendVar;
		public GameObject firbtnmingliaoVar;
		public GameObject firbtnmeishiVar;
		public GameObject secbtnmeishiVar;
		public GameObject secbtnliangwangVar;
		public GameObject thrbtnmeishiVar;
		public GameObject thrbtnjiuwangVar;
		public GameObject foubtnchuaiVar;
		public GameObject foubtncmeishiVar;
		public GameObject fifbtnfanchuaiVar;
		public GameObject fifbtnfmeishiVar;
		public GameObject controlBtnsVar;
		/// <summary>
		/// Seat effect roots, filled in anchor order center, rb, rt, lt, lb;
		/// Func_HideAllUserTalkEffect loops over exactly five entries, so the length must stay 5.
		/// </summary>
		public Transform[] speakEffectVar = new Transform[5];
		private int preRound;
		/// <summary>
		/// Allocates the base-class seat arrays with five slots each; Func_InitUI fills them, and
		/// later loops and seat lookups assume indices 0 to 4.
		/// </summary>
		public GAJzdFiveMenuView (UIAsset asset) : base(asset)
		{
			_usertalkLabelVar = new GameObject[5];
			timeParentVar = new Transform[5];
			_talkVar = new GameObject[5];
		}
		/// <summary>
		/// Activating baseParentVar requires it to be assigned already, which Func_InitUI does by
		/// pointing it at fivePeopleVar.
		/// </summary>
		protected override void Func_InitView ()
		{
			base.Func_InitView();
			baseParentVar.gameObject.SetActive (true);
		}
		#region 界面初始化
		/// <summary>
		/// Every lookup here uses Transform.Find by exact child name, so renaming a node in the
		/// scene makes Find return null and the following .gameObject throw.
		/// </summary>
		public override void Func_InitUI ()
		{
			baseParentVar = fivePeopleVar;
			_anchorltVar = baseParentVar.transform.Find ("anchorlt");
			_anchorrtVar = baseParentVar.transform.Find ("anchorrt");
			_anchorlbVar = baseParentVar.transform.Find ("anchorlb");
			_anchorrbVar = baseParentVar.transform.Find ("anchorrb");
			_anchorcenterVar = baseParentVar.transform.Find ("anchorcenter");
			_anchorbtmVar = baseParentVar.transform.Find ("anchorbtm");
			
			// The tuoguan parent and the tuoguan button are the same object;
			// Func_ShowOrHideTuoGuan slides this object in and out.
			_tuoguanParVar = _anchorbtmVar.Find ("tuoguan").gameObject;//托管父物体
			_tuoguanVar = _tuoguanParVar;//托管按钮
			_btnCancerTuoguanVar = _tuoguanVar.transform.Find ("btnCanerTuoguan").gameObject;
			// Releasing the cancel button calls Func_OnfinishPressTuoguan once its press tween has
			// finished, with the press sound turned off.
			ButtonEvent be = ButtonEvent.Get (_btnCancerTuoguanVar);
			be.SetPlayTweenFinishCallBack (Func_OnfinishPressTuoguan);
			be.IsPressTruePlaySound = false;
			_emptyTablemenusVar = commonVar.Find ("emptytablemenu").gameObject;//空桌子菜单
			_emptyTablemenusVar.SetActive (false);//空桌子菜单
			
			// Starts hidden; it is switched on only when a round's buttons or the play panel is
			// shown.
			controlBtnsVar = _anchorcenterVar.Find ("controlbtns").gameObject;
			controlBtnsVar.SetActive (false);
			
			// Node names must match the hierarchy exactly, including "fouthround".
			fstrdBtnsVar = controlBtnsVar.transform.Find ("firstround").gameObject;
			secrdBtnsVar = controlBtnsVar.transform.Find ("secondround").gameObject;
			thdrdBtnsVar = controlBtnsVar.transform.Find ("thirdround").gameObject;
			fourdBtnsVar = controlBtnsVar.transform.Find ("fouthround").gameObject;
			fifrdBtnsVar = controlBtnsVar.transform.Find ("fifthround").gameObject;

            
			// The first-round group has five buttons; Func_ShowJzdFiveCallButtons chooses which of
			// them are visible from the fourth data field.
			firbtnnianliuVar = fstrdBtnsVar.transform.Find ("btnnianliu").gameObject;
			firbtncallVar = fstrdBtnsVar.transform.Find ("btncall").gameObject;
			firbtncallFriendVar = fstrdBtnsVar.transform.Find ("btncallFriend").gameObject;
			firbtnmingliaoVar = fstrdBtnsVar.transform.Find ("btnmingliao").gameObject;
			firbtnmeishiVar = fstrdBtnsVar.transform.Find ("btnmeishi").gameObject;

			secbtnmeishiVar = secrdBtnsVar.transform.Find ("btnmeishi").gameObject;
			secbtnliangwangVar = secrdBtnsVar.transform.Find ("btnliangwang").gameObject;
        
			thrbtnmeishiVar = thdrdBtnsVar.transform.Find ("btnmeishi").gameObject;
			thrbtnjiuwangVar = thdrdBtnsVar.transform.Find ("btnjiuwang").gameObject;

			foubtnchuaiVar = fourdBtnsVar.transform.Find ("btnchuai").gameObject;
			foubtncmeishiVar = fourdBtnsVar.transform.Find ("btncmeishi").gameObject;

			fifbtnfanchuaiVar = fifrdBtnsVar.transform.Find ("btnfanchuai").gameObject;
			fifbtnfmeishiVar = fifrdBtnsVar.transform.Find ("btnfmeishi").gameObject;

			// Each button targets itself. On press it forwards to its round's handler; when the
			// press effect ends, Func_FinishPress hides the whole group and stops the timer. The
			// press sound is off for all of them.
			EffectButtonEvent.Get (firbtnnianliuVar).SetTarget (firbtnnianliuVar, firbtnnianliuVar);
			EffectButtonEvent.Get (firbtnnianliuVar).SetCallBackfinishWithObj (Func_OnpressFstrdBtn, Func_FinishPress);
			EffectButtonEvent.Get (firbtnnianliuVar).IsPressTruePlaySound = false;
			EffectButtonEvent.Get (firbtncallVar).SetTarget (firbtncallVar, firbtncallVar);
			EffectButtonEvent.Get (firbtncallVar).SetCallBackfinishWithObj (Func_OnpressFstrdBtn, Func_FinishPress);
			EffectButtonEvent.Get (firbtncallVar).IsPressTruePlaySound = false;
			EffectButtonEvent.Get (firbtncallFriendVar).SetTarget (firbtncallFriendVar, firbtncallFriendVar);
			EffectButtonEvent.Get (firbtncallFriendVar).SetCallBackfinishWithObj (Func_OnpressFstrdBtn, Func_FinishPress);
			EffectButtonEvent.Get (firbtncallFriendVar).IsPressTruePlaySound = false;
			EffectButtonEvent.Get (firbtnmingliaoVar).SetTarget (firbtnmingliaoVar, firbtnmingliaoVar);
			EffectButtonEvent.Get (firbtnmingliaoVar).SetCallBackfinishWithObj (Func_OnpressFstrdBtn, Func_FinishPress);
			EffectButtonEvent.Get (firbtnmingliaoVar).IsPressTruePlaySound = false;
			EffectButtonEvent.Get (firbtnmeishiVar).SetTarget (firbtnmeishiVar, firbtnmeishiVar);
			EffectButtonEvent.Get (firbtnmeishiVar).SetCallBackfinishWithObj (Func_OnpressFstrdBtn, Func_FinishPress);
			EffectButtonEvent.Get (firbtnmeishiVar).IsPressTruePlaySound = false;
        
			EffectButtonEvent.Get (secbtnmeishiVar).SetTarget (secbtnmeishiVar, secbtnmeishiVar);
			EffectButtonEvent.Get (secbtnmeishiVar).SetCallBackfinishWithObj (Func_OnpressSecrdBtn, Func_FinishPress);
			EffectButtonEvent.Get (secbtnmeishiVar).IsPressTruePlaySound = false;
			EffectButtonEvent.Get (secbtnliangwangVar).SetTarget (secbtnliangwangVar, secbtnliangwangVar);
			EffectButtonEvent.Get (secbtnliangwangVar).SetCallBackfinishWithObj (Func_OnpressSecrdBtn, Func_FinishPress);
			EffectButtonEvent.Get (secbtnliangwangVar).IsPressTruePlaySound = false;
        
			EffectButtonEvent.Get (thrbtnmeishiVar).SetTarget (thrbtnmeishiVar, thrbtnmeishiVar);
			EffectButtonEvent.Get (thrbtnmeishiVar).SetCallBackfinishWithObj (Func_OnpressThdrdBtn, Func_FinishPress);
			EffectButtonEvent.Get (thrbtnmeishiVar).IsPressTruePlaySound = false;
			EffectButtonEvent.Get (thrbtnjiuwangVar).SetTarget (thrbtnjiuwangVar, thrbtnjiuwangVar);
			EffectButtonEvent.Get (thrbtnjiuwangVar).SetCallBackfinishWithObj (Func_OnpressThdrdBtn, Func_FinishPress);
			EffectButtonEvent.Get (thrbtnjiuwangVar).IsPressTruePlaySound = false;
        
			EffectButtonEvent.Get (foubtnchuaiVar).SetTarget (foubtnchuaiVar, foubtnchuaiVar);
			EffectButtonEvent.Get (foubtnchuaiVar).SetCallBackfinishWithObj (Func_OnpressFouthrdBtn, Func_FinishPress);
			EffectButtonEvent.Get (foubtnchuaiVar).IsPressTruePlaySound = false;
			EffectButtonEvent.Get (foubtncmeishiVar).SetTarget (foubtncmeishiVar, foubtncmeishiVar);
			EffectButtonEvent.Get (foubtncmeishiVar).SetCallBackfinishWithObj (Func_OnpressFouthrdBtn, Func_FinishPress);
			EffectButtonEvent.Get (foubtncmeishiVar).IsPressTruePlaySound = false;
        
			EffectButtonEvent.Get (fifbtnfanchuaiVar).SetTarget (fifbtnfanchuaiVar, fifbtnfanchuaiVar);
			EffectButtonEvent.Get (fifbtnfanchuaiVar).SetCallBackfinishWithObj (Func_OnpressFifthrdBtn, Func_FinishPress);
			EffectButtonEvent.Get (fifbtnfanchuaiVar).IsPressTruePlaySound = false;
			EffectButtonEvent.Get (fifbtnfmeishiVar).SetTarget (fifbtnfmeishiVar, fifbtnfmeishiVar);
			EffectButtonEvent.Get (fifbtnfmeishiVar).SetCallBackfinishWithObj (Func_OnpressFifthrdBtn, Func_FinishPress);
			EffectButtonEvent.Get (fifbtnfmeishiVar).IsPressTruePlaySound = false;
			
			
			
			// The play panel is nested under controlbtns, so controlBtnsVar must be active too for
			// it to appear.
			_chupaiVar = _anchorcenterVar.Find ("controlbtns/chupai").gameObject;//出牌控制界面
			_chupaiVar.SetActive (false);
        
			_btnBuchuVar = _chupaiVar.transform.Find ("btnbuchu").gameObject;
			_btnTishiVar = _chupaiVar.transform.Find ("btntishi").gameObject;
			_btnChupaiVar = _chupaiVar.transform.Find ("btnchupai").gameObject;
			_btnYaoibuqiVar = _chupaiVar.transform.Find ("btnyaobuqi").gameObject;
			EffectButtonEvent.Get (_btnBuchuVar).SetTarget (_btnBuchuVar, _btnBuchuVar);
			EffectButtonEvent.Get (_btnBuchuVar).SetCallBackfinishWithObj (Func_OnButtonPress, Func_FinishPress);
			EffectButtonEvent.Get (_btnBuchuVar).IsPressTruePlaySound = false;
			EffectButtonEvent.Get (_btnTishiVar).SetTarget (_btnTishiVar, _btnTishiVar);
			// No finish callback is given here, so pressing this button leaves the panel up and
			// the timer running, unlike the other three play buttons.
			EffectButtonEvent.Get (_btnTishiVar).SetCallBackfinishWithObj (Func_OnButtonPress, null);
			EffectButtonEvent.Get (_btnTishiVar).IsPressTruePlaySound = false;
			EffectButtonEvent.Get (_btnChupaiVar).SetTarget (_btnChupaiVar, _btnChupaiVar);
			EffectButtonEvent.Get (_btnChupaiVar).SetCallBackfinishWithObj (Func_OnButtonPress, Func_FinishPress);
			EffectButtonEvent.Get (_btnChupaiVar).IsPressTruePlaySound = false;
			EffectButtonEvent.Get (_btnYaoibuqiVar).SetTarget (_btnYaoibuqiVar, _btnYaoibuqiVar);
			EffectButtonEvent.Get (_btnYaoibuqiVar).SetCallBackfinishWithObj (Func_OnButtonPress, Func_FinishPress);
			EffectButtonEvent.Get (_btnYaoibuqiVar).IsPressTruePlaySound = false;
			#region 其他控件
			// These slots are indexed by UserSeatEnum, while the Time, talk and effect arrays
			// below use literal indices in the order center, rb, rt, lt, lb. A seat number reaches
			// the same anchor in every array only if the enum values follow that order.
			_usertalkLabelVar[(int)UserSeatEnum.Center] = _anchorcenterVar.Find ("text/textlist").gameObject;
			_usertalkLabelVar[(int)UserSeatEnum.Right] = _anchorrbVar.Find ("text/textlist").gameObject;
			_usertalkLabelVar[(int)UserSeatEnum.RightUp] = _anchorrtVar.Find ("text/textlist").gameObject;
			_usertalkLabelVar[(int)UserSeatEnum.Left] = _anchorltVar.Find ("text/textlist").gameObject;
			_usertalkLabelVar[(int)UserSeatEnum.LeftDown] = _anchorlbVar.Find ("text/textlist").gameObject;
		
			ShowWaitingTipsVar = _anchorcenterVar.Find ("text/waitlable").gameObject;
			ShowWaitingTipsVar.SetActive (false);
			_waittingVar = _anchorcenterVar.Find ("ddzloding").gameObject;
			_waittingVar.SetActive (false);
			#endregion
			timeParentVar[0] = _anchorcenterVar.Find ("Time");
			timeParentVar[1] = _anchorrbVar.Find ("Time");
			timeParentVar[2] = _anchorrtVar.Find ("Time");
			timeParentVar[3] = _anchorltVar.Find ("Time");
			timeParentVar[4] = _anchorlbVar.Find ("Time");
			_talkVar[0] = _anchorcenterVar.Find ("talk").gameObject;
			_talkVar[1] = _anchorrbVar.Find ("talk").gameObject;
			_talkVar[2] = _anchorrtVar.Find ("talk").gameObject;
			_talkVar[3] = _anchorltVar.Find ("talk").gameObject;
			_talkVar[4] = _anchorlbVar.Find ("talk").gameObject;

			// One shared timer object; Func_ShowTimeBySite reparents it under whichever seat's
			// Time node is current.
			_timerVar = commonVar.Find ("Progress Bar").gameObject;
			_timerVar.SetActive (false);

			speakEffectVar[0] = _anchorcenterVar.Find ("eventEffet").transform;
			speakEffectVar[1] = _anchorrbVar.Find ("eventEffet").transform;
			speakEffectVar[2] = _anchorrtVar.Find ("eventEffet").transform;
			speakEffectVar[3] = _anchorltVar.Find ("eventEffet").transform;
			speakEffectVar[4] = _anchorlbVar.Find ("eventEffet").transform;
			// Removing the handler before adding it keeps a repeated Func_InitUI call from
			// subscribing Func_RefreshTime twice to the per-frame update.
			Main.updateEvent -= Func_RefreshTime;
			Main.updateEvent += Func_RefreshTime;
		}
		#endregion
		#region 界面实现
		/// <summary>
		/// Battery updates have no effect in this view.
		/// </summary>
		public override void Func_UpdateBatterty (float per)//电池电量更新
		{
		}
		#region 准备前时间显示
		/// <summary>
		/// A negative seat, or a view not yet built, is ignored.
		/// </summary>
		public override void Func_ShowUserTurnlabel (TextInfo info)
		{
			if (_view == null || info.Nsite < 0) {
				return;
			}
			// Disabling and re-enabling the panel forces it to rebuild, so the sprite change below
			// is redrawn.
			_view.GetComponent<UIPanel> ().enabled = false;
			_view.GetComponent<UIPanel> ().enabled = true;
			// An empty sprite name hides only the label. Its parent node stays as it was.
			if (info.TextSpitename == string.Empty) {
				_usertalkLabelVar [info.Nsite].SetActive (false);
			} else {
				_usertalkLabelVar [info.Nsite].GetComponent<UISprite> ().spriteName = info.TextSpitename;
				_usertalkLabelVar [info.Nsite].GetComponent<UISprite> ().MakePixelPerfect ();
				_usertalkLabelVar [info.Nsite].transform.parent.gameObject.SetActive (true);
				_usertalkLabelVar [info.Nsite].SetActive (true);


				// Sampling the animation at time 0 resets it to its first frame, so Play restarts
				// the scale effect even if it was mid-play.
				Main.instance.AnimationSample (_usertalkLabelVar [info.Nsite].GetComponent<Animation> (), "ddzSuofang", 0.0f);
				_usertalkLabelVar [info.Nsite].GetComponent<Animation> ().GetComponent<Animation> ().Play ("ddzSuofang");
			}
		}
		#endregion

		/// <summary>
		/// Turns off every seat's effect root and every child under it, so a later single effect
		/// starts from a blank state.
		/// </summary>
		public override void Func_HideAllUserTalkEffect ()
		{
			for (int i = 0; i < 5; i++) {
				speakEffectVar [i].gameObject.SetActive (false);
				for (int j = 0; j < speakEffectVar [i].childCount; j++) {
					speakEffectVar [i].GetChild (j).gameObject.SetActive (false);
				}
			}
		}

		/// <summary>
		/// First clears the seat-0 gamestart effect and the five named effects at info.Nsite, then
		/// samples the chosen effect at time 0 and sets it to info.Avitve. For example, GameStart
		/// at seat 2 turns off seat 0's gamestart and shows seat 2's. A stype outside the listed
		/// cases only clears, then still sets the root.
		/// </summary>
		public override void Func_ShowUserTalkEffect (SpeakEffectInfo info)
		{
			if (_view != null) {

				speakEffectVar [0].Find ("gamestart").gameObject.SetActive (false);
				speakEffectVar [info.Nsite].Find ("call").gameObject.SetActive (false);
				speakEffectVar [info.Nsite].Find ("ming").gameObject.SetActive (false);
				speakEffectVar [info.Nsite].Find ("jiu").gameObject.SetActive (false);
				speakEffectVar [info.Nsite].Find ("liang").gameObject.SetActive (false);
				speakEffectVar [info.Nsite].Find ("nianliu").gameObject.SetActive (false);

				switch (info.stype) {
				case SpakeEffectType.Speak:
					Main.instance.AnimationSample (speakEffectVar [info.Nsite].transform.Find ("call").GetComponent<Animation> (), "eventEffect_call", 0.0f);
					speakEffectVar [info.Nsite].transform.Find ("call").gameObject.SetActive (info.Avitve);
					break;
				case SpakeEffectType.MingLiao:
					Main.instance.AnimationSample (speakEffectVar [info.Nsite].transform.Find ("ming").GetComponent<Animation> (), "eventEffect_call", 0.0f);
					speakEffectVar [info.Nsite].transform.Find ("ming").gameObject.SetActive (info.Avitve);
					break;
				case SpakeEffectType.JiuWang:
					Main.instance.AnimationSample (speakEffectVar [info.Nsite].transform.Find ("jiu").GetComponent<Animation> (), "eventEffect_call", 0.0f);
					speakEffectVar [info.Nsite].transform.Find ("jiu").gameObject.SetActive (info.Avitve);
					break;
				case SpakeEffectType.LiangWang:
					Main.instance.AnimationSample (speakEffectVar [info.Nsite].transform.Find ("liang").GetComponent<Animation> (), "eventEffect_call", 0.0f);
					speakEffectVar [info.Nsite].transform.Find ("liang").gameObject.SetActive (info.Avitve);
					break;
				case SpakeEffectType.NianLiu:
					Main.instance.AnimationSample (speakEffectVar [info.Nsite].transform.Find ("nianliu").GetComponent<Animation> (), "eventEffect_nianliu", 0.0f);
					speakEffectVar [info.Nsite].transform.Find ("nianliu").gameObject.SetActive (info.Avitve);
					break;
				case SpakeEffectType.GameStart:
					Main.instance.AnimationSample (speakEffectVar [info.Nsite].transform.Find ("gamestart").GetComponent<Animation> (), "gamestart", 0.0f);
					speakEffectVar [info.Nsite].transform.Find ("gamestart").gameObject.SetActive (info.Avitve);
					break;

				}
                
				// The sound plays only when an effect is being shown; the seat root follows the
				// same flag, so passing false hides the whole seat effect.
				if (info.Avitve)
					GAJzdSoundHelper.instance.Func_PlayEffectSound ("21");
				speakEffectVar [info.Nsite].gameObject.SetActive (info.Avitve);

			}

		}
		#region 托管

		/// <summary>
		/// Shown slides to y = -6 keeping the current x and z; hidden slides to (0, -260, 0), both
		/// over 0.15 seconds. The check skips a new tween when y already equals the target.
		/// </summary>
		public override void Func_ShowOrHideTuoGuan (bool active)
		{
			if (active) {
				if (_tuoguanVar.transform.localPosition.y != -6)
					TweenPosition.Begin (_tuoguanVar, 0.15f, new Vector3 (_tuoguanVar.transform.localPosition.x, -6, _tuoguanVar.transform.localPosition.z));
			} else {
				if (_tuoguanVar.transform.localPosition.y != -260)
					TweenPosition.Begin (_tuoguanVar, 0.15f, new Vector3 (0, -260, 0));
			}
		}


		#endregion
		#region 空桌子
		/// <summary>
		/// Does nothing in this view.
		/// </summary>
		public override void Func_ShowEmptyDeskBtn (bool active)
		{

		}
		#endregion
		public override void Func_UpdateDifen (string score)
		{
           

        }

        public override void Func_Updatebeishu(string beishu)
        {

        }

        #region  时间指示器设置
        /// <summary>
        /// Moves the single timer under the seat's Time node and resets its local position and
        /// scale, so it sits on that anchor at unit size. A negative seat returns before anything
        /// changes.
        /// </summary>
        public override void Func_ShowTimeBySite (TimeInfo tinfo)
		{
			if (tinfo.Nsite<0) {
				return;
			}
           
			this._timerVar.transform.parent = timeParentVar [tinfo.Nsite];
			_timerVar.transform.localPosition = Vector3.zero;
			_timerVar.transform.localScale = Vector3.one;
            
			// Any disconnection bubble for this seat is hidden whenever the timer moves to it.
			PelleVex.GameFacade.Instance.SendNotification ("BubbleMediatorhide disconnection tip", tinfo.Nsite);
           
			if (!tinfo.Isactive) { 
                
				if (_timerVar.activeSelf) {
					_timerVar.SetActive (false);
				}
			} else { 
				_timerVar.SetActive (true);
			}
			// Expiry and total both take the duration and the elapsed second count restarts from
			// 0. A stop call such as TimeInfo(0, -10, false) therefore stores -10 as well as
			// hiding the timer.
			dproxyVar.ExpTimeVar = tinfo.DutTime;
			dproxyVar.TotalTimeVar = tinfo.DutTime;
			currsecond = 0;
		}
		#endregion
		#region 网络延迟提示
		/// <summary>
		/// Acts only for code -5 while a game is playing and the speaking seat is above 0, so seat
		/// 0 never gets this bubble. It hides the timer and shows an empty-text bubble at that
		/// seat's talk anchor with duration 2000.
		/// </summary>
		protected override void Func_ShowNetWorkDelay (int va)
		{
			if (va == -5 && dproxyVar.NWhichtalkVar > 0 && dproxyVar.IsOnPlayingVar) {
                
				_timerVar.SetActive (false);

				// The direction depends on the seat; every branch leaves the bubble type as Type2.
				TipDirection tdirect = TipDirection.LeftBottom;
				BubbleType btype = BubbleType.Type2;

				if (dproxyVar.NWhichtalkVar == (int)UserSeatEnum.Center) {
					tdirect = TipDirection.LeftBottom;
				} else if (dproxyVar.NWhichtalkVar == (int)UserSeatEnum.Right) {
					tdirect = TipDirection.RightBottom;
					btype = BubbleType.Type2;
				} else if (dproxyVar.NWhichtalkVar == (int)UserSeatEnum.RightUp) {
					tdirect = TipDirection.RightTop;
					btype = BubbleType.Type2;
				} else if (dproxyVar.NWhichtalkVar == (int)UserSeatEnum.Left) {
					tdirect = TipDirection.LeftTop;
					btype = BubbleType.Type2;
				} else if (dproxyVar.NWhichtalkVar == (int)UserSeatEnum.LeftDown) {
					tdirect = TipDirection.LeftBottom;
					btype = BubbleType.Type2;
				}
                
				PelleVex.GameFacade.Instance.SendNotification ("BubbleMediatorshow disconnection tip",
				                                                    new PelleVex.GABubbleMessage (dproxyVar.NWhichtalkVar, 
				                                                                                       tdirect,
				                                                                                       _talkVar [dproxyVar.NWhichtalkVar].transform,
				                                                                                       "", 
				                                                                                       btype, 
				                                                                                       2000)
				                                                    );
			}
		}
		#endregion
		#region 踹反踹
		/// <summary>
		/// Type 0 and type 1 pick the two waiting sprites. Any other value hides the sprite but
		/// leaves its parent node active.
		/// </summary>
		public override void Func_SetChuaiOrFanchuailabel (int type)
		{
			ShowWaitingTipsVar.transform.parent.gameObject.SetActive (true);
			ShowWaitingTipsVar.SetActive (true);
			if (type == 0) {
				ShowWaitingTipsVar.GetComponent<UISprite> ().spriteName = "等待踹";
			} else if (type == 1) {
				ShowWaitingTipsVar.GetComponent<UISprite> ().spriteName = "等待反踹";
			} else {
				ShowWaitingTipsVar.SetActive (false);
			}
			ShowWaitingTipsVar.GetComponent<UISprite> ().MakePixelPerfect ();
		}
		#endregion
		#region 等待文字显示（显示哪一轮的等待）

		/// <summary>
		/// Rounds 0 to 4 select a waiting sprite. Any other value hides both the sprite and its
		/// parent and clears the sprite name; MakePixelPerfect still runs afterwards.
		/// </summary>
		public override void Func_ShowWaitingLabel (int round)
		{
			if (_view == null) {
				return;
			}
			ShowWaitingTipsVar.transform.parent.gameObject.SetActive (true);
			ShowWaitingTipsVar.SetActive (true);
			switch (round) {
			case 0:
				ShowWaitingTipsVar.GetComponent<UISprite> ().spriteName = "等待喊-明撂";
				break;
			case 1:
				ShowWaitingTipsVar.GetComponent<UISprite> ().spriteName = "等待亮王";
				break;
			case 2:
				ShowWaitingTipsVar.GetComponent<UISprite> ().spriteName = "等待揪王";
				break;
			case 3:
				ShowWaitingTipsVar.GetComponent<UISprite> ().spriteName = "等待踹";
				break;
			case 4:
				ShowWaitingTipsVar.GetComponent<UISprite> ().spriteName = "等待反踹";
				break;
			default:
				ShowWaitingTipsVar.transform.parent.gameObject.SetActive (false);
				ShowWaitingTipsVar.SetActive (false);
				ShowWaitingTipsVar.GetComponent<UISprite> ().spriteName = string.Empty;
				break;
			}
			ShowWaitingTipsVar.GetComponent<UISprite> ().MakePixelPerfect ();
		}
			
		#endregion
		#region 顶部面板
		public override void Func_SetTopInfoActive (bool active)
		{
          
		}
		#endregion
		#region 等待界面
		/// <summary>
		/// A non-empty message shows the overlay with that text and sets the proxy's waitingState.
		/// A null or empty message hides the overlay and clears the flag. The proxy is looked up by
		/// name and cast with "as", so it is null if the registered object is not a GAGameProxy.
		/// </summary>
		public override void Func_ShowWaiting (string msg)
		{
			var proxy = GameFacade.Instance.RetrieveProxy ("GameProxy") as GAGameProxy;
			if (!string.IsNullOrEmpty (msg)) {
				_waittingVar.SetActive (true);
				_waittingVar.transform.Find ("Sprite/text").GetComponent<UILabel> ().text = msg;
				proxy.waitingState = true;
			} else {
				_waittingVar.SetActive (false);
				proxy.waitingState = false;
			}
		}
		#endregion

		#region 显示所有按钮界面
		/// <summary>
		/// The first three fields must be integers. Fewer than three fields throws
		/// IndexOutOfRangeException, and non-numeric text throws FormatException. Example: "1,3,20"
		/// gives round 1, site 3, time 20; with no fourth field no button group and no timer are
		/// shown for seat 0.
		/// </summary>
		public override void Func_ShowJzdFiveCallButtons (string data)
		{
			var parts = data.Split (',');
			var round = Convert.ToInt32 (parts [0]);
			var site = Convert.ToInt32 (parts [1]);
			var time = Convert.ToInt32 (parts [2]);
			// The speaking seat is recorded here; Func_ShowNetWorkDelay later reads it to place
			// its bubble.
			dproxyVar.NWhichtalkVar = site;
			_chupaiVar.SetActive (false);
			Func_ShowWaitingLabel (round);
         
			// On a round change, all five turn labels are cleared. The seat-0 timer is started
			// only when seat 0 is to act and a fourth field exists, otherwise it is stopped, and
			// the new round is recorded. Within the same round, the timer is only restarted under
			// that condition and never stopped.
			if (dproxyVar.NJiaoFenRoundVar != round) {
				for (int i = 0; i < 5; i++) {
					Func_ShowUserTurnlabel (new TextInfo (i, ""));
				}

				if (site == 0 && parts.Length > 3) {
					Func_ShowTimeBySite (new TimeInfo (0, time, true));
				} else {
					Func_ShowTimeBySite (new TimeInfo (0, 0, false));
				}
				dproxyVar.NJiaoFenRoundVar = round;
			} else {
				if (site == 0 && parts.Length > 3) {
					Func_ShowTimeBySite (new TimeInfo (0, time, true));
				}
			}

			// Each case hides the other four groups and shows its own only for seat 0 with a
			// fourth field. A round matching no case changes no group, but controlBtnsVar is still
			// switched on below.
			switch (round) {
			case (int)GAFiveBlockCallScoreEnum.FirRound:
				secrdBtnsVar.SetActive (false);
				thdrdBtnsVar.SetActive (false);
				fourdBtnsVar.SetActive (false);
				fifrdBtnsVar.SetActive (false);
				if (site == 0 && parts.Length > 3) {
					// First round at seat 0 reads parts[3]. With only three fields no group is shown.
					var meishi = parts [3];
					fstrdBtnsVar.SetActive (true);
					// A value of "0" shows meishi and hides nianliu and callFriend; any other
					// value shows callFriend and nianliu instead.
					if (meishi.Equals ("0")) {
						firbtnmeishiVar.SetActive (true);
						firbtnnianliuVar.SetActive (false);
						firbtncallFriendVar.SetActive (false);
					} else {
						// The parsed fields go to the friend-card callback first. If the proxy
						// then says the friend-card selector is showing, the group is hidden and
						// the method returns before controlBtnsVar is activated.
						if (onSetFriendCardDataVar != null) {
							onSetFriendCardDataVar (parts);
						}
						if (dproxyVar.isShowSeltFriendCardUiVar) {
							fstrdBtnsVar.SetActive (false);
							return;
						}
						firbtncallFriendVar.SetActive (true);
						firbtnnianliuVar.SetActive (true);
						firbtnmeishiVar.SetActive (false);
					}
					// The call and mingliao buttons are shown on both paths that reach this point.
					firbtncallVar.SetActive (true);
					firbtnmingliaoVar.SetActive (true);
				}
				break;
			case (int)GAFiveBlockCallScoreEnum.SecRound:
				fstrdBtnsVar.SetActive (false);
				thdrdBtnsVar.SetActive (false);
				fourdBtnsVar.SetActive (false);
				fifrdBtnsVar.SetActive (false);
				if (site == 0 && parts.Length > 3) {
					secrdBtnsVar.SetActive (true);
				}
				break;
			case (int)GAFiveBlockCallScoreEnum.ThirRound:
				fstrdBtnsVar.SetActive (false);
				secrdBtnsVar.SetActive (false);
				fourdBtnsVar.SetActive (false);
				fifrdBtnsVar.SetActive (false);
				if (site == 0 && parts.Length > 3) {
					thdrdBtnsVar.SetActive (true);
				}
				break;
			case (int)GAFiveBlockCallScoreEnum.FouRound:
				fstrdBtnsVar.SetActive (false);
				secrdBtnsVar.SetActive (false);
				thdrdBtnsVar.SetActive (false);
				fifrdBtnsVar.SetActive (false);
				if (site == 0 && parts.Length > 3) {
					fourdBtnsVar.SetActive (true);
				}
				break;
			case (int)GAFiveBlockCallScoreEnum.FifRound:
				fstrdBtnsVar.SetActive (false);
				secrdBtnsVar.SetActive (false);
				thdrdBtnsVar.SetActive (false);
				fourdBtnsVar.SetActive (false);
				if (site == 0 && parts.Length > 3) {
					fifrdBtnsVar.SetActive (true);
				}
				break;
				
			}
			controlBtnsVar.SetActive (true);
		}

		/// <summary>
		/// These forwarders call the base-class delegates without a null check, so each delegate
		/// must be assigned before its button can be pressed.
		/// </summary>
		private void Func_OnpressFstrdBtn (GameObject go)
		{
            
			onpressFirstRoundButtonsVar (go);
		}

		private void Func_OnpressSecrdBtn (GameObject go)
		{
            
			onpressSecondRoundButtonsVar (go);
		}

		private void Func_OnpressThdrdBtn (GameObject go)
		{
            
			onpressThirdRoundButtonsVar (go);
		}

		private void Func_OnpressFouthrdBtn (GameObject go)
		{

			onpressFouthRoundButtonsVar (go);
		}

		private void Func_OnpressFifthrdBtn (GameObject go)
		{

			onpressFifthRoundButtonsVar (go);
		}

		/// <summary>
		/// Hides the pressed button's parent: a round group for bidding buttons, or the play panel
		/// for the play buttons. It then stops the seat-0 timer with a duration of -10.
		/// </summary>
		private void Func_FinishPress (GameObject go)
		{
			go.transform.parent.gameObject.SetActive (false);
			Func_ShowTimeBySite (new TimeInfo (0, -10, false));
		}
		#endregion
		#region 关闭叫分按钮
		/// <summary>
		/// Uses 1 to 5 for the five groups, while Func_ShowWaitingLabel uses 0 to 4 for its
		/// sprites. Any other value hides no group, but the timer is still stopped.
		/// </summary>
		public override void Func_CloseCallScoreButtons (int nRound)
		{
			if (_view == null) {
				return;
			}
			switch (nRound) {
			case 1:
				fstrdBtnsVar.SetActive (false);
				break;
			case 2:
				secrdBtnsVar.SetActive (false);
				break;
			case 3:
				thdrdBtnsVar.SetActive (false);
				break;
			case 4:
				fourdBtnsVar.SetActive (false);
				break;
			case 5:
				fifrdBtnsVar.SetActive (false);
				break;
			}
			Func_ShowTimeBySite (new TimeInfo (0, -10, false));
		}
		#endregion
		#region 显示叫分信息、明撂、揪王、亮王
		/// <summary>
		/// Activates the seat's talk anchor and shows a bubble there with the message and duration
		/// 2000; the direction depends on the seat as in Func_ShowNetWorkDelay.
		/// </summary>
		public override void Func_ShowInstertingTalk (HeroInfo hinfo)
		{
			_talkVar [hinfo.Nsite].SetActive (true);
			TipDirection tdirect = TipDirection.LeftBottom;
			BubbleType btype = BubbleType.Type2;
			if (hinfo.Nsite == (int)UserSeatEnum.Center) {
				tdirect = TipDirection.LeftBottom;
			} else if (hinfo.Nsite == (int)UserSeatEnum.Right) {
				tdirect = TipDirection.RightBottom;
				btype = BubbleType.Type2;
			} else if (hinfo.Nsite == (int)UserSeatEnum.RightUp) {
				tdirect = TipDirection.RightTop;
				btype = BubbleType.Type2;
			} else if (hinfo.Nsite == (int)UserSeatEnum.Left) {
				tdirect = TipDirection.LeftTop;
				btype = BubbleType.Type2;
			} else if (hinfo.Nsite == (int)UserSeatEnum.LeftDown) {
				tdirect = TipDirection.LeftBottom;
				btype = BubbleType.Type2;
			}
			GameFacade.Instance.SendNotification ("BubbleMediatorshowtip",
			                                      new GABubbleMessage (hinfo.Nsite,
			                                                           tdirect,
			                                                           _talkVar [hinfo.Nsite].transform, 
			                                                           hinfo.Instertingmsg, 
			                                                           btype, 
			                                                           2000));
		}

		/// <summary>
		/// Hides only the five round groups; controlBtnsVar and the play panel keep their state.
		/// </summary>
		public override void Func_SetJiaofenButtonHide ()
		{
			fstrdBtnsVar.SetActive (false);
			secrdBtnsVar.SetActive (false);
			thdrdBtnsVar.SetActive (false);
			fourdBtnsVar.SetActive (false);
			fifrdBtnsVar.SetActive (false);
		}

		/// <summary>
		/// The chuai and fanchuai show and hide hooks do nothing in this view.
		/// </summary>
		public override void Func_ShowchuaiButton ()
		{
			
		}

		public override void Func_SetChuaiButtonHide ()
		{
			
		}

		public override void Func_ShowFanchuaiButton ()
		{
			
		}

		public override void Func_SetFanChuaiButtonHide ()
		{
			
		}

		#region 显示牌局控制界面
		/// <summary>
		/// Hides the bidding groups and shows the play panel without the yaobuqi button.
		/// </summary>
		public override void Func_ShowChupaiButton (bool isnewturn)
		{
			Func_SetJiaofenButtonHide ();
			controlBtnsVar.SetActive (true);
			_chupaiVar.SetActive (true);
			_btnYaoibuqiVar.SetActive (false);
			_btnTishiVar.SetActive (true);
			_btnChupaiVar.SetActive (true);
			bool isFeng = false;
			// On a new turn only the play button stays, since buchu and tishi are hidden.
			if (isnewturn) {
				// 新的一轮
				_btnBuchuVar.SetActive (false);
				_btnTishiVar.SetActive (false);
			} else {
				// The feng label is used only while the proxy flag is set and fewer than three
				// have been given. For example, a count of 2 gives feng and becomes 3; the next
				// time the count is not below 3, so the normal text returns. The count is not
				// reset here.
				if (dproxyVar.bFengBtnVar && dproxyVar.NYaofengCountVar < 3) {
					isFeng = true;
					dproxyVar.NYaofengCountVar++;
					dproxyVar.NpreFirstOnePosiVar = dproxyVar.NfirstOnePosiVar;
				} else {
					isFeng = false;
				}
				Func_UpdateBtnBuChu(_btnBuchuVar, isFeng);
				_btnBuchuVar.SetActive (true);
				_btnTishiVar.SetActive (true);
				// The flag is cleared after every non-new-turn call, so each feng offer needs the
				// flag set again.
				dproxyVar.bFengBtnVar = false;
			}
			// The play button's state follows whether the current selection can be sent, as
			// reported by GAPokerManager.
			bool didcansend = GAPokerManager.instance.Func_DidPokerCanSend ();
			Func_SetBtnChupaiState (didcansend);
		}
		#endregion
			
		/// <summary>
		/// The feng text takes priority; otherwise the text follows the object name, and an
		/// unrecognised name keeps the default text. The result is written to the child named
		/// "Label".
		/// </summary>
		public override void Func_UpdateBtnBuChu (GameObject go, bool isShowYaofeng)
		{
			string str = "不出";
			if (isShowYaofeng) {
				str = "要风";
			} else if (go.name == "btnbuchu") {
				str = "不出";
			} else if (go.name == "btnyaobuqi") {
				str = "要不起";
			}

			go.transform.Find ("Label").GetComponent<UILabel> ().text = str;
		}
			
		/// <summary>
		/// Shows only the yaobuqi button on the play panel and applies the same feng rule as
		/// Func_ShowChupaiButton, including the three-offer limit and clearing the flag.
		/// </summary>
		public override void Func_ShowYaobuqiBtn ()
		{
			Func_SetJiaofenButtonHide ();
			controlBtnsVar.SetActive (true);
			_chupaiVar.SetActive (true);
			_btnChupaiVar.SetActive (false);
			_btnTishiVar.SetActive (false);
			_btnBuchuVar.SetActive (false);
			_btnYaoibuqiVar.SetActive (true);

			bool isFeng = false;
			if (dproxyVar.bFengBtnVar && dproxyVar.NYaofengCountVar < 3) {
				isFeng = true;
				dproxyVar.NYaofengCountVar++;
				dproxyVar.NpreFirstOnePosiVar = dproxyVar.NfirstOnePosiVar;
			} else {
				isFeng = false;
			}
			Func_UpdateBtnBuChu (_btnYaoibuqiVar, isFeng);
			dproxyVar.bFengBtnVar = false;

		}
		#endregion
		#endregion
	}
}
