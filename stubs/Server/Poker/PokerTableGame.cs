// Stand-in for the game's servers: what the poker tables share (deal, turn, play, pass, hint, server players).
using System;
using System.Collections.Generic;
using System.Linq;
using RenvoVio.Client_Ddz;
using Server.Tables;

namespace Server.Poker
{
    /// <summary>
    /// A poker hand at a table, in the client's table messages (each after On_MessageFromClient's
    /// mark): "F&lt;dealt&gt;;&lt;hand&gt;" deal, "Z&lt;hand&gt;;&lt;count&gt;;..." card counts,
    /// "J&lt;mode&gt;&lt;seat&gt;&lt;time&gt;" turn (mode 1 lead, 0 follow, +5 when the seat
    /// cannot beat the play), "K&lt;seat&gt;&lt;ids&gt;;&lt;type&gt;;&lt;value&gt;;&lt;lead&gt;"
    /// a play and "K&lt;seat&gt;" a pass, "P&lt;ids&gt;" a hint. Seats in messages are display
    /// seats (0 the receiver). The client answers "K&lt;ids&gt;", "K" (pass) and "P" (hint).
    /// Card ids and the rules are the client's (PokerRules).
    /// </summary>
    public abstract class PokerTableGame : TableGame
    {
        protected List<int>[] Hands;
        /// <summary>The play to beat and who made it; null when the turn's seat leads.</summary>
        protected int[] LastPlay;
        protected int LastPlayer = -1;
        protected bool Playing;
        /// <summary>Plays made per seat this hand, and the bombs of the hand.</summary>
        protected int[] PlayCount;
        protected int Bombs;

        internal abstract PokerRules Rules { get; }

        /// <summary>
        /// Shuffles a deck of 54 and deals perSeat cards to each seat, and with dealRest the rest
        /// one by one from seat 0; returns the cards not dealt.
        /// </summary>
        protected List<int> ShuffleAndDeal(int perSeat, bool dealRest)
        {
            List<int> deck = Enumerable.Range(1, 54).ToList();
            for (int i = deck.Count - 1; i > 0; i--)
            {
                int j = Table.Random.Next(i + 1);
                int t = deck[i];
                deck[i] = deck[j];
                deck[j] = t;
            }
            int n = Table.SiteCount;
            Hands = new List<int>[n];
            PlayCount = new int[n];
            Bombs = 0;
            LastPlay = null;
            LastPlayer = -1;
            Playing = false;
            for (int s = 0; s < n; s++)
                Hands[s] = deck.Skip(s * perSeat).Take(perSeat).ToList();
            List<int> rest = deck.Skip(n * perSeat).ToList();
            if (dealRest)
            {
                for (int i = 0; i < rest.Count; i++)
                    Hands[i % n].Add(rest[i]);
                rest.Clear();
            }
            // the deal message lists the cards in the order dealt, then the sorted hand
            for (int s = 0; s < n; s++)
            {
                int seat = s;
                string dealt = string.Join(",", Hands[seat].Select(c => c.ToString()).ToArray());
                Table.SendGame(seat, "F" + DealLead() + dealt + ";" + HandText(seat) + DealExtra(seat));
            }
            return rest;
        }

        /// <summary>Fields of the deal message before the dealt cards.</summary>
        protected virtual string DealLead()
        {
            return string.Empty;
        }

        /// <summary>More fields of the deal message for seat (after the hand).</summary>
        protected virtual string DealExtra(int seat)
        {
            return string.Empty;
        }

        /// <summary>The seat's hand from low to high value (the client shows it high to low).</summary>
        protected string HandText(int seat)
        {
            if (Hands[seat].Count == 0)
                return "0";
            return string.Join(",", Hands[seat].OrderBy(c => PokerRules.Value(c)).ThenBy(c => c).Select(c => c.ToString()).ToArray());
        }

        protected static string Ids(IEnumerable<int> ids)
        {
            return string.Join(",", ids.Select(c => c.ToString()).ToArray());
        }

        /// <summary>Sends everyone his hand (or -1 to keep it) and the others' counts by display seat.</summary>
        protected void SendCounts(bool withHand)
        {
            Table.SendGameAll(v =>
            {
                List<string> parts = new List<string>();
                parts.Add(withHand ? HandText(v) : "-1");
                for (int d = 1; d < Table.SiteCount; d++)
                    parts.Add(Hands[(v + d) % Table.SiteCount].Count.ToString());
                return "Z" + string.Join(";", parts.ToArray());
            });
        }

        /// <summary>The turn goes to seat: it leads, or follows LastPlay.</summary>
        protected void GiveTurn(int seat)
        {
            bool lead = LastPlay == null || LastPlayer == seat;
            if (lead)
            {
                LastPlay = null;
                LastPlayer = -1;
            }
            int mode = lead ? 1 : 0;
            if (!lead && Rules.FindPlay(Hands[seat].ToArray(), 0, LastPlay) == null)
                mode += 5;
            Table.SetTurn(seat);
            Table.SendGameAll(v => "J" + mode + Table.DSite(seat, v) + TurnSeconds);
        }

        public override void OnAction(int seat, string msg)
        {
            if (!Playing)
            {
                OnOtherAction(seat, msg);
                return;
            }
            if (msg == "P")
            {
                int[] hint = Rules.FindPlay(Hands[seat].ToArray(), 0, LastPlayer == seat ? null : LastPlay);
                if (hint != null)
                    Table.SendGame(seat, "P" + Ids(hint));
                return;
            }
            if (msg.Length == 0 || msg[0] != 'K' || Table.Turn != seat)
            {
                OnOtherAction(seat, msg);
                return;
            }
            if (msg.Length == 1)
            {
                if (LastPlay != null)
                    Pass(seat);
                return;
            }
            int[] ids = PokerRules.ToIds(msg.Substring(1));
            if (!ids.All(c => Hands[seat].Contains(c)) || !Rules.CanPlay(ids, LastPlay))
            {
                GiveTurn(seat); // not a play: ask again
                return;
            }
            Play(seat, ids);
        }

        /// <summary>An action outside the play (bidding...): the subclass's.</summary>
        protected virtual void OnOtherAction(int seat, string msg)
        {
        }

        protected void Play(int seat, int[] ids)
        {
            PokerPlay play = Rules.Analyze(ids);
            bool lead = LastPlay == null;
            int beaten = LastPlayer;
            foreach (int c in ids)
                Hands[seat].Remove(c);
            PlayCount[seat]++;
            if (IsBomb(play))
                Bombs++;
            LastPlay = ids;
            LastPlayer = seat;
            string cards = Ids(ids);
            Table.SendGameAll(v => "K" + Table.DSite(seat, v) + cards + ";" + play.Type + ";" + play.Value + ";" + (lead ? 1 : 0)
                + PlayExtra(play, beaten, v));
            if (CountsFollowPlays)
                SendCounts(false);
            if (Hands[seat].Count == 0)
            {
                Playing = false;
                HandOver(seat);
                return;
            }
            GiveTurn(NextTurn(seat));
        }

        protected void Pass(int seat)
        {
            Table.SendGameAll(v => "K" + Table.DSite(seat, v));
            GiveTurn(NextTurn(seat));
        }

        /// <summary>More fields of a play message for viewer (beaten: the seat whose play it beat, -1 on a lead).</summary>
        internal virtual string PlayExtra(PokerPlay play, int beaten, int viewer)
        {
            return string.Empty;
        }

        /// <summary>True when the clients show the others' card counts from "Z" only (Dou Di Zhu): sent after each play.</summary>
        protected virtual bool CountsFollowPlays
        {
            get { return false; }
        }

        /// <summary>A bomb-like play (counted for the multiple).</summary>
        internal abstract bool IsBomb(PokerPlay play);

        /// <summary>The seat played its last card.</summary>
        protected abstract void HandOver(int seat);

        /// <summary>True when seat should not beat the play of other (its partner).</summary>
        protected virtual bool IsPartner(int seat, int other)
        {
            return false;
        }

        public override void BotMove(int seat)
        {
            if (!Playing)
            {
                BotOtherMove(seat);
                return;
            }
            int[] hand = Hands[seat].ToArray();
            if (LastPlay == null || LastPlayer == seat)
            {
                int lowest = hand.OrderBy(c => PokerRules.Value(c)).First();
                Play(seat, Rules.FindPlay(hand, lowest, null));
                return;
            }
            int[] play = IsPartner(seat, LastPlayer) ? null : Rules.FindPlay(hand, 0, LastPlay);
            if (play != null)
                Play(seat, play);
            else
                Pass(seat);
        }

        /// <summary>A server move outside the play (bidding...): the subclass's.</summary>
        protected virtual void BotOtherMove(int seat)
        {
        }

        /// <summary>
        /// The poker games show a friend room's final account from the recovery at a hand's end
        /// (their restore text is a hand's): the client's table event CheckRecoveryGame.
        /// </summary>
        public override void SendRoomEnd(int seat)
        {
            Table.SendEvent(seat, "CheckRecoveryGame^0");
        }

        /// <summary>The settlement text with the scores turned to the viewer's display seats.</summary>
        protected string ScoresFor(int viewer, int[] delta)
        {
            int n = Table.SiteCount;
            string[] s = new string[n];
            for (int d = 0; d < n; d++)
                s[d] = delta[(viewer + d) % n].ToString();
            return string.Join(",", s);
        }

        protected int BaseScore
        {
            get { return Math.Max(1, Table.Friend != null ? Table.Friend.Difen : Table.Room.BaseScore); }
        }
    }
}
