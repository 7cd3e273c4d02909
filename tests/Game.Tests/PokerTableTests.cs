using System;
using System.IO;
using System.Linq;
using Common;
using PelleVex;
using RenvoVio.BaseCom;
using RenvoVio.Client_Ddz;
using UnityEngine;
using VelneRel;
using VeltaVia;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The poker table job through the player's host against the server stand-in: from the lobby
    /// the game's resources (sounds, table scene) are checked and loaded, a table deals, the player
    /// bids and plays (or the server plays for him: auto play), the server plays for its own
    /// players, and the hand ends in the settlement; a friend table and a championship of Dou Di
    /// Zhu. Each class is one table (each test class runs in its own process).
    /// </summary>
    public abstract class PokerTableJob : GameJob
    {
        protected bool Shown(GameObject go)
        {
            return go != null && go.activeInHierarchy;
        }

        /// <summary>Logs in, and from the lobby loads the game's resources and sits down in a room of it.</summary>
        protected void EnterTable(string gameid, string roomid)
        {
            Login();
            SelectGame(gameid, roomid);
        }

        protected void Login()
        {
            Lobby("poker01", "牌手");
        }

        /// <summary>Clicks a button once the last button's click has let go of the input.</summary>
        protected void Tap(string path)
        {
            host.Until(() => !UICamera.inputLocked, 90);
            host.Click(path);
        }

        /// <summary>The server plays the rest of the Dou Di Zhu hand for the player, to the settlement.</summary>
        protected void AutoPlayToTheDdzSettlement()
        {
            RenvoVio.GameHall.GameClient.sendPlayAction("T1");
            GADdzSettlementMediator settlement = GameFacade.Instance.RetrieveMediator(GADdzSettlementMediator.NAME) as GADdzSettlementMediator;
            Assert.True(host.Until(() => settlement.ViewComponent != null && Shown(settlement.ViewComponent.settlementParentVar), 6000), "settlement");
        }

        /// <summary>
        /// Once the player's cards are dealt the server plays for him (a friend table's deal first
        /// resets the table, and the reset turns auto play off: "Q").
        /// </summary>
        protected void AutoPlayOnceDealt(int cards)
        {
            Assert.True(host.Until(() => GAPokerManager.instance.lMyPokerVar.Count >= cards, 1800), "deal");
            RenvoVio.GameHall.GameClient.sendPlayAction("T1");
        }

        /// <summary>Jzd and YsWangSan: the hand is dealt, the server plays it out and the settlement shows.</summary>
        protected void PlayJzdTable(string gameid, string roomid, int cards)
        {
            EnterTable(gameid, roomid);
            AutoPlayOnceDealt(cards);
            GAJzdSettlementMediator settlement = GameFacade.Instance.RetrieveMediator(GAJzdSettlementMediator.NAME) as GAJzdSettlementMediator;
            Assert.True(host.Until(() => settlement.ViewComponent != null && Shown(settlement.ViewComponent.settlementParentVar), 6000), "settlement");
        }
    }

    public class PokerTableTests : PokerTableJob
    {
        const string Buttons = "GameWorld/Ddzmenu/ThreePeople/anchorcenterpc/";

        /// <summary>
        /// Dou Di Zhu played by the player: the bid of three, the lead with the play the game
        /// offers for a clicked card, passes, and a card that beats nothing, which the play button
        /// and the server both refuse; the server then plays on to the settlement.
        /// </summary>
        [Fact]
        public void DdzTableBidsPlaysRefusesAWrongPlayAndSettles()
        {
            EnterTable("ddz", "4001");
            GAPokerManager pm = GAPokerManager.instance;
            GADdzDeskProxy desk = GameFacade.Instance.RetrieveProxy("DdzDeskProxy") as GADdzDeskProxy;
            Func<GADdzMenuView> menu = () => (GameFacade.Instance.RetrieveMediator(GADdzMenuMediator.NAME) as GADdzMenuMediator)?.ViewComponent;
            Assert.True(host.Until(() => menu() != null && Shown(menu()._jiaofenVar) || desk.NDizhuSite >= 0, 1800), "bid");
            if (desk.NDizhuSite < 0) // (a server player bids three first now and then)
            {
                Tap(Buttons + "jiaofen/btnthree");
                Assert.True(host.Until(() => desk.NDizhuSite == 0, 300), "landlord");
            }
            host.Frames(60); // the landlord's bottom cards rise and settle in the hand
            Func<bool> canPlay = () => Shown(menu()._btnChupaiVar);
            GameObject wrong = null;
            for (int turn = 0; turn < 30 && wrong == null; turn++)
            {
                Assert.True(host.Until(() => canPlay() || desk.NWhichtalk == 0 && Shown(menu()._btnYaoibuqiVar), 1800), "the player's turn");
                int[] hand = PokerRules.ToIds(pm.Func_GetSeltPokers().Split(','));
                int[] toBeat = pm.Func_GetCardsToBeat();
                if (canPlay() && toBeat != null)
                    wrong = pm.lMyPokerVar.Find(c => PokerRules.Ddz.FindPlay(hand, int.Parse(c.name), toBeat) == null);
                if (wrong != null)
                    break;
                int count = pm.lMyPokerVar.Count;
                if (canPlay() && toBeat == null)
                {
                    host.Click(Player.Host.PathOf(pm.lMyPokerVar[count - 1]));
                    Tap(Buttons + "chupai/btnchupai");
                    Assert.True(host.Until(() => pm.lMyPokerVar.Count < count, 300), "the play is relayed");
                }
                else
                    Tap(Buttons + (canPlay() ? "chupai/btnbuchu" : "chupai/btnyaobuqi"));
                Assert.True(host.Until(() => !Shown(menu()._chupaiVar), 300), "the turn is over");
            }
            Assert.NotNull(wrong);
            // the desk's counts of the other seats follow their plays
            Func<string, int> shown = anchor => int.Parse(host.Text("GameWorld/DdzDesk/ThreePeople/" + anchor + "/pokernum/Label"));
            Assert.Equal(new[] { desk.cardNum[1], desk.cardNum[2] }.OrderBy(n => n), new[] { shown("anchorrt"), shown("anchorlt") }.OrderBy(n => n));
            host.Click(Player.Host.PathOf(wrong));
            host.Until(() => !UICamera.inputLocked, 90);
            Assert.Throws<InvalidOperationException>(() => host.Click(Buttons + "chupai/btnchupai"));
            RenvoVio.GameHall.GameClient.sendPlayAction("K" + wrong.name);
            host.Frames(60);
            Assert.Contains(wrong, pm.lMyPokerVar);
            Assert.True(canPlay());

            // auto play shows the menu's cancel button; it turns auto play off at the server, whose answer hides it
            RenvoVio.GameHall.GameClient.sendPlayAction("T1");
            Transform bar = menu()._tuoguanVar.transform;
            Assert.True(host.Until(() => desk.IsTuoGuanIng && bar.localPosition.y == -6, 300), "cancel-auto-play button");
            Tap("GameWorld/Ddzmenu/ThreePeople/anchorbtm/tuoguanpc/btnCanerTuoguan");
            Assert.True(host.Until(() => !desk.IsTuoGuanIng && bar.localPosition.y == -260, 300), "auto play off");

            AutoPlayToTheDdzSettlement();
        }
    }

    public class DdzFriendTableTests : PokerTableJob
    {
        /// <summary>
        /// A Dou Di Zhu friend table: made from the lobby's friend-room screen, ready, a hand
        /// played, the room dissolved from the hand's settlement, and the total settlement shown.
        /// </summary>
        [Fact]
        public void DdzFriendTableIsMadePlayedAndDissolvedIntoTheTotalSettlement()
        {
            Login();
            LoadGame("ddz");
            host.Click("GameWorld/RoomType/RoomPanel/Friend");
            Assert.True(host.Until(() => Shown(host.Find("GameWorld/RoomType/RoomPanel/FriendPage/MainBK/CreateRoom")), 300), "friend-room screen");
            FriendTableSvrInfo ddz = FriendTable.GetFriendTalbeGameList().Find(g => g.gameid == "ddz");
            GARoomProxy.ftablesvrinfoVar.server_id = ddz.server_id;
            GARoomProxy.ftablesvrinfoVar.game_id = ddz.gameid;
            GARoomProxy.ftablesvrinfoVar.part_select = 0;
            GARoomProxy.ftablesvrinfoVar.di_select = 0;
            GARoomProxy.ftablesvrinfoVar.costway_select = 0;
            GARoomProxy.ftablesvrinfoVar.playway_select = new System.Collections.Generic.List<int> { 0, 1, 2, 3 };
            (GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy).Func_CreatFriendTable();
            GAGameProxy game = GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;
            Assert.True(host.Until(() => game.CurGame is GADdzFriendGameBase && FriendTable.GetCurFriendTableId().Length > 0, 1500), "at the friend table");
            // the table's rule line names the chosen ways in words
            Assert.True(host.Until(() => host.Text("GameWorld/DdzSettlement/common/Tips/Roomid/specialLabel") == "[叫地主][抢地主][明牌][不洗牌]\n[房费：房主支付1钻]", 300), "rule line");
            // by each seat its room score: none before the first hand, then the sum of its results
            const string myScore = "GameWorld/DdzDesk/ThreePeopleFriendTable/anchorlbpc/userinfo/uid";
            Assert.True(host.Until(() => host.Text(myScore) == "0", 300), "no score yet");

            Tap("GameWorld/Ddzmenu/ThreePeople/anchorbtm/friendtablebuttons/btnready");
            AutoPlayOnceDealt(17);
            Assert.True(host.Until(() => FriendTable.GetGameCount() == 1 && Shown(host.Find("GameWorld/DdzSettlement/ThreePeople/fTablebuttons/btnCancerRoom")), 4500), "hand settlement");
            const string result = "GameWorld/DdzSettlement/ThreePeople/settlemen_fTable/anchorbtm/";
            string hand = host.Text(result + (Shown(result + "scoresucess") ? "scoresucess" : "scorefail") + "/Label");
            Assert.True(host.Until(() => host.Text(myScore) == hand, 60), "room score " + hand);
            Tap("GameWorld/DdzSettlement/ThreePeople/fTablebuttons/btnCancerRoom");
            host.Frames(30);
            Tap("GameWorld/Alert/base/btn_right");
            Assert.True(host.Until(() => FriendTable.GetFriendEndScore() != null, 300), "final account");
            FriendEndScore end = FriendTable.GetFriendEndScore();
            Assert.Contains("poker01", end.user_name);
            Assert.Equal(0, end.score[0] + end.score[1] + end.score[2]);
            GADdzFriendTableMediator total = GameFacade.Instance.RetrieveMediator(GADdzFriendTableMediator.NAME) as GADdzFriendTableMediator;
            Assert.True(host.Until(() => Shown(total.ViewComponent.totalSetmentVar.gameObject), 300), "total settlement");
        }
    }

    public class DdzChampionshipTests : PokerTableJob
    {
        const string Top = "GameWorld/TopPriceMatchSignUp";

        /// <summary>The match list row whose title is title (its path), or null.</summary>
        string Row(string title)
        {
            return Player.Host.ActiveObjects().Select(Player.Host.PathOf)
                .Where(p => p.StartsWith(Top + "/signUpList/") && p.EndsWith("/lb_title") && host.Text(p) == title)
                .Select(p => p.Substring(0, p.Length - "/lb_title".Length)).FirstOrDefault();
        }

        /// <summary>
        /// A Dou Di Zhu championship: signed up for from the lobby's championship room, it starts,
        /// the player is let into its table, a hand is dealt and played round (the server plays
        /// for the player) and ends with the match's ranking; the player readies after the
        /// settlement and the match's second hand is dealt.
        /// </summary>
        [Fact]
        public void DdzChampionshipHandDealsPlaysAndRanks()
        {
            Login();
            LoadGame("ddz");
            GameRoomList.InitRoomList(string.Empty, "ddz");
            (GameFacade.Instance.RetrieveMediator("RoomMediator") as GARoomMediator).ViewComponent.Func_EnterRoom("4", "3");
            Assert.True(host.Until(() => Row("斗地主免费赛") != null, 900), "match list");
            host.Click(Row("斗地主免费赛") + "/BtnDetails");
            Assert.True(host.Until(() => Shown(host.Find(Top + "/signUp/right/BtnSignUp")), 300), "sign-up page");
            Tap(Top + "/signUp/right/BtnSignUp");
            MatchRoom room = RenvoVio.GameHall.XDataMessage.m_GameClient.curMatchRoom;
            Assert.True(host.Until(() => room.GetCurChampMatchObj() != null && room.GetCurChampMatchObj().bm_state == 1, 300), "signed up");
            int id = room.GetCurChampMatchObj().match_id;

            Server.Matches.MatchCommands.StartIn(server.Hall, id, 1);
            GAGameProxy game = GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;
            Assert.True(host.Until(() => game.MatchID == id && game.CurGame is GADdzChampionshipsGameBase, 900), "at the match's table");
            GAPokerManager pm = GAPokerManager.instance;
            Assert.True(host.Until(() => pm.lMyPokerVar.Count >= 17, 1800), "deal");
            // while another seat bids, the ranking button shows the match's ranking as it is held
            GameObject rank = host.Find("GameWorld/Ddzmenu/ThreePeople/anchorrt/btnRank");
            Assert.True(host.Until(() => UICamera.IsClickable(rank), 900), "ranking button");
            UICamera.Press(rank, true);
            Func<string> number = () => Player.Host.ActiveObjects().Select(Player.Host.PathOf).FirstOrDefault(p => p.EndsWith("MyRanking/myScore/scoreinfo/number"));
            Assert.True(host.Until(() => number() != null, 300), "ranking");
            Assert.Equal("1", host.Text(number()));
            UICamera.Press(rank, false);

            AutoPlayToTheDdzSettlement();
            // the hall ranks the hand; after the settlement the player readies and the match's
            // second hand is dealt
            Assert.True(host.Until(() => room.GetMatchObj(id).match_state == ChampMatch_State.Complete_Game2, 300), "ranked after the hand");
            Assert.True(host.Until(() => GameClient.IsOnPlaying() && pm.lMyPokerVar.Count >= 17, 1800), "second deal");
            Assert.True(host.Until(() => UICamera.IsClickable(rank), 900), "ranking button again");
        }
    }

    public class JzdFourTableTests : PokerTableJob
    {
        /// <summary>After the settlement (its lucky box ends the hand and clears the table) the server deals the next hand.</summary>
        [Fact]
        public void JzdFourTableDealsPlaysSettlesAndDealsAgain()
        {
            PlayJzdTable("jzdfour", "5001", 13);
            GAPokerManager pm = GAPokerManager.instance;
            Assert.True(host.Until(() => GameClient.IsOnPlaying() && pm.lMyPokerVar.Count >= 13, 900), "second deal");
        }
    }

    public class JzdFiveTableTests : PokerTableJob
    {
        [Fact]
        public void JzdFiveTableDealsPlaysAndSettles()
        {
            PlayJzdTable("jzdfive", "6001", 10);
        }
    }

    public class YsWangSanTableTests : PokerTableJob
    {
        /// <summary>The settlement's lucky box check ends the hand and closes it before the next deal.</summary>
        [Fact]
        public void YsWangSanTableDealsPlaysSettlesAndDealsAgain()
        {
            PlayJzdTable("wangsan", "7001", 13);
            GameObject settlement = (GameFacade.Instance.RetrieveMediator(GAJzdSettlementMediator.NAME) as GAJzdSettlementMediator).ViewComponent.settlementParentVar;
            Assert.True(host.Until(() => !Shown(settlement), 300), "settlement closed");
            GAPokerManager pm = GAPokerManager.instance;
            Assert.True(host.Until(() => GameClient.IsOnPlaying() && pm.lMyPokerVar.Count >= 13, 900), "second deal");
            Assert.False(Shown(settlement));
        }
    }
}
