/*
 * Drives one seat's mahjong hand on the table: the hand model, the revealed kou cards, the
 * face-down kou cards, the meld groups, the staged deal and the matching-card highlight. The
 * constructor builds three copies of the hand model under the seat's "hand" node and keeps their
 * slots in index-addressed lists (_scards, _kouScards, _ankouScards). Dealing lights slots in
 * bands of four, 0.15 s apart, with reSendstartIndex carrying the progress from one scheduled
 * callback to the next. isSendCardfinsh sends a second Func_EffectCard call to the kou background
 * and face reveal instead of dealing again. Highlighting first snapshots each matched card's
 * material, so a later call with state false can put it back.
 */
using PelleVex;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CalneLor
{
    /// <summary>
    /// Player view for one seat. It adds kou-card handling on top of GAGamePlayer and reads counts,
    /// flags, the banker seat and the kou tint colour from the game proxy.
    /// </summary>
    public class YanShanGamePlayer:GAGamePlayer
    {
        /// <summary>
        /// Fetched by the name "MahjongGameProxy" with an as-cast, so it is null if the registered
        /// proxy is not a YanShanMajongProxy.
        /// </summary>
        private YanShanMajongProxy _yanShanProxy;
        /// <summary>
        /// Set to the first dealt slot in WaitForEffectStart and reset to 0 by Func_ReSetIndexInfo.
        /// </summary>
        private int kouPaiSendindex = 0;
        /// <summary>
        /// The seat's down-card count read from the proxy at the start of a single-player deal. It
        /// is also the first hand slot lit.
        /// </summary>
        private int kouSendpreIndex = 0;
        /// <summary>
        /// False until the first Func_EffectCard deal runs. While true, later Func_EffectCard calls
        /// only schedule the kou reveal. Func_ReSetIndexInfo clears it.
        /// </summary>
        private bool isSendCardfinsh = false;
        /// <summary>
        /// Next hand slot to light during the staged deal. It is shared by WaitForEffect and its
        /// three follow-up steps, so each step resumes where the previous one stopped.
        /// </summary>
        private int reSendstartIndex = 0;
        /// <summary>
        /// Slots of the revealed kou copy of the hand model, reversed like _scards, so a slot index
        /// means the same position in every copy.
        /// </summary>
        protected List<Transform> _kouScards;
        protected GameObject _mahjongKou;
        /// <summary>
        /// Slots of the face-down kou copy, built from the "MJ_skin_kou" model.
        /// </summary>
        protected List<Transform> _ankouScards;
        protected GameObject _mahjongAnKou;
        /// <summary>
        /// Index-aligned with sameKoupaiMats: entry i's material is saved at slot i before tinting,
        /// so that it can be restored later.
        /// </summary>
        protected List<GameObject> sameKoupais = new List<GameObject>();
        protected Material[] sameKoupaiMats;
        /// <summary>
        /// Index-aligned with sameHandKoupaiMats in the same way, but holds active slots of the kou
        /// hand copy.
        /// </summary>
        protected List<GameObject> sameHandKoupais = new List<GameObject>();
        protected Material[] sameHandKoupaiMats;
        /// <summary>
        /// Card faces revealed by Func_PlayFlopEffect when the proxy reports IsAnKou.
        /// </summary>
        public string[] kouCardData;
        /// <summary>
        /// Leaves every field unset; the other methods dereference _mahjong, _scards and the proxy,
        /// so they need the full constructor.
        /// </summary>
        public YanShanGamePlayer() { }
        /// <summary>
        /// The root's name must parse as an integer (Convert.ToInt32 throws otherwise). That
        /// integer becomes _site, which indexes bgName and zaName and picks the layout.
        /// </summary>
        public YanShanGamePlayer(Transform root, GameObject left, GameObject right
            , GameObject mj, GameObject dis, int[] alist)
        {
            _root = root;
            _site = Convert.ToInt32(root.name);
            _yanShanProxy = GameFacade.Instance.RetrieveProxy("MahjongGameProxy") as YanShanMajongProxy;
            strBg = bgName[_site];
            strZaBg = zaName[_site];
            // Seats "0" and "2" get the horizontal capacity, and every other seat gets the
            // vertical one.
            if (_root.name.Equals("0") || _root.name.Equals("2"))
            {
                MaxCount = Constant.HORIZONTAL;
            }
            else
            {
                MaxCount = Constant.VERTICAL;
            }
            // The meld node is moved along z for seats 0 and 2 and along x for seats 1 and 3. Any
            // other seat value leaves it where it was.
            Transform downTran = _root.Find("down");
            switch (_site)
            {
                case 0:
                    downTran.localPosition = new Vector3(downTran.localPosition.x, downTran.localPosition.y, 1.77f);
                    break;
                case 1:
                    downTran.localPosition = new Vector3(0.6f, downTran.localPosition.y, downTran.localPosition.z);
                    break;
                case 2:
                    downTran.localPosition = new Vector3(downTran.localPosition.x, downTran.localPosition.y, -2.43f);
                    break;
                case 3:
                    downTran.localPosition = new Vector3(-0.6f, downTran.localPosition.y, downTran.localPosition.z);
                    break;
            }
            _leftHand = NGUITools.AddChild(_root.Find("hand").gameObject, left);
            _rightHand = NGUITools.AddChild(_root.Find("hand").gameObject, right);
            _mahjong = NGUITools.AddChild(_root.Find("hand").gameObject, mj);
            // A second instance of the same hand prefab, shifted 0.4 on local x, holds the
            // revealed kou cards.
            _mahjongKou = NGUITools.AddChild(_root.Find("hand").gameObject, mj);
            _mahjongKou.name = "mahjong_kou";
            _mahjongKou.transform.localPosition = new Vector3(0.4f, 0f, 0f);
            _mahjongKou.SetActive(true);
            // Requires the mj prefab to have a parent that contains a child "MJ_skin_kou";
            // otherwise Find returns null and this line throws.
            _mahjongAnKou = NGUITools.AddChild(_root.Find("hand").gameObject, mj.transform.parent.Find("MJ_skin_kou").gameObject);
            _mahjongAnKou.name = "mahjong_ankou";
            _mahjongAnKou.transform.localPosition = new Vector3(0.4f, 0f, 0f);
            _mahjongAnKou.SetActive(true);
            // Runs before the slot lists are filled. It works on the kou transforms directly,
            // placing and flipping them and leaving them hidden.
            Func_SetKouMajong();
            _scards = new List<Transform>();
            foreach (Transform child in _mahjong.transform)
            {
                child.gameObject.SetActive(false);
                child.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(strBg);
                _scards.Add(child);
            }
            // Reversed so that index 0 is the last child in the hierarchy. Every slot index used
            // elsewhere counts from that end.
            _scards.Reverse();
            _kouScards = new List<Transform>();
            foreach (Transform child in _mahjongKou.transform)
            {
                child.gameObject.SetActive(false);
                child.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(strBg);
                _kouScards.Add(child);
            }
            _kouScards.Reverse();
            _ankouScards = new List<Transform>();
            foreach (Transform child in _mahjongAnKou.transform)
            {
                child.gameObject.SetActive(false);
                child.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(strBg);
                _ankouScards.Add(child);
            }
            _ankouScards.Reverse();
            // The discard model goes under the seat's "discard" node. Discard, meld and kou
            // collections start empty.
            _discard = NGUITools.AddChild(_root.Find("discard").gameObject, dis);
            _actionList = alist;
            _discards = new Dictionary<int, List<GameObject>>();
            _donwCards = new List<GAShowCardInfo>();
            _kouCards = new List<GAShowCardInfo>();
            _lastCard = null;
        }
        /// <summary>
        /// Hides any previous tip first, which restores the old materials. It then collects matches
        /// from discards, melds, kou groups and kou hand slots, and tints them all with the tip
        /// material for card.
        /// </summary>
        public override void Func_ShowSameCardTip(string card)
        {
            Func_HideSameCardTip();
            Material tipMaterial = GAGameManage.InstanceVar.Func_GetTipMaterial(card);
            Func_GetSameDiscard(card);
            Func_GetSameDowncard(card);
            GetSameKouPai(card);
            GetSameHandKouPai(card);
            Func_SetSameCardTip(tipMaterial, true);
            sameCard = card;
        }
        /// <summary>
        /// With state true, each cached object gets Func_GetMaterial of its current shared
        /// material. With state false, it gets back the material saved at the same index. Null
        /// entries are skipped in both cases.
        /// </summary>
        public override void Func_SetSameCardTip(Material m, bool state)
        {
            base.Func_SetSameCardTip(m, state);
            for (int i = 0; i < sameKoupais.Count; i++)
            {
                if (sameKoupais[i] != null)
                {
                    if (state)
                    {
                        sameKoupais[i].GetComponent<Renderer>().sharedMaterial = Func_GetMaterial(sameKoupais[i].GetComponent<Renderer>().sharedMaterial, m, state);
                    }
                    else
                    {
                        sameKoupais[i].GetComponent<Renderer>().sharedMaterial = sameKoupaiMats[i];
                    }
                }
            }
            for (int i = 0; i < sameHandKoupais.Count; i++)
            {
                if (sameHandKoupais[i] != null)
                {
                    if (state)
                    {
                        sameHandKoupais[i].GetComponent<Renderer>().sharedMaterial = Func_GetMaterial(sameHandKoupais[i].GetComponent<Renderer>().sharedMaterial, m, state);
                    }
                    else
                    {
                        sameHandKoupais[i].GetComponent<Renderer>().sharedMaterial = sameHandKoupaiMats[i];
                    }
                }
            }
        }
        /// <summary>
        /// Once the lists are emptied, a later Func_SetSameCardTip loops over zero items, so the
        /// cleared data can no longer be restored.
        /// </summary>
        public override void ClearSameCardTipData()
        {
            base.ClearSameCardTipData();
            sameKoupais.Clear();
            sameKoupaiMats = null;
            sameHandKoupais.Clear();
            sameHandKoupaiMats = null;
        }
        /// <summary>
        /// Fills sameKoupais with the objects each kou group's Func_GetCard reports for card, then
        /// snapshots their shared materials. Seat 0 returns early and leaves both the list and the
        /// array as they were.
        /// </summary>
        public void GetSameKouPai(string card)
        {
            if (_site == 0)
            {
                return;
            }
            sameKoupais.Clear();
            for (int i = 0; i < _kouCards.Count; i++)
            {
                GAShowCardInfo cInfo = _kouCards[i];
                cInfo.Func_GetCard(card, sameKoupais);
            }
            // The snapshot is sized to the match count, so restoring by index lines up with
            // sameKoupais.
            sameKoupaiMats = new Material[sameKoupais.Count];
            for (int i = 0; i < sameKoupais.Count; i++)
            {
                if (sameKoupais[i] != null)
                {
                    sameKoupaiMats[i] = sameKoupais[i].GetComponent<Renderer>().sharedMaterial;
                }
            }
        }
        /// <summary>
        /// Scans only active slots of the kou hand copy. A slot matches when its material name
        /// contains card as a substring, so the result depends on materials being named after card
        /// strings. Seat 0 and a missing list return without changes.
        /// </summary>
        public void GetSameHandKouPai(string card)
        {
            if (_site == 0)
            {
                return;
            }
            if (_kouScards == null)
            {
                return;
            }
            sameHandKoupais.Clear();
            for (int i = 0; i < _kouScards.Count; i++)
            {
                if (_kouScards[i].gameObject.activeSelf)
                {
                    Transform trans = _kouScards[i];
                    if (trans.GetComponent<Renderer>().sharedMaterial.name.Contains(card))
                    {
                        sameHandKoupais.Add(trans.gameObject);
                    }
                }
            }
            sameHandKoupaiMats = new Material[sameHandKoupais.Count];
            for (int i = 0; i < sameHandKoupais.Count; i++)
            {
                if (sameHandKoupais[i] != null)
                {
                    sameHandKoupaiMats[i] = sameHandKoupais[i].GetComponent<Renderer>().sharedMaterial;
                }
            }
        }
        /// <summary>
        /// 设置口牌麻将牌
        /// </summary>
        public override void Func_SetKouMajong()
        {
            for (int i = 0; i < _mahjongKou.transform.childCount; i++)
            {
                Transform downMajong = _mahjongKou.transform.GetChild(i);
                downMajong.localPosition = new Vector3(downMajong.localPosition.x, 4.869997f, 6.375f);
                Quaternion angles = downMajong.localRotation;
                angles.eulerAngles = new Vector3(180f, 0f, 0f);
                downMajong.localRotation = angles;
                downMajong.gameObject.SetActive(false);
            }
            for (int i = 0; i < _mahjongAnKou.transform.childCount; i++)
            {
                Transform downMajong = _mahjongAnKou.transform.GetChild(i);
                downMajong.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// 重置手牌发牌索引
        /// </summary>
        public override void Func_ReSetIndexInfo()
        {
            kouPaiSendindex = 0;
            isSendCardfinsh = false;
            reSendstartIndex = 0;
        }
        /// <summary>
        /// preindex is ignored; the call goes to the single-argument overload.
        /// </summary>
        public override void Func_SinglePlayerEffectCard(int count, int preindex)
        {
            Func_SinglePlayerEffectCard(count);
        }
        /// <summary>
        /// A count of zero hides the whole hand model. Otherwise every slot is hidden and its
        /// shadow refreshed before WaitForEffectStart lights count slots.
        /// </summary>
        public override void Func_SinglePlayerEffectCard(int count)
        {
            if (count == 0)
            {
                _mahjong.SetActive(false);
                return;
            }
            if (!_mahjong.activeSelf)
            {
                _mahjong.SetActive(true);
            }
            for (int i = 0; i < _scards.Count; i++)
            {
                _scards[i].gameObject.SetActive(false);
                Func_RefreshHandCardShadow(i);
            }
            _effectCount = count;
            WaitForEffectStart();
        }
        /// <summary>
        /// Lights count slots starting right after the seat's down cards. For example, 3 down cards
        /// and a count of 10 light slots 3 to 12. With 5 down cards and a count of 10 the end would
        /// be 15, which is over 14, so the end is reset to the start and no slot is lit.
        /// </summary>
        private void WaitForEffectStart()
        {
            kouSendpreIndex = _yanShanProxy.GetDownCardsCount((GAPlayerSite)_site);
            int addCount = _effectCount;
            int maxCount = kouSendpreIndex + addCount;
            kouPaiSendindex = kouSendpreIndex;
            if (maxCount > 14)
            {
                maxCount = kouSendpreIndex;
            }
            for (int i = kouSendpreIndex; i < maxCount; i++)
            {
                _scards[i].gameObject.SetActive(true);
                Func_RefreshHandCardShadow(i);
            }
        }
        /// <summary>
        /// The first call hides every slot and starts the staged deal, then sets isSendCardfinsh.
        /// Any later call returns at once. If HandKouCards holds data, that later call also
        /// schedules the kou background reveal 0.15 s later.
        /// </summary>
        public override void Func_EffectCard(GAPlayerSite site, int count)
        {
            if (isSendCardfinsh)
            {
                if (HandKouCards != null && HandKouCards.Length > 0)
                {
                    CoroutineManager.Instance.Play(0.15f, new Action(WaitForKouPaiBgEffectFinish));
                }
                return;
            }
            if (count == 0)
            {
                _mahjong.SetActive(false);
                return;
            }
            if (!_mahjong.activeSelf)
            {
                _mahjong.SetActive(true);
            }
            _effectCount = count;
            for (int i = 0; i < _scards.Count; i++)
            {
                _scards[i].gameObject.SetActive(false);
                Func_RefreshHandCardShadow(i);
            }
            WaitForEffect(site);
            isSendCardfinsh = true;
        }

        /// <summary>
        /// First band, slots 0 to 3. Starting at the seat's down-card count, it lights slots until
        /// index 4. For example, 2 down cards light slots 2 and 3 and leave reSendstartIndex at 4.
        /// The inner check limits lighting to the band, and the loop only bounds the count. The
        /// next band follows after 0.15 s. If the start is already 4 or more, the next band runs at
        /// once.
        /// </summary>
        private void WaitForEffect(GAPlayerSite site)
        {
            reSendstartIndex = _yanShanProxy.GetDownCardsCount(site);
            if (reSendstartIndex >= 0 && reSendstartIndex < 4)
            {
                for (int i = reSendstartIndex; i < _scards.Count; i++)
                {
                    if (reSendstartIndex >= 0 && reSendstartIndex < 4)
                    {
                        Debug.Log("_scards[reSendstartIndex].name:" + _scards[reSendstartIndex].name);
                        _scards[reSendstartIndex].gameObject.SetActive(true);
                        Func_RefreshHandCardShadow(reSendstartIndex);
                        reSendstartIndex++;
                    }
                }
                CoroutineManager.Instance.Play(0.15f, new Action<object>(WaitForEffectStepOne), site);
            }
            else
            {
                WaitForEffectStepOne(site);
            }

        }

        /// <summary>
        /// Second band, slots 4 to 7, lit the same way. It stops the whole chain if the hand has
        /// fewer than 8 slots.
        /// </summary>
        private void WaitForEffectStepOne(object site)
        {
            if (_scards == null || _scards.Count < 8)
                return;
            if (reSendstartIndex > 3 && reSendstartIndex < 8)
            {
                for (int i = reSendstartIndex; i < _scards.Count; i++)
                {
                    if (reSendstartIndex > 3 && reSendstartIndex < 8)
                    {
                        Debug.Log("_scards[reSendstartIndex].name:" + _scards[reSendstartIndex].name);
                        _scards[reSendstartIndex].gameObject.SetActive(true);
                        Func_RefreshHandCardShadow(reSendstartIndex);
                        reSendstartIndex++;
                    }
                }
                CoroutineManager.Instance.Play(0.15f, new Action<object>(WaitForEffectStepTwo), site);
            }
            else
            {
                WaitForEffectStepTwo(site);
            }
        }

        /// <summary>
        /// Third band, slots 8 to 11. It stops the chain if there are fewer than 12 slots.
        /// </summary>
        private void WaitForEffectStepTwo(object site)
        {
            if (_scards == null || _scards.Count < 12)
                return;
            if (reSendstartIndex > 7 && reSendstartIndex < 12)
            {
                for (int i = reSendstartIndex; i < _scards.Count; i++)
                {
                    if (reSendstartIndex > 7 && reSendstartIndex < 12)
                    {
                        Debug.Log("_scards[reSendstartIndex].name:" + _scards[reSendstartIndex].name);
                        _scards[reSendstartIndex].gameObject.SetActive(true);
                        Func_RefreshHandCardShadow(reSendstartIndex);
                        reSendstartIndex++;
                    }
                }
                CoroutineManager.Instance.Play(0.15f, new Action<object>(WaitForEffectFinish), site);
            }
            else
            {
                WaitForEffectFinish(site);
            }
        }

        /// <summary>
        /// Last band, with no further callback. The banker's seat fills up to slot 13 (14 cards)
        /// and every other seat up to slot 12 (13 cards). How many slots the whole chain lights
        /// depends only on these bands and the banker check; _effectCount is used only in the guard
        /// above.
        /// </summary>
        private void WaitForEffectFinish(object site)
        {
            if (_scards == null || _scards.Count < _effectCount)
                return;
            int endIndex = _yanShanProxy.BankerPositiion == (GAPlayerSite)site ? 14 : 13;
            if (reSendstartIndex > 11 && reSendstartIndex < endIndex)
            {
                for (int i = reSendstartIndex; i < _scards.Count; i++)
                {
                    if (reSendstartIndex > 11 && reSendstartIndex < endIndex)
                    {
                        _scards[reSendstartIndex].gameObject.SetActive(true);
                        Func_RefreshHandCardShadow(reSendstartIndex);
                        reSendstartIndex++;
                    }
                }
            }
        }

        /// <summary>
        /// 等待扣牌背景显示
        /// </summary>
        private void WaitForKouPaiBgEffectFinish()
        {
            if (!_yanShanProxy.IsMingKou)
            {
                return;
            }
            if (KouCards.Count != 0)
            {
                for (int i = 0; i < KouCards.Count; i++)
                {
                    YanShanShowCardInfo info = (YanShanShowCardInfo)KouCards[i];
                    info.SetKouPaiBg();
                }
            }
            MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.ArrangementCard);
            CoroutineManager.Instance.Play(0.15f, new Action(WaitForKouPaiEffectFinish));
        }

        /// <summary>
        /// Walks the "Mahjong" children of each group's Down node. The first Cards.Count of them
        /// take the next face from HandKouCards, get the proxy's kou tint and are turned 180 on z.
        /// The remaining children are hidden. The face counter runs across groups: groups of 3 and
        /// 4 cards use HandKouCards[0..2] and then [3..6]. HandKouCards therefore needs at least as
        /// many entries as all groups' Cards combined.
        /// </summary>
        private void WaitForKouPaiEffectFinish()
        {
            if (KouCards.Count != 0)
            {
                int kouDataCount = 0;
                for (int i = 0; i < KouCards.Count; i++)
                {
                    YanShanShowCardInfo info = (YanShanShowCardInfo)KouCards[i];
                    Transform m = info.Down;
                    int k = 0;
                    foreach (Transform child in m)
                    {
                        if (child.name.Contains("Mahjong"))
                        {
                            if (k < info.Cards.Count)
                            {
                                child.GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(HandKouCards[kouDataCount++]);
                                child.GetComponent<Renderer>().material.SetColor("_MainColor", _yanShanProxy.KouCardSgCoLor);
                                child.GetComponent<Renderer>().material.SetColor("_CustomColor", _yanShanProxy.KouCardSgCoLor);
                                Quaternion angles = child.localRotation;
                                angles.eulerAngles = new Vector3(angles.eulerAngles.x, angles.eulerAngles.y, 180);
                                child.localRotation = angles;
                                child.gameObject.SetActive(true);
                            }
                            else
                            {
                                child.gameObject.SetActive(false);
                            }
                            k++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Places each kou group under a "koupai" child named after its index, creating any missing
        /// holder. Holders are offset on z by the running sum of Distance, so distances 1.5 and 1.5
        /// put three holders at 0, 1.5 and 3.0.
        /// </summary>
        public override void Func_UpdateOtherPlayerKouCard()
        {
            if (_kouCards.Count != 0)
            {
                float orginalDistance = 0;
                Transform g = _root.Find("koupai");
                for (int i = 0; i < _kouCards.Count; i++)
                {
                    Transform t = g.Find(i.ToString());
                    if (t == null)
                    {
                        GameObject o = new GameObject();
                        t = o.transform;
                        t.parent = g;
                        t.name = i.ToString();
                        t.localScale = Vector3.one;
                        t.localRotation = Quaternion.identity;
                    }
                    _kouCards[i].Down.parent = t;
                    t.localPosition = new Vector3(0, 0, orginalDistance);
                    _kouCards[i].Down.localScale = Vector3.one;
                    _kouCards[i].Down.localRotation = Quaternion.identity;
                    // Only the last group, and only while _PlayDownCardEffect is set, starts at a
                    // fixed offset and plays its effect. The flag is then cleared, so the effect
                    // runs once per setting.
                    if (i == _kouCards.Count - 1 && _PlayDownCardEffect)
                    {
                        _kouCards[i].Down.localPosition = new Vector3(-0.5855f, 0f, -5.4663f);
                        _kouCards[i].Down.gameObject.SetActive(false);
                        _kouCards[_kouCards.Count - 1].PlayEffect();
                        _PlayDownCardEffect = false;
                        _kouCards[i].Down.gameObject.SetActive(true);
                    }
                    else
                    {
                        _kouCards[i].Down.localPosition = Vector3.zero;
                        _kouCards[i].Down.gameObject.SetActive(true);
                    }
                    orginalDistance += _kouCards[i].Distance;
                }
            }
        }

        /// <summary>
        /// Hides every slot, then lights count slots from the proxy's start index, skipping any
        /// slot at or beyond Constant.MAXCOUNT. For example, start 3 and count 10 light slots 3 to
        /// 12 with the plain back material.
        /// </summary>
        public override void Func_InitCard(int count)
        {
            if (!_mahjong.activeSelf)
            {
                _mahjong.SetActive(true);
            }
            int index = 0;
            index = _yanShanProxy.GetHandcardStartIndex((GAPlayerSite)_site);
            if (_scards != null)
            {
                for (int j = 0; j < _scards.Count; j++)
                {
                    _scards[j].gameObject.SetActive(false);
                }
            }
            for (int i = 0; i < count; i++)
            {
                if (_scards.Count > 0 && (i + index) < Constant.MAXCOUNT)
                {
                    _scards[i + index].GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(strBg);
                    _scards[i + index].gameObject.SetActive(true);
                    Func_RefreshHandCardShadow(i + index);
                }
            }
        }

        /// <summary>
        /// Two layouts. If there are meld groups, they are laid out under "down" and the kou cards
        /// go into hand slots after them. Otherwise the kou groups are laid out under "koupai". In
        /// both cases the hand slots are then refreshed from the start index.
        /// </summary>
        public override void Func_UpdateCards()
        {
            int index = 0;
            index = _yanShanProxy.GetHandcardStartIndex((GAPlayerSite)_site);
            if (_donwCards.Count != 0)
            {
                float orginalDistance = 0;
                Transform g = _root.Find("down");
                for (int i = 0; i < _donwCards.Count; i++)
                {
                    Transform t = g.Find(i.ToString());
                    if (t == null)
                    {
                        GameObject o = new GameObject();
                        t = o.transform;
                        t.parent = g;
                        t.name = i.ToString();
                        t.localScale = Vector3.one;
                        t.localRotation = Quaternion.identity;
                    }
                    _donwCards[i].Down.parent = t;
                    t.localPosition = new Vector3(0, 0, orginalDistance);
                    _donwCards[i].Down.localScale = Vector3.one;
                    _donwCards[i].Down.localRotation = Quaternion.identity;
                    if (i == _donwCards.Count - 1 && _PlayDownCardEffect)
                    {
                        _donwCards[i].Down.localPosition = new Vector3(-0.5855f, 0f, -5.4663f);
                        _donwCards[i].Down.gameObject.SetActive(false);
                        _donwCards[_donwCards.Count - 1].PlayEffect();
                        _PlayDownCardEffect = false;
                        _donwCards[i].Down.gameObject.SetActive(true);
                    }
                    else
                    {
                        _donwCards[i].Down.localPosition = Vector3.zero;
                        _donwCards[i].Down.gameObject.SetActive(true);
                    }
                    // Meld spacing is scaled by DISTANCEFACTOR, unlike the unscaled kou-group
                    // spacing in Func_UpdateOtherPlayerKouCard.
                    orginalDistance += _donwCards[i].Distance * Constant.DISTANCEFACTOR;
                }
                Func_SetKouMajong();
                // Each meld group takes three hand slots, so kou cards start after them: 2 melds
                // put the first kou card in slot 6. One counter moves across both copies, so
                // hidden and revealed kou cards fill consecutive slots.
                int kouDataCount = _donwCards.Count * 3;
                if (_kouCards.Count != 0)
                {

                    for (int i = 0; i < _kouCards.Count; i++)
                    {
                        YanShanShowCardInfo info = (YanShanShowCardInfo)_kouCards[i];
                        for (int j = 0; j < info.Cards.Count; j++)
                        {
                            // A card equal to Constant.KOUPAIDATA is shown in the face-down copy.
                            // Its back is the "_r" blue material for site value 0 or Right and the
                            // "_l" one for every other site.
                            if (info.Cards[j] == Constant.KOUPAIDATA)
                            {
                                if ((int)info.Site == 0 || info.Site == GAPlayerSite.Right)
                                {
                                    _ankouScards[kouDataCount].GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial("bg_info_blue_r");
                                }
                                else
                                {
                                    _ankouScards[kouDataCount].GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial("bg_info_blue_l");
                                }
                                ChangeKouPaiShadow(kouDataCount, _ankouScards);
                                _ankouScards[kouDataCount++].gameObject.SetActive(true);
                            }
                            else
                            {
                                // Any other card shows its face in the revealed copy, tinted with
                                // the proxy's kou colour.
                                _kouScards[kouDataCount].GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(info.Cards[j]);
                                _kouScards[kouDataCount].GetComponent<Renderer>().material.SetColor("_MainColor", _yanShanProxy.KouCardSgCoLor);
                                _kouScards[kouDataCount].GetComponent<Renderer>().material.SetColor("_CustomColor", _yanShanProxy.KouCardSgCoLor);
                                ChangeKouPaiShadow(kouDataCount, _kouScards);
                                _kouScards[kouDataCount++].gameObject.SetActive(true);
                            }

                        }
                    }
                }
            }
            else
            {
                Func_UpdateOtherPlayerKouCard();
            }
            // Slots below the start index are hidden, the next _handcards.Length slots are lit and
            // the rest are hidden. For example, start 6 with 7 hand cards lights slots 6 to 12.
            if (_handcards != null)
            {
                for (int i = 0; i < Constant.MAXCOUNT; i++)
                {
                    if (i < index)
                    {
                        _scards[i].gameObject.SetActive(false);
                    }
                    else if (i - index < _handcards.Length)
                    {
                        _scards[i].gameObject.SetActive(true);
                        Func_RefreshHandCardShadow(i);
                    }
                    else
                    {
                        _scards[i].gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// With no meld groups, card data is split into runs of four: group i gets cards[4i..4i+3]
        /// and rebuilds itself. With melds, every card is placed in the revealed kou copy from slot
        /// meldCount*3 onward, clearing the kou slots first.
        /// </summary>
        public void ShowKouPaiData(string[] cards)
        {
            if (_donwCards.Count == 0)
            {
                if (_kouCards.Count != 0)
                {
                    for (int i = 0; i < _kouCards.Count; i++)
                    {
                        _kouCards[i].Cards = GetKouCard(i * 4, cards);
                        _kouCards[i].Func_Init();
                    }
                }
            }
            else
            {
                Func_SetKouMajong();
                int kouDataCount = _donwCards.Count * 3;

                for (int i = 0; i < cards.Length; i++)
                {
                    _kouScards[kouDataCount].GetComponent<Renderer>().material = GAGameManage.InstanceVar.Func_GetNormalMaterial(cards[i]);
                    _kouScards[kouDataCount].GetComponent<Renderer>().material.SetColor("_MainColor", _yanShanProxy.KouCardSgCoLor);
                    _kouScards[kouDataCount].GetComponent<Renderer>().material.SetColor("_CustomColor", _yanShanProxy.KouCardSgCoLor);
                    ChangeKouPaiShadow(kouDataCount, _kouScards);
                    _kouScards[kouDataCount++].gameObject.SetActive(true);
                }
            }
        }
        /// <summary>
        /// 从明口牌数据中拿到给定范围内的牌
        /// </summary>
        private List<string> GetKouCard(int index, string[] cards)
        {
            List<string> nCards = new List<string>();
            int endIndex = index + 4;
            if (endIndex > cards.Length)
            {
                endIndex = cards.Length;
            }
            for (int i = index; i < endIndex; i++)
            {
                nCards.Add(cards[i]);
            }
            return nCards;
        }
        /// <summary>
        /// 翻牌动画
        /// </summary>
        public override void Func_PlayFlopEffect()
        {
            base.Func_PlayFlopEffect();
            if (_yanShanProxy.IsAnKou && kouCardData != null && kouCardData.Length > 0)
            {
                ShowKouPaiData(kouCardData);
            }
        }
        /// <summary>
        /// 处理口牌阴影
        /// </summary>
        private void ChangeKouPaiShadow(int index, List<Transform> list)
        {
            foreach (Transform child in list[index].FindChild("shadows"))
            {
                child.gameObject.SetActive(false);
            }
            GAPlayerSite site = (GAPlayerSite)_site;
            switch (site)
            {
                case GAPlayerSite.Left:
                    if (index >= Constant.MAXCOUNT - 2)
                    {
                        list[index].FindChild("shadows/Mahjong_shadow_H_3_1").gameObject.SetActive(true);
                    }
                    else
                    {
                        list[index].FindChild("shadows/Mahjong_shadow_H_3_2").gameObject.SetActive(true);
                    }
                    break;
                case GAPlayerSite.MySite:
                    if (index == Constant.MAXCOUNT - 1)
                    {
                        list[index].FindChild("shadows/Mahjong_shadow_H_0_2").gameObject.SetActive(true);
                    }
                    else if (index == Constant.MAXCOUNT - 2)
                    {
                        list[index].FindChild("shadows/Mahjong_shadow_H_0_3").gameObject.SetActive(true);
                    }
                    else
                    {
                        list[index].FindChild("shadows/Mahjong_shadow_H_0_1").gameObject.SetActive(true);
                    }
                    break;
                case GAPlayerSite.Opposite:
                    if (index == Constant.MAXCOUNT - 1)
                    {
                        list[index].FindChild("shadows/Mahjong_shadow_H_2_1").gameObject.SetActive(true);
                    }
                    else
                    {
                        list[index].FindChild("shadows/Mahjong_shadow_H_2_2").gameObject.SetActive(true);
                    }
                    break;
                case GAPlayerSite.Right:
                    if (index == Constant.MAXCOUNT - 1)
                    {
                        list[index].FindChild("shadows/Mahjong_shadow_H_1_3").gameObject.SetActive(true);
                    }
                    else
                    {
                        list[index].FindChild("shadows/Mahjong_shadow_H_1_1").gameObject.SetActive(true);
                    }
                    break;
            }
        }

        /// <summary>
        /// Picks the push animation from the hand size. When HandCardsCount % 3 == 2 the drawn card
        /// is not counted. For example, 11 hand cards plus 3 kou cards give 14, so cCount drops to
        /// 10 and the "01" clips play. Counts 2 to 9 use the "02" clips, with the left hand moved
        /// further left for smaller hands. A count of 1 uses "04" with the right hand only.
        /// </summary>
        public override void Func_ShowAnimtion()
        {
            if (_handcards == null || _handcards.Length == 0 || _aniModels == null)
            {
                return;
            }
            isHu = false;
            float time = 0;
            Animation anim = _aniModels.GetComponent<Animation>();
            int cCount = _handcards.Length;
            bool isFullHand = HandCardsCount % 3 == 2;
            if (isFullHand)
            {
                cCount--;
            }
            _leftHand.gameObject.SetActive(true);
            if (cCount >= 10 && _aniModels != null)
            {
                _rightHand.transform.localPosition = new Vector3(0, 0, 0);
                _leftHand.transform.localPosition = new Vector3(0, 0, 0);
                _aniModels.GetComponent<Animation>().Play("01_MJ");
                _leftHand.GetComponent<Animation>().Play("01_L");
                _rightHand.GetComponent<Animation>().Play("01_R");
                time = anim.GetClip("01_MJ").length;
            }
            else if (cCount > 1 && _aniModels != null)
            {
                _rightHand.transform.localPosition = new Vector3(-1f, 0, 0);
                if (cCount >= 7)
                {
                    _leftHand.transform.localPosition = new Vector3(-1.2f, 0f, 0f);
                }
                else if (cCount > 4)
                {
                    _leftHand.transform.localPosition = new Vector3(-3f, 0f, 0f);
                }
                else if (cCount >= 3)
                {
                    _leftHand.transform.localPosition = new Vector3(-3.6f, 0f, 0f);
                }
                else if (cCount >= 2)
                {
                    _leftHand.transform.localPosition = new Vector3(-4.2f, 0f, 0f);
                }
                _aniModels.transform.GetComponent<Animation>().Play("02_MJ");
                _leftHand.transform.GetComponent<Animation>().Play("02_L");
                _rightHand.transform.GetComponent<Animation>().Play("02_R");
                time = anim.GetClip("02_MJ").length;
            }
            else if (cCount == 1)
            {
                _rightHand.transform.localPosition = new Vector3(0, 0, 0);
                _leftHand.transform.localPosition = new Vector3(0, 0, 0);
                if (_aniModels != null)
                {
                    _aniModels.transform.GetComponent<Animation>().Play("04_MJ");
                }
                _rightHand.transform.GetComponent<Animation>().Play("04_R");
                time = anim.GetClip("04_MJ").length;
            }
            // ChangeCardMatrial runs 0.5 s in. HuFinish runs 0.3 s after the chosen model clip
            // ends, or at 0.3 s if no clip was chosen and time stayed 0.
            Main.instance.StartCoroutine(Func_PlayPushCard());

            CoroutineManager.Instance.Play(0.5f, new Action(ChangeCardMatrial));
            CoroutineManager.Instance.Play(time + 0.3f, new Action(HuFinish));
        }

        /// <summary>
        /// The hand length plus every kou group's GetKouPaiCount. Func_ShowAnimtion compares this
        /// total against a multiple of three to detect a full hand.
        /// </summary>
        public override int HandCardsCount
        {
            get
            {
                int kouPaiCount = 0;
                int count = 0;
                for (int i = 0; i < KouCards.Count; i++)
                {
                    kouPaiCount += KouCards[i].GetKouPaiCount;
                }
                count = HandCards.Length + kouPaiCount;
                return count;
            }
        }
    }
}
