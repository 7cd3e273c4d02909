namespace VelneRel
{
    using PelleVex;
    using RenvoVio.BaseCom;
    using RenvoVio.Client_Ddz;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// The cards on a poker table (Dou Di Zhu and the Jzd games share it): the local hand and each
    /// seat's played cards as card objects named by their ids, the bottom cards, the bundles still
    /// loading, and the card faces. Ids 1 to 52 are the suits in the order spade, heart, club,
    /// diamond, 13 each from A to K; 53 is the small joker and 54 the big one.
    /// </summary>
    public class GAPokerManager
    {
        private static GAPokerManager _instance;

        /// <summary>The table's mediator bundles still loading; the table starts when it is empty.</summary>
        public List<string> bundleNameVar = new List<string>();
        /// <summary>The local hand, left to right.</summary>
        public List<GameObject> lMyPokerVar = new List<GameObject>();
        /// <summary>The ids added to the hand by the last refresh (the bottom cards).</summary>
        public List<string> lAddPokersVar = new List<string>();
        /// <summary>The cards each seat played last, seat 0 to 4.</summary>
        public List<GameObject> lpokerMySendVar = new List<GameObject>();
        public List<GameObject> lpokerp1sendVar = new List<GameObject>();
        public List<GameObject> lpokerp2sendVar = new List<GameObject>();
        public List<GameObject> lpokerp3sendVar = new List<GameObject>();
        public List<GameObject> lpokerp4sendVar = new List<GameObject>();
        /// <summary>The bottom cards' ids.</summary>
        public List<string> sDipaiVar = new List<string>();
        /// <summary>Counts the bid turns of a hand.</summary>
        public int jCountVar;
        /// <summary>False while the hand is being dealt; isSendPokerVar is its opposite.</summary>
        public bool isSendOverVar = true;
        public bool isSendPokerVar;
        /// <summary>True once the championship this table belongs to has ended.</summary>
        public bool Func_ChampinShipGameed;

        /// <summary>Cards marked by a press or a drag over them.</summary>
        private readonly HashSet<GameObject> _pressed = new HashSet<GameObject>();

        public static GAPokerManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GAPokerManager();
                }
                return _instance;
            }
        }

        /// <summary>Suit of a card: 0 spade, 1 heart, 2 club, 3 diamond; 4 for the jokers.</summary>
        public static int Func_GetSuit(int id)
        {
            return id > 52 ? 4 : (id - 1) / 13;
        }

        /// <summary>Face of a card: 1 (A) to 13 (K); 14 small joker, 15 big joker.</summary>
        public static int Func_GetFace(int id)
        {
            return id > 52 ? id - 39 : (id - 1) % 13 + 1;
        }

        private static bool IsRed(int id)
        {
            return id == 54 || Func_GetSuit(id) == 1 || Func_GetSuit(id) == 3;
        }

        public string Func_GetPrefixTextureName()
        {
            return "poker_";
        }

        /// <summary>Texture name of the card's number: red or black, then the face.</summary>
        public string Func_GetPokerPoint(int id)
        {
            if (id > 52)
            {
                return Func_GetPrefixTextureName() + (id == 54 ? "dawang" : "xiaowang");
            }
            return Func_GetPrefixTextureName() + (IsRed(id) ? "r" : "b") + Func_GetFace(id);
        }

        /// <summary>Texture name of the card's suit.</summary>
        public string Func_GetPokerType(int id)
        {
            if (id > 52)
            {
                return Func_GetPrefixTextureName() + (id == 54 ? "joker_r" : "joker_b");
            }
            return Func_GetPrefixTextureName() + "suit" + Func_GetSuit(id);
        }

        /// <summary>Red numbers for hearts, diamonds and the big joker, black for the rest.</summary>
        public void Func_SetPokerPointColor(GameObject go, int id)
        {
            if (go == null)
            {
                return;
            }
            Transform num = go.transform.Find("num");
            UIWidget widget = num != null ? num.GetComponent<UIWidget>() : null;
            if (widget != null)
            {
                widget.color = IsRed(id) ? new Color(0.8f, 0f, 0f, 1f) : Color.black;
            }
        }

        /// <summary>A card made from the template under parent, named by its id, face set.</summary>
        public GameObject Func_CreatePokerById(int id, Transform parent, GameObject template)
        {
            GameObject go = Object.Instantiate(template);
            go.transform.parent = parent;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
            Func_UpdatePokerById(go, id);
            return go;
        }

        /// <summary>The played-card form of the five-seat tables.</summary>
        public GameObject Func_CreateJzdFiveSendPokerById(int id, Transform parent, GameObject template)
        {
            return Func_CreatePokerById(id, parent, template);
        }

        /// <summary>The hand card form of YsWangSan.</summary>
        public GameObject Func_CreateYsWangSanPokerById(int id, Transform parent, GameObject template)
        {
            return Func_CreatePokerById(id, parent, template);
        }

        /// <summary>Names the card object by the id and sets its number and suit faces.</summary>
        public void Func_UpdatePokerById(GameObject go, int id)
        {
            go.name = id.ToString();
            _pressed.Remove(go);
            Transform face = go.transform.Find("cardnomal");
            if (face == null)
            {
                face = go.transform;
            }
            GAPokerResManager res = GAPokerResManager.InstanceVar;
            Transform num = face.Find("num");
            if (num != null && num.GetComponent<UITexture>() != null)
            {
                num.GetComponent<UITexture>().mainTexture = res.Func_GetCurTextureByName(Func_GetPokerPoint(id));
            }
            Transform type = face.Find("type");
            if (type != null && type.GetComponent<UITexture>() != null)
            {
                type.GetComponent<UITexture>().mainTexture = res.Func_GetCurTextureByName(Func_GetPokerType(id));
            }
            Func_SetPokerPointColor(face.gameObject, id);
        }

        /// <summary>Puts the card's widgets at depth, its children one above it.</summary>
        public void Func_SetPokerDepth(GameObject go, int depth)
        {
            foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true))
            {
                w.depth = (w.gameObject == go) ? depth : depth + 1;
            }
        }

        /// <summary>Marks (grey) or unmarks a card while the player presses or drags over it.</summary>
        public void Func_SetPokerColor(GameObject go, bool ispress)
        {
            if (go == null)
            {
                return;
            }
            if (ispress)
            {
                _pressed.Add(go);
            }
            else
            {
                _pressed.Remove(go);
            }
            UIWidget widget = go.GetComponent<UIWidget>();
            if (widget != null)
            {
                widget.color = ispress ? new Color(0.7f, 0.7f, 0.7f, 1f) : Color.white;
            }
        }

        public bool Func_IsPokerPressIconShow(Transform trs)
        {
            return trs != null && _pressed.Contains(trs.gameObject);
        }

        /// <summary>
        /// The spacing of the hand for count cards: 60 while they fit, narrower for a long hand so
        /// the hand stays 1100 wide at most.
        /// </summary>
        public float Func_UpdateCellwidthByPokercount(int count)
        {
            if (count <= 0)
            {
                return 60f;
            }
            return Mathf.Min(60f, 1100f / count);
        }

        /// <summary>Index of the card id in the id list, -1 if it is not there.</summary>
        public int Func_GetCardPosi(string[] data, int id)
        {
            if (data == null)
            {
                return -1;
            }
            for (int i = 0; i < data.Length; i++)
            {
                int v;
                if (int.TryParse(data[i], out v) && v == id)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>The cards the seat played last (seat 0 is the local player).</summary>
        public List<GameObject> Func_GetCurParentPokerList(int site)
        {
            switch (site)
            {
                case 0: return lpokerMySendVar;
                case 1: return lpokerp1sendVar;
                case 2: return lpokerp2sendVar;
                case 3: return lpokerp3sendVar;
                default: return lpokerp4sendVar;
            }
        }

        /// <summary>The local hand as comma-separated ids, left to right.</summary>
        public string Func_GetSeltPokers()
        {
            List<string> ids = new List<string>();
            foreach (GameObject go in lMyPokerVar)
            {
                if (go != null)
                {
                    ids.Add(go.name);
                }
            }
            return string.Join(",", ids.ToArray());
        }

        /// <summary>The ids of the raised cards of the hand (the ones to play).</summary>
        public List<string> Func_GetSendPokes()
        {
            List<string> ids = new List<string>();
            foreach (GameObject go in lMyPokerVar)
            {
                if (go != null && go.transform.localPosition.y > 0f)
                {
                    ids.Add(go.name);
                }
            }
            return ids;
        }

        /// <summary>
        /// The play the local player has to beat: the cards of the nearest seat before seat 0 that
        /// still shows a play, in the reverse of the turn order; null when the player leads.
        /// </summary>
        public int[] Func_GetCardsToBeat()
        {
            int count = Func_GetSiteCount();
            for (int back = 1; back < count; back++)
            {
                int[] ids = Func_GetIds(Func_GetCurParentPokerList(count - back));
                if (ids.Length > 0)
                {
                    return ids;
                }
            }
            return null;
        }

        /// <summary>True when the raised cards make a play of the game's rules that beats the table.</summary>
        public bool Func_DidPokerCanSend()
        {
            List<string> send = Func_GetSendPokes();
            if (send.Count == 0)
            {
                return false;
            }
            return Func_GetRules().CanPlay(PokerRules.ToIds(send), Func_GetCardsToBeat());
        }

        /// <summary>The rules of the game at the table: Dou Di Zhu's or the Jzd games'.</summary>
        internal static PokerRules Func_GetRules()
        {
            return IsDdz() ? PokerRules.Ddz : PokerRules.Jzd;
        }

        private static int[] Func_GetIds(List<GameObject> cards)
        {
            List<string> names = new List<string>();
            foreach (GameObject go in cards)
            {
                if (go != null)
                {
                    names.Add(go.name);
                }
            }
            return PokerRules.ToIds(names);
        }

        /// <summary>
        /// After the local player played: the played cards leave the hand and the rest close up.
        /// </summary>
        public void Func_UpdateMyHandPokerByMySelf()
        {
            HashSet<string> played = new HashSet<string>();
            foreach (GameObject go in lpokerMySendVar)
            {
                if (go != null)
                {
                    played.Add(go.name);
                }
            }
            for (int i = lMyPokerVar.Count - 1; i >= 0; i--)
            {
                GameObject go = lMyPokerVar[i];
                if (go == null || played.Contains(go.name))
                {
                    lMyPokerVar.RemoveAt(i);
                    _pressed.Remove(go);
                    if (go != null)
                    {
                        Object.Destroy(go);
                    }
                }
            }
            float w = Func_UpdateCellwidthByPokercount(lMyPokerVar.Count);
            int n = lMyPokerVar.Count;
            for (int i = 0; i < n; i++)
            {
                GameObject go = lMyPokerVar[i];
                go.transform.localPosition = new Vector3(w * i - w * n / 2 + w / 2, 0f, 0f);
                Func_SetPokerDepth(go, i * 2 + 1);
                Func_SetPokerColor(go, false);
            }
        }

        /// <summary>
        /// Shows the landlord mark on the last card of a play or hand of the landlord (the seat
        /// that won the bid).
        /// </summary>
        public void Func_ShowDizhuPokerIcon(int site, string[] cards, int index, GameObject go)
        {
            Transform icon = go != null ? go.transform.Find("icon") : null;
            if (icon == null)
            {
                return;
            }
            bool last = cards != null && index == cards.Length - 1;
            icon.gameObject.SetActive(last && site >= 0 && site == Func_GetDizhuSite());
        }

        /// <summary>
        /// The voice digit of a seat's sound ids: two voices per sex, alternating by seat, so two
        /// neighbours of one sex sound different.
        /// </summary>
        public string Func_GetSiteSoundBySex(int sex, int site)
        {
            return ((site % 2) + 1).ToString();
        }

        /// <summary>True unless the table game is one of the Jzd games (VeltaVia.GAJzdBarGameBase).</summary>
        private static bool IsDdz()
        {
            Common.GAGameProxy gp = GameFacade.Instance.RetrieveProxy("GameProxy") as Common.GAGameProxy;
            return gp == null || !(gp.CurGame is VeltaVia.GAJzdBarGameBase);
        }

        private static int Func_GetSiteCount()
        {
            if (IsDdz())
            {
                return 3;
            }
            VeltaVia.GAJzdDeskProxy jzd = GameFacade.Instance.RetrieveProxy("JzdDeskProxy") as VeltaVia.GAJzdDeskProxy;
            return jzd != null ? jzd.SiteCountVar : 3;
        }

        private static int Func_GetDizhuSite()
        {
            if (IsDdz())
            {
                GADdzDeskProxy ddz = GameFacade.Instance.RetrieveProxy("DdzDeskProxy") as GADdzDeskProxy;
                return ddz != null ? ddz.NDizhuSite : -1;
            }
            VeltaVia.GAJzdDeskProxy jzd = GameFacade.Instance.RetrieveProxy("JzdDeskProxy") as VeltaVia.GAJzdDeskProxy;
            return jzd != null ? jzd.NDizhuSiteVar : -1;
        }
    }
}
