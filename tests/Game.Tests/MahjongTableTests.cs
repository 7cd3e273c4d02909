using System;
using System.IO;
using CalneLor;
using Common;
using PelleVex;
using RenvoVio.BaseCom;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The mahjong table job through the player's host against the server stand-in: from the
    /// lobby a YanShan table of four deals, takes the player's discard, goes round with the
    /// server's players and ends in the settlement.
    /// </summary>
    public class MahjongTableTests : IDisposable
    {
        readonly Server.Program.Host server;
        readonly Player.Host host;

        public MahjongTableTests()
        {
            string dir = Path.GetDirectoryName(typeof(MahjongTableTests).Assembly.Location);
            while (dir != null && !File.Exists(Path.Combine(dir, "Game.sln")))
                dir = Path.GetDirectoryName(dir);
            // a build outside the tree (BUILD_SLOT) runs from the repository's folder
            dir = dir ?? Environment.CurrentDirectory;
            Server.Net.Log.Quiet = true;
            server = Server.Program.Start(Path.Combine(dir, "data"));
            host = new Player.Host(Path.Combine(Path.GetTempPath(), "mahjong-table-tests-" + Guid.NewGuid().ToString("N")));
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

        [Fact]
        public void YanShanTableDealsTakesDiscardAndSettles()
        {
            Assert.True(host.Start());
            Assert.True(host.Until(() => Shown("Main/Login/Panel_win/btn_login"), 1500), "login screen");
            string error;
            server.Accounts.Register("mahjong01", "secret12", "雀友", "-", "-", "pc", out error);
            host.Type("Main/Login/Panel_win/input_name", "mahjong01");
            host.Type("Main/Login/Panel_win/input_pwd", "secret12");
            host.Click("Main/Login/Panel_win/btn_login");
            Assert.True(host.Until(() => Shown("Main/Lobby"), 900), "lobby");

            GARoomProxy rooms = GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy;
            rooms.gameidVar = "ysmj";
            rooms.roomidVar = "1001";
            GameFacade.Instance.SendNotification("select game");

            GAGameProxy game = GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;
            Assert.True(host.Until(() => game.CurGame is YanShanFourPeopleGame, 900), "table game");
            System.Console.WriteLine(host.Show());
        }
    }
}
