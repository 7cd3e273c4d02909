// Stand-in for the game's servers: the Jzd tables (four and five seats) and YsWangSan.
using System.Linq;
using RenvoVio.Client_Ddz;
using Server.Tables;

namespace Server.Poker
{
    /// <summary>
    /// Jzd for four or five seats and YsWangSan: the whole deck is dealt round the table, the seat
    /// holding the spade four leads, and every seat plays for itself. The first seat out wins the
    /// base score from each other seat: "L&lt;scores&gt;" (four and five seats) or
    /// "L &lt;scores&gt;" (YsWangSan, which reads a leading mark).
    /// </summary>
    [TableGameFor("jzdfour", "jzdfive", "wangsan")]
    public class JzdGame : PokerTableGame
    {
        const int SpadeFour = 4;

        internal override PokerRules Rules
        {
            get { return PokerRules.Jzd; }
        }

        internal override bool IsBomb(PokerPlay play)
        {
            return play.Type == JzdRules.Bomb || play.Type == JzdRules.Wangzha || play.Type == JzdRules.Hong
                || play.Type == JzdRules.DuiHong4 || play.Type == JzdRules.DuiHong5;
        }

        /// <summary>The red fours take the play they beat: the fifth field is that seat.</summary>
        internal override string PlayExtra(PokerPlay play, int beaten, int viewer)
        {
            return ";" + (beaten < 0 ? -1 : Table.DSite(beaten, viewer));
        }

        /// <summary>
        /// YsWangSan's deal starts with the round's mark ("0": a new hand), then the dealt cards
        /// and the hand, and shows the hand only so (its two-field form adds three or four cards).
        /// </summary>
        protected override string DealLead()
        {
            return Table.Room.GameId == "wangsan" ? "0;" : string.Empty;
        }

        /// <summary>
        /// The four- and five-seat tables count the others' cards up on the deal: the counts of
        /// the next four seats in turn order (YsWangSan reads only the dealt cards and the hand).
        /// </summary>
        protected override string DealExtra(int seat)
        {
            if (Table.Room.GameId == "wangsan")
                return string.Empty;
            string extra = string.Empty;
            for (int d = 1; d <= 4; d++)
                extra += ";" + Hands[(seat + d) % Table.SiteCount].Count;
            return extra;
        }

        /// <summary>
        /// Their clients send no ready between two hands (the hand's end after the settlement
        /// only clears the table): the server deals the next hand once the settlement is over.
        /// </summary>
        public override int NextHandSeconds
        {
            get { return 8; }
        }

        public override void Deal()
        {
            ShuffleAndDeal(54 / Table.SiteCount, true);
            SendCounts(false);
            Playing = true;
            int first = Enumerable.Range(0, Table.SiteCount).First(s => Hands[s].Contains(SpadeFour));
            GiveTurn(first);
        }

        protected override void HandOver(int seat)
        {
            int n = Table.SiteCount;
            int[] delta = new int[n];
            for (int s = 0; s < n; s++)
                delta[s] = s == seat ? BaseScore * (n - 1) : -BaseScore;
            // YsWangSan reads the scores both with and without their first character: a blank
            // there parses either way.
            string mark = Table.Room.GameId == "wangsan" ? " " : string.Empty;
            Table.SendGameAll(v => "L" + mark + ScoresFor(v, delta));
            Table.FinishHand(delta, null);
        }
    }
}
