/*
 * Fills and runs the end-of-hand settlement screen for this mahjong variant. It has a fan panel
 * that lists scoring patterns and the winner's tiles, a score panel with one row per seat, and
 * optional share panels. Func_InitView must run first: it caches the proxies and looks up the
 * nodes, buttons and animation hooks that the other methods read through inherited fields.
 * Func_ShowUI then chooses a path from the hand's winner and loser seats and calls Func_InitFans,
 * Func_InitCards and Func_InitScore in turn; Func_InitFans may go on to build a share panel. The
 * reveal is paced by animation callbacks wired in InitAnimationEvent and Func_InitFans, and
 * FinishKouCard and the Func_Finish override handle the HuKouCards display.
 */
using System;
using System.Collections.Generic;
using PelleVex;
using Common;
using RenvoVio.BaseCom;
using UnityEngine;

namespace CalneLor
{
    /// <summary>
    /// Works through fields and helpers of GASettlementBaseView (panels, proxies, gRoom, next,
    /// Func_ShowEnd and others) and overrides the steps that differ for this variant.
    /// </summary>
    public class YanShanSettlementView : GASettlementBaseView
    {
        /// <summary>
        /// Fetched under the same "MahjongGameProxy" key as gProxy but cast to YanShanMajongProxy,
        /// so it is null when the registered proxy is of another type; it supplies the Fans count,
        /// sifuLaoData, HuKouCards and KouCardSgCoLor.
        /// </summary>
        protected YanShanMajongProxy _yanShanProxy;


        public YanShanSettlementView(Transform root) : base(root)
        {
        }

        /// <summary>
        ///     1.算番数和是否达到分享条件
        ///     2.刷新分数
        ///     3.刷新番数
        ///     4.发牌
        /// </summary>
        public override void Func_ShowUI()
        {
            // The give-up button starts off on every settlement shown through this method.
            Func_SetGiveUpButtonState(false);

            // Every sub-panel is hidden first, so each branch below only switches on what it needs
            // and nothing from the previous hand stays visible.
            _panelfan.gameObject.SetActive(false);
            _panelfen.gameObject.SetActive(false);
            _panelNormal.gameObject.SetActive(false);
            _panelShare.gameObject.SetActive(false);
            _panelLiu.gameObject.SetActive(false);
            _panelCard.gameObject.SetActive(false);
            _view.SetActive(true);
            // Without initialized hand data no settlement content is built and Func_ShowEnd takes
            // over.
            if (!gProxy.CurInfo.IsInit)
            {
                Func_ShowEnd();
                return;
            }
            // Both seats at -1 is the drawn-hand case: only the score panel is prepared, with no
            // fans or tiles, and Func_WaitForEffect moves the flow on.
            if(gProxy.CurInfo.WinSite == -1 && gProxy.CurInfo.LoseSite == -1)
            {

                Func_ToggleFenBg(false);
                Func_InitScore();
                _panelfan.gameObject.SetActive(false);
                _panelCard.gameObject.SetActive(false);
                Func_WaitForEffect();
                return;
            }
            // Both captions live on the fan panel. The win caption written here is the discard-win
            // wording and is overwritten below for a self-drawn win.
            var labelWin = _panelfan.Find("Label_win").GetComponent<UILabel>();
            if (gProxy.CurInfo.WinSite != -1)
            {
                //赢家
                GAPlayerSite winSite = (GAPlayerSite)gProxy.CurInfo.WinSite;
                string winName = gProxy.Players[winSite].username;

                labelWin.text = "胡牌者：" + winName;
            }
            var labelLose = _panelfan.Find("Label_lose").GetComponent<UILabel>();
            // A loser seat means the winning tile came from that player, so the loser's name goes
            // on the second caption.
            if (gProxy.CurInfo.LoseSite != -1)
            {
                //输家
                GAPlayerSite loseSite = (GAPlayerSite)gProxy.CurInfo.LoseSite;
                string loseName = gProxy.Players[loseSite].username;
                labelLose.text = "放炮者：" + loseName;
            }
            else
            {
                // A winner with no loser is a self-drawn win: the loser caption is cleared and the
                // win caption switches to the self-draw wording.
                labelLose.text = string.Empty;
                GAPlayerSite winSite = (GAPlayerSite)gProxy.CurInfo.WinSite;
                string winName = gProxy.Players[winSite].username;

                labelWin.text = "自摸者：" + winName;
            }
            // Fans come before cards: Func_InitFans resets the fan panel and hides the tile panel,
            // and Func_InitCards then fills the tiles while they stay hidden. Func_InitFans also
            // sets _allFan and gRoom, which the share panels read.
            Func_InitFans();
            Func_InitCards();
            MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.SettlementTitleCardShape);
            Func_InitScore();
            // Only the fan panel is switched on here. The score panel, already filled by
            // Func_InitScore, and its friend-room container stay hidden.
            _panelfan.gameObject.SetActive(true);
            _panelfen.gameObject.SetActive(false);
            _panelfen.Find("Container_friend").gameObject.SetActive(false);
        }

        public override void Func_InitView()
        {
            // _yanShanProxy and gProxy come from the same key. Both are dereferenced in
            // Func_ShowUI and Func_InitScore, so this method has to run before either of them.
            _yanShanProxy = GameFacade.Instance
                .RetrieveProxy("MahjongGameProxy") as YanShanMajongProxy;
            // The dictionaries are recreated on each call, so the Add calls below never clash with
            // keys from an earlier run.
            _tScore = new Dictionary<GAPlayerSite, Transform>();
            _tPosition = new Dictionary<GAPlayerSite, Vector3>();
            pProxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            gProxy = GameFacade.Instance.RetrieveProxy("MahjongGameProxy") as GAMahjongGameProxy;
            proxy = GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;
            // Func_InitUI runs before the first lookup on _panelfan, _panelfen or _panelCard
            // below.
            Func_InitUI();
            _panelLiu = _view.transform.Find("Panel_liu");
            _panelNormal = _view.transform.Find("Panel_share_normal");
            _panelShare = _view.transform.Find("Panel_share");

            // The gold text of score row "0" is cleared until real scores are written.
            _panelfen.Find("0/Label_gold").GetComponent<UILabel>().text = string.Empty;
            GameObject btnGoOn = _panelfen.Find("btn_goon").gameObject;
            UILabel labelGoOn = btnGoOn.transform.Find("Label").GetComponent<UILabel>();
            labelGoOn.SetAnchor(btnGoOn.transform);
            // The continue button calls Func_Continue once its press tween finishes, with
            // IsPressTruePlaySound turned off. The button starts hidden.
            var effect = EffectButtonEvent.Get(btnGoOn);
            effect.IsPressTruePlaySound = false;
            effect.SetTarget(btnGoOn, btnGoOn);
            effect.SetPlayTweenFinishCallBackWithObj(Func_Continue);
            btnGoOn.SetActive(false);
            //
            GameObject btnReturn = _panelfen.Find("btn_return").gameObject;
            UILabel labelReturn = btnReturn.transform.Find("Label").GetComponent<UILabel>();
            labelReturn.SetAnchor(btnReturn.transform);

            var effect2 = EffectButtonEvent.Get(btnReturn);
            effect2.IsPressTruePlaySound = false;
            effect2.SetTarget(btnReturn, btnReturn);
            // Set up the same way as the continue button, with Func_BackHall as the callback, and
            // also hidden at first.
            effect2.SetPlayTweenFinishCallBackWithObj(Func_BackHall);
            btnReturn.gameObject.SetActive(false);
            // Maps each child name under card to the sprite on that child's first child.
            // Func_InitCards indexes this map with slot numbers as strings, "1" up to "14", where
            // "14" holds the drawn tile.
            _cards = new Dictionary<string, UISprite>();
            foreach (Transform child in _panelCard.Find("card"))
                _cards.Add(child.name, child.GetChild(0).GetComponent<UISprite>());
            // down is the parent for meld groups built at runtime, and 3card and 4card are the
            // templates that Func_CreateCard clones.
            _downGroup = _panelCard.Find("down").gameObject;
            _threeCard = _panelCard.Find("3card").gameObject;
            _threeCard_bian = _panelCard.Find("3card_bian").gameObject;
            _fourCard = _panelCard.Find("4card").gameObject;
            //自适应背景
            foreach (Transform child in _panelfan)
            {
                // Only the first child named background that has children gets its own inner
                // background stretched to the fan panel's edges.
                if (child.name.Equals("background") && child.childCount != 0)
                {
                    child.Find("background").GetComponent<UISprite>().SetAnchor(_panelfan.gameObject, 0, 0, 0, 0);
                    break;
                }
            }

            // The four center containers offer different numbers of fan slots. All of them start
            // hidden, and Func_InitFans picks one by fan count.
            _itemZm = _panelfan.Find("item_zimo").gameObject;
            _center12 = _panelfan.Find("center12");
            _center15 = _panelfan.Find("center15");
            _center18 = _panelfan.Find("center18");
            _center21 = _panelfan.Find("center21");
            _center12.gameObject.SetActive(false);
            _center15.gameObject.SetActive(false);
            _center18.gameObject.SetActive(false);
            _center21.gameObject.SetActive(false);
            _center = _center12;
            // There is one score row per GAPlayerSite value, found under the score panel by the
            // site's numeric value used as the child name. The row's starting local position is
            // stored beside it.
            foreach (GAPlayerSite info in Enum.GetValues(typeof(GAPlayerSite)))
            {
                Transform tran = _panelfen.Find(((int)info).ToString());
                _tScore.Add(info, tran);
                _tPosition.Add(info, tran.localPosition);
            }
            // The animation hooks are wired only after the panel references they look up exist.
            InitAnimationEvent();
            
            _panelfenBg = _panelfen.transform.Find("background");
            // Stretches the score panel's bg sprite to the panel's edges.
            _panelfenBg.Find("bg").GetComponent<UISprite>().SetAnchor(_panelfen.gameObject, 0, 0, 0, 0);

            // The two buttons in the fan panel's Container_share call Func_NormalShare, while the
            // five buttons on _panelShare below call ClickShare.
            GameObject btnWxNormal = _panelfan.Find("Container_share/btn_wx").gameObject;
            EffectButtonEvent.SetButtonCallBack(btnWxNormal, true, Func_NormalShare);

            GameObject btnFriendNormal = _panelfan.Find("Container_share/btn_pyq").gameObject;
            EffectButtonEvent.SetButtonCallBack(btnFriendNormal, true, Func_NormalShare);

            GameObject btnWx = _panelShare.Find("Container_share/btn_wx").gameObject;
            EffectButtonEvent.SetButtonCallBack(btnWx, true, ClickShare);

            GameObject btnFriend = _panelShare.Find("Container_share/btn_pyq").gameObject;
            EffectButtonEvent.SetButtonCallBack(btnFriend, true, ClickShare);

            GameObject btnSave = _panelShare.Find("Container_share/btn_save").gameObject;
            EffectButtonEvent.SetButtonCallBack(btnSave, true, ClickShare);

            GameObject btnSavePc = _panelShare.Find("Container_share/btn_savepc").gameObject;
            EffectButtonEvent.SetButtonCallBack(btnSavePc, true, ClickShare);

            GameObject btnExit = _panelShare.Find("Container_share/btn_exit").gameObject;
            EffectButtonEvent.SetButtonCallBack(btnExit, true, ClickShare);


            // These are the save and savepc buttons of the fan panel's Container_save, also routed
            // to Func_NormalShare.
            GameObject btnWxShare = _panelfan.Find("Container_save/btn_save").gameObject;
            EffectButtonEvent.SetButtonCallBack(btnWxShare, true, Func_NormalShare);

            GameObject btnFriendShare = _panelfan.Find("Container_save/btn_savepc").gameObject;
            EffectButtonEvent.SetButtonCallBack(btnFriendShare, true, Func_NormalShare);
 
            // The personal info block of the score panel is hidden here; Func_InitScore turns it
            // on only for GameType 0.
            _myInfo = _panelfen.Find("Container_normal");
            _myInfo.gameObject.SetActive(false);
            _myInfo.Find("icon_huafei").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_01");
            _panelfen.Find("Label_fengding").gameObject.SetActive(false);
            // _code holds a QR texture generated from the URL of one server-config entry.
            _code = Main.instance.Texture2dQrCode(GAAssetsManager.Instance.SvrConfig[100100025].url);

            // These are the friend-room give-up and ready buttons. The give-up label is kept in
            // _lbGiveUp so its text can be changed later.
            fgiveup = _panelfen.Find("Container_friend/btn_giveup").gameObject;
            EffectButtonEvent.SetButtonCallBack(fgiveup, false, Func_ClickGiveUp);

            GameObject btnReady = _panelfen.Find("Container_friend/btn_ready").gameObject;
            EffectButtonEvent.SetButtonCallBack(btnReady, false, ClickReady);

            _lbGiveUp = fgiveup.transform.Find("Label").GetComponent<UILabel>();

            // _defaulticon is the placeholder texture put on friend-room avatars before any web
            // image replaces it.
            _defaulticon = _view.transform.Find("default_icon").GetComponent<UITexture>().mainTexture;
            // The share buttons are repositioned last, after their callbacks are attached.
            ShareBtnPosition();
        }
        protected override void InitAnimationEvent()
        {
            // Each handler is removed before it is added, so calling this more than once still
            // leaves exactly one subscription per event and no handler fires twice.
            AnimationEventListener.Get(_panelfan.Find("title").gameObject).callBack -= Func_Finish;
            AnimationEventListener.Get(_panelfan.Find("bg_top").gameObject).callBack -= Func_FinishTop;
            AnimationEventListener.Get(_panelfan.Find("guoguang").gameObject).callBack -= Func_Finish;
            AnimationEventListener.Get(_panelCard.Find("card").gameObject).callBack -= Func_Finish;
            AnimationEventListener.Get(_panelfan.Find("bg_cebter").gameObject).callBack -= Func_Finish;
            AnimationEventListener.Get(_panelfan.Find("bg_down").gameObject).callBack -= Func_FinishDown;
            AnimationEventListener.Get(_panelfan.Find("bg_kou").gameObject).callBack -= FinishKouCard;
            AnimationEventListener.Get(_panelfan.Find("zimo_2/zimo_2").gameObject).finish -= Func_FinishFan;
            AnimationEventListener.Get(_panelfen.gameObject).finish -= Func_MoveFinish;

            // title, guoguang, the card group and bg_cebter report to Func_Finish. bg_top, bg_down
            // and bg_kou have their own handlers. The zimo_2 effect and the score panel listen on
            // finish rather than callBack.
            AnimationEventListener.Get(_panelfan.Find("title").gameObject).callBack += Func_Finish;
            AnimationEventListener.Get(_panelfan.Find("bg_top").gameObject).callBack += Func_FinishTop;
            AnimationEventListener.Get(_panelfan.Find("guoguang").gameObject).callBack += Func_Finish;
            AnimationEventListener.Get(_panelCard.Find("card").gameObject).callBack += Func_Finish;
            AnimationEventListener.Get(_panelfan.Find("bg_cebter").gameObject).callBack += Func_Finish;
            AnimationEventListener.Get(_panelfan.Find("bg_down").gameObject).callBack += Func_FinishDown;
            AnimationEventListener.Get(_panelfan.Find("bg_kou").gameObject).callBack += FinishKouCard;
            AnimationEventListener.Get(_panelfan.Find("zimo_2/zimo_2").gameObject).finish += Func_FinishFan;
            AnimationEventListener.Get(_panelfen.gameObject).finish += Func_MoveFinish;
        }


        /// <summary>
        ///  调节分享按钮位置
        /// </summary>
        private void ShareBtnPosition()
        {
            //适配微信按钮坐标抉择
            _panelfan.Find("Container_share/btn_wx").localPosition = new Vector3(-354f, -260f);
            // The two share buttons sit mirrored at x = -354 and x = 354 on the same row, with
            // progress and Sprite placed near the right-hand one.
            _panelfan.Find("Container_share/btn_pyq").localPosition = new Vector3(354f, -260f);
            _panelfan.Find("Container_share/progress").localPosition = new Vector3(200f, -256f);
            _panelfan.Find("Container_share/Sprite").localPosition = new Vector3(269f, -184f);

            // Both save buttons are given the same position, so they occupy one spot.
            _panelfan.Find("Container_save/btn_save").localPosition = new Vector3(354f, -260f);
            _panelfan.Find("Container_save/btn_savepc").localPosition = new Vector3(354f, -260f);
            _panelfan.Find("Container_save/progress").localPosition = new Vector3(200f, -256f);
        }


        public override void Func_InitScore()
        {
            // GameType 0 decides whether the cap label is shown here and whether the personal
            // block is shown at the end.
            bool bGameType = proxy.GameType == 0;
            Func_ToggleFenBg(true);
            var fontWin = _panelfen.Find("Label_win").GetComponent<UILabel>().bitmapFont;
            var fontLose = _panelfen.Find("Label_lose").GetComponent<UILabel>().bitmapFont;
            var labelFengDing = _panelfen.Find("Label_fengding").GetComponent<UILabel>();
            _isRoll = false;
            // The cap stays 0 unless score_para has at least 13 entries; only index 12 is read.
            int feng = 0;
            if (GameClient.score_para != null && GameClient.score_para.Length > 12)
                feng = GameClient.score_para[12];
            var gBanker = GameFacade.Instance.RetrieveProxy("BankerProxy") as GABankerProxy;
            // The cap label and the winner effect are only touched when someone won.
            if(gProxy.CurInfo.WinSite != -1)
            {
                labelFengDing.gameObject.SetActive(bGameType);

                // A positive cap is written inside a colour tag; zero or a negative value clears
                // the text.
                if (feng > 0)
                    labelFengDing.text = "[888890]本房封顶:" + feng + "[-]";
                else
                    labelFengDing.text = string.Empty;
                // 特效
                Transform tran = _panelfen.Find("Panel_effect");
                // The effect group is optional. When it is present it is hidden, and at most the
                // winner's child is switched back on.
                if (tran != null)
                {
                    tran.gameObject.SetActive(false);
                    // Scores holds strings that are converted here; a string that is not a number
                    // makes Convert.ToInt32 throw a FormatException.
                    int num = Convert.ToInt32(gProxy.Scores[(int)gProxy.CurInfo.WinSite]);
                    foreach (Transform child in tran)
                    {
                        // A child matches when its name equals the winner seat as text, for
                        // example "2" for seat 2, and that seat's score is above zero. Every other
                        // child is hidden.
                        if (child.name.Equals(gProxy.CurInfo.WinSite.ToString()) && num > 0)
                        {
                            child.gameObject.SetActive(true);

                            var gRoom = GameClient.GetCurGameRoom();

                            // In a room with exactly two seats, the R_D and L_D parts of the
                            // effect are turned off.
                            if ( gRoom != null && gRoom.site_count == 2 )
                            {
                                child.Find("R_D").gameObject.SetActive(false);
                                child.Find("L_D").gameObject.SetActive(false);
                            }


                        }
                        else
                        {
                            child.gameObject.SetActive(false);
                        }
                    }
                }
            }
            // Every seat row is either filled or hidden, so rows from the previous hand never stay
            // on screen.
            foreach (GAPlayerSite info in Enum.GetValues(typeof(GAPlayerSite)))
            {
                _tScore[info].gameObject.SetActive(true);
                Transform tranWin = _tScore[info].Find("win");
                Transform tranLose = _tScore[info].Find("lose");
                Transform tranZm = _tScore[info].Find("zimo");
                GameObject tranRuined = _tScore[info].Find("bankruptcy").gameObject;
                GameObject tranUnRuined = _tScore[info].Find("unbankruptcy").gameObject;
                // All badges and markers go off first, and the state read below switches on only
                // the ones that apply.
                tranRuined.SetActive(false);
                tranUnRuined.SetActive(false);

                tranWin.gameObject.SetActive(false);
                tranLose.gameObject.SetActive(false);
                tranZm.gameObject.SetActive(false);
                // At most one row gets bgWin, the one whose seat equals WinSite. With no winner,
                // every row uses bgNor.
                _tScore[info].Find("bgWin").gameObject.SetActive((int)info == gProxy.CurInfo.WinSite);
                _tScore[info].Find("bgNor").gameObject.SetActive((int)info != gProxy.CurInfo.WinSite);
                //设置头像 - 机器人的头像是服务器随机的一个id
                if (gProxy.Players.ContainsKey(info) && gProxy.CurInfo.WinSite != -1)
                {
                    // Rows are filled only for seats present in Players and only when there is a
                    // winner; any other row is hidden at the end of this loop.
                    int score = Convert.ToInt32(gProxy.Scores[(int)info]);
                    UILabel tName = _tScore[info].Find("Label_name").GetComponent<UILabel>();
                    tName.text = gProxy.Players[info].username;
                    UILabel sitelv = _tScore[info].Find("Label_lv").GetComponent<UILabel>();
                    sitelv.text = string.Empty;
                    UILabel tGold = _tScore[info].Find("Label_gold").GetComponent<UILabel>();
                    tGold.gameObject.SetActive(false);
                    // The hidden gold label gets current money minus this hand's score: with money
                    // 1000 and a score of "-200" it shows 1200.
                    tGold.text = (gProxy.Players[info].getCurMoney() - score).ToString();
                    UILabel tLabelZf = _tScore[info].Find("Label_+-").GetComponent<UILabel>();
                    // The change label is set to "0", moved to a fixed spot, and given a font that
                    // depends on the sign of the score string.
                    tLabelZf.text = "0";
                    tLabelZf.gameObject.SetActive(true);
                    tLabelZf.transform.localPosition = new Vector3(54f, 45f, 0f);
                    UILabel tLabel = _tScore[info].Find("Label_down").GetComponent<UILabel>();
                    //score 0
                    int sc = Convert.ToInt32(gProxy.Scores[(int)info]);
                    // A "-" anywhere in the score string picks the lose font, a positive value
                    // picks the win font, and zero also falls through to the lose font.
                    if (gProxy.Scores[(int)info].Contains("-"))
                        tLabelZf.bitmapFont = fontLose;
                    else if (sc > 0)
                        tLabelZf.bitmapFont = fontWin;
                    else
                        tLabelZf.bitmapFont = fontLose;
                    // 庄闲

                    string bunkerName = string.Empty;
                    // For GameType 4 there is no banker text and both friend labels are hidden.
                    // Other types ask the banker proxy, passing whether this seat is the banker.
                    if (proxy.GameType != 4)
                        bunkerName = gBanker.Func_GetString(info, info == gProxy.BankerPositiion);
                    else
                    {
                        UILabel lblGreen = _tScore[info].Find("Label_friend_green").GetComponent<UILabel>();
                        lblGreen.gameObject.SetActive(false);
                        UILabel lblRed = _tScore[info].Find("Label_friend_red").GetComponent<UILabel>();
                        lblRed.gameObject.SetActive(false);
                    }
                    if (gProxy.CurInfo.WinSite != -1)
                    {
                        string lineBreak = "\n";
                        // The newline goes in only when a banker string comes before it, so the
                        // second line does not start blank.
                        if (bunkerName.Equals(string.Empty))
                            lineBreak = string.Empty;
                        // The extra penalty text is added when this seat's sifuLaoData entry is
                        // neither empty nor "0"; a value of "2" is placed between the two fixed
                        // text parts.
                        var penalty = _yanShanProxy.sifuLaoData[info];
                        if(!string.IsNullOrEmpty(penalty) && penalty != "0")
                            tLabel.text = "[888890]" + bunkerName + lineBreak + "四副落 包吊" + penalty + "番" + "[-]";
                        else
                            tLabel.text = "[888890]" + bunkerName + lineBreak + "[-]";
                    }
                    else
                        tLabel.text = "[888890]" + bunkerName + "[-]";
                    // Bankruptcy states are read by seat index, and only when the list has
                    // entries. Values other than 0, 1 and 2 show neither badge.
                    if (gProxy.CurInfo.BankruptcyInfo != null && gProxy.CurInfo.BankruptcyInfo.Count > 0)
                    {
                        switch (gProxy.CurInfo.BankruptcyInfo[(int)info])
                        {
                            case 0: //无特殊状态
                                break;
                            case 1: //破产
                                tranRuined.SetActive(true);
                                break;
                            case 2: //解围
                                tranUnRuined.SetActive(true);
                                break;
                        }
                    }
                    // 头像
                    string url = gProxy.Players[info].head_img.ToString();
                    // A head_img of "0" uses a default icon id chosen by sex (1 gives 1, any other
                    // value gives 0). Both that id and a real one are left-padded with zeros to
                    // nine digits before lookup, so "123" becomes "000000123".
                    if (url.Equals("0"))
                    {
                        string headIcon = Func_SetHeadIcon(gProxy.Players[info].userSex == 1 ? 1 : 0);
                        headIcon = headIcon.PadLeft(9, '0');
                        var tex = GAHeadPortraitView.Func_FindHeadIconToID(headIcon);
                        _tScore[info].Find("icon").GetComponent<UITexture>().mainTexture = tex;
                    }
                    else
                    {
                        url = url.PadLeft(9, '0');
                        _tScore[info].Find("icon").GetComponent<UITexture>().mainTexture
                            = GAHeadPortraitView.Func_FindHeadIconToID(url);
                    }
                    // 二人模式，用户选择
                    if (proxy.GameType == 5)
                    {
                        // GameType 5 swaps to the iconfriend texture. The default texture is set
                        // first and is only replaced by a web load when wx_userimg is neither
                        // empty nor "-".
                        _tScore[info].Find("icon").gameObject.SetActive(false);
                        var tex = _tScore[info].Find("iconfriend").GetComponent<UITexture>();
                        tex.mainTexture = _defaulticon;
                        string wxUrl = gProxy.Players[info].wx_userimg;
                        if (!string.IsNullOrEmpty(wxUrl) && !wxUrl.Equals("-"))
                            GALoadWebTexture.InstanceVar.Func_LoadTexture2D(tex.gameObject, wxUrl);
                    }
                }
                else
                    _tScore[info].gameObject.SetActive(false);
            }
            _myInfo.gameObject.SetActive(false);
            // The personal block is shown only for GameType 0. It uses Scores[0] with the MySite
            // player, under the same money-minus-score rule as the rows.
            if (proxy.GameType == 0)
            {
                _myInfo.gameObject.SetActive(true);
                UILabel tGold = _myInfo.Find("Label_gold").GetComponent<UILabel>();

                int score = Convert.ToInt32(gProxy.Scores[0]);
                tGold.text = (gProxy.Players[GAPlayerSite.MySite].getCurMoney() - score).ToString();

                UILabel carb = _myInfo.Find("Label_huafei").GetComponent<UILabel>();

                carb.text = gProxy.settlementFontCarb.ToString();
            }
        }
        /// <summary>
        /// Builds the fan list. It resets the panel, picks a container sized to the fan count,
        /// clones one row per fan into its slots, chains their reveal animations, sums the total,
        /// and then decides whether a share panel is needed.
        /// </summary>
        protected override void Func_InitFans()
        {
            Func_ResetFan();
            Vector3 normal = _panelfan.Find("space").localPosition;
            GameObject fanItem = null;
            int temp;
            int allFan = 0;
            // _allFan is zeroed right away, so a total from the previous hand is not read while
            // this method runs.
            _allFan = 0;
            // 4个番型的Prefab
            GameObject itemObj1 = _panelfan.Find("item12").gameObject;
            GameObject itemObj2 = _panelfan.Find("item15").gameObject;
            GameObject itemObj3 = _panelfan.Find("item18").gameObject;
            GameObject itemObj4 = _panelfan.Find("item21").gameObject;
            GameObject copyObj = itemObj1;
            // 根据服务器传来的番型数量区分条目长度
            var fansCount = _yanShanProxy.Fans.Count;
            // A count of 0 to 12 uses center12/item12, 13 to 15 uses center15/item15, 16 to 18
            // uses center18/item18, and anything larger uses center21/item21; for example, 14 fans
            // pick center15.
            if (fansCount < 13)
            {
                _center = _center12;
                copyObj = itemObj1;
            }
            else if (fansCount > 12 && fansCount < 16)
            {
                _center = _center15;
                copyObj = itemObj2;
            }
            else if (fansCount > 15 && fansCount < 19)
            {
                _center = _center18;
                copyObj = itemObj3;
            }
            else
            {
                _center = _center21;
                copyObj = itemObj4;
            }
            int count = 0;
            AnimationEventListener lastBoider = null;
            // Func_FinishArrow is removed before it is added, so repeated calls to this method
            // keep a single subscription.
            AnimationEventListener.Get(_panelfan.Find("arrow").gameObject).callBack -= Func_FinishArrow;
            AnimationEventListener.Get(_panelfan.Find("arrow").gameObject).callBack += Func_FinishArrow;
            // Fans are visited in the dictionary's enumeration order, which fixes both the slot
            // each row lands in and the order of the chain.
            foreach (string str in gProxy.Fans.Keys)
            {
                // Stops once the fan index passes the last slot of the chosen container.
                if (count > _center.childCount - 1)
                    return;
                _center.gameObject.SetActive(true);
                // Each row is a clone of the chosen template, parented to slot "item0", "item1"
                // and so on in turn, and renamed after its fan key.
                GameObject gameObj = NGUITools.AddChild(_center.Find("item" + count).gameObject, copyObj);
                gameObj.name = str;
                AnimationEventListener tempBoarder = gameObj.transform.Find("fan_effect").GetComponent<AnimationEventListener>();
                // The row's fan_effect gets Func_Finish by remove-then-add, so a reused object
                // never holds the handler twice.
                AnimationEventListener.Get(tempBoarder.gameObject).callBack -= Func_Finish;
                AnimationEventListener.Get(tempBoarder.gameObject).callBack += Func_Finish;
                tempBoarder.gameObject.SetActive(true);
                gameObj.transform.parent.gameObject.SetActive(true);
                // Builds a chain. bg_cebter's list is cleared and given the first row plus the
                // container, and from then on each row's fan_effect list is cleared and given only
                // the row that follows it.
                if (lastBoider == null)
                {
                    lastBoider = tempBoarder;
                    AnimationEventListener animEvent = _panelfan.Find("bg_cebter").GetComponent<AnimationEventListener>();
                    animEvent.list.Clear();
                    animEvent.list.Add(gameObj);
                    animEvent.list.Add(_center.gameObject);
                }
                else
                {
                    lastBoider.list.Clear();
                    lastBoider.list.Add(gameObj);
                    lastBoider = tempBoarder;
                }
                string multiple = gProxy.Fans[str];
                // A key such as "name count" splits on the space: the first part fills Label_name,
                // and the second part, if present, fills Label_count.
                string[] fantypes = str.Split(' ');
                UILabel fanName = gameObj.transform.Find("item/Label_name").GetComponent<UILabel>();
                fanName.text = fantypes[0];
                UILabel fanCount = gameObj.transform.Find("item/Label_count").GetComponent<UILabel>();
                fanCount.text = fantypes.Length > 1 ? fantypes[1] : string.Empty;
                UILabel fanFan = gameObj.transform.Find("item/Label_fan").GetComponent<UILabel>();
                // The multiple is formatted through text id "240013" and also added to the running
                // sum; a value that is not a number would throw in Convert.ToInt32.
                fanFan.text = GATextManager.Instance.GetByID("240013", multiple);
                temp = Convert.ToInt32(gProxy.Fans[str]);
                allFan += temp;
                fanItem = gameObj;
                // Rows start inactive here and are not switched on anywhere in this method.
                gameObj.SetActive(false);
                count++;
            }
            UILabel allLabel = _panelfan.Find("Label_totle").GetComponent<UILabel>();
            TweenScale script = allLabel.GetComponent<TweenScale>();
            // The total label's scale tween is reset to its start and re-enabled, so it plays
            // again for each hand.
            script.ResetToBeginning();
            script.enabled = true;
            // A self-drawn win (no loser) doubles the sum: fans of 2 and 3 give 5, or 10 on a
            // self-draw.
            if (gProxy.CurInfo.LoseSite == -1)
                allFan *= 2;
            _allFan = allFan;
            // 延迟数秒, 播放 -- 叫番声音
            Main.instance.StartCoroutine(Func_PlayFamsSound(0.3f));
            
            // 设置番型个数 , 为结算底版做准备, 最多21个番型
            // 游戏房间
            gRoom = GameClient.GetCurGameRoom();
            // gRoom is refreshed here and read later by Func_InitShareNormal and
            // Func_InitShareMatch. A missing room or room_Type 5 skips sharing entirely.
            if ( gRoom == null || gRoom.room_Type == 5) return;

            if ( !gRoom.IsMatchRoom() )
            {
                // Outside match rooms, the normal share panel is built when the total reaches
                // MahjongShareLimit and the local seat is the winner.
                if (_allFan >= gProxy.MahjongShareLimit && gProxy.CurInfo.WinSite == (int)GAPlayerSite.MySite)
                    Func_InitShareNormal();
            }
            else if( gRoom.room_Type != 4 )
            {
                // In match rooms other than type 4, the match share panel is built only when the
                // match has ended and last_paiming[0] equals 1.
                var matchInfo = GameClient.GetCurMatchInfo();
                if (matchInfo.IsEnd && matchInfo.last_paiming[0] == 1)
                    Func_InitShareMatch();
            }

        }

        /// <summary>
        /// Returns the fan panel to a blank state. Cloned rows are cleared from all four containers
        /// and the containers are hidden, and the panel itself is left inactive.
        /// </summary>
        protected override void Func_ResetFan()
        {
            HideChild(_center12);
            HideChild(_center15);
            HideChild(_center18);
            HideChild(_center21);
            _center12.gameObject.SetActive(false);
            _center15.gameObject.SetActive(false);
            _center18.gameObject.SetActive(false);
            _center21.gameObject.SetActive(false);
            _panelfan.gameObject.SetActive(false);
            // Only title, background and space stay active; every other direct child, including
            // Label_totle, arrow and the bg_ nodes, is switched off.
            foreach (Transform child in _panelfan)
            {
                if (child.name.Equals("title") || child.name.Equals("background") || child.name.Equals("space"))
                    child.gameObject.SetActive(true);
                else
                    child.gameObject.SetActive(false);
            }
            // The tile panel, the koucard group and drawn-tile slot 14 are hidden as well.
            _panelCard.gameObject.SetActive(false);
            _panelCard.transform.Find("koucard").gameObject.SetActive(false);
            _panelCard.Find("card/14").gameObject.SetActive(false);
        }

        /// <summary>
        /// Lays out the winner's hand from CurInfo.Cards. Melds are cloned as groups under down and
        /// placed left to right, and the leftover tiles fill the numbered slots. Nothing happens
        /// when there is no winner.
        /// </summary>
        protected override void Func_InitCards()
        {
            /////手牌
            int x = 62;//初始位置 x
            int y = 126;//初始位置 y
            int i = 130;//3个解尺寸
            int j = 102;//4个解尺寸
            int interval = 5;//单位距离
            int subInterval = 15;//花牌距离
            int startX = 0;//起始x坐标
            int length = 0;
            if (gProxy.CurInfo.WinSite != -1)
            {
                string str = gProxy.CurInfo.Cards;
                // Cards splits on "_" into meld segments followed by one final concealed segment.
                // A meld segment is "type,tiles" with two-character tile names run together, and
                // the final segment is comma-separated names.
                string[] strs = str.Split('_');
                int index = 0;
                string type = string.Empty;
                // Destroy is deferred to the end of the frame, so the child count and indices stay
                // the same throughout this loop.
                for (int j1 = 0; j1 < _downGroup.transform.childCount; j1++)
                {
                    UnityEngine.Object.Destroy(_downGroup.transform.GetChild(j1).gameObject);
                }

                // All hand slots are shown again before the melds hide the ones they replace.
                foreach (UISprite sprite in _cards.Values)
                {
                    sprite.transform.parent.gameObject.SetActive(true);
                }

                for (int i1 = 0; i1 < strs.Length; i1++)
                {
                    string[] strArr = strs[i1].Split(',');
                    // Every segment except the last is a meld; the last one holds the concealed
                    // tiles.
                    if (i1 != (strs.Length) - 1)
                    {
                        type = strArr[0];
                        string strTemp = strArr[1];
                        // Six tile characters give three names and eight give four; an odd
                        // trailing character is dropped.
                        string[] cards = new string[strArr[1].Length / 2];
                        for (int i2 = 0; i2 < cards.Length; i2++)
                        {
                            cards[i2] = strTemp.Substring(2 * i2, 2);
                        }

                        // Each meld hides three hand slots, four-tile melds included. After two
                        // melds, slots 1 to 6 are hidden and the concealed tiles start at slot 7.
                        for (int i2 = index + 1; i2 < index + 4; i2++)
                        {
                            _cards[Convert.ToString(i2)].transform.parent.gameObject.SetActive(false);
                        }
                        index += 3; //处理下一个
                        //组
                        length = i;
                        GameObject pre = _threeCard;
                        // A meld of four tiles uses the 4card template and a width of 102 instead
                        // of 130.
                        if (strArr[1].Length / 2 == 4)
                        {
                            pre = _fourCard;
                            length = j;
                        }
                        // The type is passed on so that Func_CreateCard can turn the last tile of
                        // a type "3" group face down.
                        GameObject gameObject = Func_CreateCard(pre, cards, _downGroup.transform, type);

                        gameObject.transform.localScale = pre.transform.localScale;

                        // The first group sits at x = 62, and each later group at startX + 5. A
                        // segment with four comma fields adds a 15 gap before and after. Two melds
                        // of three and then four tiles, each with two fields: first at 62 (startX
                        // 192), second at 197 (startX 299).
                        if (startX == 0)
                        {
                            gameObject.transform.localPosition = new Vector3(x, y, 0);
                            if (strArr.Length == 4)
                                startX = x + length + subInterval;
                            else
                                startX = x + length;
                        }
                        else
                        {
                            if (strArr.Length == 4)
                            {
                                gameObject.transform.localPosition = new Vector3(startX + interval + subInterval, y, 0);
                                startX = startX + interval + length + subInterval * 2;
                            }
                            else
                            {
                                gameObject.transform.localPosition = new Vector3(startX + interval, y, 0);
                                startX = startX + interval + length;
                            }
                        }
                    }
                    else
                    {
                        // One copy of CurCard is removed from the concealed list, and the rest
                        // fill the slots from index+1 upward; with index 6 and seven tiles left,
                        // they land in slots 7 to 13.
                        List<string> cardList = new List<string>(strArr);
                        cardList.Remove(gProxy.CurInfo.CurCard);
                        for (int i2 = 1; i2 <= cardList.Count; i2++)
                        {
                            _cards[Convert.ToString(index + i2)].spriteName = cardList[i2 - 1];
                        }
                    }
                }

                //设置摸的那张牌
                _cards["14"].spriteName = gProxy.CurInfo.CurCard;
                // Slot 14 has just been given the drawn tile's sprite, but it and the tile panel
                // are left inactive here.
                _panelCard.gameObject.SetActive(false);
                _cards["14"].transform.parent.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Clones a group template under parent and gives each child a tile: child "i+1/Sprite"
        /// takes spriteNames[i]. The clone's child count decides how many names are read, so
        /// spriteNames must be at least that long (one shorter for type "3").
        /// </summary>
        protected override GameObject Func_CreateCard(GameObject target, string[] spriteNames, Transform parent, string cardType)
        {
            GameObject go = UnityEngine.Object.Instantiate(target);
            go.transform.parent = parent;
            go.SetActive(true);

            int len = go.transform.childCount;
            for (int i = 0; i < len; i++)
            {
                Transform child = go.transform.Find((i + 1) + "/Sprite");
                var sprite = child.GetComponent<UISprite>();

                // For type "3", the last child is shown face down: its inner sprite is disabled
                // and its frame sprite is switched to "背面".
                if (cardType == "3" && i == len - 1)
                {
                    sprite.enabled = false;
                    sprite.transform.parent.GetComponent<UISprite>().spriteName = "背面";
                    continue;
                }

                sprite.spriteName = spriteNames[i];
            }

            return go;

        }
        /// <summary>
        /// Used for the drawn hand. It hides every slot and container of the four fan layouts and
        /// marks the settlement as no longer playing. It then shows the friend-room draw view for
        /// room_Type 5, or otherwise runs the next callback if one is set.
        /// </summary>
        protected override void Func_WaitForEffect()
        {
            _panelLiu.gameObject.SetActive(false);
            int count = _center12.childCount;
            for (int i = 0; i < count; i++)
            {
                _center12.GetChild(i).gameObject.SetActive(false);
            }

            count = _center15.childCount;
            for (int i = 0; i < count; i++)
            {
                _center15.GetChild(i).gameObject.SetActive(false);
            }

            count = _center18.childCount;
            for (int i = 0; i < count; i++)
            {
                _center18.GetChild(i).gameObject.SetActive(false);
            }

            count = _center21.childCount;
            for (int i = 0; i < count; i++)
            {
                _center21.GetChild(i).gameObject.SetActive(false);
            }

            _center12.gameObject.SetActive(false);
            _center15.gameObject.SetActive(false);
            _center18.gameObject.SetActive(false);
            _center21.gameObject.SetActive(false);

            // SettlementPlaying is cleared before the next step is called, so whatever runs next
            // already sees the settlement as finished.
            gProxy.SettlementPlaying = false;
            gRoom = GameClient.GetCurGameRoom();
            if (gRoom != null && gRoom.room_Type == 5)
            {
                Func_ShowFriendLiuJu();
            }
            else if (next != null) { next.Invoke(); }
        }

        /// <summary>
        /// Builds the normal share panel: a bonus hint, a logo chosen by player count and room
        /// grade, the fan total, the winning hand, and a fan grid sized to the fan count.
        /// </summary>
        protected override void Func_InitShareNormal()
        {
            var panel = _panelNormal.GetComponent<UIPanel>();
            panel.depth = 12;
            //==============================
            var first = MyTableInfo.IsFirstWxShare();
            // The "+1000" hint and its sprite show only on a first share, and both are cleared
            // whenever hall_userinfo[9] is 1.
            var lblFirst = _panelfan.Find("Container_share/Label").GetComponent<UILabel>();
            lblFirst.text = "分享 +1000";
            if (!first)
            {
                lblFirst.text = string.Empty;
                _panelfan.Find("Container_share/Sprite").gameObject.SetActive(false);
            }
            else
                _panelfan.Find("Container_share/Sprite").gameObject.SetActive(true);

            if (GameClient.hall_userinfo[9] == 1)
            {
                lblFirst.text = string.Empty;
                _panelfan.Find("Container_share/Sprite").gameObject.SetActive(false);
            }
            //
            var b2Player = !gProxy.isTwoPeople;
            // Logo "4" shows when the game is not two-player, and logo "2" otherwise.
            var logo0 = _panelNormal.Find("logo/4").gameObject;
            var logo1 = _panelNormal.Find("logo/2").gameObject;
            logo0.SetActive(b2Player);
            logo1.SetActive(!b2Player);
            //
            var labelLogo = _panelNormal.Find("logo/Label").GetComponent<UILabel>();
            var strTip = string.Empty;
            var curRoom = GameClient.GetCurGameRoom();
            // room_Type 1 inserts the challenge word into the grade label. Grades 0 to 4 get their
            // own wording and any other grade gets an empty label. The switch reads the gRoom
            // field set in Func_InitFans.
            if (curRoom != null && curRoom.room_Type == 1) strTip = "挑战";
            switch (gRoom.room_grade)
            {
                case 0:
                    labelLogo.text = "（新手" + strTip + "场）";
                    break;
                case 1:
                    labelLogo.text = "（初级" + strTip + "场）";
                    break;
                case 2:
                    labelLogo.text = "（中级" + strTip + "场）";
                    break;
                case 3:
                    labelLogo.text = "（高级" + strTip + "场）";
                    break;
                case 4:
                    labelLogo.text = "（大师" + strTip + "场）";
                    break;
                default:
                    labelLogo.text = string.Empty;
                    break;
            }
            var lblFan = _panelNormal.Find("label_rank").GetComponent<UILabel>();
            lblFan.text = _allFan + "番";
            // A local slot map is built from this panel's own card nodes, keyed by child name just
            // like _cards.
            Transform card = _panelNormal.Find("card/card");
            Transform down = _panelNormal.Find("card/down");
            Dictionary<string, UISprite> sprite = new Dictionary<string, UISprite>();
            foreach (Transform child in card)
            {
                sprite.Add(child.name, child.Find("Sprite").GetComponent<UISprite>());
            }

            // The zimo badge appears only for a win with no loser.
            if (gProxy.CurInfo.WinSite != -1 && gProxy.CurInfo.LoseSite == -1)
                _panelNormal.Find("zimo").gameObject.SetActive(true);
            else
                _panelNormal.Find("zimo").gameObject.SetActive(false);

            int x = 62;//初始位置 x
            int y = 126;//初始位置 y
            int three = 130;//3个解尺寸
            int j = 102;//4个解尺寸
            int interval = 5;//单位距离
            int subInterval = 15;//花牌距离
            int startX = 0;//起始x坐标
            int length = 0;
            var scale = _threeCard.transform.localScale;
            float cardScale = scale.x;

            // The same parsing and layout as Func_InitCards, applied to this panel's card and down
            // nodes.
            string str = gProxy.CurInfo.Cards;
            string[] strs = str.Split('_');
            int index = 0;

            for (int j1 = 0; j1 < down.childCount; j1++)
            {
                UnityEngine.Object.Destroy(down.GetChild(j1).gameObject);
            }

            foreach (UISprite sp in sprite.Values)
            {
                sp.transform.parent.gameObject.SetActive(true);
            }

            for (int i1 = 0; i1 < strs.Length; i1++)
            {
                string[] strArr = strs[i1].Split(',');
                if (i1 != (strs.Length) - 1)
                {
                    for (int i2 = index + 1; i2 < index + 4; i2++)
                    {
                        sprite[Convert.ToString(i2)].transform.parent.gameObject.SetActive(false);
                    }
                    index += 3; //处理下一个
                    //组
                    length = three;
                    GameObject pre = _threeCard;
                    // Here the 4card template is chosen by the segment having four comma fields,
                    // not by its tile count.
                    if (strArr.Length == 4)
                    {
                        pre = _fourCard;
                        length = j;
                    }
                    string[] cards = new string[strArr[1].Length / 2];
                    for (int i2 = 0; i2 < cards.Length; i2++)
                        cards[i2] = strArr[1].Substring(2 * i2, 2);
                    GameObject gameObject = Func_CreateCard(pre, cards, down, strArr[0]);
                    gameObject.transform.localScale = pre.transform.localScale;
                    if (startX == 0)
                    {
                        gameObject.transform.localPosition = new Vector3(x, y, 0);
                        if (strArr.Length == 4)
                            startX = x + length + subInterval;
                        else
                            startX = x + length;
                    }
                    else
                    {
                        if (strArr.Length == 4)
                        {
                            gameObject.transform.localPosition = new Vector3(startX + interval + subInterval, y, 0);
                            startX = startX + interval + length + subInterval * 2;
                        }
                        else
                        {
                            gameObject.transform.localPosition = new Vector3(startX + interval, y, 0);
                            startX = startX + interval + length;
                        }
                    }

                }
                else
                {
                    List<string> cardList = new List<string>(strArr);
                    cardList.Remove(gProxy.CurInfo.CurCard);
                    for (int i2 = 1; i2 <= cardList.Count; i2++)
                    {
                        sprite[Convert.ToString(index + i2)].spriteName = cardList[i2 - 1];
                    }
                }
            }

            //设置摸的那张牌
            sprite["14"].spriteName = gProxy.CurInfo.CurCard;
            //
            var balance = _panelNormal.Find("bg_right/Label").GetComponent<UILabel>();
            // The balance text is "kld  " followed by Scores[0], and the bg_right that holds it is
            // hidden right after.
            balance.text = "kld  " + gProxy.Scores[0];
            //
            _panelNormal.Find("bg_left").gameObject.SetActive(false);
            _panelNormal.Find("bg_right").gameObject.SetActive(false);
            _panelNormal.Find("Grid").gameObject.SetActive(false);

            // The fan count picks the grid: 1 to 3 uses Grid3 and 4 to 6 uses Grid6 (both with
            // item3_6), 7 to 9 Grid9, 10 to 12 Grid12, 13 to 15 Grid15, and 0 or 16 and above
            // Grid20. For example, 8 fans use Grid9 with item9.
            int count = gProxy.Fans.Count;
            GameObject grid3 = _panelNormal.Find("Grid3").gameObject;
            GameObject grid6 = _panelNormal.Find("Grid6").gameObject;
            GameObject grid9 = _panelNormal.Find("Grid9").gameObject;
            GameObject grid12 = _panelNormal.Find("Grid12").gameObject;
            GameObject grid15 = _panelNormal.Find("Grid15").gameObject;
            GameObject grid20 = _panelNormal.Find("Grid20").gameObject;
            grid3.SetActive(false);
            grid6.SetActive(false);
            grid9.SetActive(false);
            grid12.SetActive(false);
            grid15.SetActive(false);
            grid20.SetActive(false);
            GameObject item3_6 = _panelNormal.Find("item3_6").gameObject;
            GameObject item9 = _panelNormal.Find("item9").gameObject;
            GameObject item12 = _panelNormal.Find("item12").gameObject;
            GameObject item15 = _panelNormal.Find("item15").gameObject;
            GameObject item20 = _panelNormal.Find("item20").gameObject;
            item3_6.SetActive(false);
            item9.SetActive(false);
            item12.SetActive(false);
            item15.SetActive(false);
            item20.SetActive(false);
            // All grids and item templates are switched off first, so only the chosen grid shows.
            if (count > 0 && count < 4)
            {
                SetShareFanData(grid3, item3_6);
            }
            else if (count > 3 && count < 7)
            {
                SetShareFanData(grid6, item3_6);
            }
            else if (count > 6 && count < 10)
            {
                SetShareFanData(grid9, item9);
            }
            else if (count > 9 && count < 13)
            {
                SetShareFanData(grid12, item12);
            }
            else if (count > 12 && count < 16)
            {
                SetShareFanData(grid15, item15);
            }
            else
            {
                SetShareFanData(grid20, item20);
            }

            Func_InitRoleInfo(_panelNormal.Find("Container_photo"));
        }

        /// <summary>
        /// Builds the match share panel from the current match info rather than CurInfo. It sets
        /// the title and award by room type, the champion's fan total, the champion's hand rebuilt
        /// from a compact string, and WeChat buttons only where sending is possible.
        /// </summary>
        protected override void Func_InitShareMatch()
        {
            var panel = _panelShare.GetComponent<UIPanel>();
            panel.depth = 12;
            // 比赛 -- 需要显示， 分享能操作，保存图片没有
            Func_UpdateShareValue();

            // label
            GAGameRoomType type = GAGameRoomType.Normal;
            var logoLabel = _panelShare.transform.Find("logo/Label").GetComponent<UILabel>();
            // gRoom must already hold the current room; Func_InitFans sets it just before calling
            // this method.
            type = (GAGameRoomType)gRoom.room_Type;
            //
            var matchInfo = GameClient.GetCurMatchInfo();
            var labelfan = _panelShare.Find("Label_fan").GetComponent<UILabel>();
            // champion_windata[0] is the fan total, [1] is the drawn tile, and [2] is the hand
            // string parsed below.
            labelfan.text = matchInfo.champion_windata[0] + "番";
            var labelAlert = _panelShare.Find("Label_alert").GetComponent<UILabel>();
            var head = _panelShare.Find("bg_down/Label_title").GetComponent<UILabel>();
            var value = _panelShare.Find("bg_down/Label").GetComponent<UILabel>();
            var award = _panelShare.Find("bg_down/icon").gameObject;
            // 邀请赛
            if (type == GAGameRoomType.INVITEGAME)
            {
                // Invite match: the friend logo is shown, the award text is written, and the
                // message names the local player and the Right, Opposite and Left seats.
                _panelShare.transform.Find("logo/friend").gameObject.SetActive(true);
                logoLabel.text = string.Empty;
                logoLabel.transform.localPosition = new Vector3(163f, -1f, 0f);
                //
                head.text = "赢得话费  :";
                value.text = "hf" + matchInfo.cur_game_room.match_award_desc;
                // 修饰文本
                labelAlert.text = "【" + gProxy.Players[GAPlayerSite.MySite].username +
                    "】称霸 [F3A603]话费邀请赛[-]，打败了 " + gProxy.Players[GAPlayerSite.Right].username +
                    "、" + gProxy.Players[GAPlayerSite.Opposite].username
                    + "、" + gProxy.Players[GAPlayerSite.Left].username + "，赢得比赛！";
            }
            else if (type == GAGameRoomType.ZLS)
            {
                _panelShare.transform.Find("logo/zls").gameObject.SetActive(true);
                logoLabel.text = string.Empty;
                //
                head.text = "赢得奖金  :";
                // "N0" formats the value with group separators and no decimals; for example, 12000
                // becomes "12,000" in an English culture.
                value.text = matchInfo.award_value.ToString("N0");
                var tex = award.GetComponent<UITexture>();
                var icon = award.GetComponent<UISprite>();
                tex.enabled = false;
                icon.enabled = false;
                // Award types 0 and 2 show a sprite and type 1 shows a texture; any other value
                // leaves both hidden.
                switch (matchInfo.cur_game_room.match_award_type)
                {
                    case 0:
                        icon.enabled = true;
                        icon.spriteName = "快乐豆";
                        icon.MakePixelPerfect();
                        break;
                    case 2:
                        icon.enabled = true;
                        icon.spriteName = "分享界面钻石";
                        icon.MakePixelPerfect();
                        break;
                    case 1:
                        tex.enabled = true;
                        tex.mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_05");
                        break;
                }
                labelAlert.text = GATextManager.Instance.GetByID("2301121",
                    gProxy.Players[GAPlayerSite.MySite].username,
                    gProxy.Players[GAPlayerSite.Right].username,
                    gProxy.Players[GAPlayerSite.Opposite].username,
                    gProxy.Players[GAPlayerSite.Left].username);
            }

            // card
            Transform card = _panelShare.Find("card/card");
            Transform down = _panelShare.Find("card/down");
            Dictionary<string, UISprite> sprite = new Dictionary<string, UISprite>();
            foreach (Transform child in card)
                sprite.Add(child.name, child.Find("Sprite").GetComponent<UISprite>());

            // The first comma field is the concealed hand as one run of two-character names. Each
            // remaining field is a meld with one leading character before its tiles.
            List<string> cardList = new List<string>(matchInfo.champion_windata[2].Split(','));
            string card14 = cardList[0];
            // Commas are inserted from the right, so "AABBCC" becomes "AABB,CC" and then
            // "AA,BB,CC".
            for (int i = (card14.Length / 2) - 1; i > 0; i--)
            {
                card14 = card14.Substring(0, i * 2) + "," + card14.Remove(0, i * 2);
            }
            // The raw hand is removed here and added back at the end, in its comma-separated form.
            cardList.RemoveAt(0);
            for (int i = 0; i < cardList.Count; i++)
            {
                string str = cardList[i];
                // Each meld loses its first character and is then split into names: "xAABBCCDD"
                // becomes "AA,BB,CC,DD", and "xAABBCC" becomes "AA,BB,CC".
                str = str.Remove(0, 1);
                int length = str.Length;
                if (length == 8)
                    str = str.Substring(0, 6) + "," + str.Remove(0, 6);
                str = str.Substring(0, 4) + "," + str.Remove(0, 4);
                str = str.Substring(0, 2) + "," + str.Remove(0, 2);
                cardList[i] = str;
            }
            // The hand goes last so the layout loop treats it as the concealed segment.
            cardList.Add(card14);

            int x = 62;//初始位置 x
            int y = 126;//初始位置 y
            int three = 130;//3个解尺寸
            int j = 102;//4个解尺寸
            int interval = 5;//单位距离
            int subInterval = 15;//花牌距离
            int startX = 0;//起始x坐标
            int length1 = 0;
            var scale = _threeCard.transform.localScale;
            float cardScale = scale.x;


            int index = 0;
            for (int j1 = 0; j1 < down.childCount; j1++)
            {
                UnityEngine.Object.Destroy(down.GetChild(j1).gameObject);
            }

            foreach (UISprite sp in sprite.Values)
            {
                sp.transform.parent.gameObject.SetActive(true);
            }

            for (int i1 = 0; i1 < cardList.Count; i1++)
            {
                // Empty entries are dropped, so stray commas produce no blank tile names.
                string[] cardArr = cardList[i1].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                if (i1 != (cardList.Count) - 1)
                {
                    for (int i2 = index + 1; i2 < index + 4; i2++)
                    {
                        sprite[Convert.ToString(i2)].transform.parent.gameObject.SetActive(false);
                    }
                    index += 3; //处理下一个
                    //组
                    length1 = three;
                    GameObject pre = _threeCard;
                    if (cardArr.Length == 4)
                    {
                        pre = _fourCard;
                        length1 = j;
                    }
                    GameObject gameObject = Func_CreateCard(pre, cardArr, down);
                    gameObject.transform.localScale = pre.transform.localScale;
                    if (startX == 0)
                    {
                        gameObject.transform.localPosition = new Vector3(x, y, 0);
                        if (cardArr.Length == 4)
                            startX = x + length1 + subInterval;
                        else
                            startX = x + length1;
                    }
                    else
                    {
                        if (cardArr.Length == 4)
                        {
                            gameObject.transform.localPosition = new Vector3(startX + interval + subInterval, y, 0);
                            startX = startX + interval + length1 + subInterval * 2;
                        }
                        else
                        {
                            gameObject.transform.localPosition = new Vector3(startX + interval, y, 0);
                            startX = startX + interval + length1;
                        }
                    }

                }
                else
                {
                    // As in Func_InitCards, one copy of the drawn tile is removed from the
                    // concealed list before the slots are filled.
                    List<string> list = new List<string>(cardArr);
                    list.Remove(matchInfo.champion_windata[1]);
                    for (int i2 = 1; i2 <= list.Count; i2++)
                    {
                        sprite[Convert.ToString(index + i2)].spriteName = list[i2 - 1];
                    }
                }
            }

            //设置摸的那张牌
            sprite["14"].spriteName = matchInfo.champion_windata[1];
            var btnWx = _panelShare.Find("Container_share/btn_wx").gameObject;
            var btnFriend = _panelShare.Find("Container_share/btn_pyq").gameObject;
            _panelShare.Find("Container_photo/logo").gameObject.SetActive(true);
            _panelShare.Find("Container_share/btn_savepc").gameObject.SetActive(true);
            _panelShare.Find("Container_share/btn_save").gameObject.SetActive(false);
            // Both WeChat buttons need the app installed and sending supported. Save-to-PC is
            // always shown and phone save is always hidden here.
            if (Main.instance.IsInstallWechat() && Main.instance.IsSuportSendToWechat())
            {
                btnWx.SetActive(true);
                btnFriend.SetActive(true);
            }
            else
            {
                btnWx.SetActive(false);
                btnFriend.SetActive(false);
            }
            //
            Func_InitRoleInfo(_panelShare.Find("Container_photo"));
        }

        /// <summary>
        /// Fills the grid's slots with one clone of gItem per fan, writes the balance label, and
        /// then shows the grid.
        /// </summary>
        private void SetShareFanData(GameObject tgird, GameObject gItem)
        {
            // Clones left over from a previous hand are cleared out of the slots first.
            HideChild(tgird.transform.Find("item"));
            int count0 = 0;
            _panelNormal.Find("item").gameObject.SetActive(false);
            foreach (string str in gProxy.Fans.Keys)
            {
                // Stops at the last "itemN" slot under the grid's item node.
                if (count0 > tgird.transform.Find("item").childCount - 1)
                    return;
                GameObject gameObj = NGUITools.AddChild(tgird.transform.Find("item").Find("item" + count0).gameObject, gItem);
                string[] fantypes = str.Split(' ');
                gameObj.transform.Find("Label_name").GetComponent<UILabel>().text = fantypes[0];
                // Text id "160047" formats the fan multiple.
                gameObj.transform.Find("Label_fan").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("160047", gProxy.Fans[str]);
                gameObj.transform.gameObject.SetActive(true);
                count0++;
            }

            // Each grid has its own balance label, written the same way as in
            // Func_InitShareNormal.
            var balance = tgird.transform.Find("bg/bg_right/Label").GetComponent<UILabel>();
            balance.text = "kld  " + gProxy.Scores[0];
            tgird.SetActive(true);
        }

        /// <summary>
        /// Destroys the children of each slot under par, which are the clones placed into it, and
        /// keeps the slots themselves.
        /// </summary>
        private void HideChild(Transform par)
        {
            int count = par.childCount;
            for (int i = 0; i < count; i++)
            {
                Transform child = par.GetChild(i);
                for (int j = 0; j < child.childCount; j++)
                {
                    NGUITools.DestroyImmediate(child.GetChild(j).gameObject);
                }
            }
        }
        // 扣牌
        public void FinishKouCard(GameObject go)
        {
            // HuKouCards is cut into two-character names, so "AABB" gives two names. An odd
            // trailing character is dropped, and an empty string leaves koupai null.
            string combineKou = _yanShanProxy.HuKouCards;
            string[] koupai = null;
            if (!string.IsNullOrEmpty(combineKou))
            {
                koupai = new string[combineKou.Length / 2];
                int k = 0;
                for (int j = 0; j < combineKou.Length / 2; j++)
                {
                    koupai[j] = combineKou.Substring(k, 2);
                    k += 2;
                }
            }
            var koucard = _panelCard.Find("koucard");
            // One koucard child is shown per name and any extra children are hidden; names beyond
            // the child count are not shown.
            if (koupai != null && koupai.Length > 0)
            {
                for (int j = 0; j < koucard.childCount; j++)
                {
                    Transform childCard = koucard.GetChild(j);
                    if (j < koupai.Length)
                    {
                        childCard.Find("Sprite").GetComponent<UISprite>().spriteName = koupai[j];
                        // Both the frame and the inner sprite take KouCardSgCoLor.
                        childCard.GetComponent<UISprite>().color = _yanShanProxy.KouCardSgCoLor;
                        childCard.Find("Sprite").GetComponent<UISprite>().color = _yanShanProxy.KouCardSgCoLor;
                        childCard.gameObject.SetActive(true);
                    }
                    else
                        childCard.gameObject.SetActive(false);
                }
                // The tips node is shown or hidden together with the koucard group.
                koucard.Find("tips").gameObject.SetActive(true);
                koucard.gameObject.SetActive(true);
            }
            else
            {
                koucard.Find("tips").gameObject.SetActive(false);
                koucard.gameObject.SetActive(false);
            }
            // The object that raised the callback is reactivated in both branches.
            go.SetActive(true);
        }
        /// <summary>
        /// Adds a tint step for bg_kou before the base handling. Its "3" child's material gets full
        /// alpha when HuKouCards holds something other than "0", and an alpha of 1 out of 255
        /// otherwise.
        /// </summary>
        protected override void Func_Finish(GameObject go)
        {
            if (go != null && go.name == "bg_kou")
            {
                var bg_kou = _panelfan.Find("bg_kou");
                // Changing sharedMaterials edits the shared material, so the tint applies to every
                // renderer that uses it.
                var tgird = bg_kou.Find("3").GetComponent<MeshRenderer>();
                // IsNullOrEmpty already covers zero length, so the values that pick the faint tint
                // are null, empty and "0".
                if (!string.IsNullOrEmpty(_yanShanProxy.HuKouCards)
                    && _yanShanProxy.HuKouCards.Length > 0
                    && !_yanShanProxy.HuKouCards.Equals("0"))
                    tgird.sharedMaterials[0].SetColor("_tintColor", new Color32(255, 255, 255, 255));
                else
                    tgird.sharedMaterials[0].SetColor("_tintColor", new Color32(255, 255, 255, 1));
            }
            // Base Func_Finish runs for every object, bg_kou included.
            base.Func_Finish(go);
        }
    }
}
