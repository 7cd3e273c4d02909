/*
 * Runs the menu layer of the card table. Func_Init, which the load notification triggers, picks
 * one menu view class from the game type and room type. It then hooks that view's button events to
 * handlers here, and HandleNotification passes PureMVC notifications on to the same view. Most
 * button handlers set TableMessageEvent's message delay and then send a short action code through
 * GameClient.sendPlayAction. Friend-table buttons instead raise notifications or build invitation
 * shares from FriendTable settings. The JzdDeskProxy fetched in the constructor holds the toggles
 * that handlers flip and read across calls. The destroy notification stops the view's clocks and
 * clears ViewComponent.
 */
namespace VeltaVia
{
    using VelneRel;
    using PelleVex;
    using RenvoVio.BaseCom;
    using RenvoVio.GameHall;
    using PureMVC.Interfaces;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Text;
    using UnityEngine;
    using XLua;
    using GameClient = RenvoVio.GameHall.GameClient;

    public class GAJzdMenuMediator : GAMediatorBase
    {
        /// <summary>
        /// Registration name, also passed to the base constructor as the same literal. Every
        /// constant below is a notification name whose value starts with this text.
        /// ListNotificationInterests and HandleNotification repeat those values as literals rather
        /// than using the constants, so a changed value has to be edited in three places.
        /// </summary>
        public const string NAME = "JzdMenuMediator";
        public const string LOAD = "JzdMenuMediatorload";
        public const string SHOW = "JzdMenuMediatorshow";
        public const string CLOSE = "JzdMenuMediatorclose";
        public const string HIDE = "JzdMenuMediatorhide";
        public const string DESTROY = "JzdMenuMediatordestroy";
        public const string UPDATEDIFEN = "JzdMenuMediatorupdatedifen";
        public const string UPDATEBEISHU = "JzdMenuMediatorupdatebeishu";
        /// <summary>
        /// Some values contain spaces. Names are compared as whole strings with ordinary equality,
        /// so the spaces must match exactly between sender and handler.
        /// </summary>
        public const string SHOWJIAOFENBUTTON = "JzdMenuMediatorshow jiaofen button";
        public const string HIDEJIAOFENBUTTON = "JzdMenuMediatorhide jiaofen button";
        public const string SHOWCHUAIBUTTON = "JzdMenuMediatorshow chuai button";
        public const string HIDECHUAIBUTTON = "JzdMenuMediatorhide chuai button";
        public const string SHOWFANCHUAIBUTTON = "JzdMenuMediatorshow fan chuai button";
        public const string HIDEFANCHUAIBUTTON = "JzdMenuMediatorhide fan chuai button";
        public const string SHOWUSERCALLTEXTLABEL = "JzdMenuMediatorshowusercalltextlabel";
        public const string SHOWCHUPAIBUTTONS = "JzdMenuMediatorshowchupaibuttons";
        public const string HIDECHUPAIBUTTONS = "JzdMenuMediatorhidechupaibuttons";
        public const string SHOWYAPBUQIBTN = "JzdMenuMediatorshowyapbuqibtn";
        /// <summary>
        /// The suffix is upper case while SHOWYAPBUQIBTN's is lower case. String equality in
        /// HandleNotification is case-sensitive, so senders must use this exact spelling.
        /// </summary>
        public const string HIDEYAOBUQIBTN = "JzdMenuMediatorHIDEYAOBUQIBTN";
        public const string SHOWCHUAIORFANCHUAILABEL = "JzdMenuMediatorshowchuaiorfanchuailabel";
        public const string SHOWTIMECLOCK = "JzdMenuMediatorshowtimeclock";
        public const string SETBUTTONEXITTOGGLEACTIVE = "JzdMenuMediatorsetbuttonexittoggleactive";
        public const string SHOWORHIDECANCERTUOGUAN = "JzdMenuMediatorshoworhidecancertuoguan";
        public const string SHOWWAITTING = "JzdMenuMediatorshowwaitting";
        public const string SETBTNTOGGLEEXITSTATE = "JzdMenuMediatorsetbtntoggleexitstate";
        public const string SETTOPINFOACTIVE = "JzdMenuMediatorsettopinfoactive";
        public const string SHOWINTERTINGLABEL = "JzdMenuMediatorshowintertinglabel";
        /// <summary>
        /// The value's wording differs from the constant's name. HandleNotification matches on the
        /// value, and that branch calls the view's Func_ShowGetAwardTips.
        /// </summary>
        public const string SHOWGETAWARDTIPSBYOPENBOX = "JzdMenuMediatorshowgetcrabtips";
        public const string SETBTNCHUPAIALPHA = "JzdMenuMediatorsetbtnchupaialpha";
        public const string UPDATEBATTERY = "JzdMenuMediatorupdatebattery";
        public const string SHOWEMPTYDESKMENS = "JzdMenuMediatorshowemptydeskmens";
        public const string SETBTNEXITBISAI = "JzdMenuMediatorsetbtnexitbisai";
        public const string SENDPOKERS = "JzdMenuMediatorSendPokers";
        public const string SETBTNRANKINGSTATE = "JzdMenuMediatorsetbtnrankingstate";
        public const string SETBTNRANKINGACTIVE = "JzdMenuMediatorsetbtnrankingactive";
        public const string SETBTNEXITBISAIENABLE = "JzdMenuMediatorsetbtnexitbisaienable";
        public const string UPDATE_READYBUTTON = "JzdMenuMediatorupdate_readybutton";
        public const string SET_FRIENDTABLEBUTTONSACTIVE = "JzdMenuMediatorset_friendtablebuttonsactive";
        public const string UPDATEFTABLESTARTGAMEBUTTON = "JzdMenuMediatorupdateftablestartgamebutton";
        public const string SHOWJZDFIVECALLBUTTONS = "JzdMenuMediatorshowjzdfivecallbuttons";
        public const string SHOWUSERTALKEFFECT = "JzdMenuMediatorshowusertalkeffect";
        public const string HIDEALLUSERTALKEFFECT = "JzdMenuMediatorHIDEALLUSERTALKEFFECT";
        public const string SHOWWAITINGLABLE = "JzdMenuMediatorshowwaitinglable";
        public const string INIT_MICPOSITION = "JzdMenuMediatorinit_micposition";
        public const string SETALLOPERBUTTONHIDE = "JzdMenuMediatorsetalloperbuttonhide";
        public const string STARTTIMEERBANK = "JzdMenuMediatorstarttimeerbank";
        public const string CLOSECALLSCOREBUTTONS = "JzdMenuMediatorclosecallscorebuttons";
        /// <summary>
        /// The value says expose_identity, and HandleNotification routes that value to the view's
        /// Func_ConfirmIdentity.
        /// </summary>
        public const string CONFIRM_IDENTITY = "JzdMenuMediatorexpose_identity";
        public const string SHOWYSWANGSANCALLBUTTONS = "JzdMenuMediatorshowyswangsancallbuttons";
        public const string UPDATETOPINFO = "JzdMenuMediatorupdatetopinfo";
        public const string SHOWGIVEUPBUTTONS = "JzdMenuMediatorshowgiveupbuttons";
        public const string HIDEJIAOFENBUTTONBYROUND = "JzdMenuMediatorhidejiaofenbuttonbyround";
        public const string INIT_FTABLELUCKBOXPOSITION = "JzdMenuMediatorinit_ftableluckboxposition";
        private int index;
        /// <summary>
        /// Time.time of the last exit-after-game tip shown in Func_Functionnomal. It starts at 0,
        /// so the first tip appears once the game clock passes 3 seconds.
        /// </summary>
        private float currentTime;
        /// <summary>
        /// Delay handed to TableMessageEvent.SetMessageDelayTime just before most action codes are
        /// sent. The constructor sets it to 0.25 and nothing here changes it.
        /// </summary>
        private float delaytime;
        /// <summary>
        /// Shared desk proxy holding the exit-toggle, top-info, dipai-visibility and friend-card
        /// state that several handlers below read and flip.
        /// </summary>
        private GAJzdDeskProxy ddzproxy;

        public GAJzdMenuMediator() : base("JzdMenuMediator")
        {
            // Set here rather than at the declaration, and used by every delayed send in this
            // class.
            this.delaytime = 0.25f;
            // Looked up once at construction, so JzdDeskProxy must already be registered with the
            // facade. Otherwise the as-cast yields null, and handlers that touch ddzproxy fail
            // when they run.
            this.ddzproxy = Facade.RetrieveProxy("JzdDeskProxy") as GAJzdDeskProxy;
        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        public override void Func_Init()
        {
            // Game type and current room are read once. The room is only read inside the four
            // game-type branches.
            RenvoVio.BaseCom.GameId_Type gameIdType = GlobalVar.GetGameIdType(GlobalVar.GAME_ID);
            GameRoom curGameRoom = RenvoVio.BaseCom.GameClient.GetCurGameRoom();
            // Every view class below is built from the same Ddzmenu UI asset; only the class
            // differs.
            UIAsset uIAsset = GAAssetsManager.Instance.GetUIAsset(GAUILib.Ddzmenu);
            // One branch per supported game type. No branch assigns ViewComponent for other types,
            // so the event hookups below rely on one of these four matching.
            if (gameIdType == RenvoVio.BaseCom.GameId_Type.GAMEID_JIANZHAODAN3)
            {
                // room_Type 5 selects the FriendTable view class in each game type's branch. Only
                // this branch also tests room_Type 4, which selects the champ view.
                if (curGameRoom.room_Type == 5)
                {
                    this.ViewComponent = new GAJzdFriendTableMeunView(uIAsset);
                }
                else if (curGameRoom.room_Type == 4)
                {
                    this.ViewComponent = new GAJzdChampMenuView(uIAsset);
                }
                else
                {
                    this.ViewComponent = new GAJzdMenuView(uIAsset);
                }
            }
            else if (gameIdType == RenvoVio.BaseCom.GameId_Type.GAMEID_JIANZHAODAN5)
            {
                if (curGameRoom.room_Type == 5)
                {
                    this.ViewComponent = new GAJzdFiveFriendTableMenuView(uIAsset);
                }
                else
                {
                    this.ViewComponent = new GAJzdFiveMenuView(uIAsset);
                }
            }
            else if (gameIdType == RenvoVio.BaseCom.GameId_Type.GAMEID_JIANZHAODAN4)
            {
                if (curGameRoom.room_Type == 5)
                {
                    this.ViewComponent = new JzdFourFriendTableMenuView(uIAsset);
                }
                else
                {
                    this.ViewComponent = new JzdFourMenuView(uIAsset);
                }
            }
            else if (gameIdType == RenvoVio.BaseCom.GameId_Type.GAMEID_YSJZD3)
            {
                if (curGameRoom.room_Type == 5)
                {
                    this.ViewComponent = new YsWangSanFriendTableMenuView(uIAsset);
                }
                else
                {
                    this.ViewComponent = new YsWangSanMenuView(uIAsset);
                }
            }
            // Hook every view event before base.Func_Init runs. If base initialisation makes the
            // view raise loadFinish or any button event, a handler is then already attached.
            this.ViewComponent.loadFinish += new Action(this.Func_LoadFinish);
            this.ViewComponent.functionVar += new Action<string>(this.Func_Function);
            this.ViewComponent.btnbacktolobbyVar += new Action(this.Func_BtnBackToLobby);
            this.ViewComponent.btnstartgameVar += new Action(this.Func_BtnStartGame);
            this.ViewComponent.functionnomalVar += new Action<string, bool>(this.Func_Functionnomal);
            this.ViewComponent.functionTuoguanVar += new Action(this.Func_FunctionTuoguan);
            this.ViewComponent.onPressRankingVar += new Action<bool>(this.Func_OnPressRanking);
            this.ViewComponent.onPressfTableButtonsVar += new Action<GameObject>(this.Func_OnPressfTableButtons);
            this.ViewComponent.setMicPosVar += new Action<Transform>(this.Func_SetMicPos);
            this.ViewComponent.onpressFirstRoundButtonsVar += new Action<GameObject>(this.Func_OnpressFirstRoundButtons);
            this.ViewComponent.onpressSecondRoundButtonsVar += new Action<GameObject>(this.Func_OnpressSecondRoundButtons);
            this.ViewComponent.onpressThirdRoundButtonsVar += new Action<GameObject>(this.Func_OnpressThirdRoundButtons);
            this.ViewComponent.onpressFouthRoundButtonsVar += new Action<GameObject>(this.Func_OnpressFouthRoundButtons);
            this.ViewComponent.onpressFifthRoundButtonsVar += new Action<GameObject>(this.Func_OnpressFifthRoundButtons);
            this.ViewComponent.onSetFriendCardDataVar += new Action<string[]>(this.Func_OnSetFriendCardData);
            this.ViewComponent.onpressYsFirstRoundButtonsVar += new Action<GameObject>(this.Func_OnpressYsFirstRoundButtons);
            this.ViewComponent.onpressYsSecondRoundButtonsVar += new Action<GameObject>(this.Func_OnpressYsSecondRoundButtons);
            this.ViewComponent.onpressYsThirdRoundButtonsVar += new Action<GameObject>(this.Func_OnpressYsThirdRoundButtons);
            this.ViewComponent.onpressYsFouthRoundButtonsVar += new Action<GameObject>(this.Func_OnpressYsFouthRoundButtons);
            this.ViewComponent.onpressYsFifthRoundButtonsVar += new Action<GameObject>(this.Func_OnpressYsFifthRoundButtons);
            this.ViewComponent.onPressConfirmGiveUpVar += new Action<GameObject>(this.Func_OnPressConfirmGiveUp);
            this.ViewComponent.setLuckBoxPosVar += new Action<Transform>(this.Func_SetLuckBoxPos);
            // After base initialisation the view is created hidden. A later show notification
            // makes it visible.
            base.Func_Init();
            this.ViewComponent.Func_Show(false);
        }

        public override void OnRemove()
        {
            // Unsubscribing with a fresh delegate works because C# delegate equality compares
            // target and method, not instance. Each line mirrors one subscription in Func_Init and
            // must be kept in step with it.
            this.ViewComponent.loadFinish -= new Action(this.Func_LoadFinish);
            this.ViewComponent.functionVar -= new Action<string>(this.Func_Function);
            this.ViewComponent.btnbacktolobbyVar -= new Action(this.Func_BtnBackToLobby);
            this.ViewComponent.btnstartgameVar -= new Action(this.Func_BtnStartGame);
            this.ViewComponent.functionnomalVar -= new Action<string, bool>(this.Func_Functionnomal);
            this.ViewComponent.functionTuoguanVar -= new Action(this.Func_FunctionTuoguan);
            this.ViewComponent.onPressRankingVar -= new Action<bool>(this.Func_OnPressRanking);
            this.ViewComponent.onPressfTableButtonsVar -= new Action<GameObject>(this.Func_OnPressfTableButtons);
            this.ViewComponent.setMicPosVar -= new Action<Transform>(this.Func_SetMicPos);
            this.ViewComponent.onpressFirstRoundButtonsVar -= new Action<GameObject>(this.Func_OnpressFirstRoundButtons);
            this.ViewComponent.onpressSecondRoundButtonsVar -= new Action<GameObject>(this.Func_OnpressSecondRoundButtons);
            this.ViewComponent.onpressThirdRoundButtonsVar -= new Action<GameObject>(this.Func_OnpressThirdRoundButtons);
            this.ViewComponent.onpressFouthRoundButtonsVar -= new Action<GameObject>(this.Func_OnpressFouthRoundButtons);
            this.ViewComponent.onpressFifthRoundButtonsVar -= new Action<GameObject>(this.Func_OnpressFifthRoundButtons);
            this.ViewComponent.onSetFriendCardDataVar -= new Action<string[]>(this.Func_OnSetFriendCardData);
            this.ViewComponent.onpressYsFirstRoundButtonsVar -= new Action<GameObject>(this.Func_OnpressYsFirstRoundButtons);
            this.ViewComponent.onpressYsSecondRoundButtonsVar -= new Action<GameObject>(this.Func_OnpressYsSecondRoundButtons);
            this.ViewComponent.onpressYsThirdRoundButtonsVar -= new Action<GameObject>(this.Func_OnpressYsThirdRoundButtons);
            this.ViewComponent.onpressYsFouthRoundButtonsVar -= new Action<GameObject>(this.Func_OnpressYsFouthRoundButtons);
            this.ViewComponent.onpressYsFifthRoundButtonsVar -= new Action<GameObject>(this.Func_OnpressYsFifthRoundButtons);
            this.ViewComponent.onPressConfirmGiveUpVar -= new Action<GameObject>(this.Func_OnPressConfirmGiveUp);
            this.ViewComponent.setLuckBoxPosVar -= new Action<Transform>(this.Func_SetLuckBoxPos);
            // Events are detached before the base removal so the view can no longer call back into
            // this mediator afterwards.
            base.OnRemove();
        }

        private void Func_OnPressfTableButtons(GameObject go)
        {
            // Branches on the pressed object's name. btnfriend sends an image invite and
            // btnshare_MicroMsg a text invite. btncancerroom sends give up with true, while
            // btnLeaveRoom and btnback send it with false. btnstartgame and btnready send ready
            // with true, and btncancerready sends ready with false. Any other name does nothing.
            string name = go.name;
            if (name != null)
            {
                GPS_proxy proxy;
                if (!(name == "btnfriend"))
                {
                    if (name == "btnshare_MicroMsg")
                    {
                        this.Func_SendTxtInviteFriend();
                    }
                    else if (name == "btncancerroom")
                    {
                        base.SendNotification("give up friend table", true);
                    }
                    else if (name == "btnstartgame")
                    {
                        base.SendNotification("ready friend table", true);
                        if (this.ViewComponent != null)
                        {
                            // After asking to start, the friend-table buttons are hidden so the
                            // request cannot be sent twice from this menu.
                            this.ViewComponent.Func_SetfTableMenuButtonsActive(false);
                        }
                    }
                    else if (!(name == "btnLeaveRoom"))
                    {
                        if (name == "btnback")
                        {
                            base.SendNotification("give up friend table", false);
                        }
                        else if (!(name == "btnready"))
                        {
                            if (name == "btncancerready")
                            {
                                base.SendNotification("ready friend table", false);
                            }
                        }
                        else
                        {
                            // The GPS room check runs only when the GPS proxy exists and its Check
                            // flag is set. The ready notification below is sent either way, after
                            // the check call.
                            proxy = Facade.RetrieveProxy("GPS_proxy") as GPS_proxy;
                            if ((proxy != null) && proxy.Check)
                            {
                                GPSManager.Instance.Check_inRoom_and_RS(true);
                            }
                            base.SendNotification("ready friend table", true);
                        }
                    }
                    else
                    {
                        base.SendNotification("give up friend table", false);
                    }
                }
                else
                {
                    this.Func_InviteFriend();
                }
            }
        }

        private void Func_InviteFriend()
        {
            // Text ids for the cost-way suffix, indexed by FriendTable.GetCurCostWay(). A cost way
            // of 3 or more adds no suffix.
            string[] strArray = new string[] { "280114", "280115", "280116" };
            // Both the install check and the send-support check must pass. Otherwise the public
            // alert at the end of this method is shown instead of a share.
            if (Main.instance.IsInstallWechat() && Main.instance.IsSuportSendToWechat())
            {
                string title;
                string curFriendTableId = FriendTable.GetCurFriendTableId();
                Texture2D content = (Texture2D) GAShareIconResManager.InstanceVar.Func_GetCurTextureByName("share_04");
                // The share link is the url of the server config entry with that key, followed by
                // room= and the current friend-table id.
                string str3 = GAAssetsManager.Instance.SvrConfig[100100026u].url + "room=" + curFriendTableId;
                int num = 0;
                int num2 = 0;
                int num3 = 0;
                GameTable m_gameTable = TableMessageEvent.m_gameTable;
                if (m_gameTable != null)
                {
                    // Empty seats are site_count minus seated players. For example 4 seats with 3
                    // players gives 1. With no current table all three counts stay 0.
                    num = m_gameTable.getPlayerNum();
                    num2 = m_gameTable.site_count;
                    num3 = num2 - num;
                }
                string[] strArray2 = null;
                string[] strArray3 = new string[] { "280072", "280073", "280129", "340014", "340015", "340016" };
                string[] strArray4 = new string[] { "280072", "280073", "280074", "280127", "280128" };
                string[] strArray5 = new string[] { "280072", "280073", "280074" };
                string[] strArray6 = new string[] { "383007", "383008", "383009", "383010", "383011" };
                string id = string.Empty;
                RenvoVio.BaseCom.GameId_Type gameIdType = GlobalVar.GetGameIdType(GlobalVar.GAME_ID);
                // The game type picks both the description text id and the play-way text table.
                // For any other type strArray2 stays null, so the play-way loop below needs one of
                // these four types.
                if (gameIdType == RenvoVio.BaseCom.GameId_Type.GAMEID_JIANZHAODAN3)
                {
                    id = "280041";
                    strArray2 = strArray3;
                }
                else if (gameIdType == RenvoVio.BaseCom.GameId_Type.GAMEID_JIANZHAODAN4)
                {
                    id = "280130";
                    strArray2 = strArray4;
                }
                else if (gameIdType == RenvoVio.BaseCom.GameId_Type.GAMEID_YSJZD3)
                {
                    id = "383005";
                    strArray2 = strArray6;
                }
                else if (gameIdType == RenvoVio.BaseCom.GameId_Type.GAMEID_JIANZHAODAN5)
                {
                    id = "280079";
                    strArray2 = strArray5;
                }
                // The description text is fetched with the table id and the empty-seat count as
                // arguments.
                string byID = GATextManager.Instance.GetByID(id, FriendTable.GetCurFriendTableId(), num3.ToString());
                if (FriendTable.GetClubId() > 0)
                {
                    // Club ids are left-padded with zeros to at least four digits. For example 7
                    // becomes 0007, and 12345 stays 12345.
                    byID = byID + GATextManager.Instance.GetByID("130223", FriendTable.GetClubId().ToString().PadLeft(4, '0'));
                }
                List<int> spePlayWays = FriendTable.GetSpePlayWays();
                string str5 = string.Empty;
                // Each special play way is an index into the game's text table. Indexes past the
                // end are skipped. With the five-player table of 3 entries, a play way of 3 adds
                // nothing.
                for (int i = 0; i < spePlayWays.Count; i++)
                {
                    int num6 = spePlayWays[i];
                    if (num6 < strArray2.Length)
                    {
                        str5 = str5 + GATextManager.Instance.GetByID(strArray2[num6]);
                    }
                }
                // Extra suffix texts are appended in a fixed order: play ways, then the no-daoju
                // note, then the mobile-registration note, then the cost way.
                if (!FriendTable.CanUseDaoJu())
                {
                    str5 = str5 + GATextManager.Instance.GetByID("340020");
                }
                if (FriendTable.ReqRegMobile())
                {
                    str5 = str5 + GATextManager.Instance.GetByID("340028");
                }
                if (FriendTable.GetCurCostWay() < strArray.Length)
                {
                    str5 = str5 + GATextManager.Instance.GetByID(strArray[FriendTable.GetCurCostWay()]);
                }
                // The title is text 280042 filled with the max game count and the difen, followed
                // by the collected suffix.
                title = GATextManager.Instance.GetByID("280042", FriendTable.GetMaxGameCount().ToString(), FriendTable.GetCurDifen().ToString()) + str5;
                // The share icon texture is sent as JPG bytes together with the description, link
                // and title in one ShareWxData body.
                GameFacade.Instance.SendNotification("opensharecodetofriend", new ShareWxData(byID, str3, title, content.EncodeToJPG()));
            }
            else
            {
                base.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("310000"), GATextManager.Instance.GetByID("310001"), GATextManager.Instance.GetByID("310002")));
            }
        }

        private void Func_SendTxtInviteFriend()
        {
            // Same cost-way text table as the image invite.
            string[] strArray = new string[] { "280114", "280115", "280116" };
            if (Main.instance.IsInstallWechat() && Main.instance.IsSuportSendToWechat())
            {
                string curFriendTableId = FriendTable.GetCurFriendTableId();
                GameRoom curGameRoom = RenvoVio.BaseCom.GameClient.GetCurGameRoom();
                int num = 0;
                int num2 = 0;
                int num3 = 0;
                GameTable m_gameTable = TableMessageEvent.m_gameTable;
                if (m_gameTable != null)
                {
                    num = m_gameTable.getPlayerNum();
                    num2 = m_gameTable.site_count;
                    num3 = num2 - num;
                }
                // Builds the same play-way, daoju, mobile and cost-way suffix as
                // Func_InviteFriend. Here the game-name text ids differ and take no arguments.
                string[] strArray2 = null;
                string[] strArray3 = new string[] { "280072", "280073", "280129", "340014", "340015", "340016" };
                string[] strArray4 = new string[] { "280072", "280073", "280074", "280127", "280128" };
                string[] strArray5 = new string[] { "280072", "280073", "280074" };
                string[] strArray6 = new string[] { "383007", "383008", "383009", "383010", "383011" };
                string id = string.Empty;
                RenvoVio.BaseCom.GameId_Type gameIdType = GlobalVar.GetGameIdType(GlobalVar.GAME_ID);
                if (gameIdType == RenvoVio.BaseCom.GameId_Type.GAMEID_JIANZHAODAN3)
                {
                    id = "330040";
                    strArray2 = strArray3;
                }
                else if (gameIdType == RenvoVio.BaseCom.GameId_Type.GAMEID_JIANZHAODAN4)
                {
                    id = "330046";
                    strArray2 = strArray4;
                }
                else if (gameIdType == RenvoVio.BaseCom.GameId_Type.GAMEID_YSJZD3)
                {
                    id = "330052";
                    strArray2 = strArray6;
                }
                else if (gameIdType == RenvoVio.BaseCom.GameId_Type.GAMEID_JIANZHAODAN5)
                {
                    id = "330039";
                    strArray2 = strArray5;
                }
                string byID = GATextManager.Instance.GetByID(id);
                List<int> spePlayWays = FriendTable.GetSpePlayWays();
                string str3 = string.Empty;
                for (int i = 0; i < spePlayWays.Count; i++)
                {
                    int num6 = spePlayWays[i];
                    if (num6 < strArray2.Length)
                    {
                        str3 = str3 + GATextManager.Instance.GetByID(strArray2[num6]);
                    }
                }
                if (!FriendTable.CanUseDaoJu())
                {
                    str3 = str3 + GATextManager.Instance.GetByID("340020");
                }
                if (FriendTable.ReqRegMobile())
                {
                    str3 = str3 + GATextManager.Instance.GetByID("340028");
                }
                if (FriendTable.GetCurCostWay() < strArray.Length)
                {
                    str3 = str3 + GATextManager.Instance.GetByID(strArray[FriendTable.GetCurCostWay()]);
                }
                string content = GATextManager.Instance.GetByID("280042", FriendTable.GetMaxGameCount().ToString(), FriendTable.GetCurDifen().ToString()) + str3;
                // The text share does not carry its data in the notification. It fills the shared
                // GAShareProxy fields first, then sends a bodiless notification, so these
                // assignments must come before the send.
                GAShareProxy proxy = GameFacade.Instance.RetrieveProxy("ShareProxy") as GAShareProxy;
                proxy.copyTypeVar = 2;
                // The empty-seat count goes into the title here rather than into the description.
                proxy.titleVar = GATextManager.Instance.GetByID("330042", num3.ToString());
                proxy.gameNameVar = byID;
                proxy.roomNumVar = GATextManager.Instance.GetByID("330043", FriendTable.GetCurFriendTableId());
                proxy.contentVar = content;
                // The club id is reset to empty when there is no club. Without that, a value left
                // on the long-lived proxy from an earlier share would be reused.
                if (FriendTable.GetClubId() > 0)
                {
                    proxy.ClubIDVar = FriendTable.GetClubId().ToString().PadLeft(4, '0');
                }
                else
                {
                    proxy.ClubIDVar = string.Empty;
                }
                GameFacade.Instance.SendNotification("open wechat share with text");
            }
            else
            {
                base.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("310000"), GATextManager.Instance.GetByID("310001"), GATextManager.Instance.GetByID("310002")));
            }
        }

        private void Func_OnPressRanking(bool pressed)
        {
            // Pressed opens the championship ranking and released closes it, so the panel tracks
            // the button state.
            if (pressed)
            {
                base.SendNotification("ChampinShipRankingMediatorshowchampinshipranking");
            }
            else
            {
                base.SendNotification("ChampinShipRankingMediatorcloseranking");
            }
        }

        private void Func_FunctionTuoguan()
        {
            // Sent with no message delay set, unlike the table actions in Func_Function.
            GameClient.sendPlayAction("Q");
        }

        private void Func_Functionnomal(string name, bool isprsss)
        {
            // Only presses act; the matching release call is ignored.
            if (isprsss)
            {
                if (name != null)
                {
                    if (!(name == "btnexittogol"))
                    {
                        if (name == "bg")
                        {
                            // Flips the top-info flag and shows the top info and the poker
                            // mediator's top dipai in opposite states.
                            this.ddzproxy.IsClickBgTopVar = !this.ddzproxy.IsClickBgTopVar;
                            base.SendNotification("JzdMenuMediatorsettopinfoactive", this.ddzproxy.IsClickBgTopVar);
                            base.SendNotification("JzdPokerMediatorsettopdipaiactive", !this.ddzproxy.IsClickBgTopVar);
                            // When dipai is not being shown, top info is forced on and dipai off.
                            // The stored flag still holds the flipped value. For example, with the
                            // flag going from true to false, the view ends with top info visible,
                            // and the next click flips the flag back to true.
                            if (!this.ddzproxy.IsShowDipaiVar)
                            {
                                base.SendNotification("JzdMenuMediatorsettopinfoactive", true);
                                base.SendNotification("JzdPokerMediatorsettopdipaiactive", false);
                            }
                        }
                        else if (name == "btnExitGame")
                        {
                            // Opens a confirm alert whose two actions are Func_CancerExit and
                            // Func_ConfirmExit. The last argument is passed as true.
                            base.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("2301113"), GATextManager.Instance.GetByID("2301118"), GATextManager.Instance.GetByID("2301117"), new Action(this.Func_CancerExit), new Action(this.Func_ConfirmExit), BtnColor.red, BtnColor.green, true));
                        }
                    }
                    else
                    {
                        // Toggles exit-after-game on the proxy, then pushes the new state to both
                        // the view and GameClient so they agree.
                        if (this.ddzproxy.IsSelecteExitVar)
                        {
                            this.ddzproxy.IsSelecteExitVar = false;
                        }
                        else
                        {
                            this.ddzproxy.IsSelecteExitVar = true;
                        }
                        this.ViewComponent.Func_SetBtnToogleExitState(this.ddzproxy.IsSelecteExitVar);
                        GameClient.SetExitAfterPartEnd(this.ddzproxy.IsSelecteExitVar);
                        // The tip shows only when turning the option on and more than 3 seconds
                        // after the last tip. For example, on at Time.time 10 shows it, and off
                        // then on again at 12 does not.
                        if (this.ddzproxy.IsSelecteExitVar && ((Time.time - this.currentTime) > 3f))
                        {
                            this.currentTime = Time.time;
                            string text = null;
                            text = GATextManager.Instance.GetByID("240005");
                            base.SendNotification("deal auto tween alert", new GAAlertTweenInfo(text, 2f, MsgType.Nomal));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Dismissing the exit alert changes nothing.
        /// </summary>
        private void Func_CancerExit()
        {
        }

        private void Func_ConfirmExit()
        {
            // Gives up only when a match room exists, using the current champ match's id. The mask
            // notification follows, and with no match room neither runs.
            MatchRoom curMatchRoom = XDataMessage.m_GameClient.curMatchRoom;
            if (curMatchRoom != null)
            {
                curMatchRoom.ClickMatchGiveUp(curMatchRoom.GetCurChampMatchObj().match_id);
                base.SendNotification("top price match giveup mask", true);
            }
        }

        private void Func_BtnBackToLobby()
        {
            base.SendNotification("back lobby");
        }

        private void Func_BtnStartGame()
        {
            // Requests a seat first, then shows the waiting text and makes the exit toggle
            // available while matching.
            XDataMessage.click_site_down();
            base.SendNotification("JzdMenuMediatorshowwaitting", "  新桌匹配中...");
            base.SendNotification("JzdMenuMediatorsetbuttonexittoggleactive", true);
        }

        private void Func_Function(string name)
        {
            // Maps a menu button name to an action code. Each case except btntishi and btnchupai
            // sets the message delay first. btnbuchu and btnyaobuqi both send the same bare K, and
            // names not listed do nothing.
            switch (name)
            {
                case "btnone":
                    TableMessageEvent.SetMessageDelayTime(this.delaytime);
                    GameClient.sendPlayAction("I01");
                    break;
                case "btntwo":
                    TableMessageEvent.SetMessageDelayTime(this.delaytime);
                    GameClient.sendPlayAction("I02");
                    break;
                case "btnthree":
                    TableMessageEvent.SetMessageDelayTime(this.delaytime);
                    GameClient.sendPlayAction("I03");
                    break;
                case "btnnocall":
                    TableMessageEvent.SetMessageDelayTime(this.delaytime);
                    GameClient.sendPlayAction("I00");
                    break;
                case "btnbuchu":
                    TableMessageEvent.SetMessageDelayTime(this.delaytime);
                    GameClient.sendPlayAction("K");
                    break;
                case "btntishi":
                    // The hint request is sent without setting the message delay.
                    GameClient.sendPlayAction("P");
                    break;
                case "btnchupai":
                    // The play button goes through Func_SendPoker, which adds the selected cards
                    // to the K code and sends nothing when none are selected.
                    this.Func_SendPoker();
                    break;
                case "btnyaobuqi":
                    TableMessageEvent.SetMessageDelayTime(this.delaytime);
                    GameClient.sendPlayAction("K");
                    break;
                case "btnchuai":
                    TableMessageEvent.SetMessageDelayTime(this.delaytime);
                    GameClient.sendPlayAction("I11");
                    break;
                case "btncmeishi":
                    TableMessageEvent.SetMessageDelayTime(this.delaytime);
                    GameClient.sendPlayAction("I10");
                    break;
                case "btnfanchuai":
                    TableMessageEvent.SetMessageDelayTime(this.delaytime);
                    GameClient.sendPlayAction("I21");
                    break;
                case "btnfmeishi":
                    TableMessageEvent.SetMessageDelayTime(this.delaytime);
                    GameClient.sendPlayAction("I20");
                    break;
            }
        }

        public override IList<string> ListNotificationInterests()
        {
            // These strings must match the comparisons in HandleNotification, since a notification
            // left out of this list is never delivered to this mediator.
            return new List<string> { 
                "JzdMenuMediatorshow", "JzdMenuMediatorload", "JzdMenuMediatorclose", "JzdMenuMediatordestroy", "JzdMenuMediatorhide", "JzdMenuMediatorupdatedifen", "JzdMenuMediatorupdatebeishu", "JzdMenuMediatorshow jiaofen button", "JzdMenuMediatorhide jiaofen button", "JzdMenuMediatorshow chuai button",
                "JzdMenuMediatorhide chuai button", "JzdMenuMediatorshow fan chuai button", "JzdMenuMediatorhide fan chuai button", "JzdMenuMediatorshowusercalltextlabel", "JzdMenuMediatorshowchupaibuttons", "JzdMenuMediatorsetbtnchupaialpha", "JzdMenuMediatorhidechupaibuttons", "JzdMenuMediatorshowyapbuqibtn", "JzdMenuMediatorHIDEYAOBUQIBTN", "JzdMenuMediatorshowchuaiorfanchuailabel",
                "JzdMenuMediatorshowtimeclock", "JzdMenuMediatorsetbuttonexittoggleactive", "JzdMenuMediatorshoworhidecancertuoguan", "JzdMenuMediatorshowwaitting", "JzdMenuMediatorsetbtntoggleexitstate", "JzdMenuMediatorsettopinfoactive", "JzdMenuMediatorshowintertinglabel", "JzdMenuMediatorshowgetcrabtips", "JzdMenuMediatorupdatebattery", "JzdMenuMediatorshowemptydeskmens",
                "JzdMenuMediatorSendPokers", "JzdMenuMediatorsetbtnexitbisai", "JzdMenuMediatorsetbtnrankingstate", "JzdMenuMediatorsetbtnrankingactive", "JzdMenuMediatorsetbtnexitbisaienable", "JzdMenuMediatorupdate_readybutton", "JzdMenuMediatorset_friendtablebuttonsactive", "JzdMenuMediatorupdateftablestartgamebutton", "JzdMenuMediatorshowjzdfivecallbuttons", "JzdMenuMediatorshowusertalkeffect",
                "JzdMenuMediatorHIDEALLUSERTALKEFFECT", "JzdMenuMediatorshowwaitinglable", "JzdMenuMediatorinit_micposition", "JzdMenuMediatorsetalloperbuttonhide", "JzdMenuMediatorstarttimeerbank", "JzdMenuMediatorclosecallscorebuttons", "JzdMenuMediatorexpose_identity", "JzdMenuMediatorshowyswangsancallbuttons", "JzdMenuMediatorinit_ftableluckboxposition", "JzdMenuMediatorupdatetopinfo",
                "JzdMenuMediatorshowgiveupbuttons", "JzdMenuMediatorhidejiaofenbuttonbyround"
             };
        }

        public override void HandleNotification(INotification notification)
        {
            // While the base mediator is waiting, every notification is queued. The load
            // notification also builds the view first, and load itself is queued too.
            if (base.waiting)
            {
                if (notification.Name.Equals("JzdMenuMediatorload"))
                {
                    this.Func_Init();
                }
                base.Func_Enqueue(notification);
            }
            else
            {
                string name;
                if ((name = notification.Name) != null)
                {
                    // Once no longer waiting, a load only hides the view; it does not rebuild it.
                    if (!(name == "JzdMenuMediatorload"))
                    {
                        if (name == "JzdMenuMediatorshow")
                        {
                            this.ViewComponent.Func_Show(true);
                        }
                        else if (name == "JzdMenuMediatorclose")
                        {
                        }
                        else if (name == "JzdMenuMediatorhide")
                        {
                            this.ViewComponent.Func_Hide();
                        }
                        else if (name == "JzdMenuMediatordestroy")
                        {
                            // Destroy stops the view's clocks and sets ViewComponent to null.
                            // After that, the branches that check ViewComponent for null simply do
                            // nothing.
                            this.Func_Exit();
                        }
                        else if (name == "JzdMenuMediatorupdatedifen")
                        {
                            // Bodies passed through ToString must not be null, or a
                            // NullReferenceException is thrown here.
                            this.ViewComponent.Func_UpdateDifen(notification.Body.ToString());
                        }
                        else if (name == "JzdMenuMediatorupdatebeishu")
                        {
                            this.ViewComponent.Func_Updatebeishu(notification.Body.ToString());
                        }
                        else if (name == "JzdMenuMediatorshow jiaofen button")
                        {
                            this.ViewComponent.Func_ShowJiaofenButton(notification.Body.ToString());
                        }
                        else if (name == "JzdMenuMediatorhide jiaofen button")
                        {
                            this.ViewComponent.Func_SetJiaofenButtonHide();
                        }
                        else if (name == "JzdMenuMediatorshow chuai button")
                        {
                            this.ViewComponent.Func_ShowchuaiButton();
                        }
                        else if (name == "JzdMenuMediatorhide chuai button")
                        {
                            this.ViewComponent.Func_SetChuaiButtonHide();
                        }
                        else if (name == "JzdMenuMediatorshow fan chuai button")
                        {
                            this.ViewComponent.Func_ShowFanchuaiButton();
                        }
                        else if (name == "JzdMenuMediatorhide fan chuai button")
                        {
                            this.ViewComponent.Func_SetFanChuaiButtonHide();
                        }
                        else if (name == "JzdMenuMediatorshowusercalltextlabel")
                        {
                            // Direct casts require the body to be that exact type. A wrong type
                            // throws InvalidCastException.
                            this.ViewComponent.Func_ShowUserTurnlabel((TextInfo) notification.Body);
                        }
                        else if (name == "JzdMenuMediatorshowchupaibuttons")
                        {
                            this.ViewComponent.Func_ShowChupaiButton((bool) notification.Body);
                        }
                        else if (name == "JzdMenuMediatorhidechupaibuttons")
                        {
                            this.ViewComponent.Func_SetChupaiButtonHide();
                        }
                        else if (name == "JzdMenuMediatorshowyapbuqibtn")
                        {
                            this.ViewComponent.Func_ShowYaobuqiBtn();
                        }
                        else if (name == "JzdMenuMediatorHIDEYAOBUQIBTN")
                        {
                            this.ViewComponent.Func_SetYaoBuQiBtnHide();
                        }
                        else if (name == "JzdMenuMediatorshowchuaiorfanchuailabel")
                        {
                            // Unboxing with (int) needs a boxed int exactly. A boxed long or short
                            // body throws.
                            this.ViewComponent.Func_SetChuaiOrFanchuailabel((int) notification.Body);
                        }
                        else if (name == "JzdMenuMediatorshowtimeclock")
                        {
                            // This is a direct cast, unlike the as-cast of the timer-bank branch,
                            // so a wrong body type throws here.
                            this.ViewComponent.Func_ShowTimeBySite((TimeInfo) notification.Body);
                        }
                        else if (name == "JzdMenuMediatorsetbuttonexittoggleactive")
                        {
                            this.ViewComponent.Func_ShowExitToggleButton((bool) notification.Body);
                        }
                        else if (name == "JzdMenuMediatorshoworhidecancertuoguan")
                        {
                            this.ViewComponent.Func_ShowOrHideTuoGuan((bool) notification.Body);
                        }
                        else if (name == "JzdMenuMediatorshowwaitting")
                        {
                            this.ViewComponent.Func_ShowWaiting(notification.Body.ToString());
                        }
                        else if (name == "JzdMenuMediatorsetbtntoggleexitstate")
                        {
                            this.ViewComponent.Func_SetBtnToogleExitState((bool) notification.Body);
                        }
                        else if (name == "JzdMenuMediatorsettopinfoactive")
                        {
                            this.ViewComponent.Func_SetTopInfoActive((bool) notification.Body);
                        }
                        else if (name == "JzdMenuMediatorshowintertinglabel")
                        {
                            this.ViewComponent.Func_ShowInstertingTalk((HeroInfo) notification.Body);
                        }
                        else if (name == "JzdMenuMediatorshowgetcrabtips")
                        {
                            this.ViewComponent.Func_ShowGetAwardTips();
                        }
                        else if (name == "JzdMenuMediatorsetbtnchupaialpha")
                        {
                            this.ViewComponent.Func_SetBtnChupaiState((bool) notification.Body);
                        }
                        else if (name == "JzdMenuMediatorupdatebattery")
                        {
                            // The battery level must arrive boxed as a float. A boxed double would
                            // fail to unbox.
                            this.ViewComponent.Func_UpdateBatterty((float) notification.Body);
                        }
                        else if (name == "JzdMenuMediatorshowemptydeskmens")
                        {
                            this.ViewComponent.Func_ShowEmptyDeskBtn((bool) notification.Body);
                        }
                        else if (name == "JzdMenuMediatorSendPokers")
                        {
                            // Lets other code trigger the same card send as pressing the play
                            // button.
                            this.Func_SendPoker();
                        }
                        else if (name == "JzdMenuMediatorsetbtnexitbisai")
                        {
                            this.ViewComponent.Func_SetBtnExitBiSaiActive((bool) notification.Body);
                        }
                        else if (name == "JzdMenuMediatorsetbtnrankingstate")
                        {
                            if (this.ViewComponent != null)
                            {
                                this.ViewComponent.Func_SetBtnRankIngState((bool) notification.Body);
                            }
                        }
                        else if (name == "JzdMenuMediatorsetbtnrankingactive")
                        {
                            if (this.ViewComponent != null)
                            {
                                this.ViewComponent.Func_SetBtnRankIngActive((bool) notification.Body);
                            }
                        }
                        else if (name == "JzdMenuMediatorsetbtnexitbisaienable")
                        {
                            if (this.ViewComponent != null)
                            {
                                this.ViewComponent.Func_SetBtnExitBiSaiState((bool) notification.Body);
                            }
                        }
                        else if (name == "JzdMenuMediatorupdate_readybutton")
                        {
                            if (this.ViewComponent != null)
                            {
                                this.ViewComponent.Func_UpdateReadyButton((bool) notification.Body);
                            }
                        }
                        else if (name == "JzdMenuMediatorset_friendtablebuttonsactive")
                        {
                            if (this.ViewComponent != null)
                            {
                                this.ViewComponent.Func_SetfTableMenuButtonsActive((bool) notification.Body);
                            }
                        }
                        else if (name == "JzdMenuMediatorupdateftablestartgamebutton")
                        {
                            if (this.ViewComponent != null)
                            {
                                this.ViewComponent.Func_UpdateFTableStartGameButton();
                            }
                        }
                        else if (name == "JzdMenuMediatorshowjzdfivecallbuttons")
                        {
                            if (this.ViewComponent != null)
                            {
                                this.ViewComponent.Func_ShowJzdFiveCallButtons(notification.Body.ToString());
                            }
                        }
                        else if (name == "JzdMenuMediatorshowusertalkeffect")
                        {
                            if (this.ViewComponent != null)
                            {
                                this.ViewComponent.Func_ShowUserTalkEffect((SpeakEffectInfo) notification.Body);
                            }
                        }
                        else if (name == "JzdMenuMediatorshowwaitinglable")
                        {
                            if (this.ViewComponent != null)
                            {
                                this.ViewComponent.Func_ShowWaitingLabel((int) notification.Body);
                            }
                        }
                        else if (name == "JzdMenuMediatorHIDEALLUSERTALKEFFECT")
                        {
                            if (this.ViewComponent != null)
                            {
                                this.ViewComponent.Func_HideAllUserTalkEffect();
                            }
                        }
                        else if (name == "JzdMenuMediatorinit_micposition")
                        {
                            this.ViewComponent.Func_InitMIcPosition();
                        }
                        else if (name == "JzdMenuMediatorsetalloperbuttonhide")
                        {
                            if (this.ViewComponent != null)
                            {
                                this.ViewComponent.Func_SetAllOperButtonHide();
                            }
                        }
                        else if (name == "JzdMenuMediatorstarttimeerbank")
                        {
                            if (this.ViewComponent != null)
                            {
                                // The as-cast yields null instead of throwing when the body is not
                                // a TimeInfo. The view then receives null.
                                this.ViewComponent.Func_StartTimerBank(notification.Body as TimeInfo);
                            }
                        }
                        else if (name == "JzdMenuMediatorclosecallscorebuttons")
                        {
                            if (this.ViewComponent != null)
                            {
                                this.ViewComponent.Func_CloseCallScoreButtons((int) notification.Body);
                            }
                        }
                        else if (name == "JzdMenuMediatorexpose_identity")
                        {
                            if (this.ViewComponent != null)
                            {
                                this.ViewComponent.Func_ConfirmIdentity();
                            }
                        }
                        else if (name == "JzdMenuMediatorshowyswangsancallbuttons")
                        {
                            if (this.ViewComponent != null)
                            {
                                this.ViewComponent.Func_ShowYsWangSanCallScoreButons(notification.Body.ToString());
                            }
                        }
                        else if (name == "JzdMenuMediatorinit_ftableluckboxposition")
                        {
                            if (this.ViewComponent != null)
                            {
                                this.ViewComponent.Func_InitFtableLuckBoxPosition();
                            }
                        }
                        else if (name == "JzdMenuMediatorupdatetopinfo")
                        {
                            if (this.ViewComponent != null)
                            {
                                this.ViewComponent.Func_UpdateTopInfo(notification.Body.ToString());
                            }
                        }
                        else if (name == "JzdMenuMediatorshowgiveupbuttons")
                        {
                            if (this.ViewComponent != null)
                            {
                                this.ViewComponent.Func_ShowGiveUpButtons((bool) notification.Body);
                            }
                        }
                        else if ((name == "JzdMenuMediatorhidejiaofenbuttonbyround") && (this.ViewComponent != null))
                        {
                            this.ViewComponent.Func_HideJiaoFenButtonsByRound((int) notification.Body);
                        }
                    }
                    else
                    {
                        this.ViewComponent.Func_Show(false);
                    }
                }
            }
        }

        /// <summary>
        /// Coroutine that waits 0.2 seconds, shows the turn label, then waits another 0.2 seconds
        /// before finishing.
        /// </summary>
        private IEnumerator Func_ShowLabel(TextInfo tinfo)
        {
            yield return new WaitForSeconds(0.2f);
            this.ViewComponent.Func_ShowUserTurnlabel(tinfo);
            yield return new WaitForSeconds(0.2f);
        }

        /// <summary>
        /// Typed view over the base mediator's stored view object. Reads cast it, so the stored
        /// object must be a GAJzdMenubaseView or null.
        /// </summary>
        public GAJzdMenubaseView ViewComponent
        {
            get
            {
                return (GAJzdMenubaseView) base.m_viewComponent;
            }
            set
            {
                // Writes go to the base field, so base mediator code and this class see the same
                // view.
                base.m_viewComponent = value;
            }
        }

        private void Func_Exit()
        {
            // Guarded so that a second destroy is a no-op once ViewComponent has been cleared.
            if (this.ViewComponent != null)
            {
                // All three clocks are stopped before the view is destroyed, so no timer update
                // runs against a torn-down view.
                this.ViewComponent.Func_StopUpdateTime();
                this.ViewComponent.StopUpdateClock();
                this.ViewComponent.Func_StopTimeBankClock();
                this.ViewComponent.Func_Destroy();
                this.ViewComponent = null;
            }
        }

        private void Func_SendPoker()
        {
            // The code starts with K and the selected cards follow, separated by commas. For cards
            // a and b the result is Ka,b. The capacity of 80 is only the starting size.
            StringBuilder builder = new StringBuilder(80);
            builder.Append('K');
            List<string> lst = GAPokerManager.instance.Func_GetSendPokes();
            if ((lst != null) && (lst.Count > 0))
            {
                foreach (string str in lst)
                {
                    // A length above 1 means a card has already been appended, so the comma goes
                    // between cards and never before the first.
                    if (builder.Length > 1)
                    {
                        builder.Append(',');
                    }
                    builder.Append(str);
                }
            }
            // With no selected cards the builder is still just K, so nothing is sent and the delay
            // is left unchanged.
            if (builder.Length > 1)
            {
                TableMessageEvent.SetMessageDelayTime(this.delaytime);
                GameClient.sendPlayAction(builder.ToString());
            }
        }

        private void Func_SetMicPos(Transform t)
        {
            // Forwards the view's mic anchor to the chat mediator, which positions the mic from
            // it.
            base.SendNotification("ChatMediatorsetmictransform", t);
        }

        /// <summary>
        /// First-round actions for the five-player variant. Single-digit codes: decline is I0, and
        /// each other choice has its own digit (nianliu I1, call I2, mingliao I3), as the
        /// settlement numbers them.
        /// </summary>
        private void Func_OnpressFirstRoundButtons(GameObject go)
        {
            switch (go.name)
            {
                case "btnnianliu":
                    TableMessageEvent.SetMessageDelayTime(this.delaytime);
                    GameClient.sendPlayAction("I1");
                    break;
                case "btncall":
                    TableMessageEvent.SetMessageDelayTime(this.delaytime);
                    GameClient.sendPlayAction("I2");
                    break;
                // The call-friend button sends no action. It opens the friend-card picker and sets
                // the proxy flag, so fresh card data from Func_OnSetFriendCardData reopens the
                // picker.
                case "btncallFriend":
                    this.Func_ShowSeltFriendCard();
                    this.ddzproxy.isShowSeltFriendCardUiVar = true;
                    break;
                case "btnmeishi":
                    TableMessageEvent.SetMessageDelayTime(this.delaytime);
                    GameClient.sendPlayAction("I0");
                    break;
                case "btnmingliao":
                    TableMessageEvent.SetMessageDelayTime(this.delaytime);
                    GameClient.sendPlayAction("I3");
                    break;
            }
        }

        private void Func_OnpressSecondRoundButtons(GameObject go)
        {
            // Decline sends I0 here, as in each five-player round, and the accept button has its
            // own digit. The second through fifth rounds use 4, 5, 6 and 7.
            switch (go.name)
            {
                case "btnmeishi":
                    TableMessageEvent.SetMessageDelayTime(this.delaytime);
                    GameClient.sendPlayAction("I0");
                    break;
                case "btnliangwang":
                    TableMessageEvent.SetMessageDelayTime(this.delaytime);
                    GameClient.sendPlayAction("I4");
                    break;
            }
        }

        private void Func_OnpressThirdRoundButtons(GameObject go)
        {
            switch (go.name)
            {
                case "btnmeishi":
                    TableMessageEvent.SetMessageDelayTime(this.delaytime);
                    GameClient.sendPlayAction("I0");
                    break;
                case "btnjiuwang":
                    TableMessageEvent.SetMessageDelayTime(this.delaytime);
                    GameClient.sendPlayAction("I5");
                    break;
            }
        }

        private void Func_OnpressFouthRoundButtons(GameObject go)
        {
            // The decline button in this round is named btncmeishi rather than btnmeishi, and the
            // view must use that name.
            switch (go.name)
            {
                case "btnchuai":
                    TableMessageEvent.SetMessageDelayTime(this.delaytime);
                    GameClient.sendPlayAction("I6");
                    break;
                case "btncmeishi":
                    TableMessageEvent.SetMessageDelayTime(this.delaytime);
                    GameClient.sendPlayAction("I0");
                    break;
            }
        }

        private void Func_OnpressFifthRoundButtons(GameObject go)
        {
            // The decline button here is named btnfmeishi. Like every five-player decline, it
            // still sends I0.
            switch (go.name)
            {
                case "btnfanchuai":
                    TableMessageEvent.SetMessageDelayTime(this.delaytime);
                    GameClient.sendPlayAction("I7");
                    break;
                case "btnfmeishi":
                    TableMessageEvent.SetMessageDelayTime(this.delaytime);
                    GameClient.sendPlayAction("I0");
                    break;
            }
        }

        private void Func_OnSetFriendCardData(string[] data)
        {
            // Copies data from index 7 onward into the proxy's fixed-size array. For an array of 4
            // this reads data[7] to data[10], so data needs at least 11 entries.
            for (int i = 0; i < this.ddzproxy.frindCardDataVar.Length; i++)
            {
                this.ddzproxy.frindCardDataVar[i] = data[i + 7];
            }
            // If the picker was opened by call-friend, it is sent again so it shows the data just
            // copied.
            if (this.ddzproxy.isShowSeltFriendCardUiVar)
            {
                this.Func_ShowSeltFriendCard();
            }
        }

        private void Func_ShowSeltFriendCard()
        {
            // Sends the proxy's own array as the body, not a copy, so later writes to it by
            // Func_OnSetFriendCardData change what the receiver holds.
            base.SendNotification("JzdPokerMediatorshowseltfriendcardui", this.ddzproxy.frindCardDataVar);
        }

        private void Func_OnpressYsFirstRoundButtons(GameObject go)
        {
            // Codes here use two digits. The first is the round, from 0 in this first round to 4
            // in the fifth. The second is 0 for decline and 1 for accept, so the second round's
            // accept is I11.
            switch (go.name)
            {
                case "btntianyao":
                    TableMessageEvent.SetMessageDelayTime(this.delaytime);
                    GameClient.sendPlayAction("I01");
                    break;
                case "btnmeishi":
                    TableMessageEvent.SetMessageDelayTime(this.delaytime);
                    GameClient.sendPlayAction("I00");
                    break;
            }
        }

        private void Func_OnpressYsSecondRoundButtons(GameObject go)
        {
            switch (go.name)
            {
                case "btntianchuai":
                    TableMessageEvent.SetMessageDelayTime(this.delaytime);
                    GameClient.sendPlayAction("I11");
                    break;
                case "btnmeishi":
                    TableMessageEvent.SetMessageDelayTime(this.delaytime);
                    GameClient.sendPlayAction("I10");
                    break;
            }
        }

        private void Func_OnpressYsThirdRoundButtons(GameObject go)
        {
            // The third round has four choices instead of two, with the second digit from 0 for no
            // call to 3. For example btntwo sends I22.
            switch (go.name)
            {
                case "btnnocall":
                    TableMessageEvent.SetMessageDelayTime(this.delaytime);
                    GameClient.sendPlayAction("I20");
                    break;
                case "btnone":
                    TableMessageEvent.SetMessageDelayTime(this.delaytime);
                    GameClient.sendPlayAction("I21");
                    break;
                case "btntwo":
                    TableMessageEvent.SetMessageDelayTime(this.delaytime);
                    GameClient.sendPlayAction("I22");
                    break;
                case "btnthree":
                    TableMessageEvent.SetMessageDelayTime(this.delaytime);
                    GameClient.sendPlayAction("I23");
                    break;
            }
        }

        private void Func_OnpressYsFouthRoundButtons(GameObject go)
        {
            switch (go.name)
            {
                // Fourth-round codes start with 3. The same I31 and I30 strings come only from
                // this round's buttons.
                case "btnchuai":
                    TableMessageEvent.SetMessageDelayTime(this.delaytime);
                    GameClient.sendPlayAction("I31");
                    break;
                case "btncmeishi":
                    TableMessageEvent.SetMessageDelayTime(this.delaytime);
                    GameClient.sendPlayAction("I30");
                    break;
            }
        }

        private void Func_OnpressYsFifthRoundButtons(GameObject go)
        {
            switch (go.name)
            {
                // Fifth-round codes start with 4, for the last of the round handlers.
                case "btnfanchuai":
                    TableMessageEvent.SetMessageDelayTime(this.delaytime);
                    GameClient.sendPlayAction("I41");
                    break;
                case "btnfmeishi":
                    TableMessageEvent.SetMessageDelayTime(this.delaytime);
                    GameClient.sendPlayAction("I40");
                    break;
            }
        }

        private void Func_OnPressConfirmGiveUp(GameObject go)
        {
            // The pressed object is not inspected. Any confirm press sends the same K100 code
            // after the usual delay.
            TableMessageEvent.SetMessageDelayTime(this.delaytime);
            GameClient.sendPlayAction("K100");
        }

        private void Func_SetLuckBoxPos(Transform t)
        {
            // Forwards the view's luck-box anchor to the LuckBox mediator, the same way the mic
            // anchor goes to chat.
            base.SendNotification("LuckBoxMediatorsetftablebtnboxposition", t);
        }
    }
}
