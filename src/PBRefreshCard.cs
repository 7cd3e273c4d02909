using RenvoVio.BaseCom;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the playback views of one seat's tiles: a pool of tile objects cloned from a
/// template under itemRoot, reused from one step to the next.
/// </summary>
public class PBRefreshCard
{
	public GameObject itemRoot;

	public GameObject item;

	public GameObject item_koupai;

	public int site;

	public List<GameObject> items = new List<GameObject>();

	public List<GameObject> kou_items = new List<GameObject>();

	/// <summary>Shows the seat's tiles of a recorded step.</summary>
	public virtual void Show(FrdGamePartVideoStep step)
	{
	}

	/// <summary>Hides every pooled tile.</summary>
	public virtual void Hide()
	{
		Hide(items);
		Hide(kou_items);
	}

	public void Hide(List<GameObject> pool)
	{
		foreach (GameObject go in pool)
		{
			if (go != null)
			{
				go.SetActive(false);
			}
		}
	}

	/// <summary>A hidden object of the pool, or a new clone of template.</summary>
	public GameObject GetCard(List<GameObject> pool, GameObject template)
	{
		foreach (GameObject go in pool)
		{
			if (go != null && !go.activeSelf)
			{
				return go;
			}
		}
		GameObject card = NGUITools.AddChild(itemRoot, template);
		pool.Add(card);
		return card;
	}

	public GameObject GetCard()
	{
		return GetCard(items, item);
	}

	/// <summary>A tile of the set-aside (kou) row.</summary>
	public GameObject GetCard_kou()
	{
		return GetCard(kou_items, item_koupai);
	}
}
