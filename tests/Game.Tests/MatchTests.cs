using System;
using System.IO;
using System.Linq;
using PelleVex;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The matches job through the player's host against the server stand-in: the lobby's
    /// championship room opens the top price match list; the client's own sign-up checks refuse
    /// a short ticket code and a sign-up before its window, the hall's money check shows as the
    /// game's alert; a match is signed up for, withdrawn from and signed up for again, it starts,
    /// the player is let into its room, a mahjong hand of the match is dealt and played to its
    /// settlement, the ranking shows, the next hand follows the settlement's continue, after the
    /// match's last hand the final ranking shows with the award, and the player leaves the match
    /// at its table; a second match signed up for again from the list is started while the player is in the lobby
    /// and dealt. The game keeps its state in statics, so all of it runs in one game.
    /// </summary>
    public class MatchTests : GameJob
    {
        const string Top = "GameWorld/TopPriceMatchSignUp";

        /// <summary>Logs in and opens the championship room of YanShan mahjong as the lobby's room kind 4 does.</summary>
        void OpenMatchList(string name)
        {
            Lobby(name, "赛手");
            // the game chosen in the lobby (as the room view's game selection does)
            XDataMessage.InitGameID("ysmj");
            GameRoomList.InitRoomList(string.Empty, "ysmj");
            GARoomMediator rooms = GameFacade.Instance.RetrieveMediator("RoomMediator") as GARoomMediator;
            rooms.ViewComponent.Func_EnterRoom("4", "4");
            bool list = host.Until(() => Row("盐山麻将免费赛") != null, 900);
            Assert.True(list, "match list\n" + host.Show());
        }

        /// <summary>The list row whose title is title (its path), or null.</summary>
        string Row(string title)
        {
            return Player.Host.ActiveObjects().Select(Player.Host.PathOf)
                .Where(p => p.StartsWith(Top + "/signUpList/") && p.EndsWith("/lb_title") && host.Text(p) == title)
                .Select(p => p.Substring(0, p.Length - "/lb_title".Length)).FirstOrDefault();
        }

        void OpenSignUp(string title)
        {
            ClickWhenReady(Row(title) + "/BtnDetails");
            Assert.True(host.Until(() => Shown(Top + "/signUp/right/BtnSignUp"), 300), "sign-up page\n" + host.Show());
            Assert.Equal(title, host.Text(Top + "/signUp/background_head/title"));
        }

        void BackToList()
        {
            host.Frames(20);
            ClickWhenReady(Top + "/signUp/background_head/leftTop/Btnback");
            Assert.True(host.Until(() => Shown(Top + "/signUpList") && Row("盐山麻将免费赛") != null, 300), "back to the list\n" + host.Show());
        }

        [Fact]
        public void ChampionshipSignUpWithdrawStartHandRankingAndExit()
        {
            OpenMatchList("match01");
            TicketCodeOfWrongLengthIsRefused();
            BackToList();
            SignUpBeforeItsWindowOpensIsRefused();
            ClickWhenReady("GameWorld/Alert/base/btn_center");
            BackToList();
            SignUpShortOfMoneyShowsTheShortfall();
            ClickWhenReady("GameWorld/Alert/base/btn_center");
            BackToList();

            // the free match starts within the countdown's threshold: its row counts down
            string row = Row("盐山麻将免费赛");
            Assert.Matches(@"\d", host.Text(row + "/time"));

            OpenSignUp("盐山麻将免费赛");
            Assert.Equal("报名", host.Text(Top + "/signUp/right/BtnSignUp/Label"));
            // its rules from the support server
            ClickWhenReady(Top + "/signUp/background_head/leftTop/BtnDescription");
            Assert.True(host.Until(() => Shown(Top + "/Details/Lb_message"), 300), "description\n" + host.Show());
            Assert.StartsWith("盐山麻将免费赛：免费报名", host.Text(Top + "/Details/Lb_message"));
            ClickWhenReady(Top + "/Details/BtnClose");
            host.Frames(20);
            ClickWhenReady(Top + "/signUp/right/BtnSignUp");
            Assert.True(host.Until(() => (AlertText() ?? string.Empty).StartsWith("报名成功"), 300), "signed up\n" + host.Show());
            Assert.Equal("退赛", host.Text(Top + "/signUp/right/BtnSignUp/Label"));
            MatchRoom room = XDataMessage.m_GameClient.curMatchRoom;
            Assert.Equal(1, room.GetCurChampMatchObj().bm_state);
            // the page's count follows the hall's list (its match object is updated in place)
            Assert.True(host.Until(() => host.Text(Top + "/signUp/right/SignUpCount/Label_count") == "[3a9a2c]1[-]", 300), "sign-up count");

            // withdraw (the confirm alert's right button), then sign up again
            ClickWhenReady("GameWorld/Alert/base/btn_center");
            host.Frames(20);
            ClickWhenReady(Top + "/signUp/right/BtnSignUp");
            ClickWhenReady("GameWorld/Alert/type0/btn_right");
            Assert.True(host.Until(() => host.Text(Top + "/signUp/right/BtnSignUp/Label") == "报名", 300), "withdrawn\n" + host.Show());
            Assert.Equal(0, room.GetMatchObj(1).bm_state);
            ClickWhenReady("GameWorld/Alert/base/btn_center");
            host.Frames(20);
            ClickWhenReady(Top + "/signUp/right/BtnSignUp");
            Assert.True(host.Until(() => room.GetMatchObj(1).bm_state == 1, 300), "signed up again");

            // the match starts: the player is let into its room, and the ranking shows the stage
            Server.Matches.MatchCommands.StartIn(server.Hall, 1, 1);
            Common.GAGameProxy game = GameFacade.Instance.RetrieveProxy("GameProxy") as Common.GAGameProxy;
            Assert.True(host.Until(() => game.MatchID == 1, 600), "match login\n" + host.Show());
            Assert.Equal(ChampMatch_State.Complete_Game1, room.GetMatchObj(1).match_state);
            CalneLor.GAMahjongGameProxy mj = null;
            Assert.True(host.Until(() => (mj = GameFacade.Instance.RetrieveProxy(CalneLor.GAMahjongGameProxy.NAME) as CalneLor.GAMahjongGameProxy) != null
                && mj.GetHandCardCount >= 13, 900), "deal\n" + host.Show());
            // the table plays for the player; the hand goes round to its settlement (a drawn game's is its liu-ju panel)
            RenvoVio.BaseCom.TableWin.SetUiAutoPlay(true);
            Assert.True(host.Until(() => mj.IsGameFinish, 4500), "hand over");
            Assert.True(mj.Discards.Count >= 4, "went round");
            Assert.True(host.Until(() => Shown("GameWorld/Desk/0/settlement/Panel_fan") || Shown("GameWorld/Desk/0/settlement/Panel_fen")
                || Shown("GameWorld/Desk/0/settlement/Panel_liu"), 300), "settlement\n" + host.Show());
            // the menu's ranking button opens it while it is held down, and closes it on release
            const string rankButton = "GameWorld/Desk/0/gamemenu/Panel_menu/btn_rank";
            Assert.True(host.Until(() => Shown(rankButton), 300), "ranking button\n" + host.Show());
            host.Press(rankButton);
            Assert.True(host.Until(() => Player.Host.ActiveObjects().Any(g => Player.Host.PathOf(g).EndsWith("MyRanking/myScore/scoreinfo/number")), 300), "ranking\n" + host.Show());
            string rank = Player.Host.ActiveObjects().Select(Player.Host.PathOf).First(p => p.EndsWith("MyRanking/myScore/scoreinfo/number"));
            Assert.Equal("1", host.Text(rank));
            Assert.StartsWith("前1名晋级", host.Text(rank.Replace("myScore/scoreinfo/number", "Promotion")));

            // the match goes on: the hall sends the ranking after the hand, the settlement's
            // continue sits the player down for the next hand, and after the match's last hand the
            // final ranking shows with the award
            host.Release(rankButton);
            Assert.DoesNotContain(Player.Host.ActiveObjects(), g => Player.Host.PathOf(g).EndsWith("MyRanking/myScore/scoreinfo/number"));
            Assert.True(host.Until(() => room.GetMatchObj(1).match_state == ChampMatch_State.Complete_Game2, 300), "ranked after the hand");
            Assert.True(DrawnHandPlayedOut(), "drawn hand played out");
            GameFacade.Instance.SendNotification(CalneLor.GASettlementMediator.CONTINUECURRENTGAME);
            Assert.True(host.Until(() => mj.Discards.Count == 0 && mj.GetHandCardCount >= 13, 1800), "second hand\n" + host.Show());
            Assert.True(host.Until(() => room.GetMatchObj(1).match_state == ChampMatch_State.Finish, 4500), "match over");
            Assert.True(host.Until(() => Shown("GameWorld/Desk/0/settlement/Panel_fan") || Shown("GameWorld/Desk/0/settlement/Panel_fen")
                || Shown("GameWorld/Desk/0/settlement/Panel_liu"), 300), "last settlement");
            Assert.True(DrawnHandPlayedOut(), "last drawn hand played out");
            GameFacade.Instance.SendNotification(CalneLor.GASettlementMediator.CONTINUECURRENTGAME);
            Assert.True(host.Until(() => Shown("GameWorld/ChampinShipUI/settlement/Label"), 300), "final ranking\n" + host.Show("GameWorld/ChampinShipUI"));
            Assert.Equal("盐山麻将免费赛 1 5000金币", host.Text("GameWorld/ChampinShipUI/settlement/Label"));

            // withdraw from the match at its table (what its 退赛 button sends): back to the
            // lobby, out of the match
            GameFacade.Instance.SendNotification("ChampinShipRankingMediatorcloseranking");
            GameFacade.Instance.SendNotification("exit match wait");
            // the table's back-to-lobby has begun (the match cleared); the hall took the player out
            Assert.True(host.Until(() => game.MatchID == -1, 900), "back to the lobby\n" + host.Show());
            host.Frames(30);
            XDataMessage.m_GameClient.curMatchRoom.UpdateChampMatchList();
            Assert.True(host.Until(() => XDataMessage.m_GameClient.curMatchRoom.GetMatchObj(1).bm_user_count == 0, 300), "out of the match");

            // a second match in the session: the list opens again from the lobby, the player signs up for the money
            // match and goes back to the lobby; its start's alert there lets him in, and its hand is dealt
            server.Accounts.AddMoney(server.Accounts.FindByName("match01"), 50000);
            Server.Matches.MatchCommands.StartIn(server.Hall, 2, 120);
            Assert.True(host.Until(() => Row("盐山麻将金币赛") != null, 300), "the refreshed list");
            (GameFacade.Instance.RetrieveMediator("RoomMediator") as GARoomMediator).ViewComponent.Func_EnterRoom("4", "4");
            host.Frames(60);
            Assert.True(host.Until(() => Row("盐山麻将金币赛") != null, 900), "match list again");
            OpenSignUp("盐山麻将金币赛");
            ClickWhenReady(Top + "/signUp/right/BtnSignUp");
            Assert.True(host.Until(() => (AlertText() ?? string.Empty).StartsWith("报名成功"), 300), "signed up for the second");
            ClickWhenReady("GameWorld/Alert/base/btn_center");
            host.Frames(20);
            ClickWhenReady(Top + "/signUp/background_head/leftTop/Btnback");
            ClickWhenReady(Top + "/signUpList/background_head/leftTop/Btnback");
            Assert.True(host.Until(() => !Shown(Top + "/signUpList"), 300), "in the lobby");
            Server.Matches.MatchCommands.StartIn(server.Hall, 2, 20);
            Assert.True(host.Until(() => Shown("GameWorld/Alert/middlealert/btn_right"), 900), "match start alert");
            ClickWhenReady("GameWorld/Alert/middlealert/btn_right");
            Assert.True(host.Until(() => game.MatchID == 2, 900), "second match login\n" + host.Show());
            CalneLor.GAMahjongGameProxy first = mj;
            Assert.True(host.Until(() => (mj = GameFacade.Instance.RetrieveProxy(CalneLor.GAMahjongGameProxy.NAME) as CalneLor.GAMahjongGameProxy) != null
                && mj != first && mj.GetHandCardCount >= 13, 900), "second match dealt\n" + host.Show());
        }

        /// <summary>
        /// A drawn hand's liu-ju panel comes at once, and two seconds on the liu-ju's own show takes it down; a continue
        /// sent sooner is undone by that show, so the settlement's continue waits for it.
        /// </summary>
        bool DrawnHandPlayedOut()
        {
            return host.Until(() => !Shown("GameWorld/Desk/0/settlement/Panel_liu"), 300);
        }

        /// <summary>The game's own check: a ticket code is six characters; a shorter one never reaches the hall.</summary>
        void TicketCodeOfWrongLengthIsRefused()
        {
            OpenSignUp("盐山麻将门票赛");
            ClickWhenReady(Top + "/signUp/right/BtnSignUp");
            Assert.True(host.Until(() => Shown(Top + "/InputMatchTickets/Input"), 300), "ticket input");
            host.Type(Top + "/InputMatchTickets/Input", "12345");
            ClickWhenReady(Top + "/InputMatchTickets/BtnSubmit");
            Assert.True(host.Until(() => Shown(Top + "/InputMatchTickets/lb_errorTip"), 300), "code refused\n" + host.Show(Top + "/InputMatchTickets"));
            Assert.Equal("请输入6位门票码", host.Text(Top + "/InputMatchTickets/lb_errorTip"));
            Assert.Equal(0, XDataMessage.m_GameClient.curMatchRoom.GetMatchObj(3).bm_user_count);
            ClickWhenReady(Top + "/InputMatchTickets/BtnClose");
        }

        /// <summary>The game's own check: before the sign-up window opens it tells when it does.</summary>
        void SignUpBeforeItsWindowOpensIsRefused()
        {
            OpenSignUp("盐山麻将晚间赛");
            ClickWhenReady(Top + "/signUp/right/BtnSignUp");
            Assert.True(host.Until(() => (AlertText() ?? string.Empty).StartsWith("报名尚未开始"), 300), "not open yet\n" + host.Show());
        }

        /// <summary>The hall's refusal of a sign-up short of money shows as the game's shortfall alert.</summary>
        void SignUpShortOfMoneyShowsTheShortfall()
        {
            OpenSignUp("盐山麻将金币赛");
            ClickWhenReady(Top + "/signUp/right/BtnSignUp");
            Assert.True(host.Until(() => AlertText() == "金币不足，无法报名", 300), "money short\n" + host.Show());
            Assert.Equal("报名", host.Text(Top + "/signUp/right/BtnSignUp/Label"));
        }
    }
}
