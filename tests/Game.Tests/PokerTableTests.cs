using System;
using System.IO;
using PelleVex;
using RenvoVio.BaseCom;
using UnityEngine;
using VelneRel;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The poker table job through the player's host against the server stand-in: from the lobby
    /// a Dou Di Zhu table deals, the server plays for the player (auto play) and the server's
    /// players, and the hand ends in the settlement.
    /// </summary>
    public class PokerTableTests : IDisposable
    {
        readonly Server.Program.Host server;
        readonly Player.Host host;

        public PokerTableTests()
        {
            string dir = Path.GetDirectoryName(typeof(PokerTableTests).Assembly.Location);
            while (dir != null && !File.Exists(Path.Combine(dir, "Game.sln")))
                dir = Path.GetDirectoryName(dir);
            Server.Net.Log.Quiet = true;
            server = Server.Program.Start(Path.Combine(dir, "data"));
            host = new Player.Host(Path.Combine(Path.GetTempPath(), "poker-tests-" + Guid.NewGuid().ToString("N")));
        }

        public void Dispose()
        {
            server.Dispose();
        }

        bool Shown(string path)
        {
            GameObject go = host.Find(path);
            return go != null && go.activeInHierarchy;
        }

        // Passes once the table loads from the lobby: the room login's answer sends "quick start",
        // GASceneManager calls back when a game has no scene list, the table's local views
        // (GameObject.Find of DdzDesk, DdzPoker, Ddzmenu, DdzSettlement, Handpoker) find blank
        // objects in the loaded scene, and the lucky box and audio loads report back.
        [Fact]
        public void DdzTableDealsPlaysAndSettles()
        {
            Assert.True(host.Start());
            Assert.True(host.Until(() => Shown("Main/Login/Panel_win/btn_login"), 1500), "login screen");
            string error;
            server.Accounts.Register("poker01", "secret12", "牌手", "-", "-", "pc", out error);
            host.Type("Main/Login/Panel_win/input_name", "poker01");
            host.Type("Main/Login/Panel_win/input_pwd", "secret12");
            host.Click("Main/Login/Panel_win/btn_login");
            Assert.True(host.Until(() => Shown("Main/Lobby"), 900), "lobby");

            // the lobby's choice of game: its resources' update check and download, then the room and the select command
            RenvoVio.GameHall.XDataMessage.InitGameID("ddz");
            bool updated = false;
            GAAssetsManager.Instance.CheckUpdateList((update, size) =>
            {
                if (update) GAAssetsManager.Instance.StartUpdate(() => updated = true);
                else updated = true;
            });
            Assert.True(host.Until(() => updated, 900), "game resources");
            GARoomProxy rooms = GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy;
            rooms.gameidVar = "ddz";
            rooms.roomidVar = "4001";
            GameFacade.Instance.SendNotification("select game");

            GAPokerManager pm = GAPokerManager.instance;
            Assert.True(host.Until(() => pm.lMyPokerVar.Count >= 17 && pm.isSendOverVar, 1800), "deal");
            GADdzDeskProxy desk = GameFacade.Instance.RetrieveProxy("DdzDeskProxy") as GADdzDeskProxy;
            RenvoVio.GameHall.GameClient.sendPlayAction("T1");
            Assert.True(host.Until(() => desk.NDizhuSite >= 0, 1800), "landlord");
            GADdzSettlementMediator settlement = GameFacade.Instance.RetrieveMediator(GADdzSettlementMediator.NAME) as GADdzSettlementMediator;
            Assert.True(host.Until(() => settlement.ViewComponent != null && settlement.ViewComponent.settlementParentVar != null
                && settlement.ViewComponent.settlementParentVar.activeInHierarchy, 6000), "settlement");
        }
    }
}
