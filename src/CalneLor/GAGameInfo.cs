/*
 * Holds one round's result: win and lose seats, the current card, a cards string and one
 * bankruptcy value per seat. The constructor sets the result and marks IsInit; Func_Reset returns
 * win and lose to -2, clears IsInit and empties the bankruptcy list, so one instance can be reused
 * across rounds. Func_InitBankruptcyInfo fills that list with four seat values.
 */
using System.Collections.Generic;
using System;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;
using RenvoVio.GameHall;
using RenvoVio.BaseCom;
using PelleVex;

namespace CalneLor
{
    public class GAGameInfo
    {
        private GAGameType _gType;
        private string _name = string.Empty;
        /// <summary>
        /// -2 is what both the initializer and Func_Reset use while no result is held.
        /// </summary>
        private int _win = -2;
        private int _lose = -2;
        private string _curCard = string.Empty;
        private string _cards = string.Empty;
        private bool _isInit = false;
        private List<int> _isBankruptcy = null;
        public GAGameInfo(int win, int lose, string card)
        {
            this._win = win;
            this._lose = lose;
            this._curCard = card;
            this._isInit = true;
            // Either branch leaves a non-null, empty list, so BankruptcyInfo and
            // Func_InitBankruptcyInfo can use it directly.
            if (this._isBankruptcy == null)
            {
                this._isBankruptcy = new List<int>();
            }
            else 
            {
                this._isBankruptcy.Clear();
            }
        }

        public void Func_Reset() 
        {
            this._isInit = false;
            this._win = -2;
            this._lose = -2;
            if (this._isBankruptcy == null)
            {
                this._isBankruptcy = new List<int>();
            }
            else
            {
                this._isBankruptcy.Clear();
            }
        }

        public GAGameType GType 
        {
            set { this._gType = value; }
            get { return this._gType; }
        }

        public string Name 
        {
            get { return this._name; }
        }

        public int WinSite 
        {
            get { return this._win; }
        }

        public int LoseSite 
        {
            get { return this._lose; }
        }

        public string Cards 
        {
            get { return this._cards; }
            set { this._cards = value; }
        }

        public string CurCard 
        {
            get { return this._curCard; }
        }

        public bool IsInit 
        {
            get { return this._isInit; }
        }

        public List<int> BankruptcyInfo 
        {
            get { return this._isBankruptcy; }
        }

        /// <summary>
        /// Replaces the list with four values in seat order 0 to 3; a null string converts to 0,
        /// non-numeric text throws FormatException.
        /// </summary>
        public void Func_InitBankruptcyInfo(string site0,string site1,string site2,string site3) 
        {
            this._isBankruptcy.Clear();
            this._isBankruptcy.Add(Convert.ToInt32(site0));
            this._isBankruptcy.Add(Convert.ToInt32(site1));
            this._isBankruptcy.Add(Convert.ToInt32(site2));
            this._isBankruptcy.Add(Convert.ToInt32(site3));
        }
    }
}
