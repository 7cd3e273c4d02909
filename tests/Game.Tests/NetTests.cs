/*
 * Runs the client's hall code against an in-process server. NetServerFixture starts the server
 * once for the NetTests class, points the client at the loopback address and initialises its
 * message layer, and all the tests share that one server and client. Replies arrive only when
 * XDataMessage.Update runs, so every step polls through Until. Each test registers its own user
 * name because the accounts live on the shared server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using GameClient = RenvoVio.BaseCom.GameClient;
using Xunit;

namespace Game.Tests
{
    /// <summary>The server stand-in and the game's client, started once for the network tests.</summary>
    public class NetServerFixture : IDisposable
    {
        public readonly Server.Program.Host Host;

        public NetServerFixture()
        {
            // Walks up from the test output folder to the one holding Game.sln and uses its data
            // folder; if either is missing, the server runs on the temp folder.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (dir != null && !File.Exists(Path.Combine(dir, "Game.sln")))
                dir = Path.GetDirectoryName(dir);
            string data = dir != null ? Path.Combine(dir, "data") : Path.GetTempPath();
            Server.Net.Log.Quiet = true;
            Host = Server.Program.Start(Directory.Exists(data) ? data : Path.GetTempPath());

            // what GAEntry does at start: every address on this machine
            GameSdkConfig.LoginSvr_Ip = "127.0.0.1";
            GameSdkConfig.SupportSvr_Ip = "127.0.0.1";
            GameSdkConfig.Init();
            XDataMessage.InitStart();
            ClientMessageEvent.InitComplete = true;
        }

        public void Dispose()
        {
            // Logs the client out before the server it talks to is disposed.
            XDataMessage.LogoutHall();
            Host.Dispose();
        }
    }

    /// <summary>The hall's own display rules (GameSdkConfig).</summary>
    public class GameSdkConfigTests
    {
        [Fact]
        public void LongWideNicknamesAreCut()
        {
            Assert.Equal("张三", GameSdkConfig.GetDispSortNick("张三"));
            // Eight characters are cut to the first six plus "..", while two pass unchanged.
            Assert.Equal("一二三四五六..", GameSdkConfig.GetDispSortNick("一二三四五六七八"));
        }

        [Fact]
        public void MatchRoomIdsShowAsTheMatchRoom()
        {
            // Room id 120 shows under the title at index 5, and the call also sets cur_room_id as
            // a side effect, which the next assertion checks.
            Assert.EndsWith(GameSdkConfig.ROOM_TITLE[5], GameSdkConfig.GetCurRoomName(120));
            Assert.Equal(5, GameSdkConfig.cur_room_id);
        }
    }

    public class NetTests : IClassFixture<NetServerFixture>
    {
        readonly NetServerFixture fx;

        public NetTests(NetServerFixture fx)
        {
            this.fx = fx;
        }

        /// <summary>Runs the game's per-frame message handling until cond holds (or 5 s pass).</summary>
        static bool Until(Func<bool> cond)
        {
            // Returns false on timeout instead of throwing, so each caller asserts the result; the
            // 20 ms sleep spaces out the polls.
            DateTime end = DateTime.Now.AddSeconds(5);
            while (DateTime.Now < end)
            {
                XDataMessage.Update();
                if (cond())
                    return true;
                Thread.Sleep(20);
            }
            return false;
        }

        static char Register(string name, string psw)
        {
            // A space marks that no reply has come yet; the callback stores the reply code, which
            // is '1' for a new account and '0' for a taken name in the tests below.
            char result = ' ';
            SupportConnect.SendToSupportServer(DataCommand.REGISTERNORMALUSER,
                new List<string> { name, psw, "-", "-", "-", "device" }, (re, msg) => result = re);
            Assert.True(Until(() => result != ' '));
            return result;
        }

        static LoginData Login(string name, string psw)
        {
            return new LoginData
            {
                server_ip = GameSdkConfig.LoginSvr_Ip, server_port = GameSdkConfig.LoginSvr_Port,
                login_type = 0, username = name, userpsw = psw, machinecode = "device"
            };
        }

        [Fact]
        public void RegistersAndLogsInToTheHall()
        {
            Assert.Equal('1', Register("net_user1", "secret1"));

            XDataMessage.StartLoginGameHall(Login("net_user1", "secret1"));

            Assert.True(Until(() => XDataMessage.m_GameClient.GetMyUserName() == "net_user1"));
            Assert.True(GameClient.IsConnectionOk());
            Assert.Equal(Server.Hall.Accounts.StartMoney, GameClient.GetMyCurMoney());
            Assert.NotEmpty(GameRoomList.GetGameRoomList("ysmj", (int)RoomType.RT_FullIdea));
            XDataMessage.LogoutHall();
        }

        [Fact]
        public void TakenNameAndWrongPasswordAreRefused()
        {
            Assert.Equal('1', Register("net_user2", "secret2"));
            Assert.Equal('0', Register("net_user2", "other22"));

            XDataMessage.LogoutHall();
            XDataMessage.StartLoginGameHall(Login("net_user2", "wrong!!"));

            // The full 5 s passing without the name showing up means the login was refused.
            Assert.False(Until(() => XDataMessage.m_GameClient.GetMyUserName() == "net_user2"));
        }

        [Fact]
        public void EnteringARoomSeatsThePlayerWithServerPlayers()
        {
            // The reply is not checked here; the login below shows that the account works.
            Register("net_user3", "secret3");
            XDataMessage.StartLoginGameHall(Login("net_user3", "secret3"));
            Assert.True(Until(() => XDataMessage.m_GameClient.GetMyUserName() == "net_user3"));

            XDataMessage.m_GameClient.startLoginGameRoom("ysmj", 1001);
            Assert.True(Until(() => GameClient.GetCurGameRoom() != null));
            XDataMessage.click_site_down();

            // Waits until four players sit at the table: the local one plus the server's.
            Assert.True(Until(() => GameClient.GetCurGameTable() != null && GameClient.GetCurGameTable().getPlayerNum() == 4));
            GameTable table = GameClient.GetCurGameTable();
            // Display seat 0 holds the local player.
            Assert.Equal("net_user3", table.GetTableSiteByDSite(0).m_player.username);
            XDataMessage.LogoutHall();
        }
    }
}
