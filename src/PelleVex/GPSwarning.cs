/*
 * Tracks which seats carry a GPS warning, mapping each seat number to a player name, beside public
 * references to the warning's UI objects. Callers add or remove entries with add, then read the
 * count and the names by position.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PelleVex
{
    public class GPSwarning
    {
        public GameObject _target;
        public Transform _Yellow_light;
        public Transform _Red_light;
        public Transform _Tip_left;
        public Transform _Tip_right;
        public int _nSite;
        public bool _bleft;
        public bool _bActive;
        public bool _bOpen;
        protected Dictionary<int, string> _Warning_info;

        public GPSwarning()
        {
            _Warning_info = new Dictionary<int, string>();
        }

        public bool HaveSame(int nSite)
        {
            if (_Warning_info.ContainsKey(nSite))
                return true;

            return false;
        }

        /// <summary>
        /// With bAdd true it inserts or overwrites the name for nSite; with false it removes nSite,
        /// doing nothing if the seat is absent.
        /// </summary>
        public void add(bool bAdd, int nSite, string name)
        {
            if (bAdd)
            {
                if (_Warning_info.ContainsKey(nSite))
                {
                    _Warning_info[nSite] = name;
                }
                else
                {
                    _Warning_info.Add(nSite, name);
                }
            }
            else
            {
                if (_Warning_info.ContainsKey(nSite))
                {
                    _Warning_info.Remove(nSite);
                }
            }
        }

        //得到警告数目
        public int WarningCount()
        {
            if (_Warning_info != null)
            {
                return _Warning_info.Count;
            }
            return 0;
        }

        public void ClearaLL()
        {
            _Warning_info.Clear();
        }

        /// <summary>
        /// Walks the dictionary to the nIndex-th entry in its enumeration order, not seat order; a
        /// negative or too-large index returns an empty string.
        /// </summary>
        public string PlayerName(int nIndex)
        {
            int nCount = 0;
            foreach (KeyValuePair<int, string> item in _Warning_info)
            {
                if (nCount == nIndex)
                    return item.Value;

                nCount++;
            }

            return string.Empty;
        }
    };
}
