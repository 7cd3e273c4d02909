/*
 * PureMVC mediator that owns the settlement view: it builds the view that fits the current game
 * variant and room type, wires the view's events, and turns notifications into view calls. While
 * the mediator is waiting, it queues every notification, and a LOAD among them builds the view
 * through Func_Init. Once it is no longer waiting, each named notification maps to one view
 * method. Most of these skip the call when DESTROY has already cleared the view. Button presses on
 * the friend-table view come back as "give up" or "ready" notifications.
 */
using System;
using System.Collections.Generic;
using PelleVex;
using PureMVC.Interfaces;
namespace VeltaVia
{
    public class GAJzdSettlementMediator : GAMediatorBase
    {
        /// <summary>
        /// Each notification name below is the mediator name followed by a lowercase action.
        /// </summary>
        public const string NAME = "JzdSettlementMediator"; 
        public const string LOAD = "JzdSettlementMediatorload";

        public const string SHOW = "JzdSettlementMediatorshow";
        public const string CLOSE = "JzdSettlementMediatorclose";
        public const string HIDE = "JzdSettlementMediatorhide";
        public const string DESTROY = "JzdSettlementMediatordestroy";
        public const string SHOWSETTLEMENTSCORE = "JzdSettlementMediatorshowsettlementscore";
        public const string SELETBACKGROUND = "JzdSettlementMediatorseletbackground";
        public const string CLOSEFRIENDTABLESETTLEMENT = "JzdSettlementMediatorclosefriendtablesettlement";
        public const string SETFTABLEBUTTONS = "JzdSettlementMediatorsetftablebuttons";
        public const string UPDATEFTABLECONTINUEGAMEBUTTON = "JzdSettlementMediatorupdateftablecontinuegamebutton";
        public const string CLOSESETTLEMENT = "JzdSettlementMediatorclosesettlement";
        public const string SHOWSPECIALBGEFFECT = "JzdSettlementMediatorshowspecialbgeffect";  
        public const string SHOWSPECIALTIPS = "JzdSettlementMediatorshowspecialtips";
        public const string HIDEROOMINFO = "JzdSettlementMediatorhideroominfo";
        public const string SHOWSETTMENTBTNTIPS = "JzdSettlementMediatorshowsettmentbtntips";


        public GAJzdSettlementMediator() : base(NAME)
        {


        }


        public override void OnRegister()
        {
            base.OnRegister();
        }
        /// <summary>
        /// Chooses the view by game id type, then by room type. Room type 5 always gets a
        /// friend-table view. Type 4 gets its own view only for the three-person variant; every
        /// other room type gets the standard view of its variant. For example, JZD5 in room type 4
        /// gets GAJzdFiveSettlementView.
        /// </summary>
        public override void Func_Init()
        { 
            UIAsset asset = GAAssetsManager.Instance.GetUIAsset(GAUILib.DdzSettlement);
            var gamewhich= RenvoVio.BaseCom.GlobalVar.GetGameIdType(RenvoVio.BaseCom.GlobalVar.GAME_ID);

            var room =  RenvoVio.BaseCom.GameClient.GetCurGameRoom();  
            if (gamewhich == RenvoVio.BaseCom.GameId_Type.GameId_Type_JZD3)
            {

                if (room.room_Type == 5)
                {
                    ViewComponent = new GAJzdFriendTableSettlementView(asset);
                }
                else if (room.room_Type == 4)
                {
                    //	比赛房间
                    ViewComponent = new GAJzdChampSettlementView(asset);
                }
                else
                {
                    ViewComponent = new GAJzdSettlementView(asset);
                }

            }
            else if (gamewhich == RenvoVio.BaseCom.GameId_Type.GameId_Type_JZD5)
            {
                if (room.room_Type == 5)
                {
                    ViewComponent = new GAJzdFiveFriendTableSettlementView(asset);
                }
                else
                {
                    ViewComponent = new GAJzdFiveSettlementView(asset);

                }
            }
            else if(gamewhich == RenvoVio.BaseCom.GameId_Type.GameId_Type_JZD4)
            {
                if (room.room_Type == 5)
                {
                    ViewComponent = new JzdFourFriendTableSettlementView(asset);
                }
                else
                {
                    ViewComponent = new JzdFourSettlementView(asset);

                }
            }
            else if (gamewhich == RenvoVio.BaseCom.GameId_Type.GameId_Type_YSWANGSAN)
            {
                if (room.room_Type == 5)
                {
                    ViewComponent = new YsWangSanFriendTableSettlementView(asset);
                }
                else
                {
                    ViewComponent = new YsWangSanSettlementView(asset);

                }
            }
            // The three view events are subscribed here and unsubscribed in OnRemove, so a removed
            // mediator no longer receives view callbacks.
            ViewComponent.loadFinish += Func_LoadFinish;
            ViewComponent.functionVar += Function;
            ViewComponent.onPressfTableSettleMentButtonsVar += Func_OnPressfTableSettleMentButtons;

            base.Func_Init();
            // The view is created hidden and is shown only by a later SHOW.
            ViewComponent.Func_Show(false);

        }
        public override void OnRemove()
        {
            ViewComponent.loadFinish -= Func_LoadFinish;
            ViewComponent.functionVar -= Function;
            ViewComponent.onPressfTableSettleMentButtonsVar -= Func_OnPressfTableSettleMentButtons;

            base.OnRemove();
        }


        /// <summary>
        /// Ignores name. Any call asks the hand-card mediator to reset the local player's card
        /// positions.
        /// </summary>
        private void Function(string name)
        {
            SendNotification("JzdHandPokerMediatorrestmypokerposition");
        } 




        /// <summary>
        /// Declared with new, so it hides any inherited member named loadFinish when this type is
        /// used directly.
        /// </summary>
        public new event Action loadFinish;

      

        /// <summary>
        /// Lists all 15 action names declared above, so the base mediator receives each of them.
        /// </summary>
        public override System.Collections.Generic.IList<string> ListNotificationInterests()
        {
            var list = new List<string>() { GAJzdSettlementMediator.SHOW, GAJzdSettlementMediator.LOAD,GAJzdSettlementMediator.CLOSE, GAJzdSettlementMediator.HIDE,
                GAJzdSettlementMediator.DESTROY,SHOWSETTLEMENTSCORE,SELETBACKGROUND,CLOSEFRIENDTABLESETTLEMENT,SETFTABLEBUTTONS,
                     UPDATEFTABLECONTINUEGAMEBUTTON, CLOSESETTLEMENT,SHOWSPECIALBGEFFECT,SHOWSPECIALTIPS, SHOWSETTMENTBTNTIPS, HIDEROOMINFO
            };
            return list;
        }

        public override void HandleNotification(INotification notification)
        {
            // While waiting, every notification is queued and nothing reaches the switch. A LOAD
            // also builds the view first, and then that LOAD is queued too.
            if (this.waiting)
            {
                if (notification.Name.Equals(LOAD))
                {
                    this.Func_Init();
                }
                this.Func_Enqueue(notification);
                return;
            }
            switch (notification.Name)
            {
                case GAJzdSettlementMediator.LOAD:
                    // LOAD keeps the view hidden, as Func_Init does.
                    this.ViewComponent.Func_Show(false);

                    break;
                case GAJzdSettlementMediator.SHOW:
                    this.ViewComponent.Func_Show(true);
                    break;
                // CLOSE and HIDE make the same call.
                case GAJzdSettlementMediator.CLOSE:
                    if (this.ViewComponent != null)
                    {
                        this.ViewComponent.Func_Hide();
                    }
                    break;
                case GAJzdSettlementMediator.HIDE:
                    if (this.ViewComponent != null)
                    {
                        this.ViewComponent.Func_Hide();
                    }
                    break;
                case GAJzdSettlementMediator.DESTROY:
                    if (this.ViewComponent != null)
                    {
                        this.ViewComponent.Func_Destroy();
                        // Clearing the view makes the null-guarded cases below do nothing until
                        // Func_Init runs again. SHOW, LOAD and SHOWSETTLEMENTSCORE have no such
                        // guard.
                        this.ViewComponent = null;
                    }
                    break;
                case SHOWSETTLEMENTSCORE:
                    // The body must be a string array; any other type throws InvalidCastException.
                    this.ViewComponent.Func_ShowSettleMent((string[])notification.Body);
                    break;
                case SELETBACKGROUND:

                    if (this.ViewComponent != null)
                    {
                        this.ViewComponent.Func_SeltDeskBg();
                    }
                    break;


                case CLOSEFRIENDTABLESETTLEMENT:

                    if (this.ViewComponent != null)
                    {
                        this.ViewComponent.Func_CloseFTableSettlement();
                    }
                    break;
                case SETFTABLEBUTTONS:

                    if (this.ViewComponent != null)
                    {
                        // Unboxing to bool throws if the body is null or not a bool.
                        // SHOWSPECIALBGEFFECT and SHOWSETTMENTBTNTIPS have the same requirement.
                        this.ViewComponent.Func_SetFTableButtonsActive((bool)notification.Body);
                    }
                    break;


                case UPDATEFTABLECONTINUEGAMEBUTTON:

                    if (this.ViewComponent != null)
                    {
                        this.ViewComponent.Func_UpdateFTableContinueGameButton();
                    }
                    break;


                case CLOSESETTLEMENT:

                    if (this.ViewComponent != null)
                    {
                        this.ViewComponent.Func_Closesettlement();
                    }
                    break;
              
                case SHOWSPECIALBGEFFECT:
                    if (this.ViewComponent != null)
                    {
                        this.ViewComponent.Func_ShowSpecialBgEffect((bool)notification.Body);
                    }
                    break;
                case SHOWSPECIALTIPS:
                    if(this.ViewComponent != null)
                    {  
                        ViewComponent.Func_ShowSpecialTips();
                    }
                    break;

                case SHOWSETTMENTBTNTIPS:
                    if (this.ViewComponent != null)
                    {
                        ViewComponent.Func_SetSettmentBtnTipsActive((bool)notification.Body); 
                    }
                    break;
                case HIDEROOMINFO:

                    if (this.ViewComponent != null)
                    {  
                        ViewComponent.Func_HideRoomInfo();
                    }
                    break;
                default:
                    break;



            }
        }

        /// <summary>
        /// The base field is cast to the settlement view type on each get, so a field holding any
        /// other type throws here.
        /// </summary>
        public GAJzdSettlementBaseView ViewComponent
        {
            get { return (GAJzdSettlementBaseView)this.m_viewComponent; }
            set { this.m_viewComponent = value; }
        }


        /// <summary>
        /// Maps friend-table button names to notifications, each with a body of true:
        /// "btnCancerRoom" sends "give up friend table" and "btnContinue" sends "ready friend
        /// table". Other names are ignored.
        /// </summary>
        private void Func_OnPressfTableSettleMentButtons(string name)
        {
            switch (name)
            {
                case "btnCancerRoom":
                    SendNotification("give up friend table", true);
                    break;
                case "btnContinue":
                    SendNotification("ready friend table", true);
                    break;
                default:
                    break;
            }
        }



    }
}
