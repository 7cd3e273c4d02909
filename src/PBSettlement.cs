/*
 * Fills a settlement panel for one recorded hand. InitUi must run first to find the child objects.
 * SetSettlement then writes the player names, lays the winner's melded groups and hand tiles left
 * to right under cardRoot by a running x offset, fills a fan list, and shows the sum. SetModi
 * should be called before SetSettlement, because it decides whether a self-drawn win gets the zimo
 * mark and a doubled sum. Show and Hide toggle the whole panel, and subclasses may override
 * InitUi, SetImage and SetSettlement.
 */
using RenvoVio.BaseCom;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The settlement panel of a recorded mahjong hand: who won on whose discard, the winner's
/// groups and tiles, the fans and their sum. Variants swap in their own group templates.
/// </summary>
public class PBSettlement
{
	protected GameObject _settlement;

	protected string _gameid;

	/// <summary>The table plays "modi": a self-drawn win is shown as a plain win.</summary>
	protected bool _Modi;

	protected GameObject sum;

	protected GameObject zimo;

	protected UILabel lbFanCount;

	protected Transform _fanRoot;

	protected Transform fanRoot_12;

	protected Transform fanRoot_15;

	protected Transform fanRoot_18;

	protected Transform cardRoot;

	protected GameObject cardItem;

	protected GameObject pengItem;

	protected GameObject gangItem;

	protected GameObject angang_mcItem;

	protected GameObject zaItem;

	protected GameObject loseObject;

	protected UILabel lbWinPlayer;

	protected UILabel lbWinDescription;

	protected UILabel lbLostPlayer;

	public PBSettlement(GameObject settlement, string gameid)
	{
		_settlement = settlement;
		_gameid = gameid;
	}

	/// <summary>Finds the panel's parts.</summary>
	public virtual void InitUi()
	{
		Transform t = _settlement.transform;
		sum = t.Find("sum").gameObject;
		sum.SetActive(false);
		zimo = sum.transform.Find("zimo").gameObject;
		zimo.SetActive(false);
		lbFanCount = sum.transform.Find("lbFanCount").GetComponent<UILabel>();
		fanRoot_12 = t.Find("fanRoot_12");
		fanRoot_15 = t.Find("fanRoot_15");
		fanRoot_18 = t.Find("fanRoot_18");
		// This is only a default; SetSettlement picks one of the three roots by the number of
		// fans.
		_fanRoot = fanRoot_12;
		cardRoot = t.Find("cardRoot");
		cardItem = t.Find("card").gameObject;
		pengItem = t.Find("peng").gameObject;
		gangItem = t.Find("gang").gameObject;
		angang_mcItem = t.Find("angang").gameObject;
		zaItem = t.Find("za").gameObject;
		loseObject = t.Find("lose").gameObject;
		lbWinPlayer = t.Find("win/lbWinPlayer").GetComponent<UILabel>();
		lbWinDescription = t.Find("win/lbWinDescription").GetComponent<UILabel>();
		lbLostPlayer = t.Find("lose/lbLostPlayer").GetComponent<UILabel>();
	}

	public void SetModi(bool modi)
	{
		_Modi = modi;
	}

	/// <summary>The players' head pictures; the plain panel shows none.</summary>
	public virtual void SetImage(string[] view_player_image)
	{
	}

	/// <summary>
	/// data[0] the winning seat, data[1] the seat that discarded the winning tile (-1 self-drawn),
	/// data[14] the fan sum; exdata[0] the winning tile, exdata[1] the fans "name_value,...".
	/// </summary>
	public virtual void SetSettlement(int[] data, string[] exdata, string[] names, List<string>[] handcards, List<MjVideoShowHand>[] downcards, string[] koupai_cards, FrdGamePartVideoStep lastStep)
	{
		int win = data[0];
		int lose = data[1];
		// With no winner, nothing is filled or activated.
		if (win == -1)
		{
			return;
		}
		// A self-drawn win hides the loser line whatever _Modi says; only the zimo mark and the
		// doubled sum depend on it.
		bool isZiMo = lose == -1 && !_Modi;
		if (lose == -1)
		{
			loseObject.SetActive(false);
			lbWinDescription.text = "自摸者：";
		}
		else
		{
			loseObject.SetActive(true);
			lbLostPlayer.text = names[lose];
		}
		lbWinPlayer.text = names[win];
		float x = 0f;
		if (downcards != null && downcards[win] != null)
		{
			for (int i = 0; i < downcards[win].Count; i++)
			{
				MjVideoShowHand showHand = downcards[win][i];
				// hand_type 2 takes the gang template, or the hidden-gang one when is_hidden is
				// set, 3 takes za, and any other type takes peng.
				GameObject template = showHand.hand_type == 2 ? (showHand.is_hidden ? angang_mcItem : gangItem) : showHand.hand_type == 3 ? zaItem : pengItem;
				GameObject group = NGUITools.AddChild(cardRoot.gameObject, template);
				group.SetActive(true);
				group.name = "down_" + i;
				for (int j = 0; j < showHand.cards.Length; j++)
				{
					// Template tiles are found by the child names "0", "1" and so on, matching
					// their index in cards.
					Transform tile = group.transform.Find(j.ToString());
					tile.GetComponent<UISprite>().spriteName = showHand.cards[j];
				}
				group.transform.localPosition = new Vector3(x, group.transform.localPosition.y, group.transform.localPosition.z);
				// Gang groups advance x by 125 and the others by 161. For example, peng, peng,
				// gang sit at 0, 161 and 322, leaving x at 447.
				x += (showHand.hand_type == 2 ? 105 : 141) + 20;
			}
		}
		if (handcards != null && handcards[win] != null)
		{
			List<string> tiles = new List<string>(handcards[win]);
			// A count of 3n+2 already holds the winning tile, so only other counts get exdata[0]
			// appended; 13 tiles (13 % 3 = 1) become 14.
			if (tiles.Count % 3 != 2 && exdata != null && exdata.Length > 0)
			{
				tiles.Add(exdata[0]);
			}
			// A 29 gap separates the groups from the hand; tiles then step 58 apart at 0.75 scale.
			x += 29;
			for (int j = 0; j < tiles.Count; j++)
			{
				GameObject card = NGUITools.AddChild(cardRoot.gameObject, cardItem);
				card.transform.localScale = Vector3.one * 0.75f;
				card.SetActive(true);
				card.name = "card_" + j;
				card.GetComponent<UISprite>().spriteName = tiles[j];
				// The last tile, the winning one, is pushed a further 20 to the right.
				if (j == tiles.Count - 1)
				{
					x += 20;
				}
				card.transform.localPosition = new Vector3(x, card.transform.localPosition.y, card.transform.localPosition.z);
				x += 58;
			}
		}
		if (exdata != null && exdata.Length > 1 && exdata[1].Length > 0)
		{
			// Turning underscores into commas gives a flat name, value list, so "A_8,B_2" becomes
			// A, 8, B, 2 with len 2. This only pairs up if names and values themselves hold no "_"
			// or ",".
			string[] fans = exdata[1].Replace("_", ",").Split(',');
			int len = fans.Length / 2;
			// 12 or fewer fans use fanRoot_12, 13 to 15 use fanRoot_15, and more use fanRoot_18.
			// The loop also stops at the root's child count, so fans past it are not shown.
			_fanRoot = len <= 12 ? fanRoot_12 : len <= 15 ? fanRoot_15 : fanRoot_18;
			_fanRoot.gameObject.SetActive(true);
			for (int i = 0; i < len && i < _fanRoot.childCount; i++)
			{
				Transform item = _fanRoot.GetChild(i);
				item.Find("lbFanName").GetComponent<UILabel>().text = fans[i * 2];
				item.Find("lbFanCount").GetComponent<UILabel>().text = fans[i * 2 + 1] + "番";
				item.gameObject.SetActive(true);
			}
		}
		sum.SetActive(true);
		zimo.SetActive(isZiMo);
		if (data.Length > 14)
		{
			// A self-drawn win without modi shows double the sum, so 8 shows as 16. When data has
			// 15 or fewer entries, the label keeps its old text.
			lbFanCount.text = (isZiMo ? data[14] * 2 : data[14]).ToString();
		}
	}

	public void Show()
	{
		_settlement.SetActive(true);
	}

	public void Hide()
	{
		_settlement.SetActive(false);
	}
}
