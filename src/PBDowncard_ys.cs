/*
 * Meld layout that also draws kou cards, a row of single cards given as a string of two-character
 * codes and placed after the melds. Show lays out melds like the base class but with its own
 * widths and circle rules. It then carries the running offset into the kou row, while Show_koupai
 * draws the same row starting from a fixed point. GetCardObject picks the type 4 prefab by whether
 * all cards match and tints backgrounds from koucard_state through SetCard_with_koupai.
 */
using System;
using System.Collections.Generic;
using PelleVex;
using RenvoVio.BaseCom;
using UnityEngine;

public class PBDowncard_ys : PBDowncard
{
	/// <summary>
	/// Step between kou cards along x, multiplied by direct.
	/// </summary>
	private int width_init_kou = 25;

	/// <summary>
	/// Read only when direct is negative, which is seat 2, to shift where the kou row starts.
	/// </summary>
	private int width_refresh_koupai_site2 = 36;

	public PBDowncard_ys(GameObject root, int seat)
		: base(root, seat)
	{
		item_koupai = MahjongPlayBackView.playcarddownItem;
		_angang = MahjongPlayBackView.angang_ys_gItem;
		_bian = MahjongPlayBackView.bian_ys_gItem;
		_zuan = MahjongPlayBackView.zuan_ys_gItem;
		_mofu_shunzi = MahjongPlayBackView.mofu_shunzi_ys_gItem;
		_mofu_ankan = MahjongPlayBackView.mofu_ankan_ys_gItem;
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
		float num2 = 0f;
		for (int i = 0; i < list.Count; i++)
		{
			GameObject cardObject = GetCardObject(list[i]);
			cardObject.SetActive(value: true);
			GameObject gameObject = cardObject.transform.Find("circle").gameObject;
			gameObject.SetActive(value: false);
			if (i == step.cur_showhand_index && step.cur_play_site == site && step.cur_action >= 1 && step.cur_action <= 6)
			{
				// Actions 5 and 6 circle the card equal to cur_card and action 2 the whole meld.
				// Actions 1 and 4 circle the last card when all cards match and cur_card
				// otherwise. Action 3 leaves the circle hidden.
				if (step.cur_action == 5 || step.cur_action == 6)
				{
					Makecirle(cardObject, gameObject, list[i].cards, step);
				}
				else if (step.cur_action == 2)
				{
					gameObject.SetActive(value: true);
				}
				else if (step.cur_action == 1 || step.cur_action == 4)
				{
					Makecirle(cardObject, gameObject, list[i].cards, step, IsGame_Card_down(list[i].cards));
				}
			}
			bool flag = false;
			if (direct < 0)
			{
				if (i != 0)
				{
					flag = true;
				}
				// With the default gap, widths are 110 for types 1, 4 and 5 and 90 for types 2 and
				// 6, and type 3 adds nothing; num2 is set only here, to the current meld's signed
				// width.
				switch (list[i].hand_type)
				{
				case 1:
				case 4:
				case 5:
					if (flag)
					{
						num += (float)((100 + distance) * direct);
					}
					num2 = (float)((100 + distance) * direct);
					break;
				case 2:
				case 6:
					if (flag)
					{
						num += (float)((80 + distance) * direct);
					}
					num2 = (float)((80 + distance) * direct);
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
			case 4:
			case 5:
				num += (float)((100 + distance) * direct);
				break;
			case 2:
			case 6:
				num += (float)((80 + distance) * direct);
				break;
			}
		}
		// num2 is still 0 when direct is positive, so num stays just past the last meld; on seat 2
		// the row starts 36 left of the last meld, or at +36 with no melds.
		if (direct > 0)
		{
			num += num2;
		}
		else if (list.Count <= 0)
		{
			num += (float)width_refresh_koupai_site2;
		}
		else
		{
			num -= (float)width_refresh_koupai_site2;
		}
		if (step.koupai_cards == null)
		{
			return;
		}
		string text = step.koupai_cards[site];
		// Two characters per card, so an odd trailing character is ignored and an empty string
		// draws nothing.
		int num3 = text.Length / 2;
		for (int j = 0; j < num3; j++)
		{
			GameObject card_kou = GetCard_kou();
			card_kou.SetActive(value: true);
			card_kou.name = j.ToString();
			string text2 = text.Substring(j * 2, 2);
			// The first character must be a digit or Convert throws; digits 5 and above are
			// lowered by 5 and the face drawn at alpha 0.7843, so "73" shows "s23" dimmed.
			int num4 = Convert.ToInt32(text2[0].ToString());
			UISprite component = card_kou.GetComponent<UISprite>();
			UISprite component2 = card_kou.transform.Find("bg").GetComponent<UISprite>();
			if (num4 >= 5)
			{
				text2 = num4 - 5 + text2[1].ToString();
				ColorUtility.TryParseHtmlString("#B1A192", out var color);
				color.a = 0.7843f;
				component.color = color;
				component2.color = MahjongPlayBackView.KouCardSgCoLor;
			}
			else
			{
				ColorUtility.TryParseHtmlString("#B1A192", out var color2);
				component.color = color2;
				component2.color = MahjongPlayBackView.KouCardSgCoLor;
			}
			component.spriteName = "s" + text2;
			// Keeps the prefab's z, and each card moves 25 units times direct from the one before.
			card_kou.transform.localPosition = new Vector3(num, 0f, card_kou.transform.localPosition.z);
			num += (float)direct * (float)width_init_kou;
		}
	}

	public override void Show_koupai(string kou_cards)
	{
		float num = 0f;
		// Unlike Show, the row starts at 0, or at 36 on seat 2, whatever melds are showing; codes
		// are read as in Show.
		if (direct < 0)
		{
			num += (float)width_refresh_koupai_site2;
		}
		if (!(kou_cards != string.Empty))
		{
			return;
		}
		int num2 = kou_cards.Length / 2;
		for (int i = 0; i < num2; i++)
		{
			GameObject card_kou = GetCard_kou();
			card_kou.SetActive(value: true);
			card_kou.name = i.ToString();
			string text = kou_cards.Substring(i * 2, 2);
			int num3 = Convert.ToInt32(text[0].ToString());
			UISprite component = card_kou.GetComponent<UISprite>();
			UISprite component2 = card_kou.transform.Find("bg").GetComponent<UISprite>();
			if (num3 >= 5)
			{
				text = num3 - 5 + text[1].ToString();
				ColorUtility.TryParseHtmlString("#B1A192", out var color);
				color.a = 0.7843f;
				component.color = color;
				component2.color = MahjongPlayBackView.KouCardSgCoLor;
			}
			else
			{
				ColorUtility.TryParseHtmlString("#B1A192", out var color2);
				component.color = color2;
				component2.color = MahjongPlayBackView.KouCardSgCoLor;
			}
			component.spriteName = "s" + text;
			card_kou.transform.localPosition = new Vector3(num, 0f, card_kou.transform.localPosition.z);
			num += (float)direct * (float)width_init_kou;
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
			break;
		}
		case 3:
		{
			gameObject = GetCard(zas, _za);
			break;
		}
		case 4:
		{
			// Type 4 takes the mofu_ankan prefab when every card is identical, otherwise the
			// mofu_shunzi one.
			gameObject = ((!IsGame_Card_down(showhand.cards)) ? GetCard(mofu_shunzis, _mofu_shunzi) : GetCard(mofu_ankans, _mofu_ankan));
			break;
		}
		case 5:
		{
			gameObject = GetCard(zuans, _zuan);
			break;
		}
		case 6:
		{
			gameObject = GetCard(bians, _bian);
			string text = showhand.cards[0];
			string[] array = new string[3];
			int[] koucard_state = new int[3];
			if (text.Contains("6"))
			{
				array[0] = showhand.cards[1];
				array[1] = showhand.cards[2];
				array[2] = showhand.cards[0];
				koucard_state[0] = showhand.koucard_state[1];
				koucard_state[1] = showhand.koucard_state[2];
				koucard_state[2] = showhand.koucard_state[0];
			}
			else
			{
				array = showhand.cards;
			}
			break;
		}
		}
		if (gameObject != null)
		{
			SetCard_with_koupai(gameObject, showhand.cards, showhand.koucard_state, showhand.hand_type);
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

	public void SetCard_with_koupai(GameObject target, string[] cards, int[] koucard_state, int hand_type)
	{
		// Works like SetCard, except that a koucard_state of 1 at index i gives that card's
		// background KouCardSgCoLor instead of the face tint. A null koucard_state tints normally.
		for (int i = 0; i < cards.Length; i++)
		{
			UISprite component = target.transform.Find(i.ToString()).GetComponent<UISprite>();
			if (component.enabled)
			{
				component.spriteName = "s" + cards[i];
				UISprite component2 = target.transform.Find(i + "/bg").GetComponent<UISprite>();
				ColorUtility.TryParseHtmlString("#B1A192", out var color);
				component.color = color;
				if (koucard_state != null && koucard_state[i] == 1)
				{
					component2.color = MahjongPlayBackView.KouCardSgCoLor;
				}
				else
				{
					component2.color = color;
				}
			}
			// For type 6 the kou background tint is applied even when the face sprite is disabled.
			if (hand_type == 6)
			{
				UISprite component3 = target.transform.Find(i + "/bg").GetComponent<UISprite>();
				if (koucard_state != null && koucard_state[i] == 1)
				{
					component3.color = MahjongPlayBackView.KouCardSgCoLor;
				}
			}
		}
	}
}
