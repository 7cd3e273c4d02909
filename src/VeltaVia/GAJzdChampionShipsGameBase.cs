/*
 * Runs the championship mode of the bar card game on top of GAJzdBarGameBase. It adds three
 * championship mediators to the load list, registers a load callback on each and triggers its
 * loading, then shows them once resources are initialised. A per-frame countdown hooked into
 * Main.updateEvent at init sends a refresh of the player's championship info once per whole
 * second; Func_BackLoginUnLoad unhooks it. Most game-phase overrides run the base handler and then
 * send PureMVC notifications that switch the ranking and exit-match buttons and reset per-seat
 * desk indicators for the phase.
 */
using RenvoVio.GameHall;
using PelleVex;
using PureMVC.Patterns;
using UnityEngine;
using RenvoVio.BaseCom;
using PureMVC.Interfaces;
using VelneRel;

namespace VeltaVia
{
    public class GAJzdChampionShipsGameBase : GAJzdBarGameBase
    {
        public const string LOGTAG = "[JzdChampionShipsGameBase]:~~~:";
        /// <summary>
        /// Seconds remaining in the current ten-second cycle, lowered by each frame's delta time.
        /// </summary>
        private float expectTime = 10f;
        /// <summary>
        /// Whole-second floor of expectTime, recomputed every frame.
        /// </summary>
        private int currsecond;
        /// <summary>
        /// Last whole second for which a refresh was sent; it starts at 0, so the first frame's
        /// second always differs and triggers a refresh.
        /// </summary>
        private int persecone;
        public override void Func_InitLoadList()
        {
            base.Func_InitLoadList();
        }
        public override void Func_InitLoadNonCommonList()
        {
            // These bundle names must match the mediator names used for callbacks and
            // notifications in Func_LoadNonCommonRes, including the "ChampinShip" spelling.
            pm.bundleNameVar.Add("ChampionshipMediator");
            pm.bundleNameVar.Add("ChampinShipRankingMediator");
            pm.bundleNameVar.Add("InterestingMediator");
        }
        public override void Func_Load()
        {
            // The mask and loading panel are opened under the same key before the base load
            // begins, so input stays blocked while bundles load.
            GAUIMask.InstanceVar.Func_Lock("JzdbarGamebase", 99);
            GAUILoading.InstanceVar.Func_Show("JzdbarGamebase");
            GAUILoading.InstanceVar.Func_ShowLodingLable(GATextManager.Instance.GetByID("230006"));
            base.Func_Load();
        }

        public override void Func_LoadNonCommonRes()
        {
            // Each mediator's callback is registered before its load notification is sent; all
            // three share Func_LoadBunlefinish.
            GAMediatorBase.Func_SetMediatorCallBack("InterestingMediator", Func_LoadBunlefinish);
            SendNotification("InterestingMediatorload");
            GAMediatorBase.Func_SetMediatorCallBack("ChampionshipMediator", Func_LoadBunlefinish);
            SendNotification("ChampionshipMediatorload");
            GAMediatorBase.Func_SetMediatorCallBack("ChampinShipRankingMediator", Func_LoadBunlefinish);
            SendNotification("ChampinShipRankingMediatorload");
        }
        public override void Func_InitNonCommonRes()
        {

            SendNotification("JzdMenuMediatorshowwaitting", string.Empty);
            GAUILoading.InstanceVar.Func_Hide("toppricematch");
            // Removing the handler before adding it keeps a single subscription even if this init
            // runs more than once.
            Main.updateEvent -= Func_UpdateChampinshiInfo;
            Main.updateEvent += Func_UpdateChampinshiInfo;
            SendNotification("ChampionshipMediatorshow");
            SendNotification("ChampinShipRankingMediatorshow");
            SendNotification("JzdSettlementMediatorseletbackground");
            SendNotification("JzdMenuMediatorsetbuttonexittoggleactive", false);
            SendNotification("JzdMenuMediatorsetbtnrankingactive", false);
            SendNotification("JzdMenuMediatorsetbtnexitbisai", true);
            SendNotification("open funny view");
            SendNotification("JzdDeskMediatorupdatemychampinshioinfo");
            Func_UpdateGameState();
        }
        void Func_UpdateChampinshiInfo()
        {
            // Example: starting at 10, a frame of 0.02 s leaves 9.98, floor 9, which differs from
            // 0, so a refresh is sent and 9 is stored; the next refresh fires only when the floor
            // drops to 8.
            expectTime -= Time.deltaTime;
            currsecond = Mathf.FloorToInt(expectTime);
            if (currsecond != persecone)
            {
                persecone = currsecond;
                SendNotification("JzdDeskMediatorupdatemychampinshioinfo");
            }
            // When the stored second reaches 0 (expectTime just went below 1), the countdown
            // restarts at 10, so refreshes continue each second indefinitely.
            if (persecone == 0)
            {
                expectTime = 10f;
            }
        }
        public void Func_UpdateGameState()
        {
            // Sets the table-complete flag before requesting the championship state refresh; init,
            // player info, restitution and end all go through here.
            TableMessageEvent.InitTableComplete = true;
            SendNotification("update championship state");
        }
        protected override void Func_WaitChampinPeople()
        {
            // Replaces the base waiting behaviour entirely; the base method is not called.
            XDataMessage.click_site_down();
        }
        public override void Func_DealCards(string cmd)
        {
            base.Func_DealCards(cmd);
            SendNotification("JzdMenuMediatorsetbtnrankingactive", true);
            SendNotification("JzdMenuMediatorsetbtnexitbisai", true);
            SendNotification("JzdMenuMediatorsetbtnexitbisaienable", true);
            SendNotification("JzdDeskMediatorupdatemychampinshioinfo");
            SendNotification("ChampionshipMediatorshow alert");
            SendNotification("JzdMenuMediatorsettopinfoactive", true);
            SendNotification("JzdPokerMediatorsettopdipaiactive", false);
        }
        /// <summary>
        /// Empty override, so the base luck-box callback does nothing in this mode.
        /// </summary>
        public override void Func_LuckBoxCallBack()
        {
        }
        public override void Func_End()
        {
            Func_UpdateGameState();
            // Passes ddzproxyVar.NDizhuSiteVar to the desk mediator before the base end handling
            // runs.
            SendNotification("JzdDeskMediatorsetheroheadnoanmation", ddzproxyVar.NDizhuSiteVar);
            base.Func_End();
        }
        public override void Func_InitPlayerInfo()
        {
            base.Func_InitPlayerInfo();
            SendNotification("JzdMenuMediatorsetbtnrankingactive", true);
            SendNotification("JzdMenuMediatorsetbtnexitbisai", true);
            SendNotification("JzdMenuMediatorsetbtnexitbisaienable", true);
            Func_UpdateGameState();
            SendNotification("JzdDeskMediatorupdatemychampinshioinfo");
        }
        public override void Func_ReInitPlayerInfo()
        {

            // Rebuilds other players' seats after a reconnect; desk index 0 is skipped and seats
            // with no TableSite are left unshown.
            ddzproxyVar.IsEmptyDeskVar = false;
            GameTable m_gameTable = TableMessageEvent.m_gameTable;
            int i;
            TableSite tSite;
            for (i = 0; i < m_gameTable.site_count; i++)
            {
                if (i != 0)
                {
                    tSite = m_gameTable.GetTableSiteByDSite(i);
                    if (tSite != null)
                    {
                        SendNotification("JzdDeskMediatorshow persion", new GADeskInfo(i, true));
                        SendNotification("JzdDeskMediatorshow other person name", new GADeskInfo(i, tSite.m_player.username));
                    }
                }
            }
            SendNotification("JzdMenuMediatorsetbtnexitbisai", true);
            SendNotification("JzdMenuMediatorshowemptydeskmens", false);
            int j;
            // Starts at 1 so index 0 of cardNum is never sent; every other seat gets a GADeskInfo
            // with false, whatever its card count.
            for (j = 1; j < ddzproxyVar.cardNum.Length; j++)
            {
                GameFacade.Instance.SendNotification("JzdDeskMediatorshowbaojingdeng", new GADeskInfo(j, false));
            }
        }
        public override void Func_Restitution(string cmd)
        {
            // Pending coroutines and any running settlement animation are stopped before the
            // championship UI is restored; the null check covers the case where no settlement
            // script instance exists.
            CoroutineManager.Instance.Stop();
            if (GAJzdSettmentScript.Instance != null)
            {
                GAJzdSettmentScript.Instance.Func_Stop();
            }
            Func_UpdateGameState();
            SendNotification("ChampionshipMediatorshow");
            SendNotification("ChampinShipRankingMediatorshow");
            SendNotification("JzdMenuMediatorsetbuttonexittoggleactive", false);
            SendNotification("JzdMenuMediatorsetbtnexitbisaienable", true);
            SendNotification("JzdMenuMediatorsetbtnexitbisai", true);
            int i;
            // Only seats with zero or fewer cards get the false indicator; index 0 is skipped.
            for (i = 1; i < ddzproxyVar.cardNum.Length; i++)
            {
                if (ddzproxyVar.cardNum[i] <= 0)
                {
                    GameFacade.Instance.SendNotification("JzdDeskMediatorshowbaojingdeng", new GADeskInfo(i, false));
                }
            }
            // The base restitution runs last, after the championship UI has been reset.
            base.Func_Restitution(cmd);
        }
        public override void Func_BackLoginUnLoad()
        {
            // The per-frame countdown is unhooked before the base unload, so no refresh fires
            // during teardown.
            Main.updateEvent -= Func_UpdateChampinshiInfo;
            base.Func_BackLoginUnLoad();
            SendNotification("ChampinShipRankingMediatordestroy");
            SendNotification("ChampionshipMediatordestroy");
        }
        public override void Func_DealCommandsH(string cmd)
        {
            base.Func_DealCommandsH(cmd);
            // Converts the command's second character from a digit to an int: a '3' gives 3 and
            // turns ranking and exit on, a '0' gives 0 and turns them off and closes the ranking.
            // The command needs at least two characters, and any non-digit character also counts
            // as nonzero.
            int num = (int)(cmd[1] - '0');
            SendNotification("JzdMenuMediatorsetbtnrankingstate", num != 0);
            SendNotification("JzdMenuMediatorsetbtnexitbisaienable", num != 0);
            if (num == 0)
            {
                SendNotification("ChampinShipRankingMediatorcloseranking");
            }
            int i;
            for (i = 1; i < ddzproxyVar.cardNum.Length; i++)
            {
                if (ddzproxyVar.cardNum[i] <= 0)
                {
                    GameFacade.Instance.SendNotification("JzdDeskMediatorshowbaojingdeng", new GADeskInfo(i, false));
                }
            }
            SendNotification("JzdMenuMediatorsettopinfoactive", true);
            SendNotification("JzdPokerMediatorsettopdipaiactive", false);
        }
        public override void Func_DealCommandsI(string cmd)
        {
            base.Func_DealCommandsI(cmd);
            int i;
            // Unlike the H command, this resets the indicator for every seat from 1 regardless of
            // its card count.
            for (i = 1; i < ddzproxyVar.cardNum.Length; i++)
            {
                GameFacade.Instance.SendNotification("JzdDeskMediatorshowbaojingdeng", new GADeskInfo(i, false));
            }
            SendNotification("JzdMenuMediatorsettopinfoactive", true);
            SendNotification("JzdPokerMediatorsettopdipaiactive", false);
        }
        public override void Func_PlayCard(string cmd)
        {
            base.Func_PlayCard(cmd);
        }
        public override void Func_ShowFirst(string msg)
        {
            base.Func_ShowFirst(msg);
        }
        public override void Func_CardEvent(string cmd)
        {
            base.Func_CardEvent(cmd);
            string text = cmd;
            // Parses the same second-character digit as Func_DealCommandsH, with the same meaning
            // for 0 and nonzero.
            int num = (int)(text[1] - '0');
            SendNotification("JzdMenuMediatorsetbtnrankingstate", num != 0);
            SendNotification("JzdMenuMediatorsetbtnexitbisaienable", num != 0);
            if (num == 0)
            {
                SendNotification("ChampinShipRankingMediatorcloseranking");
            }
        }
        public override void Func_Settlement(string str)
        {
            base.Func_Settlement(str);
            // During settlement the ranking and exit-match buttons are disabled and any open
            // ranking is closed.
            SendNotification("JzdMenuMediatorsetbtnrankingstate", false);
            SendNotification("JzdMenuMediatorsetbtnexitbisaienable", false);
            SendNotification("ChampinShipRankingMediatorcloseranking");
        }
        public override void Func_CleatTable()
        {
            // Clears the table without calling the base method: it stops coroutines and settlement
            // playback, then hides the empty-desk display.
            CoroutineManager.Instance.Stop();
            if (GAJzdSettmentScript.Instance != null)
            {
                GAJzdSettmentScript.Instance.Func_Stop();
            }
            SendNotification("JzdMenuMediatorshowemptydeskmens", false);
        }

        /// <summary>
        /// Pure pass-through to the base prop handling.
        /// </summary>
        public override void Func_UsedProps(int siteFrom, int siteTo, int type, int count)
        {
            base.Func_UsedProps(siteFrom, siteTo, type, count);
        }
    }
}
