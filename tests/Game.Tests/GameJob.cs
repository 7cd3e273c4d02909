using System;
using System.IO;
using PelleVex;
using RenvoVio.GameHall;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Where each job's test starts: the server stand-in on the repository's data/ in this process, the player's
    /// host in a work folder of its own, and the steps that the jobs share (log in to the lobby, wait for an
    /// object and click it, read the game's alert, choose a game's room). The game keeps its state in statics, so
    /// a test class plays one game (each class runs in its own process).
    /// </summary>
    public abstract class GameJob : IDisposable
    {
        protected Server.Program.Host server;
        protected readonly Player.Host host;

        protected GameJob()
        {
            Server.Net.Log.Quiet = true;
            server = Server.Program.Start(Path.Combine(RepoDir(), "data"));
            host = new Player.Host(Path.Combine(Path.GetTempPath(), GetType().Name + "-" + Guid.NewGuid().ToString("N")));
        }

        public void Dispose()
        {
            server.Dispose();
        }

        /// <summary>The repository (the folder with Game.sln) above the test assembly or the current folder.</summary>
        public static string RepoDir()
        {
            foreach (string start in new[] { Path.GetDirectoryName(typeof(GameJob).Assembly.Location), Directory.GetCurrentDirectory() })
                for (string dir = start; dir != null; dir = Path.GetDirectoryName(dir))
                    if (File.Exists(Path.Combine(dir, "Game.sln")))
                        return dir;
            throw new DirectoryNotFoundException("Game.sln");
        }

        public static bool Shown(Player.Host host, string path)
        {
            GameObject go = host.Find(path);
            return go != null && go.activeInHierarchy;
        }

        protected bool Shown(string path)
        {
            return Shown(host, path);
        }

        /// <summary>The message of the game's alert, or null when none shows.</summary>
        protected string AlertText()
        {
            return Shown("GameWorld/Alert/base") ? host.Text("GameWorld/Alert/base/Label_msg") : null;
        }

        /// <summary>Waits until the object at path is shown and takes clicks, then clicks it.</summary>
        protected void ClickWhenReady(string path)
        {
            WhenReady(path, () => host.Click(path));
        }

        /// <summary>Waits until the input at path is shown and takes input, then types text into it.</summary>
        protected void TypeWhenReady(string path, string text)
        {
            WhenReady(path, () => host.Type(path, text));
        }

        void WhenReady(string path, Action act)
        {
            Assert.True(host.Until(() => Shown(path), 300), path + "\n" + host.Show());
            for (int i = 0; ; i++)
            {
                try
                {
                    act();
                    return;
                }
                catch (Exception e)
                {
                    if (i >= 300 || !(e is InvalidOperationException || e is ArgumentException))
                        throw;
                    host.Frames(1);
                }
            }
        }

        /// <summary>Closes the alert and waits until it is gone and the UI takes clicks again.</summary>
        protected void CloseAlert()
        {
            ClickWhenReady("GameWorld/Alert/base/btn_center");
            Assert.True(host.Until(() => !Shown("GameWorld/Alert/base") && !UICamera.inputLocked, 300), "alert closed");
        }

        /// <summary>Waits for the alert saying text, then closes it with its button (center, left, right or exit).</summary>
        protected void CloseAlert(string text, string button)
        {
            Assert.True(host.Until(() => AlertText() == text, 300), "alert: " + text + " (shown: " + AlertText() + ")");
            ClickWhenReady("GameWorld/Alert/base/btn_" + button);
            host.Frames(30);
        }

        protected Server.Hall.Account Register(string name, string nick = "测试")
        {
            string error;
            Server.Hall.Account a = server.Accounts.Register(name, "secret12", nick, "-", "-", "pc", out error);
            Assert.Null(error);
            return a;
        }

        /// <summary>Starts the game, logs the account in on the login screen and waits for the lobby and the hall's answers.</summary>
        protected void Lobby(Server.Hall.Account account)
        {
            LoginScreen(account.Name, "secret12");
            LogIn();
        }

        /// <summary>Clicks the login screen's login and waits for the lobby and the hall's answers.</summary>
        protected void LogIn()
        {
            ClickWhenReady("GameWorld/Login/Panel_win/btn_login");
            Assert.True(host.Until(() => Shown("GameWorld/Lobby"), 900), "lobby");
            Assert.True(host.Until(() => ClientMessageEvent.InitComplete, 300), "hall answers held after the lobby opened");
        }

        /// <summary>The lobby's change of account: the settings' button opens the login screen again.</summary>
        protected void ChangeAccount()
        {
            ClickWhenReady("GameWorld/Lobby/topright/btn_set");
            ClickWhenReady("GameWorld/Lobby/center/Panel/menu/btn_change");
            Assert.True(host.Until(() => Shown("GameWorld/Login/Panel_win/btn_login"), 600), "login screen again");
        }

        /// <summary>Starts the game and types the name and password into the login screen.</summary>
        protected void LoginScreen(string name, string password)
        {
            Assert.True(host.Start(), "PelleVex.Main is missing from the Game assembly");
            Assert.True(host.Until(() => Shown("GameWorld/Login/Panel_win/btn_login"), 1500), "login screen");
            host.Type("GameWorld/Login/Panel_win/input_name", name);
            host.Type("GameWorld/Login/Panel_win/input_pwd", password);
        }

        /// <summary>Registers the name and logs it in to the lobby.</summary>
        protected Server.Hall.Account Lobby(string name, string nick = "测试")
        {
            Server.Hall.Account account = Register(name, nick);
            Lobby(account);
            return account;
        }

        /// <summary>The lobby's choice of game: its resources' update check and download.</summary>
        protected void LoadGame(string gameId)
        {
            XDataMessage.InitGameID(gameId);
            bool updated = false;
            GAAssetsManager.Instance.CheckUpdateList((update, size) =>
            {
                if (update) GAAssetsManager.Instance.StartUpdate(() => updated = true);
                else updated = true;
            });
            Assert.True(host.Until(() => updated, 900), gameId + "'s resources");
        }

        /// <summary>The game loaded as the lobby does, then the room view's enter-room call ("select game").</summary>
        protected void SelectGame(string gameId, string roomId)
        {
            LoadGame(gameId);
            GARoomProxy rooms = GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy;
            rooms.gameidVar = gameId;
            rooms.roomidVar = roomId;
            rooms.codeVar = string.Empty;
            rooms.match_signupVar = string.Empty;
            GameFacade.Instance.SendNotification("select game");
        }
    }
}
