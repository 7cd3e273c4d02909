/*
 * Runs the award screen: it builds the award view, listens to its events and turns user actions
 * into notifications for other mediators. Func_Init creates the view and attaches six handlers,
 * and OnRemove detaches the same six. HandleNotification sends each incoming notification name to
 * a view action. Func_GetAward checks an award's fields and then either shows help, asks for phone
 * binding, sends an exchange request or shows an alert. Func_Exit raises finish once, releases the
 * UI mask locks and destroys the view.
 */
using RenvoVio.BaseCom;
using PureMVC.Interfaces;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PelleVex
{
    public class GAAwardMediator : GAMediatorBase
    {
        public event Action loadFinish = delegate { };

        /// <summary>
        /// Starts as an empty delegate, so it is non-null until Func_Exit raises it with true and
        /// sets it to null, which keeps it from firing twice.
        /// </summary>
        public event Action<bool> finish = delegate { };

        /// <summary>
        /// Notification names: each one except NAME is NAME followed by an action word, and HIDETIP
        /// has a space in it.
        /// </summary>
        public const string NAME = "AwardMediator";
        public const string LOAD = "AwardMediatorload";
        public const string SHOW = "AwardMediatorshow";
        public const string CLOSE = "AwardMediatorclose";
        public const string HIDE = "AwardMediatorhide";
        public const string DESTROY = "AwardMediatordestroy";
        public const string SHOWAWARDHELP = "AwardMediatorShowAwardHelp";
        public const string HIDETIP = "AwardMediatorhide tip";

        public GAAwardMediator() : base(NAME)
        {
        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        public override void Func_Init()
        {
            // Handlers are attached before Func_Show, so any event the view raises while showing
            // already reaches this mediator.
            ViewComponent = new GAAwardView(GAAssetsManager.Instance.GetUIAsset(GAUILib.GetAward));
            ViewComponent.loadFinish += Func_LoadFinish;
            ViewComponent.GetAwardCallBackVar += Func_GetAward;
            ViewComponent.ShowOffCallBackVar += Func_ShowOff;
            ViewComponent.ExitCallBackVar += Func_Exit;
            ViewComponent.SavePictureToDesktopVar += Func_SavePhotoDeskTop;
            ViewComponent.SavePictureToClipBoardVar += Func_SavePhotoToClipboard;
            ViewComponent.Func_Show();
            base.Func_Init();
        }

        public override void OnRemove()
        {
            // Detaches exactly the handlers attached in Func_Init.
            ViewComponent.loadFinish -= Func_LoadFinish;
            ViewComponent.GetAwardCallBackVar -= Func_GetAward;
            ViewComponent.ShowOffCallBackVar -= Func_ShowOff;
            ViewComponent.ExitCallBackVar -= Func_Exit;
            ViewComponent.SavePictureToDesktopVar -= Func_SavePhotoDeskTop;
            ViewComponent.SavePictureToClipBoardVar -= Func_SavePhotoToClipboard;
            base.OnRemove();
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string>()
            {
                SHOW, LOAD,
                CLOSE,HIDE,
                DESTROY,SHOWAWARDHELP,
                HIDETIP
            };
        }

        public override void HandleNotification(INotification notification)
        {
            // While the base reports waiting, every notification is handed to Func_Enqueue. A SHOW
            // also calls Func_Init first, so the view gets built even though the SHOW itself is
            // queued.
            if (waiting)
            {
                if (notification.Name.Equals(SHOW))
                {
                    Func_Init();
                }
                Func_Enqueue(notification);
                return;
            }
            switch (notification.Name)
            {
                case LOAD:
                    Func_Init();
                    break;
                case SHOW:
                    ViewComponent.Func_ShowAwardList();
                    break;
                case SHOWAWARDHELP:
                    // Locks the UI mask under the SHOWAWARDHELP key; Func_Exit unlocks that key.
                    GAUIMask.InstanceVar.Func_Lock(SHOWAWARDHELP, 29);
                    // The body is read with as, so a body that is not an AwardItem reaches the
                    // view as null.
                    ViewComponent.Func_ShowAwardHelp(notification.Body as AwardItem);
                    break;
                case HIDETIP:
                    // The view is null after Func_Exit, so these cases check for it first.
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_HideTip();
                    }
                    break;
                case CLOSE:
                    break;
                case HIDE:
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_Hide();
                    }
                    break;
                case DESTROY:
                    Func_Exit();
                    break;
            }
        }

        public new GAAwardView ViewComponent
        {
            // Casts the base field, so if it holds anything other than a GAAwardView the read
            // throws.
            get { return (GAAwardView)m_viewComponent; }
            set { m_viewComponent = value; }
        }

        private void Func_GetAward(object award)
        {
            AwardItem item = award as AwardItem;
            // An ex_time of 0 stops the request at an alert, before any of the pack or phone
            // checks.
            if (item.ex_time == 0)
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow_message_public",
                    new AlertInfo(GATextManager.Instance.GetByID("160025"),
                     GATextManager.Instance.GetByID("160026"),
                     GATextManager.Instance.GetByID("160027"),
                     new Action(Func_AlertMatchEnd_CallBack)));
                return;
            }
            // Help is shown only while a pack limit exists and has not been reached. For example,
            // with max 3 and count 1 help is shown, while at count 3, or with max 0, the request
            // moves on to the mobile check.
            if (item.ex_pack_count_max > 0 &&
                item.ex_pack_count < item.ex_pack_count_max)
            {
                SendNotification(SHOWAWARDHELP, item);
            }
            else if (item.req_mobile == 0)
            {
                Func_exchange(item.goods_id, item.shop_id, item.award_id);
            }
            else
            {
                // A req_mobile value other than 0 means the exchange goes ahead only when the
                // player's phone is bound; otherwise the binding screen is requested.
                PlayerProxy player = Facade.RetrieveProxy("PlayerProxy") as PlayerProxy;
                if (!player.MyInfo.IsBindingPhoneVar)
                {
                    SendNotification("BindingNumMediatorshow binding");
                }
                else
                {
                    Func_exchange(item.goods_id, item.shop_id, item.award_id);
                }
            }
        }

        private void Func_exchange(int goods_id, int shop_id, int award_id)
        {
            // An id of -1 in any position blocks the exchange and shows an alert instead.
            if (goods_id != -1 && shop_id != -1 && award_id != -1)
            {
                // Ids are joined with commas in goods, shop, award order, so 12, 3 and 7 give
                // "12,3,7".
                string body = goods_id + "," + shop_id + "," + award_id;
                SendNotification("Get the rewards", body);
            }
            else
            {
                SendNotification("AlertMediatorshow_message_public",
                    new AlertInfo(GATextManager.Instance.GetByID("160028"),
                     GATextManager.Instance.GetByID("160029"),
                     GATextManager.Instance.GetByID("160030"),
                     null));
            }
        }

        private void Func_ShowOff(object award)
        {
            AwardItem item = award as AwardItem;
            ViewComponent.Func_ShowShare(item);
        }

        private void Func_AlertMatchEnd_CallBack()
        {
        }

        private void Func_Exit()
        {
            // Clearing finish after raising it means later calls skip this block.
            if (finish != null)
            {
                finish(true);
                finish = null;
            }
            // Because ViewComponent is set to null at the end, a second exit does no UI work.
            if (ViewComponent != null)
            {
                SendNotification("RoomMediatorsend pup msg count");
                // Releases both mask keys this screen may have locked, including the one
                // SHOWAWARDHELP takes.
                GAUIMask.InstanceVar.Func_UnLock(SHOW);
                GAUIMask.InstanceVar.Func_UnLock(SHOWAWARDHELP);
                // The view is hidden before it is destroyed, then the reference is dropped so
                // later notifications see null.
                ViewComponent.Func_HideUI();
                ViewComponent.Func_Destroy();
                ViewComponent = null;
            }
        }

        private void Func_Exit(GameObject g)
        {
            // Only a GameObject named BtnExit triggers the exit; any other name is ignored.
            switch (g.name)
            {
                case "BtnExit":
                    Func_Exit();
                    break;
            }
        }

        #region 图片保存相关
        /// <summary>
        /// 将图片保存到电脑桌面
        /// </summary>
        /// <param name="bts">图片bytes</param>
        public void Func_SavePhotoDeskTop(byte[] bts)
        {
            // The callback travels inside PictureInfo, so the saving side reports success or
            // failure back to Func_SavePhotoDeskTopCallBack.
            SendNotification("save picture to desktop",
                    new PictureInfo(Func_SavePhotoDeskTopCallBack, bts));
        }

        private void Func_SavePhotoDeskTopCallBack(bool state)
        {
            // Success and failure use the same title and button text IDs and differ only in the
            // message ID.
            if (state)
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow_message_public",
                    new AlertInfo(GATextManager.Instance.GetByID("160016"),
                     GATextManager.Instance.GetByID("160017"),
                     GATextManager.Instance.GetByID("160018"),
                     Func_AlertMatchEnd_CallBack));
            }
            else
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow_message_public",
                    new AlertInfo(GATextManager.Instance.GetByID("160016"),
                     GATextManager.Instance.GetByID("160034"),
                     GATextManager.Instance.GetByID("160018"),
                     Func_AlertMatchEnd_CallBack));
            }
        }

        /// <summary>
        /// 将图片保存到剪切板
        /// </summary>
        /// <param name="bts">图片bytes</param>
        public void Func_SavePhotoToClipboard(byte[] bts)
        {
            // Works like the desktop save, but the result goes to the clipboard callback.
            SendNotification("save picture to clipboard",
                new PictureInfo(Func_SavePhotoToClipboardCallBack, bts));
        }

        private void Func_SavePhotoToClipboardCallBack(bool state)
        {
            // As with the desktop save, only the message text ID changes between success and
            // failure.
            if (state)
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow_message_public",
                    new AlertInfo(GATextManager.Instance.GetByID("160013"),
                     GATextManager.Instance.GetByID("160014"),
                     GATextManager.Instance.GetByID("160015"),
                     Func_AlertMatchEnd_CallBack));
            }
            else
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow_message_public",
                    new AlertInfo(GATextManager.Instance.GetByID("160013"),
                     GATextManager.Instance.GetByID("160033"),
                     GATextManager.Instance.GetByID("160015"),
                     Func_AlertMatchEnd_CallBack));
            }
        }
        #endregion
    }
}
