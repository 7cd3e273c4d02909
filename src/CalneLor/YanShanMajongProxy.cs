using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using PelleVex;
using RenvoVio.BaseCom;

namespace CalneLor
{
    /// <summary>
    /// Mahjong proxy of the YanShan games, which add the kou phase: before play each seat sets
    /// tiles aside (kou), shown face down or tinted. Tiles in kou messages are two characters each.
    /// </summary>
    public class YanShanMajongProxy : GAMahjongGameProxy
    {
        public YanShanMajongProxy()
        {
            KouCardSgCoLor = new Color(0.75f, 0.9f, 1f, 1f);
            sifuLaoData = new Dictionary<GAPlayerSite, string>();
            CurKouCard = string.Empty;
            HuKouCards = string.Empty;
        }

        /// <summary>Tint of the set-aside tiles.</summary>
        public Color KouCardSgCoLor { get; set; }

        /// <summary>Penalty text of each seat in the settlement.</summary>
        public Dictionary<GAPlayerSite, string> sifuLaoData { get; private set; }

        /// <summary>True while the seats choose the tiles to set aside.</summary>
        public bool IsKouPaiSection { get; set; }

        /// <summary>The tiles this client offers to set aside ("0" or empty for none).</summary>
        public string CurKouCard { get; set; }

        /// <summary>The set-aside tiles of the winner, shown in the settlement.</summary>
        public string HuKouCards { get; set; }

        /// <summary>Tiles this client picked while choosing; null outside the choice.</summary>
        public List<string> SelectXuanKouCard { get; set; }

        private List<int> PlayWays
        {
            get { return FriendTable.GetSpePlayWays() ?? new List<int>(); }
        }

        /// <summary>Play way 0 of a friend table: 0 no kou, 1 open kou, 2 hidden kou.</summary>
        public bool IsNoKou { get { return PlayWays.Count == 0 || PlayWays[0] == 0; } }
        public bool IsMingKou { get { return PlayWays.Count > 0 && PlayWays[0] == 1; } }
        public bool IsAnKou { get { return PlayWays.Count > 0 && PlayWays[0] == 2; } }

        /// <summary>A self-drawn win doubles the base score when the table's play ways hold 13.</summary>
        public bool IsZiMoFanDi
        {
            get
            {
                List<int> ways = PlayWays;
                for (int i = 3; i < ways.Count && i < 6; i++)
                {
                    if (ways[i] == 13)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>"111213" gives {"11","12","13"}; "0" or empty give none.</summary>
        public string[] Get_cards_array(string cards)
        {
            if (string.IsNullOrEmpty(cards) || cards == "0")
            {
                return new string[0];
            }
            if (cards.Contains(","))
            {
                return cards.Split(',');
            }
            string[] result = new string[cards.Length / 2];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = cards.Substring(i * 2, 2);
            }
            return result;
        }

        /// <summary>The tiles of "111213" as the comma list that a deal carries.</summary>
        public string GetSendCardString(string cards)
        {
            return string.Join(",", Get_cards_array(cards));
        }

        /// <summary>Tiles a seat has shown in groups (melds and kou).</summary>
        public int GetDownCardsCount(GAPlayerSite site)
        {
            if (!PlayerModels.ContainsKey(site))
            {
                return 0;
            }
            int count = 0;
            foreach (GAShowCardInfo info in PlayerModels[site].DownCards)
            {
                count += info.Cards.Count;
            }
            return count + Func_GetHandCardKouCount(site);
        }

        /// <summary>Slot of a seat's first hand tile: the slots before it hold its shown tiles.</summary>
        public int GetHandcardStartIndex(GAPlayerSite site)
        {
            return GetDownCardsCount(site);
        }

        public int GetMyHandcardStartIndex
        {
            get { return GetHandcardStartIndex(GAPlayerSite.MySite); }
        }

        /// <summary>Tiles a seat has really set aside (placeholders left out).</summary>
        public int GetRealKouCount(GAPlayerSite site)
        {
            if (!PlayerModels.ContainsKey(site))
            {
                return 0;
            }
            int count = 0;
            foreach (GAShowCardInfo info in PlayerModels[site].KouCards)
            {
                count += info.GetKouPaiCount;
            }
            return count;
        }

        /// <summary>Sends this client's kou choice: "J", the action number, ',' and the tiles.</summary>
        public void SendKouPaiAction(GASendPlayActionType type, string card)
        {
            string tiles = card;
            if (card == "-1" && SelectXuanKouCard != null)
            {
                StringBuilder sb = new StringBuilder();
                foreach (string c in SelectXuanKouCard)
                {
                    sb.Append(c);
                }
                tiles = sb.ToString();
            }
            Func_SendPlayAction(type, tiles);
            if (type == GASendPlayActionType.Confirm || type == GASendPlayActionType.CancerKou)
            {
                SelectXuanKouCard = null;
            }
        }
    }
}
