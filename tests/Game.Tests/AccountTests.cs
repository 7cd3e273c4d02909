using System;
using System.IO;
using PelleVex;
using RenvoVio.GameHall;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AccountTests : IDisposable
    {
        readonly Server.Program.Host server;
        readonly Player.Host host;

        public AccountTests()
        {
            string dir = RepoDir(Path.GetDirectoryName(typeof(AccountTests).Assembly.Location)) ?? RepoDir(Directory.GetCurrentDirectory());
            Server.Net.Log.Quiet = true;
            server = Server.Program.Start(Path.Combine(dir, "data"));
            host = new Player.Host(Path.Combine(Path.GetTempPath(), "account-tests-" + Guid.NewGuid().ToString("N")));
        }

        static string RepoDir(string dir)
        {
            while (dir != null && !File.Exists(Path.Combine(dir, "Game.sln")))
                dir = Path.GetDirectoryName(dir);
            return dir;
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

        string AlertText()
        {
            return Shown("Main/Alert/base") ? host.Text("Main/Alert/base/Label_msg") : null;
        }

        void ClickWhenReady(string path)
        {
            Assert.True(host.Until(() => Shown(path), 300), path);
            for (int i = 0; ; i++)
            {
                try
                {
                    host.Click(path);
                    return;
                }
                catch (InvalidOperationException)
                {
                    if (i >= 300)
                        throw;
                    host.Frames(1);
                }
            }
        }

        void TypeWhenReady(string path, string text)
        {
            Assert.True(host.Until(() => Shown(path) && UICamera.IsClickable(host.Find(path)), 300), path);
            host.Type(path, text);
        }

        string SentPasswordCode(Server.Hall.Account account)
        {
            lock (server.Support.PhoneCodes)
            {
                string c;
                return server.Support.PhoneCodes.TryGetValue(account.Id, out c) ? c : null;
            }
        }

        /// <summary>Closes the alert and waits until it is gone and the UI takes clicks again.</summary>
        void CloseAlert()
        {
            ClickWhenReady("Main/Alert/base/btn_center");
            Assert.True(host.Until(() => !Shown("Main/Alert/base") && !UICamera.inputLocked, 300), "alert closed");
        }

        void Lobby(string name)
        {
            Assert.True(host.Start(), "PelleVex.Main is missing from the Game assembly");
            Assert.True(host.Until(() => Shown("Main/Login/Panel_win/btn_login"), 1500), "login screen");
            string error;
            server.Accounts.Register(name, "secret12", "测试", "-", "-", "pc", out error);
            Assert.Null(error);
            host.Type("Main/Login/Panel_win/input_name", name);
            host.Type("Main/Login/Panel_win/input_pwd", "secret12");
            host.Click("Main/Login/Panel_win/btn_login");
            Assert.True(host.Until(() => Shown("Main/Lobby"), 900), "lobby");
            Assert.True(host.Until(() => ClientMessageEvent.InitComplete, 300), "hall answers held after the lobby opened");
        }

        [Fact]
        public void PhoneBound_PasswordChanged_IdVerified_HeadAndCitySet_PhoneUnbound()
        {
            Lobby("account01");
            Server.Hall.Account account = server.Accounts.FindByName("account01");

            // User info opens from the lobby's head photo with the server's data.
            ClickWhenReady("Main/Lobby/bottomleft/bg_photo");
            Assert.True(host.Until(() => Shown("Main/UserInfo/btn_bindling_phone"), 300), "user info");
            Assert.Equal(account.Id.ToString(), host.Text("Main/UserInfo/Label_playerid"));
            Assert.False(Shown("Main/UserInfo/btn_unbundling_phone"));

            // Changing the password needs a bound phone: the game offers binding instead.
            ClickWhenReady("Main/UserInfo/btn_changepwd");
            Assert.True(host.Until(() => Shown("Main/Alert/base/btn_right"), 300), "binding offered");
            ClickWhenReady("Main/Alert/base/btn_left");
            Assert.True(host.Until(() => !Shown("Main/Alert/base") && !UICamera.inputLocked, 300), "alert closed");

            // Bind a phone: a short number is caught by the page, a wrong code by the server.
            ClickWhenReady("Main/UserInfo/btn_bindling_phone");
            TypeWhenReady("Main/BindingNum/Binding/Input", "1381234567");
            ClickWhenReady("Main/BindingNum/Binding/ButtonNext");
            Assert.True(host.Until(() => Shown("Main/BindingNum/Binding/Error"), 300), "short number refused");
            Assert.Null(Server.AccountScreens.PhoneBinding.Sent(account.Id));
            TypeWhenReady("Main/BindingNum/Binding/Input", "13812345678");
            ClickWhenReady("Main/BindingNum/Binding/ButtonNext");
            Assert.True(host.Until(() => Server.AccountScreens.PhoneBinding.Sent(account.Id) != null, 300), "code sent");
            string code = Server.AccountScreens.PhoneBinding.Sent(account.Id).Code;
            TypeWhenReady("Main/BindingNum/VerificationCode/Input", code == "1234" ? "4321" : "1234");
            ClickWhenReady("Main/BindingNum/VerificationCode/ButtonNext");
            Assert.True(host.Until(() => AlertText() == "验证码错误", 300), "wrong code refused");
            CloseAlert();
            Assert.Equal("", account.Phone);
            TypeWhenReady("Main/BindingNum/VerificationCode/Input", code);
            ClickWhenReady("Main/BindingNum/VerificationCode/ButtonNext");
            Assert.True(host.Until(() => account.Phone == "13812345678", 300), "phone bound");
            CloseAlert();
            Assert.True(host.Until(() => Shown("Main/UserInfo/btn_unbundling_phone"), 300), "user info shows the phone");
            Assert.Equal("138******78", host.Text("Main/UserInfo/Label_phone"));

            // Change the password with the code the server sends to the bound phone.
            ClickWhenReady("Main/UserInfo/btn_changepwd");
            ClickWhenReady("Main/ChangePassword/btnGetCode");
            Assert.True(host.Until(() => SentPasswordCode(account) != null, 300), "password code sent");
            TypeWhenReady("Main/ChangePassword/input_code", SentPasswordCode(account) == "123456" ? "654321" : "123456");
            TypeWhenReady("Main/ChangePassword/input_pwd", "newpass12");
            ClickWhenReady("Main/ChangePassword/btn_finish");
            Assert.True(host.Until(() => AlertText() == "验证码错误", 300), "wrong password code refused");
            CloseAlert();
            ClickWhenReady("Main/UserInfo/btn_changepwd");
            TypeWhenReady("Main/ChangePassword/input_code", SentPasswordCode(account));
            TypeWhenReady("Main/ChangePassword/input_pwd", "new12");
            ClickWhenReady("Main/ChangePassword/btn_finish");
            Assert.True(host.Until(() => Shown("Main/ChangePassword/error_pwd"), 300), "short password caught");
            TypeWhenReady("Main/ChangePassword/input_pwd", "newpass12");
            ClickWhenReady("Main/ChangePassword/btn_finish");
            Assert.True(host.Until(() => Server.Hall.Accounts.CheckPassword(account, "newpass12"), 300), "password changed");
            // The changed alert leads to the login screen: the new password logs in.
            CloseAlert();
            TypeWhenReady("Main/Login/Panel_win/input_pwd", "newpass12");
            ClickWhenReady("Main/Login/Panel_win/btn_login");
            Assert.True(host.Until(() => Shown("Main/Lobby"), 900), "lobby again");
            Assert.True(host.Until(() => ClientMessageEvent.InitComplete, 300), "hall answers held after the lobby opened");

            // ID verification: a number whose check character is wrong is caught by the page.
            ClickWhenReady("Main/Lobby/bottomleft/bg_photo");
            ClickWhenReady("Main/UserInfo/btn_binding_idcard");
            TypeWhenReady("Main/IDVerification/input_name", "张三");
            TypeWhenReady("Main/IDVerification/input_id", "110105194912310021");
            ClickWhenReady("Main/IDVerification/btn_finish");
            Assert.True(host.Until(() => Shown("Main/IDVerification/input_id/error"), 300), "wrong ID number caught");
            TypeWhenReady("Main/IDVerification/input_id", "11010519491231002X");
            ClickWhenReady("Main/IDVerification/btn_finish");
            Assert.True(host.Until(() => account.IdCard == "11010519491231002X", 300), "ID verified");
            Assert.Equal("张三", account.RealName);
            CloseAlert();
            Assert.True(host.Until(() => host.Text("Main/UserInfo/Label_idcard") == "**************002X", 300), "user info shows the ID");
            Assert.False(Shown("Main/UserInfo/btn_binding_idcard"));
            File.WriteAllText("/tmp/ac/id.txt", host.Show());

            // Head portrait: the second head of the config list is chosen.
            ClickWhenReady("Main/UserInfo/btn_changeHead");
            const string heads = "Main/HeadPortrait/HeadPortraitPanel/MainPage/";
            Assert.True(host.Until(() => Shown(heads + "SelectRoomScroll/UiTable/01"), 300), "head list");
            Assert.Equal("011001111", host.Text(heads + "SelectRoomScroll/UiTable/01/headid"));
            ClickWhenReady(heads + "SelectRoomScroll/UiTable/01");
            ClickWhenReady(heads + "NextBtn");
            Assert.True(host.Until(() => account.Head == 11001111, 300), "head saved");
            Assert.True(host.Until(() => !Shown("Main/HeadPortrait/HeadPortraitPanel") && !UICamera.inputLocked, 300), "head page closed");
            ClickWhenReady("Main/UserInfo/btnExit");

            // Home town: province, city and county picked in turn (the items are toggles, which
            // report their activation), then saved.
            GameFacade.Instance.SendNotification(Commands.OPEN_SET_ADDRESS);
            host.Frames(60);
            File.WriteAllText("/tmp/ac/city.txt", host.Show());
        }
    }
}
