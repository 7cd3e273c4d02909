using System;
using System.IO;
using System.Linq;
using PelleVex;
using RenvoVio.GameHall;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The account screens (job 10) from the lobby, against the server stand-in in this process:
    /// user info, phone binding (the code is read from the server's state: no SMS is sent),
    /// change password (then a login with the new one), ID verification, head portrait, home town
    /// and unbinding; each with a mistake the game's code or the server refuses. The game keeps
    /// its state in statics, so the screens run in one game, one after the other.
    /// </summary>
    public class AccountTests : GameJob
    {
        string SentPasswordCode(Server.Hall.Account account)
        {
            lock (server.Support.PhoneCodes)
            {
                string c;
                return server.Support.PhoneCodes.TryGetValue(account.Id, out c) ? c : null;
            }
        }

        /// <summary>
        /// Picks a list item: the prefab's items are toggles, which report their activation; the
        /// placeholder holds none, so this sends the message the toggle sends.
        /// </summary>
        void Activate(string path)
        {
            Assert.True(host.Until(() => Shown(path) && UICamera.IsClickable(host.Find(path)), 300), path);
            UICamera.Notify(host.Find(path), "OnActivate", true);
        }

        [Fact]
        public void PhoneBound_PasswordChanged_IdVerified_HeadAndCitySet_PhoneUnbound()
        {
            Lobby("account01");
            Server.Hall.Account account = server.Accounts.FindByName("account01");

            // User info opens from the lobby's head photo with the server's data.
            ClickWhenReady("GameWorld/Lobby/bottomleft/bg_photo");
            Assert.True(host.Until(() => Shown("GameWorld/UserInfo/btn_bindling_phone"), 300), "user info");
            Assert.Equal(account.Id.ToString(), host.Text("GameWorld/UserInfo/Label_playerid"));
            Assert.False(Shown("GameWorld/UserInfo/btn_unbundling_phone"));

            // Changing the password needs a bound phone: the game offers binding instead.
            ClickWhenReady("GameWorld/UserInfo/btn_changepwd");
            Assert.True(host.Until(() => Shown("GameWorld/Alert/base/btn_right"), 300), "binding offered");
            ClickWhenReady("GameWorld/Alert/base/btn_left");
            Assert.True(host.Until(() => !Shown("GameWorld/Alert/base") && !UICamera.inputLocked, 300), "alert closed");

            // Bind a phone: a short number is caught by the page, a wrong code by the server.
            ClickWhenReady("GameWorld/UserInfo/btn_bindling_phone");
            TypeWhenReady("GameWorld/BindingNum/Binding/Input", "1381234567");
            ClickWhenReady("GameWorld/BindingNum/Binding/ButtonNext");
            const string error = "GameWorld/BindingNum/Binding/Error/LabelError";
            Assert.True(host.Until(() => Shown(error) && host.Text(error) == "请输入正确的11位手机号码", 300), "short number refused");
            Assert.Null(Server.AccountScreens.AccountState.Sent(account.Id));
            TypeWhenReady("GameWorld/BindingNum/Binding/Input", "13812345678");
            ClickWhenReady("GameWorld/BindingNum/Binding/ButtonNext");
            Assert.True(host.Until(() => Server.AccountScreens.AccountState.Sent(account.Id) != null, 300), "code sent");
            string code = Server.AccountScreens.AccountState.Sent(account.Id).Code;
            TypeWhenReady("GameWorld/BindingNum/VerificationCode/Input", code == "1234" ? "4321" : "1234");
            ClickWhenReady("GameWorld/BindingNum/VerificationCode/ButtonNext");
            Assert.True(host.Until(() => AlertText() == "验证码错误", 300), "wrong code refused");
            CloseAlert();
            Assert.Equal("", account.Phone);
            TypeWhenReady("GameWorld/BindingNum/VerificationCode/Input", code);
            ClickWhenReady("GameWorld/BindingNum/VerificationCode/ButtonNext");
            Assert.True(host.Until(() => account.Phone == "13812345678", 300), "phone bound");
            CloseAlert("恭喜您，手机绑定成功！", "center");
            Assert.True(host.Until(() => Shown("GameWorld/UserInfo/btn_unbundling_phone"), 300), "user info shows the phone");
            Assert.Equal("138******78", host.Text("GameWorld/UserInfo/Label_phone"));

            // Change the password with the code the server sends to the bound phone.
            ClickWhenReady("GameWorld/UserInfo/btn_changepwd");
            ClickWhenReady("GameWorld/ChangePassword/btnGetCode");
            Assert.True(host.Until(() => SentPasswordCode(account) != null, 300), "password code sent");
            TypeWhenReady("GameWorld/ChangePassword/input_code", SentPasswordCode(account) == "123456" ? "654321" : "123456");
            TypeWhenReady("GameWorld/ChangePassword/input_pwd", "newpass12");
            ClickWhenReady("GameWorld/ChangePassword/btn_finish");
            Assert.True(host.Until(() => AlertText() == "验证码错误", 300), "wrong password code refused");
            CloseAlert();
            ClickWhenReady("GameWorld/UserInfo/btn_changepwd");
            TypeWhenReady("GameWorld/ChangePassword/input_code", SentPasswordCode(account));
            TypeWhenReady("GameWorld/ChangePassword/input_pwd", "new12");
            ClickWhenReady("GameWorld/ChangePassword/btn_finish");
            Assert.True(host.Until(() => Shown("GameWorld/ChangePassword/error_pwd"), 300), "short password caught");
            TypeWhenReady("GameWorld/ChangePassword/input_pwd", "newpass12");
            ClickWhenReady("GameWorld/ChangePassword/btn_finish");
            Assert.True(host.Until(() => Server.Hall.Accounts.CheckPassword(account, "newpass12"), 300), "password changed");
            // The changed alert leads to the login screen: the new password logs in.
            CloseAlert();
            TypeWhenReady("GameWorld/Login/Panel_win/input_pwd", "newpass12");
            ClickWhenReady("GameWorld/Login/Panel_win/btn_login");
            Assert.True(host.Until(() => Shown("GameWorld/Lobby"), 900), "lobby again");
            Assert.True(host.Until(() => ClientMessageEvent.InitComplete, 300), "hall answers held after the lobby opened");

            // ID verification: a number whose check character is wrong is caught by the page.
            ClickWhenReady("GameWorld/Lobby/bottomleft/bg_photo");
            ClickWhenReady("GameWorld/UserInfo/btn_binding_idcard");
            TypeWhenReady("GameWorld/IDVerification/input_name", "张三");
            TypeWhenReady("GameWorld/IDVerification/input_id", "110105194912310021");
            ClickWhenReady("GameWorld/IDVerification/btn_finish");
            Assert.True(host.Until(() => Shown("GameWorld/IDVerification/input_id/error"), 300), "wrong ID number caught");
            TypeWhenReady("GameWorld/IDVerification/input_id", "11010519491231002X");
            ClickWhenReady("GameWorld/IDVerification/btn_finish");
            Assert.True(host.Until(() => account.IdCard == "11010519491231002X", 300), "ID verified");
            Assert.Equal("张三", account.RealName);
            CloseAlert();
            Assert.True(host.Until(() => host.Text("GameWorld/UserInfo/Label_idcard") == "**************002X", 300), "user info shows the ID");
            Assert.False(Shown("GameWorld/UserInfo/btn_binding_idcard"));

            // Head portrait: the second head of the config list is chosen.
            ClickWhenReady("GameWorld/UserInfo/btn_changeHead");
            const string heads = "GameWorld/HeadPortrait/HeadPortraitPanel/MainPage/";
            Assert.True(host.Until(() => Shown(heads + "SelectRoomScroll/UiTable/01"), 300), "head list");
            Assert.Equal("011001111", host.Text(heads + "SelectRoomScroll/UiTable/01/headid"));
            ClickWhenReady(heads + "SelectRoomScroll/UiTable/01");
            ClickWhenReady(heads + "NextBtn");
            Assert.True(host.Until(() => account.Head == 11001111, 300), "head saved");
            Assert.True(host.Until(() => !Shown("GameWorld/HeadPortrait/HeadPortraitPanel") && !UICamera.inputLocked, 300), "head page closed");
            // User info and the lobby show the new head at once (its frame is named by its last digit).
            Assert.True(host.Until(() => host.Find("GameWorld/Lobby/bottomleft/bg_photo").GetComponent<UISprite>().spriteName == "1", 300), "lobby shows the new head");
            Assert.Equal("1", host.Find("GameWorld/UserInfo/bg_photo").GetComponent<UISprite>().spriteName);
            ClickWhenReady("GameWorld/UserInfo/btnExit");

            // Home town: province, city and county picked in turn (the items are toggles, which
            // report their activation), then saved.
            GameFacade.Instance.SendNotification(Commands.OPEN_SET_ADDRESS);
            Activate("GameWorld/SetAddress/province/Grid/13");
            ClickWhenReady("GameWorld/SetAddress/btn_province");
            Activate("GameWorld/SetAddress/city/Grid/1309");
            ClickWhenReady("GameWorld/SetAddress/btn_city");
            Activate("GameWorld/SetAddress/area/Grid/130925");
            ClickWhenReady("GameWorld/SetAddress/btn_finish");
            Assert.True(host.Until(() => AlertText() == "修改所在地成功", 300), "home town saved");
            Assert.Equal("河北沧州市盐山县", Server.AccountScreens.AccountState.TownOf(account));
            CloseAlert();

            // Unbind the phone with a code sent to it.
            ClickWhenReady("GameWorld/Lobby/bottomleft/bg_photo");
            ClickWhenReady("GameWorld/UserInfo/btn_unbundling_phone");
            ClickWhenReady("GameWorld/BindingNum/UnbundlingHelp/ButtonNext");
            ClickWhenReady("GameWorld/BindingNum/VerificationCode/ButtonSendVCodeT");
            Assert.True(host.Until(() => Server.AccountScreens.AccountState.Sent(account.Id) != null, 300), "unbinding code sent");
            TypeWhenReady("GameWorld/BindingNum/VerificationCode/Input", Server.AccountScreens.AccountState.Sent(account.Id).Code);
            ClickWhenReady("GameWorld/BindingNum/VerificationCode/ButtonNext");
            Assert.True(host.Until(() => account.Phone == "", 300), "phone unbound");
            CloseAlert();
            Assert.True(host.Until(() => Shown("GameWorld/UserInfo/btn_bindling_phone"), 300), "user info offers binding again");
        }
    }

    /// <summary>
    /// The update (job 16) from the player's start: the config list names a client one small
    /// version ahead and the update file (a patch on the config server, with its md5 in row
    /// 100100033); accepting the offer downloads it, checks it and hands it to the install.
    /// </summary>
    public class AccountUpdateTests
    {
        [Fact]
        public void AcceptedUpdateIsDownloadedCheckedAndInstalled()
        {
            string data = UpdateData(false);
            using (Server.Program.Start(data))
            {
                Player.Host host = AcceptUpdate();
                Common.GAIncrementallyUpdateProxy update = (Common.GAIncrementallyUpdateProxy)GameFacade.Instance.RetrieveProxy(Common.GAIncrementallyUpdateProxy.NAME);
                Assert.True(host.Until(() => update.installing, 600), "update downloaded, checked and installed");
                Assert.Equal(-1, update.updateVersion);
                Assert.Equal(GAEntry.getConfigServer + "/update/game_1.patch", update.updateFile.url);
                string patch = Path.Combine(data, "update", "game_1.patch");
                Assert.Equal(File.ReadAllBytes(patch), File.ReadAllBytes(update.updateFile.filePath));
                Assert.Equal(FileHelper.GetMD5HashFromFile(patch), FileHelper.GetMD5HashFromFile(update.curInstallPath));
            }
        }

        /// <summary>
        /// A copy of data/ whose config list names a client one small version ahead; broken: the
        /// update file on the server no longer matches the md5 the list gives for it.
        /// </summary>
        internal static string UpdateData(bool broken)
        {
            string data = Path.Combine(Path.GetTempPath(), "account-data-" + Guid.NewGuid().ToString("N"));
            CopyFolder(Path.Combine(GameJob.RepoDir(), "data"), data);
            string list = Path.Combine(data, "config", "configlist");
            File.WriteAllLines(list, File.ReadAllLines(list).Select(line => line.StartsWith("100100000,") ? "100100000,1.0.2,-,1" : line).ToArray());
            if (broken)
                File.AppendAllText(Path.Combine(data, "update", "game_1.patch"), "broken");
            Server.Net.Log.Quiet = true;
            return data;
        }

        /// <summary>Starts the player and takes the update the version check offers.</summary>
        internal static Player.Host AcceptUpdate()
        {
            Player.Host host = new Player.Host(Path.Combine(Path.GetTempPath(), "account-tests-" + Guid.NewGuid().ToString("N")));
            Assert.True(host.Start());
            Assert.True(host.Until(() => GAAssetsManager.Instance.notifyUpdate, 600), "update offered");
            Assert.False(GAAssetsManager.Instance.forceUpdate);
            // The offer: close (go on with the old client) or update.
            Assert.True(host.Until(() => OfferShown(host), 300), "update box");
            host.Click("GameWorld/Alert/type0/btn_right");
            Assert.True(host.Until(() => !host.Find("GameWorld/Alert/type0").activeInHierarchy, 300), "update box closed");
            return host;
        }

        internal static bool OfferShown(Player.Host host)
        {
            GameObject go = host.Find("GameWorld/Alert/type0/btn_right");
            return go != null && go.activeInHierarchy && UICamera.IsClickable(go);
        }

        static void CopyFolder(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string f in Directory.GetFiles(from))
                File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
            foreach (string d in Directory.GetDirectories(from))
                CopyFolder(d, Path.Combine(to, Path.GetFileName(d)));
        }
    }

    /// <summary>
    /// An update file that does not match its md5 in the config list is refused by the merge's
    /// check: it is thrown away, nothing is installed and the update is offered again.
    /// </summary>
    public class AccountBrokenUpdateTests
    {
        [Fact]
        public void BrokenUpdateIsThrownAwayAndOfferedAgain()
        {
            using (Server.Program.Start(AccountUpdateTests.UpdateData(true)))
            {
                Player.Host host = AccountUpdateTests.AcceptUpdate();
                Common.GAIncrementallyUpdateProxy update = (Common.GAIncrementallyUpdateProxy)GameFacade.Instance.RetrieveProxy(Common.GAIncrementallyUpdateProxy.NAME);
                Assert.True(host.Until(() => PlayerPrefs.GetInt("Incrementally Update Merge Time", 0) == 1, 600), "merge tried");
                Assert.True(host.Until(() => AccountUpdateTests.OfferShown(host), 300), "update offered again");
                Assert.False(update.installing);
                Assert.False(File.Exists(update.updateFile.filePath));
            }
        }
    }
}
