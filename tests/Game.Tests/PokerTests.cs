/*
 * Checks the poker rules the client computes through PokerRules: card values, the play type Ddz
 * and Jzd give a set of card ids, whether a play beats the one on the table (CanPlay takes the new
 * play first), and the hint FindPlay builds from a clicked card. One test drives GADdzbarGamebase
 * against the shared DdzDeskProxy.
 */
using PelleVex;
using RenvoVio.Client_Ddz;
using VelneRel;
using Xunit;

namespace Game.Tests
{
    /// <summary>The rules the poker client works out itself: what a play is, what beats it, the hint.</summary>
    public class PokerTests
    {
        // Card ids: suit (0 spade, 1 heart, 2 club, 3 diamond) * 13 + face (1 A .. 13 K); 53, 54 jokers.
        private static int C(int suit, int face)
        {
            // For example, C(2, 2) is 28 and C(3, 4) is 43.
            return suit * 13 + face;
        }

        private static int[] Ids(params int[] ids)
        {
            return ids;
        }

        [Fact]
        public void DdzTableTakesTheOtherSeatsCardCountsFromTheServer()
        {
            GADdzDeskProxy proxy = GameFacade.Instance.RetrieveProxy("DdzDeskProxy") as GADdzDeskProxy;
            GADdzbarGamebase game = new GADdzbarGamebase();
            // The proxy comes from the shared facade; slot 0 is preset so that the assertion can
            // tell it was left as it was.
            proxy.cardNum[0] = -1;
            // "-1" leaves the local hand alone; the other two seats hold 17 and 20 cards.
            game.Func_UpdateCards("-1;17;20");
            Assert.Equal(new[] { -1, 17, 20 }, proxy.cardNum);
        }

        [Fact]
        public void DdzValuesPutTwoAndJokersOnTop()
        {
            Assert.Equal(3, PokerRules.Value(C(0, 3)));
            Assert.Equal(14, PokerRules.Value(C(1, 1)));
            Assert.Equal(15, PokerRules.Value(C(2, 2)));
            Assert.Equal(16, PokerRules.Value(53));
            Assert.Equal(17, PokerRules.Value(54));
        }

        /// <summary>
        /// In these ids, 5, 18, 31 and 44 are the four 5s and 7 and 20 a pair of 7s; 3, 17, 31, 45,
        /// 7 are faces 3 to 7; and 3, 16, 29 with 4, 17, 30 are three 3s and three 4s, to which
        /// PlaneWings adds 8 and 9.
        /// </summary>
        [Theory]
        [InlineData(new[] { 5 }, DdzRules.Single)]
        [InlineData(new[] { 5, 18 }, DdzRules.Pair)]
        [InlineData(new[] { 5, 18, 31 }, DdzRules.Triple)]
        [InlineData(new[] { 5, 18, 31, 7 }, DdzRules.TripleOne)]
        [InlineData(new[] { 5, 18, 31, 7, 20 }, DdzRules.TriplePair)]
        [InlineData(new[] { 3, 17, 31, 45, 7 }, DdzRules.Straight)]
        [InlineData(new[] { 3, 16, 4, 17, 5, 18 }, DdzRules.PairRun)]
        [InlineData(new[] { 3, 16, 29, 4, 17, 30 }, DdzRules.Plane)]
        [InlineData(new[] { 3, 16, 29, 4, 17, 30, 8, 9 }, DdzRules.PlaneWings)]
        [InlineData(new[] { 5, 18, 31, 44, 7, 9 }, DdzRules.FourTwo)]
        [InlineData(new[] { 5, 18, 31, 44 }, DdzRules.Bomb)]
        [InlineData(new[] { 53, 54 }, DdzRules.Rocket)]
        public void DdzShapes(int[] ids, int type)
        {
            Assert.Equal(type, PokerRules.Ddz.Analyze(ids).Type);
        }

        /// <summary>
        /// 5 and 19 are a 5 and a 6; Q K A 2 3 would wrap through the 2; 3 to 6 is a run of only
        /// four; and three 5s with two unpaired singles fit no shape.
        /// </summary>
        [Theory]
        [InlineData(new[] { 5, 19 })]
        [InlineData(new[] { 12, 13, 1, 2, 3 })]
        [InlineData(new[] { 3, 4, 5, 6 })]
        [InlineData(new[] { 5, 18, 31, 7, 8 })]
        public void DdzNonPlays(int[] ids)
        {
            Assert.Null(PokerRules.Ddz.Analyze(ids));
        }

        [Fact]
        public void DdzHigherOfSameKindBeats()
        {
            // A 2 (value 15) beats an ace (14), an ace does not beat an ace, and a pair cannot
            // answer a single.
            Assert.True(PokerRules.Ddz.CanPlay(Ids(C(0, 2)), Ids(C(1, 1))));
            Assert.False(PokerRules.Ddz.CanPlay(Ids(C(0, 1)), Ids(C(1, 1))));
            Assert.False(PokerRules.Ddz.CanPlay(Ids(C(0, 9), C(1, 9)), Ids(C(0, 8))));
            // a straight must match in length
            Assert.False(PokerRules.Ddz.CanPlay(Ids(4, 5, 6, 7, 8, 9), Ids(3, 17, 31, 45, 7)));
            // 21 is the 8 of hearts, so 4 to 8 beats 3 to 7 at the same length.
            Assert.True(PokerRules.Ddz.CanPlay(Ids(4, 5, 6, 7, 21), Ids(3, 17, 31, 45, 7)));
        }

        [Fact]
        public void DdzBombBeatsAllButHigherBombAndRocket()
        {
            // Four 3s and four 4s: a bomb beats a pair of 2s, and the rocket beats even the higher
            // bomb.
            int[] bomb3 = Ids(3, 16, 29, 42);
            int[] bomb4 = Ids(4, 17, 30, 43);
            Assert.True(PokerRules.Ddz.CanPlay(bomb3, Ids(C(0, 2), C(1, 2))));
            Assert.True(PokerRules.Ddz.CanPlay(bomb4, bomb3));
            Assert.False(PokerRules.Ddz.CanPlay(bomb3, bomb4));
            Assert.True(PokerRules.Ddz.CanPlay(Ids(53, 54), bomb4));
            Assert.False(PokerRules.Ddz.CanPlay(bomb4, Ids(53, 54)));
        }

        [Fact]
        public void DdzHintTakesSmallestPlayWithTheCard()
        {
            int[] hand = Ids(C(0, 6), C(1, 6), C(0, 9), C(1, 9), C(2, 9), C(0, 12));
            // on a pair of fives, clicking a nine offers a pair of nines, not three
            int[] hint = PokerRules.Ddz.FindPlay(hand, C(0, 9), Ids(C(0, 5), C(1, 5)));
            Assert.Equal(2, hint.Length);
            Assert.All(hint, c => Assert.Equal(9, PokerRules.Value(c)));
            Assert.Contains(C(0, 9), hint);
            // nothing in the hand beats a pair of queens with the six in it
            Assert.Null(PokerRules.Ddz.FindPlay(hand, C(0, 6), Ids(C(0, 12), C(1, 12))));
        }

        [Fact]
        public void DdzLeadHintOffersTheCardsOfItsValue()
        {
            int[] hand = Ids(C(0, 9), C(1, 9), C(2, 9), C(0, 12));
            // With no play to beat, clicking one 9 offers all three 9s.
            Assert.Equal(3, PokerRules.Ddz.FindPlay(hand, C(1, 9), null).Length);
        }

        [Fact]
        public void JzdShortRunsAndSpecialPairs()
        {
            // In Jzd, a run of three counts as a straight and three of a kind counts as a bomb.
            Assert.Equal(JzdRules.Straight, PokerRules.Jzd.Analyze(Ids(3, 4, 5)).Type);
            Assert.Equal(JzdRules.PairRun, PokerRules.Jzd.Analyze(Ids(3, 16, 4, 17)).Type);
            Assert.Equal(JzdRules.Bomb, PokerRules.Jzd.Analyze(Ids(3, 16, 29)).Type);
            // The heart and diamond 4s form DuiHong4, while the spade and diamond 4s are a plain
            // Pair; the heart and diamond aces form Hong.
            Assert.Equal(JzdRules.DuiHong4, PokerRules.Jzd.Analyze(Ids(C(1, 4), C(3, 4))).Type);
            Assert.Equal(JzdRules.Pair, PokerRules.Jzd.Analyze(Ids(C(0, 4), C(3, 4))).Type);
            Assert.Equal(JzdRules.Hong, PokerRules.Jzd.Analyze(Ids(C(1, 1), C(3, 1))).Type);
        }

        [Fact]
        public void JzdSpecialsRankAboveBombs()
        {
            int[] bomb4 = Ids(C(0, 2), C(1, 2), C(2, 2), C(3, 2));
            int[] bomb3 = Ids(C(0, 13), C(1, 13), C(2, 13));
            // Four 2s beat three kings; the heart-diamond pair of 4s beats that four-card bomb; a
            // higher such pair beats a lower one but not the reverse; and the jokers beat the Hong
            // pair.
            Assert.True(PokerRules.Jzd.CanPlay(bomb4, bomb3));
            Assert.True(PokerRules.Jzd.CanPlay(Ids(C(1, 4), C(3, 4)), bomb4));
            Assert.True(PokerRules.Jzd.CanPlay(Ids(C(1, 5), C(3, 5)), Ids(C(1, 4), C(3, 4))));
            Assert.True(PokerRules.Jzd.CanPlay(Ids(53, 54), Ids(C(1, 1), C(3, 1))));
            Assert.False(PokerRules.Jzd.CanPlay(Ids(C(1, 4), C(3, 4)), Ids(C(1, 5), C(3, 5))));
        }
    }
}
