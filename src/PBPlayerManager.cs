using System.Collections.Generic;
using PelleVex;
using RenvoVio.BaseCom;
using UnityEngine;

/// <summary>
/// The seats of a recorded mahjong hand: each seat's player info, its hand (PBHandcard), its
/// shown groups (PBDowncard) and the tile it played last. Variants make their own tile views.
/// </summary>
public class PBPlayerManager
{
	protected class Seat
	{
		public GameObject root;
		public PBHandcard hand;
		public PBDowncard down;
		public GameObject played;
	}

	protected readonly Dictionary<int, Seat> seats = new Dictionary<int, Seat>();

	protected virtual PBHandcard NewHandcard(GameObject root, int seat)
	{
		return new PBHandcard(root, MahjongPlayBackView.handCardItem, seat);
	}

	protected virtual PBDowncard NewDowncard(GameObject root, int seat)
	{
		if (GlobalVar.GetGameIdType(GlobalVar.GAME_ID) == GameId_Type.MCMJ)
		{
			return new PBDowncard_mc(root, seat);
		}
		return new PBDowncard(root, seat);
	}

	/// <summary>Takes a seat of the desk (children "hand", "down", "play", "info").</summary>
	public void AddPlayer(int seat, GameObject root)
	{
		Seat s = new Seat();
		s.root = root;
		s.hand = NewHandcard(root.transform.Find("hand").gameObject, seat);
		s.down = NewDowncard(root.transform.Find("down").gameObject, seat);
		seats[seat] = s;
	}

	/// <summary>Name, head picture, score and owner mark of a seat.</summary>
	public virtual void ShowPlayer(int seat, string name, object userid, string image, object score, int value1, int value2, bool owner)
	{
		Seat s;
		if (!seats.TryGetValue(seat, out s))
		{
			return;
		}
		Transform info = s.root.transform.Find("info");
		info.gameObject.SetActive(true);
		info.Find("name").GetComponent<UILabel>().text = name;
		info.Find("score").GetComponent<UILabel>().text = score != null ? score.ToString() : "0";
		info.Find("owner").gameObject.SetActive(owner);
		if (!string.IsNullOrEmpty(image))
		{
			GALoadWebTexture.InstanceVar.Func_LoadTexture2D(info.Find("head/Texture").gameObject, image, -1, null);
		}
	}

	/// <summary>The tiles a seat starts the hand with ("1112..." two characters a tile) and its set-aside tiles.</summary>
	public void InitHandCard(int seat, string handcard, string kouCard)
	{
		Seat s;
		if (seats.TryGetValue(seat, out s))
		{
			s.hand.Show(handcard, kouCard);
		}
	}

	/// <summary>Clears a seat's score of the last hand (TuiDaoHu shows one a seat).</summary>
	public virtual void Init_score_thd(int seat)
	{
		Seat s;
		if (seats.TryGetValue(seat, out s))
		{
			s.root.transform.Find("score_thd").gameObject.SetActive(false);
		}
	}

	public void ClearCard()
	{
		foreach (Seat s in seats.Values)
		{
			s.hand.Hide();
			s.down.Hide();
			if (s.played != null)
			{
				s.played.SetActive(false);
			}
		}
	}

	/// <summary>A drawn hand: every seat shows the draw mark.</summary>
	public void ShowLiuJu()
	{
		foreach (Seat s in seats.Values)
		{
			s.root.transform.Find("liuju").gameObject.SetActive(true);
		}
	}

	/// <summary>The winner's mark: 7 self-drawn, otherwise a win on a discard.</summary>
	public void ShowHu(int seat, int valueType)
	{
		Seat s;
		if (seats.TryGetValue(seat, out s))
		{
			s.root.transform.Find(valueType == 7 ? "zimo" : "hu").gameObject.SetActive(true);
		}
	}

	/// <summary>The tile the step's seat played, beside that seat.</summary>
	public void ShowLastPlayCard(FrdGamePartVideoStep step)
	{
		Seat s;
		if (step == null || !seats.TryGetValue(step.cur_play_site, out s))
		{
			return;
		}
		if (s.played == null)
		{
			s.played = NGUITools.AddChild(s.root.transform.Find("play").gameObject, MahjongPlayBackView.playcardItem);
		}
		s.played.SetActive(true);
		s.played.GetComponent<UISprite>().spriteName = "m" + step.cur_card;
	}

	/// <summary>A seat's hand and groups at a recorded step.</summary>
	public void RefreshHandCard(int seat, FrdGamePartVideoStep step)
	{
		Seat s;
		if (seats.TryGetValue(seat, out s))
		{
			s.hand.Show(step);
			s.down.Show(step);
		}
	}
}
