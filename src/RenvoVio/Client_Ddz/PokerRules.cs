namespace RenvoVio.Client_Ddz
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    // The same file is compiled into the server stand-in (stubs/Server/Poker/PokerRules.cs links
    // to it), so the types are internal: each program has its own copy and the tests, which see
    // both programs, reach the game's copy (InternalsVisibleTo in PokerRulesAccess.cs).

    /// <summary>One play: its type code (as the table messages carry it), its value and card count.</summary>
    internal class PokerPlay
    {
        public int Type;
        public int Value;
        public int Count;

        public PokerPlay(int type, int value, int count)
        {
            Type = type;
            Value = value;
            Count = count;
        }
    }

    /// <summary>
    /// What a poker play is and what beats what. Card ids 1 to 52 are the suits spade, heart, club,
    /// diamond, 13 each from A to K; 53 is the small joker and 54 the big one. A card's value runs
    /// 3 to 13 for 3 to K, then 14 for A, 15 for 2, 16 and 17 for the jokers: the value that the
    /// play messages carry and the sound ids read.
    /// </summary>
    internal abstract class PokerRules
    {
        /// <summary>Dou Di Zhu.</summary>
        public static readonly PokerRules Ddz = new DdzRules();
        /// <summary>The Jzd games (three, four, five seats and YsWangSan).</summary>
        public static readonly PokerRules Jzd = new JzdRules();

        public static int Value(int id)
        {
            if (id == 53) return 16;
            if (id == 54) return 17;
            int face = (id - 1) % 13 + 1;
            return face == 1 ? 14 : face == 2 ? 15 : face;
        }

        /// <summary>Heart or diamond.</summary>
        public static bool IsRedSuit(int id)
        {
            int suit = (id - 1) / 13;
            return id <= 52 && (suit == 1 || suit == 3);
        }

        public static int[] ToIds(IEnumerable<string> ids)
        {
            List<int> list = new List<int>();
            foreach (string s in ids)
            {
                int v;
                if (int.TryParse(s, out v) && v > 0 && v < 55)
                {
                    list.Add(v);
                }
            }
            return list.ToArray();
        }

        public static int[] ToIds(string csv)
        {
            return string.IsNullOrEmpty(csv) ? new int[0] : ToIds(csv.Split(','));
        }

        /// <summary>The play the cards make, or null when they make none.</summary>
        public abstract PokerPlay Analyze(int[] ids);

        /// <summary>True when play beats the earlier play (both valid).</summary>
        public abstract bool Beats(PokerPlay play, PokerPlay earlier);

        /// <summary>The type code of a pass.</summary>
        public abstract int PassType { get; }

        /// <summary>True when the cards make a play and, when toBeat holds cards, beat them.</summary>
        public bool CanPlay(int[] ids, int[] toBeat)
        {
            PokerPlay play = Analyze(ids);
            if (play == null)
            {
                return false;
            }
            if (toBeat == null || toBeat.Length == 0)
            {
                return true;
            }
            PokerPlay earlier = Analyze(toBeat);
            return earlier == null || Beats(play, earlier);
        }

        /// <summary>
        /// The smallest play out of hand that holds the card mustContain (any card when 0) and beats
        /// toBeat (leads when toBeat is empty), or null when there is none. A lead offers all cards
        /// of the card's value that make a play together, else the card alone.
        /// </summary>
        public int[] FindPlay(int[] hand, int mustContain, int[] toBeat)
        {
            if (hand == null || hand.Length == 0)
            {
                return null;
            }
            List<int> rest = hand.ToList();
            if (mustContain > 0)
            {
                if (!rest.Remove(mustContain))
                {
                    return null;
                }
            }
            PokerPlay earlier = (toBeat != null && toBeat.Length > 0) ? Analyze(toBeat) : null;
            if (earlier == null)
            {
                if (mustContain <= 0)
                {
                    int lowest = hand.OrderBy(Value).First();
                    return FindPlay(hand, lowest, null);
                }
                int[] same = hand.Where(c => Value(c) == Value(mustContain)).ToArray();
                return Analyze(same) != null ? same : new int[] { mustContain };
            }
            int[] best = null;
            long bestScore = long.MaxValue;
            foreach (int size in SizesToTry(earlier))
            {
                int need = mustContain > 0 ? size - 1 : size;
                if (need < 0 || need > rest.Count)
                {
                    continue;
                }
                foreach (int[] pick in Choose(rest.OrderBy(Value).ToArray(), need))
                {
                    int[] cards = mustContain > 0 ? pick.Concat(new int[] { mustContain }).ToArray() : pick;
                    PokerPlay play = Analyze(cards);
                    if (play == null || !Beats(play, earlier))
                    {
                        continue;
                    }
                    long score = (play.Type == earlier.Type ? 0L : 1000000L) + play.Value * 1000L + cards.Sum(Value);
                    if (score < bestScore)
                    {
                        bestScore = score;
                        best = cards;
                    }
                }
            }
            return best;
        }

        /// <summary>The card counts a play beating earlier can have.</summary>
        protected abstract IEnumerable<int> SizesToTry(PokerPlay earlier);

        private static IEnumerable<int[]> Choose(int[] items, int k)
        {
            if (k == 0)
            {
                yield return new int[0];
                yield break;
            }
            int[] idx = new int[k];
            for (int i = 0; i < k; i++) idx[i] = i;
            while (true)
            {
                int[] pick = new int[k];
                for (int i = 0; i < k; i++) pick[i] = items[idx[i]];
                yield return pick;
                int j = k - 1;
                while (j >= 0 && idx[j] == items.Length - k + j) j--;
                if (j < 0) yield break;
                idx[j]++;
                for (int i = j + 1; i < k; i++) idx[i] = idx[i - 1] + 1;
            }
        }

        /// <summary>Count of cards per value, highest count first, then highest value.</summary>
        protected static List<KeyValuePair<int, int>> Groups(int[] ids)
        {
            return ids.GroupBy(Value).Select(g => new KeyValuePair<int, int>(g.Key, g.Count()))
                .OrderByDescending(p => p.Value).ThenByDescending(p => p.Key).ToList();
        }

        /// <summary>True when the values run one by one with no gap and stay at or under A.</summary>
        protected static bool Consecutive(List<int> values)
        {
            values.Sort();
            if (values[values.Count - 1] > 14)
            {
                return false;
            }
            for (int i = 1; i < values.Count; i++)
            {
                if (values[i] != values[i - 1] + 1)
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Dou Di Zhu: 0 single, 1 pair, 2 triple, 3 triple with one, 4 triple with a pair, 5 straight
    /// (five or more), 6 pairs in a row (three or more), 7 triples in a row, 8 triples in a row
    /// with one or a pair each, 9 four with two, 10 four with two pairs, 11 bomb (four of a kind),
    /// 12 rocket (both jokers), 13 pass. A rocket beats all, a bomb beats any other type, and
    /// otherwise a play beats one of the same type and card count with a higher value.
    /// </summary>
    internal class DdzRules : PokerRules
    {
        public const int Single = 0, Pair = 1, Triple = 2, TripleOne = 3, TriplePair = 4, Straight = 5,
            PairRun = 6, Plane = 7, PlaneWings = 8, FourTwo = 9, FourTwoPairs = 10, Bomb = 11, Rocket = 12, Pass = 13;

        public override int PassType { get { return Pass; } }

        public override PokerPlay Analyze(int[] ids)
        {
            if (ids == null || ids.Length == 0 || ids.Distinct().Count() != ids.Length)
            {
                return null;
            }
            int n = ids.Length;
            if (n == 2 && ids.Contains(53) && ids.Contains(54))
            {
                return new PokerPlay(Rocket, 17, 2);
            }
            List<KeyValuePair<int, int>> g = Groups(ids);
            int top = g[0].Value;
            if (g.Count == 1)
            {
                if (n == 1) return new PokerPlay(Single, g[0].Key, 1);
                if (n == 2) return new PokerPlay(Pair, g[0].Key, 2);
                if (n == 3) return new PokerPlay(Triple, g[0].Key, 3);
                if (n == 4) return new PokerPlay(Bomb, g[0].Key, 4);
            }
            if (top == 3 && g.Count == 2)
            {
                if (n == 4) return new PokerPlay(TripleOne, g[0].Key, 4);
                if (n == 5 && g[1].Value == 2) return new PokerPlay(TriplePair, g[0].Key, 5);
            }
            if (top == 4)
            {
                int rest = n - 4;
                if (rest == 2 && g.Count <= 3) return new PokerPlay(FourTwo, g[0].Key, n);
                if (rest == 4 && g.Count == 3 && g[1].Value == 2 && g[2].Value == 2) return new PokerPlay(FourTwoPairs, g[0].Key, n);
            }
            if (g.All(p => p.Value == 1) && n >= 5 && Consecutive(g.Select(p => p.Key).ToList()))
            {
                return new PokerPlay(Straight, g.Min(p => p.Key), n);
            }
            if (g.All(p => p.Value == 2) && g.Count >= 3 && Consecutive(g.Select(p => p.Key).ToList()))
            {
                return new PokerPlay(PairRun, g.Min(p => p.Key), n);
            }
            // Triples in a row, alone or each with one card or one pair.
            List<int> triples = g.Where(p => p.Value >= 3).Select(p => p.Key).ToList();
            for (int len = triples.Count; len >= 2; len--)
            {
                for (int start = 0; start + len <= triples.Count; start++)
                {
                    List<int> run = triples.OrderBy(v => v).Skip(start).Take(len).ToList();
                    if (!Consecutive(new List<int>(run)))
                    {
                        continue;
                    }
                    int rest = n - 3 * len;
                    if (rest == 0)
                    {
                        return new PokerPlay(Plane, run.Min(), n);
                    }
                    if (rest == len)
                    {
                        return new PokerPlay(PlaneWings, run.Min(), n);
                    }
                    if (rest == 2 * len)
                    {
                        int[] wings = ids.Where(c => !run.Contains(Value(c))).ToArray();
                        if (Groups(wings).All(p => p.Value % 2 == 0) && !wings.Contains(53) && !wings.Contains(54))
                        {
                            return new PokerPlay(PlaneWings, run.Min(), n);
                        }
                    }
                }
            }
            return null;
        }

        public override bool Beats(PokerPlay play, PokerPlay earlier)
        {
            if (play.Type == Rocket) return true;
            if (earlier.Type == Rocket) return false;
            if (play.Type == Bomb && earlier.Type != Bomb) return true;
            return play.Type == earlier.Type && play.Count == earlier.Count && play.Value > earlier.Value;
        }

        protected override IEnumerable<int> SizesToTry(PokerPlay earlier)
        {
            if (earlier.Type != Bomb && earlier.Type != Rocket) yield return earlier.Count;
            if (earlier.Type != Rocket) yield return 4;
            yield return 2;
        }
    }

    /// <summary>
    /// The Jzd games: 0 single, 1 pair, 2 straight (three or more), 3 pairs in a row (two or more),
    /// 4 bomb (three or four of a kind), 5 the red aces (heart and diamond A), 6 both jokers, 7 the
    /// red fives, 9 the red fours, 8 pass. The special plays rank bomb, red fours, red fives, red
    /// aces, jokers, each beating all below it and every ordinary play; bombs compare by size,
    /// then value; ordinary plays as in Dou Di Zhu.
    /// </summary>
    internal class JzdRules : PokerRules
    {
        public const int Single = 0, Pair = 1, Straight = 2, PairRun = 3, Bomb = 4, Hong = 5, Wangzha = 6,
            DuiHong5 = 7, Pass = 8, DuiHong4 = 9;

        public override int PassType { get { return Pass; } }

        /// <summary>Strength of the special plays; 0 for ordinary ones.</summary>
        private static int Rank(int type)
        {
            switch (type)
            {
                case Bomb: return 1;
                case DuiHong4: return 2;
                case DuiHong5: return 3;
                case Hong: return 4;
                case Wangzha: return 5;
                default: return 0;
            }
        }

        public override PokerPlay Analyze(int[] ids)
        {
            if (ids == null || ids.Length == 0 || ids.Distinct().Count() != ids.Length)
            {
                return null;
            }
            int n = ids.Length;
            if (n == 2)
            {
                if (ids.Contains(53) && ids.Contains(54)) return new PokerPlay(Wangzha, 17, 2);
                if (ids.All(IsRedSuit) && Value(ids[0]) == Value(ids[1]))
                {
                    int v = Value(ids[0]);
                    if (v == 14) return new PokerPlay(Hong, v, 2);
                    if (v == 5) return new PokerPlay(DuiHong5, v, 2);
                    if (v == 4) return new PokerPlay(DuiHong4, v, 2);
                }
            }
            List<KeyValuePair<int, int>> g = Groups(ids);
            if (g.Count == 1)
            {
                if (n == 1) return new PokerPlay(Single, g[0].Key, 1);
                if (n == 2) return new PokerPlay(Pair, g[0].Key, 2);
                if (n == 3 || n == 4) return new PokerPlay(Bomb, g[0].Key, n);
            }
            if (g.All(p => p.Value == 1) && n >= 3 && Consecutive(g.Select(p => p.Key).ToList()))
            {
                return new PokerPlay(Straight, g.Min(p => p.Key), n);
            }
            if (g.All(p => p.Value == 2) && g.Count >= 2 && Consecutive(g.Select(p => p.Key).ToList()))
            {
                return new PokerPlay(PairRun, g.Min(p => p.Key), n);
            }
            return null;
        }

        public override bool Beats(PokerPlay play, PokerPlay earlier)
        {
            int a = Rank(play.Type), b = Rank(earlier.Type);
            if (a != b) return a > b;
            if (play.Type == Bomb)
            {
                return play.Count != earlier.Count ? play.Count > earlier.Count : play.Value > earlier.Value;
            }
            if (a > 0) return false;
            return play.Type == earlier.Type && play.Count == earlier.Count && play.Value > earlier.Value;
        }

        protected override IEnumerable<int> SizesToTry(PokerPlay earlier)
        {
            if (Rank(earlier.Type) == 0) yield return earlier.Count;
            yield return 3;
            yield return 4;
            yield return 2;
        }
    }
}
