using System;
using System.Collections.Generic;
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
    /// The friend-table job (5) through the player's host against the server stand-in: from the
    /// lobby's friend-room screen a YanShan friend table is made with chosen rules and gets its
    /// room number; the server's players take the free seats once the owner is ready; a hand is
    /// played; the owner dissolves the room and the friend settlement shows.
    /// </summary>
    public class FriendTableTests : IDisposable
    {
        readonly Server.Program.Host server;
        readonly Player.Host host;

        public FriendTableTests()
        {
            Server.Net.Log.Quiet = true;
            server = Server.Program.Start(Path.Combine(Extras.RepoDir(), "data"));
            host = new Player.Host(Path.Combine(Path.GetTempPath(), "friend-table-tests-" + Guid.NewGuid().ToString("N")));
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

        void Login(string name)
        {
            string error;
            server.Accounts.Register(name, "secret12", "牌友", "-", "-", "pc", out error);
            Assert.True(host.Start());
            Assert.True(host.Until(() => Shown("Main/Login/Panel_win/btn_login"), 1500), "login screen");
            host.Type("Main/Login/Panel_win/input_name", name);
            host.Type("Main/Login/Panel_win/input_pwd", "secret12");
            host.Click("Main/Login/Panel_win/btn_login");
            Assert.True(host.Until(() => Shown("Main/Lobby") && Shown("Main/RoomType/RoomPanel/Friend"), 900), "lobby");
        }

        [Fact]
        public void FriendRoomConfigGivesEachGameItsCountsCostsAndPlayWays()
        {
            FriendTable.InitFriendRoomSet("1,ysmj,盐山麻将,8;16,1;2|2;4,1;2;3\r\nnot a game line\n2,ddz,斗地主,6,1,\n");
            List<FriendTableSvrInfo> games = FriendTable.GetFriendTalbeGameList();
            Assert.Equal(2, games.Count);
            Assert.Equal(new[] { 8, 16 }, games[0].part_num_select);
            Assert.Equal(new[] { 2, 4 }, games[0].part_num_diamond[1]);
            Assert.Equal(new[] { 1, 2, 3 }, games[0].playways_select);
            Assert.Equal("ddz", games[1].gameid);
            Assert.Empty(games[1].playways_select);
            // a game that the config does not list cannot be made
            Assert.Equal(2, FriendTable.CreateFriendRoom(9, 0, 0, 0, new List<int>(), false, false, false, 0));
        }

        [Fact]
        public void YanShanFriendTableIsMadePlayedAndDissolvedIntoTheSettlement()
        {
            Login("friend01");
            host.Click("Main/RoomType/RoomPanel/Friend");
            Assert.True(host.Until(() => Shown("Main/RoomType/RoomPanel/FriendPage/MainBK/CreateRoom"), 300), "friend-room screen");

            // the rules: the first game count (8), base score 2, play way 1
            FriendTableSvrInfo ys = FriendTable.GetFriendTalbeGameList().Find(g => g.gameid == "ysmj");
            Assert.NotNull(ys);
            GARoomProxy.ftablesvrinfoVar.server_id = ys.server_id;
            GARoomProxy.ftablesvrinfoVar.game_id = ys.gameid;
            GARoomProxy.ftablesvrinfoVar.part_select = 0;
            GARoomProxy.ftablesvrinfoVar.di_select = 1;
            GARoomProxy.ftablesvrinfoVar.costway_select = 0;
            GARoomProxy.ftablesvrinfoVar.playway_select = new List<int> { 1 };
            (GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy).Func_CreatFriendTable();

            GAGameProxy game = GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;
            Assert.True(host.Until(() => game.CurGame is YanshanFriendsGame && FriendTable.GetCurFriendTableId().Length > 0, 1500), "at the friend table");
            string number = FriendTable.GetCurFriendTableId();
            Assert.Matches("^[0-9]{6}$", number);
            Assert.True(FriendTable.MyIsRoomOwner());
            Assert.Equal(ys.part_num_select[0], FriendTable.GetMaxGameCount());
            Assert.Equal(2, FriendTable.GetCurDifen());
            Assert.Equal(new List<int> { 1 }, FriendTable.GetSpePlayWays());
            Assert.Equal("ysmj", FriendTable.GetFriendGameId(number));

            // ready: the server's players sit down and the hand is dealt; the table plays for us
            GameFacade.Instance.SendNotification("ready friend table", true);
            Assert.True(host.Until(() => GameClient.IsOnPlaying(), 900), "the hand starts");
            TableWin.SetUiAutoPlay(true);
            Assert.True(host.Until(() => FriendTable.GetGameCount() == 1, 4500), "hand played");
            host.Frames(60);

            // the owner dissolves the room: confirm, and the final account shows
            GameFacade.Instance.SendNotification("give up friend table", true);
            host.Frames(30);
            host.Click("Main/Alert/base/btn_right");
            Assert.True(host.Until(() => FriendTable.GetFriendEndScore() != null, 300), "final account");
            FriendEndScore end = FriendTable.GetFriendEndScore();
            Assert.Contains("friend01", end.user_name);
            Assert.Equal(0, end.score[0] + end.score[1] + end.score[2] + end.score[3]);
            Assert.True(host.Until(() => Shown("Main/FriendTable"), 300), "friend settlement");
        }
    }
}
