// Stand-in for the game's servers: the Dou Di Zhu table (deal, bid, landlord, play, settlement).
using System.Linq;
using RenvoVio.Client_Ddz;
using Server.Tables;

namespace Server.Poker
{
    /// <summary>
    /// Dou Di Zhu for three: 17 cards each and 3 at the bottom. From a random seat each seat bids
    /// once, "H0&lt;seat&gt;&lt;state&gt;,&lt;time&gt;" (state: a '1' for each bid 1 to 3 still
    /// open), answered "I0&lt;n&gt;" and relayed as "I0&lt;seat&gt;&lt;n&gt;"; a 3 ends it,
    /// no bid deals again. The landlord ("G&lt;seat&gt;,0,&lt;bottom&gt;", "Y&lt;multiple&gt;,
    /// &lt;base&gt;") takes the bottom and leads. The first seat out ends the hand:
    /// "L&lt;landlord won&gt;&lt;scores&gt;,&lt;spring&gt;,0,0,0", the landlord winning or losing
    /// twice what each farmer does, doubled for each bomb and for a spring.
    /// </summary>
    [TableGameFor("ddz")]
    public class DdzGame : PokerTableGame
    {
        int[] bottom;
        int maxBid;
        int maxBidder;
        int bidsDone;
        int landlord;

        internal override PokerRules Rules
        {
            get { return PokerRules.Ddz; }
        }

        internal override bool IsBomb(PokerPlay play)
        {
            return play.Type == DdzRules.Bomb || play.Type == DdzRules.Rocket;
        }

        protected override bool CountsFollowPlays
        {
            get { return true; }
        }

        public override void Deal()
        {
            bottom = ShuffleAndDeal(17, false).ToArray();
            SendCounts(false);
            maxBid = 0;
            maxBidder = -1;
            bidsDone = 0;
            landlord = -1;
            PromptBid(Table.Random.Next(Table.SiteCount));
        }

        void PromptBid(int seat)
        {
            string state = "1";
            for (int b = 1; b <= 3; b++)
                state += b > maxBid ? "1" : "0";
            Table.SetTurn(seat);
            Table.SendGameAll(v => "H0" + Table.DSite(seat, v) + state + "," + TurnSeconds);
        }

        protected override void OnOtherAction(int seat, string msg)
        {
            if (landlord >= 0 || Table.Turn != seat || msg.Length != 3 || !msg.StartsWith("I0"))
                return;
            int bid = msg[2] - '0';
            if (bid < 0 || bid > 3 || (bid != 0 && bid <= maxBid))
                bid = 0;
            Bid(seat, bid);
        }

        void Bid(int seat, int bid)
        {
            Table.SendGameAll(v => "I0" + Table.DSite(seat, v) + bid);
            if (bid > 0)
            {
                maxBid = bid;
                maxBidder = seat;
            }
            bidsDone++;
            if (bid == 3 || bidsDone == Table.SiteCount)
            {
                if (maxBid == 0)
                    Deal();
                else
                    SetLandlord(maxBidder);
                return;
            }
            PromptBid(NextTurn(seat));
        }

        void SetLandlord(int seat)
        {
            landlord = seat;
            Hands[seat].AddRange(bottom);
            string cards = Ids(bottom);
            Table.SendGameAll(v => "G" + Table.DSite(seat, v) + ",0," + cards);
            Table.SendGameAll(v => "Y" + maxBid + "," + BaseScore);
            SendCounts(true);
            Playing = true;
            GiveTurn(seat);
        }

        /// <summary>Server bid from the hand's strength: twos, jokers and bombs.</summary>
        protected override void BotOtherMove(int seat)
        {
            if (landlord >= 0)
                return;
            int[] hand = Hands[seat].ToArray();
            double strength = hand.Count(c => PokerRules.Value(c) == 15) + hand.Count(c => c > 52) * 1.5
                + hand.GroupBy(PokerRules.Value).Count(g => g.Count() == 4) * 2;
            int bid = strength >= 5 ? 3 : strength >= 3.5 ? 2 : strength >= 2 ? 1 : 0;
            Bid(seat, bid > maxBid ? bid : 0);
        }

        protected override bool IsPartner(int seat, int other)
        {
            return seat != landlord && other != landlord;
        }

        protected override void HandOver(int seat)
        {
            bool landlordWins = seat == landlord;
            int spring = 0;
            if (landlordWins && Enumerable.Range(0, Table.SiteCount).All(s => s == landlord || PlayCount[s] == 0))
                spring = 1;
            else if (!landlordWins && PlayCount[landlord] == 1)
                spring = 2;
            int unit = BaseScore * maxBid * (1 << Bombs) * (spring > 0 ? 2 : 1);
            int[] delta = new int[Table.SiteCount];
            for (int s = 0; s < delta.Length; s++)
                delta[s] = s == landlord ? (landlordWins ? 2 : -2) * unit : (landlordWins ? -1 : 1) * unit;
            Table.SendGameAll(v => "L" + (landlordWins ? 1 : 0) + ScoresFor(v, delta) + "," + spring + ",0,0,0");
            Table.FinishHand(delta, null);
        }
    }
}
