/*
 * Builds and drives the 3D model of one melded group of tiles for the MengCun variant. The
 * constructor parses a comma-separated message into a meld type and card codes and instantiates
 * the prefab for that type, then Func_Init paints each tile. Func_PlayFlopEffect later turns
 * hidden tiles face up and lights their effects, and Func_GetCard collects the tiles that match a
 * given card. All three walk the prefab's children in order and pair the n-th child whose name
 * contains "Mahjong" with _cards[n], so the prefab's child order must follow the card order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;
using PelleVex;

namespace CalneLor
{
    [Hotfix]
    public class MengCunShowCardInfo : GAShowCardInfo
    {
        /// <summary>
        /// The message holds the meld type code followed by the card codes. For a four-field
        /// message, field 0 is cast to ShowCardType and fields 1 to 3 become three card codes. The
        /// whole msg also becomes the GameObject name.
        /// </summary>
        public MengCunShowCardInfo(string msg, GAPlayerSite site)
        {
            this._site = site;
            string[] array = msg.Split(new char[]
            {
                ','
            });
            this._type = (ShowCardType)Convert.ToInt32(array[0]);
            this._cards = new List<string>();
            for (int i = 1; i < array.Length; i++)
            {
                this._cards.Add(array[i]);
            }
            // Chooses the prefab and the tile spacing. Gangs, PENG, BIAN and ZUAN use
            // THREE_DISTANCE, while the ZA variants use TWO_DISTANCE. BIAN and ZUAN reuse the peng
            // prefab and differ only in how Func_Init paints them.
            switch (this._type)
            {
                case ShowCardType.ANGANG:
                    this._go = UnityEngine.Object.Instantiate<GameObject>(GAModelManager.Instance.Func_GetMahjong("angang-1"));
                    this._distance = Constant.THREE_DISTANCE;
                    break;
                case ShowCardType.MINGGANG:
                    this._go = UnityEngine.Object.Instantiate<GameObject>(GAModelManager.Instance.Func_GetMahjong("gang-1"));
                    this._distance = Constant.THREE_DISTANCE;
                    break;
                case ShowCardType.ZAANGANG:
                    this._go = UnityEngine.Object.Instantiate<GameObject>(GAModelManager.Instance.Func_GetMahjong("anzagang"));
                    this._distance = Constant.TWO_DISTANCE;
                    break;
                case ShowCardType.ZAGANG:
                    this._go = UnityEngine.Object.Instantiate<GameObject>(GAModelManager.Instance.Func_GetMahjong("zagang"));
                    this._distance = Constant.TWO_DISTANCE;
                    break;
                case ShowCardType.PENG:
                    this._go = UnityEngine.Object.Instantiate<GameObject>(GAModelManager.Instance.Func_GetMahjong("peng"));
                    this._distance = Constant.THREE_DISTANCE;
                    break;
                case ShowCardType.BIAN:
                    this._go = UnityEngine.Object.Instantiate<GameObject>(GAModelManager.Instance.Func_GetMahjong("peng"));
                    this._distance = Constant.THREE_DISTANCE;
                    break;
                case ShowCardType.ZUAN:
                    this._go = UnityEngine.Object.Instantiate<GameObject>(GAModelManager.Instance.Func_GetMahjong("peng"));
                    this._distance = Constant.THREE_DISTANCE;
                    break;
                case ShowCardType.ZA:
                    this._go = UnityEngine.Object.Instantiate<GameObject>(GAModelManager.Instance.Func_GetMahjong("za"));
                    this._distance = Constant.TWO_DISTANCE;
                    break;
            }
            // Func_Init reads _go, _site, _type and _cards, so it must run after all four are set.
            // Afterwards the animation and effect child are disabled, and the whole model starts
            // inactive.
            this.Func_Init();
            this._aEffect = this._go.GetComponent<Animation>();
            this._aEffect.enabled = false;
            // The prefab needs a child named effect, or the next line throws.
            this._tEffect = this._go.transform.Find("effect");
            this._tEffect.gameObject.SetActive(false);
            this._go.SetActive(false);
            this._go.name = msg;
        }

        /// <summary>
        /// Reveals the meld by giving every tile its face material, which replaces the back
        /// material Func_Init put on hidden tiles. Tiles that Func_Init laid at (0,-90,0) are
        /// turned to (0,-90,180) and their effect_hua child is shown. Only BIAN, ZUAN and ANGANG
        /// are handled here; any other type returns unchanged.
        /// </summary>
        [Hotfix]
        public override void Func_PlayFlopEffect()
        {
            // num advances only on Mahjong children, so it indexes _cards in step with the tiles.
            int num = 0;
            if (this._type == ShowCardType.BIAN)
            {
                foreach (object obj in this._go.transform)
                {
                    Transform transform = (Transform)obj;
                    if (transform.name.Contains("Mahjong"))
                    {
                        string text = this._cards[num];
                        UnityEngine.Debug.Log("PlayFlopEffect---ShowCardType.BIAN--------------------" + text);
                        // Uses the same six-code set as Func_Init. For cards 02, 03, 04, only the
                        // first tile is turned and highlighted.
                        if (text == "02" || text == "06" || text == "12" || text == "16" || text == "22" || text == "26")
                        {
                            Quaternion localRotation = transform.transform.localRotation;
                            localRotation.eulerAngles = new Vector3(0f, -90f, 180f);
                            transform.transform.localRotation = localRotation;
                            // This lookup has no null check, so every such BIAN tile needs an
                            // effect_hua child.
                            transform.transform.Find("effect_hua").gameObject.SetActive(true);
                        }
                        transform.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(text);
                        num++;
                    }
                }
                return;
            }
            if (this._type == ShowCardType.ZUAN)
            {
                foreach (object obj2 in this._go.transform)
                {
                    Transform transform2 = (Transform)obj2;
                    if (transform2.name.Contains("Mahjong"))
                    {
                        string text = this._cards[num];
                        UnityEngine.Debug.Log("PlayFlopEffect---ShowCardType.ZUAN--------------------" + text);
                        // In ZUAN only the second Mahjong child (index 1) is turned, whatever its
                        // card code.
                        if (num == 1)
                        {
                            Quaternion localRotation2 = transform2.transform.localRotation;
                            localRotation2.eulerAngles = new Vector3(0f, -90f, 180f);
                            transform2.transform.localRotation = localRotation2;
                            if (transform2.transform.Find("effect_hua") != null)
                            {
                                transform2.transform.Find("effect_hua").gameObject.SetActive(true);
                            }
                        }
                        transform2.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(text);
                        num++;
                    }
                }
                return;
            }
            if (this._type == ShowCardType.ANGANG)
            {
                // ANGANG shows effect_hua on every tile that has one and does not change any
                // rotation.
                foreach (object obj3 in this._go.transform)
                {
                    Transform transform3 = (Transform)obj3;
                    if (transform3.name.Contains("Mahjong"))
                    {
                        string text = this._cards[num];
                        UnityEngine.Debug.Log("PlayFlopEffect---ShowCardType.ANGANG--------------------" + text);
                        if (transform3.transform.Find("effect_hua") != null)
                        {
                            transform3.transform.Find("effect_hua").gameObject.SetActive(true);
                        }
                        transform3.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(text);
                        num++;
                    }
                }
            }
        }

        /// <summary>
        /// Paints the freshly instantiated meld, then adds its shadow. For BIAN, tiles whose code
        /// is in the six-code set are laid at (0,-90,0) with a seat-dependent back material; for
        /// ZUAN the second tile gets the same treatment. MySite and Right use bg_zaright, and every
        /// other seat uses bg_zaleft. All other types just put each card's face material on its
        /// tile and the seat-matching info background on children named Bg.
        /// </summary>
        [Hotfix]
        public override void Func_Init()
        {
            int num = 0;
            if (this._type == ShowCardType.BIAN)
            {
                foreach (object obj in this._go.transform)
                {
                    Transform transform = (Transform)obj;
                    if (transform.name.Contains("Mahjong"))
                    {
                        string text = this._cards[num];
                        UnityEngine.Debug.Log("ShowCardType.BIAN--------------------" + text);
                        // For cards 05, 06, 07, the second tile is laid down with the back
                        // material and the other two show their faces.
                        if (text == "02" || text == "06" || text == "12" || text == "16" || text == "22" || text == "26")
                        {
                            Quaternion localRotation = transform.transform.localRotation;
                            localRotation.eulerAngles = new Vector3(0f, -90f, 0f);
                            transform.transform.localRotation = localRotation;
                            if (this._site == GAPlayerSite.MySite || this._site == GAPlayerSite.Right)
                            {
                                transform.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial("bg_zaright");
                            }
                            else
                            {
                                transform.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial("bg_zaleft");
                            }
                        }
                        else
                        {
                            transform.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(text);
                        }
                        num++;
                    }
                }
            }
            else if (this._type == ShowCardType.ZUAN)
            {
                foreach (object obj2 in this._go.transform)
                {
                    Transform transform2 = (Transform)obj2;
                    if (transform2.name.Contains("Mahjong"))
                    {
                        string text2 = this._cards[num];
                        UnityEngine.Debug.Log("ShowCardType.ZUAN--------------------" + text2);
                        // num is 1 on the second Mahjong child, so the tile's position decides
                        // this branch, not its card code.
                        if (num == 1)
                        {
                            Quaternion localRotation2 = transform2.transform.localRotation;
                            localRotation2.eulerAngles = new Vector3(0f, -90f, 0f);
                            transform2.transform.localRotation = localRotation2;
                            if (this._site == GAPlayerSite.MySite || this._site == GAPlayerSite.Right)
                            {
                                transform2.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial("bg_zaright");
                            }
                            else
                            {
                                transform2.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial("bg_zaleft");
                            }
                        }
                        else
                        {
                            transform2.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(text2);
                        }
                        num++;
                    }
                }
            }
            else
            {
                foreach (object obj3 in this._go.transform)
                {
                    Transform transform3 = (Transform)obj3;
                    // A Mahjong child takes the next card. A Bg child only receives a background
                    // and does not advance num.
                    if (transform3.name.Contains("Mahjong"))
                    {
                        transform3.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(this._cards[num]);
                        num++;
                    }
                    if (transform3.name.Contains("Bg"))
                    {
                        if (this._site == GAPlayerSite.MySite || this._site == GAPlayerSite.Right)
                        {
                            transform3.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial("bg_info_r");
                        }
                        else
                        {
                            transform3.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial("bg_info_l");
                        }
                    }
                }
            }
            // The shadow is added only after every material and rotation has been set.
            this.Func_InitShadow();
        }

        /// <summary>
        /// Appends to sameDowncards each tile GameObject in this meld whose card code equals
        /// curCard. The list is never cleared here, so matches can accumulate across several melds.
        /// In the BIAN and ZUAN branches, both arms of the inner test add on the same equality, so
        /// hidden tiles match by code just like face-up ones.
        /// </summary>
        [Hotfix]
        public override void Func_GetCard(string curCard, List<GameObject> sameDowncards)
        {
            int num = 0;
            if (this._type == ShowCardType.BIAN)
            {
                foreach (object obj in this._go.transform)
                {
                    Transform transform = (Transform)obj;
                    if (transform.name.Contains("Mahjong"))
                    {
                        string b = this._cards[num];
                        if (b == "02" || b == "06" || b == "12" || b == "16" || b == "22" || b == "26")
                        {
                            if (b == curCard)
                            {
                                sameDowncards.Add(transform.gameObject);
                            }
                        }
                        else if (b == curCard)
                        {
                            sameDowncards.Add(transform.gameObject);
                        }
                        num++;
                    }
                }
                return;
            }
            if (this._type == ShowCardType.ZUAN)
            {
                foreach (object obj2 in this._go.transform)
                {
                    Transform transform2 = (Transform)obj2;
                    if (transform2.name.Contains("Mahjong"))
                    {
                        string b2 = this._cards[num];
                        if (num == 1)
                        {
                            if (b2 == curCard)
                            {
                                sameDowncards.Add(transform2.gameObject);
                            }
                        }
                        else if (b2 == curCard)
                        {
                            sameDowncards.Add(transform2.gameObject);
                        }
                        num++;
                    }
                }
                return;
            }
            foreach (object obj3 in this._go.transform)
            {
                Transform transform3 = (Transform)obj3;
                if (transform3.name.Contains("Mahjong"))
                {
                    // With cards 11, 11, 11 and curCard 11, all three tiles are added; with
                    // curCard 12, none are.
                    if (this._cards[num] == curCard)
                    {
                        sameDowncards.Add(transform3.gameObject);
                    }
                    num++;
                }
            }
        }
    }
}
