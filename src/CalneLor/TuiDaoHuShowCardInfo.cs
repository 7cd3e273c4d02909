/*
 * Builds the 3D model for one exposed meld from a comma-separated message. The constructor parses
 * the type, the cards and the arrow direction, instantiates the matching model and calls
 * Func_Init. Func_Init turns each tile's arrow, picks the backing material by seat and assigns
 * tile materials. Func_GetCard repeats the arrow pass and collects the tiles that show a given
 * card, using the same tile order as Func_Init. The model is left hidden, with its animation and
 * effect switched off, and is named after the message.
 */
using System.Collections.Generic;
using PelleVex;
using UnityEngine;


namespace CalneLor
{
    /// <summary>
    /// 麻将牌展示数据
    /// </summary>
    public class TuiDaoHuShowCardInfo : GAShowCardInfo
    {
        /// <summary>
        /// -1 means no arrow; any other value is read from the last message field and indexes the
        /// angle tables.
        /// </summary>
        public int arrowDirection = -1;

        /// <summary>
        /// Arrow rotation by arrow direction, one table per seat: angle0 for MySite, angle1 for
        /// Right, angle2 for Opposite and angle3 for Left.
        /// </summary>
        private int[] angle0 = { 0, 180, 90, 0 };
        private int[] angle1 = { 0, 0, 180, 90 };
        private int[] angle2 = { 90, 0, 0, 180 };
        private int[] angle3 = { 180, 90, 0, 0 };

        public TuiDaoHuShowCardInfo(string msg, GAPlayerSite site)
        {
            _site = site;

            // 吃碰杠明牌协议 +箭头朝向
            // 吃：19,11,12(箭头方向)（吃碰杠 箭头）
            // 碰：17,42,42   42,42,17 42,17 或者 42,17,17 箭头方向
            // 杠：16,41,41 41 方向 或者 16,41,41,41

            string[] msgs = msg.Split(new char[] { ',' });
            _type = ShowCardTypeConvert.TuiDaoHuToType(System.Convert.ToInt32(msgs[0]));
            _cards = new List<string>();

            // Concealed kongs, and open kongs with fewer than six fields, take fields 1 to 4 as
            // cards and have no arrow. Every other meld takes all fields between the type and the
            // last field, which is the arrow direction. Example: a six-field open kong takes
            // fields 1 to 4 and reads field 5 as the arrow.
            if (_type == ShowCardType.ANGANG || (_type == ShowCardType.MINGGANG && msgs.Length < 6))
            {
                for (int i = 1; i < 5; i++)
                {
                    _cards.Add(msgs[i]);
                }
                arrowDirection = -1;
            }
            else
            {
                for (int i = 1; i < msgs.Length - 1; i++)
                {
                    _cards.Add(msgs[i]);
                }
                arrowDirection = System.Convert.ToInt32(msgs[msgs.Length - 1]);
            }

            switch (_type)
            {
                //暗杠
                case ShowCardType.ANGANG:
                    _go = GameObject.Instantiate(GAModelManager.Instance.Func_GetMahjong("angang"));
                    _distance = Constant.THREE_DISTANCE;
                    break;
                //明杠，碰杠
                case ShowCardType.MINGGANG:
                    _go = GameObject.Instantiate(GAModelManager.Instance.Func_GetMahjong("gang"));
                    _distance = Constant.THREE_DISTANCE;
                    break;
                //碰
                case ShowCardType.PENG:
                    _go = GameObject.Instantiate(GAModelManager.Instance.Func_GetMahjong("peng"));
                    _distance = Constant.THREE_DISTANCE;
                    break;
                //吃
                case ShowCardType.Chi:
                case ShowCardType.ChiLeft:
                case ShowCardType.ChiRight:

                    _go = GameObject.Instantiate(GAModelManager.Instance.Func_GetMahjong("chi"));
                    _distance = Constant.THREE_DISTANCE;

                    break;
            }

            // Func_Init reads _go, _cards and arrowDirection, so all three must be set before this
            // call.
            Func_Init();

            _aEffect = _go.GetComponent<Animation>();
            _aEffect.enabled = false;

            _tEffect = _go.transform.Find("effect");
            _tEffect.gameObject.SetActive(false);

            _go.SetActive(false);
            _go.name = msg;
        }

        /// <summary>
        /// Arrow angle for directions 0 to 3 regardless of seat; any direction above 3 gives -1.
        /// </summary>
        public int GetMyAngle
        {
            get
            {
                int[] angle = {0, 180, -90, 0 };
                if (arrowDirection > angle.Length - 1)
                {
                    return -1;
                }
                return angle[arrowDirection];
            }

        }
        /// <summary>
        /// Looks up the arrow angle in the current seat's table; e.g. Right with direction 2 gives
        /// 180. Any direction above 3 gives -1.
        /// </summary>
        public int getAngle
        {
            get
            {
                int[] angle = null;
                if (_site == GAPlayerSite.MySite)
                {
                    angle = angle0;
                }
                if (_site == GAPlayerSite.Right)
                {
                    angle = angle1;
                }
                if (_site == GAPlayerSite.Opposite)
                {
                    angle = angle2;
                }
                if (_site == GAPlayerSite.Left)
                {
                    angle = angle3;
                }
                if (arrowDirection > angle.Length - 1)
                {
                    return -1;
                }
                return angle[arrowDirection];
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Func_Init()
        {
            List<Transform> pList = new List<Transform>();
            foreach (Transform t in _go.transform)
            {
                // Only children whose names contain "Mahjong" are tiles, and their order here is
                // the tile order used for materials.
                if (!t.name.Contains("Mahjong"))
                {
                    continue;
                }
                pList.Add(t);

                // 暗杠和碰杠不要箭头
                if (arrowDirection != -1)
                {
                    // 麻将的箭头
                    Transform tf = t.Find("arrow/Texture");
                    if (tf != null)
                    {
                        int angle = getAngle;
                        // When getAngle returns -1, the arrow object is left as it was; otherwise
                        // it is shown and turned -90 about X and by the angle about Z.
                        if (angle != -1)
                        {
                            tf.parent.gameObject.SetActive(true);
                            Quaternion g = tf.localRotation;
                            g.eulerAngles = new Vector3(-90, 0, angle);
                            tf.localRotation = g;
                        }
                    }
                }
            }
            foreach (Transform t in _go.transform)
            {
                // 麻袋
                if (t.name.Contains("Bg"))
                {
                    // MySite and Right use the bg_info_r material; Opposite and Left use
                    // bg_info_l.
                    if (_site == GAPlayerSite.MySite || _site == GAPlayerSite.Right)
                    {
                        t.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial("bg_info_r");
                    }
                    else
                    {
                        t.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial("bg_info_l");
                    }
                }
            }
            if (_type == ShowCardType.ChiLeft)
            {
                // ChiLeft swaps the first two tiles, so tile 0 shows card 1 and tile 1 shows card
                // 0. ChiRight keeps tile 0 and swaps tiles 1 and 2. Every other meld maps tile i
                // to card i.
                pList[0].GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(_cards[1]);
                pList[1].GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(_cards[0]);
                pList[2].GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(_cards[2]);
            }
            else if (_type == ShowCardType.ChiRight)
            {
                pList[0].GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(_cards[0]);
                pList[1].GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(_cards[2]);
                pList[2].GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(_cards[1]);
            }
            else
            {
                for (int i = 0; i < pList.Count; i++)
                {
                    pList[i].GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(_cards[i]);
                }
            }
            Func_InitShadow();
        }

        /// <summary>
        /// 可抢杠
        /// </summary>
        /// <param name="curCard">服务器下发的抢杠牌</param>
        /// <param name="sameDowncards">返回填充的满足抢杠的结果集</param>
        public override void Func_GetCard(string curCard, List<GameObject> sameDowncards)
        {
            // The arrow pass from Func_Init is repeated here before the matching starts.
            List<Transform> pList = new List<Transform>();
            foreach (Transform t in _go.transform)
            {
                if (!t.name.Contains("Mahjong"))
                {
                    continue;
                }
                else
                {
                    pList.Add(t);

                    // 暗杠和碰杠不要箭头
                    if (arrowDirection != -1)
                    {
                        // 麻将的箭头
                        Transform tf = t.Find("arrow/Texture");
                        if (tf != null)
                        {
                            int angle = getAngle;
                            if (angle != -1)
                            {
                                tf.parent.gameObject.SetActive(true);
                                Quaternion g = tf.localRotation;
                                g.eulerAngles = new Vector3(-90, 0, angle);
                                tf.localRotation = g;
                            }
                        }
                    }
                }
            }
            // Uses the same tile-to-card mapping as Func_Init, so each object added is a tile
            // drawn with curCard. For a pung of that card, all three tiles are added.
            if (_type == ShowCardType.ChiLeft)
            {
                if (_cards[1] == curCard)
                {
                    sameDowncards.Add(pList[0].gameObject);
                }
                if (_cards[0] == curCard)
                {
                    sameDowncards.Add(pList[1].gameObject);
                }
                if (_cards[2] == curCard)
                {
                    sameDowncards.Add(pList[2].gameObject);
                }
            }
            else if (_type == ShowCardType.ChiRight)
            {
                if (_cards[0] == curCard)
                {
                    sameDowncards.Add(pList[0].gameObject);
                }
                if (_cards[2] == curCard)
                {
                    sameDowncards.Add(pList[1].gameObject);
                }
                if (_cards[1] == curCard)
                {
                    sameDowncards.Add(pList[2].gameObject);
                }
            }
            else
            {
                for (int i = 0; i < pList.Count; i++)
                {
                    if (_cards[i] == curCard)
                    {
                        sameDowncards.Add(pList[i].gameObject);
                    }
                }
            }
        }
    }
}
