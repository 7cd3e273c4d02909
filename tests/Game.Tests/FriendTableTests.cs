using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CalneLor;
using Common;
using PelleVex;
using RenvoVio.BaseCom;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The friend tables' tests: a login to the lobby with its friend rooms (a mahjong friend table's hand is
    /// played as at the other tables).
    /// </summary>
    public abstract class FriendTableHost : MahjongTable
    {
        protected void Login(string name)
        {
            Lobby(name, "牌友");
            Assert.True(host.Until(() => Shown("GameWorld/RoomType/RoomPanel/Friend"), 900), "friend rooms");
        }
    }

    /// <summary>
    /// The friend-table rules screen (job 5): the lobby's friend-room screen opens it, MengCun's
    /// tab is chosen with its game count and base score, and the table is made with them.
    /// </summary>
    public class FriendTableRulesScreenTests : FriendTableHost
    {
        [Fact]
        public void MengCunFriendTableIsMadeFromTheRulesScreen()
        {
            const string create = "GameWorld/RoomType/RoomPanel/FriendPage/CreatTable/";
            const string rules = create + "MainBK/Detail/3/";
            Login("friend02");
            host.Click("GameWorld/RoomType/RoomPanel/Friend");
            Assert.True(host.Until(() => Shown("GameWorld/RoomType/RoomPanel/FriendPage/MainBK/CreateRoom"), 300), "friend-room screen");
            host.Click("GameWorld/RoomType/RoomPanel/FriendPage/MainBK/CreateRoom");
            Assert.True(host.Until(() => Shown(create + "MainBK/tab/Grid/3/Toggle"), 300), "rules screen");

            // the rules' help from the help button: picking TuiDaoHu in its list opens the rules window, done loading
            const string help = "GameWorld/Help/Help_FanXing/";
            host.Click("GameWorld/RoomType/RoomPanel/FriendPage/RuleShowBtn");
            ClickWhenReady("GameWorld/HelpMain/Main/List/Scroll View/Grid/3");
            Assert.True(host.Until(() => Shown(help + "FanXing") && !Shown("GameWorld/Common/Res_loadin_g(Clone)/Texture"), 300), "rules window\n" + host.Show());
            host.Click(help + "BG/btnExit");
            Assert.True(host.Until(() => !Shown(help), 60), "rules page closed");

            // MengCun's tab, its four-people mode; 16 games; the base score one step up
            host.Click(create + "MainBK/tab/Grid/3/Toggle");
            Assert.True(host.Until(() => Shown(rules + "tab0/0/Toggle"), 60), "MengCun's rules");
            Assert.Equal("mcmj", host.Text(rules + "tab0/0/Toggle/id"));
            host.Click(rules + "tab3/0/1/Toggle");
            host.Click(rules + "tab0/DiFen/AddBtn");
            Assert.Equal("2", host.Text(rules + "tab0/DiFen/Label"));
            host.Click(create + "Creat");

            GAGameProxy game = GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;
            Assert.True(host.Until(() => game.CurGame is MengCunFriendsGame && FriendTable.GetCurFriendTableId().Length > 0, 1500), "at the friend table");
            string number = FriendTable.GetCurFriendTableId();
            Assert.Equal("mcmj", FriendTable.GetFriendGameId(number));
            Assert.True(FriendTable.MyIsRoomOwner());
            Assert.Equal(16, FriendTable.GetMaxGameCount());
            Assert.Equal(2, FriendTable.GetCurDifen());
        }

    }

    /// <summary>
    /// A TuiDaoHu friend table (jobs 4 and 5): made from the rules screen's TuiDaoHu tab; on ready the
    /// server's players sit down, the hand is dealt, the player's discards are taken as the others go
    /// round, and the hand ends in TuiDaoHu's settlement screen.
    /// </summary>
    public class TuiDaoHuFriendTableTests : FriendTableHost
    {
        [Fact]
        public void TuiDaoHuFriendHandIsPlayedIntoTheSettlement()
        {
            const string create = "GameWorld/RoomType/RoomPanel/FriendPage/CreatTable/";
            Login("friend05");
            host.Click("GameWorld/RoomType/RoomPanel/Friend");
            Assert.True(host.Until(() => Shown("GameWorld/RoomType/RoomPanel/FriendPage/MainBK/CreateRoom"), 300), "friend-room screen");
            host.Click("GameWorld/RoomType/RoomPanel/FriendPage/MainBK/CreateRoom");
            Assert.True(host.Until(() => Shown(create + "MainBK/tab/Grid/0/Toggle"), 300), "rules screen");
            Transform tab = host.Find(create + "MainBK/tab/Grid").transform.Cast<Transform>().First(t => host.Text(Player.Host.PathOf(t.gameObject) + "/Toggle/id") == "tdhmj");
            host.Click(Player.Host.PathOf(tab.gameObject) + "/Toggle");
            // the base two steps up: the row's third base, 5
            string difen = create + "MainBK/Detail/" + tab.name + "/tab0/DiFen/";
            host.Click(difen + "AddBtn");
            host.Click(difen + "AddBtn");
            Assert.Equal("5", host.Text(difen + "Label"));
            host.Click(create + "Creat");

            GAGameProxy game = GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;
            Assert.True(host.Until(() => game.CurGame is TuiDaoHuFriendsGame && FriendTable.GetCurFriendTableId().Length > 0, 1500), "at the friend table");
            Assert.Equal("tdhmj", FriendTable.GetFriendGameId(FriendTable.GetCurFriendTableId()));
            Assert.True(host.Until(() => host.Text("GameWorld/Desk/0/gamemenu/Panel_friend/tableinfo/top/difen/Label") == "5", 300), "base 5");
            GameFacade.Instance.SendNotification("ready friend table", true);
            GAMahjongGameProxy mj = null;
            Assert.True(host.Until(() => (mj = GameFacade.Instance.RetrieveProxy(GAMahjongGameProxy.NAME) as GAMahjongGameProxy) != null
                && mj.GetHandCardCount >= 13, 1800), "deal");
            PlayHand(mj);

            // TuiDaoHu's settlement: the winner's seat is marked (self-drawn or on a discard) with his score
            const string settlement = "GameWorld/Desk/0/settlement/";
            if (mj.CurInfo.WinSite == -1)
            {
                Assert.True(host.Until(() => Shown(settlement + "Panel_liu"), 60), "drawn game");
                return;
            }
            string winner = settlement + "Panel_jiesuan/" + mj.CurInfo.WinSite + "/";
            Assert.True(host.Until(() => Shown(winner + "Data_win"), 300), "settlement\n" + host.Show());
            Assert.True(Shown(winner + (mj.CurInfo.LoseSite == -1 ? "win_zimo" : "win")));
            Assert.Equal("+" + mj.Scores[mj.CurInfo.WinSite], host.Text(winner + "Data_win/Label_fen_green"));
            // the hand is scored on the room's base
            Assert.Equal(0, int.Parse(mj.Scores[mj.CurInfo.WinSite]) % 5);
        }
    }

    /// <summary>
    /// Joining a friend table by its number (job 5): another player's room is made at the hall,
    /// its number is typed on the friend-room screen's keypad and the player is seated there.
    /// </summary>
    public class FriendTableJoinTests : FriendTableHost
    {
        [Fact]
        public void FriendTableIsJoinedByItsNumberOnTheKeypad()
        {
            // another player's MengCun room, made at the hall as his own FCREATE makes it
            string error;
            Server.Hall.Account owner = server.Accounts.Register("friend03", "secret12", "牌友", "-", "-", "pc", out error);
            Server.Tables.FriendRoom room;
            Server.Hall.Room hallRoom;
            Assert.Equal(0, server.Hall.NewFriendRoom(owner, new[] { "FCREATE", "mcmj", "8", "1", "0", "", "0", "0", "0", "0" }, out room, out hallRoom));

            Login("friend04");
            host.Click("GameWorld/RoomType/RoomPanel/Friend");
            Assert.True(host.Until(() => Shown("GameWorld/RoomType/RoomPanel/FriendPage/MainBK/JoinGame"), 300), "friend-room screen");
            host.Click("GameWorld/RoomType/RoomPanel/FriendPage/MainBK/JoinGame");
            const string keys = "GameWorld/RoomType/RoomPanel/FriendPage/KeyCode/keyboard/";
            Assert.True(host.Until(() => Shown(keys + "9"), 300), "keypad");
            // a key types the name of its first child: the prefab's keys 0-9 hold their digits
            for (int i = 0; i < 10; i++)
                host.Find(keys + i).transform.Find(i.ToString());
            // a number with no room is refused as such
            foreach (char digit in "000000")
                host.Click(keys + digit);
            Assert.True(host.Until(() => Shown("GameWorld/Alert/type0") && host.Text("GameWorld/Alert/type0/Label_msg") == "房间不存在，请检查房间号", 300), "no such room");
            ClickWhenReady("GameWorld/Alert/type0/btn_center");
            ClickWhenReady("GameWorld/RoomType/RoomPanel/FriendPage/MainBK/JoinGame");
            Assert.True(host.Until(() => Shown(keys + "9"), 300), "keypad again");
            foreach (char digit in room.Number)
                host.Click(keys + digit);

            GAGameProxy game = GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;
            Assert.True(host.Until(() => game.CurGame is MengCunFriendsGame && FriendTable.GetCurFriendTableId() == room.Number, 900), "at the friend table");
            Assert.False(FriendTable.MyIsRoomOwner());
            Assert.Equal("friend04", RenvoVio.GameHall.TableMessageEvent.m_gameTable.GetTableSiteByDSite(0).m_player.username);
        }

    }

    /// <summary>
    /// A YanShan friend table with play ways 0 (no kou) and 3 (job 5): dealt on the ready click, and a click on a
    /// tile at the player's turn discards it.
    /// </summary>
    public class YanShanFriendTableWayTests : FriendTableHost
    {
        [Fact]
        public void WaysZeroAndThreeDealAndTakeAClickedDiscard()
        {
            Login("friend06");
            host.Click("GameWorld/RoomType/RoomPanel/Friend");
            Assert.True(host.Until(() => Shown("GameWorld/RoomType/RoomPanel/FriendPage/MainBK/CreateRoom"), 300), "friend-room screen");
            FriendTableSvrInfo ys = FriendTable.GetFriendTalbeGameList().Find(g => g.gameid == "ysmj");
            GARoomProxy.ftablesvrinfoVar.server_id = ys.server_id;
            GARoomProxy.ftablesvrinfoVar.game_id = ys.gameid;
            GARoomProxy.ftablesvrinfoVar.playway_select = new List<int> { 0, 3 };
            (GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy).Func_CreatFriendTable();
            ClickWhenReady("GameWorld/Desk/0/gamemenu/Panel_friend/bottomright/btn_ready");
            GAMahjongGameProxy mj = null;
            Assert.True(host.Until(() => (mj = GameFacade.Instance.RetrieveProxy(GAMahjongGameProxy.NAME) as GAMahjongGameProxy) != null
                && mj.IsMyTurn && mj.IsCanPlayCard && mj.GetHandCardCount % 3 == 2, 1800), "first turn");
            Transform shown = mj.lastCard;
            ClickWhenReady("GameWorld/Desk/0/handcard/Panel/card/14");
            Assert.True(host.Until(() => mj.lastCard != shown && GAMahjongGameBase._lastSite == GAPlayerSite.MySite, 300), "discard taken");
        }
    }

    /// <summary>
    /// The friend-table job (5) through the player's host against the server stand-in: from the
    /// lobby's friend-room screen a YanShan friend table is made with chosen rules and gets its
    /// room number; the server's players take the free seats once the owner is ready; a hand is
    /// played; the owner dissolves the room and the friend settlement shows.
    /// </summary>
    public class FriendTableTests : FriendTableHost
    {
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
            host.Click("GameWorld/RoomType/RoomPanel/Friend");
            Assert.True(host.Until(() => Shown("GameWorld/RoomType/RoomPanel/FriendPage/MainBK/CreateRoom"), 300), "friend-room screen");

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

            // the table waits for the owner's ready click
            const string ready = "GameWorld/Desk/0/gamemenu/Panel_friend/bottomright/btn_ready";
            Assert.True(host.Until(() => Shown(ready), 300), "ready button\n" + host.Show());
            host.Frames(60);
            Assert.False(GameClient.IsOnPlaying(), "dealt before the ready click");
            Assert.True(Shown("GameWorld/Desk/0/gamemenu/Panel_friend/topright/btn_jiesan"));

            // ready: the server's players sit down and the hand is dealt; at this kou table (play way 1) the
            // kou effect lets the play start, and a click on a tile discards it; then the table plays for us
            host.Click(ready);
            Assert.True(host.Until(() => GameClient.IsOnPlaying(), 900), "the hand starts");
            GAMahjongGameProxy mj = GameFacade.Instance.RetrieveProxy(GAMahjongGameProxy.NAME) as GAMahjongGameProxy;
            Assert.True(host.Until(() => mj.IsMyTurn && mj.IsCanPlayCard && mj.GetHandCardCount % 3 == 2, 900), "first turn");
            Transform shown = mj.lastCard;
            ClickWhenReady("GameWorld/Desk/0/handcard/Panel/card/14");
            Assert.True(host.Until(() => mj.lastCard != shown && GAMahjongGameBase._lastSite == GAPlayerSite.MySite, 300), "discard taken");
            TableWin.SetUiAutoPlay(true);
            // the room's count comes with the hall's friend state, the hand's settlement through the table's
            // message queue, later: taking it closes the alerts, so the owner gives up once it is taken
            Assert.True(host.Until(() => FriendTable.GetGameCount() == 1 && Over(mj), 4500), "hand played");

            // the owner dissolves the room: confirm, and the final account shows
            GameFacade.Instance.SendNotification("give up friend table", true);
            ClickWhenReady("GameWorld/Alert/base/btn_right");
            Assert.True(host.Until(() => FriendTable.GetFriendEndScore() != null, 300), "final account");
            FriendEndScore end = FriendTable.GetFriendEndScore();
            Assert.Contains("friend01", end.user_name);
            Assert.Equal(0, end.score[0] + end.score[1] + end.score[2] + end.score[3]);
            Assert.True(host.Until(() => Shown("GameWorld/FriendTable"), 300), "friend settlement");
        }
    }
}
