using PelleVex;
using RenvoVio.BaseCom;
using PureMVC.Interfaces;
using System.Collections.Generic;

namespace VelneRel
{
    /// <summary>
    /// Mediator of the Dou Di Zhu table view ("DdzDeskMediator"): builds the view for the room
    /// (Func_CreateView, overridden by the friend-table and championship mediators) and hands each
    /// "DdzDeskMediator..." notification to it.
    /// </summary>
    public class GADdzDeskMediator : GAMediatorBase
    {
        public new const string NAME = "DdzDeskMediator";

        /* Notifications */

        public const string LOAD = NAME + "load";
        public const string SHOW = NAME + "show";
        public const string HIDE = NAME + "hide";
        public const string DESTROY = NAME + "destroy";

        //显示玩家是否坐下
        public const string SHOWPERSION = NAME + "show persion";

        //显示名字
        public const string SHOWOTHERPERSONNAME = NAME + "show other person name";

        //显示剩余牌数
        public const string SETPOKERNUMNER = NAME + "setpokernumner";

        //显示地主标志
        public const string SHOWDIZHUICON = NAME + "showdizhuicon";

        //隐藏所有地主标志
        public const string HIDEALLDIZHUICON = NAME + "hidealldizhuicon";

        //显示踹或反踹
        public const string SHOWEVENTICONS = NAME + "showchuaiorfanchuaiicons";

        //隐藏踹和反踹
        public const string HIDEEVENTICONS = NAME + "hideallchuaiorfanhcuaiicons";

        //显示好友桌上的账目
        public const string SHOWFRIENDTABLESCORE = NAME + "showfriendtablescore";

        /********  effect animation notifaction  *********/

        //播放炸弹动画
        public const string PLAYHEROANMITION = NAME + "playherpanmition";

        //显示闪电动画
        public const string SHOWSHINEANMITION = NAME + "showshineanmition";

        //显示加倍动画
        public const string SHOWCHANGEEFFECT = NAME + "showchangeeffect";

        //取消英雄特殊头像动画
        public const string SETHEROHEADNOANMATION = NAME + "setheroheadnoanmation";

        //设置玩家头像为普通头像
        public const string SETNOMALHEAD = NAME + "setnomalhead";

        //播放瞟牌动画
        public const string PLAYLOOKANYBODY = NAME + "playlookanybody";

        //显示摇头动画
        public const string SHOWYAOTOUANMITION = NAME + "showyaotouanmition";

        //播放踹动画
        public const string PLAYCHUAIANMITION = NAME + "playchuaianmition";

        //播放警报灯
        public const string SHOWBAOJINGDENG = NAME + "showbaojingdeng";

        //设置继续游戏按钮的状态
        public const string SETBTNINSTERTINGACTIVE = NAME + "setbtninstertingactive";

        //刷新我的金豆
        public const string UPDATEMYBEAN = NAME + "updatemybean";

        //刷新我的螃蟹
        public const string UPDATEMYCRAB = NAME + "updatemycrab";

        //显示背景画边
        public const string SHOWBGHUABIAN = NAME + "showbghuabian";

        //更新坐垫
        public const string UPDATEZUODIAN = NAME + "updatezuodian";

        //刷新系统赛桌子信息
        public const string UPDATEMYCHAMPINSHIOINFO = NAME + "updatemychampinshioinfo";

        //初始化玩家出牌位置
        public const string INIT_PLAYERCARDPOSITION = NAME + "init_playercardposition";

        //初始化玩家道具位置
        public const string INIT_PLAYERPROPPOSITION = NAME + "init_playerpropposition";

        //显示玩家对话
        public const string PLAYCHATTIPS = NAME + "playchattips";

        //刷新好友桌游戏状态
        public const string UPDATEFRIENDTABLEGAMEPROGRESS = NAME + "updatefriendtablegameprogress";

        //初始化踹得位置
        public const string INIT_CHUAIPOSITION = NAME + "init_chuaiposition";

        //显示好友桌房间号
        public const string SHOWFRIENDROOMID = NAME + "showfriendroomid";

        /// <summary>
        /// The string passed to the base constructor matches NAME, and it is the key under which
        /// this mediator is registered.
        /// </summary>
        public GADdzDeskMediator() : base("DdzDeskMediator")
        {
        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        /// <summary>
        /// Each handler added in Func_Init is removed here, so a removed mediator no longer
        /// receives view callbacks. This runs before base.OnRemove, while ViewComponent is still
        /// set; if DESTROY has already nulled it, these lines throw.
        /// </summary>
        public override void OnRemove()
        {
            ViewComponent.loadFinish -= Func_LoadFinish;
            ViewComponent.functionVar -= Func_Function;
            ViewComponent.onPressFTableHeadVar -= Func_OnPressFTableHead;
            ViewComponent.oncoordinateVar -= Func_Oncoordinate;
            base.OnRemove();
        }

        /// <summary>
        /// The table view of this mediator's room; the friend-table and championship mediators
        /// return theirs.
        /// </summary>
        protected virtual GADdzDeskView Func_CreateView(UIAsset tableUI)
        {
            return new GADdzDeskView(tableUI);
        }

        /// <summary>
        /// 初始化牌桌
        /// </summary>
        public override void Func_Init()
        {
            ViewComponent = Func_CreateView(GAAssetsManager.Instance.GetUIAsset(GAUILib.DdzDesk));

            ViewComponent.loadFinish += Func_LoadFinish;
            ViewComponent.functionVar += Func_Function;
            ViewComponent.onPressFTableHeadVar += Func_OnPressFTableHead;
            ViewComponent.oncoordinateVar += Func_Oncoordinate;

            // The base initialisation runs after the concrete view is assigned and wired, so it
            // works on the chosen view. The view is then shown inactive and made visible only by a
            // later SHOW.
            base.Func_Init();
            ViewComponent.Func_Show(false);
        }

        /// <summary>
        /// The view's function callback opens the page named here, which belongs to another
        /// mediator.
        /// </summary>
        private void Func_Function()
        {
            SendNotification("InterestingMediatorPopPage");
        }

        /// <summary>The table view.</summary>
        public new GADdzDeskView ViewComponent
        {
            get { return (GADdzDeskView)m_viewComponent; }
            set { m_viewComponent = value; }
        }

        /// <summary>
        /// A notification handled in HandleNotification is delivered only if it is also listed
        /// here. Add new names in both places.
        /// </summary>
        public override IList<string> ListNotificationInterests()
        {
            return new List<string>
            {
                SHOW,
                LOAD,
                DESTROY,
                HIDE,
                SHOWPERSION,
                SHOWOTHERPERSONNAME,
                SETPOKERNUMNER,
                SHOWDIZHUICON,
                HIDEALLDIZHUICON,
                SHOWEVENTICONS,
                HIDEEVENTICONS,
                PLAYHEROANMITION,
                SHOWSHINEANMITION,
                SHOWCHANGEEFFECT,
                SETHEROHEADNOANMATION,
                SETNOMALHEAD,
                PLAYLOOKANYBODY,
                SHOWYAOTOUANMITION,
                PLAYCHUAIANMITION,
                SHOWBAOJINGDENG,
                SETBTNINSTERTINGACTIVE,
                UPDATEMYBEAN,
                UPDATEMYCRAB,
                SHOWBGHUABIAN,
                UPDATEZUODIAN,
                UPDATEMYCHAMPINSHIOINFO,
                INIT_PLAYERCARDPOSITION,
                INIT_PLAYERPROPPOSITION,
                PLAYCHATTIPS,
                UPDATEFRIENDTABLEGAMEPROGRESS,
                INIT_CHUAIPOSITION,
                SHOWFRIENDROOMID,
                SHOWFRIENDTABLESCORE
            };
        }

        public override void HandleNotification(INotification notification)
        {
            // While the view is still loading, every notification is queued, including LOAD itself
            // after it has triggered Func_Init. The queued ones are expected to be replayed once
            // waiting clears, so the view sees them in their original order.
            if (waiting)
            {
                if (notification.Name.Equals(LOAD))
                {
                    Func_Init();
                }
                Func_Enqueue(notification);
                return;
            }
            switch (notification.Name)
            {
                // LOAD that arrives after loading has finished keeps the existing view and only
                // shows it inactive; it does not rebuild the view.
                case LOAD:
                    ViewComponent.Func_Show(false);
                    break;
                case SHOW:
                    ViewComponent.Func_Show(true);
                    break;
                case HIDE:
                    ViewComponent.Func_Hide();
                    break;
                // DESTROY stops the view's timer before destroying the view, then clears the
                // reference. Sending DESTROY twice is harmless because of the null check.
                case DESTROY:
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_StopUpdateTime();
                        ViewComponent.Func_Destroy();
                        ViewComponent = null;
                    }
                    break;

                case SHOWPERSION:
                    ViewComponent.Func_SetManActive((GADeskInfo)notification.Body);
                    break;

                case SHOWOTHERPERSONNAME:
                    ViewComponent.Func_SetUsername((GADeskInfo)notification.Body);
                    break;

                case SETPOKERNUMNER:
                    ViewComponent.Func_SetPokerNum((GADeskInfo)notification.Body);
                    break;

                case SHOWDIZHUICON:
                    ViewComponent.Func_SetDizhuIconActive((GADeskInfo)notification.Body);
                    break;

                case HIDEALLDIZHUICON:
                    ViewComponent.Func_SetAllDizhuIconHide();
                    break;

                case SHOWEVENTICONS:
                    ViewComponent.Func_SetEventIconActive((GADeskInfo)notification.Body);
                    break;

                case HIDEEVENTICONS:
                    ViewComponent.Func_SetAllEventIconHide();
                    break;

                case PLAYHEROANMITION:
                    ViewComponent.Func_PlayHeroAnmi((GADeskInfo)notification.Body);
                    break;

                case SHOWSHINEANMITION:
                    ViewComponent.Func_SetShineActive((GADeskInfo)notification.Body);
                    break;

                // These cases expect an int body. A missing or differently typed body throws
                // InvalidCastException when it is unboxed.
                case SHOWCHANGEEFFECT:
                    ViewComponent.Func_ChangeEffect((int)notification.Body);
                    break;

                case SETHEROHEADNOANMATION:
                    ViewComponent.Func_SetHeroHeroNoAnmation((int)notification.Body);
                    break;

                case SETNOMALHEAD:
                    ViewComponent.Func_SetNongminHead((int)notification.Body);
                    break;

                // These three animations take a HeroInfo body, not the GADeskInfo used by the
                // seat-level cases above.
                case PLAYLOOKANYBODY:
                    ViewComponent.Func_PlayLookAnimation((HeroInfo)notification.Body);
                    break;

                case SHOWYAOTOUANMITION:
                    ViewComponent.Func_PlayHeroYaotou((HeroInfo)notification.Body);
                    break;

                case PLAYCHUAIANMITION:
                    ViewComponent.Func_ChuaiDizhuAnmition((HeroInfo)notification.Body);
                    break;

                case SHOWBAOJINGDENG:
                    ViewComponent.Func_ShowBaoJingDeng((GADeskInfo)notification.Body);
                    break;

                // The body must be a bool that says whether the continue-game button is active.
                case SETBTNINSTERTINGACTIVE:
                    ViewComponent.Func_SetBtnInstertingActive((bool)notification.Body);
                    break;

                case UPDATEMYBEAN:
                    ViewComponent.Func_UpdateMyBean();
                    break;

                case UPDATEMYCRAB:
                    ViewComponent.Func_UpdateMyCrab();
                    break;

                case SHOWBGHUABIAN:
                    ViewComponent.Func_ShowDeskHuabian((int)notification.Body);
                    break;

                case UPDATEZUODIAN:
                    ViewComponent.Func_UpdateZuodian((int)notification.Body);
                    break;

                case UPDATEMYCHAMPINSHIOINFO:
                    ViewComponent.Func_UpdateMyChampinShipInfo();
                    break;

                case INIT_PLAYERCARDPOSITION:
                    ViewComponent.Func_InitPlayerCardPosition();
                    break;

                case INIT_PLAYERPROPPOSITION:
                    ViewComponent.Func_InitPlayerPropPosition();
                    break;

                // From here on, each case checks for null, so these notifications are dropped
                // quietly after DESTROY. The cases above have no such check and would throw if
                // they arrived after DESTROY.
                case PLAYCHATTIPS:
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_ShowPlayerChattips((ChatInfo)notification.Body);
                    }
                    break;

                case UPDATEFRIENDTABLEGAMEPROGRESS:
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_SetFtableJuShu();
                    }
                    break;

                case INIT_CHUAIPOSITION:
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_InitChuaiPosition();
                    }
                    break;

                case SHOWFRIENDROOMID:
                    if (ViewComponent is GADdzFriendTableDeskview)
                    {
                        ((GADdzFriendTableDeskview)ViewComponent).Func_ShowFriendRoomId();
                    }
                    break;

                case SHOWFRIENDTABLESCORE:
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_ShowFtableScore();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// A click on a friend-room seat head passes the seat index to the player-care screen.
        /// </summary>
        private void Func_OnPressFTableHead(int site)
        {
            SendNotification("PlayerCareMediatorshow", site);
        }

        /// <summary>
        /// The view reports Transforms for a named group of positions. Only "playerCard" and
        /// "PlayerProp" are forwarded, and any other type is ignored.
        /// </summary>
        private void Func_Oncoordinate(string type, List<UnityEngine.Transform> lv)
        {
            switch (type)
            {
                case "playerCard":
                    SendNotification("PlayerCareMediatorset card position", lv);
                    break;
                case "PlayerProp":
                    // The prop panel queue value is sent before the effect positions. 1800 is
                    // passed through unchanged.
                    SendNotification("PlayerCareMediatorset prop panel quene", 1800);
                    SendNotification("PlayerCareMediatorset effect position", lv);
                    break;
                default:
                    break;
            }
        }
    }
}
