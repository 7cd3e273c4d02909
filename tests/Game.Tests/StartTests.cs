using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using PelleVex;
using UnityEngine;
using CalneLor;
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
            Assert.True(host.Until(() => Shown("GameWorld/sceneloading"), 300), "loading screen");
            Assert.True(host.Until(() => GAAssetsManager.Instance.SvrConfig.ContainsKey(100100009), 600), "config list");
            Assert.True(host.Until(() => GAAssetsManager.Instance.GetUIAsset(GAUILib.Login) != null, 600), "configs");
            Assert.Equal("账号不能为空", GATextManager.Instance.GetByID("220060"));

            // Login screen.
            Assert.True(host.Until(() => Shown("GameWorld/Login/Panel_win/btn_login"), 900), "login screen");

            // An empty account name is refused by the screen itself, with its message.
            host.Type("GameWorld/Login/Panel_win/input_name", string.Empty);
            host.Type("GameWorld/Login/Panel_win/input_pwd", "secret12");
            host.Click("GameWorld/Login/Panel_win/btn_login");
            // The pressed button holds the UI until its press effect ends.
            Assert.True(host.Until(() => !UICamera.inputLocked, 300), "UI free again");
            Assert.True(Shown("GameWorld/Login/Panel_win/input_name/message"));
            Assert.Equal("账号不能为空", host.Text("GameWorld/Login/Panel_win/input_name/message"));

            // A registered account logs in; the lobby shows the player's name and beans.
            string error;
            server.Accounts.Register("tester01", "secret12", "测试", "-", "-", "pc", out error);
            Assert.Null(error);
            host.Type("GameWorld/Login/Panel_win/input_name", "tester01");
            host.Type("GameWorld/Login/Panel_win/input_pwd", "secret12");
            host.Click("GameWorld/Login/Panel_win/btn_login");
            Assert.True(host.Until(() => Shown("GameWorld/Lobby"), 900), "lobby");
            PlayerProxy player = GameFacade.Instance.RetrieveProxy(PlayerProxy.NAME) as PlayerProxy;
            Assert.Equal("tester01", player.MyInfo.NickVar);
            Assert.True(player.MyInfo.MyBeanVar > 0);
            Assert.Equal("tester01", host.Text("GameWorld/Lobby/bottomleft/Label_name"));
            // The game list comes from the game_list config.
            Assert.True(host.Until(() => Shown("GameWorld/RoomType/RoomPanel/GamePage/SelectGameScroll/Table/0/game_icon"), 300), "game list");

            // Settings: the lobby's set menu opens the sound settings.
            Assert.True(host.Until(() => !UICamera.inputLocked, 300), "UI free again");
            host.Click("GameWorld/Lobby/topright/btn_set");
            Assert.True(host.Until(() => Shown("GameWorld/Lobby/center/Panel/menu/btn_sound") && !UICamera.inputLocked, 300), "set menu");
            host.Click("GameWorld/Lobby/center/Panel/menu/btn_sound");
            Assert.True(host.Until(() => Shown("GameWorld/SetVoice/music_btn"), 600), "sound settings");
        }
    }

    /// <summary>
    /// The lobby job by clicks, after a refused login: a game of the game list, a kind of room and
    /// a room too dear, whose alert quick-starts the player at a table of a room that fits; leaving
    /// after the hand goes back to the lobby, which lists the two-people room once, enters another room and
    /// goes back after its hand, and the back key exits the game.
    /// </summary>
    public class LobbyTests : GameJob
    {
        /// <summary>The message of the game's own alert (type0), if it is shown.</summary>
        string GameAlertText()
        {
            return Shown("GameWorld/Alert/type0") ? host.Text("GameWorld/Alert/type0/Label_msg") : null;
        }

        /// <summary>The claim offer's pass button (its clone is named "9_tile") once it takes clicks, or null.</summary>
        static string Pass()
        {
            GameObject button = Player.Host.ActiveObjects().FirstOrDefault(g => g.name.StartsWith("9_", StringComparison.Ordinal)
                && Player.Host.PathOf(g).Contains("/handcard/Panel_btn/") && UICamera.IsClickable(g));
            return button == null ? null : Player.Host.PathOf(button);
        }

        [Fact]
        public void GameRoomTooDearQuickStartsAtATable_BackToLobby_Exit()
        {
            // a wrong password: the game's alert of a refused login, whose button opens the login again
            Register("lobby01");
            LoginScreen("lobby01", "secret13");
            host.Click("GameWorld/Login/Panel_win/btn_login");
            Assert.True(host.Until(() => GameAlertText() == "密码错误", 600), "login refused");
            ClickWhenReady("GameWorld/Alert/type0/btn_center");
            Assert.True(host.Until(() => Shown("GameWorld/Login/Panel_win/btn_login") && !Shown("GameWorld/Alert/type0"), 300), "login screen again");
            host.Type("GameWorld/Login/Panel_win/input_pwd", "secret12");
            ClickWhenReady("GameWorld/Login/Panel_win/btn_login");
            Assert.True(host.Until(() => Shown("GameWorld/Lobby"), 900), "lobby");

            // the game list's YanShan mahjong, its rooms for four, then its top room (50000 beans)
            ClickWhenReady("GameWorld/RoomType/RoomPanel/GamePage/SelectGameScroll/Table/0/game_icon");
            ClickWhenReady("GameWorld/RoomType/RoomPanel/MainPage/SelectRoomScroll/Table/0");
            ClickWhenReady("GameWorld/RoomType/RoomPanel/NormalPage/SelectRoomScroll/UiGrid/3/0");
            // too dear for the 20000 beans: the alert's button quick-starts in the dearest room that fits
            Assert.True(host.Until(() => GameAlertText() == "您的金币不足50000，不能进入该房间", 600), "room refused");
            ClickWhenReady("GameWorld/Alert/type0/btn_center");
            GAMahjongGameProxy mj = null;
            Assert.True(host.Until(() => (mj = GameFacade.Instance.RetrieveProxy(GAMahjongGameProxy.NAME) as GAMahjongGameProxy) != null
                && mj.GetHandCardCount >= 13, 1800), "seated and dealt");
            Assert.Equal("四人中级场", host.Text("GameWorld/Desk/0/gamemenu/topleft/bg_changci/Label"));

            // "leave after this hand"; the player discards his last tile at each turn until the hand ends
            Common.GAGameProxy game = GameFacade.Instance.RetrieveProxy("GameProxy") as Common.GAGameProxy;
            Action leaveAfterTheHand = () =>
            {
                ClickWhenReady("GameWorld/Desk/0/gamemenu/Panel_menu_exit/btn_state");
                Func<bool> over = () => mj.IsGameFinish || game.CurGame == null;
                while (!over())
                {
                    Assert.True(host.Until(() => over() || Pass() != null || (mj.IsMyTurn && mj.IsCanPlayCard && mj.GetHandCardCount % 3 == 2), 1800), "turn");
                    if (Pass() != null)
                        host.Click(Pass());
                    else if (!over())
                    {
                        List<string> tiles = mj.MyConcealedTiles();
                        mj.Func_SendPlayCard(tiles[tiles.Count - 1]);
                        Assert.True(host.Until(() => over() || mj.GetHandCardCount % 3 == 1, 300), "discard taken");
                    }
                }
                Assert.True(host.Until(() => game.CurGame == null && Shown("GameWorld/Lobby"), 900), "back in the lobby");
            };
            leaveAfterTheHand();

            // the lobby enters another room; YanShan's two-people room is listed once, under two people
            const string rooms = "GameWorld/RoomType/RoomPanel/NormalPage/SelectRoomScroll/UiGrid/";
            ClickWhenReady("GameWorld/RoomType/RoomPanel/GamePage/SelectGameScroll/Table/0/game_icon");
            ClickWhenReady("GameWorld/RoomType/RoomPanel/MainPage/SelectRoomScroll/Table/1");
            Assert.True(host.Until(() => Shown(rooms + "0/0/roomid"), 300), "two-people rooms");
            Assert.Equal("1011", host.Text(rooms + "0/0/roomid"));
            Assert.False(Shown(rooms + "1/0"), "one two-people room");
            ClickWhenReady("GameWorld/RoomType/RoomPanel/NormalPage/BackOff");
            ClickWhenReady("GameWorld/RoomType/RoomPanel/MainPage/SelectRoomScroll/Table/0");
            Assert.True(host.Until(() => Shown(rooms + "3/0/roomid") && !Shown(rooms + "4/0"), 300), "four-people rooms only");
            ClickWhenReady(rooms + "0/0");
            Assert.True(host.Until(() => RenvoVio.BaseCom.GameClient.GetCurGameRoom() != null && RenvoVio.BaseCom.GameClient.GetCurGameRoom().room_id == 1001
                && Shown("GameWorld/Desk/0/gamemenu/topleft/bg_changci/Label")
                && (mj = GameFacade.Instance.RetrieveProxy(GAMahjongGameProxy.NAME) as GAMahjongGameProxy).GetHandCardCount >= 13, 1800), "seated again and dealt");
            Assert.Equal("四人新手场", host.Text("GameWorld/Desk/0/gamemenu/topleft/bg_changci/Label"));
            leaveAfterTheHand();

            // the back key in the lobby asks, and the game exits (once the lobby's views are loaded
            // again: a loading overlay, here the package gift's, holds the back key)
            Assert.True(host.Until(() => !UICamera.inputLocked && !GAUILoading.InstanceVar.HaveLoading, 300), "UI free");
            host.Key("Escape");
            Assert.True(host.Until(() => Shown("GameWorld/Alert/type0/btn_right"), 300), "exit asked");
            Assert.Contains("确定退出游戏吗？", host.Text("GameWorld/Alert/type0/Label_msg"));
            ClickWhenReady("GameWorld/Alert/type0/btn_right");
            Assert.True(host.Until(() => host.Quit, 300), "exit");
        }
    }
    /// <summary>
    /// The information screens opened from the lobby: questions and feedback (one kept by the
    /// server), the unread badge, the inbox (a message read), the recharge log (an unpaid order).
    /// </summary>
    public class InfoTests : GameJob
    {
        [Fact]
        public void FeedbackKept_UnreadBadge_InboxMessageRead_RechargeLogShown()
        {
            Server.Hall.Account account = Lobby("info01");

            // questions and feedback: a question is kept and listed
            ClickWhenReady("GameWorld/Lobby/topright/btn_set");
            ClickWhenReady("GameWorld/Lobby/center/Panel/menu/btn_bug");
            Assert.True(host.Until(() => Shown("GameWorld/QA/FeedbackPage/FeedbackInput") && host.Find("GameWorld/QA/FeedbackPage/FeedbackInput").GetComponent<UIInput>() != null, 300), "questions and feedback");
            host.Type("GameWorld/QA/FeedbackPage/FeedbackInput", "房间列表刷新太慢了，请改进一下");
            ClickWhenReady("GameWorld/QA/FeedbackPage/Submit_Btn");
            Assert.True(host.Until(() => Shown("GameWorld/Alert/base") && host.Text("GameWorld/Alert/base/Label_msg") == "提交成功，感谢您的反馈", 300), "question sent");
            ClickWhenReady("GameWorld/Alert/base/btn_center");
            const string question = "GameWorld/QA/RecordPage/ListPanelOffset/ListPanel/GameObject/Table/00";
            Assert.True(host.Until(() => host.Find(question + "/Myfeedback_text") != null, 300), "question listed");
            Assert.Equal("房间列表刷新太慢了，请改进一下", host.Text(question + "/Myfeedback_text"));
            ClickWhenReady("GameWorld/QA/QA_Back");
            Assert.True(host.Until(() => !Shown("GameWorld/QA"), 300), "questions closed");
            // back in the lobby, its badges are asked: one unread message
            Assert.True(host.Until(() => Shown("GameWorld/Lobby/topright/btn_msg/tip"), 300), "unread badge");
            Assert.Equal("1", host.Text("GameWorld/Lobby/topright/btn_msg/tip/Label"));

            // the inbox: the hall's welcome, unread; opened, its body shows and it counts as read
            ClickWhenReady("GameWorld/Lobby/topright/btn_msg");
            const string row = "GameWorld/MsgActivity/PanelMain/anchorcenter/msg/PageMsg/gird/1/ItemMsg";
            Assert.True(host.Until(() => Shown(row + "/icon_new"), 600), "inbox");
            Assert.Equal("欢迎来到游戏大厅", host.Text(row + "/title"));
            ClickWhenReady(row);
            Assert.True(host.Until(() => Shown("GameWorld/MsgActivity/PanelntConetent/MsgContent/msgscorllview/contentBody"), 300), "message body");
            Assert.StartsWith("info01，欢迎来到游戏大厅", host.Text("GameWorld/MsgActivity/PanelntConetent/MsgContent/msgscorllview/contentBody"));
            ClickWhenReady("GameWorld/MsgActivity/PanelntConetent/MsgContent/Btn_back");
            Assert.True(host.Until(() => Shown(row) && !Shown(row + "/icon_new"), 300), "read");
            ClickWhenReady("GameWorld/MsgActivity/Anchorright/btnExit/Sprite");
            Assert.True(host.Until(() => !Shown("GameWorld/MsgActivity"), 300), "inbox closed");

            // the recharge log: an order the player made, unpaid
            string order = Server.Screens.Billing.NewOrder(account.Id, 6);
            ClickWhenReady("GameWorld/Lobby/topright/btn_gold");
            const string log = "GameWorld/Log/RechargeLogPanel/RechargeScrollView/Table/00";
            Assert.True(host.Until(() => Shown(log), 300), "recharge log");
            Assert.Equal(order, host.Text(log + "/OrderInfo/Order/text"));
            Assert.Equal("[aa2200]充值失败", host.Text(log + "/PayState/text"));
            ClickWhenReady("GameWorld/Log/CloseBtn");
            Assert.True(host.Until(() => !Shown("GameWorld/Log"), 300), "log closed");
        }
    }
    /// <summary>
    /// The login job's pieces: the hall unreachable (the game's alert, whose retry opens the login),
    /// the lobby's change of account (relogin) and the password got again by the code sent to the
    /// account's phone.
    /// </summary>
    public class LoginTests : GameJob
    {
        [Fact]
        public void HallUnreachableRetried_ChangeOfAccountOpensLogin_PasswordGotByPhoneCodeLogsIn()
        {
            // the hall unreachable: the game's alert offers to try again
            LoginScreen("login01", "secret12");
            server.Dispose();
            ClickWhenReady("GameWorld/Login/Panel_win/btn_login");
            Assert.True(host.Until(() => Shown("GameWorld/Alert/type0/btn_right"), 600), "hall unreachable");
            Assert.Equal("无法连接服务器，请检查网络后重试", host.Text("GameWorld/Alert/type0/Label_msg"));
            // the hall is up again: the alert's retry opens the login
            server = Server.Program.Start(Path.Combine(RepoDir(), "data"));
            Register("login01");
            ClickWhenReady("GameWorld/Alert/type0/btn_right");
            Assert.True(host.Until(() => Shown("GameWorld/Login/Panel_win/btn_login") && !Shown("GameWorld/Alert/type0"), 300), "login again");
            host.Type("GameWorld/Login/Panel_win/input_pwd", "secret12");
            LogIn();

            // the lobby's change of account opens the login again with the account's name
            ChangeAccount();
            Assert.Equal("login01", host.Find("GameWorld/Login/Panel_win/input_name").GetComponent<UIInput>().value);

            // the password got again by the code sent to the account's phone
            server.Accounts.FindByName("login01").Phone = "13800000000";
            ClickWhenReady("GameWorld/Login/Panel_win/btn_getpwd");
            ClickWhenReady("GameWorld/GetPassworld/Panel_main/btn_user");
            Assert.True(host.Until(() => Shown("GameWorld/GetPassworld/Panel_name/input_phone"), 300), "account page");
            host.Type("GameWorld/GetPassworld/Panel_name/input_phone", "login01");
            ClickWhenReady("GameWorld/GetPassworld/Panel_name/btn_next");
            Assert.True(host.Until(() => Shown("GameWorld/GetPassworld/Panel_confirm/input_confirm"), 300), "code page");
            // no SMS is sent: the code is the one the server keeps
            host.Type("GameWorld/GetPassworld/Panel_confirm/input_confirm", server.Support.PhoneCodes[server.Accounts.FindByName("login01").Id]);
            ClickWhenReady("GameWorld/GetPassworld/Panel_confirm/btn_next");
            Assert.True(host.Until(() => Shown("GameWorld/GetPassworld/Panel_finish/input_phone"), 300), "new password page");
            host.Type("GameWorld/GetPassworld/Panel_finish/input_phone", "newpass12");
            ClickWhenReady("GameWorld/GetPassworld/Panel_finish/btn_finish");
            Assert.True(host.Until(() => Shown("GameWorld/Alert/base") && host.Text("GameWorld/Alert/base/Label_msg") == "账号login01的密码已重设，请用新密码登录", 300), "password set");
            ClickWhenReady("GameWorld/Alert/base/btn_center");
            Assert.True(host.Until(() => Shown("GameWorld/Login/Panel_win/btn_login") && !Shown("GameWorld/GetPassworld"), 300), "login screen with the new password");
            host.Type("GameWorld/Login/Panel_win/input_pwd", "newpass12");
            ClickWhenReady("GameWorld/Login/Panel_win/btn_login");
            Assert.True(host.Until(() => Shown("GameWorld/Lobby"), 900), "lobby with the new password");
        }
    }

    /// <summary>
    /// The login's remembered accounts (a process of its own: the game starts once a process): filled on relogin,
    /// picked from the list of accounts, and a password got again by phone code offered for the next login.
    /// </summary>
    public class RememberTests : GameJob
    {
        [Fact]
        public void RememberedAccountFilledOnRelogin_LogsIn()
        {
            // remember ticked at the login: the change of account offers the name with its (hashed) password
            Register("rem01");
            LoginScreen("rem01", "secret12");
            UIToggle remember = host.Find("GameWorld/Login/Panel_win/btn_rem").GetComponent<UIToggle>();
            Assert.False(remember.value);
            ClickWhenReady("GameWorld/Login/Panel_win/btn_rem");
            Assert.True(remember.value, "remember ticked");
            LogIn();
            ChangeAccount();
            Assert.Equal("rem01", host.Find("GameWorld/Login/Panel_win/input_name").GetComponent<UIInput>().value);
            Assert.NotEqual(string.Empty, host.Find("GameWorld/Login/Panel_win/input_pwd").GetComponent<UIInput>().value);
            LogIn();

            // a second account, remembered too; then the first is picked from the login's list of accounts
            Register("rem02");
            ChangeAccount();
            host.Type("GameWorld/Login/Panel_win/input_name", "rem02");
            host.Type("GameWorld/Login/Panel_win/input_pwd", "secret12");
            Assert.True(remember.value, "remember still ticked");
            LogIn();
            ChangeAccount();
            Assert.True(Shown("GameWorld/Login/Panel_win/list_user"), "list of accounts");
            host.Type("GameWorld/Login/Panel_win/list_user", "rem01");
            Assert.Equal("rem01", host.Find("GameWorld/Login/Panel_win/input_name").GetComponent<UIInput>().value);
            Assert.Equal(server.Accounts.FindByName("rem01").Md5Psw, host.Find("GameWorld/Login/Panel_win/input_pwd").GetComponent<UIInput>().value);
            Assert.True(remember.value, "remembered");
            LogIn();

            // its password got again by phone code: the login offers the new one (its hash) and logs in with it
            ChangeAccount();
            server.Accounts.FindByName("rem01").Phone = "13800000001";
            ClickWhenReady("GameWorld/Login/Panel_win/btn_getpwd");
            ClickWhenReady("GameWorld/GetPassworld/Panel_main/btn_user");
            TypeWhenReady("GameWorld/GetPassworld/Panel_name/input_phone", "rem01");
            ClickWhenReady("GameWorld/GetPassworld/Panel_name/btn_next");
            Assert.True(host.Until(() => Shown("GameWorld/GetPassworld/Panel_confirm/input_confirm"), 300), "code page");
            host.Type("GameWorld/GetPassworld/Panel_confirm/input_confirm", server.Support.PhoneCodes[server.Accounts.FindByName("rem01").Id]);
            ClickWhenReady("GameWorld/GetPassworld/Panel_confirm/btn_next");
            TypeWhenReady("GameWorld/GetPassworld/Panel_finish/input_phone", "newpass12");
            ClickWhenReady("GameWorld/GetPassworld/Panel_finish/btn_finish");
            CloseAlert("账号rem01的密码已重设，请用新密码登录", "center");
            Assert.True(host.Until(() => Shown("GameWorld/Login/Panel_win/btn_login") && !Shown("GameWorld/GetPassworld"), 300), "login screen");
            Assert.Equal(Server.Hall.Accounts.Md5("newpass12"), host.Find("GameWorld/Login/Panel_win/input_pwd").GetComponent<UIInput>().value);
            LogIn();
        }
    }

    /// <summary>The lobby's help (a process of its own: the game starts once a process).</summary>
    public class HelpTests : GameJob
    {
        [Fact]
        public void HelpOpensFromLobby_AndForTheChosenGame_ItsTilesPageShows_TheSecondTabItsRules()
        {
            // before a game is chosen the help shows the hall's first game, YanShan: its tiles' page
            Lobby("help01");
            ClickWhenReady("GameWorld/Lobby/topleft/btn_help");
            Assert.True(host.Until(() => Shown("GameWorld/HelpPaiXing_YS/Pai"), 300), "YanShan's tiles");
            Assert.Equal("盐山麻将", host.Text("GameWorld/Help/Help_FanXing/BG/Title"));
            // the second tab names its page by the id it holds: YanShan's four-player page
            ClickWhenReady("GameWorld/Help/Help_FanXing/Toggles/Toggle2");
            Assert.True(host.Until(() => Shown("GameWorld/Help/Help_FanXing/FanXing/ScrollView/YanShan_4people"), 300), "YanShan's four-player page");
            ClickWhenReady("GameWorld/Help/Help_FanXing/BG/btnExit");
            Assert.True(host.Until(() => !Shown("GameWorld/Help"), 300), "help closed");

            // MengCun chosen: the help shows its pages
            ClickWhenReady("GameWorld/RoomType/RoomPanel/GamePage/SelectGameScroll/Table/1/game_icon");
            Assert.True(host.Until(() => Shown("GameWorld/RoomType/RoomPanel/MainPage/SelectRoomScroll/Table/0"), 600), "MengCun's rooms");
            ClickWhenReady("GameWorld/Lobby/center/Panel/menu/btn_AboutUs");
            Assert.True(host.Until(() => Shown("GameWorld/HelpPaiXing_MC/Pai"), 300), "MengCun's tiles");
            Assert.Equal("孟村麻将", host.Text("GameWorld/Help/Help_FanXing/BG/Title"));
        }
    }
}
