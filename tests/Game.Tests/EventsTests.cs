using System;
using PelleVex;
using CalneLor;
using Server.Screens;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The friend page: its share and more buttons open the lobby's share page and menu; its agent
    /// code button opens the agent code page, where a code of the wrong length is refused by the
    /// page, an unknown code by the server; the stand-in's agent's code is bound once and gives its beans.
    /// </summary>
    public class EventsAgentCodeTests : GameJob
    {
        [Fact]
        public void FriendPageSharesAndShowsMenu_AgentCodeBoundOnce_WrongCodesRefused()
        {
            Server.Hall.Account player = Register("player01");
            Lobby(player);

            const string menu = "GameWorld/Lobby/center/Panel/menu/";
            const string friend = "GameWorld/RoomType/RoomPanel/FriendPage/";
            ClickWhenReady(menu + "close");
            ClickWhenReady("GameWorld/RoomType/RoomPanel/Friend");
            ClickWhenReady(friend + "btn_share");
            Assert.True(host.Until(() => Shown("GameWorld/Lobby/sharepage/Panel/windows_menu/QR_code"), 300), "share page");
            ClickWhenReady("GameWorld/Lobby/sharepage/Panel/windows_menu/share_close");
            Assert.False(Shown(menu + "btn_user"));
            ClickWhenReady(friend + "MoreBtn");
            Assert.True(host.Until(() => Shown(menu + "btn_user"), 300), "menu panel");
            ClickWhenReady(menu + "close");

            const string page = "GameWorld/AgentCode/BindCode/Binding_Code/";
            ClickWhenReady(friend + "BottomRight/Btn_AgentCode/Sprite");
            TypeWhenReady(page + "Input", "12");
            ClickWhenReady(page + "Btn_Bind");
            Assert.True(host.Until(() => host.Text(page + "tip") == "请输入正确的4位邀请码", 100), "short code refused");

            TypeWhenReady(page + "Input", "9999");
            ClickWhenReady(page + "Btn_Bind");
            CloseAlert("确定绑定邀请码9999吗？", "right");
            CloseAlert("邀请码不存在", "center");
            Assert.Null(EventsState.Of(player).BoundCode);

            int money = player.Money;
            TypeWhenReady(page + "Input", "8888");
            ClickWhenReady(page + "Btn_Bind");
            CloseAlert("确定绑定邀请码8888吗？", "right");
            CloseAlert("绑定成功，获得2000快乐豆", "center");
            Assert.Equal("8888", EventsState.Of(player).BoundCode);
            Assert.Equal(money + 2000, player.Money);
        }
    }

    /// <summary>
    /// User recall: a player back after a while is asked at login who recalled him; an unknown
    /// name is refused, the recaller's name binds both and gives the beans; then his own recall
    /// page shows his recall link.
    /// </summary>
    public class EventsRecallTests : GameJob
    {
        [Fact]
        public void ReturningPlayerNamesRecaller_UnknownNameRefused_RecallPageOpens()
        {
            Server.Hall.Account recaller = Register("recaller01");
            Server.Hall.Account player = Register("oldfriend01");
            EventsState.Of(player).Away = true;
            Lobby(player);

            const string panel = "GameWorld/Alert/OldUserBack/";
            Assert.True(host.Until(() => Shown(panel + "Button_submit"), 600), "returning player asked who recalled him");
            TypeWhenReady(panel + "Input", "nobody01");
            ClickWhenReady(panel + "Button_submit");
            CloseAlert("确定nobody01是您的召回人吗？", "right");
            CloseAlert("该用户不存在", "center");
            Assert.Equal(0, EventsState.Of(player).RecalledBy);

            int money = player.Money;
            TypeWhenReady(panel + "Input", recaller.Name);
            ClickWhenReady(panel + "Button_submit");
            CloseAlert("确定recaller01是您的召回人吗？", "right");
            Assert.True(host.Until(() => player.Money == money + 2000, 300), "recall award");
            Assert.Equal(recaller.Id, EventsState.Of(player).RecalledBy);
            Assert.Equal("oldfriend01", EventsState.Of(recaller).Recalled[0][0]);
            Assert.True(host.Until(() => !Shown(panel + "Button_submit"), 300), "panel closed");

            GameFacade.Instance.SendNotification("userrecall");
            const string link = "GameWorld/UserRecall/Award_windows/RecallMethod/left/Input/Label";
            Assert.True(host.Until(() => Shown(link), 300), "recall page");
            Assert.Contains("userid=" + player.Id, host.Text(link));
        }
    }

    /// <summary>
    /// Friend clubs: the page lists the club of the agent whose code the player bound; leaving it
    /// (after saying so) empties the list, which the page shows as none.
    /// </summary>
    public class EventsFriendClubTests : GameJob
    {
        [Fact]
        public void ClubListed_LeftAfterConfirm_EmptyListShown()
        {
            Server.Hall.Account agent = Register("clubagent01");
            string code = EventsState.MakeAgent(server.Accounts, agent);
            Server.Hall.Account player = Register("clubmember01");
            EventsState.Of(player).Clubs.Add(code);
            Lobby(player);

            const string page = "GameWorld/FriendClub/root/";
            GameFacade.Instance.SendNotification("openfriendclub");
            string row = page + "view/Scroll View/grid/" + code;
            Assert.True(host.Until(() => Shown(row + "/buttons/btnExitClub"), 300), "club listed");
            Assert.Equal("clubagent01", host.Text(row + "/agent/name"));
            Assert.Equal("clubagent01的圈子", host.Text(row + "/clubinfo/Label"));
            Assert.False(Shown(page + "view/nodataTips"));

            // Saying no keeps the club; saying yes leaves it.
            ClickWhenReady(row + "/buttons/btnExitClub");
            CloseAlert("确定退出圈子" + code + "吗？", "left");
            Assert.Single(EventsState.Of(player).Clubs);
            ClickWhenReady(row + "/buttons/btnExitClub");
            CloseAlert("确定退出圈子" + code + "吗？", "right");
            Assert.True(host.Until(() => Shown(page + "view/nodataTips"), 300), "no clubs shown");
            Assert.Equal("您还没有加入圈子", host.Text(page + "view/nodataTips"));
            Assert.Empty(EventsState.Of(player).Clubs);
            // Joining another: the page's join button says how, and its button shows the player's card.
            ClickWhenReady(page + "buttons/btnjoinClub");
            Assert.True(host.Until(() => AlertText() != null && host.Text("GameWorld/Alert/base/Label_title") == "加入圈子", 300), "join alert");
            CloseAlert("将您的名片发给圈子的代理，代理添加后即可加入圈子", "center");
            Assert.True(host.Until(() => Shown("GameWorld/AgentCode/Card_Share/Btn_ShareCard"), 300), "player's card");
        }
    }

    /// <summary>
    /// The share gift: its award is refused until friends opened the shared link often enough
    /// (each opening counted by the server), then given once.
    /// </summary>
    public class EventsShareTests : GameJob
    {
        [Fact]
        public void ShareAwardRefusedUntilLinkOpened_ThenGiven()
        {
            Server.Hall.Account player = Register("sharer01");
            Lobby(player);

            // What the friend page's share gift button does (the game keeps that button hidden).
            const string panel = "GameWorld/Alert/ShareGetAward/";
            GAAlertProxy._isShareGiftInitVar = true;
            GameFacade.Instance.SendNotification("show share get award");
            Assert.True(host.Until(() => Shown(panel + "BtnGetAward"), 300), "share gift panel");
            Assert.Equal("0/3", host.Text(panel + "Lab_Completion"));
            Assert.Equal("5000快乐豆", host.Text(panel + "Lab_price"));
            int money = player.Money;
            ClickWhenReady(panel + "BtnGetAward");
            CloseAlert("还需3位好友打开您分享的链接", "center");
            Assert.Equal(money, player.Money);

            // Three friends open the link the share gives out.
            string link = RenvoVio.BaseCom.ShareGift.wxshare_url + player.Id + "&sid=" + RenvoVio.BaseCom.ShareGift.cur_share_id + "&comefrom_type=1";
            using (System.Net.WebClient web = new System.Net.WebClient())
                for (int i = 0; i < 3; i++)
                    web.DownloadString(link);

            GAAlertProxy._isShareGiftInitVar = true;
            GameFacade.Instance.SendNotification("show share get award");
            Assert.True(host.Until(() => Shown(panel + "BtnGetAward") && host.Text(panel + "Lab_Completion") == "3/3", 300), "three views");
            ClickWhenReady(panel + "BtnGetAward");
            Assert.True(host.Until(() => player.Money == money + 5000, 300), "share award");
            Assert.True(EventsState.Of(player).ShareTaken);
        }
    }

    /// <summary>
    /// The lucky card: a waiting draw is offered once, at login; its page shows the prize the
    /// server drew and gave.
    /// </summary>
    public class EventsLuckyCardTests : GameJob
    {
        [Fact]
        public void LuckyCardOfferedOnceWithTheDrawnPrize()
        {
            Server.Hall.Account player = Register("lucky01");
            EventsState.Of(player).LuckCardWaiting = true;
            int money = player.Money;
            Lobby(player);

            const string view = "GameWorld/LuckyCard/";
            Assert.True(host.Until(() => Shown(view + "cardRoot/card9/card9"), 300), "lucky card page");
            Assert.Equal(-1, RenvoVio.BaseCom.LuckCard.cur_card_id);
            Assert.False(EventsState.Of(player).LuckCardWaiting);
            int prize = player.Money - money;
            Assert.Contains(prize, new[] { 0, 500, 800, 1000, 2000, 3000, 5000, 10000, 20000 });
            Assert.Equal(prize + "快乐豆", host.Text(view + "alertResultRoot/jiangpin/iconbk/item/kuailedou/Label"));
        }
    }

    /// <summary>
    /// Challenge tasks at a YanShan table: after a hand one is offered; a level whose beans the
    /// player lacks is refused, a level he can pay starts for its beans.
    /// </summary>
    public class EventsChallengeTaskTests : MahjongTable
    {
        [Fact]
        public void ChallengeOfferedAtNextReady_TooDearRefused_StartedForItsBeans()
        {
            GAMahjongGameProxy mj = EnterTable("challenger01", "ysmj", "1001");
            Server.Hall.Account player = server.Accounts.FindByName("challenger01");
            PlayHand(mj);

            // the offer comes when the player sits down again
            Assert.False(Shown("GameWorld/ChallengeTask/Challengebegin/buttons/btnStart"));
            GameFacade.Instance.SendNotification(GASettlementMediator.CONTINUECURRENTGAME);
            const string begin = "GameWorld/ChallengeTask/Challengebegin/";
            Assert.True(host.Until(() => Shown(begin + "buttons/btnStart"), 600), "challenge offered");
            Assert.Equal("挑战任务：连赢3局", host.Text(begin + "Task/Task"));
            ChallengeTasks.Task task = ChallengeTasks.Of(player);
            Assert.Equal(0, task.State);

            // the dearest level costs more beans than the player has above the room's minimum (0 here)
            ClickWhenReady(begin + "TaskInfo/Task3/Toggle");
            ClickWhenReady(begin + "buttons/btnStart");
            Assert.True(host.Until(() => AlertText() == "挑战需要5万快乐豆", 300), "too dear");
            ClickWhenReady("GameWorld/Alert/base/btn_exit");
            Assert.Equal(0, task.State);

            int money = player.Money;
            ClickWhenReady(begin + "TaskInfo/Task1/Toggle");
            ClickWhenReady(begin + "buttons/btnStart");
            Assert.True(host.Until(() => task.State == 1, 300), "task started");
            Assert.Equal(0, task.Selected);
            Assert.Equal(money - 1000, player.Money);
            Assert.True(host.Until(() => !Shown(begin + "buttons/btnStart"), 300), "offer closed");
        }
    }

    /// <summary>
    /// The lucky box at a YanShan table of two: the hand fills it, and the full box is drawn for
    /// its beans; the game's box shows the prize the server drew and gave.
    /// </summary>
    public class EventsLuckBoxTests : MahjongTable
    {
        public EventsLuckBoxTests()
        {
            // the table deals the same hands each run: its first ends drawn, whose settlement runs to its end
            // (next) and opens the box; a win's settlement steps on its clips' events, which are art
            Server.Tables.Table.Seed = 2;
        }

        [Fact]
        public void FullBoxDrawnForItsBeans_PrizeShown()
        {
            GAMahjongGameProxy mj = EnterTable("luckbox01", "ysmj", "1011");
            PlayHand(mj);
            Assert.Equal(-1, mj.CurInfo.WinSite);
            // the hand's start sent the box drawn but not yet full; its end (after the settlement) the full box
            RenvoVio.BaseCom.LuckWheel box = null;
            Assert.True(host.Until(() => (box = RenvoVio.BaseCom.GameClient.GetLuckWheel()) != null && box.cur_value == LuckBoxes.Games, 300), "box drawn");
            Assert.Contains(box.final_award, LuckBoxes.Prizes);
            string count = "panelend/chest/chest_ui/Reward/count";
            Assert.True(host.Until(() => host.Find(count) != null && host.Text(count) == "x" + box.final_award.ToString(box.final_award >= 1000 ? "0,000" : "0"), 900), "prize shown");
        }
    }
}
