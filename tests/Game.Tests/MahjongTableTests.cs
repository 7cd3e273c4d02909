using System;
using System.Collections.Generic;
using System.IO;
using CalneLor;
using Common;
using PelleVex;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The mahjong table job through the player's host against the server stand-in: from the
    /// lobby a YanShan table of four loads, deals, takes the player's discards, goes round with
    /// the server's players and ends in the settlement screen.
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
        public void YanShanTableDealsTakesDiscardsAndSettles()
        {
            Assert.True(host.Start());
            Assert.True(host.Until(() => Shown("Main/Login/Panel_win/btn_login"), 1500), "login screen");
            string error;
            server.Accounts.Register("mahjong01", "secret12", "雀友", "-", "-", "pc", out error);
            host.Type("Main/Login/Panel_win/input_name", "mahjong01");
            host.Type("Main/Login/Panel_win/input_pwd", "secret12");
            host.Click("Main/Login/Panel_win/btn_login");
            Assert.True(host.Until(() => Shown("Main/Lobby"), 900), "lobby");

            // the room view's update check of the game's configs, then its enter-room call
            RenvoVio.GameHall.XDataMessage.InitGameID("ysmj");
            bool configs = false;
            GAAssetsManager.Instance.CheckUpdateList((update, size) => configs = true);
            Assert.True(host.Until(() => configs, 300), "YanShan's configs");
            GARoomProxy rooms = GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy;
            rooms.gameidVar = "ysmj";
            rooms.roomidVar = "1001";
            rooms.codeVar = string.Empty;
            rooms.match_signupVar = string.Empty;
            GameFacade.Instance.SendNotification("select game");

            GAGameProxy game = GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;
            Assert.IsType<YanShanFourPeopleGame>(game.CurGame);
            GAMahjongGameProxy mj = null;
            Assert.True(host.Until(() => (mj = GameFacade.Instance.RetrieveProxy(GAMahjongGameProxy.NAME) as GAMahjongGameProxy) != null
                && mj.GetHandCardCount >= 13, 1800), "deal");
            Assert.Equal("四人新手场", host.Text("Main/Desk/0/gamemenu/topleft/bg_changci/Label"));
            Assert.Equal("mahjong01", host.Text("Main/Desk/0/gameinfo/Panel_playerinfo/0/Label_name"));

            // at each turn the player discards his last tile (what a click on it sends) until the hand ends
            int discards = 0;
            while (!mj.IsGameFinish && discards < 40)
            {
                Assert.True(host.Until(() => mj.IsGameFinish || (mj.IsMyTurn && mj.IsCanPlayCard && mj.GetHandCardCount % 3 == 2), 1800), "turn");
                if (mj.IsGameFinish)
                    break;
                List<string> tiles = mj.MyConcealedTiles();
                string tile = tiles[tiles.Count - 1];
                int seen = mj.Discards.Count;
                mj.Func_SendPlayCard(tile);
                Assert.True(host.Until(() => mj.IsGameFinish || (mj.GetHandCardCount % 3 == 1 && mj.Discards.Count > seen), 300), "discard taken");
                Assert.True(mj.IsGameFinish || mj.Discards[seen] == tile);
                discards++;
            }
            Assert.True(mj.IsGameFinish, "hand over");
            Assert.True(mj.Discards.Count > discards, "the server's players discarded too");

            // the settlement screen names the winner (and who dealt in), or shows the scores of a drawn game
            const string settlement = "Main/Desk/0/settlement/";
            Assert.True(host.Until(() => Shown(settlement + "Panel_fan") || Shown(settlement + "Panel_fen"), 300), "settlement");
            if (mj.CurInfo.WinSite != -1)
            {
                string winner = mj.Players[(GAPlayerSite)mj.CurInfo.WinSite].username;
                string label = host.Text(settlement + "Panel_fan/Label_win");
                Assert.True(label == "胡牌者：" + winner || label == "自摸者：" + winner, label);
            }
        }
    }
}
