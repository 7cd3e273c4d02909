/*
 * Mediates the friend-table score and settlement screen, choosing a two-people or standard view
 * from MahjongGameProxy on first load. While the base class reports waiting, notifications go to
 * Func_Enqueue and LOAD also triggers initialisation; afterwards each name maps straight to a view
 * call. Saving a picture and sharing both set GameProxy's IsShareProc. Func_ShareFinish clears
 * that flag once and shows the settlement button again. The view's load completion is re-raised
 * through loadFinish before the base class handles it.
 */
using PelleVex;
using RenvoVio.BaseCom;
using PureMVC.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace CalneLor
{
  public class GAFriendTableMediator : GAMediatorBase
  {
    public new const string NAME = "FriendTableMediator";
    public const string LOAD = "FriendTableMediatorload";
    public const string INIT_GAME_SCORE = "FriendTableMediatorinit game score";
    public const string SHOW_GAME_SCORE = "FriendTableMediatorshow game score";
    public const string INIT_SETTLEMENT = "FriendTableMediatorinit settlement";
    public const string SHOW_SETTLEMENT = "FriendTableMediatorshow settlement";
    public const string CLOSE = "FriendTableMediatorclose";
    public const string HIDE = "FriendTableMediatorhide";
    public const string DESTROY = "FriendTableMediatordestroy";
    public const string SHARE_FINISH = "FriendTableMediatorshare finish";
    /// <summary>
    /// Read in Func_InitViewComponent to pick the view class.
    /// </summary>
    private GAMahjongGameProxy gProxy;
    /// <summary>
    /// Holds IsShareProc, the flag shared by the save, share and finish paths.
    /// </summary>
    private Common.GAGameProxy proxy;
    private Action _loadFinish;

    /// <summary>
    /// Uses the same compare-and-swap pattern as aniFinish: it retries until the combined delegate
    /// is stored against an unchanged field.
    /// </summary>
    public event Action loadFinish
    {
      add
      {
        Action action1,action2 = this._loadFinish;
        do
        {
          action1 = action2;
          action2 = System.Threading.Interlocked.CompareExchange<Action>(ref this._loadFinish, (Action) Delegate.Combine((Delegate) action1, (Delegate) value), action2);
        }
        while ((object) action2 != (object) action1);
      }
      remove
      {
        Action action1,action2 = this._loadFinish;
        do
        {
          action1 = action2;
          action2 = System.Threading.Interlocked.CompareExchange<Action>(ref this._loadFinish, (Action) Delegate.Remove((Delegate) action1, (Delegate) value), action2);
        }
        while ((object) action2 != (object) action1);
      }
    }

    public GAFriendTableMediator()
      : base(NAME)
    {
    }

    public override void OnRegister()
    {
      base.OnRegister();
    }

    /// <summary>
    /// gProxy must be fetched before Func_InitViewComponent, which reads isTwoPeople. Handlers are
    /// attached before base.Func_Init, and the view is then shown with Func_Show(false).
    /// </summary>
    public override void Func_Init()
    {
      this.proxy = this.Facade.RetrieveProxy("GameProxy") as Common.GAGameProxy;
      this.gProxy = this.Facade.RetrieveProxy("MahjongGameProxy") as GAMahjongGameProxy;
      this.Func_InitViewComponent();
      this.ViewComponent.loadFinish+=new Action(this.Func_LoadFinish);
      this.ViewComponent.save+=new Action(this.SavePhoto);
      this.ViewComponent.share+=new Action(this.Func_ShareFriend);
      base.Func_Init();
      this.ViewComponent.Func_Show(false);
    }

    public override void Func_InitViewComponent()
    {
      // Both variants are built from the same FriendTable UI asset; only the view class differs.
      if (this.gProxy.isTwoPeople)
        this.ViewComponent = (GAFriendTableViewBase) new GAFriendTableTwoPeopleView(GAAssetsManager.Instance.GetUIAsset(GAUILib.FriendTable));
      else
        this.ViewComponent = (GAFriendTableViewBase) new GAFriendTableView(GAAssetsManager.Instance.GetUIAsset(GAUILib.FriendTable));
    }

    public override void OnRemove()
    {
      // This needs the view still set; the DESTROY case clears it only after RemoveMediator has
      // run this method.
      this.ViewComponent.loadFinish-=new Action(this.Func_LoadFinish);
      this.ViewComponent.save-=new Action(this.SavePhoto);
      this.ViewComponent.share-=new Action(this.Func_ShareFriend);
      this.Func_OnRemoveExtend();
      base.OnRemove();
    }

    protected override void Func_LoadFinish()
    {
      // Outside listeners are told before the base class's own load handling.
      if (this._loadFinish != null)
        this._loadFinish();
      base.Func_LoadFinish();
    }

    public override IList<string> ListNotificationInterests()
    {
      IList<string> list = (IList<string>) new List<string>()
      {
        "FriendTableMediatorload",
        "FriendTableMediatorinit game score",
        "FriendTableMediatorshow game score",
        "FriendTableMediatorinit settlement",
        "FriendTableMediatorshow settlement",
        "FriendTableMediatorclose",
        "FriendTableMediatorhide",
        "FriendTableMediatordestroy",
        "FriendTableMediatorshare finish"
      };
      return this.Func_ListNotificationInterestsExtend(list);
    }

    public override void HandleNotification(INotification notification)
    {
      // While waiting, LOAD starts initialisation, and every notification, LOAD included, is
      // passed to Func_Enqueue instead of being handled here.
      if (this.waiting)
      {
        if (notification.Name.Equals(LOAD))
          this.Func_Init();
        this.Func_Enqueue(notification);
      }
      else
      {
        switch (notification.Name)
        {
          case LOAD:
            // Once ready, a repeated LOAD only calls Func_Show(false) on the existing view.
            this.ViewComponent.Func_Show(false);
            break;
          case INIT_GAME_SCORE:
            this.ViewComponent.Func_InitGameScore();
            break;
          case SHOW_GAME_SCORE:
            this.ViewComponent.Func_ShowGameScore();
            break;
          case INIT_SETTLEMENT:
            this.ViewComponent.Func_InitSettlement();
            break;
          case SHOW_SETTLEMENT:
            this.ViewComponent.Func_ShowSettlement();
            break;
          case CLOSE:
            break;
          case HIDE:
            this.ViewComponent.Func_Hide();
            break;
          case DESTROY:
            // Order matters: destroy the view, unregister (OnRemove still needs the view), then
            // clear it.
            this.ViewComponent.Func_Destroy();
            this.Facade.RemoveMediator(NAME);
            this.ViewComponent = (GAFriendTableViewBase) null;
            break;
          case SHARE_FINISH:
            this.Func_ShareFinish();
            break;
        }
      }
    }

    public GAFriendTableViewBase ViewComponent
    {
      get
      {
        return (GAFriendTableViewBase) this.m_viewComponent;
      }
      set
      {
        this.m_viewComponent = (object) value;
      }
    }

    private void SavePhoto()
    {
      // The coroutine runs on Main.instance because StartCoroutine belongs to a MonoBehaviour.
      Main.instance.StartCoroutine(this.Func_StartNext());
    }

    /// <summary>
    /// Turns off alert auto-tweening and waits one frame. It then requests the picture save with
    /// Func_ShareFinishAlert as the callback and marks a share as in progress.
    /// </summary>
    private IEnumerator Func_StartNext()
    {
      this.SendNotification("AlertMediatorset auto tween alert state", (object) false);
      yield return (object) 0;
      this.SendNotification("save picture to desktop", (object) new PictureInfo(new PictureInfo.SavePictureDelegate(this.Func_ShareFinishAlert), (byte[]) null));
      this.proxy.IsShareProc = true;
      yield return (object) new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Finishes the share first, then shows a public alert. The message text id depends on state:
    /// 160017 when true, 160034 when false. The title and button ids are the same in both cases.
    /// </summary>
    private void Func_ShareFinishAlert(bool state)
    {
      this.Func_ShareFinish();
      if (state)
        GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", (object) new AlertInfo(GATextManager.Instance.GetByID("160016"), GATextManager.Instance.GetByID("160017"), GATextManager.Instance.GetByID("160018"), new Action(this.Func_AlertOk)));
      else
        GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", (object) new AlertInfo(GATextManager.Instance.GetByID("160016"), GATextManager.Instance.GetByID("160034"), GATextManager.Instance.GetByID("160018"), new Action(this.Func_AlertOk)));
    }

    private void Func_AlertOk()
    {
    }

    private void Func_ShareFriend()
    {
      this.SendNotification("AlertMediatorhideautotweenalert");
      this.SendNotification("open wechat share to friend");
      // Fetches GameProxy again instead of relying on the field set in Func_Init.
      this.proxy = this.Facade.RetrieveProxy("GameProxy") as Common.GAGameProxy;
      this.proxy.IsShareProc = true;
    }

    /// <summary>
    /// Auto-tweening is always turned back on. The button is shown only if a view exists and a
    /// share is flagged, and the flag is then cleared, so a repeated finish for the same share does
    /// nothing more.
    /// </summary>
    private void Func_ShareFinish()
    {
      this.SendNotification("AlertMediatorset auto tween alert state", (object) true);
      if (this.ViewComponent == null || !this.proxy.IsShareProc)
        return;
      this.proxy.IsShareProc = false;
      this.ViewComponent.Func_ShowSettltmentButton(true);
    }
  }
}
