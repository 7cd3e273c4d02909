// Stand-in for the game's servers: the server side's own check of mahjong hands (win, ting, fan,
// chi options) and the server-side player's choice of discard.
using System;
using System.Collections.Generic;

namespace Server.Mahjong
{
    /// <summary>
    /// A winning hand is four sets (pung, or chow within a suit; honours only pung) and a pair,
    /// or seven pairs. Fan: 1, +1 seven pairs or all pungs, +2 a single suit without honours.
    /// </summary>
    public static class MahjongRules
    {
        static int[] Count(IEnumerable<string> tiles)
        {
            int[] c = new int[50];
            foreach (string t in tiles)
                c[int.Parse(t)]++;
            return c;
        }

        public static bool IsHu(List<string> tiles)
        {
            if (tiles.Count % 3 != 2)
                return false;
            int[] c = Count(tiles);
            if (tiles.Count == 14 && SevenPairs(c))
                return true;
            for (int i = 11; i <= 47; i++)
            {
                if (c[i] < 2)
                    continue;
                c[i] -= 2;
                bool ok = Sets(c);
                c[i] += 2;
                if (ok)
                    return true;
            }
            return false;
        }

        static bool Sets(int[] c)
        {
            int i = 11;
            while (i <= 47 && c[i] == 0)
                i++;
            if (i > 47)
                return true;
            if (c[i] >= 3)
            {
                c[i] -= 3;
                bool ok = Sets(c);
                c[i] += 3;
                if (ok)
                    return true;
            }
            if (i < 40 && i % 10 <= 7 && c[i + 1] > 0 && c[i + 2] > 0)
            {
                c[i]--; c[i + 1]--; c[i + 2]--;
                bool ok = Sets(c);
                c[i]++; c[i + 1]++; c[i + 2]++;
                if (ok)
                    return true;
            }
            return false;
        }

        static bool SevenPairs(int[] c)
        {
            for (int i = 0; i < c.Length; i++)
                if (c[i] % 2 != 0)
                    return false;
            return true;
        }

        static bool AllPungs(int[] c)
        {
            int pairs = 0;
            for (int i = 0; i < c.Length; i++)
            {
                if (c[i] == 2)
                    pairs++;
                else if (c[i] != 0 && c[i] != 3)
                    return false;
            }
            return pairs == 1;
        }

        static bool OneSuit(int[] c)
        {
            int suits = 0;
            for (int i = 11; i <= 47; i++)
                if (c[i] > 0)
                {
                    if (i > 40)
                        return false;
                    suits |= 1 << (i / 10);
                }
            return suits == 2 || suits == 4 || suits == 8;
        }

        public static int Fan(List<string> hand)
        {
            int[] c = Count(hand);
            int fan = 1;
            if (hand.Count == 14 && SevenPairs(c))
                fan++;
            else if (AllPungs(c))
                fan++;
            if (OneSuit(c))
                fan += 2;
            return fan;
        }

        /// <summary>The fans of a winning hand as "name_value,...".</summary>
        public static string FanNames(List<string> hand)
        {
            int[] c = Count(hand);
            List<string> f = new List<string>();
            f.Add("平胡_1");
            if (hand.Count == 14 && SevenPairs(c))
                f.Add("七对_1");
            else if (AllPungs(c))
                f.Add("碰碰胡_1");
            if (OneSuit(c))
                f.Add("清一色_2");
            return string.Join(",", f.ToArray());
        }

        /// <summary>True when a discard from the hand (3n+2 tiles) leaves it one tile short of a win.</summary>
        public static bool CanTing(List<string> hand)
        {
            foreach (string discard in hand)
            {
                List<string> rest = new List<string>(hand);
                rest.Remove(discard);
                for (int t = 11; t <= 47; t++)
                {
                    if (t % 10 == 0 || t > 40 && t % 10 > 7)
                        continue;
                    rest.Add(t.ToString());
                    bool hu = IsHu(rest);
                    rest.RemoveAt(rest.Count - 1);
                    if (hu)
                        return true;
                }
            }
            return false;
        }

        /// <summary>The pairs of hand tiles that make a chow with tile.</summary>
        public static List<string[]> Chis(List<string> hand, string tile)
        {
            List<string[]> result = new List<string[]>();
            int t = int.Parse(tile);
            if (t > 40)
                return result;
            int[][] shapes = { new[] { t + 1, t + 2 }, new[] { t - 1, t + 1 }, new[] { t - 2, t - 1 } };
            foreach (int[] s in shapes)
            {
                if (s[0] / 10 != t / 10 || s[1] / 10 != t / 10 || s[0] % 10 == 0 || s[1] % 10 == 0)
                    continue;
                if (hand.Contains(s[0].ToString()) && hand.Contains(s[1].ToString()))
                    result.Add(new[] { s[0].ToString(), s[1].ToString() });
            }
            return result;
        }

        /// <summary>
        /// The tile a server-side player lets go: the one with the fewest tiles of its kind and
        /// neighbours in the hand (lone honours first).
        /// </summary>
        public static string ChooseDiscard(List<string> hand)
        {
            int[] c = Count(hand);
            string best = hand[hand.Count - 1];
            int bestScore = int.MaxValue;
            foreach (string t in hand)
            {
                int i = int.Parse(t);
                int score = c[i] * 3;
                if (i < 40)
                {
                    score += (c[i - 1] + c[i + 1]) * 2 + c[Math.Max(0, i - 2)] + c[i + 2];
                }
                if (score < bestScore)
                {
                    bestScore = score;
                    best = t;
                }
            }
            return best;
        }
    }
}
