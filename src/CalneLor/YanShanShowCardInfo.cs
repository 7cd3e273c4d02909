/*
 * Builds and styles the 3D model for one exposed mahjong group: a face-down "kou" group, or a
 * peng, open or concealed gang, or one of the bian, zuan and mofu groups. The first constructor
 * parses a comma-separated message, instantiates one of four kou prefabs and lets Func_Init
 * texture each tile. The second constructor parses two-character card codes, picks a spacing, and
 * calls one private builder that instantiates its prefab and sets materials and tints from the
 * per-tile '1' flags in _kouPaiInfo. Builders store the tile carrying an "effect_hua" child in
 * flopEffect, and Func_PlayFlopEffect later uses it to turn that tile face up. Both constructors
 * end with the model and its effects inactive.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PelleVex;
using System.Linq;

/// <summary>
/// 明牌牌类
/// </summary>

namespace CalneLor
{
    public class YanShanShowCardInfo : GAShowCardInfo
    {
        #region 字段
        /// <summary>
        /// 扣牌信息
        /// </summary>
        private string _kouPaiInfo = string.Empty;

        /// <summary>
        /// 变牌牌值
        /// </summary>
        private List<string> bianCards = new List<string>();

        /// <summary>
        /// 变牌坐标索引
        /// </summary>
        private List<int> bianPosIndex = new List<int>();

        /// <summary>
        /// 杠牌牌值
        /// </summary>
        private List<string> gangCards = new List<string>();

        /// <summary>
        /// 杠牌坐标索引
        /// </summary>
        private List<int> gangPosIndex = new List<int>();

        /// <summary>
        /// 杠牌类别
        /// </summary>
        private List<bool> gangTypes = new List<bool>();

        /// <summary>
        /// 扣牌颜色代理
        /// </summary>
        private YanShanMajongProxy _yProxy = null;

        /// <summary>
        /// 牌数
        /// </summary>
        private int _cardCount = 0;

        /// <summary>
        /// 翻出牌
        /// </summary>
        private GameObject flopEffect = null;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数-扣牌
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="site"></param>
        public YanShanShowCardInfo(string msg, GAPlayerSite site) : base()
        {
            // The site must be set before Func_Init runs, because it picks the left- or right-hand
            // background materials.
            _site = site;
            // The cast yields null if the registered proxy is another type; Func_Init reads its
            // tint for kou tiles.
            _yProxy = GameFacade.Instance.RetrieveProxy("MahjongGameProxy") as YanShanMajongProxy;

            // The first field is the type code and the rest are card values, e.g. "11,25,25" gives
            // code 11 and cards "25","25".
            string[] cards = msg.Split(',');
            int type = Convert.ToInt32(cards[0]);
            _cards = new List<string>();  // 用于扣牌
            for (int i = 1; i < cards.Length; i++)
            {
                _cards.Add(cards[i]);
            }

            // Codes 10 through 13 pick the kou prefab and the matching spacing constant; the
            // prefab must have at least as many "Mahjong" children as there are cards, or the
            // extra cards are not drawn.
            switch (type)
            {
                case 10:
                    _type = ShowCardType.KOU_1;
                    _go = GameObject.Instantiate(GAModelManager.Instance.Func_GetMahjong("kou1"));
                    _distance = Constant.KOUPAIONE_DISTANCE;
                    break;
                case 11:
                    _type = ShowCardType.KOU_2;
                    _go = GameObject.Instantiate(GAModelManager.Instance.Func_GetMahjong("kou2"));
                    _distance = Constant.KOUPAITWO_DISTANCE;
                    break;
                case 12:
                    _type = ShowCardType.KOU_3;
                    _go = GameObject.Instantiate(GAModelManager.Instance.Func_GetMahjong("kou3"));
                    _distance = Constant.KOUPAITHREE_DISTANCE;
                    break;
                case 13:
                    _type = ShowCardType.KOU_4;
                    _go = GameObject.Instantiate(GAModelManager.Instance.Func_GetMahjong("kou4"));
                    _distance = Constant.KOUPAIFOUR_DISTANCE;
                    break;
            }

            // Runs only after _go exists, since it walks the prefab's children; it also builds the
            // shadow for this constructor.
            Func_Init();

            // 特效，刚添加时为隐藏
            _aEffect = _go.GetComponent<Animation>();
            _aEffect.enabled = false;
            _tEffect = _go.transform.Find("effect");
            _tEffect.gameObject.SetActive(false);

            _go.SetActive(false);
            // The name keeps the full raw message, type code included.
            _go.name = msg; // 为了检测手牌类型

        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="type"></param>
        /// <param name="msg"></param>
        public YanShanShowCardInfo(GAPlayerSite site, string type, string msg, int cardCount, string kouPaiInfo) : base()
        {
            // Fetched first because every builder below may tint flagged tiles with its color.
            _yProxy = GameFacade.Instance.RetrieveProxy("MahjongGameProxy") as YanShanMajongProxy;
            _cardCount = cardCount;
            _kouPaiInfo = kouPaiInfo;
            _site = site;
            int t = Convert.ToInt32(type);
            _cards = new List<string>();
            // Splits the string into two-character codes, e.g. "213445" becomes "21","34","45"; an
            // odd trailing character is dropped.
            for (int i = 0; i < msg.Length / 2; i++)
            {
                _cards.Add(msg.Substring(i * 2, 2));
            }
            // Counts 1 and 2 get their own spacing; 3 and any other count use THREE_DISTANCE.
            switch (cardCount)
            {
                case 1:
                    _distance = Constant.ONE_DISTANCE;
                    break;
                case 2:
                    _distance = Constant.TWO_DISTANCE;
                    break;
                case 3:
                    _distance = Constant.THREE_DISTANCE;
                    break;
                default:
                    _distance = Constant.THREE_DISTANCE;
                    break;
            }
            // Gang groups (codes 2 and 3) override the spacing: 1.20 for up to two tiles,
            // TWO_DISTANCE for three, and THREE_DISTANCE is kept for larger counts.
            if (t == 3 || t == 2)
            {
                if (cardCount <= 2)
                {
                    _distance = 1.20f;
                }
                else if (cardCount == 3)
                {
                    _distance = Constant.TWO_DISTANCE;
                }
            }
            // Each case sets the type and calls the builder that creates _go; the code must match
            // one of these cases, since the lines after the switch read _go.
            switch (t)
            {
                case 3:
                    _type = ShowCardType.ANGANG;
                    this.AnGang();
                    break;
                case 2:
                    _type = ShowCardType.MINGGANG;
                    this.MingGang();
                    break;
                case 1:
                    _type = ShowCardType.PENG;
                    this.Peng();
                    break;
                case 5:
                    _type = ShowCardType.BIAN;
                    this.Bian();
                    break;
                case 4:
                    _type = ShowCardType.ZUAN;
                    this.Zuan();
                    break;
                case 7:
                    _type = ShowCardType.MOFU;
                    this.MoFu();
                    break;
                default:
                    break;
            }

            _aEffect = _go.GetComponent<Animation>();
            _aEffect.enabled = false;
            _tEffect = _go.transform.Find("effect");
            _tEffect.gameObject.SetActive(false);

            _go.SetActive(false);
            _go.name = msg;

            // This path never calls Func_Init, so the shadow is built here after the builder has
            // created the model.
            this.Func_InitShadow();
        }

        #endregion



        #region 属性
        /// <summary>
        /// 扣牌牌数
        /// </summary>
        public int CardCount
        {
            // Unlike _cards.Count, this is the count the caller passed in; Zuan and MoFu branch on
            // it.
            get { return _cardCount; }
            set { _cardCount = value; }
        }

        /// <summary>
        /// 变牌牌值
        /// </summary>
        public List<string> BianCards
        {
            // The setter swaps the whole list; Func_PlayFlopEffect reads whatever list is set when
            // it runs.
            get { return bianCards; }
            set { bianCards = value; }
        }

        /// <summary>
        /// 变牌坐标索引
        /// </summary>
        public List<int> BianPosIndex
        {
            get { return bianPosIndex; }
            set { bianPosIndex = value; }
        }

        /// <summary>
        /// 杠牌牌值
        /// </summary>
        public List<string> GangCards
        {
            get { return gangCards; }
            set { gangCards = value; }
        }

        /// <summary>
        /// 杠牌坐标索引
        /// </summary>
        public List<int> GangPosIndex
        {
            get { return gangPosIndex; }
            set { gangPosIndex = value; }
        }

        /// <summary>
        /// 杠牌类型
        /// </summary>
        public List<bool> GangTypes
        {
            get { return gangTypes; }
            set { gangTypes = value; }
        }

        /// <summary>
        /// 扣牌信息
        /// </summary>
        public string KouPaiInfo
        {
            get { return _kouPaiInfo; }
            set { _kouPaiInfo = value; }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 构造牌
        /// </summary>
        public override void Func_Init()
        {
            // Only types whose integer value is 10 or more are textured here; lower types were
            // built by their own builder.
            int t = (int)_type;
            if (t < 10)
                return;
            int i = 0;
            // The index i counts only "Mahjong" children, so background or other children do not
            // shift which card a tile gets.
            foreach (Transform child in _go.transform)
            {
                if (child.name.Contains("Mahjong"))
                {
                    if (i < _cards.Count)
                    {
                        // A card equal to the KOUPAIDATA constant is drawn face down with the blue
                        // background instead of a card face.
                        if (_cards[i] == Constant.KOUPAIDATA)
                        {
                            SetKouPaiBg(child);
                        }
                        else
                        {
                            Quaternion quaternion = child.localRotation;
                            float x = quaternion.eulerAngles.x;
                            Vector3 eulerAngles = quaternion.eulerAngles;
                            // Keeps the x and y angles and sets z to 180, the turn that the other
                            // reveal paths also use to show a card face.
                            quaternion.eulerAngles = new Vector3(x, eulerAngles.y, 180);
                            child.localRotation = quaternion;
                            child.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(_cards[i]);
                            // Types 0xA to 0xD get the proxy's tint on face-up tiles; any other
                            // type is reset to opaque white.
                            if ((int)this.Type >= 0xA && (int)this.Type <= 0xD)
                            {
                                child.GetComponent<Renderer>().material.SetColor("_MainColor", _yProxy.KouCardSgCoLor);
                                child.GetComponent<Renderer>().material.SetColor("_CustomColor", _yProxy.KouCardSgCoLor);
                            }
                            else
                            {
                                child.GetComponent<Renderer>().material.SetColor("_MainColor", new Color32((byte)0xff, (byte)0xff, (byte)0xff, (byte)0xff));
                                child.GetComponent<Renderer>().material.SetColor("_CustomColor", new Color32((byte)0xff, (byte)0xff, (byte)0xff, (byte)0xff));
                            }
                        }
                        child.gameObject.SetActive(true);
                    }
                    else
                        child.gameObject.SetActive(false);
                    i++;
                }
                // "Bg" children get the side-dependent info background; Left and Right seats use
                // the "_r" material and the others "_l".
                if (child.name.Contains("Bg"))
                {
                    if (this._site == GAPlayerSite.Left || this._site == GAPlayerSite.Right)
                    {
                        child.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial("bg_info_r");
                    }
                    else
                    {
                        child.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial("bg_info_l");
                    }
                }
            }
            this.Func_InitShadow();
        }

        /// <summary>
        /// 设置扣牌背景
        /// </summary>
        public void SetKouPaiBg()
        {
            // Walks the "Mahjong" children like Func_Init, but turns every in-range tile face down
            // with the blue background and z set to 0, and hides the rest.
            int i = 0;
            foreach (Transform child in _go.transform)
            {
                if (child.name.Contains("Mahjong"))
                {
                    if (i < _cards.Count)
                    {
                        if (this._site == GAPlayerSite.Left || this._site == GAPlayerSite.Right)
                        {
                            child.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial("bg_info_blue_r");
                        }
                        else
                        {
                            child.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial("bg_info_blue_l");
                        }
                        Quaternion quaternion = child.localRotation;
                        float x = quaternion.eulerAngles.x;
                        Vector3 eulerAngles = quaternion.eulerAngles;
                        quaternion.eulerAngles = new Vector3(x, eulerAngles.y, 0);
                        child.localRotation = quaternion;
                        child.gameObject.SetActive(true);
                    }
                    else
                        child.gameObject.SetActive(false);
                    i++;
                }
            }
        }

        /// <summary>
        /// 设置扣牌背景
        /// </summary>
        public void SetKouPaiBg(Transform t)
        {
            // Single-tile form used by Func_Init: blue background chosen by seat side and z reset
            // to 0, leaving activation to the caller.
            if (this._site == GAPlayerSite.Left || this._site == GAPlayerSite.Right)
            {
                t.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial("bg_info_blue_r");
            }
            else
            {
                t.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial("bg_info_blue_l");
            }
            Quaternion quaternion = t.localRotation;
            float x = quaternion.eulerAngles.x;
            Vector3 eulerAngles = quaternion.eulerAngles;
            quaternion.eulerAngles = new Vector3(x, eulerAngles.y, 0);
            t.localRotation = quaternion;
        }

        /// <summary>
        /// 获取牌
        /// </summary>
        public override void Func_GetCard(string curCard, List<GameObject> sameDowncards)
        {
            // Bian groups are excluded, so their tiles are never added to the list.
            if (this._type == ShowCardType.BIAN)
                return;
            int i = 0;
            foreach (Transform child in _go.transform)
            {
                if (child.name.Contains("Mahjong"))
                {
                    // The index runs once per Mahjong child, and children beyond the card list
                    // are skipped.
                    if (i < _cards.Count && _cards[i] == curCard)
                    {
                        // Appends to the caller's list without clearing it, so results from
                        // several groups can gather in one list.
                        sameDowncards.Add(child.gameObject);
                    }
                    i++;
                }
            }
        }

        /// <summary>
        /// 翻牌
        /// </summary>
        private void Bian()
        {
            // Every "Mahjong" child is shown turned to (0,-90,0) with a blank background, so the
            // group starts face down.
            _go = GameObject.Instantiate(GAModelManager.Instance.Func_GetMahjong("bian"));

            int i = 0;
            foreach (Transform child in _go.transform)
            {
                if (child.name.Contains("Mahjong"))
                {
                    child.gameObject.SetActive(true);

                    Quaternion quaternion = child.transform.localRotation;
                    quaternion.eulerAngles = new Vector3(0, -90, 0);
                    child.transform.localRotation = quaternion;

                    // The flag index advances once per tile, so _kouPaiInfo needs at least as many
                    // characters as the prefab has "Mahjong" children.
                    if (this._kouPaiInfo[i++] == '1')
                    {
                        SetMjBlueBg(child);
                    }
                    else
                    {
                        SetMjBg(child);
                    }
                    // Any tile with child objects is taken as the flip tile; if several have
                    // children, the last one walks wins.
                    if (child.childCount > 0)
                    {
                        flopEffect = child.Find("effect_hua").gameObject;
                    }
                }
            }
        }

        /// <summary>
        /// 播放翻牌
        /// </summary>
        private void PlayBian()
        {
            flopEffect.SetActive(true);

            string material = string.Empty;

            // Picks the reveal material from the first and third cards whose numeric value ends in
            // 2 or 6. The third card wins when both match: "12","13","16" first picks "12" (12 %
            // 10 = 2), then "16" (16 % 10 = 6).
            if (System.Convert.ToInt32(_cards[0]) % 10 == 2 || System.Convert.ToInt32(_cards[0]) % 10 == 6)
            {
                material = _cards[0];
            }

            if (System.Convert.ToInt32(_cards[2]) % 10 == 2 || System.Convert.ToInt32(_cards[2]) % 10 == 6)
            {
                material = _cards[2];
            }

            // 翻开的牌设置牌值
            Quaternion quaternion = flopEffect.transform.parent.localRotation;
            // z of 180 turns the tile's face up before its card material is applied.
            quaternion.eulerAngles = new Vector3(0, -90, 180);
            flopEffect.transform.parent.localRotation = quaternion;

            flopEffect.transform.parent.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(material);
        }

        /// <summary>
        /// 钻牌
        /// </summary>
        private void Zuan()
        {
            _go = GameObject.Instantiate(GAModelManager.Instance.Func_GetMahjong("zuan"));
            // Only three-tile groups are textured. With other counts the prefab keeps its default
            // look and flopEffect stays null.
            if (_cardCount == 3)
            {
                // i and j advance together, once per "Mahjong" child; the middle tile (i == 1) is
                // the face-down one.
                int i = 0;//素材
                int j = 0;//玩家
                foreach (Transform child in _go.transform)
                {
                    if (child.name.Contains("Mahjong"))
                    {
                        child.gameObject.SetActive(true);

                        if (i == 1)
                        {
                            Quaternion quaternion = child.transform.localRotation;
                            quaternion.eulerAngles = new Vector3(0, -90, 0);
                            child.transform.localRotation = quaternion;
                            SetMjBg(child);
                            if (child.childCount > 0)
                            {
                                flopEffect = child.Find("effect_hua").gameObject;
                            }
                        }
                        else
                        {
                            // Side tiles show their own card, so tile 0 shows _cards[0] and tile 2
                            // shows _cards[2].
                            child.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(_cards[i]);
                        }

                        // A flagged middle tile gets the blue back; flagged side tiles get the
                        // proxy tint on their face material.
                        if (_kouPaiInfo[j++] == '1')
                        {
                            if (i == 1)
                            {
                                SetMjBlueBg(child);
                            }
                            else
                            {
                                child.GetComponent<Renderer>().material.SetColor("_MainColor", _yProxy.KouCardSgCoLor);
                                child.GetComponent<Renderer>().material.SetColor("_CustomColor", _yProxy.KouCardSgCoLor);
                            }
                        }

                        i++;
                    }
                }
            }
        }

        /// <summary>
        /// 播放钻牌
        /// </summary>
        private void PlayZuan()
        {
            // Returns when Zuan found no effect tile, e.g. when the group does not have three
            // tiles.
            if (flopEffect == null)
                return;

            // 翻开的牌设置牌值
            Quaternion quaternion = flopEffect.transform.parent.localRotation;
            quaternion.eulerAngles = new Vector3(0, -90, 180);
            flopEffect.transform.parent.localRotation = quaternion;

            flopEffect.SetActive(true);
            // Shows the middle card, the one left face down by Zuan.
            flopEffect.transform.parent.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(_cards[1]);
        }

        /// <summary>
        /// 摸福
        /// </summary>
        private void MoFu()
        {
            _go = GameObject.Instantiate(GAModelManager.Instance.Func_GetMahjong("mofu"));

            // Two layouts: if any later card repeats the first (a kan), the last tile is hidden;
            // otherwise, for three tiles, each tile shows its own card.
            if (IsKan)
            {
                int i = 0;//素材
                int j = 0;//玩家
                foreach (Transform child in _go.transform)
                {
                    if (child.name.Contains("Mahjong"))
                    {
                        // Only the tile at index _cardCount - 1 is activated here; the other tiles
                        // keep the prefab's own active state.
                        if (i == _cardCount - 1)
                        {
                            child.gameObject.SetActive(true);

                            Quaternion quaternion = child.transform.localRotation;
                            quaternion.eulerAngles = new Vector3(0, -90, 0);
                            child.transform.localRotation = quaternion;
                            SetMjBg(child);
                            if (child.childCount > 0)
                            {
                                flopEffect = child.Find("effect_hua").gameObject;
                            }
                        }
                        else
                        {
                            // Every visible tile shows the first card, since in this branch the
                            // shown cards repeat it.
                            child.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(_cards[0]);
                        }

                        if (_kouPaiInfo[j++] == '1')
                        {
                            if (i == _cardCount - 1)
                            {
                                SetMjBlueBg(child);
                            }
                            else
                            {
                                child.GetComponent<Renderer>().material.SetColor("_MainColor", _yProxy.KouCardSgCoLor);
                                child.GetComponent<Renderer>().material.SetColor("_CustomColor", _yProxy.KouCardSgCoLor);
                            }
                        }

                        i++;
                    }
                }
            }
            else
            {
                // Takes the first _cardCount "Mahjong" children in order and textures them only
                // when the count is three.
                Transform[] mjs = GetMj(this._go, this._cardCount);
                int j = 0;//玩家
                if (_cardCount == 3)
                {
                    for (int i = 0; i < mjs.Length; i++)
                    {
                        mjs[i].GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(_cards[i]);
                        if (_kouPaiInfo[j++] == '1')
                        {
                            mjs[i].GetComponent<Renderer>().material.SetColor("_MainColor", _yProxy.KouCardSgCoLor);
                            mjs[i].GetComponent<Renderer>().material.SetColor("_CustomColor", _yProxy.KouCardSgCoLor);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 播放摸福
        /// </summary>
        private void PlayMoFu()
        {
            if (flopEffect == null)
                return;

            // 翻开的牌设置牌值
            Quaternion quaternion = flopEffect.transform.parent.localRotation;
            quaternion.eulerAngles = new Vector3(0, -90, 180);
            flopEffect.transform.parent.localRotation = quaternion;

            flopEffect.SetActive(true);
            // Reveals the first card, which MoFu's kan layout hid on the last tile.
            flopEffect.transform.parent.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(_cards[0]);
        }



        /// <summary>
        /// 碰牌
        /// </summary>
        private void Peng()
        {
            _go = GameObject.Instantiate(GAModelManager.Instance.Func_GetMahjong("peng"));

            int i = 0;
            foreach (Transform child in _go.transform)
            {
                if (child.name.Contains("Mahjong"))
                {
                    child.gameObject.SetActive(true);

                    // Every tile shows the first card; flags from _kouPaiInfo decide which tiles
                    // are tinted.
                    child.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(_cards[0]);
                    if (_kouPaiInfo[i++] == '1')
                    {
                        child.GetComponent<Renderer>().material.SetColor("_MainColor", _yProxy.KouCardSgCoLor);
                        child.GetComponent<Renderer>().material.SetColor("_CustomColor", _yProxy.KouCardSgCoLor);
                    }
                }
            }
        }

        /// <summary>
        /// 明杠
        /// </summary>
        private void MingGang()
        {
            _go = GameObject.Instantiate(GAModelManager.Instance.Func_GetMahjong("minggang"));

            int i = 0;
            foreach (Transform child in _go.transform)
            {
                if (child.name.Contains("Mahjong"))
                {
                    child.gameObject.SetActive(true);

                    // Same as Peng but on the "minggang" prefab; all tiles show _cards[0] and
                    // flags tint them one by one.
                    child.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(_cards[0]);
                    if (_kouPaiInfo[i++] == '1')
                    {
                        child.GetComponent<Renderer>().material.SetColor("_MainColor", _yProxy.KouCardSgCoLor);
                        child.GetComponent<Renderer>().material.SetColor("_CustomColor", _yProxy.KouCardSgCoLor);
                    }
                }
            }
        }

        /// <summary>
        /// 暗杠
        /// </summary>
        private void AnGang()
        {
            // Concealed gangs use the open-gang prefab and turn the first tile face down.
            _go = GameObject.Instantiate(GAModelManager.Instance.Func_GetMahjong("minggang"));

            int i = 0;//素材
            int j = 0;//玩家
            foreach (Transform child in _go.transform)
            {
                if (child.name.Contains("Mahjong"))
                {
                    child.gameObject.SetActive(true);

                    if (i == 0)
                    {
                        child.gameObject.SetActive(true);

                        Quaternion quaternion = child.transform.localRotation;
                        // The first tile's rotation is reset to zero and given a blank background,
                        // so it shows no card.
                        quaternion.eulerAngles = new Vector3(0, 0, 0);
                        child.transform.localRotation = quaternion;
                        SetMjBg(child);
                    }
                    else
                    {
                        child.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(_cards[0]);
                    }

                    // A flagged first tile gets the blue back; flagged later tiles are tinted,
                    // using j as the flag index.
                    if (_kouPaiInfo[j++] == '1')
                    {
                        if (i == 0)
                        {
                            SetMjBlueBg(child);
                        }
                        else
                        {
                            child.GetComponent<Renderer>().material.SetColor("_MainColor", _yProxy.KouCardSgCoLor);
                            child.GetComponent<Renderer>().material.SetColor("_CustomColor", _yProxy.KouCardSgCoLor);
                        }
                    }
                    i++;
                }
            }
        }

        /// <summary>
        /// 获取杠的第一张牌
        /// </summary>
        /// <returns></returns>
        public Transform GetGangFirstCard()
        {
            // Returns the first "Mahjong" child in hierarchy order, skipping other children; null
            // if the model has none.
            foreach (Transform child in _go.transform)
            {
                if (child.name.Contains("Mahjong"))
                {
                    return child;
                }
            }
            return null;
        }
        #endregion

        #region 辅助方法
        /// <summary>
        /// 是否是摸福里的暗扣
        /// </summary>
        public bool IsKan
        {
            get
            {
                // True when any later card equals the first: ["21","33","21"] gives true, and a
                // single card gives false because the loop never runs.
                for (int i = 1; i < _cards.Count; i++)
                {
                    if (Cards[0] == _cards[i])
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// 获取牌
        /// </summary>
        /// <returns></returns>
        private Transform[] GetMj(GameObject go, int count)
        {
            // Fills an array of size count with "Mahjong" children of the instantiated model in
            // hierarchy order; if there are fewer children, the trailing entries stay null.
            Transform[] tirs = new Transform[count];
            int i = 0;
            foreach (Transform child in _go.transform)
            {
                if (child.name.Contains("Mahjong") && i < count)
                {
                    tirs[i++] = child;
                }
            }
            return tirs;
        }

        /// <summary>
        /// 设置Mj背景
        /// </summary>
        /// <param name="t"></param>
        private void SetMjBg(Transform t)
        {
            // Blank background by seat side: Left and Right seats take the "_r" material, the
            // other seats "_l".
            if (this._site == GAPlayerSite.Left || this._site == GAPlayerSite.Right)
            {
                t.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial("bg_info_r");
            }
            else
            {
                t.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial("bg_info_l");
            }
        }

        /// <summary>
        /// 设置Mj背景
        /// </summary>
        /// <param name="t"></param>
        private void SetMjBlueBg(Transform t)
        {
            // Blue variant of SetMjBg, chosen by seat side in the same way.
            if (this._site == GAPlayerSite.Left || this._site == GAPlayerSite.Right)
            {
                t.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial("bg_info_blue_r");
            }
            else
            {
                t.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial("bg_info_blue_l");
            }
        }

        public override void Func_PlayFlopEffect()
        {
            // Kou groups reveal each entry of bianCards in its slot; bian, zuan and mofu flip the
            // single tile their builder stored; other types do nothing.
            if (Type == ShowCardType.KOU_1 || Type == ShowCardType.KOU_2 || Type == ShowCardType.KOU_3 || Type == ShowCardType.KOU_4)
            {
                for (int i = 0; i < bianCards.Count; i++)
                {
                    // Builds the slot path from the position index, e.g. bianPosIndex[i] = 2 looks
                    // up "bian/bian2".
                    GameObject go = _go.transform.Find("bian/bian" + bianPosIndex[i]).gameObject;
                    go.SetActive(true);
                    Transform mahjong = go.transform.Find("_Mahjong");
                    mahjong.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(bianCards[i]);
                    mahjong.Find("effect_hua").gameObject.SetActive(true);
                }
            }
            else if (Type == ShowCardType.BIAN)
            {
                PlayBian();
            }
            else if (Type == ShowCardType.ZUAN)
            {
                PlayZuan();
            }
            else if (Type == ShowCardType.MOFU)
            {
                PlayMoFu();
            }
        }

        /// <summary>
        /// 获取扣牌牌张数
        /// </summary>
        public override int GetKouPaiCount
        {
            get
            {
                // Kou groups report their card count, e.g. a message with three cards after the
                // type code gives 3; other groups report 0.
                if (Type == ShowCardType.KOU_1 || Type == ShowCardType.KOU_2 || Type == ShowCardType.KOU_3 || Type == ShowCardType.KOU_4)
                    return _cards.Count;
                else
                    return 0;
            }
        }

        /// <summary>
        /// 获取有特殊牌张数
        /// </summary>    
        public override int GetKouPaiCountByEventCard
        {
            get
            {
                // Kou groups report 0; other groups count the '1' flags, so "101" gives 2.
                if (Type == ShowCardType.KOU_1 || Type == ShowCardType.KOU_2 || Type == ShowCardType.KOU_3 || Type == ShowCardType.KOU_4)
                    return 0;
                int count = 0;
                for (int i = 0; i < _kouPaiInfo.Length; i++)
                {
                    if (_kouPaiInfo[i] == '1')
                    {
                        count++;
                    }
                }
                return count;
            }
        }
        /// <summary>
        /// 获取动牌张数
        /// </summary>
        public override int GetEventCount
        {
            get
            {
                // Each non-kou group counts as one event; kou groups count as none.
                if (Type == ShowCardType.KOU_1 || Type == ShowCardType.KOU_2 || Type == ShowCardType.KOU_3 || Type == ShowCardType.KOU_4)
                    return 0;
                else
                    return 1;
            }
        }
        /// <summary>
        /// 获取明杠牌物体
        /// </summary>
        /// <returns></returns>
        public Transform MingGangTransform()
        {
            // Returns the first child of any name, not only "Mahjong" tiles, or null when the
            // model has no children.
            foreach (Transform child in _go.transform)
            {
                return child;
            }
            return null;
        }
        #endregion
    }
}
