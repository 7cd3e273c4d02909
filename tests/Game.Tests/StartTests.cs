using System;
using System.IO;
using System.Runtime.CompilerServices;
using PelleVex;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The start job through the player's host, against the server stand-in in this process:
    /// loading screen, config list and configs downloaded, login screen; then the login
    /// screen's own checks and a login into the lobby.
    /// </summary>
    public class StartTests : IDisposable
    {
        readonly Server.Program.Host server;
        readonly Player.Host host;

        public StartTests()
        {
            Server.Net.Log.Quiet = true;
            server = Server.Program.Start(DataFolder());
            host = new Player.Host(Path.Combine(Path.GetTempPath(), "start-tests-" + Guid.NewGuid().ToString("N")));
        }

        /// <summary>The repository's data/ folder (beside tests/, found from this source file).</summary>
        static string DataFolder([CallerFilePath] string source = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(source), "..", "..", "data"));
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
        public void StartShowsLoadingThenLogin_EmptyNameRefused_LoginOpensLobby_SettingsOpen()
        {
            Assert.True(host.Start(), "PelleVex.Main is missing from the Game assembly");

            // Loading screen, then the config list (its server rows) and the configs (texts, UI list).
            Assert.True(host.Until(() => Shown("Main/sceneloading"), 300), "loading screen");
            Assert.True(host.Until(() => GAAssetsManager.Instance.SvrConfig.ContainsKey(100100009), 600), "config list");
            Assert.True(host.Until(() => GAAssetsManager.Instance.GetUIAsset(GAUILib.Login) != null, 600), "configs");
            Assert.Equal("账号不能为空", GATextManager.Instance.GetByID("220060"));

            // Login screen.
            Assert.True(host.Until(() => Shown("Main/Login/Panel_win/btn_login"), 900), "login screen");

            // An empty account name is refused by the screen itself, with its message.
            host.Type("Main/Login/Panel_win/input_name", string.Empty);
            host.Type("Main/Login/Panel_win/input_pwd", "secret12");
            host.Click("Main/Login/Panel_win/btn_login");
            // The pressed button holds the UI until its press effect ends.
            Assert.True(host.Until(() => !UICamera.inputLocked, 300), "UI free again");
            Assert.True(Shown("Main/Login/Panel_win/input_name/message"));
            Assert.Equal("账号不能为空", host.Text("Main/Login/Panel_win/input_name/message"));

            // A registered account logs in; the lobby shows the player's name and beans.
            string error;
            server.Accounts.Register("tester01", "secret12", "测试", "-", "-", "pc", out error);
            Assert.Null(error);
            host.Type("Main/Login/Panel_win/input_name", "tester01");
            host.Type("Main/Login/Panel_win/input_pwd", "secret12");
            host.Click("Main/Login/Panel_win/btn_login");
            Assert.True(host.Until(() => Shown("Main/Lobby"), 900), "lobby");
            PlayerProxy player = GameFacade.Instance.RetrieveProxy(PlayerProxy.NAME) as PlayerProxy;
            Assert.Equal("tester01", player.MyInfo.NickVar);
            Assert.True(player.MyInfo.MyBeanVar > 0);
            Assert.Equal("tester01", host.Text("Main/Lobby/bottomleft/Label_name"));
            // The game list comes from the game_list config.
            Assert.True(host.Until(() => Shown("Main/RoomType/RoomPanel/GamePage/SelectGameScroll/Table/0/game_icon"), 300), "game list");

            // Settings: the lobby's set menu opens the sound settings.
            Assert.True(host.Until(() => !UICamera.inputLocked, 300), "UI free again");
            host.Click("Main/Lobby/topright/btn_set");
            Assert.True(host.Until(() => Shown("Main/Lobby/center/Panel/menu/btn_sound") && !UICamera.inputLocked, 300), "set menu");
            host.Click("Main/Lobby/center/Panel/menu/btn_sound");
            Assert.True(host.Until(() => Shown("Main/SetVoice/music_btn"), 600), "sound settings");
        }
    }
}
