/*
 * Connects the player info card view to PureMVC notifications and to friend-table game actions.
 * Func_Init picks the view class by the current room type and subscribes to the view's kick, prop,
 * load, ban and tip events. OnRemove unsubscribes the same set. HandleNotification routes each
 * listed notification name to one view call, but while the base class is waiting it only
 * initializes on LOAD and queues the notification. Sites from the view or from notification bodies
 * are display positions, which gProxyVar.GetSeat converts into table seats before any table lookup
 * or game action.
 */
using System;
using System.Collections.Generic;
using Common;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using GameClient = RenvoVio.GameHall.GameClient;
using PureMVC.Interfaces;

using XLua;
namespace PelleVex
{
    [Hotfix]
    public class GAPlayerCardMediator : GAMediatorBase
    {
        /// <summary>
        /// new hides the base NAME so the base constructor receives this mediator's own name; every
        /// notification constant below begins with the same prefix.
        /// </summary>
        public new const string NAME = "PlayerCareMediator";

        /// <summary>
        /// 加载界面
        /// </summary>
        public const string LOAD = "PlayerCareMediatorload";

        /// <summary>
        /// 显示界面
        /// </summary>
        public const string SHOW = "PlayerCareMediatorshow";

        /// <summary>
        /// 隐藏界面
        /// </summary>
        public const string HIDE = "PlayerCareMediatorhide";

        /// <summary>
        /// 销毁界面
        /// </summary>
        public const string DESTROY = "PlayerCareMediatordestroy";

        /// <summary>
        ///  关闭玩家信息卡片
        /// </summary>
        public const string HIDECARD = "PlayerCareMediatorhide card by site";

        /// <summary>
        /// 使用道具效果
        /// </summary>
        public const string SHOW_PROP_EFFECT = "PlayerCareMediatorshow prop effect";

        /// <summary>
        /// 设置道具和玩家卡片层级
        /// </summary>
        public const string SET_RENDER_QUENE = "PlayerCareMediatorset render quene";

        /// <summary>
        /// 设置玩家卡片位置
        /// </summary>
        public const string SET_CARD_POSITION = "PlayerCareMediatorset card position";

        /// <summary>
        /// 设置道具位置
        /// </summary>
        public const string SET_EFFECT_POSITION = "PlayerCareMediatorset effect position";

        /// <summary>
        /// 关闭玩家卡片
        /// </summary>
        public const string HIDE_CARD = "PlayerCareMediatorhide card";

        /// <summary>
        /// 清除踢人按钮
        /// </summary>
        public const string DISABLE_KICKOUT_BUTTON = "PlayerCareMediatordisable hickout button";

        /// <summary>
        /// 设置道具面板层级
        /// </summary>
        public const string SET_PROP_PANEL_QUENE = "PlayerCareMediatorset prop panel quene";

        /// <summary>
        /// 清除道具效果
        /// </summary>
        public const string DESTORYEFFECT = "PlayerCareMediatordestroy effect";

        /// <summary>
        /// Set in Func_Init and used to turn display sites into table seats.
        /// </summary>
        private GAGameProxy gProxyVar;

        public GAPlayerCardMediator() : base(NAME)
        {
        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        public override void Func_Init()
        {

            // Looked up by the name GameProxy; a proxy of another type under that name leaves
            // gProxyVar null through the as cast.
            gProxyVar = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            GameRoom room = GameClient.GetCurGameRoom();
            // Room type 5 gets GAPlayerCardView, while any other room or no room gets
            // GAPlayerCardCommonView; both are built from the same PlayerCard asset.
            if (room != null && room.room_Type == 5)
            {
                this.ViewComponent = new GAPlayerCardView(GAAssetsManager.Instance.GetUIAsset(GAUILib.PlayerCard));
            }
            else
            {
                this.ViewComponent = new GAPlayerCardCommonView(GAAssetsManager.Instance.GetUIAsset(GAUILib.PlayerCard));
            }

            ViewComponent.kickUserVar += Func_KickOut;
            ViewComponent.usedPropVar += Func_UsedProp;
            ViewComponent.loadFinish += Func_LoadFinish;
            ViewComponent.setbannedVar += Func_SetBanned;
            ViewComponent.unAblePropTipsVar += Func_UnAblePropTips;
            // The card starts hidden until a SHOW notification arrives.
            ViewComponent.Func_Show(false);
            base.Func_Init();
        }

        public override void OnRemove()
        {
            // Removes exactly the handlers added in Func_Init, so the view keeps no delegates to
            // this mediator.
            ViewComponent.kickUserVar -= Func_KickOut;
            ViewComponent.usedPropVar -= Func_UsedProp;
            ViewComponent.loadFinish -= Func_LoadFinish;
            ViewComponent.setbannedVar -= Func_SetBanned;
            ViewComponent.unAblePropTipsVar -= Func_UnAblePropTips;
            base.OnRemove();
        }

        /// <summary>
        /// Each name here has a case in HandleNotification, and a name left out of this list never
        /// reaches it.
        /// </summary>
        public override IList<string> ListNotificationInterests()
        {
            return new List<string>()
                   {
                       SHOW,
                       LOAD,
                       DESTROY,
                       HIDE,
                       HIDECARD,
                       SHOW_PROP_EFFECT,
                       SET_RENDER_QUENE,
                       SET_CARD_POSITION,
                       SET_EFFECT_POSITION,
                       HIDE_CARD,
                       DISABLE_KICKOUT_BUTTON,
                       SET_PROP_PANEL_QUENE,
                       DESTORYEFFECT,
                   };
        }

        public override void HandleNotification(INotification notification)
        {
            // While waiting, LOAD triggers Func_Init, and every notification, LOAD included, goes
            // into the base queue instead of being handled now.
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
                case LOAD:
                    {
                        ViewComponent.Func_Show(false);
                        break;
                    }
                case SHOW:
                    {
                        int seat = 0;
                        GameMember gameMember = null;
                        // A null body shows site 0 with a null member, and a body that is not a
                        // boxed int throws on the unboxing cast; a missing table site also leaves
                        // the member null.
                        if (notification.Body != null)
                        {
                            seat = (int)notification.Body;
                            TableSite tableSite = TableMessageEvent.m_gameTable.GetTableSiteByDSite(gProxyVar.GetSeat(seat));
                            if (tableSite != null)
                            {
                                gameMember = tableSite.m_player;
                            }
                        }
                        ViewComponent.ShowCard(seat, gameMember);
                        break;
                    }
                case HIDE:
                    {
                        ViewComponent.Func_Hide();
                        break;
                    }
                case DESTROY:
                    {
                        // The view reference is cleared after destroy, so a repeated DESTROY does
                        // nothing.
                        if (ViewComponent != null)
                        {
                            ViewComponent.Func_Destroy();
                            ViewComponent = null;
                        }
                        break;
                    }
                case HIDECARD:
                    {
                        //关闭指定位置玩家信息面板
                        ViewComponent.CloseCard((int)notification.Body);
                        break;
                    }
                case SHOW_PROP_EFFECT: //使用道具效果显示
                    {
                        // A body of another type becomes null through the as cast and is passed on
                        // as null.
                        GAPropVo vo = notification.Body as GAPropVo;
                        ViewComponent.ShowPropEffect(vo);
                        break;
                    }
                case SET_RENDER_QUENE:
                    {
                        int quene = (int)notification.Body;
                        ViewComponent.SetRenderQuene(quene);
                        break;
                    }
                case SET_CARD_POSITION:
                    {
                        // A direct cast, so the body must be a List<Transform> or this throws
                        // InvalidCastException.
                        List<UnityEngine.Transform> tranList = (List<UnityEngine.Transform>)notification.Body;
                        ViewComponent.InitPosition(tranList);
                        break;
                    }
                case SET_EFFECT_POSITION:
                    {
                        List<UnityEngine.Transform> tranList = (List<UnityEngine.Transform>)notification.Body;
                        ViewComponent.InitPropPosition(tranList);
                        break;
                    }
                case HIDE_CARD: //手牌关闭时优化
                    {
                        ViewComponent.HideCard();
                        break;
                    }
                case DISABLE_KICKOUT_BUTTON://高速场禁用踢人按钮
                    {
                        ViewComponent.DisableKickOut();
                        break;
                    }
                case SET_PROP_PANEL_QUENE:
                    {
                        int quene = (int)notification.Body;
                        ViewComponent.SetPropPanelQuene(quene);
                        break;
                    }
                case DESTORYEFFECT:
                    {
                        ViewComponent.DestroyEffect();
                        break;
                    }
            }
        }

        /// <summary>
        /// new hides the base property and exposes the stored view as GAPlayerCardViewBase; reading
        /// it throws if m_viewComponent holds an unrelated type.
        /// </summary>
        public new GAPlayerCardViewBase ViewComponent
        {
            get
            {
                return (GAPlayerCardViewBase)this.m_viewComponent;
            }
            set
            {
                this.m_viewComponent = value;
            }
        }

		//踢出玩家
		private int kickSiteVar = -1;
        /// <summary>
        /// Saves the converted seat in kickSiteVar and asks for confirmation; the kick happens only
        /// in Func_ConfirmKickOut, and a second request before confirming overwrites the saved
        /// seat.
        /// </summary>
        private void Func_KickOut(int site)
        {
            kickSiteVar = gProxyVar.GetSeat(site);
            SendNotification("AlertMediatorshow_message_public",
                 new AlertInfo(GATextManager.Instance.GetByID("260008"),
                 GATextManager.Instance.GetByID("280014"),
                GATextManager.Instance.GetByID("260006"),
                GATextManager.Instance.GetByID("260005"),
                Func_Cancel,
                Func_ConfirmKickOut,
                BtnColor.red,
                BtnColor.green));

        }

        /// <summary>
        /// Cancel callback for the kick dialog; kickSiteVar keeps its value.
        /// </summary>
        private void Func_Cancel()
        {
           
        }
        //设置禁语禁聊
        private void Func_SetBanned(int site, bool state)
        {
            // Nothing is sent when there is no current table or no table site for the seat;
            // otherwise the player's user ID goes out with the requested state.
            int seat = gProxyVar.GetSeat(site);
            GameTable m_gameTable = TableMessageEvent.m_gameTable;
            if (m_gameTable != null)
            {
                var m_tableSite = m_gameTable.GetTableSiteByDSite(seat);
                if (m_tableSite != null)
                {
                    //设置语音&聊天
                    SendNotification("setchatvoiceenablecmd", new GAChatPack(m_tableSite.m_player.iUserID, state));
                }
            }

        }
		
        private void Func_ConfirmKickOut()
        {
            // Uses the seat saved by Func_KickOut, or -1 if no kick was ever requested.
            RenvoVio.BaseCom.FriendTable.click_kick_user(kickSiteVar);
        }

        private void Func_UsedProp(int toSite, int itemIndex, int count)
        {
            int seat = gProxyVar.GetSeat(toSite);
            // Of the request's result codes, only 1 shows an alert, whose message includes the
            // price at itemIndex from GetDaojuPrice; 0, 2 and any other value do nothing.
            switch (RenvoVio.BaseCom.FriendTable.use_daoju_for_site(seat, itemIndex, count))
            {
                case 0:
                    break;
                case 1:
                    SendNotification("AlertMediatorshow_message_public",
                   new AlertInfo(GATextManager.Instance.GetByID("260008"),
                  GATextManager.Instance.GetByID("280016", RenvoVio.BaseCom.FriendTable.GetDaojuPrice()[itemIndex].ToString()),
                  GATextManager.Instance.GetByID("260007"), null));
                    break;
                case 2:
                    break;
            }           
        }

        //道具过于频繁使用提示
        private void Func_UnAblePropTips()
        {           
            // Sent through GameFacade.Instance as a tween alert carrying one text ID.
            GameFacade.Instance.SendNotification("deal auto tween alert",
            new GAAlertTweenInfo(GATextManager.Instance.GetByID("332009")));
        }
    }
}
