/*
 * Lays out one seat's exposed melds for a replay step. Show walks the step's showhand_cards for
 * this seat and first hides every instance, so melds from an earlier step disappear. For each meld
 * it calls GetCardObject, which picks a prefab by hand_type and is_hidden, fills the card faces
 * through SetCard and turns the mark toward from_site. Show then places the meld along x with a
 * running offset. Subclasses reuse these fields and helpers and swap prefabs or override Show and
 * GetCardObject.
 */
using System.Collections.Generic;
using PelleVex;
using RenvoVio.BaseCom;
using UnityEngine;

public class PBDowncard : PBRefreshCard
{
	/// <summary>
	/// Meld prefabs, read from MahjongPlayBackView statics in the constructor; _mofu_shunzi and
	/// _mofu_ankan are left unassigned here and set by PBDowncard_ys.
	/// </summary>
	public GameObject _gang;

	public GameObject _angang;

	public GameObject _za;

	public GameObject _gangza;

	public GameObject _angangza;

	public GameObject _bian;

	public GameObject _zuan;

	public GameObject _mofu_shunzi;

	public GameObject _mofu_ankan;

	/// <summary>
	/// The step last handed to Show, stored before the null checks so it holds even a null step.
	/// </summary>
	public FrdGamePartVideoStep tempStep;

	/// <summary>
	/// One list per prefab, passed with that prefab to GetCard and to Hide(list), so instances of
	/// each meld kind are kept apart.
	/// </summary>
	public List<GameObject> gangs = new List<GameObject>();

	public List<GameObject> angangs = new List<GameObject>();

	public List<GameObject> gangzas = new List<GameObject>();

	public List<GameObject> angangzas = new List<GameObject>();

	public List<GameObject> bians = new List<GameObject>();

	public List<GameObject> zuans = new List<GameObject>();

	public List<GameObject> zas = new List<GameObject>();

	public List<GameObject> mofu_shunzis = new List<GameObject>();

	public List<GameObject> mofu_ankans = new List<GameObject>();

	/// <summary>
	/// Mark rotation in degrees, indexed first by this seat and then by from_site. For example,
	/// seat 2 with from_site 0 gives 90.
	/// </summary>
	private int[] angle0 = new int[4]
	{
		0,
		180,
		-90,
		0
	};

	private int[] angle1 = new int[4]
	{
		0,
		0,
		180,
		-90
	};

	private int[] angle2 = new int[4]
	{
		90,
		180,
		0,
		0
	};

	private int[] angle3 = new int[4]
	{
		180,
		-90,
		0,
		0
	};

	public List<int[]> angles = new List<int[]>();

	public int distance = 10;

	/// <summary>
	/// +1 lays melds toward positive x; -1, set only for seat 2, lays them toward negative x and
	/// also changes when the offset advances.
	/// </summary>
	public int direct = 1;

	public PBDowncard(GameObject root, int seat)
	{
		base.itemRoot = root;
		base.item = MahjongPlayBackView.pengItem;
		_za = MahjongPlayBackView.zaItem;
		_gang = MahjongPlayBackView.gangItem;
		_angang = MahjongPlayBackView.angangItem;
		_gangza = MahjongPlayBackView.gangzaItem;
		_angangza = MahjongPlayBackView.angangzaItem;
		_bian = MahjongPlayBackView.bianItem;
		_zuan = MahjongPlayBackView.zuanItem;
		// Clearing first keeps exactly four rows, so both site and from_site must be 0 to 3 when
		// the table is read.
		angles.Clear();
		angles.Add(angle0);
		angles.Add(angle1);
		angles.Add(angle2);
		angles.Add(angle3);
		site = seat;
		if (site == 2)
		{
			direct = -1;
		}
	}

	public override void Show(FrdGamePartVideoStep step)
	{
		tempStep = step;
		// Hiding before the checks means a null or empty step leaves this seat showing no melds.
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
			// Every meld prefab needs a "circle" child; it starts hidden for each meld.
			GameObject gameObject = cardObject.transform.Find("circle").gameObject;
			gameObject.SetActive(value: false);
			// The whole meld is circled only when this seat just acted with action code 1 to 6 and
			// this is the meld that action touched.
			if (i == step.cur_showhand_index && step.cur_play_site == site && step.cur_action >= 1 && step.cur_action <= 6)
			{
				gameObject.SetActive(value: true);
			}
			// For negative direct the offset moves before placing, by the current meld's own
			// width, and the first meld stays at 0; types 1 then 2 on seat 2 land at 0 and -86.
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
					num += (float)((64 + distance) * direct);
					break;
				}
			}
			cardObject.transform.localPosition = new Vector3(num, 0f, 0f);
			// For positive direct the offset moves after placing, by 110 for types 1 and 3, 86 for
			// 2, 83 for 4 and 74 for 5 and 6 with the default gap; types 1, 2, 5 land at 0, 110,
			// 196.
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
				num += (float)(64 + distance);
				break;
			}
		}
	}

	public virtual GameObject GetCardObject(MjVideoShowHand showhand)
	{
		GameObject gameObject = null;
		// The prefab comes from hand_type, and for types 2 and 4 also from is_hidden; type 1 uses
		// the base item prefab through GetCard().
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
			// A first card containing "6" moves to the end, so [x, y, z] becomes [y, z, x]; any
			// other order passes through unchanged. At least three cards are needed here.
			if (text.Contains("6"))
			{
				cards[0] = showhand.cards[1];
				cards[1] = showhand.cards[2];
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
		// Types 1 to 4 turn the mark from the angles table when from_site is set, and a from_site
		// of -1 leaves it as it was; types 5 and 6 hide it.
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

	public void SetCard(GameObject target, string[] cards)
	{
		// The prefab needs a child named by each index with a UISprite and a "bg" child; a
		// disabled face sprite is skipped and keeps its old face and color.
		for (int i = 0; i < cards.Length; i++)
		{
			UISprite component = target.transform.Find(i.ToString()).GetComponent<UISprite>();
			if (component.enabled)
			{
				component.spriteName = "s" + cards[i];
				UISprite component2 = target.transform.Find(i + "/bg").GetComponent<UISprite>();
				ColorUtility.TryParseHtmlString("#B1A192", out var color);
				component.color = color;
				component2.color = color;
			}
		}
	}

	public override void Hide()
	{
		base.Hide();
		Hide(gangs);
		Hide(angangs);
		Hide(gangzas);
		Hide(angangzas);
		Hide(bians);
		Hide(zuans);
		Hide(zas);
		Hide(mofu_shunzis);
		Hide(mofu_ankans);
	}

	/// <summary>
	/// Empty hook; PBDowncard_ys overrides it to draw kou cards from a string.
	/// </summary>
	public virtual void Show_koupai(string kou_cards)
	{
	}

	public virtual void Makecirle(GameObject target, GameObject circle, string[] cards, FrdGamePartVideoStep step, bool blast = false)
	{
		// With blast the circle copies the last card child's local position and rotation; an empty
		// cards array leaves the circle untouched.
		if (blast)
		{
			if (cards.Length != 0)
			{
				int last = cards.Length - 1;
				circle.transform.localPosition = new Vector3(target.transform.Find(last.ToString()).localPosition.x, target.transform.Find(last.ToString()).localPosition.y, target.transform.Find(last.ToString()).localPosition.z);
				Quaternion localRotation = target.transform.Find(last.ToString()).transform.localRotation;
				circle.transform.localRotation = localRotation;
				circle.SetActive(value: true);
			}
			return;
		}
		// Otherwise the circle goes to the first card equal to step.cur_card whose face sprite
		// shows it; with no match it stays as the caller left it.
		for (int i = 0; i < cards.Length; i++)
		{
			UISprite component = target.transform.Find(i.ToString()).GetComponent<UISprite>();
			if (cards[i] == step.cur_card && component.spriteName == "s" + cards[i])
			{
				circle.transform.localPosition = new Vector3(target.transform.Find(i.ToString()).localPosition.x, target.transform.Find(i.ToString()).localPosition.y, target.transform.Find(i.ToString()).localPosition.z);
				Quaternion localRotation2 = target.transform.Find(i.ToString()).transform.localRotation;
				circle.transform.localRotation = localRotation2;
				circle.SetActive(value: true);
				break;
			}
		}
	}

	public bool IsGame_Card_down(string[] cards)
	{
		// True only for a non-empty array whose entries all equal the first: [a, a, a] is true,
		// while [a, a, b] and [] are false.
		if (cards.Length <= 0)
		{
			return false;
		}
		string text = cards[0];
		for (int i = 0; i < cards.Length; i++)
		{
			if (text != cards[i])
			{
				return false;
			}
		}
		return true;
	}
}
