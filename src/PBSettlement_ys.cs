/*
 * Builds the winner's settlement view for this variant from playback end data. It reads the winner
 * and discarder seats, lays out the winner's melds and hand cards left to right under cardRoot,
 * and lists fan name/count pairs in one of three fixed-size roots. It then shows the winner's
 * koupai cards and reveals the summary with the fan total. InitUi must run first because
 * SetSettlement clones the templates and fills the labels it binds. When _Modi is set, a self-draw
 * gets no zimo marker and no doubling.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using RenvoVio.BaseCom;
using CalneLor;
using PelleVex;

public class PBSettlement_ys:PBSettlement
{
    public PBSettlement_ys(GameObject settlement,string gameid):base(settlement,gameid){}
	/// <summary>
	/// Templates and anchors bound by InitUi; SetSettlement clones the templates instead of showing
	/// them directly.
	/// </summary>
	GameObject mofu_ankanItem;
    GameObject mofu_shunziItem;
    GameObject bian_ysItem;
    GameObject zuan_ysItem;
    GameObject angang_ysItem;
	GameObject koupai_card;
    GameObject koupai_root;
    Transform koupai_Point;

	public override void InitUi ()
	{
		base.InitUi ();
		sum = _settlement.transform.Find ("sum_ys").gameObject;
		// sum and its zimo marker stay hidden until SetSettlement has filled everything.
		sum.SetActive (false);
		zimo = sum.transform.Find ("zimo").gameObject;
		zimo.SetActive (false);
		lbFanCount = sum.transform.Find ("lbFanCount").gameObject.GetComponent<UILabel> ();

        mofu_ankanItem = _settlement.transform.Find("mofu_ankuan_ys").gameObject;
		mofu_shunziItem = _settlement.transform.Find("mofu_shunzi_ys").gameObject;
		bian_ysItem = _settlement.transform.Find("bian_ys").gameObject;
		zuan_ysItem = _settlement.transform.Find("zuan_ys").gameObject;
		angang_ysItem = _settlement.transform.Find("angang_ys").gameObject;
        koupai_card = _settlement.transform.Find("koupai_card").gameObject;
        koupai_root = _settlement.transform.Find("koupai_ys").gameObject;
        koupai_Point = _settlement.transform.Find("koupai_ys/koupai_point");
	}

	public override void SetSettlement (int[] data, string[] exdata, string[] names, List<string>[] handcards, List<MjVideoShowHand>[] downcards, string[] koupai_cards, FrdGamePartVideoStep lastStep)
	{
        var exdatas = exdata;
        int zimo_site = data[0];
        int lose_site = data[1];

        // A draw, with both sites at -1, leaves the view untouched.
        if (zimo_site == -1 && lose_site == -1)
            return;
        bool isZiMo = false;
        if (lose_site == -1)
        {
            isZiMo = true;
            // With _Modi set, a self-draw is not treated as one: no zimo marker and no doubled fan
            // total, though the loser row is still hidden.
            if (_Modi)
            {
                isZiMo = false;
            }
            loseObject.SetActive(false);
			lbWinDescription.text = "自摸者：";
		}
        else
        {
            lbLostPlayer.text = names[lose_site];
        }
        lbWinPlayer.text = names[zimo_site];



        if (handcards != null)
        {
            //牌链接
            List<string> handCards = FrdGameRecTools.GetMjHandCards(handcards[zimo_site], lastStep.koupai_cards[zimo_site]);

            //插入杠牌
            List<MjVideoShowHand> showHands = downcards[zimo_site];

            // moveCount is the width of the current meld template and chaPai the running x offset;
            // each meld moves it on by its width plus a gap of 20.
            int moveCount = 0;
            int chaPai = 0;
            int gangDistance = 20;
            GameObject item = null;

            //显示杠牌
            for (int i = 0; i < showHands.Count; i++)
            {
                MjVideoShowHand showHand = showHands[i];
                // hand_type 2 melds are 105 wide and every other type is 141, so a type-2 meld
                // then another land at x 0 and x 125, and a third would start at 286.
                if (showHand.hand_type == 2)
                {
                   
                    moveCount = 105;
                    if (showHand.is_hidden)
                    {
                        item = angang_ysItem;
                    }
                    else
                    {
                        item = gangItem;
                    }
                }
				else if (showHand.hand_type == 4) {
					moveCount = 141;
					item = gangItem;
					if (showHand.is_hidden)
					{
						item = mofu_ankanItem;
					}
					else
					{
						item = mofu_shunziItem;
					}
				}
				else if (showHand.hand_type == 5) {
					moveCount = 141;
					item = zuan_ysItem;
				}
                else
                {
                    moveCount = 141;
                    item = pengItem;
                }

                GameObject gang = NGUITools.AddChild(cardRoot.gameObject, item);
                gang.SetActive(true);
                gang.name = "down_" + i;
                SetDownCardData_ys(gang, showHand.cards, showHand.koucard_state);
                gang.transform.localPosition = new Vector3(chaPai, gang.transform.localPosition.y, gang.transform.localPosition.z);
                chaPai += moveCount + gangDistance;
            }
            //整理摸牌位置
            int zhuaPaiUp = 0;
            int zhuaPaiDown = 0;
            // Each meld counts as three card widths when offsetting the loose hand cards.
            if (showHands.Count > 0)
                zhuaPaiDown = showHands.Count * 3;

            List<string> tmpMoCards = new List<string>();
            // A hand whose count mod 3 isn't 2 does not yet include the winning tile, so
            // exdatas[0] is appended: 13 cards become 14.
            if (handCards.Count % 3 != 2)
            {
                for (int j = 0; j < handCards.Count; j++)
                {
                    tmpMoCards.Add(handCards[j]);
                }

                tmpMoCards.Add(exdatas[0]);
            }
            else
            {
                tmpMoCards = handCards;
            }

            int moveCardDistance = 58;
            int moveCountUp = 76;
            // The start x is 29 plus 58 per meld card, and zhuaPaiUp stays 0 here. Two melds give
            // 29 + 58 * 6 = 377.
            int moveed = 29 + moveCardDistance * zhuaPaiDown + zhuaPaiUp * moveCountUp;
            int cardConut = 0;

            //插入牌
            for (int j = 0; j < tmpMoCards.Count; j++)
            {
                GameObject card = NGUITools.AddChild(cardRoot.gameObject, cardItem);
                card.transform.localScale = Vector3.one * 0.75f;
                card.SetActive(true);
                card.name = "card_" + j;
                card.GetComponent<UISprite>().spriteName = tmpMoCards[j];
                // The last card gets an extra gap of 20. From a start of 377 with 14 cards, the
                // positions run 377, 435 and so on, and the last card lands at 377 + 13 * 58 + 20
                // = 1151.
                if (j == tmpMoCards.Count - 1)
                {
                    moveed += 20;
                }
                card.transform.localPosition = new Vector3(moveed, card.transform.localPosition.y, card.transform.localPosition.z);
                moveed += moveCardDistance;
                cardConut++;
            }
        }

        string[] exDataFans = null;
		// "_" becomes "," so both separators split alike, giving alternating names and counts,
		// e.g. "a_2,b_4" gives four items and len 2.
		exdatas[1] = exdatas[1].Replace("_",",");
        exDataFans = exdatas[1].Split(',');
        int len = exDataFans.Length / 2;

        // The root is chosen by row count: up to 12, 13 to 15, or more than 15.
        if (len <= 12)
        {
            _fanRoot = fanRoot_12;
        }
        else if (len > 12 && len <= 15)
        {
            _fanRoot = fanRoot_15;
        }
        else if (len > 15)
        {
            _fanRoot = fanRoot_18;
        }
        int count = 0;
        _fanRoot.gameObject.SetActive(true);
        for (int i = 0; i < len; i++)
        {
            // Rows beyond the chosen root's child count are skipped, and count only advances for
            // rows that are filled.
            if (i < _fanRoot.childCount)
            {
                _fanRoot.GetChild(i).transform.Find("lbFanName").GetComponent<UILabel>().text = exDataFans[count];
                count++;
                _fanRoot.GetChild(i).transform.Find("lbFanCount").GetComponent<UILabel>().text = exDataFans[count] + "番";
                count++;
                _fanRoot.GetChild(i).gameObject.SetActive(true);
            }
        }

        //扣牌
        _settlement.transform.Find("koupai_ys/koupai_text").gameObject.SetActive(false);
        if (koupai_cards != null)
        {
            koupai_root.gameObject.SetActive(true);
            //初始化位置
            int startPositionX = 0;
            int cardInterval = 38;
            string koucards = string.Empty;
            // koupai_cards[zimo_site] is a run of 2-character card codes, each used as a sprite
            // name; a 4-character string gives two cards at x 0 and 38.
            koucards = koupai_cards[zimo_site];
            if (koucards != string.Empty)
            {
                int count2 = koucards.Length / 2;
                if (count2 > 0)
                {
                    _settlement.transform.Find("koupai_ys/koupai_text").gameObject.SetActive(true);
                }
                for (int i = 0; i < count2; i++)
                {
                    GameObject card = NGUITools.AddChild(koupai_Point.gameObject, koupai_card);
                    card.SetActive(true);
                    card.name = i.ToString();
                    string cardFacevalue = koucards.Substring(i * 2, 2);
                    card.GetComponent<UISprite>().spriteName = cardFacevalue;
                    UISprite sprCardbg = card.transform.Find("bg").GetComponent<UISprite>();
                    sprCardbg.color = MahjongPlayBackView.KouCardSgCoLor;
                    card.transform.localScale = new Vector3(0.45f, 0.45f, 1f);
                    card.transform.localPosition = new Vector3(startPositionX, card.transform.localPosition.y, card.transform.localPosition.z);
                    startPositionX += cardInterval;
                }
            }
        }

        sum.SetActive(true);
        if (isZiMo)
        {
            zimo.SetActive(true);
        }
        // data[14] is the fan total, read only when data has more than 14 entries; a self-draw
        // shows it doubled, so 3 shows as "6".
        if (data.Length > 14)
        {
            if (isZiMo)
            {
				lbFanCount.text = (data[14] * 2).ToString();
            }
            else
            {
                lbFanCount.text = data[14].ToString();
            }
        }

    }

    /// <summary>
    /// Child j of the meld clone shows datas[j], so the template needs at least as many indexed
    /// children as there are cards.
    /// </summary>
    public void SetDownCardData_ys(GameObject card, string[] datas, int[] koucard_state)
    {
        for (int j = 0; j < datas.Length; j++)
        {
            UISprite downSprite = card.transform.Find(j.ToString()).GetComponent<UISprite>();
            downSprite.spriteName = datas[j];
        }
    }
}
