using System;
using System.Collections.Generic;

namespace RenvoVio.BaseCom.Mahjong
{
    /// <summary>
    /// The ting prompt of this client's hand, worked out on the client: with a tile to discard
    /// (3n+2 concealed tiles), which discards leave a ready hand and the tiles that then win; while
    /// waiting (3n+1 tiles), the tiles that win. A winning hand is four sets (pung or chow; honours
    /// only pung) and a pair, or seven pairs. Tile ids are as MahjongTile describes.
    /// The table game supplies the hand and the tiles seen on the table.
    /// </summary>
    public static class TingPromptList
    {
        /// <summary>This client's concealed tiles.</summary>
        public static Func<IList<string>> HandSource;

        /// <summary>Tiles seen on the table: discards and shown groups of every seat.</summary>
        public static Func<IEnumerable<string>> SeenSource;

        /// <summary>Ready-hand choices for the current hand, or null when there is none (or no discard is due).</summary>
        public static List<TingPrompt> GetTingPromptList()
        {
            IList<string> hand = HandSource != null ? HandSource() : null;
            if (hand == null || hand.Count % 3 != 2)
            {
                return null;
            }
            List<TingPrompt> list = GetTingPrompts(hand, SeenSource != null ? SeenSource() : null);
            return list.Count > 0 ? list : null;
        }

        /// <summary>Winning tiles of the current waiting hand, or null when it is not ready.</summary>
        public static List<HuCardItem> GetHuPromptList()
        {
            IList<string> hand = HandSource != null ? HandSource() : null;
            if (hand == null || hand.Count % 3 != 1)
            {
                return null;
            }
            List<HuCardItem> list = GetHuCards(hand, SeenSource != null ? SeenSource() : null);
            return list.Count > 0 ? list : null;
        }

        /// <summary>For each distinct tile of a 3n+2 hand whose discard leaves a ready hand: the winning tiles.</summary>
        public static List<TingPrompt> GetTingPrompts(IList<string> hand, IEnumerable<string> seen)
        {
            List<TingPrompt> result = new List<TingPrompt>();
            List<string> done = new List<string>();
            List<string> seenList = seen != null ? new List<string>(seen) : new List<string>();
            foreach (string tile in hand)
            {
                if (done.Contains(tile))
                {
                    continue;
                }
                done.Add(tile);
                List<string> rest = new List<string>(hand);
                rest.Remove(tile);
                List<string> seenAfter = new List<string>(seenList);
                seenAfter.Add(tile);
                List<HuCardItem> hu = GetHuCards(rest, seenAfter);
                if (hu.Count > 0)
                {
                    TingPrompt prompt = new TingPrompt();
                    prompt.playout_card = new MahjongTile(tile);
                    prompt.hucard_list = hu;
                    result.Add(prompt);
                }
            }
            return result;
        }

        /// <summary>The tiles that complete a 3n+1 hand, with the copies still unseen and the fan of the win.</summary>
        public static List<HuCardItem> GetHuCards(IList<string> hand, IEnumerable<string> seen)
        {
            List<HuCardItem> result = new List<HuCardItem>();
            int[] counts = Count(hand);
            if (counts == null)
            {
                return result;
            }
            int[] seenCounts = Count(seen ?? new string[0]) ?? new int[50];
            for (int index = 11; index <= 47; index++)
            {
                if (!IsTile(index) || counts[index] >= 4)
                {
                    continue;
                }
                counts[index]++;
                if (IsHu(counts))
                {
                    HuCardItem item = new HuCardItem();
                    item.hu_card = new MahjongTile(index.ToString());
                    item.leftcard_num = Math.Max(0, 4 - (counts[index] - 1) - seenCounts[index]);
                    item.fan_count = Fan(counts);
                    result.Add(item);
                }
                counts[index]--;
            }
            return result;
        }

        /// <summary>True when the tiles (3n+2 of them) make a winning hand.</summary>
        public static bool IsHu(IList<string> tiles)
        {
            int[] counts = Count(tiles);
            return counts != null && IsHu(counts);
        }

        /// <summary>
        /// Fan of a winning hand: 1, one more for seven pairs, one more for all pungs, two more for
        /// a single suit without honours.
        /// </summary>
        public static int Fan(int[] counts)
        {
            int fan = 1;
            if (IsSevenPairs(counts))
            {
                fan += 1;
            }
            else if (IsAllPungs(counts))
            {
                fan += 1;
            }
            int suits = 0;
            bool honours = false;
            for (int suit = 1; suit <= 4; suit++)
            {
                for (int rank = 1; rank <= 9; rank++)
                {
                    if (counts[suit * 10 + rank] > 0)
                    {
                        if (suit == 4)
                        {
                            honours = true;
                        }
                        else
                        {
                            suits |= 1 << suit;
                        }
                    }
                }
            }
            if (!honours && (suits == 2 || suits == 4 || suits == 8))
            {
                fan += 2;
            }
            return fan;
        }

        private static bool IsTile(int index)
        {
            int suit = index / 10;
            int rank = index % 10;
            return suit >= 1 && suit <= 4 && rank >= 1 && (suit < 4 ? rank <= 9 : rank <= 7);
        }

        /// <summary>Counts by tile id (11..47); null when a tile is not a valid id.</summary>
        private static int[] Count(IEnumerable<string> tiles)
        {
            int[] counts = new int[50];
            foreach (string t in tiles)
            {
                int index;
                if (t == null || t.Length != 2 || !int.TryParse(t, out index) || !IsTile(index))
                {
                    return null;
                }
                counts[index]++;
            }
            return counts;
        }

        private static bool IsHu(int[] counts)
        {
            int total = 0;
            for (int i = 0; i < counts.Length; i++)
            {
                total += counts[i];
            }
            if (total % 3 != 2)
            {
                return false;
            }
            if (total == 14 && IsSevenPairs(counts))
            {
                return true;
            }
            for (int i = 11; i <= 47; i++)
            {
                if (counts[i] >= 2)
                {
                    counts[i] -= 2;
                    bool ok = Sets(counts, 11);
                    counts[i] += 2;
                    if (ok)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>True when the tiles from index on split into pungs and chows.</summary>
        private static bool Sets(int[] counts, int from)
        {
            int i = from;
            while (i <= 47 && counts[i] == 0)
            {
                i++;
            }
            if (i > 47)
            {
                return true;
            }
            if (counts[i] >= 3)
            {
                counts[i] -= 3;
                bool ok = Sets(counts, i);
                counts[i] += 3;
                if (ok)
                {
                    return true;
                }
            }
            if (i / 10 < 4 && i % 10 <= 7 && counts[i + 1] > 0 && counts[i + 2] > 0)
            {
                counts[i]--;
                counts[i + 1]--;
                counts[i + 2]--;
                bool ok = Sets(counts, i);
                counts[i]++;
                counts[i + 1]++;
                counts[i + 2]++;
                if (ok)
                {
                    return true;
                }
            }
            return false;
        }

        private static bool IsSevenPairs(int[] counts)
        {
            int total = 0;
            for (int i = 0; i < counts.Length; i++)
            {
                if (counts[i] % 2 != 0)
                {
                    return false;
                }
                total += counts[i];
            }
            return total == 14;
        }

        private static bool IsAllPungs(int[] counts)
        {
            int pairs = 0;
            for (int i = 0; i < counts.Length; i++)
            {
                if (counts[i] == 0)
                {
                    continue;
                }
                if (counts[i] == 2)
                {
                    pairs++;
                }
                else if (counts[i] != 3)
                {
                    return false;
                }
            }
            return pairs == 1;
        }
    }
}
