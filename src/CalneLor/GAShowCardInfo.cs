using System;
using System.Collections.Generic;
using UnityEngine;
using PelleVex;
using RenvoVio.BaseCom;

namespace CalneLor
{
    /// <summary>
    /// One shown group of tiles (peng, gang, chi, kou, ...) in front of a seat: its kind, its
    /// tiles and the model that shows it. Each game variant builds its own models.
    /// </summary>
    public class GAShowCardInfo
    {
        protected ShowCardType _type;
        protected List<string> _cards = new List<string>();
        protected GAPlayerSite _site;
        protected GameObject _go;
        protected float _distance;
        protected Animation _aEffect;
        protected Transform _tEffect;

        public ShowCardType Type { get { return _type; } }
        public List<string> Cards { get { return _cards; } set { _cards = value; } }
        public GAPlayerSite Site { get { return _site; } }
        public float Distance { get { return _distance; } }

        /// <summary>The model of the group, put under the seat's meld row.</summary>
        public Transform Down { get { return _go != null ? _go.transform : null; } }

        public virtual int GetKouPaiCount { get { return 0; } }
        public virtual int GetKouPaiCountByEventCard { get { return 0; } }
        public virtual int GetEventCount { get { return 1; } }

        /// <summary>Puts the tiles' faces on the model.</summary>
        public virtual void Func_Init()
        {
        }

        /// <summary>Shadows of the model's tiles as a seat side shows them.</summary>
        public virtual void Func_InitShadow()
        {
            if (_go == null)
            {
                return;
            }
            foreach (Transform t in _go.transform)
            {
                Transform shadow = t.Find("shadow");
                if (shadow != null)
                {
                    shadow.gameObject.SetActive(_site == GAPlayerSite.MySite || _site == GAPlayerSite.Opposite);
                }
            }
        }

        /// <summary>Hides the shadows of the group's tiles.</summary>
        public virtual void HideShadow()
        {
            if (_go == null)
            {
                return;
            }
            foreach (Transform t in _go.transform)
            {
                Transform shadow = t.Find("shadow");
                if (shadow != null)
                {
                    shadow.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>Marks the group's tiles equal to the tile just drawn.</summary>
        public virtual void Func_GetCard(string curCard, List<GameObject> sameDowncards)
        {
            if (_go == null || sameDowncards == null)
            {
                return;
            }
            int index = 0;
            foreach (Transform t in _go.transform)
            {
                if (!t.name.Contains("Mahjong"))
                {
                    continue;
                }
                if (index < _cards.Count && _cards[index].Equals(curCard))
                {
                    sameDowncards.Add(t.gameObject);
                }
                index++;
            }
        }

        /// <summary>Plays the flash of a group just claimed.</summary>
        public virtual void PlayEffect()
        {
            if (_tEffect != null)
            {
                _tEffect.gameObject.SetActive(false);
                _tEffect.gameObject.SetActive(true);
            }
            if (_aEffect != null)
            {
                _aEffect.enabled = true;
                _aEffect.Play();
            }
        }

        /// <summary>Removes the group's model.</summary>
        public virtual void Func_Destory()
        {
            if (_go != null)
            {
                UnityEngine.Object.Destroy(_go);
                _go = null;
            }
        }

        /// <summary>Plays the effect of the group being shown.</summary>
        public virtual void Func_PlayFlopEffect()
        {
            if (_tEffect != null)
            {
                _tEffect.gameObject.SetActive(true);
            }
            if (_aEffect != null)
            {
                _aEffect.enabled = true;
                _aEffect.Play();
            }
        }

        /// <summary>
        /// The group of a message "type,tile,tile,..." for the game being played (type codes
        /// differ between the variants).
        /// </summary>
        public static GAShowCardInfo GetShowCardInfo(string msg, GAPlayerSite site)
        {
            switch (GlobalVar.GetGameIdType(GlobalVar.GAME_ID))
            {
                case GameId_Type.KhYs_3:
                case GameId_Type.YSMJ:
                case GameId_Type.KhYs_4:
                case GameId_Type.YANSHAN:
                case GameId_Type.YANSHAN_LAICHENG:
                case GameId_Type.YASHAN_FANGCHENGMAJIANG:
                case GameId_Type.YASHAN_HUANGYANMAJIANG:
                case GameId_Type.REN_GAME_YANSHAN_MAHJONG:
                case GameId_Type.REN_GAME_YANSHAN_MAHJONG2:
                case GameId_Type.REN_GAME_YANSHAN_MAHJONG4:
                    {
                        string[] parts = msg.Split(',');
                        int type = Convert.ToInt32(parts[0]);
                        if (type >= 10)
                        {
                            return new YanShanShowCardInfo(msg, site);
                        }
                        string tiles = string.Join(string.Empty, parts, 1, parts.Length - 1);
                        return new YanShanShowCardInfo(site, parts[0], tiles, parts.Length - 1, new string('0', parts.Length - 1));
                    }
                case GameId_Type.KhTd_4:
                case GameId_Type.TDHMJ:
                case GameId_Type.TDH:
                case GameId_Type.TDHF:
                    return new TuiDaoHuShowCardInfo(msg, site);
                default:
                    return new MengCunShowCardInfo(msg, site);
            }
        }

        /// <summary>A group of a known kind: its tiles (two characters a tile) and the seat it came from.</summary>
        public static GAShowCardInfo GetShowCardInfo(ShowCardType type, string cards, string from, GAPlayerSite site)
        {
            List<string> parts = new List<string>();
            parts.Add(((int)type).ToString());
            for (int i = 0; i + 1 < cards.Length; i += 2)
            {
                parts.Add(cards.Substring(i, 2));
            }
            return GetShowCardInfo(string.Join(",", parts.ToArray()), site);
        }

        /// <summary>Meld kind of a message code: the codes are the declaration order of ShowCardType.</summary>
        public static ShowCardType ConvertType(string code)
        {
            int value;
            if (int.TryParse(code, out value) && Enum.IsDefined(typeof(ShowCardType), value))
            {
                return (ShowCardType)value;
            }
            return ShowCardType.DANZHANG;
        }
    }
}
