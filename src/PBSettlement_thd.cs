/*
 * Fills a settlement board with one panel per seat for a four-seat round. It marks the self-draw
 * winner, the plain winner or the discarder, and adds each seat's hu score from the integer data
 * to gang, peng and chi scores parsed from exdata[1]. It then fills that seat's win or lose panel.
 * Avatars load only if SetImage has stored an image array before SetSettlement runs.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using RenvoVio.BaseCom;
using CalneLor;

public class PBSettlement_thd:PBSettlement
{
	public PBSettlement_thd(GameObject settlement,string gameid):base(settlement,gameid)
    { 
        _settlement = settlement;
    }
	
	public override void SetImage (string[] view_player_image)
	{
		_view_player_image = view_player_image;
	}

	/// <summary>
	/// Seat roots named "0" to "3"; each SetSettlement call appends four more entries to this list.
	/// </summary>
	GameObject _liuJv_title;
	List<GameObject> _Player_list = new List<GameObject>();
	/// <summary>
	/// The Data_win or Data_lose panel of the seat being drawn; Show_score writes into whichever
	/// panel this holds, so it must be set first.
	/// </summary>
	GameObject data_item;
	public string[] _view_player_image;
	public override void SetSettlement (int[] data, string[] exdata, string[] names, List<string>[] handcards, List<MjVideoShowHand>[] downcards, string[] koupai_cards, FrdGamePartVideoStep lastStep)
	{
		_liuJv_title = _settlement.transform.Find ("Spr_liujv").gameObject;
		for (int i = 0; i < 4; i++) {
			_Player_list.Add(_settlement.transform.Find (i.ToString()).gameObject);
		}

		string[] score = exdata;

		int zimo_site = data [0];
		int lose_site = data [1];
		bool isZiMo = false;

		string[] card_score = null;
		if (exdata == null)
			return;
		// exdata[1] holds one ';'-separated entry per seat, each a comma list of gang, peng and
		// chi scores, e.g. "2,0,-1".
		card_score = exdata [1].Split (';');


		// Both sites at -1 means nobody won, so the draw title is shown.
		if (zimo_site == -1 && lose_site == -1) {
			_liuJv_title.SetActive (true);
		} else {
			_liuJv_title.SetActive (false);
		}
		// A winner with no discarder counts as a self-draw and gets the win_zimo marker.
		if (zimo_site != -1 && lose_site == -1) {
			isZiMo = true;
		}
		//上方正中间是流局标志

		if (_Player_list != null) {
		
			for (int i = 0; i < _Player_list.Count; i++) {
				if (i == zimo_site) {
					if (isZiMo) {
						_Player_list [i].transform.Find ("win_zimo").gameObject.SetActive (true);
					} else {
						_Player_list [i].transform.Find ("win").gameObject.SetActive (true);
					}
					
				} 
				else if (i == lose_site) { 
					_Player_list[i].transform.Find("lose_pao").gameObject.SetActive(true); 
				}

				_Player_list [i].transform.Find ("bgNor").gameObject.SetActive (false);
				_Player_list [i].transform.Find ("bgWin").gameObject.SetActive (false);




				// A seat's hu score sits at data[14 + seat]; GetHuScore returns 0 when that index
				// is past the end.
				int hu_score = GetHuScore(i,14,data);
				int gang_score = GetEventScore(i,0,card_score);
				int peng_score = GetEventScore(i,1,card_score);
				int chi_score = GetEventScore(i,2,card_score);

				int sum_score = hu_score + gang_score + peng_score +chi_score;
				// A positive total uses the win background and green label; a zero or negative
				// total uses the lose panel and red label, e.g. 0 + 3 + 0 + (-1) = 2 shows "+2" in
				// green.
				if(sum_score > 0)
				{
					_Player_list [i].transform.Find ("bgWin").gameObject.SetActive (true);
					data_item = _Player_list [i].transform.Find ("Data_win").gameObject;

					data_item.transform.Find("Label_fen_red").gameObject.SetActive(false);
					data_item.transform.Find("Label_fen_green").gameObject.GetComponent<UILabel>().text = Score_int_to_string(sum_score);
				}
				else
				{
					_Player_list [i].transform.Find ("bgNor").gameObject.SetActive (true);
					data_item = _Player_list[i].transform.Find("Data_lose").gameObject;
					data_item.transform.Find("Label_fen_green").gameObject.SetActive(false);
					data_item.transform.Find("Label_fen_red").gameObject.GetComponent<UILabel>().text = Score_int_to_string(sum_score);

				}

				data_item.gameObject.SetActive(true);
				Show_score("hu", hu_score);
				Show_score("gang", gang_score);
				Show_score("peng", peng_score);
				Show_score("chi", chi_score);


				// 设置头像
				GameObject headIcon_Texture = _Player_list [i].transform.Find ("Headicon/Texture").gameObject;
				if(_view_player_image !=null)
				{
					GALoadWebTexture.InstanceVar.Func_LoadTexture2D(headIcon_Texture,_view_player_image[i], -1, null);

				}
				
			}
		}
	}

	private void Show_score(string child_name,int score)
	{
		data_item.transform.Find(child_name).gameObject.GetComponent<UILabel>().text = GetType(child_name) + Score_int_to_string(score);
	}

	/// <summary>
	/// With index 14, seat 2 reads data[16] when data has at least 17 entries, otherwise 0.
	/// </summary>
	private int GetHuScore( int site, int index,int[] data)
	{
		if (site + index < data.Length)
		{
			return data[site + index];
		}
		else
		{
			return 0;
		}
	}

	/// <summary>
	/// Int32.Parse throws on a non-numeric field, and a missing seat entry or field throws an index
	/// exception.
	/// </summary>
	private int GetEventScore(int site,int index,string[] Event_score)
	{
		string[] Score_list = Event_score [site].Split (',');
		return Int32.Parse(Score_list[index]);
	}

	/// <summary>
	/// Only positive scores get a '+': 5 gives "+5", 0 gives "0", -3 gives "-3".
	/// </summary>
	private string Score_int_to_string(int score)
	{
		if (score == 0 || score < 0)
			return score.ToString();
		else if(score > 0)
		{
			return "+" + score.ToString();
		}
		return score.ToString();
	}


	/// <summary>
	/// Gives the label prefix shown before each score row; any other name gets an empty prefix.
	/// </summary>
	private string GetType(string child_name)
	{
		switch (child_name) {
		case "hu":
			return "胡:";
		case "gang":
			return "杠:";
		case "peng":
			return "碰:";
		case "chi":
			return "吃:";
		default:
			return String.Empty;
		}
	}
}
