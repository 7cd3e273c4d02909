/*
 * Meld layout that handles hand types 1, 2 and 3 and passes the step into GetCardObject. This lets
 * the card matching cur_card move into the middle of a type 3 meld. Show circles single cards
 * through Makecirle, and the mark is hidden on a type 2 meld flagged is_jiagang.
 */
using System.Collections.Generic;
using RenvoVio.BaseCom;
using UnityEngine;

public class PBDowncard_tdh : PBDowncard
{
	public PBDowncard_tdh(GameObject root, int seat)
		: base(root, seat)
	{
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
			GameObject cardObject = GetCardObject(list[i], step);
			cardObject.SetActive(value: true);
			GameObject gameObject = cardObject.transform.Find("circle").gameObject;
			gameObject.SetActive(value: false);
			if (i == step.cur_showhand_index && step.cur_play_site == site && step.cur_action >= 1 && step.cur_action <= 6)
			{
				// Actions 1 and 2 put the circle on the meld's last card; actions 3 to 6 circle
				// the card equal to cur_card.
				if (step.cur_action == 2 || step.cur_action == 1)
				{
					Makecirle(cardObject, gameObject, list[i].cards, step, blast: true);
				}
				else
				{
					Makecirle(cardObject, gameObject, list[i].cards, step);
				}
			}
			if (direct < 0 && i != 0)
			{
				// Only types 1, 2 and 3 have widths here; any other type adds no offset.
				switch (list[i].hand_type)
				{
				case 1:
				case 3:
					num += (float)((100 + distance) * direct);
					break;
				case 2:
					num += (float)((76 + distance) * direct);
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
			}
		}
	}

	public GameObject GetCardObject(MjVideoShowHand showhand, FrdGamePartVideoStep step)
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
		// Type 3 uses the base item prefab, not the za prefab.
		case 3:
		{
			gameObject = GetCard();
			string text = showhand.cards[0];
			string[] array = new string[3];
			// array refers to showhand.cards itself, so the swaps below reorder the step's own
			// data before SetCard reads it.
			array = showhand.cards;
			for (int i = 0; i < array.Length; i++)
			{
				// A card equal to cur_card swaps into index 1: [a, b, c] with cur_card c becomes
				// [a, c, b].
				if (array[i] == step.cur_card && i != 1)
				{
					text = array[1];
					array[1] = array[i];
					array[i] = text;
				}
			}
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
			// is_jiagang on type 2 hides the mark even when it was just shown above.
			if (showhand.hand_type == 2 && showhand.is_jiagang)
			{
				transform.gameObject.SetActive(value: false);
			}
		}
		else if (transform != null)
		{
			transform.gameObject.SetActive(value: false);
		}
		return gameObject;
	}
}
