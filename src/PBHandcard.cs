/*
 * Lays out one seat's concealed hand as a row of sprites named "m" plus each card code, from a raw
 * string or from a replay step. The step path starts after the space the seat's melds take and
 * sets the last card apart when the count shows an extra card.
 */
using System.Collections.Generic;
using RenvoVio.BaseCom;
using UnityEngine;

public class PBHandcard : PBRefreshCard
{
	public int width;

	public int direct = 1;

	public PBHandcard(GameObject root, GameObject target, int seat)
	{
		base.itemRoot = root;
		base.item = target;
		site = seat;
		// Per-card step; PBHandcard_tdh lowers it to 38.
		width = 39;
		if (site == 2)
		{
			direct = -1;
		}
	}

	public virtual void Show(string handcards, string kou_cards)
	{
		Hide();
		if (string.IsNullOrEmpty(handcards))
		{
			return;
		}
		float num = 0f;
		int num2 = handcards.Length / 2;
		Debug.LogWarning("count:" + num2);
		for (int i = 0; i < num2; i++)
		{
			GameObject card = GetCard();
			card.SetActive(value: true);
			card.name = i.ToString();
			card.GetComponent<UISprite>().spriteName = "m" + handcards.Substring(i * 2, 2);
			// Exactly 14 cards sets the last one 10 further out and circles it; with width 39 and
			// direct 1 it lands at 517 instead of 507.
			if (num2 == 14 && i == num2 - 1)
			{
				num += (float)(direct * 10);
				card.transform.Find("circle").gameObject.SetActive(value: true);
			}
			else
			{
				card.transform.Find("circle").gameObject.SetActive(value: false);
			}
			card.transform.localPosition = new Vector3(num, card.transform.localPosition.y, card.transform.localPosition.z);
			num += (float)(direct * width);
		}
	}

	public override void Show(FrdGamePartVideoStep step)
	{
		Hide();
		if (step == null)
		{
			return;
		}
		if (step.hand_cards == null)
		{
			return;
		}
		if (step.hand_cards.Length == 0)
		{
			return;
		}
		List<string> list = step.hand_cards[site];
		List<MjVideoShowHand> list2 = null;
		if (step.showhand_cards != null && step.showhand_cards.Length > 0)
		{
			list2 = step.showhand_cards[site];
		}
		if (list == null)
		{
			return;
		}
		int num = 0;
		if (list2 != null && list2.Count > 0)
		{
			num = list2.Count;
		}
		// A count of the form 3n + 2, such as 14, marks an extra card at the end.
		bool flag = list.Count % 3 == 2;
		// Each meld takes three card widths, so two melds at width 39 start the hand at 234, or at
		// -234 on seat 2.
		float num2 = direct * num * 3 * width;
		for (int i = 0; i < list.Count; i++)
		{
			GameObject card = GetCard();
			card.SetActive(value: true);
			card.name = i.ToString();
			card.GetComponent<UISprite>().spriteName = "m" + list[i];
			if (flag && i == list.Count - 1)
			{
				num2 += (float)(direct * 10);
				// The extra card is circled only when this seat acted with action code 10 or 7.
				if (step.cur_play_site == site && (step.cur_action == 10 || step.cur_action == 7))
				{
					card.transform.Find("circle").gameObject.SetActive(value: true);
				}
				else
				{
					card.transform.Find("circle").gameObject.SetActive(value: false);
				}
			}
			else
			{
				card.transform.Find("circle").gameObject.SetActive(value: false);
			}
			card.transform.localPosition = new Vector3(num2, card.transform.localPosition.y, card.transform.localPosition.z);
			num2 += (float)(direct * width);
		}
	}
}
