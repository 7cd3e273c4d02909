/*
 * Extends the base game menu mediator with the friend-room controls: invite, ready, start, leave
 * and cancel-room buttons, plus mic and luck-box positioning. Button presses from the view become
 * PureMVC notifications. The two invite paths check WeChat support first, then build the same rule
 * summary from FriendTable settings. One path sends a link share with an icon; the other fills the
 * share proxy for a text share. Handlers are attached in Func_InitExtend after the base setup and
 * removed in Func_OnRemoveExtend. The extra notification names are added to the base interest
 * list, and HandleNotification lets the base class act before it routes these names to the view.
 */
using PelleVex;
using PureMVC.Interfaces;
using System.Collections.Generic;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using UnityEngine;

namespace VelneRel
{
    public class GADdzFriendTableMenuMediator : GADdzMenuMediator
    {
        /// <summary>
        /// These constants hide base members of the same name and carry the base menu's
        /// "DdzMenuMediator" prefix, so notifications sent under those names reach this mediator
        /// once it replaces the base one.
        /// </summary>
        public new const string INIT_MICPOSITION = "DdzMenuMediatorinit_micposition";

        public new const string INIT_FTABLELUCKBOXPOSITION = "DdzMenuMediatorinit_ftableluckboxposition";

        public new const string SET_FRIENDTABLEBUTTONSACTIVE = "DdzMenuMediatorset_friendtablebuttonsactive";

        public new const string UPDATEFTABLESTARTGAMEBUTTON = "DdzMenuMediatorupdateftablestartgamebutton";

        public new const string UPDATE_READYBUTTON = "DdzMenuMediatorupdate_readybutton";

        public new const string STARTTIMEERBANK = "DdzMenuMediatorstarttimeerbank";

        public GADdzFriendTableMenuMediator() : base()
        {
        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        public override void Func_InitExtend()
        {
            // Base setup runs first, so ViewComponent is expected to exist before the friend-table
            // events are hooked.
            base.Func_InitExtend();

            ViewComponent.setMicPosVar += Func_SetMicPos;

            ViewComponent.setLuckBoxPosVar += Func_SetLuckBoxPos;

            ViewComponent.onPressfTableButtonsVar += Func_OnPressfTableButtons;

        }

        public override void Func_OnRemoveExtend()
        {
            // Unhooks the three handlers added in Func_InitExtend, after the base removal logic
            // has run.
            base.Func_OnRemoveExtend();

            ViewComponent.setMicPosVar -= Func_SetMicPos;

            ViewComponent.setLuckBoxPosVar -= Func_SetLuckBoxPos;

            ViewComponent.onPressfTableButtonsVar -= Func_OnPressfTableButtons;
        }

        private void Func_OnPressfTableButtons(GameObject go)
        {
            switch (go.name)
            {
                case "btnfriend":
                    Func_InviteFriend();
                    break;
                case "btnshare_MicroMsg":
                    Func_SendTxtInviteFriend();
                    break;
                // Leaving by cancel-room sends true, while leave or back send false on the same
                // notification; the flag is all that tells the handlers apart.
                case "btncancerroom":
                    SendNotification("give up friend table",true);
                    break;
                case "btnstartgame":
                    // Starting the game is sent as a ready request; the room menu buttons are then
                    // hidden so the start press cannot be repeated from them.
                    SendNotification("ready friend table", true);

                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_SetfTableMenuButtonsActive(false);
                    }

                    break;
                case "btnLeaveRoom":
                case "btnback":
                    SendNotification("give up friend table", false);
                    break;
                case "btnready":
                    // The GPS room check runs only when the proxy is registered and its Check flag
                    // is set. The ready notification is sent either way.
                    GPS_proxy _gpss = Facade.RetrieveProxy("GPS_proxy") as GPS_proxy;
                    if (_gpss != null)
                    {
                        if (_gpss.Check)
                        {
                            GPSManager.Instance.Check_inRoom_and_RS(true);
                        }
                    }
                    SendNotification("ready friend table",true);
                    break;
                case "btncancerready":
                    SendNotification("ready friend table",false);
                    break;
            }
        }

        private void Func_InviteFriend()
        {
            string[] CostWay = { "340017", "340018", "340019" };
            // Both WeChat conditions must hold; otherwise an alert with three fixed text IDs is
            // shown and nothing is shared.
            if (Main.instance.IsInstallWechat() && Main.instance.IsSuportSendToWechat())
            {
                string roomNo = FriendTable.GetCurFriendTableId();

                Texture2D icon = (Texture2D)GAShareIconResManager.InstanceVar.Func_GetCurTextureByName("share_04");
                int playerNum = 0;
                int siteCount = 0;
                int sitNo = 0;
                GameTable curTable = TableMessageEvent.m_gameTable;
                if (curTable != null)
                {
                    playerNum = curTable.getPlayerNum();
                    siteCount = curTable.site_count;
                    // Open seats are seats minus players, e.g. 4 seats with 1 player gives 3;
                    // without a current table all three stay 0.
                    sitNo = siteCount - playerNum;
                }

                //Search asset
                PelleVex.GAAssetsManager asset = PelleVex.GAAssetsManager.Instance;
                // The share link is a configured base URL with "room=" and the room number
                // appended directly, so the base URL must already end where a query parameter can
                // follow.
                GAAssetsManager.Asset a = asset.SvrConfig[100100026];
                string Url = a.url;
                string url = Url + "room=" + roomNo;

               
                string shareTitleID = "340012";
                string shareTitle = GATextManager.Instance.GetByID(shareTitleID, RenvoVio.BaseCom.FriendTable.GetCurFriendTableId(), sitNo.ToString());
                if (RenvoVio.BaseCom.FriendTable.GetClubId() > 0)
                {
                    // A club ID is appended only when positive, zero-padded to four digits, e.g.
                    // 27 becomes "0027"; longer IDs are kept whole.
                    shareTitle += GATextManager.Instance.GetByID("130223", RenvoVio.BaseCom.FriendTable.GetClubId().ToString().PadLeft(4, '0'));
                }
                

                List<int> spePlayWays = RenvoVio.BaseCom.FriendTable.GetSpePlayWays();
                string[] shareCont = { "340014", "340015", "340016", "340025", "340026", "340027" };
                //玩法提示
                string spePlayWaysContent = string.Empty;

                for (int i = 0; i < spePlayWays.Count; i++)
                {
                    int unit = spePlayWays[i];
                    // Each special play-way value indexes shareCont. Values 6 and up are skipped,
                    // so ways [0, 2] append the texts for "340014" and "340016".
                    if (unit < shareCont.Length)
                    {
                        spePlayWaysContent += GATextManager.Instance.GetByID(shareCont[unit]);
                    }
                }

                //台费提示
                if (!RenvoVio.BaseCom.FriendTable.CanUseDaoJu())
                {
                    spePlayWaysContent += GATextManager.Instance.GetByID("340020");
                }

                if (RenvoVio.BaseCom.FriendTable.ReqRegMobile())
                {
                    spePlayWaysContent += GATextManager.Instance.GetByID("340028");
                }

                // The cost-way index picks one of three texts, and values of 3 or more add
                // nothing.
                if (RenvoVio.BaseCom.FriendTable.GetCurCostWay() < CostWay.Length)
                {
                    spePlayWaysContent += GATextManager.Instance.GetByID(CostWay[RenvoVio.BaseCom.FriendTable.GetCurCostWay()]);
                }


                // The main line is text "340013" filled with the maximum game count and the base
                // score, followed by every hint appended above in order.
                string content = GATextManager.Instance.GetByID("340013", RenvoVio.BaseCom.FriendTable.GetMaxGameCount().ToString(), RenvoVio.BaseCom.FriendTable.GetCurDifen().ToString()) + spePlayWaysContent;



                // The icon is sent as JPG bytes. The cast above means the "share_04" resource must
                // be a Texture2D.
                GameFacade.Instance.SendNotification("opensharecodetofriend", new ShareWxData(shareTitle, url,content, icon.EncodeToJPG()));



            }
            else
            {
                SendNotification("AlertMediatorshow_message_public", new AlertInfo
                (GATextManager.Instance.GetByID("310000"), GATextManager.Instance.GetByID("310001"), GATextManager.Instance.GetByID("310002")));
            }

        }

        private void Func_SendTxtInviteFriend()
        {
            // Builds the same rule summary as Func_InviteFriend, but shares it as plain text
            // through the share proxy instead of as a link.
            string[] CostWay = { "340017", "340018", "340019" };
            if (Main.instance.IsInstallWechat() && Main.instance.IsSuportSendToWechat())
            {
                int playerNum = 0;
                int siteCount = 0;
                int sitNo = 0;
                GameTable curTable = TableMessageEvent.m_gameTable;
                if (curTable != null)
                {
                    playerNum = curTable.getPlayerNum();
                    siteCount = curTable.site_count;
                    sitNo = siteCount - playerNum;
                }

                //游戏名
                string gameNameL = "330041";
                string gameName = GATextManager.Instance.GetByID(gameNameL);

                //玩法提示
                List<int> spePlayWays = RenvoVio.BaseCom.FriendTable.GetSpePlayWays();



                string[] shareCont = { "340014", "340015", "340016", "340025", "340026", "340027" };

                string spePlayWaysContent = string.Empty;

                for (int i = 0; i < spePlayWays.Count; i++)
                {
                    int unit = spePlayWays[i];
                    if (unit < shareCont.Length)
                    {
                        spePlayWaysContent += GATextManager.Instance.GetByID(shareCont[unit]);
                    }
                }

                //台费提示
                if (!RenvoVio.BaseCom.FriendTable.CanUseDaoJu())
                {
                    spePlayWaysContent += GATextManager.Instance.GetByID("340020");
                }

                if (RenvoVio.BaseCom.FriendTable.ReqRegMobile())
                {
                    spePlayWaysContent += GATextManager.Instance.GetByID("340028");
                }

                if (RenvoVio.BaseCom.FriendTable.GetCurCostWay() < CostWay.Length)
                {
                    spePlayWaysContent += GATextManager.Instance.GetByID(CostWay[RenvoVio.BaseCom.FriendTable.GetCurCostWay()]);
                }


                string gameContent = GATextManager.Instance.GetByID("340013", RenvoVio.BaseCom.FriendTable.GetMaxGameCount().ToString(), RenvoVio.BaseCom.FriendTable.GetCurDifen().ToString()) + spePlayWaysContent;


                GAShareProxy sp = GameFacade.Instance.RetrieveProxy("ShareProxy") as GAShareProxy;

                // The share proxy is shared state: every field is assigned before the notification
                // goes out, and PureMVC delivers notifications synchronously, so its handlers see
                // the new values.
                sp.copyTypeVar = 2;

                sp.titleVar = GATextManager.Instance.GetByID("330042", sitNo.ToString());

                sp.roomNumVar = GATextManager.Instance.GetByID("330043", RenvoVio.BaseCom.FriendTable.GetCurFriendTableId());

                sp.gameNameVar = gameName;

                sp.contentVar = gameContent;

                if (RenvoVio.BaseCom.FriendTable.GetClubId() > 0)
                {
                    sp.ClubIDVar = RenvoVio.BaseCom.FriendTable.GetClubId().ToString().PadLeft(4, '0');
                }
                else
                {
                    // Clears the club ID explicitly so a value left from an earlier club-room
                    // share is not carried into this one.
                    sp.ClubIDVar = string.Empty;
                }
                //open wechat
                GameFacade.Instance.SendNotification("open wechat share with text");
            }
            else
            {
                SendNotification("AlertMediatorshow_message_public", new AlertInfo
                (GATextManager.Instance.GetByID("310000"), GATextManager.Instance.GetByID("310001"), GATextManager.Instance.GetByID("310002")));
            }

        }

        public override void Func_InitViewComponent()
        {
            // Replaces the base view creation with the friend-table menu view, built from the
            // Ddzmenu UI asset.
            ViewComponent = new GADdzFriendTableMenuView(GAAssetsManager.Instance.GetUIAsset(GAUILib.Ddzmenu));
        }

        public override IList<string> Func_ListNotificationInterestsExtend(IList<string> list)
        {
            list.Add(INIT_MICPOSITION);

            list.Add(SET_FRIENDTABLEBUTTONSACTIVE);

            list.Add(UPDATEFTABLESTARTGAMEBUTTON);

            list.Add(UPDATE_READYBUTTON);

            list.Add(STARTTIMEERBANK);

            list.Add(INIT_FTABLELUCKBOXPOSITION);

            // The six friend-table names are added before the list is passed to the base, which
            // may add its own names.
            return base.Func_ListNotificationInterestsExtend(list);
        }

        public override void HandleNotification(INotification notification)
        {
            // The base handles the notification first; the friend-table cases below run
            // afterwards, and only while a view exists.
            base.HandleNotification(notification);

            if (ViewComponent != null)
            {
                switch (notification.Name)
                {

                    case INIT_MICPOSITION:
                        ViewComponent.Func_InitMIcPosition();
                        break;
                    case SET_FRIENDTABLEBUTTONSACTIVE:
                        // The body is unboxed to bool, so a sender passing any other type throws
                        // here.
                        ViewComponent.Func_SetfTableMenuButtonsActive((bool)notification.Body);
                        break;
                    case UPDATEFTABLESTARTGAMEBUTTON:
                        ViewComponent.Func_UpdateFTableStartGameButton();
                        break;
                    case UPDATE_READYBUTTON:
                        ViewComponent.Func_UpdateReadyButton((bool)notification.Body);
                        break;
                    case STARTTIMEERBANK:
                        // The body is read with "as", so a body of another type reaches the view
                        // as null instead of throwing.
                        ViewComponent.Func_StartTimerBank(notification.Body as TimeInfo);
                        break;
                    case INIT_FTABLELUCKBOXPOSITION:
                        ViewComponent.Func_InitFtableLuckBoxPosition();
                        break;
                }
            }
        }

        public GADdzFriendTableMenuView ViewComponent
        {
            // Shadows the base view property with the friend-table menu view type; a stored view
            // of any other type makes the cast throw.
            get { return (GADdzFriendTableMenuView)m_viewComponent; }
            set { m_viewComponent = value; }
        }

        private void Func_SetMicPos(Transform t)
        {
            // Passes the view's mic anchor transform on to the chat mediator by notification, so
            // this mediator holds no reference to it.
            SendNotification("ChatMediatorsetmictransform", t);
        }

        private void Func_SetLuckBoxPos(Transform t)
        {
            // Passes the luck-box button transform on to the luck-box mediator in the same way.
            SendNotification("LuckBoxMediatorsetftablebtnboxposition", t);
        }



    }
}
