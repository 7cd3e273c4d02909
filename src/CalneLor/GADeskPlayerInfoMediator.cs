/*
 * Mediates between the notification bus and a desk player-info view. LOAD builds the view under a
 * given Transform and hooks its animation, invite and friend-card events; each later notification
 * is routed by name to a single view call. Until LOAD has run, and again after DESTROY clears the
 * view, every other notification is dropped. Tip requests are decoded into a seat index and a text
 * id, then forwarded to the bubble mediator with a seat-specific placement. When the view reports
 * a finished animation, the effect flag is cleared and the event is re-raised through aniFinish to
 * outside listeners.
 */
using PelleVex;
using RenvoVio.BaseCom;
using PureMVC.Interfaces;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace CalneLor
{
  /// <summary>
  /// Works on its view only through the ViewComponent property, which casts the object stored by
  /// the base class.
  /// </summary>
  public class GADeskPlayerInfoMediator : GAMediatorLocalBase
  {
    /// <summary>
    /// Hides the base NAME with this mediator's own registration key, which Func_Exit also uses to
    /// unregister itself.
    /// </summary>
    public new const string NAME = "DeskPlayerInfoMediator";
    /// <summary>
    /// Each name below is also listed in ListNotificationInterests; LOAD is the only one acted on
    /// while no view exists.
    /// </summary>
    public const string LOAD = "DeskPlayerInfoMediatorload";
    public const string SHOW = "DeskPlayerInfoMediatorshow";
    public const string CLOSE = "DeskPlayerInfoMediatorclose";
    public const string HIDE = "DeskPlayerInfoMediatorhide";
    public const string UPDATE_BANKERINFO = "DeskPlayerInfoMediatorupdate banker info";
    public const string CAN_CLICK = "DeskPlayerInfoMediatorcan click";
    public const string DESTROY = "DeskPlayerInfoMediatordestroy";
    public const string UPDATE_ROLEINFO = "DeskPlayerInfoMediatorupdate role info";
    public const string UPDATE_INDEX = "DeskPlayerInfoMediatorupdate index";
    public const string SHOW_TWO_PEOPLE = "DeskPlayerInfoMediatorshow two people";
    public const string STOP_UPDATE = "DeskPlayerInfoMediatorstop update";
    public const string HIDE_INFO = "DeskPlayerInfoMediatorhide info";
    public const string HIDE_OTHER_INFO = "DeskPlayerInfoMediatorhide other info";
    public const string SHOW_TING = "DeskPlayerInfoMediatorshow ting";
    public const string PLAY_EFFECT = "DeskPlayerInfoMediatorplay effect";
    public const string SET_PLAY_EFFECT = "DeskPlayerInfoMediatorset play effect";
    public const string SHOW_TIP = "DeskPlayerInfoMediatorshow tip";
    public const string SHOW_OTHER_CARD = "DeskPlayerInfoMediatorshow other card";
    public const string PLAT_VOICE = "DeskPlayerInfoMediatorplay voice";
    public const string HIDE_READY_ICON = "DeskPlayerInfoMediatorhide ready icon";
    /// <summary>
    /// Backing delegate for aniFinish; null while nobody is subscribed, which Func_AnimationFinish
    /// checks before invoking.
    /// </summary>
    private Action _aniFinish;
    /// <summary>
    /// Cleared in Func_AnimationFinish when the view reports that an animation has ended.
    /// </summary>
    private bool isPlayEffect;
    /// <summary>
    /// Set from the facade on LOAD; the as cast leaves it null if the registered MahjongGameProxy
    /// is missing or of another type.
    /// </summary>
    protected GAMahjongGameProxy gProxy;

    /// <summary>
    /// Add and remove use a compare-and-swap loop: the combined delegate is stored only if
    /// _aniFinish still holds the value that was read, otherwise the loop retries with the fresh
    /// value, so concurrent subscriptions are not lost.
    /// </summary>
    public event Action aniFinish
    {
      add
      {
        Action action1,action2= this._aniFinish;
        do
        {
          action1 = action2;
          action2 = System.Threading.Interlocked.CompareExchange<Action>(ref this._aniFinish, (Action) Delegate.Combine((Delegate) action1, (Delegate) value), action2);
        }
        while ((object) action2 != (object) action1);
      }
      remove
      {
        Action action1,action2 = this._aniFinish;
        do
        {
          action1 = action2;
          action2 = System.Threading.Interlocked.CompareExchange<Action>(ref this._aniFinish, (Action) Delegate.Remove((Delegate) action1, (Delegate) value), action2);
        }
        while ((object) action2 != (object) action1);
      }
    }

    public GADeskPlayerInfoMediator()
      : base(NAME)
    {
    }

    public override void OnRegister()
    {
      base.OnRegister();
    }

    /// <summary>
    /// Order matters: the proxy and view must exist before handlers are attached, and the handlers
    /// are attached before Func_InitExtend and Func_InitView run, so events raised during view
    /// setup already reach this mediator.
    /// </summary>
    public void Func_Init(Transform root)
    {
      this.gProxy = this.Facade.RetrieveProxy("MahjongGameProxy") as GAMahjongGameProxy;
      this.Func_InitViewComponent(root);
      this.ViewComponent._anifinish+=new Action(this.Func_AnimationFinish);
      this.ViewComponent._invite+=new Action(this.Func_InviteFriend);
      this.ViewComponent.showFriendCard+=new Action<GAPlayerSite>(this.Func_ShowFriendCard);
      this.Func_InitExtend();
      this.ViewComponent.Func_InitView();
    }

    public override void Func_InitViewComponent(Transform root)
    {
      base.Func_InitViewComponent(root);
      // Always builds the concrete GADeskPlayerInfoView on the given root, after the base class
      // has run its own setup.
      this.ViewComponent = new GADeskPlayerInfoView(root);
    }

    public override void OnRemove()
    {
      // Unsubscribing with new delegate instances works because removal matches on target and
      // method. This needs ViewComponent still set, which Func_Exit ensures by clearing it only
      // after RemoveMediator.
      this.ViewComponent._anifinish-=new Action(this.Func_AnimationFinish);
      this.ViewComponent._invite-=new Action(this.Func_InviteFriend);
      this.ViewComponent.showFriendCard-=new Action<GAPlayerSite>(this.Func_ShowFriendCard);
      this.Func_OnRemoveExtend();
      base.OnRemove();
    }

    /// <summary>
    /// Resets isPlayEffect before notifying, so listeners already see the effect as finished.
    /// </summary>
    private void Func_AnimationFinish()
    {
      this.isPlayEffect = false;
      if (this._aniFinish == null)
        return;
      this._aniFinish();
    }

    public override IList<string> ListNotificationInterests()
    {
      // These are hard-coded copies of the constants above, so a renamed constant must be changed
      // here too. The extension hook may add names before the list is returned.
      IList<string> list = (IList<string>) new List<string>()
      {
        "DeskPlayerInfoMediatorshow",
        "DeskPlayerInfoMediatorload",
        "DeskPlayerInfoMediatorclose",
        "DeskPlayerInfoMediatorhide",
        "DeskPlayerInfoMediatorupdate banker info",
        "DeskPlayerInfoMediatorcan click",
        "DeskPlayerInfoMediatordestroy",
        "DeskPlayerInfoMediatorupdate role info",
        "DeskPlayerInfoMediatorupdate index",
        "DeskPlayerInfoMediatorshow two people",
        "DeskPlayerInfoMediatorstop update",
        "DeskPlayerInfoMediatorhide info",
        "DeskPlayerInfoMediatorshow ting",
        "DeskPlayerInfoMediatorhide other info",
        "DeskPlayerInfoMediatorplay effect",
        "DeskPlayerInfoMediatorset play effect",
        "DeskPlayerInfoMediatorshow tip",
        "DeskPlayerInfoMediatorshow other card",
        "DeskPlayerInfoMediatorplay voice",
        "DeskPlayerInfoMediatorhide ready icon"
      };
      return this.Func_ListNotificationInterestsExtend(list);
    }

    public override void HandleNotification(INotification notification)
    {
      // Guard: before LOAD, or after DESTROY has cleared the view, every notification except LOAD
      // is ignored, so none of the cases below reach a null view.
      if (notification.Name != "DeskPlayerInfoMediatorload" && this.ViewComponent == null)
        return;
      GameRoom curGameRoom = GameClient.GetCurGameRoom();
      switch (notification.Name)
      {
        case LOAD:
          this.Func_Init(notification.Body as Transform);
          break;
        case SHOW:
          // Room type 5 gets the friend layout. Any other type, or no current room, gets the
          // normal layout.
          if (curGameRoom != null && curGameRoom.room_Type == 5)
            this.ViewComponent.Func_ShowFriendUI();
          else
            this.ViewComponent.Func_ShowUI();
          break;
        case CLOSE:
          // CLOSE is accepted but does nothing.
          break;
        case HIDE:
          this.ViewComponent.Func_Hide();
          break;
        case UPDATE_BANKERINFO:
          this.ViewComponent.Func_UpdateBankerInfo();
          break;
        case CAN_CLICK:
          // A null body means clicks are enabled; otherwise the body must be a boxed bool.
          bool flag = true;
          if (notification.Body != null)
            flag = (bool) notification.Body;
          this.ViewComponent.Func_CanClick(flag);
          break;
        case DESTROY:
          this.Func_Exit();
          break;
        case UPDATE_ROLEINFO:
          // In a type-5 room, a role-info update redraws the friend layout instead of updating
          // role info.
          if (curGameRoom != null && curGameRoom.room_Type == 5)
          {
            this.ViewComponent.Func_ShowFriendUI();
            break;
          }
          this.ViewComponent.Func_UpdateRoleInfo();
          break;
        case UPDATE_INDEX:
          // The body must be a boxed GAPlayerSite; unboxing a null body throws.
          GAPlayerSite site = (GAPlayerSite) notification.Body;
          this.ViewComponent.Func_UpdateIndex(site);
          break;
        case SHOW_TWO_PEOPLE:
          this.ViewComponent.Func_ShowTwoPeople();
          break;
        case STOP_UPDATE:
          this.ViewComponent.Func_StopUpdate();
          break;
        case HIDE_INFO:
          this.ViewComponent.Func_HideInfo();
          break;
        case SHOW_TING:
          this.ViewComponent.Func_CanTing();
          break;
        case HIDE_OTHER_INFO:
          // Here the body is expected as a boxed int. It is unboxed first and then converted to a
          // seat.
          this.ViewComponent.Func_HideInfo((GAPlayerSite) (int) notification.Body);
          break;
        case PLAY_EFFECT:
          this.ViewComponent.Func_PlayEffect();
          break;
        case SET_PLAY_EFFECT:
          this.ViewComponent.Func_SetPlayerInfo();
          break;
        case SHOW_TIP:
          // The body is the encoded tip string that Func_ShowTip decodes.
          this.Func_ShowTip((string) notification.Body);
          break;
        case SHOW_OTHER_CARD:
          this.ViewComponent.Func_ShowOtherCard();
          break;
        case PLAT_VOICE:
          this.ViewComponent.Func_ShowVoiceAlert((string) notification.Body);
          break;
        case HIDE_READY_ICON:
          this.ViewComponent.Func_HideReadyIcon();
          break;
      }
    }

    /// <summary>
    /// Typed view over the base class's object field; it is null before LOAD and after DESTROY.
    /// </summary>
    public GADeskPlayerInfoBaseView ViewComponent
    {
      get
      {
        return (GADeskPlayerInfoBaseView) this.m_viewComponent;
      }
      set
      {
        this.m_viewComponent = (object) value;
      }
    }

    /// <summary>
    /// Hides the view, then unregisters, which runs OnRemove while the view is still set. Only then
    /// is the view dropped, so the guard in HandleNotification ignores later notifications.
    /// </summary>
    private void Func_Exit()
    {
      this.ViewComponent.Func_Hide();
      this.Facade.RemoveMediator(NAME);
      this.ViewComponent = (GADeskPlayerInfoBaseView) null;
    }

    /// <summary>
    /// The first character is a seat digit and the rest is a text id. For "2abc", '2' minus 48
    /// gives index 2 and id "abc". The text is looked up through InterestingProxy and sent as a
    /// bubble anchored at that seat's tip root.
    /// </summary>
    private void Func_ShowTip(string msg)
    {
      int index = (int) msg[0] - 48;
      string id = msg.Substring(1);
      GAInterestingProxy retrieveProxy = Facade.RetrieveProxy("InterestingProxy") as GAInterestingProxy;
      string textByLastId = retrieveProxy.GetTextByLastID(id);
      // Only the characters '0' to '3' reach a case, and the four cases differ only in tip
      // direction and arrow type. Any other first character sends nothing, and an empty string
      // throws on msg[0].
      switch (index)
      {
        case 0:
          this.SendNotification("BubbleMediatorshowtip", (object) new GABubbleMessage(index, TipDirection.LeftBottom, this.ViewComponent.Func_GetTipRoot(index),textByLastId, BubbleType.Type3, ArrowType.Type1, 2910));
          break;
        case 1:
          this.SendNotification("BubbleMediatorshowtip", (object) new GABubbleMessage(index, TipDirection.RightBottom, this.ViewComponent.Func_GetTipRoot(index), textByLastId, BubbleType.Type3, ArrowType.Type3, 2910));
          break;
        case 2:
          this.SendNotification("BubbleMediatorshowtip", (object) new GABubbleMessage(index, TipDirection.LeftTop, this.ViewComponent.Func_GetTipRoot(index), textByLastId, BubbleType.Type3, ArrowType.Type1, 2910));
          break;
        case 3:
          this.SendNotification("BubbleMediatorshowtip", (object) new GABubbleMessage(index, TipDirection.LeftBottom, this.ViewComponent.Func_GetTipRoot(index),textByLastId, BubbleType.Type3, ArrowType.Type3, 2910));
          break;
      }
    }

    private void Func_InviteFriend()
    {
    }

    /// <summary>
    /// The seat is converted to int before sending, so PlayerCareMediator receives a boxed int.
    /// </summary>
    private void Func_ShowFriendCard(GAPlayerSite site)
    {
      this.SendNotification("PlayerCareMediatorshow", (object) (int) site);
    }

    protected void Func_AlertKnown()
    {
    }
  }
}
