using System;
using PelleVex;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The mall and the money screens through the player's host, against the server stand-in in
    /// this process (the lobby and its helpers are ScreensTests'): one game, one job after the
    /// other.
    /// </summary>
    public class MallTests : IDisposable
    {
        readonly ScreensTests s = new ScreensTests();

        public void Dispose()
        {
            s.Dispose();
        }

        const string Mall = "Main/Mall/ItemMallPanel/";
        const string Tween = "Main/Alert/TweenBox/anchor/tween/Sprite/text";

        void Type(string path, string text)
        {
            Type(s, path, text);
        }

        internal static void Type(ScreensTests s, string path, string text)
        {
            Assert.True(s.host.Until(() => s.Shown(path) && UICamera.IsClickable(s.host.Find(path)), 300), path);
            s.host.Type(path, text);
        }

        /// <summary>Binds a phone on the binding page that a screen has opened.</summary>
        internal static void BindPhone(ScreensTests s, Server.Hall.Account account)
        {
            Type(s, "Main/BindingNum/Binding/Input", "13812345678");
            s.ClickWhenReady("Main/BindingNum/Binding/ButtonNext");
            Assert.True(s.host.Until(() => Server.AccountScreens.AccountState.Sent(account.Id) != null, 300), "code sent");
            Type(s, "Main/BindingNum/VerificationCode/Input", Server.AccountScreens.AccountState.Sent(account.Id).Code);
            s.ClickWhenReady("Main/BindingNum/VerificationCode/ButtonNext");
            Assert.True(s.host.Until(() => account.Phone == "13812345678", 300), "phone bound");
            s.CloseAlert();
        }

        [Fact]
        public void AddressSaved_ExchangeOrderMadeAndListed()
        {
            s.Lobby("mall01");
            Server.Hall.Account account = s.server.Accounts.FindByName("mall01");

            // The mall lists its goods; the first one's page shows its price and stock.
            GameFacade.Instance.SendNotification("open gift");
            s.ClickWhenReady(Mall + "MainPage/ItemScrollViewAnchor/ItemScrollView/UITable/0000");
            Assert.True(s.host.Until(() => s.Shown(Mall + "SecondPage/TopBorder/Name"), 300), "goods page");
            Assert.Equal("保温杯", s.host.Text(Mall + "SecondPage/TopBorder/Name"));
            Assert.Equal("20", s.host.Text(Mall + "SecondPage/TopBorder/exchange/Inventory"));

            // Exchanging needs a bound phone: the mall offers binding first.
            s.ClickWhenReady(Mall + "SecondPage/TopBorder/exchange/Normal/Submit");
            s.ClickWhenReady("Main/Alert/base/btn_right");
            BindPhone(s, account);

            // The exchange is allowed; with no address yet the mall asks for one.
            s.ClickWhenReady(Mall + "SecondPage/TopBorder/exchange/Normal/Submit");
            const string Address = Mall + "NewAddressPage/Information/";
            Type(Address + "NameInput", "张三");
            s.host.Type(Address + "ProvincesList", "河北");
            s.host.Type(Address + "CityList", "沧州市");
            s.host.Type(Address + "AreaList", "盐山县");
            s.host.Type(Address + "AddressInput", "幸福路1号");
            // An address without a phone number is refused by the page.
            s.ClickWhenReady(Mall + "NewAddressPage/Submit");
            Assert.True(s.host.Until(() => s.Shown(Tween) && s.host.Text(Tween) == "请输入11位手机号码", 300), "no phone refused");
            Assert.Empty(Server.Screens.ScreensState.Of(account).Addresses);
            Type(Address + "PhoneInput", "13912345678");
            s.ClickWhenReady(Mall + "NewAddressPage/Submit");
            Assert.True(s.host.Until(() => s.Shown(Mall + "OrderPage/Information/ConsigneeInfo/name"), 300), "order page");
            Assert.Equal("13912345678", Server.Screens.ScreensState.Of(account).Addresses[0][6]);
            Assert.Equal("河北沧州市盐山县幸福路1号", s.host.Text(Mall + "OrderPage/Information/ConsigneeInfo/address"));

            // The order takes the beans and one from stock; it heads the player's order list.
            int money = account.Money;
            s.ClickWhenReady(Mall + "OrderPage/Information/SettlementInfo/Submit");
            Assert.True(s.host.Until(() => s.Shown(Mall + "GenerateOrdersPage/Orders/ordernumber/text"), 300), "order made");
            Assert.Equal(money - 5000, account.Money);
            s.ClickWhenReady(Mall + "GenerateOrdersPage/TopBorder/BackOff");
            Assert.True(s.host.Until(() => s.Shown(Mall + "OrderListPage/ItemScrollView/UITable/00/name"), 300), "order list");
            Assert.Equal("保温杯", s.host.Text(Mall + "OrderListPage/ItemScrollView/UITable/00/name"));
        }
    }

    /// <summary>
    /// The backpack and the safe box it opens, in a game of their own, as MallTests runs.
    /// </summary>
    public class BackPackTests : IDisposable
    {
        readonly ScreensTests s = new ScreensTests();

        public void Dispose()
        {
            s.Dispose();
        }

        [Fact]
        public void BoxOpened_SafeBoxPasswordSet_BeansDepositedAndTakenOut()
        {
            s.Lobby("mall02");
            Server.Hall.Account account = s.server.Accounts.FindByName("mall02");

            // The backpack lists the two treasure boxes a new player holds; one is opened for beans.
            GameFacade.Instance.SendNotification("open bag");
            Assert.True(s.host.Until(() => s.Shown("Main/BackPack/BackPackPanel/BK3/num1/text"), 300), "backpack");
            Assert.Equal("宝箱", s.host.Text("Main/BackPack/BackPackPanel/BK3/name/text"));
            Assert.Equal("2", s.host.Text("Main/BackPack/BackPackPanel/BK3/num1/text"));
            int money = account.Money;
            s.ClickWhenReady("Main/BackPack/BackPackPanel/BK3/Use");
            s.ClickWhenReady("Main/BackPack/UseBoxPanel/group/0/button");
            s.ClickWhenReady("Main/Alert/base/btn_right");
            Assert.True(s.host.Until(() => s.AlertText() == "使用成功，获得5000快乐豆", 300), "box opened");
            Assert.Equal(money + 5000, account.Money);
            s.CloseAlert();
            // Opened again, the backpack holds one box.
            s.ClickWhenReady("Main/BackPack/BackPackPanel/CloseBtn");
            Assert.True(s.host.Until(() => !s.Shown("Main/BackPack"), 300), "backpack closed");
            GameFacade.Instance.SendNotification("open bag");
            Assert.True(s.host.Until(() => s.Shown("Main/BackPack/BackPackPanel/BK3/num1/text") && s.host.Text("Main/BackPack/BackPackPanel/BK3/num1/text") == "1", 300), "one box left");

            // The safe box keeps beans in lots of 100000 (the player has won some). It needs a
            // bound phone, then a password: an empty one is refused by the page.
            s.server.Accounts.AddMoney(account, 200000);
            s.ClickWhenReady("Main/BackPack/BackPackPanel/BK3/SafeBoxBtn");
            s.ClickWhenReady("Main/SafeBox/SafeBoxPanel/BindingPenl/BindingBtn");
            MallTests.BindPhone(s, account);
            s.ClickWhenReady("Main/BackPack/BackPackPanel/BK3/SafeBoxBtn");
            s.ClickWhenReady("Main/SafeBox/SafeBoxPanel/SelectPenl/S_DouBtn");
            const string Password = "Main/SafeBox/SafeBoxPanel/SetSecurityPanel/";
            s.ClickWhenReady(Password + "Determinebtn");
            Assert.True(s.host.Until(() => s.Shown(Password + "Error") && s.host.Text(Password + "Error/text") == "密码须为6到12位", 300), "empty password refused");
            MallTests.Type(s, Password + "SetSecurityPanelInput", "123456");
            s.ClickWhenReady(Password + "Determinebtn");
            s.ClickWhenReady("Main/SafeBox/SafeBoxPanel/SelectPenl/S_DouBtn");

            // One lot is put in, then taken out with the password.
            const string Box = "Main/SafeBox/SafeBoxPanel/ExtractStoragePenl/";
            s.ClickWhenReady(Box + "DepositPage/Addbtn");
            money = account.Money;
            s.ClickWhenReady(Box + "DepositPage/Depositbtn");
            Assert.True(s.host.Until(() => s.AlertText() == "成功存入100000快乐豆", 300), "deposited");
            Assert.Equal(money - 100000, account.Money);
            s.CloseAlert();
            s.ClickWhenReady("Main/BackPack/BackPackPanel/BK3/SafeBoxBtn");
            s.ClickWhenReady("Main/SafeBox/SafeBoxPanel/SelectPenl/S_DouBtn");
            s.ClickWhenReady(Box + "Table/Take");
            s.ClickWhenReady(Box + "TakePage/Addbtn");
            s.ClickWhenReady(Box + "TakePage/Takebtn");
            MallTests.Type(s, "Main/SafeBox/SafeBoxPanel/InputSecurityPanel/InputSecurityInput", "123456");
            s.ClickWhenReady("Main/SafeBox/SafeBoxPanel/InputSecurityPanel/Determinebtn");
            Assert.True(s.host.Until(() => s.AlertText() == "成功取出100000快乐豆", 300), "taken out");
            Assert.Equal(money, account.Money);
            s.CloseAlert();
            s.ClickWhenReady("Main/BackPack/BackPackPanel/CloseBtn");
        }
    }

    /// <summary>
    /// The month card, the VIP page, ... in a game of their own, as MallTests runs.
    /// </summary>
    public class MoneyTests : IDisposable
    {
        readonly ScreensTests s = new ScreensTests();

        public void Dispose()
        {
            s.Dispose();
        }

        [Fact]
        public void MonthCardRefusedUnpaid_VipRechargesInStore()
        {
            s.Lobby("mall03");
            Server.Hall.Account account = s.server.Accounts.FindByName("mall03");

            // The month card is on offer; buying it goes to the store's pay channels, and the
            // billing leaves the order unpaid: no card.
            GameFacade.Instance.SendNotification("openmonthcard");
            s.ClickWhenReady("Main/MonthCard/MonthcardCz/btnCz");
            s.ClickWhenReady("Main/Store/cznetPanel/PayTypeview/table/0");
            int money = account.Money;
            s.ClickWhenReady("Main/Store/smzf/wechatpay/btnok");
            Assert.True(s.host.Until(() => s.AlertText() == "订单尚未支付，请支付后再查询", 300), "unpaid order alert");
            Assert.Equal(money, account.Money);
            Assert.Equal(0, Server.Screens.ScreensState.Of(account).MonthCardDays);
            // Its button asks the billing again; the alert's exit leaves the order unpaid.
            s.ClickWhenReady("Main/Alert/base/btn_exit");
            s.ClickWhenReady("Main/Store/btnExit");

            // The VIP page's recharge leads to the store's offers.
            s.ClickWhenReady("Main/Lobby/bottomright/VIP");
            s.ClickWhenReady("Main/RANK/btn_chongzhi");
            Assert.True(s.host.Until(() => s.Shown("Main/Store/cz_netpage/panel/gird/0/btn_cz"), 300), "store from the VIP page");
        }
    }
}
