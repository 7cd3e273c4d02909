using System.Collections.Generic;
using PureMVC.Interfaces;
using RenvoVio.BaseCom;

namespace PelleVex
{
    /// <summary>
    /// The friend-table record screen. Each request to the hall (all records, one record's hands, a hand's video by
    /// its code) locks the screen under its key; the hall's answer comes as the notification of that key, which
    /// releases it: the records and a record's hands are listed, and a hand's video (also one asked for by a code
    /// from outside, "fast start playback") is played back on its game's playback screen. DESTROY closes it.
    /// </summary>
    public class GARecordMediator : GAMediatorBase
    {
        public new const string NAME = "RecordMediator";
        public const string DESTROY = NAME + "destroy";
        public const string GET_ALL_RECORD = NAME + "get all record";
        public const string GET_DETAIL_RECORD = NAME + "get detail record";
        public const string SHOW_RECORD_BY_VIDEO_CODE = NAME + "show record by video code";

        public GARecordMediator() : base(NAME)
        {
        }

        public GARecordView ViewComponent
        {
            get { return (GARecordView)m_viewComponent; }
            set { m_viewComponent = value; }
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string> { DESTROY, GET_ALL_RECORD, GET_DETAIL_RECORD, SHOW_RECORD_BY_VIDEO_CODE };
        }

        public override void HandleNotification(INotification notification)
        {
            if (notification.Name == DESTROY)
            {
                foreach (string key in new[] { GET_ALL_RECORD, GET_DETAIL_RECORD, SHOW_RECORD_BY_VIDEO_CODE })
                    Func_UnLock(key);
                Func_Close();
                return;
            }
            Func_UnLock(notification.Name);
            if (notification.Name == SHOW_RECORD_BY_VIDEO_CODE)
            {
                Func_UnLock("fast start playback");
                Func_PlayBack((string)notification.Body);
                return;
            }
            if (waiting)
            {
                if (m_viewComponent == null)
                    Func_Init();
                Func_Enqueue(notification);
                return;
            }
            if (notification.Name == GET_ALL_RECORD)
                ViewComponent.Func_ShowRecords(FrdGameRecList.GetFrdGameRecList());
            else if (FrdGameRecList.GetFrdGameRecObj((int)notification.Body) != null)
                ViewComponent.Func_ShowParts(FrdGameRecList.GetFrdGameRecObj((int)notification.Body));
        }

        public override void Func_Init()
        {
            ViewComponent = new GARecordView(GAAssetsManager.Instance.GetUIAsset(GAUILib.Record));
            ViewComponent.loadFinish += Func_LoadFinish;
            ViewComponent.closeVar += Func_Close;
            ViewComponent.recordVar += Func_GetParts;
            ViewComponent.playVar += Func_GetVideo;
            ViewComponent.shareVar += Func_Share;
            ViewComponent.Func_Show();
            base.Func_Init();
        }

        private static void Func_UnLock(string key)
        {
            GAUIMask.InstanceVar.Func_UnLock(key);
            GAUILoading.InstanceVar.Func_Hide(key);
        }

        /// <summary>Locks under key while the hall answers; a hall link that is down is logged in again (GAReconnectFriendHallCmd asks again).</summary>
        private void Func_Request(string key, int ret)
        {
            GAUIMask.InstanceVar.Func_Lock(key, 59);
            GAUILoading.InstanceVar.Func_Show(key);
            if (ret > 0)
                (Facade.RetrieveProxy("RoomProxy") as GARoomProxy).Func_LoginFriendRoomHall();
        }

        private void Func_GetParts(int recId)
        {
            GARoomProxy.iGetRecordIDVar = recId;
            GARoomProxy.iReconnectFriendHallStateVar = 2;
            Func_Request(GET_DETAIL_RECORD, FrdGameRecList.StartGetGameRecPartInfo(recId));
        }

        private void Func_GetVideo(string videoCode)
        {
            GARoomProxy.sVideoCodeVar = videoCode;
            GARoomProxy.iReconnectFriendHallStateVar = 3;
            Func_Request(SHOW_RECORD_BY_VIDEO_CODE, FrdGameRecList.StartGetGameRecPartVideo(videoCode));
        }

        /// <summary>Shares the hand's code as text ("open wechat share with text"), as GACheckSystemClipboardCmd reads it back (text 130208).</summary>
        private void Func_Share(string videoCode)
        {
            FrdGameRecPartItem part = FrdGameRecList.GetFrdGamePartItem(videoCode);
            GAShareProxy share = Facade.RetrieveProxy(GAShareProxy.NAME) as GAShareProxy;
            share.gameNameVar = FrdGameRecList.GetFrdGameRecObj(part.rec_id).gamename;
            share.roomNumVar = string.Join(string.Empty, GATextManager.Instance.GetByID("130208").Split(',')) + videoCode + "]";
            share.titleVar = string.Empty;
            share.contentVar = string.Empty;
            share.ClubIDVar = string.Empty;
            SendNotification("open wechat share with text");
        }

        /// <summary>Opens the playback of the hand whose video came: mahjong games' ids end in "mj".</summary>
        private void Func_PlayBack(string videoCode)
        {
            PlayBackProxy proxy = Facade.RetrieveProxy(PlayBackProxy.NAME) as PlayBackProxy;
            proxy.extern_video_code = string.Empty;
            FrdGameRecPartItem part = FrdGameRecList.GetFrdGamePartItem(videoCode);
            FrdGameRecObj rec = part != null ? FrdGameRecList.GetFrdGameRecObj(part.rec_id) : null;
            if (rec == null || part.part_video == null)
                return;
            proxy.iRecordID = rec.rec_id;
            proxy.video_code = videoCode;
            SendNotification(rec.gameid.EndsWith("mj") ? MahjongPlayBackMediator.LOAD : PokerPlayBackMediator.LOAD);
        }

        private void Func_Close()
        {
            if (ViewComponent == null)
                return;
            ViewComponent.loadFinish -= Func_LoadFinish;
            ViewComponent.Func_Destroy();
            ViewComponent = null;
        }
    }
}
