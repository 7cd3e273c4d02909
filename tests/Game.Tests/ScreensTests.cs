using System;
using System.IO;
using PelleVex;
using RenvoVio.GameHall;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The lobby screens through the player's host, against the server stand-in in this process:
    /// after logging in, a task's time left counts down and its reward is taken (and refused the
    /// second time), a store purchase is refused as unpaid by the billing stand-in, and the
    /// player's name is changed (a one character name is refused). The game keeps its state in
    /// statics, so the jobs run in one game, one after the other.
    /// </summary>
    public class ScreensTests : GameJob
    {
        [Fact]
        public void TaskRewardTakenOnce_StorePurchaseRefusedUnpaid_NameChanged()
        {
            Lobby("screens01");
            Server.Hall.Account account = server.Accounts.FindByName("screens01");

            // Tasks: the finished one gives its beans; taking it again is refused.
            const string row = "GameWorld/Task/TaskPanel/Panel/SelectTaskScroll/Table/00";
            GameFacade.Instance.SendNotification("open task");
            Assert.True(host.Until(() => Shown(row + "/Submit"), 300), "task list");
            Assert.Equal("每日登录", host.Text(row + "/TaskName"));
            // Its time left (a day) counts down a minute each minute the page stays open.
            Assert.Equal("1天", host.Text(row + "/timer/text"));
            host.Paced = false;
            host.Frames(61 * Player.Host.FrameRate);
            host.Paced = true;
            Assert.Equal("23小时59分钟", host.Text(row + "/timer/text"));
            int money = account.Money;
            ClickWhenReady(row + "/Submit");
            Assert.True(host.Until(() => AlertText() == "领取成功，获得2000快乐豆", 300), "reward taken");
            Assert.Equal(money + 2000, account.Money);
            CloseAlert();
            Assert.True(host.Until(() => Shown(row + "/Submit"), 300), "task list again");
            ClickWhenReady(row + "/Submit");
            Assert.True(host.Until(() => AlertText() == "奖励已领取", 300), "second take refused");
            Assert.Equal(money + 2000, account.Money);
            CloseAlert();
            GameFacade.Instance.SendNotification(GATaskMediator.DESTROY);

            // Store: the 6 yuan offer is bought with the WeChat QR code; its order is made, but
            // the billing answers unpaid, so nothing is added.
            GameFacade.Instance.SendNotification("open store", -10);
            ClickWhenReady("GameWorld/Store/cz_netpage/panel/gird/0/btn_cz");
            Assert.Equal("￥6", host.Text("GameWorld/Store/cz_netpage/panel/gird/0/btn_cz/pricelable"));
            Assert.Equal("6万快乐豆", host.Text("GameWorld/Store/cz_netpage/panel/gird/0/doubox/doulable"));
            money = account.Money;
            ClickWhenReady("GameWorld/Store/cznetPanel/PayTypeview/table/0");
            ClickWhenReady("GameWorld/Store/smzf/wechatpay/btnok");
            Assert.True(host.Until(() => Shown("GameWorld/Alert/base"), 300), "unpaid order alert");
            Assert.Equal(money, account.Money);
            CloseAlert();
            ClickWhenReady("GameWorld/Store/btnExit");
            host.Frames(30);

            // Change name: one character is refused by the server, a new name is taken.
            ClickWhenReady("GameWorld/Lobby/bottomleft/bg_photo");
            ClickWhenReady("GameWorld/UserInfo/btn_changename");
            Assert.True(host.Until(() => Shown("GameWorld/ChangeName/btn_ok"), 300), "change name page");
            host.Type("GameWorld/ChangeName/input_name", "好");
            ClickWhenReady("GameWorld/ChangeName/btn_ok");
            Assert.True(host.Until(() => AlertText() == "昵称须为2到12个字符", 300), "short name refused");
            CloseAlert();
            Assert.Equal("screens01", account.Name);
            // The refusal's alert opens the change name page again.
            Assert.True(host.Until(() => Shown("GameWorld/ChangeName/input_name"), 300), "change name page again");
            host.Type("GameWorld/ChangeName/input_name", "新名字");
            ClickWhenReady("GameWorld/ChangeName/btn_ok");
            Assert.True(host.Until(() => account.Name == "新名字", 300), "name changed");
            CloseAlert("昵称修改成功", "center");
            // The lobby and user info show the new name at once.
            Assert.True(host.Until(() => host.Text("GameWorld/Lobby/bottomleft/Label_name") == "新名字", 300), "lobby shows the new name");
            Assert.True(host.Until(() => host.Text("GameWorld/UserInfo/Label_name") == "[490500]新名字", 300), "user info shows the new name");
        }
    }
}
