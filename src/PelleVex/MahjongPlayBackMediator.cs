/*
 * Builds and drives the mahjong replay screen. Func_Init reads the record id from PlayBackProxy,
 * picks the view class by the record's gameid, hooks up the load and click callbacks, and loads
 * the view hidden. Once the view has loaded, Func_LoadFinish lays out the hand from
 * FrdGameRecList's record and from the part found by video_code. The LOAD notification then makes
 * it visible. Clicks are routed by object name to the view's playback calls until Func_Close stops
 * playback and destroys the view.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using RenvoVio.BaseCom;
using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// Plays back a recorded mahjong hand: "MahjongPlayBackMediatorload" opens the playback
    /// screen of the record's game (PlayBackProxy.iRecordID) on the hand of PlayBackProxy.video_code,
    /// whose video FrdGameRecList must hold. The screen's buttons play, stop, step and close it.
    /// </summary>
    public class MahjongPlayBackMediator : GAPlayBackMediatorBase
    {
        public new const string NAME = "MahjongPlayBackMediator";
        /// <summary>
        /// Each name is NAME with the action appended, so DESTROY is
        /// "MahjongPlayBackMediatordestroy".
        /// </summary>
        public const string LOAD = NAME + "load";
        public const string DESTROY = NAME + "destroy";
        public const string STOP_AUTO_PLAY = NAME + "stop auto play back";

        public MahjongPlayBackMediator() : base(NAME)
        {
        }

        /// <summary>
        /// A typed view over the base's m_viewComponent. The getter's cast throws if another view
        /// type was stored there.
        /// </summary>
        public new MahjongPlayBackView ViewComponent
        {
            get { return (MahjongPlayBackView)m_viewComponent; }
            set { m_viewComponent = value; }
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string> { LOAD, DESTROY, STOP_AUTO_PLAY };
        }

        public override void Func_Init()
        {
            PlayBackProxy proxy = Facade.RetrieveProxy(PlayBackProxy.NAME) as PlayBackProxy;
            FrdGameRecObj rec = FrdGameRecList.GetFrdGameRecObj(proxy.iRecordID);
            UIAsset asset = GAAssetsManager.Instance.GetUIAsset(GAUILib.mahjongplayback);
            // A missing record, or any gameid other than "tdhmj" and "ysmj", falls back to the
            // plain MahjongPlayBackView.
            string gameid = rec != null ? rec.gameid : string.Empty;
            if (gameid == "tdhmj")
                ViewComponent = new TDH_MahjongPlayBackView(asset);
            else if (gameid == "ysmj")
                ViewComponent = new YS_MahjongPlayBackView(asset);
            else
                ViewComponent = new MahjongPlayBackView(asset);
            // Both hooks are set before Func_Show, so a load that finishes there still reaches
            // Func_LoadFinish and later clicks reach OnButton.
            ViewComponent.loadFinish += Func_LoadFinish;
            ViewComponent.function = OnButton;
            // Showing starts the view's download; it stays hidden until the record is laid out.
            ViewComponent.Func_Show(false);
            base.Func_Init();
        }

        protected override void Func_LoadFinish()
        {
            PlayBackProxy proxy = Facade.RetrieveProxy(PlayBackProxy.NAME) as PlayBackProxy;
            FrdGameRecObj rec = FrdGameRecList.GetFrdGameRecObj(proxy.iRecordID);
            // The part is found by video code alone. Its part_video is only filled once
            // FrdGameRecMessages has parsed the video answer; without it nothing is laid out.
            FrdGameRecPartItem part = FrdGameRecList.GetFrdGamePartItem(proxy.video_code);
            // Laid out once, when the view has just loaded; a later show raises this again.
            if (isLoading && rec != null && part != null && part.part_video != null)
            {
                ViewComponent.InitPBPlayerManager();
                ViewComponent.InitPBSettlement(rec);
                ViewComponent.InitRoomInfo(rec, part);
                ViewComponent.InitPlayerInfo(rec, part);
                ViewComponent.ShowGuide();
            }
            // The base runs whether or not the hand was laid out.
            base.Func_LoadFinish();
        }

        protected override void Func_Handle(INotification notification)
        {
            switch (notification.Name)
            {
                case LOAD:
                    // Makes visible the view that Func_Init loaded hidden.
                    ViewComponent.Func_Show(true);
                    break;
                case STOP_AUTO_PLAY:
                    ViewComponent.StopAutoPlay();
                    break;
            }
        }

        private void OnButton(GameObject go)
        {
            // Clicks are matched on the exact GameObject name, and any other name is ignored.
            switch (go.name)
            {
                case "btnExit":
                    Func_Close();
                    break;
                case "btnPlay":
                    ViewComponent.Play(go);
                    break;
                case "btnStop":
                    ViewComponent.Stop(go);
                    break;
                case "btnPre":
                    ViewComponent.Pre(go);
                    break;
                case "btnNext":
                    ViewComponent.Next(go);
                    break;
            }
        }

        protected override void Func_Close()
        {
            // A second close finds no view and returns here.
            if (m_viewComponent == null)
                return;
            // Auto play and updates are stopped while the view still exists, then the view is
            // destroyed.
            ViewComponent.StopAutoPlay();
            ViewComponent.CancleUpdate();
            ViewComponent.Func_Destroy();
            // Clearing the view is what makes the guard above return on the next close.
            ViewComponent = null;
        }
    }
}
