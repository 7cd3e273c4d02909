using System;
using PelleVex;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// A game of its own for each class of the money screens' tests, against the server stand-in
    /// in this process; the lobby and its helpers are ScreensTests'.
    /// </summary>
    public abstract class MoneyScreens : GameJob
    {
        /// <summary>Types into an input once it is shown and takes input.</summary>
        protected void Type(string path, string text)
        {
            Assert.True(host.Until(() => Shown(path) && UICamera.IsClickable(host.Find(path)), 300), path);
            host.Type(path, text);
        }

        /// <summary>Binds a phone on the binding page that a screen has opened.</summary>
        protected void BindPhone(Server.Hall.Account account)
        {
            Type("GameWorld/BindingNum/Binding/Input", "13812345678");
            ClickWhenReady("GameWorld/BindingNum/Binding/ButtonNext");
            Assert.True(host.Until(() => Server.AccountScreens.AccountState.Sent(account.Id) != null, 300), "code sent");
            Type("GameWorld/BindingNum/VerificationCode/Input", Server.AccountScreens.AccountState.Sent(account.Id).Code);
            ClickWhenReady("GameWorld/BindingNum/VerificationCode/ButtonNext");
            Assert.True(host.Until(() => account.Phone == "13812345678", 300), "phone bound");
            CloseAlert();
        }
    }

    /// <summary>
    /// The mall: goods, addresses saved, changed, picked and deleted, an exchange for beans and a
    /// prize taken as a free order.
    /// </summary>
    public class MallTests : MoneyScreens
    {
        const string Mall = "GameWorld/Mall/ItemMallPanel/";
        const string Tween = "GameWorld/Alert/TweenBox/anchor/tween/Sprite/text";
        const string Address = Mall + "NewAddressPage/Information/";

        /// <summary>Fills the new address page but for the phone.</summary>
        void NewAddress(string name, string street)
        {
            Type(Address + "NameInput", name);
            host.Type(Address + "ProvincesList", "河北");
            host.Type(Address + "CityList", "沧州市");
            host.Type(Address + "AreaList", "盐山县");
            host.Type(Address + "AddressInput", street);
        }

        [Fact]
        public void AddressesSavedChangedDeleted_ExchangeOrderMadeAndListed_PrizeOrderedFree()
        {
            Server.Hall.Account account = Lobby("mall01");

            // The mall lists its goods; the first one's page shows its price and stock.
            ClickWhenReady("GameWorld/Lobby/bottomleft/btn_gift");
            ClickWhenReady(Mall + "MainPage/ItemScrollViewAnchor/ItemScrollView/UITable/0000");
            Assert.True(host.Until(() => Shown(Mall + "SecondPage/TopBorder/Name"), 300), "goods page");
            Assert.Equal("保温杯", host.Text(Mall + "SecondPage/TopBorder/Name"));
            Assert.Equal("20", host.Text(Mall + "SecondPage/TopBorder/exchange/Inventory"));

            // Exchanging needs a bound phone: the mall offers binding first.
            ClickWhenReady(Mall + "SecondPage/TopBorder/exchange/Normal/Submit");
            ClickWhenReady("GameWorld/Alert/base/btn_right");
            BindPhone(account);

            // The exchange is allowed; with no address yet the mall asks for one.
            ClickWhenReady(Mall + "SecondPage/TopBorder/exchange/Normal/Submit");
            NewAddress("张三", "幸福路1号");
            // An address without a phone number is refused by the page.
            ClickWhenReady(Mall + "NewAddressPage/Submit");
            Assert.True(host.Until(() => Shown(Tween) && host.Text(Tween) == "请输入11位手机号码", 300), "no phone refused");
            Assert.Empty(Server.Screens.ScreensState.Of(account).Addresses);
            Type(Address + "PhoneInput", "13912345678");
            ClickWhenReady(Mall + "NewAddressPage/Submit");
            Assert.True(host.Until(() => Shown(Mall + "OrderPage/Information/ConsigneeInfo/name"), 300), "order page");
            Assert.Equal("13912345678", Server.Screens.ScreensState.Of(account).Addresses[0][6]);
            Assert.Equal("河北沧州市盐山县幸福路1号", host.Text(Mall + "OrderPage/Information/ConsigneeInfo/address"));
            // The address is changed from the order page's address list ...
            ClickWhenReady(Mall + "OrderPage/Information/ConsigneeInfo/NextBtn");
            ClickWhenReady(Mall + "ConsigneeInfoPage/AddressScrollView/UITable/0/modify");
            Type(Mall + "ModifyAddressPage/Information/AddressInput", "幸福路2号");
            ClickWhenReady(Mall + "ModifyAddressPage/SubmitNor");
            Assert.True(host.Until(() => Shown(Mall + "OrderPage") && host.Text(Mall + "OrderPage/Information/ConsigneeInfo/address") == "河北沧州市盐山县幸福路2号", 300), "address changed");
            Assert.Equal("幸福路2号", Server.Screens.ScreensState.Of(account).Addresses[0][4]);
            // Picked from the list, it is the order's address.
            ClickWhenReady(Mall + "OrderPage/Information/ConsigneeInfo/NextBtn");
            ClickWhenReady(Mall + "ConsigneeInfoPage/AddressScrollView/UITable/0");
            Assert.True(host.Until(() => Shown(Mall + "OrderPage/Information/SettlementInfo/Submit"), 300), "address picked");

            // A second address is added from the list, then deleted there.
            ClickWhenReady(Mall + "OrderPage/Information/ConsigneeInfo/NextBtn");
            ClickWhenReady(Mall + "ConsigneeInfoPage/NewAddress");
            NewAddress("李四", "幸福路3号");
            Type(Address + "PhoneInput", "13912345679");
            ClickWhenReady(Mall + "NewAddressPage/Submit");
            Assert.True(host.Until(() => Server.Screens.ScreensState.Of(account).Addresses.Count == 2, 300), "second address");
            ClickWhenReady(Mall + "OrderPage/Information/ConsigneeInfo/NextBtn");
            ClickWhenReady(Mall + "ConsigneeInfoPage/AddressScrollView/UITable/0/modify");
            ClickWhenReady(Mall + "ModifyAddressPage/Delete");
            ClickWhenReady("GameWorld/Alert/base/btn_center");
            Assert.True(host.Until(() => Server.Screens.ScreensState.Of(account).Addresses.Count == 1 && !Shown(Mall + "ConsigneeInfoPage/AddressScrollView/UITable/1"), 300), "address deleted");
            Assert.Equal("张三", Server.Screens.ScreensState.Of(account).Addresses[0][5]);
            ClickWhenReady(Mall + "ConsigneeInfoPage/AddressScrollView/UITable/0");

            // The order takes the beans and one from stock; it heads the player's order list.
            int money = account.Money;
            ClickWhenReady(Mall + "OrderPage/Information/SettlementInfo/Submit");
            Assert.True(host.Until(() => Shown(Mall + "GenerateOrdersPage/Orders/ordernumber/text"), 300), "order made");
            Assert.Equal(money - 5000, account.Money);
            ClickWhenReady(Mall + "GenerateOrdersPage/TopBorder/BackOff");
            Assert.True(host.Until(() => Shown(Mall + "OrderListPage/ItemScrollView/UITable/00/name"), 300), "order list");
            Assert.Equal("保温杯", host.Text(Mall + "OrderListPage/ItemScrollView/UITable/00/name"));
            // Picking the order shows its delivery: not sent yet.
            ClickWhenReady(Mall + "OrderListPage/ItemScrollView/UITable/00");
            Assert.True(host.Until(() => Shown(Mall + "OrderListPage/Logistics/note"), 300), "delivery");
            Assert.Equal("等待发货", host.Text(Mall + "OrderListPage/Logistics/note"));

            // The welcome prize is an umbrella: it goes to the saved address, free.
            ClickWhenReady(Mall + "OrderListPage/TopBorder/CloseBtn");
            GameFacade.Instance.SendNotification("opengetaward");
            Assert.True(host.Until(() => Shown("GameWorld/GetAward/AwardList/scrollview/gird/item0/title"), 300), "prizes");
            Assert.Equal("新手奖励：雨伞", host.Text("GameWorld/GetAward/AwardList/scrollview/gird/item0/title"));
            ClickWhenReady("GameWorld/GetAward/AwardList/scrollview/gird/item0/BtnGetAward");
            Assert.True(host.Until(() => Shown(Mall + "OrderPage/Information/CommodityInfo/commodityname") && host.Text(Mall + "OrderPage/Information/CommodityInfo/commodityname") == "雨伞", 300), "prize's order page");
            money = account.Money;
            ClickWhenReady(Mall + "OrderPage/Information/Get");
            Assert.True(host.Until(() => Shown(Mall + "GenerateOrdersPage/Orders/ordernumber/text"), 300), "prize's order made");
            ClickWhenReady(Mall + "GenerateOrdersPage/TopBorder/BackOff");
            Assert.True(host.Until(() => Shown(Mall + "OrderListPage/ItemScrollView/UITable/01/name"), 300), "two orders");
            Assert.Equal("雨伞", host.Text(Mall + "OrderListPage/ItemScrollView/UITable/00/name"));
            Assert.Equal("0螃蟹", host.Text(Mall + "OrderListPage/ItemScrollView/UITable/00/amount/text"));
            Assert.Equal(money, account.Money);
            Assert.Equal(0, account.LpTicket);
        }
    }

    /// <summary>
    /// The backpack and the safe box it opens.
    /// </summary>
    public class BackPackTests : MoneyScreens
    {
        [Fact]
        public void BoxOpened_SafeBoxPasswordSet_BeansDepositedAndTakenOut()
        {
            Server.Hall.Account account = Lobby("mall02");

            // The backpack lists the two treasure boxes a new player holds; one is opened for beans.
            ClickWhenReady("GameWorld/Lobby/bottomcenter/btn_bag");
            Assert.True(host.Until(() => Shown("GameWorld/BackPack/BackPackPanel/BK3/num1/text"), 300), "backpack");
            Assert.Equal("宝箱", host.Text("GameWorld/BackPack/BackPackPanel/BK3/name/text"));
            Assert.Equal("2", host.Text("GameWorld/BackPack/BackPackPanel/BK3/num1/text"));
            int money = account.Money;
            ClickWhenReady("GameWorld/BackPack/BackPackPanel/BK3/Use");
            ClickWhenReady("GameWorld/BackPack/UseBoxPanel/group/0/button");
            ClickWhenReady("GameWorld/Alert/base/btn_right");
            Assert.True(host.Until(() => AlertText() == "使用成功，获得8万快乐豆", 300), "box opened");
            Assert.Equal(money + 80000, account.Money);
            CloseAlert();
            // Opened again, the backpack holds one box.
            ClickWhenReady("GameWorld/BackPack/BackPackPanel/CloseBtn");
            Assert.True(host.Until(() => !Shown("GameWorld/BackPack"), 300), "backpack closed");
            ClickWhenReady("GameWorld/Lobby/bottomcenter/btn_bag");
            Assert.True(host.Until(() => Shown("GameWorld/BackPack/BackPackPanel/BK3/num1/text") && host.Text("GameWorld/BackPack/BackPackPanel/BK3/num1/text") == "1", 300), "one box left");

            // The safe box keeps beans in lots of 100000 (the box made one). It needs a bound
            // phone, then a password: an empty one is refused by the page.
            ClickWhenReady("GameWorld/BackPack/BackPackPanel/BK3/SafeBoxBtn");
            ClickWhenReady("GameWorld/SafeBox/SafeBoxPanel/BindingPenl/BindingBtn");
            BindPhone(account);
            // With the phone bound, the safe box comes back at its select panel.
            Assert.True(host.Until(() => Shown("GameWorld/SafeBox/SafeBoxPanel/SelectPenl/S_DouBtn"), 300), "safe box back after the bind");
            ClickWhenReady("GameWorld/BackPack/BackPackPanel/BK3/SafeBoxBtn");
            ClickWhenReady("GameWorld/SafeBox/SafeBoxPanel/SelectPenl/S_DouBtn");
            const string Password = "GameWorld/SafeBox/SafeBoxPanel/SetSecurityPanel/";
            ClickWhenReady(Password + "Determinebtn");
            Assert.True(host.Until(() => Shown(Password + "Error") && host.Text(Password + "Error/text") == "密码须为6到12位", 300), "empty password refused");
            Type(Password + "SetSecurityPanelInput", "123456");
            ClickWhenReady(Password + "Determinebtn");
            ClickWhenReady("GameWorld/SafeBox/SafeBoxPanel/SelectPenl/S_DouBtn");

            // One lot is put in, then taken out with the password.
            const string Box = "GameWorld/SafeBox/SafeBoxPanel/ExtractStoragePenl/";
            ClickWhenReady(Box + "DepositPage/Addbtn");
            money = account.Money;
            ClickWhenReady(Box + "DepositPage/Depositbtn");
            Assert.True(host.Until(() => AlertText() == "成功存入100000快乐豆", 300), "deposited");
            Assert.Equal(money - 100000, account.Money);
            Assert.True(host.Until(() => host.Text("GameWorld/Lobby/bottomleft/Label_gold") == (money - 100000).ToString(), 300), "lobby gold after the deposit");
            CloseAlert();
            ClickWhenReady("GameWorld/BackPack/BackPackPanel/BK3/SafeBoxBtn");
            ClickWhenReady("GameWorld/SafeBox/SafeBoxPanel/SelectPenl/S_DouBtn");
            ClickWhenReady(Box + "Table/Take");
            ClickWhenReady(Box + "TakePage/Addbtn");
            ClickWhenReady(Box + "TakePage/Takebtn");
            Type("GameWorld/SafeBox/SafeBoxPanel/InputSecurityPanel/InputSecurityInput", "123456");
            ClickWhenReady("GameWorld/SafeBox/SafeBoxPanel/InputSecurityPanel/Determinebtn");
            Assert.True(host.Until(() => AlertText() == "成功取出100000快乐豆", 300), "taken out");
            Assert.Equal(money, account.Money);
            Assert.True(host.Until(() => host.Text("GameWorld/Lobby/bottomleft/Label_gold") == money.ToString(), 300), "lobby gold after taking out");
            CloseAlert();
            ClickWhenReady("GameWorld/BackPack/BackPackPanel/CloseBtn");
        }
    }

    /// <summary>
    /// Purchases (the package gift, the month card, the VIP page's recharge) left unpaid by the
    /// billing, and match tickets.
    /// </summary>
    public class MoneyTests : MoneyScreens
    {
        /// <summary>
        /// Pays the chosen store offer with the WeChat QR code: the billing leaves it unpaid and
        /// nothing is added; the alert's exit (its button asks again) and the store's close it.
        /// </summary>
        void Unpaid(Server.Hall.Account account)
        {
            ClickWhenReady("GameWorld/Store/cznetPanel/PayTypeview/table/0");
            int money = account.Money;
            ClickWhenReady("GameWorld/Store/smzf/wechatpay/btnok");
            Assert.True(host.Until(() => AlertText() == "订单尚未支付，请支付后再查询", 300), "unpaid order alert");
            Assert.Equal(money, account.Money);
            ClickWhenReady("GameWorld/Alert/base/btn_exit");
            ClickWhenReady("GameWorld/Store/btnExit");
        }

        [Fact]
        public void PackageGiftAndMonthCardRefusedUnpaid_VipRechargesInStore_TicketSignsUpForItsMatch()
        {
            Server.Hall.Account account = Lobby("mall03");

            // The lobby's package gift offers the first recharge; its order is left unpaid.
            ClickWhenReady("GameWorld/PackageGift/topleft/btn_package_gift");
            ClickWhenReady("GameWorld/Alert/RechargeFavourable/btn_recharge");
            ClickWhenReady("GameWorld/ChoosePayType/UseBoxPanel/group/0/button");
            ClickWhenReady("GameWorld/Store/cz_netpage/panel/gird/0/btn_cz");
            Unpaid(account);
            Assert.True(host.Until(() => Shown("GameWorld/PackageGift/topleft/btn_package_gift"), 300), "still on offer");

            // The month card is on offer; buying it goes to the store's pay channels, and the
            // billing leaves the order unpaid: no card.
            ClickWhenReady("GameWorld/Lobby/bottomright/month_card");
            ClickWhenReady("GameWorld/MonthCard/MonthcardCz/btnCz");
            Unpaid(account);
            Assert.Equal(0, Server.Screens.ScreensState.Of(account).MonthCardDays);

            // The VIP page lists the levels; its recharge leads to the store's offers.
            ClickWhenReady("GameWorld/Lobby/bottomright/VIP");
            Assert.True(host.Until(() => Shown("GameWorld/RANK/ScrollView/Grid/vip6/Label"), 300), "VIP levels");
            Assert.Equal("VIP1：累计充值100元", host.Text("GameWorld/RANK/ScrollView/Grid/vip0/Label"));
            ClickWhenReady("GameWorld/RANK/btn_chongzhi");
            Assert.True(host.Until(() => Shown("GameWorld/Store/cz_netpage/panel/gird/0/btn_cz"), 300), "store from the VIP page");
            ClickWhenReady("GameWorld/Store/btnExit");

            // Tickets: the player holds one to each ticket match, with its own code; with YanShan
            // mahjong chosen in the lobby (as MatchTests chooses it), its ticket leads to its
            // championship room.
            RenvoVio.GameHall.XDataMessage.InitGameID("ysmj");
            RenvoVio.BaseCom.GameRoomList.InitRoomList(string.Empty, "ysmj");
            GameFacade.Instance.SendNotification("open ticket");
            const string Ticket = "GameWorld/TicketsView/TicketsPanel/SelectRoomScroll/Grid/Item00/";
            Assert.True(host.Until(() => Shown(Ticket + "GameName"), 300), "tickets");
            Assert.Equal("盐山麻将门票赛", host.Text(Ticket + "GameName"));
            Assert.Equal("门票码T" + (account.Id % 100000).ToString("D5"), host.Text(Ticket + "RaceConditions/text"));
            ClickWhenReady(Ticket + "Submit");
            const string Match = "GameWorld/TopPriceMatchSignUp/";
            Assert.True(host.Until(() => Shown(Match + "signUpList/list/panel/table/element2/lb_title"), 300), "championship room");
            Assert.Equal("盐山麻将门票赛", host.Text(Match + "signUpList/list/panel/table/element2/lb_title"));
            // The ticket's code signs the player up.
            ClickWhenReady(Match + "signUpList/list/panel/table/element2/BtnDetails");
            ClickWhenReady(Match + "signUp/right/BtnSignUp");
            Type(Match + "InputMatchTickets/Input", "T" + (account.Id % 100000).ToString("D5"));
            ClickWhenReady(Match + "InputMatchTickets/BtnSubmit");
            Assert.True(host.Until(() => RenvoVio.GameHall.XDataMessage.m_GameClient.curMatchRoom.GetMatchObj(3).bm_user_count == 1, 300), "signed up with the ticket");
        }
    }
}
