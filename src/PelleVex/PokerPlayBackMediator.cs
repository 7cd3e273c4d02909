/*
 * Builds and drives the poker replay screen in the same steps as the mahjong mediator. Func_Init
 * looks up the record from PlayBackProxy.iRecordID, picks the view subclass by gameid, wires up
 * the load and click callbacks, and loads the view hidden. Func_LoadFinish then sets up the table,
 * players, special info, events and hands from the part of PlayBackProxy.video_code, and shows the
 * view. Clicks switch auto play on or off and step through the hand, and Func_Close stops auto
 * play and destroys the view.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using RenvoVio.BaseCom;
using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// Plays back a recorded poker hand: "PokerPlayBackMediatorload" opens the playback screen
    /// of the record's game (Dou Di Zhu, Jzd four or five, YsWangSan) on the hand of
    /// PlayBackProxy.video_code. The screen's buttons play, stop, step and close it.
    /// </summary>
    public class PokerPlayBackMediator : GAPlayBackMediatorBase
    {
        public new const string NAME = "PokerPlayBackMediator";
        /// <summary>
        /// LOAD is "PokerPlayBackMediatorload".
        /// </summary>
        public const string LOAD = NAME + "load";
        public const string DESTROY = NAME + "destroy";

        public PokerPlayBackMediator() : base(NAME)
        {
        }

        /// <summary>
        /// Every view built in Func_Init derives from PokerPlayeBackView, so the cast holds for all
        /// of them.
        /// </summary>
        public new PokerPlayeBackView ViewComponent
        {
            get { return (PokerPlayeBackView)m_viewComponent; }
            set { m_viewComponent = value; }
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string> { LOAD, DESTROY };
        }

        public override void Func_Init()
        {
            PlayBackProxy proxy = Facade.RetrieveProxy(PlayBackProxy.NAME) as PlayBackProxy;
            FrdGameRecObj rec = FrdGameRecList.GetFrdGameRecObj(proxy.iRecordID);
            UIAsset asset = GAAssetsManager.Instance.GetUIAsset(GAUILib.PokerPlayback);
            // For example, "jzdfive" builds FiveJzdPlayBackView. A missing record, or any gameid
            // not listed here, Dou Di Zhu included, gets DdzPlayBackView.
            switch (rec != null ? rec.gameid : string.Empty)
            {
                case "jzdfour":
                    ViewComponent = new FourPokerPlayeBackView(asset);
                    break;
                case "jzdfive":
                    ViewComponent = new FiveJzdPlayBackView(asset);
                    break;
                case "wangsan":
                    ViewComponent = new YsWangsanPlayBackView(asset);
                    break;
                default:
                    ViewComponent = new DdzPlayBackView(asset);
                    break;
            }
            // The hooks are set before loading starts, so the finished load reaches
            // Func_LoadFinish and clicks reach OnButton.
            ViewComponent.loadFinish += Func_LoadFinish;
            ViewComponent.function = OnButton;
            // Showing starts the view's download; it stays hidden until the record is laid out.
            ViewComponent.Func_Show(false);
            base.Func_Init();
        }

        protected override void Func_LoadFinish()
        {
            PlayBackProxy proxy = Facade.RetrieveProxy(PlayBackProxy.NAME) as PlayBackProxy;
            FrdGameRecPartItem part = FrdGameRecList.GetFrdGamePartItem(proxy.video_code);
            // Laid out once, when the view has just loaded.
            if (isLoading && FrdGameRecList.GetFrdGameRecObj(proxy.iRecordID) != null && part != null && part.part_video != null)
            {
                ViewComponent.InitTableInfo();
                ViewComponent.InitUserInfo();
                ViewComponent.InitSpeInfo();
                ViewComponent.InitPlayerEvent();
                ViewComponent.InitHandCard();
                // ShowUI runs only after the table, players, events and hand cards are set up, and
                // the guide comes last.
                ViewComponent.ShowUI();
                ViewComponent.InitGuide();
            }
            base.Func_LoadFinish();
        }

        protected override void Func_Handle(INotification notification)
        {
            // Only LOAD is acted on; any other name that reaches this handler does nothing.
            if (notification.Name == LOAD)
            {
                ViewComponent.ShowUI();
            }
        }

        private void OnButton(GameObject go)
        {
            // Names are compared exactly, case included: "btnplay" and "btnlast" are lower case,
            // while "btnStop" and "btnNext" are not.
            switch (go.name)
            {
                case "btnback":
                    Func_Close();
                    break;
                case "btnplay":
                    // The play button is swapped for the stop button before auto play starts;
                    // btnStop reverses both steps.
                    ViewComponent.ShowStopButton();
                    ViewComponent.StartAutoPlay();
                    break;
                case "btnStop":
                    ViewComponent.ShowPlayButton();
                    ViewComponent.StopAutoPlay();
                    break;
                case "btnlast":
                    ViewComponent.LastStep();
                    break;
                case "btnNext":
                    ViewComponent.NextStep();
                    break;
            }
        }

        protected override void Func_Close()
        {
            // A second close finds the view already gone and returns.
            if (m_viewComponent == null)
                return;
            ViewComponent.StopAutoPlay();
            ViewComponent.Func_Destroy();
            ViewComponent = null;
        }
    }
}
