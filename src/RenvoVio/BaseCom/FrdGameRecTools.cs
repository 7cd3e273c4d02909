using System;
using System.Collections.Generic;

namespace RenvoVio.BaseCom
{
    /// <summary>Helpers for showing recorded mahjong hands.</summary>
    public static class FrdGameRecTools
    {
        /// <summary>
        /// The whole hand of a seat: its hand cards, then its kou cards (two characters a card;
        /// a first digit of 5 or more marks a kou card, which is the card of digit - 5).
        /// </summary>
        public static List<string> GetMjHandCards(List<string> handcards, string koupai_cards)
        {
            List<string> cards = handcards != null ? new List<string>(handcards) : new List<string>();
            if (string.IsNullOrEmpty(koupai_cards))
                return cards;
            for (int i = 0; i + 1 < koupai_cards.Length; i += 2)
            {
                string card = koupai_cards.Substring(i, 2);
                int kind;
                if (int.TryParse(card.Substring(0, 1), out kind) && kind >= 5)
                    card = (kind - 5) + card.Substring(1);
                cards.Add(card);
            }
            return cards;
        }
    }
}
