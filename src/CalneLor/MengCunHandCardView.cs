/*
 * Hand-card view for this variant. It lays out the local player's melded groups, using per-type
 * templates and face-down tiles. It also builds action buttons showing the tiles each action
 * involves, and sets the horizontal spacing between melded groups. Func_InitView must run first:
 * it registers the concealed and exposed kong templates and fetches the variant proxy that the win
 * button reads.
 */
using System;
using UnityEngine;
using PelleVex;

namespace CalneLor
{
    public class MengCunHandCardView : GAHandCardBaseView
    {
        /// <summary>
        /// Set in Func_InitView; it stays null if the registered proxy is not
        /// MengCunMahjongGameProxy.
        /// </summary>
        private MengCunMahjongGameProxy mcProxy;

        public MengCunHandCardView(UnityEngine.Transform root) : base(root)
        {

        }

        public override void Func_InitView()
        {
            // Calling the base first lets it set up _down and _downcards before two entries are
            // replaced with this layout's templates.
            base.Func_InitView();

            _downcards[ShowCardType.ANGANG] = _down.Find("angang-1");
            _downcards[ShowCardType.MINGGANG] = _down.Find("gang-1");
            mcProxy = PelleVex.GameFacade.Instance.RetrieveProxy("MahjongGameProxy") as MengCunMahjongGameProxy;
        }

        //更新下牌
        protected override void Func_UpdateDownCards()
        {
            // With no melded groups, nothing is redrawn.
            if (_gproxy.PlayerModels[GAPlayerSite.MySite].DownCards.Count == 0) { return; }
            int count = _gproxy.PlayerModels[GAPlayerSite.MySite].DownCards.Count;
            int offset = 0;
            for (int i = 0; i < count; i++)
            {
                GAShowCardInfo downcard = _gproxy.PlayerModels[GAPlayerSite.MySite].DownCards[i];
                // Each group goes into a slot named by its 1-based index under _down, so the scene
                // needs one slot per group.
                Transform dpos = _down.Find((i + 1).ToString());
                // The first group keeps its slot's authored position. Each later slot's x is the
                // running total of pairwise gaps, not a gap added to the previous slot's x. Three
                // PENG groups sit at 0-based offsets 186 and 372.
                if (i > 0)
                {
                    int ioffset = Func_DownCardOffset(_gproxy.PlayerModels[GAPlayerSite.MySite].DownCards[i - 1].Type, downcard.Type);
                    offset = offset + ioffset;
                    dpos.localPosition = new Vector3(offset, dpos.localPosition.y, dpos.localPosition.z);
                }
                // Removes the tile object from the previous draw so repeated updates do not stack.
                // Only the first child is destroyed.
                if (dpos.childCount != 0)
                {
                    GameObject.DestroyImmediate(dpos.GetChild(0).gameObject);
                }
                GameObject go = null;
                if (downcard.Type == ShowCardType.BIAN)
                {
                    // Uses the PENG template for three tiles. Cards whose code is in the fixed
                    // list are shown face down: the inner sprite is hidden and the outer slot
                    // sprite is switched to the back image.
                    go = NGUITools.AddChild(dpos.gameObject, _downcards[ShowCardType.PENG].gameObject);
                    for (int j = 0; j < downcard.Cards.Count; j++)
                    {
                        UISprite sprite = go.transform.Find((j + 1) + "/Sprite").GetComponent<UISprite>();
                        string name = downcard.Cards[j];
                        //为背
                        if (name == "02" || name == "06" || name == "12" || name == "16" || name == "22" || name == "26")
                        {
                            sprite.enabled = false;
                            UISprite sprite2 = go.transform.Find((j + 1).ToString()).GetComponent<UISprite>();
                            sprite2.spriteName = "背面";
                        }
                        else
                        {
                            sprite.spriteName = name;
                        }
                    }
                }
                else if (downcard.Type == ShowCardType.ZUAN)
                {
                    // Also reuses the PENG template. Only the middle tile (index 1) is turned face
                    // down.
                    go = NGUITools.AddChild(dpos.gameObject, _downcards[ShowCardType.PENG].gameObject);
                    for (int j = 0; j < downcard.Cards.Count; j++)
                    {
                        UISprite sprite = go.transform.Find((j + 1) + "/Sprite").GetComponent<UISprite>();
                        string name = downcard.Cards[j];
                        if (j == 1)
                        {
                            sprite.enabled = false;
                            UISprite sprite2 = go.transform.Find((j + 1).ToString()).GetComponent<UISprite>();
                            sprite2.spriteName = "背面";
                        }
                        else
                        {
                            sprite.spriteName = name;
                        }
                    }
                }
                else if (downcard.Type == ShowCardType.ANGANG)
                {
                    // The first three tiles of a concealed kong are shown as backs, and the fourth
                    // shows its face.
                    go = NGUITools.AddChild(dpos.gameObject, _downcards[downcard.Type].gameObject);
                    for (int j = 0; j < downcard.Cards.Count; j++)
                    {
                        UISprite sprite = go.transform.Find((j + 1) + "/Sprite").GetComponent<UISprite>();
                        if (j < 3)
                        {
                            sprite.enabled = false;
                            UISprite sprite2 = go.transform.Find((j + 1).ToString()).GetComponent<UISprite>();
                            sprite2.spriteName = "背面";
                        }
                        else
                        {
                            sprite.spriteName = downcard.Cards[j];
                        }
                    }
                }
                else if (downcard.Type == ShowCardType.ZAANGANG)
                {
                    go = NGUITools.AddChild(dpos.gameObject, _downcards[downcard.Type].gameObject);
                    // This type's tile faces are set by the base helper AnGangZa.
                    AnGangZa(go, downcard.Cards);
                }
                else
                {
                    // Every other type needs a template registered in _downcards for that type;
                    // each tile sprite is named by the card code.
                    go = NGUITools.AddChild(dpos.gameObject, _downcards[downcard.Type].gameObject);
                    for (int j = 0; j < downcard.Cards.Count; j++)
                    {
                        UISprite sprite = go.transform.Find((j + 1) + "/Sprite").GetComponent<UISprite>();
                        sprite.spriteName = downcard.Cards[j];
                    }
                }
                go.SetActive(true);
            }
        }

        /// <summary>
        /// 特殊按钮显示
        /// </summary>
        /// <param name="type"></param>
        protected override void Func_InitButtonCard(GASendPlayActionType type, string card)
        {
            // The button name holds the action's enum value and the card, separated by an
            // underscore. A value of 3 with card "15" gives "3_15", and the clones below copy this
            // name.
            _btns[type].name = ((int)type).ToString() + "_" + card;
            switch (type)
            {
                case GASendPlayActionType.Gang:
                case GASendPlayActionType.GangZa:
                    // Kong-type buttons show the same card on all four tiles; PENG and ZA show it
                    // on three.
                    for (int i = 1; i <= 4; i++)
                    {
                        UISprite sprite = _btns[type].Find(i + "/Sprite").GetComponent<UISprite>();
                        sprite.spriteName =  card;
                    }
                    break;
                case GASendPlayActionType.Peng:
                case GASendPlayActionType.Za:
                    for (int i = 1; i <= 3; i++)
                    {
                        UISprite sprite = _btns[type].Find(i + "/Sprite").GetComponent<UISprite>();
                        sprite.spriteName = card;
                    }
                    break;
                case GASendPlayActionType.Zuan:
                    // The card is the middle of a run. Card "15" shows "14", "15", "16", and
                    // PadLeft keeps two digits, so 9 gives "08". Convert.ToInt32 throws on a
                    // non-numeric card.
                    int num_z = Convert.ToInt32(card);
                    UISprite sprite_z1 = _btns[type].Find("1/Sprite").GetComponent<UISprite>();
                    UISprite sprite_z2 = _btns[type].Find("2/Sprite").GetComponent<UISprite>();
                    UISprite sprite_z3 = _btns[type].Find("3/Sprite").GetComponent<UISprite>();
                    sprite_z1.spriteName = (num_z - 1).ToString().PadLeft(2, '0');
                    sprite_z2.spriteName = (num_z).ToString().PadLeft(2, '0');
                    sprite_z3.spriteName = (num_z + 1).ToString().PadLeft(2, '0');
                    break;
                case GASendPlayActionType.Bian:
                    int num_b = Convert.ToInt32(card);
                    UISprite sprite_b1 = _btns[type].Find("1/Sprite").GetComponent<UISprite>();
                    UISprite sprite_b2 = _btns[type].Find("2/Sprite").GetComponent<UISprite>();
                    UISprite sprite_b3 = _btns[type].Find("3/Sprite").GetComponent<UISprite>();
                    // When the last digit is 2, the run goes down to the card. "12" shows "10",
                    // "11", "12". Otherwise the run counts down from card+2, so "17" shows "19",
                    // "18", "17".
                    if (num_b % 10 == 2)
                    {
                        sprite_b1.spriteName = (num_b - 2).ToString().PadLeft(2, '0');
                        sprite_b2.spriteName = (num_b - 1).ToString().PadLeft(2, '0');
                        sprite_b3.spriteName = (num_b).ToString().PadLeft(2, '0');
                    }
                    else
                    {
                        sprite_b1.spriteName = (num_b + 2).ToString().PadLeft(2, '0');
                        sprite_b2.spriteName = (num_b + 1).ToString().PadLeft(2, '0');
                        sprite_b3.spriteName = (num_b).ToString().PadLeft(2, '0');
                    }
                    break;
                default:
                    break;
            }

            // Ordinary actions go into the first grid holding fewer than three buttons; if every
            // grid is full, no button is added. Pass and win buttons are placed under _btn
            // instead.
            if (type != GASendPlayActionType.Cancel && type != GASendPlayActionType.Hu)
            {
                foreach (UIGrid item in _grid)
                {
                    if (item.transform.childCount < 3)
                    {
                        GameObject go = NGUITools.AddChild(item.gameObject, _btns[type].gameObject);
                        go.name = _btns[type].name;
                        EffectButtonEvent.SetButtonCallBack(go, true, ClickAction, false);
                        _gangs.Add(go);
                        go.SetActive(true);
                        break;
                    }
                }
            }
            else
            {
                GameObject go = NGUITools.AddChild(_btn.gameObject, _btns[type].gameObject);
                go.name = _btns[type].name;

                //摆正过按钮位置
                if (type == GASendPlayActionType.Cancel)
                {
                    //过按钮
                    go.transform.parent = _btn.transform.Find("btn_guo_position/btn_guo");
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                }
                else
                {
                    // The win button keeps the template's own local position.
                    go.transform.localPosition = _btns[type].transform.localPosition;
                }

                EffectButtonEvent.SetButtonCallBack(go, true, ClickAction, false);
                _gangs.Add(go);
                go.SetActive(true);
                if (type == GASendPlayActionType.Hu)
                {
                    // A hand count of the form 3n+2 counts as self-drawn. For example, 14 gives 14
                    // % 3 = 2, while 13 gives 1.
                    bool isZiMo = (_gproxy.GetHandCardCount % 3 == 2);
                    GameObject zimoFX = go.transform.Find("zimo_effect").gameObject;
                    var fanLabel = go.transform.Find("bai_uv/fan_di/fanLabel").GetComponent<UILabel>();

                    var myFanShu = 0;
                    // Unless the proxy's IsZiMoFanDi flag is set, a self-draw doubles the shown
                    // fan: HuFan 3 becomes 6. With the flag set, HuFan is shown as is.
                    if (!mcProxy.IsZiMoFanDi)
                    {
                        myFanShu = isZiMo ? _gproxy.HuFan * 2 : _gproxy.HuFan;
                    }
                    else
                    {
                        myFanShu = _gproxy.HuFan;
                    }
                    fanLabel.text = myFanShu + "番";

                    // A self-draw turns on the self-draw marker and effect, hides the ready-hand
                    // effect and plays the self-draw sound.
                    if (isZiMo)
                    {
                        _zimo.gameObject.SetActive(true);
                        zimoFX.SetActive(true);
                        _view.transform.Find("Panel/tingpai_effect").gameObject.SetActive(false);
                        MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.WinByOwnDrawButtonLight);
                    }
                    else
                    {
                        zimoFX.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// 偏移量
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        protected override int Func_DownCardOffset(ShowCardType type, ShowCardType myType)
        {
            // Here type is the previous group and myType the current one, as called from
            // Func_UpdateDownCards. The base gap is 200, trimmed by 14 for some pairs. PENG then
            // PENG gives 186, PENG then ANGANG gives 200, and MINGGANG then PENG gives 186.
            int offset = 200;
            switch (type)
            {
                case ShowCardType.PENG:
                case ShowCardType.ZA:
                case ShowCardType.ZAGANG:
                case ShowCardType.ZAANGANG:
                case ShowCardType.ZUAN:
                case ShowCardType.BIAN:
                    // After a three-tile group, the gap shrinks unless the next group is a run, a
                    // kong or MOCARD.
                    if (myType != ShowCardType.BIAN && myType != ShowCardType.ZUAN && myType != ShowCardType.MOCARD &&
                    myType != ShowCardType.MINGGANG && myType != ShowCardType.ANGANG)
                    {
                        offset = offset - 14;
                    }
                    break;
                case ShowCardType.MINGGANG:
                case ShowCardType.ANGANG:
                    // After a kong, the gap shrinks unless the next group is also a kong or
                    // MOCARD.
                    if (myType != ShowCardType.MOCARD && myType != ShowCardType.MINGGANG && myType != ShowCardType.ANGANG)
                    {
                        offset = offset - 14;
                    }
                    break;
                default:
                    // Any other previous type adds no gap, so the next group sits at the same x as
                    // the one before it.
                    offset = 0;
                    break;
            }
            return offset;
        }
    }
}
