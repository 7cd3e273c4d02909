/*
 * Meld layout that swaps in the mc prefabs for za, gang, angang, bian and zuan, gives types 5 and
 * 6 the same width as types 1 and 3, and circles single cards for action 6. Show and GetCardObject
 * reorder type 6 cards the same way. Because of this, Makecirle_bian can compare each child's
 * sprite name with the card meant for that child.
 */
using System.Collections.Generic;
using PelleVex;
using RenvoVio.BaseCom;
using UnityEngine;

public class PBDowncard_mc : PBDowncard
{
	public PBDowncard_mc(GameObject root, int seat)
		: base(root, seat)
	{
		// _gangza and _angangza keep the base prefabs.
		_za = MahjongPlayBackView.za_mc_gItem;
		_gang = MahjongPlayBackView.gang_mc_Item;
		_angang = MahjongPlayBackView.angan_mc_gItem;
		_bian = MahjongPlayBackView.bian_mc_Item;
		_zuan = MahjongPlayBackView.zuan_mc_Item;
	}

	public override void Show(FrdGamePartVideoStep step)
	{
		tempStep = step;
		Hide();
		if (step == null)
		{
			return;
		}
		if (step.showhand_cards == null)
		{
			return;
		}
		if (step.showhand_cards.Length == 0)
		{
			return;
		}
		List<MjVideoShowHand> list = step.showhand_cards[site];
		float num = 0f;
		for (int i = 0; i < list.Count; i++)
		{
			GameObject cardObject = GetCardObject(list[i]);
			cardObject.SetActive(value: true);
			GameObject gameObject = cardObject.transform.Find("circle").gameObject;
			gameObject.SetActive(value: false);
			if (i == step.cur_showhand_index && step.cur_play_site == site && step.cur_action >= 1 && step.cur_action <= 6)
			{
				// Action 6 marks single cards through Makecirle_bian instead of the whole meld, so
				// the circle is not switched on here directly.
				if (step.cur_action == 6)
				{
					string text = list[i].cards[0];
					string[] cards = new string[3];
					// A first card containing "6" reverses the three cards, [x, y, z] to [z, y,
					// x], matching GetCardObject so that index i names the face on child i.
					if (text.Contains("6"))
					{
						cards[0] = list[i].cards[2];
						cards[1] = list[i].cards[1];
						cards[2] = list[i].cards[0];
					}
					else
					{
						cards = list[i].cards;
					}
					Makecirle_bian(cardObject, gameObject, cards, step);
				}
				else
				{
					gameObject.SetActive(value: true);
				}
			}
			if (direct < 0 && i != 0)
			{
				switch (list[i].hand_type)
				{
				case 1:
				case 3:
					num += (float)((100 + distance) * direct);
					break;
				case 2:
					num += (float)((76 + distance) * direct);
					break;
				case 4:
					num += (float)((73 + distance) * direct);
					break;
				case 5:
				case 6:
					// Types 5 and 6 take 100 + distance here, 110 with the default gap, not the 74
					// used by the base class.
					num += (float)((100 + distance) * direct);
					break;
				}
			}
			cardObject.transform.localPosition = new Vector3(num, 0f, 0f);
			if (direct <= 0)
			{
				continue;
			}
			switch (list[i].hand_type)
			{
			case 1:
			case 3:
				num += (float)(100 + distance);
				break;
			case 2:
				num += (float)(76 + distance);
				break;
			case 4:
				num += (float)(73 + distance);
				break;
			case 5:
			case 6:
				num += (float)(100 + distance);
				break;
			}
		}
	}

	public override GameObject GetCardObject(MjVideoShowHand showhand)
	{
		GameObject gameObject = null;
		switch (showhand.hand_type)
		{
		case 1:
		{
			gameObject = GetCard();
			SetCard(gameObject, showhand.cards);
			break;
		}
		case 2:
		{
			if (showhand.is_hidden)
			{
				gameObject = GetCard(angangs, _angang);
			}
			else
			{
				gameObject = GetCard(gangs, _gang);
			}
			SetCard(gameObject, showhand.cards);
			break;
		}
		case 3:
		{
			gameObject = GetCard(zas, _za);
			SetCard(gameObject, showhand.cards);
			break;
		}
		case 4:
		{
			if (showhand.is_hidden)
			{
				gameObject = GetCard(angangzas, _angangza);
			}
			else
			{
				gameObject = GetCard(gangzas, _gangza);
			}
			SetCard(gameObject, showhand.cards);
			break;
		}
		case 5:
		{
			gameObject = GetCard(zuans, _zuan);
			SetCard(gameObject, showhand.cards);
			break;
		}
		case 6:
		{
			gameObject = GetCard(bians, _bian);
			string text = showhand.cards[0];
			string[] cards = new string[3];
			// Here the cards are reversed rather than rotated as in the base class; this order
			// must stay in step with the one Show builds for action 6.
			if (text.Contains("6"))
			{
				cards[0] = showhand.cards[2];
				cards[1] = showhand.cards[1];
				cards[2] = showhand.cards[0];
			}
			else
			{
				cards = showhand.cards;
			}
			SetCard(gameObject, cards);
			break;
		}
		}
		Transform transform = gameObject.transform.Find("mark");
		if (showhand.hand_type >= 1 && showhand.hand_type <= 4)
		{
			if (transform != null && showhand.from_site != -1)
			{
				transform.gameObject.SetActive(value: true);
				Quaternion localRotation = transform.transform.localRotation;
				localRotation.eulerAngles = new Vector3(0f, 0f, angles[site][showhand.from_site]);
				transform.transform.localRotation = localRotation;
			}
		}
		else if (transform != null)
		{
			transform.gameObject.SetActive(value: false);
		}
		return gameObject;
	}

	public void Makecirle_bian(GameObject target, GameObject circle, string[] cards, FrdGamePartVideoStep step)
	{
		// Every child whose face matches its card gets the first background sprite; children that
		// also match step.cur_card then get the circle and the second background.
		for (int i = 0; i < cards.Length; i++)
		{
			UISprite component = target.transform.Find(i.ToString()).GetComponent<UISprite>();
			if (component.spriteName == "s" + cards[i])
			{
				Transform transform = target.transform.Find(i + "/bg").transform;
				transform.GetComponent<UISprite>().spriteName = "底板";
			}
			// There is no break, so with several matches the circle ends on the last one, while
			// each of them gets the second background.
			if (cards[i] == step.cur_card && component.spriteName == "s" + cards[i])
			{
				circle.transform.localPosition = new Vector3(target.transform.Find(i.ToString()).localPosition.x, target.transform.Find(i.ToString()).localPosition.y, target.transform.Find(i.ToString()).localPosition.z);
				Quaternion localRotation = target.transform.Find(i.ToString()).transform.localRotation;
				circle.transform.localRotation = localRotation;
				circle.SetActive(value: true);
				Transform transform2 = target.transform.Find(i + "/bg").transform;
				UISprite component2 = transform2.GetComponent<UISprite>();
				component2.spriteName = "背面";
			}
		}
	}
}
