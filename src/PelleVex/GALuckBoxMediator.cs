/*
 * Connects the lucky-box view to PureMVC notifications: each notification name below is routed by
 * HandleNotification to a method on the current view. Func_Init picks and builds the view, wires
 * three of its events back into this mediator and starts it hidden, while OnRemove undoes that
 * wiring. While the base class reports waiting, incoming notifications are queued instead of
 * handled, and a LOAD among them triggers Func_Init. After DESTROY clears ViewComponent, most
 * handlers check for null and do nothing, and GALuckBoxProxy holds the award values kept
 * alongside.
 */
using System;
using System.Collections.Generic;
using RenvoVio.BaseCom;
using UnityEngine;

namespace PelleVex
{
    public class GALuckBoxMediator : GAMediatorBase
    {
        /// <summary>
        /// Every notification name below starts with this prefix, so these names cannot collide
        /// with other mediators' names that use a different prefix.
        /// </summary>
        public new const string NAME = "LuckBoxMediator";

        public const string LOAD = NAME + "load";
        public const string SHOW = NAME + "show";
        public const string CLOSE = NAME + "close";
        public const string HIDE = NAME + "hide";
        public const string DESTROY = NAME + "destroy";

        public const string UPDATE_BUTTOTN = NAME + "update button";
        public event Action loadFinish;

        public const string INITSET = NAME + "init set";

        public const string UPDATEPROGRESS = NAME + "updateprogress";
        public const string UPDATEPROGRESSLOCAL = NAME + "updateprogress local";
        public const string PLAYBOXEFFECT = NAME + "playboxeffect";
        public const string HIDEPRESSBOX = NAME + "hidepressbox";
        public const string SETBTNBOXENABLE = NAME + "setbtnboxenable";
        public const string SETLUCKBOXBUTTONRENDERQ = NAME + "set luckbox button renderQ";
        public const string SETDUIHUANHUAFEIACTIVE = NAME + "setduihuanhuafeiactive";
        public const string UPDATEHUAFEIPROGRESS = NAME + "updatehuafeiprogress";
        public const string SETDUIHUAFEIPOPACTIVE = NAME + "setduihuafeipopactive";
        public const string SETBTNDUIHUANHUAFEIALPHA = NAME + "setbtnduihuanhuafeialpha";
        public const string SHOWFRIENDTABLELUCKBOX = NAME + "showfriendtableluckbox";
        public const string HIDEFTABLELUCKBOX = NAME + "hideftableluckbox";
        public const string SETFTABLEBTNBOXPOSITION = NAME + "setftablebtnboxposition";
        public const string SETFTABLEPOPTIPS = NAME + "setftablepoptips";
        public const string SETLUCKBOXBUTTONPANELDEPTH = NAME + "setluckboxbuttonpaneldepth";

        /// <summary>
        /// Gives each notification name a distinct integer code, counting up in steps of 100 from
        /// SHOW at 100.
        /// </summary>
        private static Dictionary<string, int> msgNames = new Dictionary<string, int>()
        {
            {SHOW,100},
            {LOAD,200},
            {CLOSE,300},
            {HIDE,400},
            {UPDATEPROGRESS,500},
            {DESTROY,600},
            {INITSET,700},
            {PLAYBOXEFFECT,800},
            {UPDATE_BUTTOTN,900},
            {HIDEPRESSBOX,1000},
            {SETBTNBOXENABLE,1100},
            {SETDUIHUANHUAFEIACTIVE,1200},
            {UPDATEHUAFEIPROGRESS,1300},
            {SETDUIHUAFEIPOPACTIVE,1400},
            {SETBTNDUIHUANHUAFEIALPHA,1500},
            {SHOWFRIENDTABLELUCKBOX,1600},
            {HIDEFTABLELUCKBOX,1700},
            {SETFTABLEBTNBOXPOSITION,1800},
            {SETFTABLEPOPTIPS,1900},
            {UPDATEPROGRESSLOCAL,2000},
            {SETLUCKBOXBUTTONRENDERQ,2100},
            {SETLUCKBOXBUTTONPANELDEPTH,2200}
        };

        public GALuckBoxMediator() : base(NAME)
        {

        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        /// <summary>
        /// Chooses the view class before anything else: a room whose room_Type is 5 gets
        /// GAFtableLuckBoxView; otherwise the type derived from GlobalVar.GAME_ID picks the hhdz,
        /// dwkp or default view. All four are built from the same GAUILib.LuckBox asset.
        /// </summary>
        public override void Func_Init()
        {
            GameRoom room = GameClient.GetCurGameRoom();
            if (room != null && room.room_Type == 5)
            {
                ViewComponent = new GAFtableLuckBoxView(GAAssetsManager.Instance.GetUIAsset(GAUILib.LuckBox));
            }
            else
            {
                switch (GlobalVar.GetGameIdType(GlobalVar.GAME_ID))
                {
                    case GameId_Type.GameId_hhdz:
                        ViewComponent = new GALuckBoxHhdzView(GAAssetsManager.Instance.GetUIAsset(GAUILib.LuckBox));
                        break;
                    case GameId_Type.GameId_dwkp:
                        ViewComponent = new GALuckBoxDwkpView(GAAssetsManager.Instance.GetUIAsset(GAUILib.LuckBox));
                        break;
                    default:
                        ViewComponent = new GALuckBoxView(GAAssetsManager.Instance.GetUIAsset(GAUILib.LuckBox));
                        break;
                }
            }
            // These subscriptions let the view report load completion, box presses and the end of
            // the box effect back to this mediator; OnRemove removes the same three.
            ViewComponent.loadFinish += Func_LoadFinish;
            ViewComponent.pressBtnBox += Func_PressBtnBox;
            ViewComponent.PlayBoxEffectFinish += Func_PlayBoxEffectFinish;
            // The view is created hidden; only a SHOW notification makes it visible.
            ViewComponent.Func_Show(false);
            base.Func_Init();
        }

        public override void OnRemove()
        {
            ViewComponent.loadFinish -= Func_LoadFinish;
            ViewComponent.pressBtnBox -= Func_PressBtnBox;
            ViewComponent.PlayBoxEffectFinish -= Func_PlayBoxEffectFinish;
            base.OnRemove();
        }

        /// <summary>
        /// Raises the public loadFinish event first, then runs the base handling, then refreshes
        /// progress, which only has an effect when a luck wheel exists.
        /// </summary>
        protected override void Func_LoadFinish()
        {
            if (loadFinish != null)
            {
                loadFinish();
            }
            base.Func_LoadFinish();
            Func_UpdateProgress();
        }

        /// <summary>
        /// PureMVC delivers only the names listed here to HandleNotification, so a new notification
        /// needs an entry here as well as a case below.
        /// </summary>
        public override IList<string> ListNotificationInterests()
        {           
            return new List<string>() { SHOW, LOAD, CLOSE, HIDE, UPDATEPROGRESS,UPDATEPROGRESSLOCAL, DESTROY ,INITSET
            ,PLAYBOXEFFECT,UPDATE_BUTTOTN,HIDEPRESSBOX,SETBTNBOXENABLE,SETDUIHUANHUAFEIACTIVE,UPDATEHUAFEIPROGRESS,SETDUIHUAFEIPOPACTIVE,SETBTNDUIHUANHUAFEIALPHA,SETLUCKBOXBUTTONRENDERQ,
            SHOWFRIENDTABLELUCKBOX,HIDEFTABLELUCKBOX,SETFTABLEBTNBOXPOSITION,SETFTABLEPOPTIPS,SETLUCKBOXBUTTONPANELDEPTH};
        }

        public override void HandleNotification(PureMVC.Interfaces.INotification notification)
        {
            // While waiting, nothing is dispatched: LOAD builds the view, and every notification,
            // LOAD included, goes into the queue before returning.
            if (waiting)
            {
                if (notification.Name.Equals(LOAD))
                    Func_Init();
                Func_Enqueue(notification);
                return;
            }
            switch (notification.Name)
            {
                case LOAD:
                    ViewComponent.Func_Show(false);
                    break;
                case SHOW:
                    ViewComponent.Func_Show();
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_ShowUI();
                    }
                    break;
                case UPDATEPROGRESS:
                    Func_UpdateProgress();
                    break;
                case UPDATEPROGRESSLOCAL:
                    // The cast needs a boxed int body; a boxed long or a string throws
                    // InvalidCastException.
                    int localvalue = (int)notification.Body;
                    Func_UpdateProgressLocal(localvalue);
                    break;
                case CLOSE:
                    break;
                case HIDE:
                    // Closes the box panel first, then Func_Exit releases the mask lock held under
                    // NAME and hides the view.
                    Func_PressBtnBox(null, false);
                    Func_Exit();
                    break;
                case DESTROY:
                    if (ViewComponent != null)
                    {
                        // Releases the mask lock held under "FtableBox" before the view is
                        // destroyed; setting ViewComponent to null afterwards turns the
                        // null-guarded cases below into no-ops.
                        GAUIMask.InstanceVar.Func_UnLock("FtableBox");
                        ViewComponent.Func_Destroy();
                        ViewComponent = null;
                    }
                    break;
                case INITSET:
                    ViewComponent.Func_InitSet();
                    break;
                case PLAYBOXEFFECT:
                    if (ViewComponent != null)
                    {
                        // Closes the box panel before the effect plays; when it finishes, the view
                        // calls Func_PlayBoxEffectFinish.
                        Func_PressBtnBox(null, false);
                        ViewComponent.Func_PlayEffect();
                    }
                    break;
                case UPDATE_BUTTOTN:
                    bool gamestart = (bool)notification.Body;
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_UpdateButton(gamestart);
                    }
                    break;
                case HIDEPRESSBOX:                    
                    Func_PressBtnBox(null, false);
                    break;
                case SETBTNBOXENABLE:
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_SetBtnBoxAlpha((bool)notification.Body);
                    }
                    break;
                case SETDUIHUANHUAFEIACTIVE:
                    if (ViewComponent != null)
                    {
                        // When the body is true, the panel is still hidden if the challenge proxy
                        // has a reward with rw_state above 0 while IsGetChallenTaskIng is true.
                        // For example, rw_state 2 with IsGetChallenTaskIng true hides it, and
                        // rw_state 0 shows it. A false body always hides it.
                        bool da_fen_duihuan_active = (bool)notification.Body;
                        if (da_fen_duihuan_active)
                        {
                            // The proxy is looked up by its registered name and cast with as, so
                            // the member reads that follow need it to be registered.
                            var ChallengTaskProxy = GameFacade.Instance.RetrieveProxy("ChallengTaskProxy") as GAChallengTaskProxy;
                            if (ChallengTaskProxy.LpChallengReWu != null)
                            {
                                if (ChallengTaskProxy.LpChallengReWu.rw_state > 0 && ChallengTaskProxy.IsGetChallenTaskIng)
                                {
                                    ViewComponent.Func_SetDuiHuanHuafeiPanelActive(false);
                                }
                                else
                                {
                                    ViewComponent.Func_SetDuiHuanHuafeiPanelActive(true);
                                }
                            }
                            else
                            {
                                ViewComponent.Func_SetDuiHuanHuafeiPanelActive(true);
                            }
                        }
                        else
                        {
                            ViewComponent.Func_SetDuiHuanHuafeiPanelActive(false);
                        }
                    }
                    break;
                case UPDATEHUAFEIPROGRESS:
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_UpdateHuafeiProgress();
                    }
                    break;
                case SETDUIHUAFEIPOPACTIVE:
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_SetDuiHuaFeiPopActive((bool)notification.Body);
                    }
                    break;
                case SETBTNDUIHUANHUAFEIALPHA:
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_SetBtnDuihuanHuafeiAlpha((bool)notification.Body);
                    }
                    break;
                case SETLUCKBOXBUTTONRENDERQ:
                    if (ViewComponent != null)
                    {
                        // Convert.ToInt32 accepts any convertible body, such as a long or the
                        // string "3000", unlike the direct casts in the other cases.
                        ViewComponent.Func_SetLuckBoxButtonRenderQ(Convert.ToInt32(notification.Body));
                    }
                    break;
                case SHOWFRIENDTABLELUCKBOX:
                    if (ViewComponent != null)
                    {
                        ViewComponent.InitFriendTableBox((bool)notification.Body);
                    }
                    break;
                case HIDEFTABLELUCKBOX:
                    if (ViewComponent != null)
                    {
                        ViewComponent.HideFriendTableBox();
                    }
                    break;
                case SETFTABLEBTNBOXPOSITION:
                    if (ViewComponent != null)
                    {
                        // The body must be a Transform; the view places the friend-table box
                        // button using it.
                        ViewComponent.Func_SetFtableBtnBox((Transform)notification.Body);
                    }
                    break;
                case SETFTABLEPOPTIPS:
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_PopFtableBoxTips((bool)notification.Body);
                    }
                    break;
                case SETLUCKBOXBUTTONPANELDEPTH:
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_SetLuckBoxButtonPanelDepth((int)notification.Body);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Stores the view in the base m_viewComponent field and casts it back on every read, so a
        /// value that is not a GALuckBoxViewBase fails on the next get.
        /// </summary>
        public GALuckBoxViewBase ViewComponent
        {
            get { return (GALuckBoxViewBase)m_viewComponent; }
            set { m_viewComponent = value; }
        }

        void Func_Exit()
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            ViewComponent.Func_Hide();
        }
        /// <summary>
        /// Does nothing without a view or a current room. The game type comes from the room's own
        /// gameid, not GlobalVar.GAME_ID: dwkp rooms use the animal-run panel, and every other type
        /// uses the plain box panel.
        /// </summary>
        void Func_PressBtnBox(GameObject go, bool press)
        {
            if (ViewComponent != null)
            {
                GameRoom room = GameClient.GetCurGameRoom();
                if (room == null)
                    return;
                GameId_Type type = GameId_Type.GameId_hhdz;
                type = GlobalVar.GetGameIdType(room.gameid);
                if (type == GameId_Type.GameId_dwkp)
                {
                    ViewComponent.Func_ShowBoxPanelAnimalRun(press);
                }
                else
                {
                    ViewComponent.Func_ShowBoxPanel(press);
                }
            }
        }
        void Func_UpdateProgress()
        {
            // The luck wheel is not passed on; it only gates the refresh, so progress is not drawn
            // until the client has wheel data.
            LuckWheel luck = GameClient.GetLuckWheel();
            if (ViewComponent != null && luck != null)
            {
                ViewComponent.Func_UpdateProcess();
            }
        }

        /// <summary>
        /// Pushes a value supplied in the notification body to the view as its next progress value,
        /// gated by the same view and luck wheel checks as Func_UpdateProgress.
        /// </summary>
        void Func_UpdateProgressLocal(int val)
        {
            LuckWheel luck = GameClient.GetLuckWheel();
            if (ViewComponent != null && luck != null)
            {
                ViewComponent.Func_SetNextValue(val);
            }
        }

        void Func_PlayBoxEffectFinish()
        {

            // Hides the effect and then tells "openluckybox" listeners that the animation
            // finished. If hiding throws, the exception is discarded and the notification is not
            // sent.
            try
            {
                ViewComponent.Func_HideEffect();
                SendNotification("openluckybox", LuckyType.AnmitionFinishCallBack);
            }
            catch (Exception)
            {
            }
        }
    }
}
