using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CalneLor;
using Common;
using PelleVex;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The mahjong table job through the player's host against the server stand-in: from the
    /// lobby a table (YanShan, MengCun; four or two people; wheel match) loads, deals, takes the
    /// player's discards and claims, goes round with the server's players, ends in the settlement
    /// screen and deals the next hand on continue. One class a table (each runs in its own process).
    /// </summary>
    public abstract class MahjongTable : GameJob
    {
        protected MahjongTable()
        {
            Server.Tables.Table.BotDelay = 0.05;
        }

        /// <summary>
        /// Logs in, checks the game's configs and sends "select game" for the room (a wheel room: then signs up
        /// in its dialog); the table's proxy once dealt.
        /// </summary>
        protected GAMahjongGameProxy EnterTable(string account, string gameId, string roomId, bool wheel = false)
        {
            Lobby(account, "雀友");
            SelectGame(gameId, roomId);
            string signUp = null;
            if (wheel)
            {
                Assert.True(host.Until(() => (signUp = Player.Host.ActiveObjects().Select(Player.Host.PathOf)
                    .FirstOrDefault(p => p.StartsWith("GameWorld/WheelToSignUp") && p.EndsWith("/roomid"))) != null, 900), "wheel sign-up");
                host.Click(signUp.Substring(0, signUp.Length - "/roomid".Length));
            }

            GAMahjongGameProxy mj = null;
            Assert.True(host.Until(() => (mj = GameFacade.Instance.RetrieveProxy(GAMahjongGameProxy.NAME) as GAMahjongGameProxy) != null
                && mj.GetHandCardCount >= 13, 1800), "deal");
            return mj;
        }

        /// <summary>The hand is over: its settlement came (MengCun keeps only SettlementPlaying).</summary>
        protected static bool Over(GAMahjongGameProxy mj)
        {
            return mj.IsGameFinish || mj.SettlementPlaying;
        }

        /// <summary>The claim button of the action (its clone is named "action_tile") once it takes clicks, or null.</summary>
        static string ClaimButton(int action)
        {
            GameObject button = Player.Host.ActiveObjects().FirstOrDefault(g => g.name.StartsWith(action + "_", StringComparison.Ordinal)
                && Player.Host.PathOf(g).Contains("/handcard/Panel_btn/") && UICamera.IsClickable(g));
            return button == null ? null : Player.Host.PathOf(button);
        }

        /// <summary>The tile the player penged in the hands played, and whether the ting help showed (after a draw, with no melds).</summary>
        protected string penged;
        protected bool tingShown, tingAfterDraw;

        /// <summary>Set: the player opens the ting help when offered, also where he discards as the server's players do.</summary>
        protected bool lookAtTing;

        /// <summary>
        /// At each turn the player discards as the server's players do (what a click on the tile sends) until the
        /// hand ends; he wins when offered hu. Offers of peng and ting he takes when claim is set (the first peng
        /// of the game, each ting) and passes otherwise (the pass button).
        /// </summary>
        protected void PlayHand(GAMahjongGameProxy mj, bool claim = false)
        {
            int discards = 0;
            while (!Over(mj) && discards < 40)
            {
                Assert.True(host.Until(() => Over(mj) || ClaimButton(9) != null || (mj.IsMyTurn && mj.IsCanPlayCard && mj.GetHandCardCount % 3 == 2), 1800), "turn");
                if (Over(mj))
                    break;
                string hu = ClaimButton(8), peng = claim && penged == null ? ClaimButton(1) : null, ting = claim || lookAtTing ? ClaimButton(10) : null;
                if (hu != null)
                {
                    host.Click(hu);
                    Assert.True(host.Until(() => Over(mj), 300), "won");
                    break;
                }
                if (peng != null)
                {
                    int melds = mj.PlayerModels[GAPlayerSite.MySite].DownCards.Count;
                    host.Click(peng);
                    // the server takes the tile: the meld shows and the next discard is the player's
                    Assert.True(host.Until(() => mj.PlayerModels[GAPlayerSite.MySite].DownCards.Count > melds
                        && mj.IsMyTurn && mj.IsCanPlayCard && mj.GetHandCardCount % 3 == 2, 300), "peng taken");
                    Assert.Equal(ShowCardType.PENG, mj.PlayerModels[GAPlayerSite.MySite].DownCards[melds].Type);
                    penged = peng.Substring(peng.LastIndexOf('_') + 1);
                    continue;
                }
                string tile = null;
                if (ting != null)
                {
                    // the ting help: over each tile whose discard leaves a ready hand, the tiles that then win
                    host.Click(ting);
                    List<RenvoVio.BaseCom.Mahjong.TingPrompt> prompts = RenvoVio.BaseCom.Mahjong.TingPromptList.GetTingPromptList();
                    Assert.True(host.Until(() => Player.Host.ActiveObjects().Any(g => g.name == "Panel_ting"), 60), "ting help");
                    GameObject help = Player.Host.ActiveObjects().First(g => g.name == "Panel_ting");
                    foreach (RenvoVio.BaseCom.Mahjong.TingPrompt p in prompts)
                        Assert.NotNull(help.transform.Find(p.playout_card.GetValue()));
                    tile = claim ? prompts[0].playout_card.GetValue() : null;
                    tingShown = true;
                    tingAfterDraw |= mj.CurCard.Length > 0 && mj.PlayerModels[GAPlayerSite.MySite].DownCards.Count == 0;
                }
                else if (ClaimButton(9) != null)
                {
                    host.Click(ClaimButton(9));
                    Assert.True(host.Until(() => ClaimButton(9) == null, 60), "passed");
                    continue;
                }
                tile = tile ?? Server.Mahjong.MahjongRules.ChooseDiscard(mj.MyConcealedTiles());
                // the discard shows on the table: every game's discard is the table's last tile, of its seat
                Transform shown = mj.lastCard;
                mj.Func_SendPlayCard(tile);
                Assert.True(host.Until(() => Over(mj) || mj.lastCard != shown && GAMahjongGameBase._lastSite == GAPlayerSite.MySite, 300),
                    "discard taken: " + tile + " of " + string.Join(",", mj.MyConcealedTiles()));
                Assert.True(Over(mj) || GAMahjongGameBase._lastID == tile);
                discards++;
            }
            Assert.True(Over(mj), "hand over");
        }

        /// <summary>The settlement screen names the winner (and who dealt in), or a drawn game shows its own panel.</summary>
        protected void AssertSettlement(GAMahjongGameProxy mj)
        {
            const string settlement = "GameWorld/Desk/0/settlement/";
            if (mj.CurInfo.WinSite == -1)
            {
                Assert.True(host.Until(() => Shown(settlement + "Panel_liu"), 30), "drawn game\n" + host.Show());
                return;
            }
            Assert.True(host.Until(() => Shown(settlement + "Panel_fan"), 300), "settlement\n" + host.Show());
            string winner = mj.Players[(GAPlayerSite)mj.CurInfo.WinSite].username;
            string label = host.Text(settlement + "Panel_fan/Label_win");
            Assert.True(label == "胡牌者：" + winner || label == "自摸者：" + winner, label);
        }

        /// <summary>The room's table is the game TGame, and its hand ends in the settlement.</summary>
        protected void HandEndsInTheSettlement<TGame>(string account, string gameId, string roomId, bool wheel = false)
        {
            GAMahjongGameProxy mj = EnterTable(account, gameId, roomId, wheel);
            Assert.IsType<TGame>((GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy).CurGame);
            PlayHand(mj);
            AssertSettlement(mj);
        }

        /// <summary>
        /// The settlement's continue (its button shows at the end of the settlement's clips, whose events are art):
        /// the player sits down again and the next hand is dealt. A player continues from the settlement screen, so
        /// first it is up: a win's fan panel, or a drawn game's settlement run to its end (it clears the desk).
        /// </summary>
        protected void Continue(GAMahjongGameProxy mj)
        {
            Assert.True(host.Until(() => Shown("GameWorld/Desk/0/settlement/Panel_fan") || !mj.CurInfo.IsInit, 600), "settlement up");
            GameFacade.Instance.SendNotification(GASettlementMediator.CONTINUECURRENTGAME);
            Assert.True(host.Until(() => !Over(mj) && mj.Discards.Count == 0 && mj.GetHandCardCount >= 13, 1800), "next deal");
        }
    }

    public class MahjongTableTests : MahjongTable
    {
        [Fact]
        public void YanShanTableDealsTakesDiscardsSettlesAndContinues()
        {
            GAMahjongGameProxy mj = EnterTable("mahjong01", "ysmj", "1001");
            GAGameProxy game = GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;
            Assert.IsType<YanShanFourPeopleGame>(game.CurGame);
            Assert.Equal("四人新手场", host.Text("GameWorld/Desk/0/gamemenu/topleft/bg_changci/Label"));
            Assert.Equal("mahjong01", host.Text("GameWorld/Desk/0/gameinfo/Panel_playerinfo/0/Label_name"));
            PlayHand(mj);
            AssertSettlement(mj);
            Continue(mj);
        }
    }

    public class MengCunTableTests : MahjongTable
    {
        [Fact]
        public void MengCunHandEndsInTheSettlement()
        {
            GAMahjongGameProxy mj = EnterTable("mahjong02", "mcmj", "2001");
            Assert.IsType<MengCunFourPeopleGame>((GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy).CurGame);
            // the player lets his turn run out: the server plays on for him and turns auto play on (T1), and the
            // hand's cancel button turns it off (T0), after which his discards are his own again
            const string cancel = "GameWorld/Desk/0/handcard/Panel_cancel/Container/btn_auto";
            Assert.True(host.Until(() => mj.AutoPlayState && Shown(cancel), 1200), "auto play on");
            ClickWhenReady(cancel);
            Assert.True(host.Until(() => !mj.AutoPlayState && !Shown(cancel), 300), "auto play off");
            host.Frames(30);
            Assert.False(mj.AutoPlayState, "auto play stays off");
            PlayHand(mj);
            AssertSettlement(mj);
        }
    }

    public class MahjongClaimTests : MahjongTable
    {
        public MahjongClaimTests()
        {
            // the table deals the same hands each run: in its first a peng and a ting are offered
            Server.Tables.Table.Seed = 27;
        }

        [Fact]
        public void PlayerPengsAnOfferedDiscardAndSeesTingHelp()
        {
            GAMahjongGameProxy mj = EnterTable("mahjong04", "mcmj", "2001");
            for (int hand = 0; hand < 8 && (penged == null || !tingShown); hand++)
            {
                if (hand > 0)
                    Continue(mj);
                PlayHand(mj, true);
            }
            Assert.True(penged != null && tingShown, "peng " + penged + ", ting help " + tingShown);
        }
    }

    public class YanShanTwoPeopleTableTests : MahjongTable
    {
        public YanShanTwoPeopleTableTests()
        {
            // the table deals the same hands each run: its first ends drawn, and the ting help is offered after a draw
            Server.Tables.Table.Seed = 2;
            lookAtTing = true;
        }

        [Fact]
        public void TwoPeopleHandEndsInTheSettlement()
        {
            HandEndsInTheSettlement<YanShanTwoPeopleGame>("mahjong06", "ysmj", "1011");
            GAMahjongGameProxy mj = GameFacade.Instance.RetrieveProxy(GAMahjongGameProxy.NAME) as GAMahjongGameProxy;
            Assert.True(tingAfterDraw, "ting help after a draw");
            // a drawn hand (its wall ran out): once its settlement has run the player sits down again and the next
            // hand is dealt with a full wall
            Assert.Equal(-1, mj.CurInfo.WinSite);
            Assert.True(host.Until(() => mj.Count > 0 && !Over(mj) && mj.GetHandCardCount >= 13, 1800), "next deal");
        }
    }

    public class MengCunTwoPeopleTableTests : MahjongTable
    {
        public MengCunTwoPeopleTableTests()
        {
            // the table deals the same hands each run: in its first the player draws his winning tile, no discard
            // having been offered to him before
            Server.Tables.Table.Seed = 34;
        }

        [Fact]
        public void TwoPeopleHandEndsInTheSettlement()
        {
            HandEndsInTheSettlement<MengCunTwoPeopleGame>("mahjong07", "mcmj", "2011");
            GAMahjongGameProxy mj = GameFacade.Instance.RetrieveProxy(GAMahjongGameProxy.NAME) as GAMahjongGameProxy;
            Assert.Equal((int)GAPlayerSite.MySite, mj.CurInfo.WinSite);
            Assert.Equal(-1, mj.CurInfo.LoseSite);
        }
    }

    public class WheelTableTests : MahjongTable
    {
        [Fact]
        public void WheelMatchHandEndsInTheSettlement()
        {
            HandEndsInTheSettlement<MengCunZlsGame>("mahjong08", "mcmj", "2021", true);
            Continue(GameFacade.Instance.RetrieveProxy(GAMahjongGameProxy.NAME) as GAMahjongGameProxy);
        }
    }
}
