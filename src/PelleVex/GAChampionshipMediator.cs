/*
 * Drives a championship-match screen through PureMVC notifications and also holds a plain
 * item-data record. The mediator builds its view in Init, wires the view's button events to
 * handlers, and routes the twelve notifications it listens for to view calls. While the base class
 * reports it is still waiting, notifications are queued, and a LOAD notification also triggers
 * Init. The share buttons start a coroutine that captures the view's camera to PNG bytes and sends
 * them on, with the game proxy's IsShareProc flag marking that a share is in progress.
 */
using System;
using Facade = PureMVC.Patterns.Facade;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using RenvoVio.GameHall;
using UnityEngine;
using RenvoVio.BaseCom;
using Common;

namespace PelleVex
{
    /// <summary>
    /// Plain data record whose fields are set by callers; the constructor gives five of the string
    /// fields an empty string, while the rest of the strings stay null and the ints stay 0.
    /// </summary>
    public class GAItemInfo
    {
        public string describeVar;
        public string indexVar;
        public string g_nameVar;
        public string all_numVar;
        public string ex1_numVar;
        public string ex2_numVar;
        public string ex1_dateVar;
        public string ex2_dateVar;

        public int buy_price_moneyVar;
        public int buy_price_diamondVar;
        public int group_numVar;
        public int can_useVar;
        public int can_buyVar;
        public int can_sendVar;
        public int can_explainVar;
        public int has_logVar;

        public GAItemInfo()
        {
            describeVar = string.Empty;
            indexVar = string.Empty;
            all_numVar = string.Empty;
            ex1_numVar = string.Empty;
            ex2_numVar = string.Empty;
        }
    }

    public class GAChampionshipMediator :  GAMediatorBase
    {
        /// <summary>
        /// Hides the base class's NAME so this mediator registers under its own name; the constants
        /// after it are the notification names it handles.
        /// </summary>
        public new const string NAME = "ChampionshipMediator";
        public const string LOAD = "ChampionshipMediatorload";
        public const string SHOW = "ChampionshipMediatorshow";
        public const string CLOSE = "ChampionshipMediatorclose";
        public const string HIDE = "ChampionshipMediatorhide";
        public const string SHOW_WAIT = "ChampionshipMediatorshow wait";
        public const string SHOW_STAGE_ALERT = "ChampionshipMediatorshow stage alert";
        public const string SHOW_SETTLEMENT = "ChampionshipMediatorshow settlement";
        public const string SHOW_ALERT = "ChampionshipMediatorshow alert";
        public const string SHOW_STAGE_INFO = "ChampionshipMediatorshow stage info";
        public const string SET_TABLE_WAIT = "ChampionshipMediatorset table wait";
        public const string DESTROY = "ChampionshipMediatordestroy";
        public const string SHARE_FINISH = "ChampionshipMediatorshare finish";

        /// <summary>
        /// Backing delegate for the loadFinish event; the event's add and remove update it, and
        /// Func_LoadFinish invokes it.
        /// </summary>
        private Action FuncionCollection;
        public event Action loadFinish
        {
            add
            {
                // Lock-free add: combine the handler with a snapshot of the delegate and store the
                // result only if the field still holds that snapshot; if another thread changed
                // the field first, CompareExchange returns the new value and the loop retries with
                // it.
                Action lOC, tmp;
                lOC = this.FuncionCollection;
                do
                {
                    tmp = lOC;
                    lOC = System.Threading.Interlocked.CompareExchange<Action>(ref this.FuncionCollection, (Action)Delegate.Combine(tmp, value), lOC);
                }
                while (lOC != tmp);
            }
            remove
            {
                // Same compare-and-retry loop as add, using Delegate.Remove, so a concurrent add
                // or remove is not lost.
                Action lOC, tmp;
                lOC = this.FuncionCollection;
                do
                {
                    tmp = lOC;
                    lOC = System.Threading.Interlocked.CompareExchange<Action>(ref this.FuncionCollection, (Action)Delegate.Remove(tmp, value), lOC);
                }
                while (lOC != tmp);
            }
        }

        public GAChampionshipMediator()
                : base(NAME)
        {
        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        /// <summary>
        /// Builds the view from the championship UI asset and subscribes seven view events;
        /// OnRemove unsubscribes the same seven, so the two lists must be kept in step.
        /// </summary>
        public void Init()
        {
            ViewComponent = new GAChampionshipView(GAAssetsManager.Instance.GetUIAsset(GAUILib.ChampinShipUI));
            ViewComponent.loadFinish += Func_LoadFinish;
            ViewComponent.exitVar += Func_Exit;
            ViewComponent.backVar += Func_BackLobby;
            ViewComponent.shareFriendVar += Func_ShareFriend;
            ViewComponent.shareCircleVar += Func_ShareCircle;
            ViewComponent.saveVar += Func_SaveImage;
            ViewComponent.shareQQVar += Func_ShareQQ;
            // The view starts hidden; SHOW later displays it.
            ViewComponent.Func_Show(false);
            Func_Init();
        }

        public override void OnRemove()
        {
            ViewComponent.loadFinish -= Func_LoadFinish;
            ViewComponent.exitVar -= Func_Exit;
            ViewComponent.backVar -= Func_BackLobby;
            ViewComponent.shareFriendVar -= Func_ShareFriend;
            ViewComponent.shareCircleVar -= Func_ShareCircle;
            ViewComponent.saveVar -= Func_SaveImage;
            ViewComponent.shareQQVar -= Func_ShareQQ;
            base.OnRemove();
        }

        /// <summary>
        /// Runs the external loadFinish subscribers first, then the base handling.
        /// </summary>
        protected override void Func_LoadFinish()
        {
            if (FuncionCollection != null)
            {
                FuncionCollection();
            }
            base.Func_LoadFinish();
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string>
            {
                SHOW,
                LOAD,
                CLOSE,
                HIDE,
                SHOW_WAIT,
                SHOW_STAGE_ALERT,
                SHOW_SETTLEMENT,
                SHOW_ALERT,
                SHOW_STAGE_INFO,
                SET_TABLE_WAIT,
                DESTROY,
                SHARE_FINISH
            };
        }

        /// <summary>
        /// bool bodies for SHOW_WAIT, SHOW_STAGE_INFO and SET_TABLE_WAIT are unboxed directly, so
        /// the sender must pass a boxed bool; a null or other type throws.
        /// </summary>
        public override void HandleNotification(INotification notification)
        {
            // While waiting, every notification is queued, LOAD included; LOAD additionally
            // creates the view so the load can start.
            if (waiting)
            {
                if (notification.Name.Equals(LOAD))
                {
                    Init();
                }

                Func_Enqueue(notification);
                return;
            }

            switch (notification.Name)
            {
                case LOAD:
                    ViewComponent.Func_Show(false);
                    break;

                case SHOW:
                    ViewComponent.Func_ShowUI();
                    break;

                // CLOSE is listed as an interest but has no action here.
                case CLOSE:
                    break;
                case HIDE:
                    ViewComponent.Func_Hide();
                    break;

                case SHOW_WAIT:
                    bool state = (bool)notification.Body;
                    ViewComponent.Func_ShowWait(state);
                    // Also removes the "recoverygame" loading indicator and input lock.
                    Func_UnLockRecoveryGame();

                    break;

                case SHOW_STAGE_ALERT:
                    RenvoVio.GameHall.TableMessageEvent.SetMessageDelayTime(2.75f);
                    ViewComponent.Func_ShowStageAlert();
                    break;

                case SHOW_SETTLEMENT:
                    // A null body is mapped to an empty string, which Func_ShowSettlement treats
                    // as "use the view's default settlement".
                    if (notification.Body == null)
                    {
                        Func_ShowSettlement(string.Empty);
                    }
                    else
                    {
                        string txt = (string)notification.Body;
                        Func_ShowSettlement(txt);
                    }
                    break;

                case SHOW_ALERT:
                    ViewComponent.Func_ShowALert();
                    break;

                case SHOW_STAGE_INFO:
                    bool state1 = (bool)notification.Body;
                    ViewComponent.Func_ShowInfo(state1);
                    Func_UnLockRecoveryGame();
                    break;

                case DESTROY:
                    ViewComponent.Func_Destroy();
                    // After DESTROY the view reference is null; IsShowChampionShipSettlement
                    // checks for that case.
                    ViewComponent = null;
                    break;

                case SET_TABLE_WAIT:
                    bool state2 = (bool)notification.Body;
                    ViewComponent.Func_SetTableWait(state2);
                   
                    break;

                case SHARE_FINISH:
                    Func_ShareFinish();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Returns false once the view has been destroyed, otherwise asks the view.
        /// </summary>
        public bool IsShowChampionShipSettlement
        {
            get
            {
                if (ViewComponent == null)
                {
                    return false;
                }
                else
                {
                    return ViewComponent.IsShowChampionShipSettlement;
                }
            }
        }

        /// <summary>
        /// Returns early while the current game's settlement is still playing, so in that case the
        /// room logout, unlock and audio stop are skipped as well.
        /// </summary>
        private void Func_ShowSettlement(string str)
        {
            GAGameProxy game = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            if (game.CurGame.SettlementPlaying)
            {
                return;
            }

            if (string.Empty.Equals(str))
            {
                ViewComponent.Func_ShowSettlement();

            }
            else
            {
                ViewComponent.Func_ShowSettlement(str);
            }

            // After the settlement is shown, the client logs out of the game room, the recovery
            // lock is cleared and audio stops.
            XDataMessage.m_GameClient.LogoutGameRoom();
            Func_UnLockRecoveryGame();
            Main.instance.StopAudio();
        }

        /// <summary>
        /// Hides the loading indicator and releases the mask lock, both under the "recoverygame"
        /// key.
        /// </summary>
        private void Func_UnLockRecoveryGame()
        {
            GAUILoading.InstanceVar.Func_Hide("recoverygame");
            GAUIMask.InstanceVar.Func_UnLock("recoverygame");
        }

        /// <summary>
        /// Typed view over the base's m_viewComponent; the getter casts, so the stored object must
        /// be a GAChampionshipView.
        /// </summary>
        public GAChampionshipView ViewComponent
        {
            get
            {
                return (GAChampionshipView)m_viewComponent;
            }
            set
            {
                m_viewComponent = value;
            }

        }

        /// <summary>
        /// Opens a confirm dialog whose cancel calls Func_CancerExit, which does nothing here, and
        /// whose confirm calls Func_ConfirmExit.
        /// </summary>
        private void Func_Exit()
        {
            SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"),
                GATextManager.Instance.GetByID("2301113"), GATextManager.Instance.GetByID("2301118"), GATextManager.Instance.GetByID("2301117"),
                Func_CancerExit, Func_ConfirmExit, BtnColor.red, BtnColor.green, true));
        }

        private void Func_BackLobby()
        {
            SendNotification("back lobby");
        }

        private void Func_CancerExit()
        {

        }

        /// <summary>
        /// Does nothing if the client has no current match room. For the match found by the proxy's
        /// MatchID, a state below 7 gives up the room's current championship match and sends the
        /// give-up mask notification; any other state returns to the lobby.
        /// </summary>
        private void Func_ConfirmExit()
        {
            GAGameProxy game = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            MatchRoom matchRoom = RenvoVio.GameHall.XDataMessage.m_GameClient.curMatchRoom;
            if (matchRoom != null)
            {
                ChampMatchObj champObj = matchRoom.GetMatchObj(game.MatchID);
                if (matchRoom != null && (int)champObj.match_state < 7)
                {
                    matchRoom.ClickMatchGiveUp(matchRoom.GetCurChampMatchObj().match_id);
                    SendNotification("top price match giveup mask", true);
                }
                else
                {
                    SendNotification("back lobby");
                }
            }
        }


        #region 分享
        private void Func_ShareFriend()
        {
            Main.instance.StartCoroutine(GetImage("ShareFriend"));
        }

        private void Func_ShareCircle()
        {
            Main.instance.StartCoroutine(GetImage("ShareCircle"));
        }

        private void Func_ShareQQ()
        {
            Main.instance.StartCoroutine(GetImage("ShareQQ"));
        }

        private void Func_SaveImage()
        {
            Main.instance.StartCoroutine(GetImage("SaveImage"));
        }

        /// <summary>
        /// Callback for the saved image (through PictureInfo): clears the share state, then shows a
        /// success or failure alert depending on state.
        /// </summary>
        private void Func_ShareFinish(bool state)
        {
            Func_ShareFinish();
                if (state)
                {
                    GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("160016"), GATextManager.Instance.GetByID("160017"), GATextManager.Instance.GetByID("160018"), Func_AlertOk));
                }
                else
                {
                    GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("160016"), GATextManager.Instance.GetByID("160034"), GATextManager.Instance.GetByID("160018"), Func_AlertOk));
                }
        }

        /// <summary>
        /// Callback for the clipboard copy in the QQ share; same flow as the save callback, with
        /// its own message IDs.
        /// </summary>
        private void Func_ShareQQFinish(bool state)
        {
            Func_ShareFinish();
            if (state)
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("160016"), GATextManager.Instance.GetByID("160014"), GATextManager.Instance.GetByID("160018"), Func_AlertOk));
            }
            else
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("160016"), GATextManager.Instance.GetByID("160033"), GATextManager.Instance.GetByID("160018"), Func_AlertOk));
            }
        }

        private void Func_AlertOk()
        {

        }

        /// <summary>
        /// Acts only while IsShareProc is set and clears it first, so repeated calls (the
        /// SHARE_FINISH notification and the picture callbacks) reach the view once per share
        /// started by GetImage.
        /// </summary>
        private void Func_ShareFinish()
        {
            GAGameProxy game = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            if (game.IsShareProc)
            {
                game.IsShareProc = false;
                if (ViewComponent != null)
                {
                    ViewComponent.Func_ShareFinish();
                }

                
            }
        }

        /// <summary>
        /// Coroutine shared by all four share buttons; str picks the destination. For example,
        /// "ShareQQ" sends the PNG to the clipboard notification with Func_ShareQQFinish as
        /// callback, while "ShareFriend" sends the bytes to the WeChat friend share without a
        /// callback.
        /// </summary>
        private IEnumerator GetImage(string str)
        {
            GAUILoading.InstanceVar.Func_Show("CaptureCamera");
            // Shows a loading indicator and locks input under the "CaptureCamera" key for the
            // duration of the capture; both are released after capture.
            GAUIMask.InstanceVar.Func_Lock("CaptureCamera", 99);
            GAGameProxy game = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            game.IsShareProc = true;
            // Switches the view into its share layout, then waits half a second before capturing.
            ViewComponent.Func_SetShareUI(true);
            yield return new WaitForSeconds(0.5f);
            // Captures a fixed 712×496 region, giving a 712×496 PNG.
            byte[] datas = Func_CaptureCamera(ViewComponent.Func_GetCamera(), new Rect(0, 0, 712, 496));
            // Yields one frame before restoring the normal layout.
            yield return 0;
            ViewComponent.Func_SetShareUI(false);
            GAUILoading.InstanceVar.Func_Hide("CaptureCamera");
            GAUIMask.InstanceVar.Func_UnLock("CaptureCamera");
            if (str != null)
            {
                if (str == "ShareQQ")
                {
                    SendNotification("save picture to clipboard", new PictureInfo(Func_ShareQQFinish, datas));
                }
                else if (str == "SaveImage")
                {
                    SendNotification("save picture to desktop", new PictureInfo(Func_ShareFinish, datas));
                }
                else if (str == "ShareFriend")
                {
                    SendNotification("open wechat share to friend", datas);
                }
                else if (str == "ShareCircle")
                {
                    SendNotification("open wechat share", datas);
                }
            }

            // Called on the view regardless of which destination was chosen.
            ViewComponent.Func_ShareFinish();
        }



        /// <summary>
        /// Renders the camera once into a temporary RenderTexture the size of rect, then reads rect
        /// from it into an RGB24 texture without mipmaps and encodes it as PNG.
        /// </summary>
        private byte[] Func_CaptureCamera(Camera camera, Rect rect)
        {
            RenderTexture renderTexture = new RenderTexture((int)rect.width, (int)rect.height, 0);
            camera.targetTexture = renderTexture;
            camera.Render();
            // ReadPixels reads from the active RenderTexture, so it must be set before the read.
            RenderTexture.active = renderTexture;
            Texture2D texture2D = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
            texture2D.ReadPixels(rect, 0, 0);
            texture2D.Apply();
            // Restores the camera's target and the active RenderTexture so later rendering and
            // reads are unaffected, then destroys both temporary textures; the returned byte array
            // is all that remains.
            camera.targetTexture = null;
            RenderTexture.active = null;
            UnityEngine.Object.Destroy(renderTexture);
            byte[] result = texture2D.EncodeToPNG();
            UnityEngine.Object.Destroy(texture2D);

            return result;
        }
        #endregion
    }
}
