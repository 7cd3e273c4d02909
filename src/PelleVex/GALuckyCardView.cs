/*
 * Runs a lucky-card draw screen. Func_InitView caches the child objects and turns every lantern
 * off. Func_initData then turns the server items into "type_value" strings, builds ten card
 * wrappers and polls Main.updateEvent until ClientMessageEvent.InitComplete is set. After that, a
 * 6-second countdown turns the cards face down and shuffles them, and a 10-second countdown waits
 * for the player to pick one; if time runs out, a random card is picked. One per-frame countdown
 * handler drives both phases by running whatever action onTimeFinishCallBackVar holds, and
 * _hasClicked lets only one pick through.
 */
using RenvoVio;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PelleVex
{
	public class GALuckyCardView : GAViewBase
	{
		/// <summary>
		/// Set by the first Func_cardOnClick, whether the player or the timeout made the pick, so
		/// later clicks return at once; Func_InitView resets it to false.
		/// </summary>
		private bool _hasClicked { get; set; }
        /// <summary>
        /// 左右各十个小灯笼
        /// </summary>
        public GameObject[] lanternArrVar;
        public float frequencyVar = 0.4f;
        /// <summary>
        /// 0-9扑克牌时间组
        /// </summary>
        public GALuckyCardEvent[] cardEventArrVar;
        private GameObject msgTexture;
        private GameObject timeLabel;
        public GameObject alertResultRootVar;
        private GameObject jiangpinVar;
        private GameObject beanVar;
        private GameObject crabVar;
        private GameObject phoneFeesVar;
        public GameObject alertResultOthersVar;
        private GameObject closeBtnVar;
        private GameObject gotoGetAwardBtnVar;
        /// <summary>
        /// Action run once when the countdown drops below zero, then set to null; each phase
        /// assigns its own action before starting the countdown.
        /// </summary>
        private Action onTimeFinishCallBackVar;
        private Action onAlertMediatorFinishVar;
        //翻完的卡牌数量，当全部翻完后才能让玩家点击一张卡牌
        public int readyCardCountVar;
        public Action<GameObject> closeViewVar; 
        //奖品列表，默认为10个
        public string[] itemStrArrVar = new string[]
        {
            "kuailedou_2000", "kuailedou_10000", "kuailedou_20000", "pangxie_5","pangxie_10","pangxie_30","pangxie_50","huafei_10","huafei_50","huafei_100"
        };
        //选中的那个奖品
        public string itemStrSelectedVar = "pangxie_30";
        /// <summary>
        /// MonoBehaviour added to _view; it hosts the coroutines stopped in
        /// Func_RemoveAllUpdateEventAndCoroutine, the lantern flashing and the turning of the other
        /// cards.
        /// </summary>
        private LuckyCardScript luckyCardScriptVar;
        /// <summary>
        /// Each of the ten cards calls the shared shuffle-sound hooks, and these flags make each of
        /// the two sounds play once per view instance.
        /// </summary>
        private bool hasPlayedShuffleSound1 = false;
        private bool hasPlayedShuffleSound2 = false;
        /// <summary>
        /// Seconds left on the countdown, set by startTimeCountDown and reduced by Time.deltaTime
        /// every frame.
        /// </summary>
        private float expectTime = 10f;
        /// <summary>
        /// Last value shown on the label; it starts at 0, so the first change on a countdown of sec
        /// seconds shows sec - 1.
        /// </summary>
        private int currsecond; //floor计算的实际值
        private int persecone;

        public GALuckyCardView(UIAsset asset)
            : base(asset)
        {
        }
        #region Func
        /// <summary>
        /// Every Find(...).gameObject below assumes the path exists; a missing child gives null and
        /// the .gameObject access throws, so the prefab hierarchy must match these paths.
        /// </summary>
        protected override void Func_InitView()
        {
			base.Func_InitView();
            
            // The script is only added when _view has none, so repeated initialisation does not
            // stack components.
            if(_view.GetComponent<LuckyCardScript>() == null)
            {
                luckyCardScriptVar = _view.AddComponent<LuckyCardScript>();
                luckyCardScriptVar.Set(this);
            }
            msgTexture = _view.transform.Find("msg/msgTexture").gameObject;
            msgTexture.SetActive(false);
            timeLabel = _view.transform.Find("msg/timer").gameObject;
            timeLabel.SetActive(false);
            alertResultRootVar = _view.transform.Find("alertResultRoot").gameObject;
            alertResultRootVar.SetActive(false);
            jiangpinVar = alertResultRootVar.transform.Find("jiangpin").gameObject;
            jiangpinVar.SetActive(true);
            beanVar = alertResultRootVar.transform.Find("jiangpin/iconbk/item/kuailedou").gameObject;
            beanVar.SetActive(false);
            crabVar = alertResultRootVar.transform.Find("jiangpin/iconbk/item/pangxie").gameObject;
            crabVar.SetActive(false);
            phoneFeesVar = alertResultRootVar.transform.Find("jiangpin/iconbk/item/huafei").gameObject;
            phoneFeesVar.SetActive(false);
            alertResultOthersVar = alertResultRootVar.transform.Find("others").gameObject;
            alertResultOthersVar.SetActive(false);
            closeBtnVar = alertResultRootVar.transform.Find("others/CloseBtn").gameObject;
            closeBtnVar.SetActive(false);
            gotoGetAwardBtnVar = alertResultRootVar.transform.Find("others/gotoGetAwardBtn").gameObject;
            gotoGetAwardBtnVar.SetActive(true);
            // The close button is wired through UIEventListener and the award button through
            // EffectButtonEvent; both close the view through closeViewVar and swap the sounds.
            UIEventListener.Get(closeBtnVar).onClick = Func_onCloseBtnClick;
			EffectButtonEvent.SetButtonCallBack(gotoGetAwardBtnVar, true, Func_onGotoGetAwardBtnClick);

            //灯笼赋值和初始化灭掉所有灯笼
            lanternArrVar = new GameObject[20];
            GameObject lanternRootVar = _view.transform.Find("lanternRoot").gameObject;
            for (int i = 0; i < 10; i++)
            {
                lanternArrVar[i] = lanternRootVar.transform.Find("left/lantern" + i).gameObject;
                lanternArrVar[i + 10] = lanternRootVar.transform.Find("right/lantern" + i).gameObject;
                lanternSetOff(lanternArrVar[i]);
                lanternSetOff(lanternArrVar[i + 10]);
            }
            // The textures are set on the card template, so every clone made in
            // Func_initCardEventArr inherits them; this has to run before that cloning.
            _view.transform.Find("cardRoot/item/card/item/pangxie/icon0").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_05");
            _view.transform.Find("cardRoot/item/card/item/pangxie/icon1").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_06");
            _view.transform.Find("cardRoot/item/card/item/pangxie/icon2").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_07");
            //alert弹窗上使用的的图标设置单独设置
            _view.transform.Find("alertResultRoot/jiangpin/iconbk/item/pangxie/icon0").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_05");
            _view.transform.Find("alertResultRoot/jiangpin/iconbk/item/pangxie/icon1").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_06");
            _view.transform.Find("alertResultRoot/jiangpin/iconbk/item/pangxie/icon2").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_07");
            //进入锁定状态
            GAUIMask.InstanceVar.Func_Lock("LuckyCardMediator", 29);
            _hasClicked = false;
        }
			
	    //初始化数据
	    public void Func_initData(List<RenvoVio.BaseCom.LuckCardItem> luckcardList, RenvoVio.BaseCom.LuckCardItem itemSelected, Action callBack)
        {
            onAlertMediatorFinishVar = callBack;
            //获取十张卡牌的奖品
            List<string> itemList = new List<string>();
            foreach(var item in luckcardList)
            {
                string analyseItem = Func_analyseAwardStr(item);
                itemList.Add(analyseItem);
            }
            itemStrArrVar = itemList.ToArray();
            //获取被选中卡牌的奖品
            itemStrSelectedVar = Func_analyseAwardStr(itemSelected);
            setAwardUI(getAwardInfo(itemStrSelectedVar));
            //初始化十张卡牌的信息
            Func_initCardEventArr();
            //检测游戏大厅是否显示完成
            Main.updateEvent -= Func_checkIsGameHallInitComplete;
            Main.updateEvent += Func_checkIsGameHallInitComplete;
        }
        /// <summary>
        /// Polled every frame; once the hall reports InitComplete it starts the draw and
        /// unsubscribes itself, so the start runs once per subscription.
        /// </summary>
        private void Func_checkIsGameHallInitComplete()
        {
            if(ClientMessageEvent.InitComplete)
            {
                Func_LuckyCardStart();
                Main.updateEvent -= Func_checkIsGameHallInitComplete;
            }
        }
        /// <summary>
        /// Maps item_type to a prefix: 0 → huafei, 1 → kuailedou, 2 → pangxie. Type 3 always yields
        /// "kuailedou_0" whatever its value. Any other type returns an empty string, which has no
        /// second part for getAwardInfo to read. Example: type 2 with value 30 gives "pangxie_30".
        /// </summary>
        private string Func_analyseAwardStr(LuckCardItem item)
        {
            string result = string.Empty;
            switch (item.item_type)
            {
                case 0:
                    result = "huafei_" + item.item_value.ToString();
                    break;
                case 1:
                    result = "kuailedou_" + item.item_value.ToString();
                    break;
                case 2:
                    result = "pangxie_" + item.item_value.ToString();
                    break;
                case 3:
                    result = "kuailedou_" + 0;
                    break;
            }
            return result;
        }
        /// <summary>
        /// Clones the hidden template under each cardRoot/cardN slot. Card i shows the prize
        /// itemStrArrVar[i] until a pick replaces it.
        /// </summary>
        private void Func_initCardEventArr()
        {
            cardEventArrVar = new GALuckyCardEvent[10];
            GameObject cardPrefab = _view.transform.Find("cardRoot/item/card").gameObject;
            cardPrefab.SetActive(false);
            for (int i = 0; i < 10; i++)
            {
                GameObject parent = _view.transform.Find("cardRoot/card" + i.ToString()).gameObject;
                // The clone is named cardN because Func_cardOnClick finds the clicked wrapper by
                // comparing names.
                GameObject cardInstance = NGUITools.AddChild(parent, cardPrefab);
                cardInstance.name = "card" + i.ToString();
                cardInstance.SetActive(true);
                cardInstance.AddComponent<UIEventListener>();
                UIEventListener.Get(cardInstance).onClick = Func_cardOnClick;

                cardEventArrVar[i] = new GALuckyCardEvent(cardInstance);
                // Stores the negated slot position, so a slot at (120, -80, 0) gives (-120, 80,
                // 0). Func_cardOnClick negates it again to get back the slot position for the
                // result tween.
                cardEventArrVar[i].shufflePositionVar = -1f * parent.transform.localPosition;
                cardEventArrVar[i].SetAwardUI(getAwardInfo(itemStrArrVar[i]));
                cardEventArrVar[i].EnableAward();
            }
        }
        /// <summary>
        /// A null sender skips closeViewVar; otherwise the caller must have set closeViewVar before
        /// the click. Both buttons stop the same sound and restart the background sound.
        /// </summary>
        private void Func_onCloseBtnClick(GameObject go)
        {
            if (go != null)
            {
                closeViewVar(go);
            }

            GAAudioClipManager.Instance.StopSound(49000202);
            GAAudioClipManager.Instance.PlayBKSoundStart(49000001);
        }
		private void Func_onGotoGetAwardBtnClick(GameObject go)
		{
            if (go != null)
            {
                closeViewVar(go);
            }

			// The finish handler is removed before it is added, so repeated clicks leave one
			// subscription; then "opengetaward" is sent through the facade.
			GAAwardMediator galmediator;
			galmediator = GameFacade.Instance.RetrieveMediator("AwardMediator") as GAAwardMediator;
			galmediator.finish -= Func_DealCallBack;
			galmediator.finish += Func_DealCallBack;
			GameFacade.Instance.SendNotification("opengetaward");

            GAAudioClipManager.Instance.StopSound(49000202);
            GAAudioClipManager.Instance.PlayBKSoundStart(49000001);
        }
		/// <summary>
		/// The flag is ignored; any finish becomes the "AlertMediatordealfinishcallback"
		/// notification.
		/// </summary>
		private void Func_DealCallBack(bool flag)
        {
            GameFacade.Instance.SendNotification("AlertMediatordealfinishcallback");
        }
        /// <summary>
        /// Removes the countdown handler and stops every coroutine on the host script, which
        /// includes the lantern and card-turning work started through luckyCardScriptVar.
        /// </summary>
        public void Func_RemoveAllUpdateEventAndCoroutine()
        {
            Main.updateEvent -= timeCountDown;
            luckyCardScriptVar.StopAllCoroutines();
        }
        /// <summary>
        /// Phase one: both delegates go into one multicast action, so when the 6-second countdown
        /// ends the awards are shown and the countdown is stopped; timeCountDown then clears the
        /// action.
        /// </summary>
        public void Func_LuckyCardStart()
        {
            onTimeFinishCallBackVar = Func_showAwardsAtFirst;
            onTimeFinishCallBackVar += stopTimeCountDown;
            startTimeCountDown(6);
        }
        /// <summary>
        /// Chains every card the same way: TurnBack, then Shuffle when the turn finishes, then
        /// Func_clickRandomCardAfterTenSec when the shuffle finishes. The shared sound hooks turn
        /// ten card callbacks into one sound per stage.
        /// </summary>
        private void Func_showAwardsAtFirst()
        {
            LanternFlash();
            foreach(var cardEvent in cardEventArrVar)
            {
                cardEvent.playShuffleSound1Var = () =>
                {
                    if (!hasPlayedShuffleSound1)
                    {
                        GAAudioClipManager.Instance.PlaySoundStart(49000204);
                        hasPlayedShuffleSound1 = true;
                    }
                };
                cardEvent.playShuffleSound2Var = () =>
                {
                    if (!hasPlayedShuffleSound2)
                    {
                        GAAudioClipManager.Instance.PlaySoundStart(49000204);
                        hasPlayedShuffleSound2 = true;
                    }
                };
                cardEvent.SetCallBackOnTurnFinish(cardEvent.Shuffle);
                cardEvent.SetCallBackOnShuffleFinish(Func_clickRandomCardAfterTenSec);
                cardEvent.TurnBack();
            }
            GAAudioClipManager.Instance.PlaySoundStart(49000205);
        }
        /// <summary>
        /// Only the tenth shuffle-finish starts phase two. That phase does not add
        /// stopTimeCountDown, because Func_cardOnClick stops the countdown itself, and a random
        /// pick when time runs out goes through that method too.
        /// </summary>
        private void Func_clickRandomCardAfterTenSec()
        {
            readyCardCountVar++;
            if (readyCardCountVar == cardEventArrVar.Length)
            {
                msgTexture.SetActive(true);
                onTimeFinishCallBackVar = Func_clickRandomCard;
                startTimeCountDown(10);
                readyCardCountVar = 0;
            }
        }
        private void Func_clickRandomCard()
        {
            // Range with int arguments excludes the upper bound, so the index falls in 0..9.
            int randomInt = UnityEngine.Random.Range(0, cardEventArrVar.Length);
            Func_cardOnClick(cardEventArrVar[randomInt].cardVar);
        }
        /// <summary>
        /// The clicked card's turn-finish action is replaced so that the other cards turn over
        /// next. It gets the selected prize, and the jiangpin tween starts from its slot position.
        /// For the clicked card, the isSelected check runs after onClick in the same pass. Every
        /// card loses its collider and stops moving, so no further input reaches them.
        /// </summary>
        private void Func_cardOnClick(GameObject card)
        {
            if(_hasClicked)
            {
                return;
            }

            _hasClicked = true;
            GAAudioClipManager.Instance.PlaySoundStart(49000200);
            GAAudioClipManager.Instance.PlaySoundStart(49000201);

            stopTimeCountDown();
            msgTexture.SetActive(false);
            foreach (var cardEvent in cardEventArrVar)
            {
                if (cardEvent.cardVar.name == card.name)
                {
                    cardEvent.SetCallBackOnTurnFinish(Func_turnFrontOtherCards);
                    cardEvent.SetAwardUI(getAwardInfo(itemStrSelectedVar));
                    cardEvent.onClick();
                    jiangpinVar.GetComponent<TweenPosition>().from = -1f * cardEvent.shufflePositionVar;
                }
                if (!cardEvent.isSelected)
                {
                    cardEvent.DisableCommonEffect();
                }
                cardEvent.DisableBoxCollider();
                cardEvent.StopMove();
            }
        }
        private void Func_turnFrontOtherCards()
        {
            luckyCardScriptVar.TurnFrontOtherCards();
        }

        /// <summary>
        /// Resets all counter state and subscribes again after removing, so restarting a running
        /// countdown leaves one handler.
        /// </summary>
        private void startTimeCountDown(int sec)
        {
            timeLabel.SetActive(true);

            expectTime = sec;
            currsecond = 0;
            persecone = 0;

            Main.updateEvent -= timeCountDown;
            Main.updateEvent += timeCountDown;
        }
        private void stopTimeCountDown()
        {
            timeLabel.SetActive(false);
            Main.updateEvent -= timeCountDown;
        }
        /// <summary>
        /// Trace for 6 seconds: the first frame leaves about 5.98, whose floor 5 differs from 0, so
        /// "5" is shown and a tick plays. The same happens at each whole second down to 0. When
        /// expectTime falls below zero the floor is -1: the label is set to it, and the finish
        /// action runs once and is then set to null.
        /// </summary>
        private void timeCountDown()
        {
            expectTime -= Time.deltaTime;
            currsecond = Mathf.FloorToInt(expectTime);
            UILabel label = null;
            // If the label object is gone, the handler unsubscribes itself instead of touching it.
            if (timeLabel == null)
            {
                Main.updateEvent -= timeCountDown;

                return;
            }
            else
            {
                label = timeLabel.GetComponent<UILabel>();
            }
            if (currsecond != persecone)
            {
                label.text = currsecond.ToString();
                persecone = currsecond;
                // Ticks play only for values of 0 and above, so the -1 step runs the finish action
                // without a tick.
                if(persecone >= 0)
                {
                    GAAudioClipManager.Instance.SetSoundVal(1);
                    GAAudioClipManager.Instance.PlaySoundStart(49000206);
                }
            }

            if (persecone < 0)
            {
                if(onTimeFinishCallBackVar != null)
                {
                    onTimeFinishCallBackVar();
                    onTimeFinishCallBackVar = null;
                }
            }
        }
        /// <summary>
        /// Splits on '_': "pangxie_30" gives Crab with a count of 30. An unknown prefix keeps the
        /// Bean default, and the second part must be an integer or Convert.ToInt32 throws.
        /// </summary>
        private GALuckyCardAwardInfo getAwardInfo(string awardStr)
        {
            GAAwardType type = GAAwardType.Bean;
            int count = 0;
            string[] temp = awardStr.Split('_');
            switch(temp[0])
            {
                case "kuailedou":
                    type = GAAwardType.Bean;
                    break;
                case "pangxie":
                    type = GAAwardType.Crab;
                    break;
                case "huafei":
                    type = GAAwardType.PhoneFees;
                    break;
            }
            count = Convert.ToInt32(temp[1]);
            GALuckyCardAwardInfo info = new GALuckyCardAwardInfo(type, count);
            return info;
        }
        /// <summary>
        /// Shows exactly one of the three prize groups on the result, then fills it from the level
        /// and count.
        /// </summary>
        private void setAwardUI(GALuckyCardAwardInfo awardInfo)
        {
            switch (awardInfo.typeVar)
            {
                case GAAwardType.Bean:
                    beanVar.SetActive(true);
                    crabVar.SetActive(false);
                    phoneFeesVar.SetActive(false);
                    setBean(awardInfo);
                    break;
                case GAAwardType.Crab:
                    beanVar.SetActive(false);
                    crabVar.SetActive(true);
                    phoneFeesVar.SetActive(false);
                    setCrab(awardInfo);
                    break;
                case GAAwardType.PhoneFees:
                    beanVar.SetActive(false);
                    crabVar.SetActive(false);
                    phoneFeesVar.SetActive(true);
                    setPhoneFees(awardInfo);
                    break;
            }
        }
        /// <summary>
        /// The level picks one of three icons; Null leaves the icons as they were. The label is
        /// always rewritten with the count.
        /// </summary>
        private void setBean(GALuckyCardAwardInfo awardInfo)
        {
            switch (awardInfo.levelVar)
            {
                case AwardCountLevel.Null:
                    break;
                case AwardCountLevel.Level1:
                    beanVar.transform.Find("icon0").gameObject.SetActive(true);
                    beanVar.transform.Find("icon1").gameObject.SetActive(false);
                    beanVar.transform.Find("icon2").gameObject.SetActive(false);
                    break;
                case AwardCountLevel.Level2:
                    beanVar.transform.Find("icon0").gameObject.SetActive(false);
                    beanVar.transform.Find("icon1").gameObject.SetActive(true);
                    beanVar.transform.Find("icon2").gameObject.SetActive(false);
                    break;
                case AwardCountLevel.Level3:
                    beanVar.transform.Find("icon0").gameObject.SetActive(false);
                    beanVar.transform.Find("icon1").gameObject.SetActive(false);
                    beanVar.transform.Find("icon2").gameObject.SetActive(true);
                    break;
            }
            beanVar.transform.Find("Label").gameObject.GetComponent<UILabel>().text = awardInfo.countVar.ToString() + "快乐豆";
        }
        private void setCrab(GALuckyCardAwardInfo awardInfo)
        {
            switch (awardInfo.levelVar)
            {
                case AwardCountLevel.Null:
                    break;
                case AwardCountLevel.Level1:
                    crabVar.transform.Find("icon0").gameObject.SetActive(true);
                    crabVar.transform.Find("icon1").gameObject.SetActive(false);
                    crabVar.transform.Find("icon2").gameObject.SetActive(false);
                    break;
                case AwardCountLevel.Level2:
                    crabVar.transform.Find("icon0").gameObject.SetActive(false);
                    crabVar.transform.Find("icon1").gameObject.SetActive(true);
                    crabVar.transform.Find("icon2").gameObject.SetActive(false);
                    break;
                case AwardCountLevel.Level3:
                    crabVar.transform.Find("icon0").gameObject.SetActive(false);
                    crabVar.transform.Find("icon1").gameObject.SetActive(false);
                    crabVar.transform.Find("icon2").gameObject.SetActive(true);
                    break;
            }
            // The unit text comes from GATextManager by id rather than a literal.
            crabVar.transform.Find("Label").gameObject.GetComponent<UILabel>().text = awardInfo.countVar.ToString() + GATextManager.Instance.GetByID("260009");
        }
        /// <summary>
        /// Phone fees have only two icons; a level not listed here, Level3 included, leaves them
        /// unchanged while the label still updates.
        /// </summary>
        private void setPhoneFees(GALuckyCardAwardInfo awardInfo)
        {
            switch (awardInfo.levelVar)
            {
                case AwardCountLevel.Null:
                    break;
                case AwardCountLevel.Level1:
                    phoneFeesVar.transform.Find("icon0").gameObject.SetActive(true);
                    phoneFeesVar.transform.Find("icon1").gameObject.SetActive(false);
                    break;
                case AwardCountLevel.Level2:
                    phoneFeesVar.transform.Find("icon0").gameObject.SetActive(false);
                    phoneFeesVar.transform.Find("icon1").gameObject.SetActive(true);
                    break;
            }
            phoneFeesVar.transform.Find("Label").gameObject.GetComponent<UILabel>().text = awardInfo.countVar.ToString() + "元 话费";
        }
        public void LanternFlash()
        {
            luckyCardScriptVar.LanternFlash();
        }
        /// <summary>
        /// Shows the "off" child and hides "on"; it does nothing when _view is null.
        /// </summary>
        private void lanternSetOff(GameObject lantern)
        {
            if (_view != null)
            {
                lantern.transform.Find("off").gameObject.SetActive(true);
                lantern.transform.Find("on").gameObject.SetActive(false);
            }
        }
		/// <summary>
		/// The int argument converts implicitly to the float field.
		/// </summary>
		public void ShowA(int a)
        {
            frequencyVar = a;
		}
        #endregion
    }
}
