using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PelleVex;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;

namespace CalneLor
{
    /// <summary>
    /// Base of the YanShan mahjong table games. A YanShan deal comes in phases, the second
    /// character of the deal message: 0 the plain deal, 1 the banker and the tiles to set aside
    /// (kou), 2 the kou result with the hands to send out.
    /// </summary>
    public class YanShanMajongGameBase : GAMahjongGameBase
    {
        protected YanShanMajongProxy _ysproxy;
        protected int _sendIndex;

        public override void RegisterMediator()
        {
            Facade.RegisterProxy(new YanShanMajongProxy());
            Facade.RegisterMediator(new GAGameLoadingMediator());
            Facade.RegisterMediator(new YanShanGameMenuMediator());
            Facade.RegisterMediator(new YanShanDeskPlayerInfoMediator());
            Facade.RegisterMediator(new GASetBankerMediator());
            Facade.RegisterMediator(new YanshanHandCardMediator());
            Facade.RegisterMediator(new YanShanSettlementMediator());
        }

        public override void Func_Constructor()
        {
            base.Func_Constructor();
            _ysproxy = _gproxy as YanShanMajongProxy;
        }

        public override void Func_DealCards(string msg)
        {
            char phase = msg.Length > 1 ? msg[1] : '0';
            switch (phase)
            {
                case '1':
                    DealCardF1(msg.Substring(1));
                    break;
                case '2':
                    DealCardF2(msg.Substring(1));
                    break;
                default:
                    DealCardF0(msg);
                    break;
            }
        }

        /// <summary>The plain deal, in the format of GAMahjongGameBase.Func_DealCards.</summary>
        protected virtual void DealCardF0(string msg)
        {
            base.Func_DealCards(msg);
        }

        /// <summary>Banker and tiles to set aside: "1b0;b1;b2;b3;?;cards;lastSite".</summary>
        protected virtual void DealCardF1(string msg)
        {
            string[] cards = msg.Substring(1).Split(';');
            IsReady();
            SendNotification("SettlementMediatorhide");
            InitBanker("1" + string.Join(",", cards, 0, Math.Min(4, cards.Length)));
            if (cards.Length > 5)
            {
                _gproxy.PlayerModels[GAPlayerSite.MySite].RandomHandCards = _ysproxy.Get_cards_array(cards[5]);
            }
            GetF1CardEffect(0, cards.Length > 6 ? Convert.ToInt32(cards[6]) : 0, 0);
        }

        /// <summary>Kou result: "2d1;d2;hu,out;hu,out...", one "hu,out" field a seat.</summary>
        protected virtual void DealCardF2(string msg)
        {
            string[] cards = msg.Substring(1).Split(';');
            List<string> outs = new List<string>();
            for (int i = 2; i < cards.Length; i++)
            {
                string[] t = cards[i].Split(',');
                if (_gproxy.PlayerModels.ContainsKey((GAPlayerSite)(i - 2)))
                {
                    _gproxy.PlayerModels[(GAPlayerSite)(i - 2)].HandKouCards = _ysproxy.Get_cards_array(t[0]);
                }
                outs.Add(t.Length > 1 ? t[1] : "0");
            }
            string send = cards[0] + ";" + cards[1] + ";" + _ysproxy.GetSendCardString(outs.Count > 0 ? outs[0] : string.Empty);
            for (int i = 1; i < outs.Count; i++)
            {
                send += ";" + outs[i];
            }
            SendCard(send);
        }

        /// <summary>
        /// The four people settlement of GAMahjongGameBase, and after it each seat's "four groups"
        /// penalty (fields 15 to 18; "0" none), which the YanShan settlement view shows.
        /// </summary>
        public override void Func_Settlement(string msg)
        {
            base.Func_Settlement(msg);
            string[] array = msg.Split(';');
            _ysproxy.sifuLaoData.Clear();
            for (int i = 0; i < 4; i++)
            {
                _ysproxy.sifuLaoData[(GAPlayerSite)i] = array.Length > 15 + i ? array[15 + i] : "0";
            }
        }

        /// <summary>At a kou table the hand, once shown, plays the kou effect, which lets the play start (G2).</summary>
        protected override IEnumerator WaitForPlay(int rightCount, int oppoCount, int leftCount)
        {
            yield return base.WaitForPlay(rightCount, oppoCount, leftCount);
            if (!_ysproxy.IsNoKou)
                SendNotification(YanshanHandCardMediator.PLAYKOUPAIEFFECT);
        }

        /// <summary>Plays the deal effect from the seat that dealt last.</summary>
        protected void GetF1CardEffect(int field1, int lastSite, int field3)
        {
            _lastCardPosition = lastSite;
            SendNotification("DeskMediatorplay effect");
        }

        /// <summary>Deals the tiles of "d1;d2;hand;n1;n2;n3".</summary>
        protected void SendCard(string msg)
        {
            InitCardDate(msg, false);
            Func_GiveCards();
        }

        protected void InitSendIndex()
        {
            _sendIndex = 0;
        }

        /// <summary>The remaining tiles in a random order, as the kou phase shows them.</summary>
        protected string[] RandomCard(string[] cards)
        {
            string[] result = (string[])cards.Clone();
            System.Random random = new System.Random();
            for (int i = result.Length - 1; i > 0; i--)
            {
                int j = random.Next(i + 1);
                string t = result[i];
                result[i] = result[j];
                result[j] = t;
            }
            return result;
        }
    }
}
