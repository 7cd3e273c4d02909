/*
 * Runs one animal-race betting screen: it finds its UI under the view root, reads chip settings,
 * odds and balance through TableWin and the play site, and lets the player stake chips on six
 * animals. Func_StartBet opens a round, resets the board and runs a ready countdown whose end
 * calls Func_ClickStart, which sends the stakes. Func_Start then delivers the winner and payout,
 * loads every animal's per-second speeds and reshapes the winner's row. Per-frame handlers on
 * Main.updateEvent scroll the parallax layers and move the animals until 4000 units or 10 seconds.
 * After that, chained animation callbacks count up the win, fly coins and request the next round,
 * and GAAnimalRunProxy.bIsShowTip pauses every per-frame handler while the tip dialog is open.
 */
using System;
using UnityEngine;
using PelleVex;
using RenvoVio.BaseCom;
using RenvoVio.Client_Animal;
using TableWin = RenvoVio.Client_Animal.TableWin;
using System.Collections.Generic;

namespace ZenvaNo
{
	/// <summary>
	/// Round state lives in fields shared by all handlers: six stake slots indexed by animal, 6×10
	/// speed and sprite-rate tables indexed by animal and whole second of race time, and counters
	/// for the staked total, the balance left to bet and the rounds started without a stake.
	/// </summary>
	public class GAAnimalrunView : GAViewBase
	{
		/// <summary>
		/// 退出调用
		/// </summary>
		public Action exitVar;

		/// <summary>
		/// 滑动视图，主层
		/// </summary>
		private UIScrollView uisvMainVar;
		/// <summary>
		/// 滑动视图，0层
		/// </summary>
		private UIScrollView uisvTop0Var;
		/// <summary>
		/// 滑动视图，1层
		/// </summary>
		private UIScrollView uisvTop1Var;
		/// <summary>
		/// 滑动视图，2层
		/// </summary>
		private UIScrollView uisvTop2Var;
		/// <summary>
		/// 主层速度
		/// </summary>
		private decimal fSpeedMainSVVar;
		/// <summary>
		/// 背景层速度
		/// </summary>
		private decimal fSpeedTopSV0Var;
		/// <summary>
		/// 森林层速度
		/// </summary>
		private decimal fSpeedTopSV1Var;
		/// <summary>
		/// 地板层速度
		/// </summary>
		private decimal fSpeedTopSV2Var;
		/// <summary>
		/// 线竖直层速度
		/// </summary>
		private decimal fSpeedTopSV3Var;
		
		/// <summary>
		/// 立即开始按钮
		/// </summary>
		private GameObject goStartNowVar;
		/// <summary>
		/// 退出按钮
		/// </summary>
		private GameObject goExitVar;
		/// <summary>
		/// 点按钮时，顶部底部加阴影层
		/// </summary>
		private GameObject goShadowTopVar;
		/// <summary>
		/// 点按钮时，底部底部加阴影层
		/// </summary>
		private GameObject goShadowBottomVar;
		
		/// <summary>
		/// 准备图片
		/// </summary>
		private GameObject goReadyVar;
		/// <summary>
		/// 开始图片
		/// </summary>
		private GameObject goStartVar;
		/// <summary>
		/// 小金币飞动
		/// </summary>
		private GameObject goSmallCoinsVar;
		/// <summary>
		/// 大赢家结算
		/// </summary>
		private GameObject goBigCoinsVar;
		
		/// <summary>
		/// 日期表格
		/// </summary>
		private Transform tLineVar;
		/// <summary>
		/// 数字表格
		/// </summary>
		private Transform tNumberVar;
		/// <summary>
		/// UIPart 父
		/// </summary>
		private Transform tUIPartVar;
		/// <summary>
		/// Center 父
		/// </summary>
		private Transform tCenterVar;
		/// <summary>
		/// 板子
		/// </summary>
		private Transform[] tRoundVar;

		/// <summary>
		/// 最大行走距离
		/// </summary>
		private decimal iMaxDistanceVar;
		/// <summary>
		/// 最大行走时间
		/// </summary>
		private decimal iMaxTimeVar;
		/// <summary>
		/// 当前行走距离
		/// </summary>
		private decimal fCurrentDistanceVar;
		/// <summary>
		/// 当前行走时间
		/// </summary>
		private decimal fCurrentTimeVar;
		/// <summary>
		/// 当前帧时间
		/// </summary>
		private decimal fCurrentFrameTimeVar;
		/// <summary>
		/// 摄像机开始移动的点
		/// </summary>
		private int iCameraStartMovePointVar;
		/// <summary>
		/// 全部动的动物
		/// </summary>
		private List<GameObject> lAnimalMoveVar;
		/// <summary>
		/// 全部静的动物
		/// </summary>
		private List<GameObject> lAnimalStandVar;

		/// <summary>
		/// 距离的表格
		/// </summary>
		private decimal[,] fArrayDistanceVar;
		/// <summary>
		/// 帧率的数组
		/// </summary>
		private int[,] iArrayFrameVar;

		/// <summary>
		/// 准备动画
		/// </summary>
		private Animation aReadyToStartVar;
		/// <summary>
		/// 配置的动画
		/// </summary>
		private Animation aMainAnimationVar;
		/// <summary>
		/// 播配置动画的结果
		/// </summary>
		private Animation aAnimationVar;
		/// <summary>
		/// 飞金币的总数动画
		/// </summary>
		private Animation[] aWinVar;
		/// <summary>
		/// 总数动画
		/// </summary>
		private Animation aWinBoardVar;

		/// <summary>
		/// 获奖特效
		/// </summary>
		private Transform tWinEffectVar;

		/// <summary>
		/// 二级菜单
		/// </summary>
		private GameObject goSecondMenuVar;
		/// <summary>
		/// 二级菜单的Sign
		/// </summary>
		private GameObject goSignVar;
		/// <summary>
		/// Text
		/// </summary>
		private UILabel uilTipTextVar;
		/// <summary>
		/// 一键的按钮
		/// </summary>
		private GameObject goOneButtonVar;
		/// <summary>
		/// 二键的按钮
		/// </summary>
		private GameObject goTwoButtonVar;
		/// <summary>
		/// 关闭按钮
		/// </summary>
		private UIButton uibCloseVar;

		/// <summary>
		/// 赌注背景 显示 表 表名 描述
		/// </summary>
		private UILabel uilGoldSignVar;
		/// <summary>
		/// 赌注背景 显示 表 表名 描述
		/// </summary>
		private UILabel uilBetVar;
		/// <summary>
		/// 赢 表名
		/// </summary>
		private UILabel uilWinVar;
		/// <summary>
		/// 赢 表名
		/// </summary>
		private UILabel uilBigWinVar;
		/// <summary>
		/// 金币 文本信息
		/// </summary>
		private UILabel uilGoldVar;
		/// <summary>
		/// 钻石 文本信息
		/// </summary>
		private UILabel uilPangxieVar;

		/// <summary>
		/// 金币
		/// </summary>
		private int iGoldVar;
		/// <summary>
		/// 钻石
		/// </summary>
		private int iPangxieVar;
		/// <summary>
		/// 押注准备
		/// </summary>
		private int iBetReadyVar;
		/// <summary>
		/// 剩余
		/// </summary>
		private int iSurplusVar;

		/// <summary>
		/// 赌注的文本
		/// </summary>
		private UILabel[] uilArrayBetVar;
		/// <summary>
		/// 翻倍的文本
		/// </summary>
		private UILabel[] uilArrayAnimalBetVar;

		/// <summary>
		/// 动物按钮
		/// </summary>
		private UIButton[] uibArrayVar;

		/// <summary>
		/// 增加
		/// </summary>
		private UIButton uibADDVar;
		/// <summary>
		/// 减少
		/// </summary>
		private UIButton uibSUBVar;
		/// <summary>
		/// 自动按钮
		/// </summary>
		private UIButton uibAutoVar;
		/// <summary>
		/// 清零按钮
		/// </summary>
		private UIButton uibCleanVar;
		/// <summary>
		/// 自动动的SIGN
		/// </summary>
		private GameObject goAutoSignVar;
		/// <summary>
		/// 进度条上面的点
		/// </summary>
		private GameObject goLightPoiontVar;

		/// <summary>
		/// 每一组的赌注
		/// </summary>
		private int[] iArrayVar;
		/// <summary>
		/// Bet
		/// </summary>
		private int betVar;

		/// <summary>
		/// 配置的赌注
		/// </summary>
		private int[] iBetArrayVar;
		/// <summary>
		/// 当前索引
		/// </summary>
		private int iBetArrayIndexVar;
		/// <summary>
		/// 当前赌注
		/// </summary>
		private int iTempBetVar;
		/// <summary>
		/// 是否是大赢
		/// </summary>
		private int iBigWinVar;
		/// <summary>
		/// 赢的金币
		/// </summary>
		private int iWinCountVar;
		/// <summary>
		/// 赌注前缀文本
		/// </summary>
		private string sBetVar;

		/// <summary>
		/// 配置表
		/// </summary>
		private List<string> lConfigVar = new List<string>();
		
		/// <summary>
		/// 当前的ID
		/// </summary>
		private int iCurrentIDVar;
		/// <summary>
		/// 当前的帧
		/// </summary>
		private int iFrameVar;

		/// <summary>
		/// 等待视图
		/// </summary>
		private float fWaitVar;
		/// <summary>
		/// 等待视图
		/// </summary>
		private float fWaitTimeVar;
		/// <summary>
		/// 当前赢的马
		/// </summary>
		private int iWinAnimalVar;

		/// <summary>
		/// 倍率设置
		/// </summary>
		private int[] jetonsetVar = new int[6];
		/// <summary>
		/// 倍率赔率
		/// </summary>
		private int[] jetonoddsVar = new int[6];

		/// <summary>
		/// 开始播放动画
		/// </summary>
		private bool isStartVar;

		/// <summary>
		/// 自动按钮标志
		/// </summary>
		private bool isAutoVar;

		/// <summary>
		/// 随机
		/// </summary>
		private System.Random randomVar = new System.Random();
		/// <summary>
		/// 随机获得当前金币的值
		/// </summary>
		private int iRandomVar;
		/// <summary>
		/// 随机结束的值
		/// </summary>
		private int iRandomMaxVar;

		/// <summary>
		/// 玩家助手
		/// </summary>
		private PlayerProxy ppProxyVar;

		/// <summary>
		/// 金币
		/// </summary>
		private TableSite ts;
		/// <summary>
		/// 当局结束踢出系统
		/// </summary>
		private int iKickOutVar;

		/// <summary>
		/// 胜利时显示数值的MASK
		/// </summary>
		private GameObject[] goArrayWinLabelPanelVar;

		/// <summary>
		/// 提示的次数
		/// </summary>
		private float fWarningTimeVar;

		#region 操作错误类型
		/// <summary>
		/// 押注错误
		/// </summary>
		private bool bIsBetErrorVar;
		/// <summary>
		/// 数据错误
		/// </summary>
		private bool bIsDATAErrorVar;
		#endregion

		/// <summary>
		/// 获奖距离
		/// </summary>
		private decimal fWinDistanceVar;

		/// <summary>
		/// 保护数据
		/// </summary>
		private decimal dProtectDataVar;

		/// <summary>
		/// 判断全部下注的个数
		/// </summary>
		private int iMaxBetCountVar = 6;
		/// <summary>
		/// 当前下注的个数
		/// </summary>
		private int iCurrentBetCountVar;

		/// <summary>
		/// Sizes every per-animal array to 6 and the board and speed/frame tables to 10 columns;
		/// Func_InitView and Func_SetData later fill them by these same fixed indices.
		/// </summary>
		public GAAnimalrunView(UIAsset asset) : base(asset)
		{
			tRoundVar = new Transform[10];
			fArrayDistanceVar = new decimal[6, 10];
			iArrayFrameVar = new int[6, 10];

			uilArrayBetVar = new UILabel[6];
			uilArrayAnimalBetVar = new UILabel[6];
			uibArrayVar = new UIButton[6];
			iArrayVar = new int[6];
		}

		protected override void Func_InitView()
		{
			base.Func_InitView();

			// The proxy loads its configuration before the data is read; Func_InitConfig keeps one
			// field per entry, and later code reads lConfigVar by position 0 to 4, so the order of
			// entries matters.
			GAAnimalRunProxy tProxy = GameFacade.Instance.RetrieveProxy("AnimalRunProxy") as GAAnimalRunProxy;
			tProxy.Func_InitConfig(108000030);
			// 设置数据
			Func_InitConfig(tProxy.Func_GetAnimalRunData());

			_view.SetActive(true);

			uisvMainVar = _view.transform.Find("Main/ScrollView").GetComponent<UIScrollView>();

			tLineVar = _view.transform.Find("Main/Floor/Line");
			tNumberVar = _view.transform.Find("Main/Floor/Number");

			uisvTop0Var = _view.transform.Find("Top/ScrollView0").GetComponent<UIScrollView>();
			uisvTop1Var = _view.transform.Find("Top/ScrollView1").GetComponent<UIScrollView>();
			uisvTop2Var = _view.transform.Find("Top/ScrollView2").GetComponent<UIScrollView>();

            //基础数据\\
            tUIPartVar = _view.transform.Find("UIPart");
            tCenterVar = tUIPartVar.Find("Center");
            goStartNowVar = tCenterVar.Find("BeforeStart/StartNow").gameObject;
			// Each handler is removed before it is added, so a repeated Func_InitView leaves
			// exactly one subscription per button; removing a delegate that is not attached does
			// nothing, and the same pattern recurs for every listener below.
			UIEventListener.Get(goStartNowVar).onClick -= Func_ClickStart;
			UIEventListener.Get(goStartNowVar).onClick += Func_ClickStart;
            goExitVar = tUIPartVar.Find("Top/Back").gameObject;
			UIEventListener.Get(goExitVar).onClick -= Func_ClickExit;
			UIEventListener.Get(goExitVar).onClick += Func_ClickExit;

			// Later steps schedule delayed calls through CoroutineManager.Instance.Play, so a
			// manager component is attached to the view root when none exists yet.
			if (CoroutineManager.Instance == null)
			{
				_view.AddComponent<CoroutineManager>();
			}
            //1.Man\\
            aReadyToStartVar = _view.GetComponent<Animation>();
			// The root Animation is the ready countdown that Func_StartBet plays; when it ends,
			// Func_Animationfinish starts the round just as a click on Start Now would.
			_view.GetComponent<AnimationEventListener>().finish += Func_Animationfinish;

			tWinEffectVar = _view.transform.Find("effect/overmask/root");
			// The win effect is shown where the winner stopped; its finish goes to
			// Func_WinEffectfinish, which plays the winner clip on Main, whose own finish reaches
			// Func_MainAnimationfinish.
			tWinEffectVar.GetComponent<AnimationEventListener>().finish += Func_WinEffectfinish;

			aMainAnimationVar = _view.transform.Find("Main").GetComponent<Animation>();
			aMainAnimationVar.transform.GetComponent<AnimationEventListener>().finish += Func_MainAnimationfinish;
            //1.END Man//
            //2.UIPart\\
            if (null == uilArrayBetVar)
			{
				uilArrayBetVar = new UILabel[6];
			}
			if (null == uilArrayAnimalBetVar)
			{
				uilArrayAnimalBetVar = new UILabel[6];
			}
			if (null == uibArrayVar)
			{
				uibArrayVar = new UIButton[6];
			}
			if (null == goArrayWinLabelPanelVar)
			{
				goArrayWinLabelPanelVar = new GameObject[6];
			}
            uibADDVar = tUIPartVar.Find("Bottom/Button/Add").GetComponent<UIButton>();
            uibSUBVar = tUIPartVar.Find("Bottom/Button/Sub").GetComponent<UIButton>();
			UIEventListener.Get(uibADDVar.gameObject).onClick -= Func_ClickADD;
			UIEventListener.Get(uibADDVar.gameObject).onClick += Func_ClickADD;
			UIEventListener.Get(uibSUBVar.gameObject).onClick -= Func_ClickSUB;
			UIEventListener.Get(uibSUBVar.gameObject).onClick += Func_ClickSUB;

			goShadowTopVar = tUIPartVar.Find("Top/Panel/Shadow").gameObject;
			goShadowBottomVar = tUIPartVar.Find("Bottom/Panel/Shadow").gameObject;

			goShadowTopVar.SetActive(true);
			goShadowBottomVar.SetActive(true);

			aWinVar = new Animation[6];
			// Each slot's number-panel animation (fly-up and disappear) reports its finish to
			// Func_WinEndAnimation, and each win-effect texture gets depth 3.
			for (int i = 0; i < aWinVar.Length; i++)
			{
				aWinVar[i] = tUIPartVar.Find("Bottom/Number/Number"+i+"/Panel").GetComponent<Animation>();
				aWinVar[i].transform.GetComponent<AnimationEventListener>().finish += Func_WinEndAnimation;
				tWinEffectVar.Find(i+"/Texture").GetComponent<UITexture>().depth = 3;
			}
			
			aAnimationVar = tUIPartVar.Find("Center/Win/Animation").GetComponent<Animation>();
			aAnimationVar.transform.GetComponent<AnimationEventListener>().finish += Func_WinAnimation;

			goReadyVar = tUIPartVar.Find("Center/Ready").gameObject;
			goStartVar = tUIPartVar.Find("Center/Start").gameObject;

			goReadyVar.transform.GetComponent<AnimationEventListener>().finish += Func_ReadyFinish;
			goStartVar.transform.GetComponent<AnimationEventListener>().finish += Func_StartFinish;

			// 大赢家动画
			uilBigWinVar = tUIPartVar.Find("Center/Settlement/Label").GetComponent<UILabel>();
			
			//2.1玩家金币钻石\\
			//玩家数据
			ppProxyVar = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;

			iGoldVar = 0;
			uilGoldVar = tUIPartVar.Find("Top/Gold/Label").GetComponent<UILabel>();
			// The gold label reads 0 until Func_InitSetData fetches the real balance from the play
			// site.
			uilGoldVar.text = string.Empty + iGoldVar;
			iPangxieVar = ppProxyVar.MyInfo.PangXieVar;
			tUIPartVar.Find("Top/Daimond/Sign").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_01");
			uilPangxieVar = tUIPartVar.Find("Top/Daimond/Label").GetComponent<UILabel>();
			uilPangxieVar.text = string.Empty + iPangxieVar;
			//2.1.1胜利的板子
			string[] tData;
			// Config entry 4 is a semicolon list of which only odd positions 1, 3, … 19 are read:
			// round i takes item i*2+1 as a percentage alpha for all six of its animal sprites, so
			// 80 gives 0.8; the list needs at least 20 items.
			tData = lConfigVar[4].Split(';');
			float tValue = 0;
			double tMulTiple = 0;
			for (int i = 0; i < 10; i++) {
				tRoundVar[i] = tUIPartVar.Find("WinBoard/Round"+i);
				tRoundVar[i].Find("Back").GetComponent<UISprite>().spriteName = "back" + i;

				for (int j = 0; j < 6; j++) {
					tMulTiple = Convert.ToDouble(tData[i * 2 + 1]);
					tValue = (float)(0.01 * tMulTiple);
					tRoundVar[i].Find("Panel/Animal" + j).GetComponent<UISprite>().color = new Color(1,1,1,tValue);
				}
			}
			aWinBoardVar = tUIPartVar.Find("WinBoard").GetComponent<Animation>(); 
			//2.2.0按钮\\
			uibAutoVar = tUIPartVar.Find("Bottom/Button/Auto").GetComponent<UIButton>();
			uibCleanVar = tUIPartVar.Find("Bottom/Button/Clean").GetComponent<UIButton>();
			UIEventListener.Get(uibAutoVar.gameObject).onClick -= Func_ClickAuto;
			UIEventListener.Get(uibAutoVar.gameObject).onClick += Func_ClickAuto;
			UIEventListener.Get(uibCleanVar.gameObject).onClick -= Func_ClickClean;
			UIEventListener.Get(uibCleanVar.gameObject).onClick += Func_ClickClean;
			goAutoSignVar = uibAutoVar.transform.Find("Sign").gameObject;
			// Auto mode starts off on every init, and its sign object mirrors isAutoVar from here
			// on.
			isAutoVar = false;
			goAutoSignVar.SetActive(isAutoVar);
			//2.3赌注\\
			uilGoldSignVar = tUIPartVar.Find("Bottom/GoldSign").GetComponent<UILabel>();
			uilGoldSignVar.gameObject.SetActive(false);
			//2.4 二级菜单
			goSecondMenuVar = tUIPartVar.Find("SecondMenu").gameObject;
			goSignVar = goSecondMenuVar.transform.Find("Sign").gameObject;
			goSecondMenuVar.SetActive(false);
			goSignVar.SetActive(false);
			uilTipTextVar = tUIPartVar.Find("SecondMenu/Sign/Label").GetComponent<UILabel>();
			goOneButtonVar = tUIPartVar.Find("SecondMenu/Sign/OneButton").gameObject;
			goTwoButtonVar = tUIPartVar.Find("SecondMenu/Sign/TwoButton").gameObject;
			uibCloseVar = tUIPartVar.Find("SecondMenu/Sign/Close").GetComponent<UIButton>();
			
			UIButton tButton; 
			tButton = goOneButtonVar.transform.Find("Button").GetComponent<UIButton>();
			UIEventListener.Get(tButton.gameObject).onClick -= Func_ClickOneButton;
			UIEventListener.Get(tButton.gameObject).onClick += Func_ClickOneButton;
			tButton = goTwoButtonVar.transform.Find("Button").GetComponent<UIButton>();
			UIEventListener.Get(tButton.gameObject).onClick -= Func_ClickGreenButton;
			UIEventListener.Get(tButton.gameObject).onClick += Func_ClickGreenButton;
			tButton = goTwoButtonVar.transform.Find("RedButton").GetComponent<UIButton>();
			UIEventListener.Get(tButton.gameObject).onClick -= Func_ClickRedButton;
			UIEventListener.Get(tButton.gameObject).onClick += Func_ClickRedButton;
			UIEventListener.Get(uibCloseVar.gameObject).onClick -= Func_ClickSecondMenuClose;
			UIEventListener.Get(uibCloseVar.gameObject).onClick += Func_ClickSecondMenuClose;
			// The dialog's close button stays hidden, so the dialog is dismissed through its one-
			// or two-button layouts.
			uibCloseVar.gameObject.SetActive(false);
			
            // iWinAnimalVar is still 0 here, so uilWinVar first points at slot 0's number label;
            // Func_MainAnimationfinish points it at the winner's slot each round.
            uilWinVar = aWinVar[iWinAnimalVar].transform.Find("num").GetComponent<UILabel>();
			//少量的金币
			goSmallCoinsVar = _view.transform.Find("effect/coins/coins").gameObject;
			//大的金币
			goBigCoinsVar = _view.transform.Find("effect/bigCoins/coins").gameObject;

			//3. 默认不显示
			tUIPartVar.Find("Center/Win").gameObject.SetActive(false);
			//3.END UIPart//
			//4. 常规数据
			Func_InitData();
			// Must follow Func_InitData, which creates the two lists; list index i is animal i,
			// the same index used by stake slots, speed tables and the winner index.
			for (int i = 0; i < 6; i++)
			{
				lAnimalMoveVar.Add(_view.transform.Find("Main/Animal/Animal" + i + "/Animal" + i + "Move").gameObject);
				lAnimalStandVar.Add(_view.transform.Find("Main/Animal/Animal" + i + "/Animal" + i + "Stand").gameObject);
			}
			//5. 按钮点击事件
            for (int i = 0; i < 6; i++)
            {
                uilArrayBetVar[i] = tUIPartVar.Find("Bottom/Number/Number" + i + "/Label").GetComponent<UILabel>();
                uilArrayAnimalBetVar[i] = tUIPartVar.Find("Bottom/Button/AnimalGroup/Animal" + i + "/Panel/Label").GetComponent<UILabel>();
                uilArrayBetVar[i].text = "0";
				goArrayWinLabelPanelVar[i] = tUIPartVar.Find("Bottom/Number/Number" + i + "/Panel").gameObject;
				goArrayWinLabelPanelVar[i].SetActive(false);

				// Odds show x0 at this point because jetonoddsVar is still its zero-filled
				// default; Func_InitSetData rewrites these labels once the remote values arrive.
				uilArrayAnimalBetVar[i].text = "x" + jetonoddsVar[i];
                uibArrayVar[i] = tUIPartVar.Find("Bottom/Button/AnimalGroup/Animal" + i).GetComponent<UIButton>();
                iArrayVar[i] = 0;
				uibArrayVar[i].transform.Find("Avatar").gameObject.SetActive(false);
                UIEventListener.Get(uibArrayVar[i].gameObject).onClick -= Func_ClickAnimal;
                UIEventListener.Get(uibArrayVar[i].gameObject).onClick += Func_ClickAnimal;

                // Tutorial overlay animals forward to the same stake logic through
                // Func_ClickAnimalTip, which relies on object names of the form Animal followed by
                // the index.
                UIEventListener.Get(_view.transform.Find("effect/tips/AnimalGroup/Animal" + i).gameObject).onClick -= Func_ClickAnimalTip;
                UIEventListener.Get(_view.transform.Find("effect/tips/AnimalGroup/Animal" + i).gameObject).onClick += Func_ClickAnimalTip;
				
				uibArrayVar[i].GetComponent<UIButton>().pressedSprite = "头像-光";
            }
            uilBetVar = tUIPartVar.Find("Bottom/Number/Number/Label").GetComponent<UILabel>();
            iBetArrayIndexVar = 0;
            // The chip ladder from config entry 2 starts at its first step; Func_InitSetData later
            // moves the index to the default chip from the server.
            iTempBetVar = iBetArrayVar[iBetArrayIndexVar];
            sBetVar = lConfigVar[1];
            uilBetVar.text = sBetVar + iTempBetVar;
			
			goLightPoiontVar =  _view.transform.Find("effect/lightPoit").gameObject;
			GAAnimalRunProxy.isGameAnimationPlay = false;
			
			//设置颜色
			_view.transform.Find("Main/Floor/Number/BackGround").GetComponent<UISprite>().color = new Color(1,1,1,0.8f);
			_view.transform.Find("Main/Floor/Line/Number/BackGround").GetComponent<UISprite>().color = new Color(1,1,1,0.8f);
			
			//修改按钮的位置
			Vector3 tempVector3 = uibAutoVar.transform.localPosition;
			// The Auto button is reparented under effect/overmask while keeping its local
			// position, and its scale is reset to one because reparenting keeps the world
			// transform.
			uibAutoVar.transform.parent = _view.transform.Find("effect/overmask");
			uibAutoVar.transform.localScale = Vector3.one;
			uibAutoVar.transform.localPosition = new Vector3(tempVector3.x,tempVector3.y,tempVector3.z);
			
			
			// The tutorial layer gets its own panel at depth 10 with render queue fixed to start
			// at 2999, so its draw order no longer follows the default panel sorting.
			UIPanel tUIPanel = _view.transform.Find("effect/tips").gameObject.AddComponent<UIPanel>();
			_view.transform.Find("effect/tips").GetComponent<UIPanel>().depth = 10;
			_view.transform.Find("effect/tips").GetComponent<UIPanel>().renderQueue = UIPanel.RenderQueue.StartAt;
			_view.transform.Find("effect/tips").GetComponent<UIPanel>().startingRenderQueue = 2999;
			
			//恢复退出按钮的选择
			goExitVar.GetComponent<UISprite>().depth = 150;
			// The exit button is moved under Top/Panel at depth 150 and takes tempVector3, the
			// local position the Auto button had before its move.
			goExitVar.transform.parent = tUIPartVar.transform.Find("Top/Panel");
			goExitVar.transform.localScale = Vector3.one;
			goExitVar.transform.localPosition = new Vector3(tempVector3.x,tempVector3.y,tempVector3.z);
		}

		/// <summary>
		/// 10 关闭引导
		/// </summary>
		private void Func_CloseTeach()
		{
			// Hiding the overlay and saving a nonzero flag together make Func_StartBet skip the
			// tutorial on every later round, since it checks the same key.
			_view.transform.Find("effect/tips").gameObject.SetActive(false);
			
			PlayerPrefs.SetInt("AnimalRun new player",1);
			PlayerPrefs.Save();
		}

		/// <summary>
		/// 11 完成一次滚动的结束状态
		/// </summary>
		private void Func_WinEnd()
		{
			// A 0.05 second delay separates the coin tween's end from the balance count-up; the
			// small-coin and big-coin paths both end here.
			CoroutineManager.Instance.Play(0.05f, Func_WinEndRestart);
		}
		
		/// <summary>
		/// 11.11 完成一次滚动的结束状态 - 重启
		/// </summary>
		private void Func_WinEndRestart()
		{
			// The coins are hidden, then the gold label's current text becomes the count start and
			// that plus iWinCountVar the target, so a label of 900 and a win of 300 count up to
			// 1200.
			goSmallCoinsVar.transform.parent.gameObject.SetActive(false);
			goBigCoinsVar.transform.parent.gameObject.SetActive(false);

			// 初始化
			iRandomVar = Convert.ToInt32(uilGoldVar.text);
			// 设置 + 赢的金币 == 最大值
			iRandomMaxVar = iRandomVar + iWinCountVar;
			// 加的方式
			Main.updateEvent -= Func_WinGold;
			// Remove-then-add keeps Func_WinGold attached once; it then runs every frame until the
			// target is reached.
			Main.updateEvent += Func_WinGold;
			
			GAAudioClipManager.Instance.PlaySoundStart(26411000);
		}
        /// <summary>
        /// 11.10 赢的金币
        /// </summary>
        private void Func_WinGold()
		{
			// Every per-frame handler returns early while the tip dialog is open, so the count
			// pauses and resumes where it stopped.
			if (GAAnimalRunProxy.bIsShowTip)
			{
				return;
			}
			// 动画UI为空的情况
			if (_view == null)
			{
				return ;
			}
			// 每帧的数值
			iRandomVar = randomVar.Next(iRandomVar + 1,iRandomVar + 2 + iWinCountVar / 25);
			// Next excludes its upper bound, so each frame adds a random step of 1 to 1 +
			// iWinCountVar / 25, e.g. 1 to 101 for a win of 2500; reaching or passing the target
			// clamps the value, unsubscribes and schedules Func_Restart one second later.
			if (iRandomVar >= iRandomMaxVar)
			{
				iRandomVar = iRandomMaxVar;
				Main.updateEvent -= Func_WinGold;
				CoroutineManager.Instance.Play(1f, Func_Restart);
			}
			uilGoldVar.text = string.Empty + iRandomVar;
		}

        #region 0.初始化数据 请求数据 初始化配置 取得数据
        /// <summary>
        /// 00 初始化 常规数据
        /// </summary>
        private void Func_InitData()
        {
            // Must run after Func_InitConfig because it reads lConfigVar[2]; it clears round flags
            // and stake totals.
            isStartVar = false;
            fWinDistanceVar = 0M;

            iBetReadyVar = 0;
            iSurplusVar = 0;

            // The race is fixed at 4000 units in 10 seconds, so the main speed below is 4000 / 10
            // = 400 units per second, the rate Func_GetNewArray aims the winner's first two
            // seconds at.
            iMaxDistanceVar = 4000;
            iMaxTimeVar = 10;
			
            fCurrentDistanceVar = 0;
            fWaitVar = 1.5f;
            fWaitTimeVar = 0;
            // Animals run alone until the race distance passes 568; only then do the floor,
            // background and line layers start to scroll.
            iCameraStartMovePointVar = 568;

            fSpeedMainSVVar = iMaxDistanceVar / iMaxTimeVar;
			
			//获取配置文件
			string[] tBetData;
			
			// Config entry 2 is a semicolon list of chip values forming the ladder that Add and
			// Sub walk; a non-numeric item makes Convert.ToInt32 throw.
			tBetData = lConfigVar[2].Split(';');
			iBetArrayVar = new int[tBetData.Length];
			for (int i = 0; i < tBetData.Length; i++) {
				iBetArrayVar[i] = Convert.ToInt32(tBetData[i]);
			}
			
			
            // Layer speeds in units per second: the farthest background drifts the other way at
            // -87.5, the forest at 175, the floor at 340, and the vertical line layer at the main
            // 400.
            fSpeedTopSV0Var = -87.5M;
            fSpeedTopSV1Var = 175;
            fSpeedTopSV2Var = 340;
            fSpeedTopSV3Var = fSpeedMainSVVar;

            lAnimalMoveVar = new List<GameObject>();
            lAnimalStandVar = new List<GameObject>();
        }
		/// <summary>
		/// 01 获取远程数据
		/// </summary>
		public void Func_InitSetData()
		{
            // On a lost connection or an exception both arrays become all zeros and
            // bIsDATAErrorVar is set, so the tip dialog's confirm button later leaves the game.
            if (GameClient.IsConnectionOk())
			{
				try
				{
					jetonsetVar = TableWin.GetJetonSetting();
					jetonoddsVar = TableWin.GetJetonOdds();
				}
				catch (SystemException e)
				{
					jetonsetVar = new int[6];
					jetonoddsVar = new int[6];
					bIsDATAErrorVar = true;
					Func_ShowTip(GATextManager.Instance.GetByID("300012"), 1, GATextManager.Instance.GetByID("300013"), string.Empty);
				}
			}
			else
			{
				jetonsetVar = new int[6];
				jetonoddsVar = new int[6];
				bIsDATAErrorVar = true;
				Func_ShowTip(GATextManager.Instance.GetByID("300012"), 1, GATextManager.Instance.GetByID("300013"), string.Empty);
			}
			
			//设置赔率
			
			for (int i = 0; i < 6; i++)
			{
				// Odds go to both the stake buttons and the tutorial overlay, so both show the
				// same multiplier.
				uilArrayAnimalBetVar[i].text = "x" + jetonoddsVar[i];
				_view.transform.Find("effect/tips/AnimalGroup/Animal" + i + "/Panel/Label").GetComponent<UILabel>().text = "x" + jetonoddsVar[i];
			}

            if (GameClient.IsConnectionOk())
			{
				try
				{
					// If reading the balance fails, iGoldVar keeps its previous value, which is 0
					// on first entry.
					ts = RenvoVio.GameHall.GameClient.getMyPlaySite();
					iGoldVar = ts.getCurMoney();
				}
				catch (SystemException e)
				{
					bIsDATAErrorVar = true;
					Func_ShowTip(GATextManager.Instance.GetByID("300012"), 1, GATextManager.Instance.GetByID("300013"), string.Empty);
				}
			}
			else
			{
				bIsDATAErrorVar = true;
				Func_ShowTip(GATextManager.Instance.GetByID("300012"), 1, GATextManager.Instance.GetByID("300013"), string.Empty);
			}
			// Surplus is balance minus what is already staked, e.g. 1000 gold with 300 staked
			// leaves 900 to bet.
			iSurplusVar = iGoldVar - iBetReadyVar;
			uilGoldVar.text = string.Empty + iSurplusVar;
			uilBetVar.text = sBetVar + jetonsetVar[0];
			
			// Picks the ladder step equal to the default chip jetonsetVar[0]; with duplicate steps
			// the last one wins, and with no match the index keeps its old value, e.g. ladder
			// 100;500;1000 with default 500 gives index 1.
			for (int i = 0; i < iBetArrayVar.Length; i++) {
				if (Convert.ToInt32(jetonsetVar[0]) == iBetArrayVar[i]) {
					iBetArrayIndexVar = i;
				}
			}
			
			iTempBetVar = iBetArrayVar[iBetArrayIndexVar];
			
			// jetonsetVar[5] limits how many different animals may carry a stake in one round;
			// Func_ClickAnimal enforces it through iCurrentBetCountVar.
			iMaxBetCountVar = jetonsetVar[5];
		}
		/// <summary>
		/// 02 初始化 取得配置数据
		/// </summary>
		/// <param name="lString">长串</param>
		private void Func_InitConfig(List<string> lString)
		{
            // Each entry is split on commas and only field 1 is kept, so "key,value" stores
            // "value"; an entry without a comma throws IndexOutOfRangeException.
            lConfigVar = new List<string>();
			//拆分并取值
			string[] tStrings;
			for (int i = 0; i < lString.Count; i++)
			{
				tStrings = lString[i].Split(',');
                lConfigVar.Add(tStrings[1]);
			}
		}
		/// <summary>
		/// 03 数据设置 远程
		/// </summary>
		private void Func_SetData()
		{
			int tNowAnimal = 0;
			int tNowTimes = 0;

			//标准帧率
			string tFrameRate;
			// Config entry 0 without its last character is the base frame rate; each sprite rate
			// is that divided by the server's second value, e.g. base 24 and 0.5 give (int)(2 ×
			// 24) = 48 frames per second.
			tFrameRate = lConfigVar[0].Substring(0, lConfigVar[0].Length - 1);
			//---------1.获取原本数据 处理
			for (int i = 0; i < 6; i++)
			{
				tNowAnimal = i;
                for (int j = 0; j < 10; j++)
				{
                    if (GameClient.IsConnectionOk())
					{
						tNowTimes = j;
						float[] tDistances = new float[2];
						try
						{
							// Cell [i, j] receives animal i's distance per second during second j
							// of the round identified by iCurrentIDVar.
							tDistances = TableWin.get_animal_range_speed(iCurrentIDVar, tNowAnimal, tNowTimes);
						}
						catch (SystemException e)
						{
							bIsDATAErrorVar = true;
							Func_ShowTip(GATextManager.Instance.GetByID("300012"), 1, GATextManager.Instance.GetByID("300013"), string.Empty);
						}
						// If the call threw, tDistances is still the zero array created above, so
						// this cell's distance becomes 0; on a lost connection the cell keeps the
						// previous round's values.
						fArrayDistanceVar[i, j] = (decimal)tDistances[0];
						iArrayFrameVar[i, j] = (int)(1 / tDistances[1] * Convert.ToDouble(tFrameRate));
					}
					else
					{
						bIsDATAErrorVar = true;
						Func_ShowTip(GATextManager.Instance.GetByID("300012"), 1, GATextManager.Instance.GetByID("300013"), string.Empty);
					}
				}
			}
			//---------2.开始处理新数据	
            //大值化
			Func_GetNewArray(fArrayDistanceVar);
		}
		#endregion

		/// <summary>
		/// 03.1 设置投注个数
		/// </summary>
		/// <param name="isAllFalse">是否全开启</param>
		private void Func_setBetAnimalCount(bool isAllFalse)
		{
			for (int i = 0; i < 6; i++)
			{
				GameObject tempGo = tUIPartVar.transform.Find("Bottom/Button/AnimalGroup/mengban" + i).gameObject;
				// With true every mask is hidden; with false only animals that already hold a
				// stake stay unmasked, which Func_ClickAnimal uses once the distinct-animal limit
				// is reached.
				if (isAllFalse)
				{
					tempGo.SetActive(false);
				}
				else
				{
					if (iArrayVar[i] > 0)
					{
						tempGo.SetActive(false);
					}else
					{
						tempGo.SetActive(true);
					}
				}
			}
		}
		

        /// <summary>
        /// 03.2 算法
        /// </summary>
        /// <param name="f"></param>
        private void Func_GetNewArray(decimal[,] f)
        {
            // Reshapes only the winner's row so that its seconds 0 and 1 run at exactly 400, the
            // main speed, while the row's total distance stays the same or becomes ten 400s. Then
            // fWinDistanceVar in Func_AnimalRun and fCurrentDistanceVar grow equally and cross 568
            // on the same frame, about 568 / 400 ≈ 1.42 s in.
            int t0 = 0;
            int t1 = 0;
            int t2 = 0;

            decimal iTotalValue = 0.0M;
            decimal[] fTempArrayTimes = new decimal[10];

            // t0 counts the winner's seconds that already equal 400 and selects one of three
            // cases: none, one, or two or more.
            for (int i = 0; i < 10; i++)
            {
                iTotalValue = iTotalValue + f[iWinAnimalVar, i];
                if (f[iWinAnimalVar, i] == 400)
                {
                    t0++;
                }
            }

            // No 400 present: seconds 0 and 1 are forced to 400, and their deviations A = row[0] -
            // 400 and B = row[1] - 400 must be absorbed by later seconds to keep the sum.
            if (0 == t0)
            {
                for (int i = 0; i < 10; i++)
                {
                    fTempArrayTimes[i] = f[iWinAnimalVar, i];
                }
                decimal tempFloatA;
                decimal tempFloatB;
                // Both branches yield the value minus 400; the sign tells whether that second was
                // faster or slower than 400.
                if (fTempArrayTimes[0] > 400)
                {
                    tempFloatA = fTempArrayTimes[0] - 400;
                }
                else
                {
                    tempFloatA = -(400 - fTempArrayTimes[0]);
                }
                if (fTempArrayTimes[1] > 400)
                {
                    tempFloatB = fTempArrayTimes[1] - 400;
                }
                else
                {
                    tempFloatB = -(400 - fTempArrayTimes[1]);
                }
                // Deviations that cancel, e.g. 430 and 370, leave the sum unchanged when both
                // become 400.
                if (tempFloatA + tempFloatB == (decimal)0)
                {
                    fTempArrayTimes[0] = 400;
                    fTempArrayTimes[1] = 400;
                }
                else
                {
                    fTempArrayTimes[0] = 400;
                    fTempArrayTimes[1] = 400;
                    // Scans seconds 9 down to 2 for one equal to 400 - A and one equal to 400 - B;
                    // setting each to 400 restores exactly what seconds 0 and 1 gained or lost,
                    // e.g. 420 and 390 pair with a 380 and a 410, and all four become 400.
                    for (int j = 9; j > 1; j--)
                    {
                        if ((decimal)fTempArrayTimes[j] + tempFloatA == 400)
                        {
                            fTempArrayTimes[j] = 400;
                            tempFloatA = (decimal)0.0;
                        }
                        else if ((decimal)fTempArrayTimes[j] + tempFloatB == 400)
                        {
                            fTempArrayTimes[j] = 400;
                            tempFloatB = (decimal)0.0;
                        }
                        else if (tempFloatA == (decimal)0.0 && tempFloatB == (decimal)0.0)
                        {
                            break;
                        }
                    }
                    // If either deviation found no partner, the whole row becomes ten 400s,
                    // totalling 4000, which equals iMaxDistanceVar.
                    if (tempFloatA != (decimal)0.0 || tempFloatB != (decimal)0.0)
                    {
                        fTempArrayTimes = new decimal[] { 400, 400, 400, 400, 400, 400, 400, 400, 400, 400 };
                    }
                }
                // 赋值
                for (int i = 0; i < 10; i++)
                {
                    f[iWinAnimalVar, i] = fTempArrayTimes[i];
                }
            }
            else if (1 == t0)
            {
                // One 400 present: it moves to second 0 and the other nine seconds follow in their
                // old order, so only second 1 still needs a partner.
                fTempArrayTimes[t1] = 400;
                t1++;
                for (int j = 0; j < 10; j++)
                {
                    if (f[iWinAnimalVar, j] == 400 && t2 < 1)
                    {
                        t2++;
                    }
                    else
                    {
                        fTempArrayTimes[t1] = f[iWinAnimalVar, j];
                        t1++;
                    }
                }
                decimal iTempDistanceA;
                // D is second 1 minus 400; a later second equal to 400 - D is set to 400 together
                // with second 1, keeping the sum, and without a partner the row becomes all 400s.
                iTempDistanceA = (fTempArrayTimes[1] > 400) ? (fTempArrayTimes[1] - 400) : (-(400 - fTempArrayTimes[1]));
                for (int j = 9; j > 1; j--)
                {
                    if ((decimal)fTempArrayTimes[j] + iTempDistanceA == 400)
                    {
                        fTempArrayTimes[j] = 400;
                        fTempArrayTimes[1] = 400;
                        iTempDistanceA = (decimal)0.0;
                    }
                }
                if (iTempDistanceA != (decimal)0.0)
                {
                    fTempArrayTimes = new decimal[] { 400, 400, 400, 400, 400, 400, 400, 400, 400, 400 };
                }
                for (int i = 0; i < 10; i++)
                {
                    f[iWinAnimalVar, i] = fTempArrayTimes[i];
                }
            }
            else
            {
                // Two or more 400s: two of them move to seconds 0 and 1 and the rest keep their
                // order, so the sum needs no correction.
                fTempArrayTimes[t1] = 400;
                t1++;
                fTempArrayTimes[t1] = 400;
                t1++;
                for (int j = 0; j < 10; j++)
                {
                    if (f[iWinAnimalVar, j] == 400 && t2 < 2)
                    {
                        t2++;
                    }
                    else
                    {
                        fTempArrayTimes[t1] = f[iWinAnimalVar, j];
                        t1++;
                    }
                }
                for (int i = 0; i < 10; i++)
                {
                    f[iWinAnimalVar, i] = fTempArrayTimes[i];
                }
            }
        }

        #region 1.1 READY\Start 动画 播放结束回调
        /// <summary>
        /// 11.01 READY 播放完毕 回调 开启点击
        /// </summary>
        private void Func_Animationfinish()
		{
            // Passing null marks an automatic start; Func_ClickStart does not read its argument.
            Func_ClickStart(null);
		}
        /// <summary>
        /// 11.02 胜利特效 回调
        /// </summary>
        private void Func_WinEffectfinish()
		{
			// 胜利特效 关闭
			tWinEffectVar.gameObject.SetActive(false);

			// Clip names are built from the index, so the Main animation needs winAnimal0 to
			// winAnimal5.
			aMainAnimationVar.Play("winAnimal" + iWinAnimalVar);
			
			// The winner's button panel goes to render queue 30 and its label panel to 18, fixing
			// their draw order; Func_Reset puts the buttons back to 11 every round.
			uibArrayVar[iWinAnimalVar].transform.Find("Panel").GetComponent<UIPanel>().renderQueue = UIPanel.RenderQueue.StartAt;
			uibArrayVar[iWinAnimalVar].transform.Find("Panel").GetComponent<UIPanel>().startingRenderQueue = 30;

			goArrayWinLabelPanelVar[iWinAnimalVar].GetComponent<UIPanel>().renderQueue = UIPanel.RenderQueue.StartAt;
			goArrayWinLabelPanelVar[iWinAnimalVar].GetComponent<UIPanel>().startingRenderQueue = 18;
			goArrayWinLabelPanelVar[iWinAnimalVar].SetActive(true);
			// The win label copies the stake text shown in the winner's slot.
			goArrayWinLabelPanelVar[iWinAnimalVar].transform.Find("Label").GetComponent<UILabel>().text = uilArrayBetVar[iWinAnimalVar].text;
			
			uibArrayVar[iWinAnimalVar].transform.Find("Avatar").gameObject.SetActive(true);
			// The icon effect marks the winner only if the player staked on it; Func_Reset hides
			// it again.
			if (iArrayVar[iWinAnimalVar] != 0)
			{
				uibArrayVar[iWinAnimalVar].transform.Find("icon_effect").gameObject.SetActive(true);
			}

			GAAudioClipManager.Instance.PlaySoundStart(26404000);
		}
		/// <summary>
		/// 11.03 动画状态机 回调
		/// </summary>
		private void Func_MainAnimationfinish()
		{
			// No payout means waiting two seconds and requesting the next round. Otherwise
			// iBigWinVar picks the path: 0 shows the stake in the winner's slot and flies it up,
			// and its finish counts from the stake to iWinCountVar; nonzero opens the big-win
			// panel and counts from iRandomVar, which Func_Reset set to 0.
			if (iWinCountVar == 0)
			{
				CoroutineManager.Instance.Play(2f, Func_Restart);
			}
			else
			{
				GAAnimalRunProxy.isGameWin = true;
				if (iBigWinVar == 0)
				{
					aWinVar[iWinAnimalVar].transform.Find("Label").GetComponent<UILabel>().text = string.Empty + iArrayVar[iWinAnimalVar];
					uilWinVar = aWinVar[iWinAnimalVar].transform.Find("num").GetComponent<UILabel>();
					uilWinVar.text = string.Empty + iArrayVar[iWinAnimalVar];
					uilWinVar.gameObject.SetActive(true);

                    aWinVar[iWinAnimalVar].Play("win_num_flyup");
					
					// 初始化，判断飞金币
					iRandomVar = iArrayVar[iWinAnimalVar];
				}
				else
				{
					uilBigWinVar.transform.parent.gameObject.SetActive(true);
					Main.updateEvent -= Func_BigWinAnimation;
					Main.updateEvent += Func_BigWinAnimation;

					GAAudioClipManager.Instance.PlaySoundStart(26406000);
				}
			}
		}

		/// <summary>
		/// 11.04 READY 动画完成回调
		/// </summary>
		private void Func_ReadyFinish()
		{
			// Ready intro ends, then after 0.5 s the Start image replaces it and plays; its finish
			// reaches Func_StartFinish.
			CoroutineManager.Instance.Play(0.5f, Func_Ready);
		}
		private void Func_Ready()
		{
			GAAudioClipManager.Instance.PlaySoundStart(26408000);

			goReadyVar.SetActive(false);
			goStartVar.SetActive(true);
			goStartVar.GetComponent<Animation>().Play();
		}
		/// <summary>
		/// 11.05 START 动画完成回调
		/// </summary>
		private void Func_StartFinish()
		{
			// Every animal swaps its standing sprite for its running one before per-frame movement
			// begins.
			for (int i = 0; i < 6; i++)
			{
				lAnimalMoveVar[i].gameObject.SetActive(true);
				lAnimalStandVar[i].gameObject.SetActive(false);
			}
			// 开始移动
			Func_ReleaseUpdateEvent();
			// Releasing first keeps the five race handlers from being attached twice if earlier
			// ones were still subscribed.
			Func_CreateUpdateEvent();
			GAAudioClipManager.Instance.PlayBKSoundStart(26210000);
			
			goReadyVar.SetActive(false);
			goStartVar.SetActive(false);
		}
		/// <summary>
		/// 11.06 赛事结束 动画
		/// </summary>
		private void Func_WinEndAnimation()
		{
			// The slot panel animation and the Center/Win animation both end in the same count-up.
			Func_WinAnimation();
		}
        /// <summary>
        ///	11.07 赛事结束动画播放完成回调
		/// </summary>
		private void Func_WinAnimation()
		{
			GAAudioClipManager.Instance.PlaySoundStart(26410000);

			// Remove-then-add keeps a single subscription even if both finish events fire.
			Main.updateEvent -= Func_WinLabelAndFinish;
			Main.updateEvent += Func_WinLabelAndFinish;
		}
        /// <summary>
        /// 11.08 从0到赢的金币
        /// </summary>
        private void Func_WinLabelAndFinish()
		{
			if (GAAnimalRunProxy.bIsShowTip)
			{
				return;
			}
			// 动画UI为空的情况
			if (_view == null)
			{
				return ;
			}
			// 每帧的数值
			iRandomVar = randomVar.Next(iRandomVar + 1,iRandomVar + 2 + iWinCountVar / 49);
			// Counts the slot label from the stake toward iWinCountVar with steps of 1 to 1 +
			// iWinCountVar / 49, e.g. 1 to 101 for 4900, then waits one second before the coins
			// fly.
			if (iRandomVar >= iWinCountVar)
			{
				iRandomVar = iWinCountVar;
				Main.updateEvent -= Func_WinLabelAndFinish;
				CoroutineManager.Instance.Play(1f, Func_StartCoinFly);
			}
			uilWinVar.text = string.Empty + iRandomVar;
		}
		/// <summary>
		/// 11.09 赢的数值飞走 再开始飞金币
		/// </summary>
		private void Func_StartCoinFly()
		{
			//消失动画Begin
            aWinVar[iWinAnimalVar].Play("win_num_disappear");
			//消失动画End
			
			//下移得小金币Begin
			Vector3 tempGoSmallCoinsPosition =  goSmallCoinsVar.transform.localPosition;
			// The small-coin group starts above the winner's slot at x = 286 - 120 × index, so
			// animal 0 sits at 286 and animal 5 at -314; the position tween starts from there and
			// both tweens restart at factor 0.
			goSmallCoinsVar.transform.parent.GetComponent<TweenScale>().ResetToBeginning();
			goSmallCoinsVar.transform.parent.localPosition = new Vector3((float)(286-(120*iWinAnimalVar)), -128f, 0f);
			goSmallCoinsVar.transform.parent.GetComponent<TweenPosition>().from =  goSmallCoinsVar.transform.parent.localPosition;
			goSmallCoinsVar.transform.parent.gameObject.SetActive(true);
			goSmallCoinsVar.transform.parent.GetComponent<TweenPosition>().tweenFactor = 0;
			goSmallCoinsVar.transform.parent.GetComponent<TweenPosition>().PlayForward();
			goSmallCoinsVar.transform.parent.GetComponent<TweenScale>().tweenFactor = 0;
			goSmallCoinsVar.transform.parent.GetComponent<TweenScale>().PlayForward();
			//下移得小金币End

			GAAudioClipManager.Instance.PlaySoundStart(26409000);

			// The final true adds Func_WinEnd as a one-shot callback, so it is removed after
			// firing and rounds don't stack callbacks.
			EventDelegate.Add(goSmallCoinsVar.transform.parent.GetComponent<TweenPosition>().onFinished,Func_WinEnd,true);
		}
		
		/// <summary>
		/// 11.10.1 大赢家进入移动
		/// </summary>
		private void Func_BigWinAnimation()
		{
			if (GAAnimalRunProxy.bIsShowTip)
			{
				return;
			}
			// 动画UI为空的情况
			if (_view == null)
			{
				return ;
			}

			// 每帧的数值
			iRandomVar = randomVar.Next(iRandomVar + 1,iRandomVar + 2 + iWinCountVar / 49);
			// Counts the big-win label toward iWinCountVar with the same 1 to 1 + iWinCountVar /
			// 49 steps, then waits one second before the coin burst.
			if (iRandomVar >= iWinCountVar)
			{
				iRandomVar = iWinCountVar;
				Main.updateEvent -= Func_BigWinAnimation;
				CoroutineManager.Instance.Play(1f, Func_BigWinFinish);
			}
			uilBigWinVar.text = string.Empty + iRandomVar;
		}
		
		/// <summary>
		/// 11.10.2 大赢家进入移动结束
		/// </summary>
		private void Func_BigWinFinish()
		{
			// The slot label gets the full amount at once, since the big-win path skips the slot
			// count-up.
			uilWinVar.text = string.Empty + iWinCountVar;
			uilBigWinVar.transform.parent.gameObject.SetActive(false);

			Vector3 tempGoBigCoinsPosition =  goBigCoinsVar.transform.localPosition;
			goBigCoinsVar.transform.parent.GetComponent<TweenScale>().ResetToBeginning();
			// Unlike the small coins, the big coins always start at a fixed centre point, and
			// their three particle layers are enlarged and tweened alongside.
			goBigCoinsVar.transform.parent.localPosition = new Vector3(-0.5f, 16f, 0f);
			goBigCoinsVar.transform.parent.gameObject.SetActive(true);
			EventDelegate.Add(goBigCoinsVar.transform.parent.GetComponent<TweenPosition>().onFinished,Func_WinEnd,true);
			
			goBigCoinsVar.transform.parent.GetComponent<TweenPosition>().tweenFactor = 0;
			goBigCoinsVar.transform.parent.GetComponent<TweenPosition>().PlayForward();
			goBigCoinsVar.transform.parent.GetComponent<TweenScale>().tweenFactor = 0;
			goBigCoinsVar.transform.parent.GetComponent<TweenScale>().PlayForward();
			
			goBigCoinsVar.transform.Find("Particle System").transform.localScale = new Vector3(2.4f,2.4f,2.4f);
			goBigCoinsVar.transform.Find("Particle System/Particle System").transform.localScale = new Vector3(2f,2f,2f);
			goBigCoinsVar.transform.Find("Particle System/Particle System (1)").transform.localScale = new Vector3(2f,2f,2f);
			goBigCoinsVar.transform.Find("Particle System").GetComponent<TweenScale>().tweenFactor = 0;
			goBigCoinsVar.transform.Find("Particle System").GetComponent<TweenScale>().PlayForward();
			goBigCoinsVar.transform.Find("Particle System/Particle System").GetComponent<TweenScale>().tweenFactor = 0;
			goBigCoinsVar.transform.Find("Particle System/Particle System").GetComponent<TweenScale>().PlayForward();
			goBigCoinsVar.transform.Find("Particle System/Particle System (1)").GetComponent<TweenScale>().tweenFactor = 0;
			goBigCoinsVar.transform.Find("Particle System/Particle System (1)").GetComponent<TweenScale>().PlayForward();
			
			GAAudioClipManager.Instance.PlaySoundStart(26409000);
		}
		#endregion
		
		#region 2.2 投注部分

		/// <summary>
		/// 22 开始按钮按下效果
		/// </summary>
		/// <param name="go">空</param>
		private void Func_ClickStart(GameObject go)
		{
            // Runs from the Start Now button and, with null, when the countdown ends or auto mode
            // replays; it plays the ready intro and sends the six current stakes through
            // TableWin.ClickGameStart.
            GAAnimalRunProxy.isGameAnimationPlay = false;

            //2. READY动画
            aWinBoardVar["winboard_out"].normalizedTime = 0;
            // winboard_out is rewound first so it plays from the start even if it ran before.
            aWinBoardVar.Play("winboard_out");
            goReadyVar.SetActive(true);
			
			GAAudioClipManager.Instance.PlaySoundStart(26403000);

            goReadyVar.GetComponent<Animation>().Play("game_ready_in");

            if (GameClient.IsConnectionOk())
			{
				try
				{
					// 点击网络命令状态机
					TableWin.ClickGameStart(iArrayVar);
				}
				catch (SystemException e)
				{
					bIsDATAErrorVar = true;
					Func_ShowTip(GATextManager.Instance.GetByID("300012"), 1, GATextManager.Instance.GetByID("300013"), string.Empty);
				}
			}
			else
			{
				bIsDATAErrorVar = true;
				Func_ShowTip(GATextManager.Instance.GetByID("300012"), 1, GATextManager.Instance.GetByID("300013"), string.Empty);
			}

            // iKickOutVar counts consecutive rounds started without a stake, and any staked round
            // resets it; once it reaches config entry 3, Func_StartBet stops setting up rounds and
            // Func_RestartAction leaves, so a limit of 3 triggers on the third empty round.
            if (iBetReadyVar == 0)
            {
                iKickOutVar++;
            }
            else
            {
                iKickOutVar = 0;
            }
            goShadowTopVar.SetActive(true);
			goShadowBottomVar.SetActive(true);
			
			// The countdown is stopped, Start Now's parent hidden, and all animals shown standing
			// with floor markers 1 to 6 hidden.
			if (aReadyToStartVar != null)
			{
				aReadyToStartVar.Stop();
				goStartNowVar.transform.parent.gameObject.SetActive(false);
				for (int i = 0; i < 6; i++)
				{
					lAnimalMoveVar[i].SetActive(false);
					lAnimalStandVar[i].SetActive(true);
					uisvMainVar.transform.parent.Find("Floor/Number/" + (i + 1)).gameObject.SetActive(false);
				}
			}

			GAAudioClipManager.Instance.StopBKSound();
		}
		/// <summary>
		/// 22.1 关闭按钮按下效果
		/// </summary>
		/// <param name="go">空</param>
		private void Func_ClickExit(GameObject go)
		{
			// Clears the shared win and tip flags so they don't carry into the next visit; exitVar
			// is invoked without a null check, so it must be assigned before this runs.
			GAAnimalRunProxy.isGameWin = false;

			GAAnimalRunProxy.bIsShowTip = false;
			GAUIMask.InstanceVar.Func_Lock("AnimalrunMediatordestroy", 99);
			exitVar();
		}

		/// <summary>
		/// 22.2 点击 ADD按钮
		/// </summary>
		/// <param name="go">空</param>
		private void Func_ClickADD(GameObject go)
		{
			// Moves one step up the chip ladder, refusing at the top step or when the next chip
			// exceeds what is left to bet, e.g. a surplus of 400 blocks a step to 500.
			if (iBetArrayIndexVar == iBetArrayVar.Length - 1)
			{
				return;
			}
			if (iSurplusVar < iBetArrayVar[iBetArrayIndexVar + 1])
			{
				return;
			}
			
			GAAudioClipManager.Instance.PlaySoundStart(49000000);

			iBetArrayIndexVar++;
			iTempBetVar = iBetArrayVar[iBetArrayIndexVar];
			uilBetVar.text = sBetVar + iTempBetVar;
		}
		/// <summary>
		/// 22.3 点击 SUB按钮
		/// </summary>
		/// <param name="go">空</param>
		private void Func_ClickSUB(GameObject go)
		{
			// Lowering has no balance check and stops only at the first step.
			if (iBetArrayIndexVar == 0)
			{
				return;
			}
			GAAudioClipManager.Instance.PlaySoundStart(49000000);

			iBetArrayIndexVar--;
			iTempBetVar = iBetArrayVar[iBetArrayIndexVar];
			uilBetVar.text = sBetVar + iTempBetVar;
		}
		
		/// <summary>
		/// 22.4 点击 Animal 引导按钮
		/// </summary>
		/// <param name="go">空</param>
		private void Func_ClickAnimalTip(GameObject go)
		{
			// The name past its first six characters must be the animal index, e.g. Animal3 gives
			// 3.
			int iIndex = Convert.ToInt32(go.name.Substring(6));
			Func_ClickAnimal(uibArrayVar[iIndex].gameObject);
		}
		/// <summary>
		/// Spawns a copy of the light point above slot index at x = 280 - 120 × index (index 2
		/// gives 40), y -268, and destroys the copy when its tween finishes.
		/// </summary>
		private void Func_AddLightPoint(int iIndex){
			GameObject goTemp = GameObject.Instantiate(goLightPoiontVar) as GameObject;
			goTemp.transform.parent = _view.transform.Find("effect");

			goTemp.transform.localScale = Vector3.one;
			goTemp.transform.localPosition = new Vector3((float)(280 - iIndex * 120), -268f, 0f);
			TweenPosition tTween = goTemp.GetComponent<TweenPosition>();
			tTween.from = new Vector3((float)(280 - iIndex * 120), -268f, 0f);
			EventDelegate.Add(tTween.onFinished, delegate() {
				UnityEngine.Object.Destroy(goTemp);
			});
			goTemp.SetActive(true);
		}
		/// <summary>
		/// ob must hold a boxed int, otherwise the cast throws.
		/// </summary>
		private void Func_DelLightPoint(object ob) {
			GameFacade.Instance.SendNotification ("LuckBoxMediatorupdateprogress local", (int)ob);
		}
		/// <summary>
		/// 22.5 点击 Animal 按钮
		/// </summary>
		/// <param name="go">空</param>
		private void Func_ClickAnimal(GameObject go)
		{
			// 当前下注个数  大于  最大可下注数
			if (iCurrentBetCountVar > iMaxBetCountVar)
			{
				// Every refusal here uses the same throttle: the warning shows only if at least 4
				// seconds have passed since the last one, and inside that window the click is
				// dropped without a message.
				if (Time.time - fWarningTimeVar >= 4)
				{
					fWarningTimeVar = Time.time;
				}
				else
				{
					return ;
				}
				
				GameFacade.Instance.SendNotification("deal auto tween alert", new GAAlertTweenInfo(GATextManager.Instance.GetByID("300014",UnitConvert.TransformTextUnit(jetonsetVar[5])), 2, MsgType.Nomal));
				return ;
			}
			
			// 剩余不够 当前下注 >
			if (iSurplusVar < jetonsetVar[1])
			{
				// A surplus below the minimum stake jetonsetVar[1] blocks every chip, even a
				// smaller one.
				if (Time.time - fWarningTimeVar >= 4)
				{
					fWarningTimeVar = Time.time;
				}
				else
				{
					return ;
				}
				
				GameFacade.Instance.SendNotification("deal auto tween alert", new GAAlertTweenInfo(GATextManager.Instance.GetByID("290009",UnitConvert.TransformTextUnit(jetonsetVar[1])), 2, MsgType.Nomal));
				GAAudioClipManager.Instance.PlaySoundStart(26401000);
				return ;
			}
			// 剩余不够 当前下注 <
			if (iSurplusVar < iTempBetVar)
			{
				if (Time.time - fWarningTimeVar >= 4)
				{
					fWarningTimeVar = Time.time;
				}
				else
				{
					return ;
				}

				GameFacade.Instance.SendNotification("deal auto tween alert", new GAAlertTweenInfo(GATextManager.Instance.GetByID("290009",UnitConvert.TransformTextUnit(jetonsetVar[1])), 2, MsgType.Nomal));
				GAAudioClipManager.Instance.PlaySoundStart(26401000);
				return ;
			}
			
			// 最大下注额
			if (iBetReadyVar >= jetonsetVar[2] || iBetReadyVar + iTempBetVar > jetonsetVar[2])
			{
				// Refuses when the staked total already reached jetonsetVar[2] or this chip would
				// pass it, e.g. limit 1000, staked 900, chip 200.
				if (Time.time - fWarningTimeVar >= 4)
				{
					fWarningTimeVar = Time.time;
				}
				else
				{
					return ;
				}

				GameFacade.Instance.SendNotification("deal auto tween alert", new GAAlertTweenInfo(GATextManager.Instance.GetByID("300010"), 2, MsgType.Nomal));
				GAAudioClipManager.Instance.PlaySoundStart(26401000);
				return ;
			}
			
			// Tip-overlay clicks arrive with the matching stake button as go, so both paths parse
			// the same name.
			int iIndex = Convert.ToInt32(go.name.Substring(6));
			
			// 下注 > 最大的时候 如果 这个位置没有值就不能下注
			if (iCurrentBetCountVar == iMaxBetCountVar && iArrayVar[iIndex] == 0)
			{
				// At the limit, more chips may go on animals already staked, but not on a new one.
				if (Time.time - fWarningTimeVar >= 4)
				{
					fWarningTimeVar = Time.time;
				}
				else
				{
					return ;
				}
				
				GameFacade.Instance.SendNotification("deal auto tween alert", new GAAlertTweenInfo(GATextManager.Instance.GetByID("300014",UnitConvert.TransformTextUnit(jetonsetVar[5])), 2, MsgType.Nomal));
				return ;
			}
			
			// 押注的点击事件
			if (iBetReadyVar == 0)
			{
				// The round's first chip sends progress 1; Func_ClickClean sends 0.
				GameFacade.Instance.SendNotification ("LuckBoxMediatorupdateprogress local", 1);
			}
			
			// 只有当不存在的时候有
			if (iArrayVar[iIndex] == 0)
			{
				// Only a slot's first chip counts toward the distinct-animal limit.
				iCurrentBetCountVar++;
			}
			
			//5.3.1处理下注
			iBetReadyVar = iBetReadyVar + iTempBetVar;
			// Example: gold 1000 and chip 100 placed twice on animal 2 give slot 2 = 200, total
			// 200 and surplus 800.
			iArrayVar[iIndex] = iArrayVar[iIndex] + iTempBetVar;
			uilArrayBetVar[iIndex].text = string.Empty + iArrayVar[iIndex];
			iSurplusVar = iGoldVar - iBetReadyVar;
			uilGoldVar.text = string.Empty + iSurplusVar;

			if (iBetReadyVar != 0 && !goStartNowVar.activeSelf)
			{
				goStartNowVar.SetActive(true);
			}
			
			GAAudioClipManager.Instance.PlaySoundStart(26402000);
			
			// 未下注的加遮罩
			if (iCurrentBetCountVar == iMaxBetCountVar)
			{
				// When the limit is hit, unstaked animals are masked; Func_ClickClean removes the
				// masks.
				Func_setBetAnimalCount(false);
			}
		}

		/// <summary>
		/// 22.6 点击 自动按钮
		/// </summary>
		/// <param name="go">空</param>
		private void Func_ClickAuto(GameObject go)
		{
			// A null go marks an internal toggle, such as Func_ClickClean turning auto off, and
			// plays no click sound.
			if (go != null)
			{
				GAAudioClipManager.Instance.PlaySoundStart(49000000);
			}
			
			isAutoVar = !isAutoVar;
			goAutoSignVar.SetActive(isAutoVar);
		}

		/// <summary>
		/// 22.7 点击 清理按钮
		/// </summary>
		/// <param name="go">空</param>
		private void Func_ClickClean(GameObject go)
		{
			if (go != null)
			{
				GAAudioClipManager.Instance.PlaySoundStart(49000000);
			}
			
			// Clears all stakes, the distinct count and the total, so the surplus returns to the
			// full balance; auto mode is also switched off, so clearing ends auto replay.
			for (int i = 0; i < 6; i++)
			{
				iArrayVar[i] = 0;
				uilArrayBetVar[i].text = string.Empty + iArrayVar[i];
			}
			iBetReadyVar = 0;
			iCurrentBetCountVar = 0;
			iSurplusVar = iGoldVar - iBetReadyVar;
			uilGoldVar.text = string.Empty + (iGoldVar - iBetReadyVar);
			
			if (iBetReadyVar == 0 && goStartNowVar.activeSelf)
			{
				goStartNowVar.SetActive(false);
			}

			if (isAutoVar)
			{
				Func_ClickAuto(null);
			}
			
			GameFacade.Instance.SendNotification ("LuckBoxMediatorupdateprogress local", 0);
			Func_setBetAnimalCount(true);
		}
		#endregion
		#region 4.二级菜单的按钮
		/// <summary>
		/// 40 二级菜单按钮 1
		/// </summary>
		/// <param name="go">空</param>
		private void Func_ClickOneButton(GameObject go)
		{
			// Confirm on the tip dialog clears the pause flag, leaves if the kick-out limit is
			// met, retries TableWin.SetReadyJeton after a stake error, and leaves after a data
			// error; a failed retry sets the data flag, so the last check leaves too.
			goSecondMenuVar.SetActive(false);

			GAAnimalRunProxy.bIsShowTip = false;
			if (iKickOutVar >= Convert.ToInt32(lConfigVar[3]))
			{
                Func_ClickExit(null);
			}

			if (bIsBetErrorVar)
			{
                if (GameClient.IsConnectionOk())
				{
					try
					{
						TableWin.SetReadyJeton();
						bIsBetErrorVar = false;
					}
					catch (SystemException e)
					{
						bIsDATAErrorVar = true;
						Func_ShowTip(GATextManager.Instance.GetByID("300012"), 1, GATextManager.Instance.GetByID("300013"), string.Empty);
					}
				}
				else
				{
					bIsDATAErrorVar = true;
					Func_ShowTip(GATextManager.Instance.GetByID("300012"), 1, GATextManager.Instance.GetByID("300013"), string.Empty);
				}
			}
			if (bIsDATAErrorVar)
			{
				Func_ClickExit(null);
				bIsDATAErrorVar = false;		
			}
		}
		/// <summary>
		/// 41 二级菜单按钮 2
		/// </summary>
		/// <param name="go">空</param>
		private void Func_ClickGreenButton(GameObject go)
		{
			// Both two-button choices only hide the dialog and leave bIsShowTip as it is.
			goSecondMenuVar.SetActive(false);
		}
		/// <summary>
		/// 42 二级菜单按钮 3
		/// </summary>
		/// <param name="go">空</param>
		private void Func_ClickRedButton(GameObject go)
		{
			goSecondMenuVar.SetActive(false);
		}
		/// <summary>
		/// 43 二级菜单按钮 4
		/// </summary>
		/// <param name="go">空</param>
		private void Func_ClickSecondMenuClose(GameObject go)
		{
			// Closing the dialog also leaves the game once the kick-out limit is met.
			goSecondMenuVar.SetActive(false);

			if (iKickOutVar >= Convert.ToInt32(lConfigVar[3]))
			{
				Func_ClickExit(null);
			}
		}
		#endregion
		#region 5.远程数据发送
		/// <summary>
		/// 50 服务器端命令 开始投注赛事
		/// </summary>
		/// <param name="sData">数据</param>
		public void Func_StartBet(string sData)
		{
			// Opens a betting round. The tutorial overlay shows until the stored flag is nonzero
			// and then closes itself after 4 seconds, and past the kick-out limit the round is not
			// set up at all.
			GAAnimalRunProxy.isGameAnimationPlay = true;
			//1.2第一次玩
			if (PlayerPrefs.HasKey("AnimalRun new player") && PlayerPrefs.GetInt("AnimalRun new player")!=0){
				_view.transform.Find("effect/tips").gameObject.SetActive(false);
			}else{
				_view.transform.Find("effect/tips").gameObject.SetActive(true);
				CoroutineManager.Instance.Play(4f, Func_CloseTeach);
			}
			
			if (iKickOutVar >= Convert.ToInt32(lConfigVar[3]))
			{
				return;
			}

			Func_Reset();
			Func_ReleaseUpdateEvent();

			int iStart;
			List<int> tArrayWinRecord = new List<int>();
			if (GameClient.IsConnectionOk())
			{
				try
				{
					tArrayWinRecord =  TableWin.GetGameReco();
				}
				catch (SystemException e)
				{
					bIsDATAErrorVar = true;
					Func_ShowTip(GATextManager.Instance.GetByID("300012"), 1, GATextManager.Instance.GetByID("300013"), string.Empty);
				}
			}
			else
			{
				bIsDATAErrorVar = true;
				Func_ShowTip(GATextManager.Instance.GetByID("300012"), 1, GATextManager.Instance.GetByID("300013"), string.Empty);
			}
			// The board shows the last ten winning animal indices: with 13 records iStart is 3 and
			// rounds 0–9 show records 3–12; with fewer than ten, the trailing rounds show no
			// animal.
			if (tArrayWinRecord != null && tArrayWinRecord.Count > 0)
			{
				iStart = 0;
				
				if (tArrayWinRecord.Count > 10)
				{
					iStart = tArrayWinRecord.Count - 10;
				}
				
				for (int i = 0; i < 10; i++)
				{
					for (int j = 0; j < 6; j++)
					{
						if (i + iStart < tArrayWinRecord.Count && j == tArrayWinRecord[iStart + i])
						{
							tRoundVar[i].Find("Panel/Animal" + j).gameObject.SetActive(true);
						}
						else
						{
							tRoundVar[i].Find("Panel/Animal" + j).gameObject.SetActive(false);
						}
					}
				}

			}
			// winboard_in plays at every round opening; Func_ClickStart plays winboard_out when
			// the race starts.
			aWinBoardVar.Play("winboard_in");

            // 获得数据
            if (sData.Substring(0, 1).Equals("D"))
            {
				// Two formats: a leading D means semicolon fields with the id after the D and the
				// frame in field 2, so D12;x;15 gives id 12 and frame 15; otherwise the fields are
				// comma-separated id,frame.
				string[] tTemp = sData.Split(';');
                iCurrentIDVar = Convert.ToInt32(tTemp[0].Substring(1));
				iFrameVar = Convert.ToInt32(tTemp[2]);
            }
            else
            {
				string[] tTemp = sData.Split(',');
                iCurrentIDVar = Convert.ToInt32(tTemp[0]);
				iFrameVar = Convert.ToInt32(tTemp[1]);
            }
			
			// In auto mode with stakes kept, the countdown is skipped and the round starts after 2
			// seconds.
			if (isAutoVar && iBetReadyVar != 0)
			{
				CoroutineManager.Instance.Play(2f, Func_Animationfinish);
			}
			else
			{
				// The frame value sets where the countdown begins, 0.05 of the clip per unit:
				// frame 15 starts at 0.25, frame 20 at the beginning and frame 0 at the end.
				aReadyToStartVar["ReadyToStart"].normalizedTime = ( 20 - iFrameVar) * 0.05f;
				if (isAutoVar && iBetReadyVar != 0)
				{
					aReadyToStartVar["ReadyToStart"].normalizedTime = 0.99f;
				}
				aReadyToStartVar.Play("ReadyToStart");
				
				GAAudioClipManager.Instance.PlayBKSoundStart(26200000,true);
			}
			
			GAAudioClipManager.Instance.PlaySoundStart(26407000);
		}
		/// <summary>
		/// 51 设置中奖的数修改，开始赛事
		/// </summary>
		/// <param name="sWinData">中奖的数据</param>
		public void Func_Start(string sWinData)
		{
			// isStartVar releases Func_WaitToStart, and fWaitTimeVar restarts so the ready image
			// holds for fWaitVar (1.5 s) before its exit animation.
			isStartVar = true;

			//赛事开始
			Main.updateEvent -= Func_WaitToStart;
			Main.updateEvent += Func_WaitToStart;
			
			fWaitTimeVar = 0;
			
			//拆分数据  nGameRoomid, winnerIndex, nBigWin, playerScorePror.m_score - playerScorePror.m_scorebet
			string[] tData = sWinData.Split(',');
			// Field 1, the winner index, must be 0–5 because it indexes every six-entry array; a
			// nonzero field 2 takes the big-win path and field 3 is the payout that all count-ups
			// aim at.
			iWinAnimalVar = Convert.ToInt32(tData[1]);
			
			iBigWinVar = Convert.ToInt32(tData[2]);
			iWinCountVar = Convert.ToInt32(tData[3]);
			
			// The winner index must be set before Func_SetData, since Func_GetNewArray reshapes
			// that animal's row.
			Func_SetData();
			goStartNowVar.SetActive(false);
		}

		/// <summary>
		/// 52 等待开始
		/// </summary>
		private void Func_WaitToStart()
		{
			// 判断二级菜单
			if (GAAnimalRunProxy.bIsShowTip)
			{
				return;
			}
			// 动画UI为空的情况
			if (_view == null)
			{
				return ;
			}

			// 游戏内容
			fWaitTimeVar += Time.deltaTime;
			// game_ready_out's finish leads through Func_ReadyFinish to the Start image and then
			// the race.
			if (isStartVar && fWaitTimeVar > fWaitVar)
			{
				goReadyVar.GetComponent<Animation>().Play("game_ready_out");
				Main.updateEvent -= Func_WaitToStart;
			}
		}
		#endregion
		#region 6.辅范
		/// <summary>
		/// 61 增加事件
		/// </summary>
		private void Func_CreateUpdateEvent()
		{
			// Subscription order is call order for a multicast delegate, so Func_CurrentState runs
			// first each frame and sets fCurrentFrameTimeVar before the movers use it.
			Main.updateEvent += Func_CurrentState;
			Main.updateEvent += Func_FloorMove;
			Main.updateEvent += Func_BackgroundMove;
			Main.updateEvent += Func_AnimalRun;
			Main.updateEvent += Func_LineMove;
		}
		/// <summary>
		/// 62 统计当前状态是否结束赛事
		/// </summary>
		private void Func_CurrentState()
		{
			// 判断二级菜单
			if (GAAnimalRunProxy.bIsShowTip)
			{
				return;				
			}

			// The race ends at 4000 units or 10 seconds; at the fixed 400 per second both limits
			// come together. The movers are then detached and the win effect is placed on the
			// winner, at its sprite x plus its parent's x and at the parent's height.
			if (fCurrentDistanceVar >= iMaxDistanceVar || fCurrentTimeVar >= iMaxTimeVar)
			{
                Func_ReleaseUpdateEvent();

                for (int i = 0; i < 6; i++)
                {
                    // Disabling the sprite animations freezes every animal on its current frame;
                    // Func_Reset enables them again.
                    lAnimalMoveVar[i].GetComponent<UISpriteAnimation>().enabled = false;
                }
				
				Vector3 tempWinAnimalPosition1 = lAnimalMoveVar[iWinAnimalVar].transform.localPosition;
				Vector3 tempWinAnimalPosition2 = lAnimalMoveVar[iWinAnimalVar].transform.parent.localPosition;

				tWinEffectVar.localPosition = new Vector3(tempWinAnimalPosition1.x + tempWinAnimalPosition2.x,tempWinAnimalPosition2.y,0);
				tWinEffectVar.gameObject.SetActive(true);

				GAAudioClipManager.Instance.PlaySoundStart(26405000);
				GAAudioClipManager.Instance.StopBKSound();
				
				return ;
			}
			fCurrentFrameTimeVar = (decimal)Time.deltaTime;
			// Distance grows by 400 × frame time, e.g. a 0.02 s frame adds 8 units; the decimal
			// cast keeps these sums in the same decimal arithmetic as the speed tables.
			fCurrentDistanceVar = fCurrentDistanceVar + fSpeedMainSVVar * fCurrentFrameTimeVar;
			fCurrentTimeVar = fCurrentTimeVar + fCurrentFrameTimeVar;
		}

        /// <summary>
        /// 63 再来一局 给的提醒 红色 绿色
        /// </summary>
        public void Func_RestartAction()
		{
			// 踢出系统
			if (iKickOutVar >= Convert.ToInt32(lConfigVar[3]))
			{
				// Past the kick-out limit the player leaves and a public alert is raised;
				// otherwise the stakes are readied for another round.
				Func_ClickExit(null);
				GameFacade.Instance.SendNotification("AlertMediatorshow_message_public",
				              	new AlertInfo(GATextManager.Instance.GetByID("260008"),
				              		GATextManager.Instance.GetByID("290010"),
				              		GATextManager.Instance.GetByID("290011"),
				              		true));
			}
			// 正常游戏
			else
			{
				GAAnimalRunProxy.isGameAnimationPlay = false;
                
                if (GameClient.IsConnectionOk())
				{
					try
					{
						TableWin.SetReadyJeton();
						bIsBetErrorVar = false;
					}
					catch (SystemException e)
					{
						bIsDATAErrorVar = true;
						Func_ShowTip(GATextManager.Instance.GetByID("300012"), 1, GATextManager.Instance.GetByID("300013"), string.Empty);
					}
				}
				else
				{
					bIsDATAErrorVar = true;
					Func_ShowTip(GATextManager.Instance.GetByID("300012"), 1, GATextManager.Instance.GetByID("300013"), string.Empty);
				}
			}
		}
		
        /// <summary>
        /// 64 再来一局 没有提醒 
        /// </summary>
		private void Func_Restart()
		{
			// Only sends the notification; the board itself is reset when Func_StartBet calls
			// Func_Reset.
			GameFacade.Instance.SendNotification("openluckybox",LuckyType.ToPlayEffect);
		}

        /// <summary>
        /// 65 重置数据
        /// </summary>
        private void Func_Reset()
        {
            // Returns the race view to its start: distances, timers, scroll layers and clip
            // offsets go to zero before the stakes are reconsidered.
            GAAnimalRunProxy.isGameWin = false;
            isStartVar = false;
            fCurrentDistanceVar = 0;
            fCurrentTimeVar = 0;
            fWaitTimeVar = 0;
            fWinDistanceVar = 0;
            dProtectDataVar = 0;
            uisvMainVar.transform.localPosition = Vector3.zero;
            // Going through Vector2.one first makes the final zero assignment always differ from
            // the value just set.
            uisvMainVar.GetComponent<UIPanel>().clipOffset = Vector2.one;
            uisvMainVar.GetComponent<UIPanel>().clipOffset = Vector2.zero;
            uisvTop0Var.transform.localPosition = Vector3.zero;
            uisvTop0Var.GetComponent<UIPanel>().clipOffset = Vector2.zero;
            uisvTop1Var.transform.localPosition = Vector3.zero;
            uisvTop1Var.GetComponent<UIPanel>().clipOffset = Vector2.zero;
            uisvTop2Var.transform.localPosition = Vector3.zero;
            uisvTop2Var.GetComponent<UIPanel>().clipOffset = Vector2.zero;
            tLineVar.localPosition = Vector3.zero;
            tNumberVar.localPosition = Vector3.zero;
            for (int i = 0; i < 6; i++)
            {
                // Each animal returns to x 0 and stands; its button panel goes back to render
                // queue 11 and its label panel to 18, undoing Func_WinEffectfinish.
                lAnimalMoveVar[i].transform.localPosition = Vector3.zero;
                lAnimalMoveVar[i].GetComponent<UISpriteAnimation>().enabled = true;
                lAnimalMoveVar[i].SetActive(false);
                lAnimalStandVar[i].SetActive(true);
				uisvMainVar.transform.parent.Find("Floor/Line/Number/" + (i + 1)).gameObject.SetActive(false);

				uibArrayVar[i].transform.Find("icon_effect").gameObject.SetActive(false);
				uibArrayVar[i].transform.Find("Panel").GetComponent<UIPanel>().renderQueue = UIPanel.RenderQueue.StartAt;
				uibArrayVar[i].transform.Find("Panel").GetComponent<UIPanel>().startingRenderQueue = 11;

				goArrayWinLabelPanelVar[i].GetComponent<UIPanel>().renderQueue = UIPanel.RenderQueue.StartAt;
				goArrayWinLabelPanelVar[i].GetComponent<UIPanel>().startingRenderQueue = 18;
				goArrayWinLabelPanelVar[i].SetActive(false);

				uilArrayBetVar[i].depth = 10;
				uibArrayVar[i].transform.Find("Avatar").gameObject.SetActive(false);
            }
            iRandomVar = 0;
            uilWinVar.text = string.Empty + iRandomVar;
            uilBigWinVar.text = string.Empty + iRandomVar;
            goShadowTopVar.SetActive(false);
			goShadowBottomVar.SetActive(false);
			
			// The balance is read again from the play site so the last payout is included.
			if (ts != null) {
				iGoldVar = ts.getCurMoney();
			}
			
			
			// Auto replay keeps last round's stakes only if the new balance covers both the
			// minimum stake and their total, e.g. stakes of 600 with a balance of 500 are cleared
			// with a warning.
			if (isAutoVar && iBetReadyVar != 0)
			{
				if (iGoldVar < jetonsetVar[1])
				{
					GameFacade.Instance.SendNotification("deal auto tween alert", new GAAlertTweenInfo(GATextManager.Instance.GetByID("290009",UnitConvert.TransformTextUnit(jetonsetVar[1])), 2, MsgType.Nomal));
					Func_ClickClean(null);
				}
				else
				{
					if (iGoldVar < iBetReadyVar)
					{
						GameFacade.Instance.SendNotification("deal auto tween alert", new GAAlertTweenInfo(GATextManager.Instance.GetByID("300005"), 2, MsgType.Nomal));
						Func_ClickClean(null);
					}
					else
					{
						// Sending 0 then 1 resets the progress display and marks the kept stakes
						// as placed.
						GameFacade.Instance.SendNotification("LuckBoxMediatorupdateprogress local", 0);
						GameFacade.Instance.SendNotification ("LuckBoxMediatorupdateprogress local", 1);
						goStartNowVar.SetActive(true);
					}
				}
				
			}
			else
			{
				Func_ClickClean(null);
			}
			
			// If the play site was never obtained, it is fetched here.
			if (ts == null) {
				if (GameClient.IsConnectionOk())
				{
					try
					{
						ts = RenvoVio.GameHall.GameClient.getMyPlaySite();
						iGoldVar = ts.getCurMoney();
					}
					catch (SystemException e)
					{
						bIsDATAErrorVar = true;
						Func_ShowTip(GATextManager.Instance.GetByID("300012"), 1, GATextManager.Instance.GetByID("300013"), string.Empty);
					}
				}
				else
				{
					bIsDATAErrorVar = true;
					Func_ShowTip(GATextManager.Instance.GetByID("300012"), 1, GATextManager.Instance.GetByID("300013"), string.Empty);
				}
			}

			// The surplus uses whatever stakes survived the auto check.
			iSurplusVar = iGoldVar - iBetReadyVar;
			uilGoldVar.text = string.Empty + iSurplusVar;
			iPangxieVar = ppProxyVar.MyInfo.PangXieVar;
			uilPangxieVar.text = string.Empty + iPangxieVar;
			
			goReadyVar.SetActive(false);
			goStartVar.SetActive(false);
			uilBigWinVar.transform.parent.gameObject.SetActive(false);
			goSmallCoinsVar.transform.parent.gameObject.SetActive(false);
			goBigCoinsVar.transform.parent.gameObject.SetActive(false);

        }
		/// <summary>
        /// 66 日期表动画的活动
		/// </summary>
		private void Func_LineMove()
		{
			// 判断二级菜单
			if (GAAnimalRunProxy.bIsShowTip)
			{
				return ;
			}

			// Waits, like the other scrolling layers, until the distance passes 568. The line
			// layer then moves at 400 per second and stops at x 3432, and since 568 + 3432 = 4000
			// it reaches that cap as the race ends, while the number layer has no cap.
			if (fCurrentDistanceVar < iCameraStartMovePointVar)
			{
				return ;
			}

			Vector3 vectorPosition = tLineVar.localPosition;
			decimal tempMoveDistance = fSpeedMainSVVar * fCurrentFrameTimeVar;
			vectorPosition.x = (float)((decimal)vectorPosition.x + tempMoveDistance);
			if (vectorPosition.x > 3432f)
			{
				vectorPosition.x = 3432f;
			}

			tLineVar.localPosition = new Vector3(vectorPosition.x, vectorPosition.y, vectorPosition.z);

			vectorPosition = tNumberVar.localPosition;
			tempMoveDistance = fSpeedMainSVVar * fCurrentFrameTimeVar;
			vectorPosition.x = (float)((decimal)vectorPosition.x + tempMoveDistance);
			tNumberVar.localPosition = new Vector3(vectorPosition.x, vectorPosition.y, vectorPosition.z);
		}
        /// <summary>
        /// 67 地板动画的活动
        /// </summary>
        private void Func_FloorMove()
        {
			// 判断二级菜单
			if (GAAnimalRunProxy.bIsShowTip)
			{
				return ;
			}

			if (fCurrentDistanceVar < iCameraStartMovePointVar)
            {
                return;
            }

            // The main view moves at the floor speed of 340, and its clip offset is set to minus
            // its position so the visible window stays put while the content shifts.
            Vector3 vectorPosition = uisvMainVar.transform.localPosition;
			decimal tempMoveDistance = fSpeedTopSV2Var * fCurrentFrameTimeVar;
			vectorPosition.x = (float)((decimal)vectorPosition.x + tempMoveDistance);

			uisvMainVar.transform.localPosition = new Vector3(vectorPosition.x, vectorPosition.y, vectorPosition.z);
			uisvMainVar.GetComponent<UIPanel>().clipOffset = new Vector2(-vectorPosition.x, 0);
        }
        /// <summary>
        /// 68 背景动画的活动
        /// </summary>
        private void Func_BackgroundMove()
        {
			// 判断二级菜单
			if (GAAnimalRunProxy.bIsShowTip)
			{
				return ;
			}

			if (fCurrentDistanceVar < iCameraStartMovePointVar)
            {
                return;
            }

            // Three layers at -87.5, 175 and 340 give the parallax; each one moves and
            // counter-offsets its clip like the floor.
            Vector3 vectorPosition = uisvTop0Var.transform.localPosition;
			decimal tempMoveDistance = fSpeedTopSV0Var * fCurrentFrameTimeVar;
			vectorPosition.x = (float)((decimal)vectorPosition.x + tempMoveDistance);

			uisvTop0Var.transform.localPosition = new Vector3(vectorPosition.x, vectorPosition.y, vectorPosition.z);
			uisvTop0Var.GetComponent<UIPanel>().clipOffset = new Vector2(-vectorPosition.x, 0);

            vectorPosition = uisvTop1Var.transform.localPosition;
			tempMoveDistance = fSpeedTopSV1Var * fCurrentFrameTimeVar;
			vectorPosition.x = (float)((decimal)vectorPosition.x + tempMoveDistance);

			uisvTop1Var.transform.localPosition = new Vector3(vectorPosition.x, vectorPosition.y, vectorPosition.z);
			uisvTop1Var.GetComponent<UIPanel>().clipOffset = new Vector2(-vectorPosition.x, 0);

            vectorPosition = uisvTop2Var.transform.localPosition;
			tempMoveDistance = fSpeedTopSV2Var * fCurrentFrameTimeVar;
			vectorPosition.x = (float)((decimal)vectorPosition.x + tempMoveDistance);

			uisvTop2Var.transform.localPosition = new Vector3(vectorPosition.x, vectorPosition.y, vectorPosition.z);
			uisvTop2Var.GetComponent<UIPanel>().clipOffset = new Vector2(-vectorPosition.x, 0);
        }
        /// <summary>
        /// 69 动物动画的活动
        /// </summary>
        private void Func_AnimalRun()
        {
			// 判断二级菜单
			if (GAAnimalRunProxy.bIsShowTip)
			{
				return ;
			}

			// 当前时间 大于 最大时间 就撤销
			if (fCurrentTimeVar >= iMaxTimeVar)
            {
                // Stopping at 10 seconds also keeps (int)fCurrentTimeVar within table columns 0–9.
                return;
            }

            Vector3 vectorPosition;
            decimal tempMoveDistance;
            // 没有到开始播放赛事
			if (fWinDistanceVar < iCameraStartMovePointVar)
			{
				//执行差分算法 ← ←
				for (int i = 0; i < 6; i++)
				{
					vectorPosition = lAnimalMoveVar[i].transform.localPosition;

					// The winner is pinned each frame to dProtectDataVar, its own last computed x,
					// so any other change to its position is overwritten.
					if (i == iWinAnimalVar && vectorPosition.x != (float)dProtectDataVar)
					{
						vectorPosition.x = (float)dProtectDataVar;
					}
					
					// Before the camera moves, each animal steps left by its speed for the current
					// whole second times frame time, e.g. 380 × 0.02 = 7.6 units.
					tempMoveDistance = fArrayDistanceVar[i, (int)fCurrentTimeVar] * fCurrentFrameTimeVar;
					vectorPosition.x = (float)((decimal)vectorPosition.x - tempMoveDistance);
					if (i == iWinAnimalVar)
					{
						dProtectDataVar = (decimal)vectorPosition.x;

						//主要 隐藏 卡顿抖动
						if (vectorPosition.x > 568)
						{
							// The winner's x is held at 568 or less, the same value at which the
							// camera starts.
							vectorPosition.x = 568;
							dProtectDataVar = 568;
						}
                        // fWinDistanceVar counts only the winner's travel and decides when this
                        // method switches to camera-relative movement.
                        fWinDistanceVar = fWinDistanceVar + tempMoveDistance;
					}
                    lAnimalMoveVar[i].transform.localPosition = new Vector3(vectorPosition.x, vectorPosition.y, vectorPosition.z);
                    // Sprite speed follows the frame table for the same second.
                    lAnimalMoveVar[i].GetComponent<UISpriteAnimation>().framesPerSecond = iArrayFrameVar[i, (int)fCurrentTimeVar];
                }
            }
            // 播放赛事
            else
            {
                for (int i = 0; i < 6; i++)
                {
                    vectorPosition = lAnimalMoveVar[i].transform.localPosition;
					
					if (i == iWinAnimalVar && vectorPosition.x != (float)dProtectDataVar)
					{
						vectorPosition.x = (float)dProtectDataVar;
					}
					
                    decimal tempCurrentDistace = fCurrentFrameTimeVar;
					
					// Once the camera runs, each step is the animal's speed minus the main 400, so
					// a 400 animal stands still on screen while one at 420 moves 20 units per
					// second one way and one at 380 moves the other way.
					tempMoveDistance = (fArrayDistanceVar[i, (int)fCurrentTimeVar] - fSpeedMainSVVar) * tempCurrentDistace;
					vectorPosition.x = (float)((decimal)vectorPosition.x - tempMoveDistance);
					if (i == iWinAnimalVar)
					{
						dProtectDataVar = (decimal)vectorPosition.x;
					}
                    lAnimalMoveVar[i].transform.localPosition = new Vector3(vectorPosition.x, vectorPosition.y, vectorPosition.z);
                    lAnimalMoveVar[i].GetComponent<UISpriteAnimation>().framesPerSecond = iArrayFrameVar[i, (int)fCurrentTimeVar];
                }
            }
        }
        /// <summary>
        /// 70 删除事件
        /// </summary>
        private void Func_ReleaseUpdateEvent()
        {
            // Removes the five race handlers; removing one that is not attached does nothing,
            // which lets Func_StartBet and Func_StartFinish call this before every start.
            Main.updateEvent -= Func_CurrentState;
            Main.updateEvent -= Func_FloorMove;
            Main.updateEvent -= Func_BackgroundMove;
            Main.updateEvent -= Func_AnimalRun;
            Main.updateEvent -= Func_LineMove;
        }
		#endregion
		public GameObject Func_SceneView
		{
			get
			{
				return _view;
			}
		}
		/// <summary>
		/// 70 显示提示语
		/// </summary>
		public void Func_ShowTips(int iMode)
		{
			string sText = "押注失败，数据异常请重试";
			
			// Modes 1–5 all resolve to the same text entry, and other modes keep the built-in
			// literal.
			switch (iMode) {
			case 1:
				sText = GATextManager.Instance.GetByID("300012");
				break;
			case 2:
				sText = GATextManager.Instance.GetByID("300012");
				break;
			case 3:
				sText = GATextManager.Instance.GetByID("300012");
				break;
			case 4:
				sText = GATextManager.Instance.GetByID("300012");
				break;
			case 5:
				sText = GATextManager.Instance.GetByID("300012");
				break;
			default:

				break;
			}
			
			// Setting the stake-error flag makes the dialog's confirm button call
			// TableWin.SetReadyJeton again.
			bIsBetErrorVar = true;
			// 做标示   UI显示错误
			Func_ShowTip(sText,1,GATextManager.Instance.GetByID("300013"),string.Empty);
		}
		/// <summary>
		/// 70 显示提示框
		/// </summary>
		/// <param name="sText">文本，</param>
		private void Func_ShowTip(string sText,int iMode, string uibText1, string uibText2)
		{
			// 1健文本
			uilTipTextVar.text = sText;
			// 1键按钮
			goOneButtonVar.transform.Find("Button/Label").GetComponent<UILabel>().text = uibText1;
			goOneButtonVar.SetActive(true);
			// 2键按钮
			goTwoButtonVar.SetActive(false);
			// Mode 2 switches to the two-button layout, with uibText1 on the green button and
			// uibText2 on the red one; every other mode shows the single button.
			if (iMode == 2)
			{
				// 2键按钮
				goTwoButtonVar.transform.Find("Button/Label").GetComponent<UILabel>().text = uibText1;
				// 2键按钮
				goTwoButtonVar.transform.Find("RedButton/Label").GetComponent<UILabel>().text = uibText2;
					goOneButtonVar.SetActive(false);
				goTwoButtonVar.SetActive(true);
			}

            goSignVar.SetActive(true);
			goSecondMenuVar.SetActive(true);
			
			// Setting this flag pauses all per-frame handlers until a dialog button clears it.
			GAAnimalRunProxy.bIsShowTip = true;
		}
		
		/// <summary>
		/// 删除视图的，覆盖基类
		/// </summary>
		public override void Func_Destroy()
		{
			// Base cleanup runs first, then the five race handlers are detached so they stop
			// running for a destroyed view.
			base.Func_Destroy();
			
			Func_ReleaseUpdateEvent();
		}

		#region 基类调用

		/// <summary>
		/// These give outside callers direct access to the base init and destroy, without this
		/// class's additions.
		/// </summary>
		public void Func_InitView_Base_0()
		{
			base.Func_InitView();
		}
		public void Func_Destroy_Base_0()
		{
			base.Func_Destroy();
		}
		#endregion
	}
}
