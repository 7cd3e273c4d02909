/*
 * Checks the mahjong rules the client works out in TingPromptList: whether fourteen tiles win,
 * which tiles a shorter hand waits on with the copies left and the fan count, and which discards
 * leave a ready hand. Two tests swap shared static state, the hand and seen sources and
 * GlobalVar.GAME_ID, and reset it in finally so later tests run without it.
 */
using System.Collections.Generic;
using System.Linq;
using CalneLor;
using RenvoVio.BaseCom;
using RenvoVio.BaseCom.Mahjong;
using Xunit;

namespace Game.Tests
{
    /// <summary>The rules the mahjong client works out itself: the winning hand and the ting prompt.</summary>
    public class MahjongTests
    {
        private static List<string> Tiles(string s)
        {
            return s.Split(' ').ToList();
        }

        [Fact]
        public void FourSetsAndAPairWin()
        {
            // Reads as run 11 12 13, triple 24, run 35 36 37, triple 41 and pair 47: four sets and
            // a pair in fourteen tiles.
            Assert.True(TingPromptList.IsHu(Tiles("11 12 13 24 24 24 35 36 37 41 41 41 47 47")));
        }

        [Fact]
        public void SevenPairsWin()
        {
            Assert.True(TingPromptList.IsHu(Tiles("11 11 13 13 25 25 27 27 39 39 41 41 45 45")));
        }

        [Fact]
        public void HonoursMakeNoChow()
        {
            // Without 41 42 43, the rest is triples of 11, 12 and 13 and a pair of 19, so the hand
            // fails only because those three do not make a run.
            Assert.False(TingPromptList.IsHu(Tiles("41 42 43 11 11 11 12 12 12 13 13 13 19 19")));
        }

        [Fact]
        public void BrokenHandDoesNotWin()
        {
            Assert.False(TingPromptList.IsHu(Tiles("11 12 14 24 24 24 35 36 37 41 41 41 47 47")));
        }

        [Fact]
        public void OpenEndedWaitWinsOnBothEnds()
        {
            // Melds shown elsewhere leave 4 concealed tiles: 12 13 and a pair of 47.
            List<HuCardItem> hu = TingPromptList.GetHuCards(Tiles("12 13 47 47"), null);
            // The pair is already complete, so only the 12 13 run waits, on either neighbour, and
            // the result comes back in ascending order.
            Assert.Equal(new[] { "11", "14" }, hu.Select(h => h.hu_card.GetValue()).ToArray());
        }

        [Fact]
        public void LeftCountTakesOffTilesInHandAndSeen()
        {
            // Waiting on 19 with 19 19 in hand (single wait on the pair): one 19 seen on the table.
            List<HuCardItem> hu = TingPromptList.GetHuCards(Tiles("11 12 13 19"), Tiles("19 25"));
            HuCardItem nineteen = hu.Single(h => h.hu_card.GetValue() == "19");
            // The expected 2 is four copies of 19 less the one in hand and the one in the seen
            // list; the seen 25 does not count against 19.
            Assert.Equal(2, nineteen.leftcard_num);
        }

        [Fact]
        public void NotReadyHandHasNoWinningTile()
        {
            Assert.Empty(TingPromptList.GetHuCards(Tiles("11 15 23 29"), null));
        }

        [Fact]
        public void TingPromptListsTheDiscardsThatLeaveAReadyHand()
        {
            List<TingPrompt> prompts = TingPromptList.GetTingPrompts(Tiles("11 12 13 25 47"), null);
            // Discarding 25 waits on 47; discarding 47 waits on 25; discarding 11 or 13 breaks the run.
            Assert.Equal(new[] { "25", "47" }, prompts.Select(p => p.playout_card.GetValue()).OrderBy(v => v).ToArray());
            Assert.Equal("47", prompts.Single(p => p.playout_card.GetValue() == "25").hucard_list.Single().hu_card.GetValue());
        }

        [Fact]
        public void DiscardedTileCountsAsSeen()
        {
            // Discarding one 25 of a pair to wait on the other: that discard is no longer available.
            List<TingPrompt> prompts = TingPromptList.GetTingPrompts(Tiles("11 12 13 25 25"), null);
            HuCardItem item = prompts.Single(p => p.playout_card.GetValue() == "25").hucard_list.Single();
            Assert.Equal("25", item.hu_card.GetValue());
            // The expected 2 is four copies less the 25 kept and the 25 just discarded, with
            // nothing in the seen list.
            Assert.Equal(2, item.leftcard_num);
        }

        [Fact]
        public void SingleSuitScoresMoreThanMixed()
        {
            HuCardItem pure = TingPromptList.GetHuCards(Tiles("11 12 13 15 15 15 17 17 17 18 18 19 19"), null)
                .First(h => h.hu_card.GetValue() == "19");
            HuCardItem mixed = TingPromptList.GetHuCards(Tiles("11 12 13 15 15 15 27 27 27 18 18 19 19"), null)
                .First(h => h.hu_card.GetValue() == "19");
            // Both hands win on 19 with a triple of 19 and a pair of 18; the second only swaps the
            // 17 triple for a 27 triple, which breaks the single suit.
            Assert.True(pure.fan_count > mixed.fan_count);
        }

        [Fact]
        public void PromptFollowsTheHandTheTableGives()
        {
            string[] hand = { "11", "12", "13", "25", "47" };
            // The lambda captures the local hand variable, so reassigning it below changes what
            // the source returns without setting HandSource again.
            TingPromptList.HandSource = () => hand;
            TingPromptList.SeenSource = () => new string[0];
            try
            {
                // Five tiles means a discard is due, so there is a ting prompt and no hu prompt;
                // with four tiles it is the other way round.
                Assert.NotNull(TingPromptList.GetTingPromptList());
                Assert.Null(TingPromptList.GetHuPromptList());
                hand = new[] { "11", "12", "13", "47" };
                Assert.Null(TingPromptList.GetTingPromptList());
                Assert.Equal("47", TingPromptList.GetHuPromptList().Single().hu_card.GetValue());
            }
            finally
            {
                TingPromptList.HandSource = null;
                TingPromptList.SeenSource = null;
            }
        }

        [Fact]
        public void ActionNumbersFollowTheGame()
        {
            // GAME_ID is global, so it is saved and restored; the same action maps to a different
            // number for each game id.
            string saved = GlobalVar.GAME_ID;
            try
            {
                GlobalVar.GAME_ID = "tdhmj";
                Assert.Equal(4, SendPlayActionTypeConvert.ToInt(GASendPlayActionType.ChiLeft));
                Assert.Equal(8, SendPlayActionTypeConvert.ToInt(GASendPlayActionType.Hu));
                GlobalVar.GAME_ID = "ysmj";
                Assert.Equal(7, SendPlayActionTypeConvert.ToInt(GASendPlayActionType.MoFu));
                GlobalVar.GAME_ID = "mcmj";
                Assert.Equal(12, SendPlayActionTypeConvert.ToInt(GASendPlayActionType.Chi));
            }
            finally
            {
                GlobalVar.GAME_ID = saved;
            }
        }
    }
}
