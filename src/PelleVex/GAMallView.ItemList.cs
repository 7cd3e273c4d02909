/*
 * Builds and pages the mall's goods list in an NGUI scroll view. Func_AddMallItem takes one page
 * of Goods, decides whether to append rows or rebuild the list, and calls Func_CreatItem to create
 * or reuse row objects and fill their icon, badge, price and timer fields. Func_AddData is a
 * Main.updateEvent handler. When the scroll bar reaches the end and more pages remain, it
 * increments currmainpageindexVar and requests the next page through the fdx delegate. The
 * _canSpringVar flag blocks repeat requests until the user scrolls back up. Pages are counted as
 * 10 rows, and GoodsListInfoVar holds the rows in creation order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

namespace PelleVex
{
	public partial class GAMallView : GAViewBase
	{
		/// <summary>
		/// Detaches the per-frame handlers and the scroll view drag handlers so none of them run
		/// against this view after it is torn down.
		/// </summary>
		public void Func_DectroyUpdateEvent()
		{
			Main.updateEvent -= this.Func_AddData;
			Main.updateEvent -= this.Func_SetEntityShopTime;
			Main.updateEvent -= this.Func_SetGetverCodeTimer;
			this.ItemScrollViewVar.GetComponent<UIScrollView>().onDragFinished -= this.Func_ItemDragFinished;
			this.ItemScrollViewVar.GetComponent<UIScrollView>().onDragStarted -= this.Func_ItemDragStarted;
		}

		public void Func_ItemDragFinished()
		{
			// 0.999 counts as the bottom of the list, which allows for float imprecision in the
			// scroll bar value.
			if (this.ItemProgressBarVar.GetComponent<UIScrollBar>().value >= 0.999)
			{
				this.Main_MoretipsVar.GetComponent<UIPlayTween>().playDirection = AnimationOrTween.Direction.Reverse;
				this.Main_MoretipsVar.GetComponent<UIPlayTween>().Play(true);
			}
		}

		public void Func_ItemDragStarted()
		{
			// Shows the 120015 tip only when a drag starts while the last page (fewpages) is
			// already loaded and spring is still armed.
			if (this._canSpringVar && GAMallProxy.fewpages == currmainpageindexVar)
			{
				this.Main_MoretipsVar.GetComponent<UIPlayTween>().playDirection = AnimationOrTween.Direction.Forward;
				this.Main_MoretipsVar.GetComponent<UIPlayTween>().Play(true);
				this.Main_MoretipsVar.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120015");
			}
		}

		/// <summary>
		/// Polled every frame, so each branch is written to be harmless when repeated;
		/// _canSpringVar makes the page request fire once per arrival at the bottom.
		/// </summary>
		private void Func_AddData()
		{
			if ((UnityEngine.Object)this._view == (UnityEngine.Object)null)
			{
				return;
			}
			SpringPanel springPanel = this.ItemScrollViewVar.GetComponent<SpringPanel>();
			if (springPanel != null)
			{
				GAMallProxy gameMallProxy = GameFacade.Instance.RetrieveProxy("MallProxy") as GAMallProxy;
				// A request is sent only when the list is at the bottom, the spring panel is
				// active, no send is in progress, spring is armed, the row count is a whole number
				// of 10-row pages, and pages remain. A partial page, e.g. 23 rows, means the data
				// has ended, so no request is sent.
				if (this.ItemProgressBarVar.GetComponent<UIScrollBar>().value >= 0.999 && springPanel.enabled && !this._bsendingDataVar && this._canSpringVar && this.GoodsListInfoVar.Count % 10 == 0 && GAMallProxy.fewpages > currmainpageindexVar)
				{
					// Disarmed before sending so the next frames do not request the same page
					// again; scrolling up past the bottom re-arms it below.
					this._canSpringVar = false;
					this.currmainpageindexVar++;
					this.Func_Send_MainPage_RequestDragEvent();
					this.Func_SetItemUITableReposition();
				}
			}
			if (this.ItemScrollViewVar.GetComponent<UIScrollView>().isDragging)
			{
				// While dragging, the tip shows 120014 if pages remain, or 120015 once the last
				// page is loaded.
				if (GAMallProxy.fewpages > currmainpageindexVar)
				{
					this.Main_MoretipsVar.GetComponent<UIPlayTween>().playDirection = AnimationOrTween.Direction.Forward;
					this.Main_MoretipsVar.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120014");
					this.Main_MoretipsVar.GetComponent<UIPlayTween>().Play(true);
				}
				else
				{
					this.Main_MoretipsVar.GetComponent<UIPlayTween>().playDirection = AnimationOrTween.Direction.Forward;
					this.Main_MoretipsVar.GetComponent<UIPlayTween>().Play(true);
					this.Main_MoretipsVar.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120015");
				}
			}
			if (this.ItemProgressBarVar.GetComponent<UIScrollBar>().value < 0.999f)
			{
				// Leaving the bottom re-arms the next-page request and hides the tip.
				if (!this._canSpringVar)
				{
					this._canSpringVar = true;
				}
				this.Main_MoretipsVar.GetComponent<UIPlayTween>().playDirection = AnimationOrTween.Direction.Reverse;
				this.Main_MoretipsVar.GetComponent<UIPlayTween>().Play(true);
			}
		}

		private void Func_Send_MainPage_RequestDragEvent()
		{
			if (this.fdx != null)
			{
				// The page index is sent as a string, together with the current category and
				// sorting.
				this.fdx(currcategoryVar, currsortingVar, currmainpageindexVar.ToString());
			}
		}
		public void Func_ShowUI()
		{
			if ((UnityEngine.Object)this._view == (UnityEngine.Object)null)
			{
				// The view object does not exist yet, so the request is stored in _isShowVar
				// rather than lost.
				this._isShowVar = true;
			}
			else
			{
				this._view.SetActive(true);
			}
		}
		public void Func_Close()
		{
			if (this.fdt != null)
			{
				// Closing goes through the fdt delegate; nothing happens if it is unset.
				this.fdt(true);
			}
		}
		public void Func_AddMallItem(List<Goods> goodslist)
		{
			// The empty-list tip is shown only when the incoming page has no goods.
			this.Main_LoadingVar.gameObject.SetActive(false);
			if (goodslist.Count > 0)
			{
				this.Main_ticpsVar.gameObject.SetActive(false);
			}
			else
			{
				this.Main_ticpsVar.gameObject.SetActive(true);
			}
			// A count of 1 to 9 rows is a partial page. Those rows are discarded so the incoming
			// data rebuilds the list from zero.
			if (this.GoodsListInfoVar.Count < 10 && this.GoodsListInfoVar.Count != 0)
			{
				this.Func_DestroyItemList();
			}
			// Appends when the new page reaches past the rows already held. Example: page 2 with
			// 10 goods and 10 rows held gives 10 + 10 > 10, so it appends. Page 1 with 10 goods
			// and 10 rows held gives 10 + 0 > 10, which is false, so the list is destroyed and
			// rebuilt.
			if (goodslist.Count + (currmainpageindexVar - 1) * 10 > this.GoodsListInfoVar.Count)
			{
				this.Func_CreatItem(goodslist);
				// The scroll is reset only for the first page, so appending a later page keeps the
				// user's scroll position.
				if (currmainpageindexVar == 1)
				{
					this.ItemScrollViewVar.GetComponent<UIScrollView>().ResetPosition();
					this.ItemScrollViewVar.GetComponent<UIScrollView>().Scroll(0f);
				}
			}
			else
			{
				this.Func_DestroyItemList();
				this.Func_CreatItem(goodslist);
				this.ItemScrollViewVar.GetComponent<UIScrollView>().ResetPosition();
				this.ItemScrollViewVar.GetComponent<UIScrollView>().Scroll(0f);
			}
			this.Func_SetItemUITableReposition();
			// When text 260019 is "0", every table child after the first is hidden, leaving one
			// visible row.
			if (GATextManager.Instance.GetByID("260019").Equals("0"))
			{
				int childCount = this.ItemUITableVar.childCount;
				for (int i = 1; i < childCount; i++)
				{
					this.ItemUITableVar.GetChild(i).gameObject.SetActive(false);
				}
			}
		}
		private void Func_CreatItem(List<Goods> goodslist)
		{
			int i = 0;
			// The append test is checked again for each item because GoodsListInfoVar.Count grows
			// inside the loop as rows are created.
			while (i < goodslist.Count)
			{
				GameObject gameObject;
				if (goodslist.Count + (currmainpageindexVar - 1) * 10 > this.GoodsListInfoVar.Count)
				{
					gameObject = UnityEngine.Object.Instantiate<GameObject>(this.ItemPrefabVar.gameObject);
					gameObject.transform.parent = this.ItemUITableVar;
					// Rows are named by their list index, zero-padded to four digits: index 7
					// becomes "0007" and 42 becomes "0042". Indexes of 1000 or more get no
					// padding.
					if (this.GoodsListInfoVar.Count.ToString().Length == 1)
					{
						gameObject.name = "000" + this.GoodsListInfoVar.Count.ToString();
					}
					else if (this.GoodsListInfoVar.Count.ToString().Length == 2)
					{
						gameObject.name = "00" + this.GoodsListInfoVar.Count.ToString();
					}
					else if (this.GoodsListInfoVar.Count.ToString().Length == 3)
					{
						gameObject.name = "0" + this.GoodsListInfoVar.Count.ToString();
					}
					else
					{
						gameObject.name = this.GoodsListInfoVar.Count.ToString();
					}
					gameObject.transform.localScale = Vector3.one;
					gameObject.transform.localPosition = Vector3.zero;
					UIEventListener.Get(gameObject).onClick += new UIEventListener.VoidDelegate(this.Func_SelectMallItem);
					this.GoodsListInfoVar.Add(gameObject);
				}
				else
				{
					// Reuses an existing row at index currmainpageindexVar - 1 + i and reactivates
					// it, instead of instantiating a new one.
					gameObject = (UnityEngine.GameObject)this.GoodsListInfoVar[currmainpageindexVar - 1 + i];
					gameObject.SetActive(true);
				}
				Goods goods = goodslist[i];
				gameObject.transform.Find("Icon").GetComponent<UITexture>().mainTexture = this.loadingVar;
				gameObject.transform.Find("ID").GetComponent<UILabel>().text = goods.PrizeID;
				string text = string.Empty;
				int texType = 0;
				// In PrizeIcon, the first character picks the file extension (0 for jpg, 1 for
				// png), and the characters from position 2 onward are parsed as the texture type
				// passed to the loader.
				if (goods.PrizeIcon.Length > 2)
				{
					texType = int.Parse(goods.PrizeIcon.Remove(0, 2));
				}
				if (goods.PrizeIcon.Substring(0, 1) == "0")
				{
					text = "jpg";
				}
				else if (goods.PrizeIcon.Substring(0, 1) == "1")
				{
					text = "png";
				}
				gameObject.transform.Find("Icon").gameObject.GetComponent<UITexture>().mainTexture = this.loadingVar;
				// A PrizeIcon of "-" keeps the loading texture and skips the web load.
				if (goods.PrizeIcon != "-")
				{
					GALoadWebTexture.InstanceVar.Func_LoadTexture2D(gameObject.transform.Find("Icon").gameObject, goods.url + goods.PrizeID + "/s_0." + text, texType, null);
				}
				string text2 = GATextManager.Instance.GetByID("260009");
				bool flag = false;
				// A PrizeType of 10 or more marks a bean-priced item. It switches the currency
				// label and reduces the type by 10 in place on the Goods object, so "12" is then
				// handled as "2".
				if (System.Convert.ToInt32(goods.PrizeType) >= 10)
				{
					flag = true;
					text2 = "快乐豆";
					goods.PrizeType = (System.Convert.ToInt32(goods.PrizeType) - 10).ToString();
				}
				switch (goods.PrizeType)
				{
				case "0":
				case "4":
					// Alpha 0.0001 makes the badge effectively invisible without disabling the
					// sprite.
					gameObject.transform.Find("RecommendedIcon").GetComponent<UISprite>().alpha = 0.0001f;
					gameObject.transform.Find("text").GetComponent<UILabel>().text = string.Empty;
					gameObject.transform.Find("text/text").gameObject.SetActive(false);
					break;
				case "1":
				{
					UISprite component = gameObject.transform.Find("RecommendedIcon").GetComponent<UISprite>();
					component.alpha = 1f;
					component.spriteName = "新";
					gameObject.transform.Find("text").GetComponent<UILabel>().text = string.Empty;
					gameObject.transform.Find("text/text").gameObject.SetActive(false);
					break;
				}
				case "2":
				{
					UISprite component2 = gameObject.transform.Find("RecommendedIcon").GetComponent<UISprite>();
					component2.alpha = 1f;
					component2.spriteName = "荐";
					gameObject.transform.Find("text").GetComponent<UILabel>().text = string.Empty;
					gameObject.transform.Find("text/text").gameObject.SetActive(false);
					break;
				}
				case "3":
				{
					UISprite component3 = gameObject.transform.Find("RecommendedIcon").GetComponent<UISprite>();
					component3.alpha = 1f;
					component3.spriteName = "里-折";
					double num = double.Parse(goods.SalesValue);
					double num2 = double.Parse(goods.PrizeValue);
					UILabel component4 = gameObject.transform.Find("text").GetComponent<UILabel>();
					// Discount shown as tenths of the original price: SalesValue 80 over
					// PrizeValue 100 gives 80 / 100 * 10 = 8.0.
					double num3 = num / num2 * 10.0;
					component4.text = num3.ToString("0.0");
					gameObject.transform.Find("text/text").gameObject.SetActive(true);
					break;
				}
				}
				// Items with a sale timer show the title bar and move the price text to y = 15,
				// keeping its x and z.
				if (goods.SalesTimer != string.Empty)
				{
					gameObject.transform.Find("TitleBarIcon").gameObject.SetActive(true);
					Transform priceText = gameObject.transform.Find("Price").Find("text");
					float x = gameObject.transform.Find("Price").Find("text").localPosition.x;
					float num4 = 15f;
					Vector3 localPosition = gameObject.transform.Find("Price").Find("text").localPosition;
					priceText.localPosition = new Vector3(x, num4, localPosition.z);
					gameObject.transform.Find("TitleBarIcon").Find("timer").GetComponent<UILabel>().text = "限时抢购" + this.Func_ChangeTheMinutesToDay(goods.SalesTimer, string.Empty, string.Empty);
				}
				else
				{
					gameObject.transform.Find("TitleBarIcon").gameObject.SetActive(false);
					gameObject.transform.Find("TitleBarIcon").Find("timer").GetComponent<UILabel>().text = string.Empty;
				}
				// All four price groups are hidden first because reused rows may still show a
				// group from their earlier goods.
				gameObject.transform.Find("BG_dou").gameObject.SetActive(false);
				gameObject.transform.Find("Price").gameObject.SetActive(false);
				gameObject.transform.Find("ActivityPrice").gameObject.SetActive(false);
				gameObject.transform.Find("Price_dou").gameObject.SetActive(false);
				if (flag)
				{
					gameObject.transform.Find("BG_dou").gameObject.SetActive(true);
					gameObject.transform.Find("Price_dou").gameObject.SetActive(true);
					// The bracketed hex prefixes are NGUI color tags that set the label's text
					// color.
					gameObject.transform.Find("Price_dou").Find("text").GetComponent<UILabel>().text = "[208014]" + UnitConvert.TransformTextUnit(System.Convert.ToInt32(goods.PrizeValue)) + text2;
					gameObject.transform.Find("Describing").GetComponent<UILabel>().text = "[521010]" + goods.PrizeName;
					gameObject.transform.Find("Praise").GetComponent<UILabel>().text = "[8e4949]" + goods.Frequency;
				}
				else
				{
					// A non-empty SalesValue shows the sale price in ActivityPrice instead of the
					// normal price.
					if (goods.SalesValue != string.Empty)
					{
						Main.instance.StartCoroutine(this.Func_SnapIcon(gameObject.transform.Find("RecommendedIcon")));
						gameObject.transform.Find("ActivityPrice").gameObject.SetActive(true);
						gameObject.transform.Find("ActivityPrice").Find("text").GetComponent<UILabel>().text = UnitConvert.TransformTextUnit(System.Convert.ToInt32(goods.SalesValue)) + GATextManager.Instance.GetByID("260009");
					}
					else
					{
						gameObject.transform.Find("Price").gameObject.SetActive(true);
						gameObject.transform.Find("Price").Find("text").GetComponent<UILabel>().text = "[e74442]" + UnitConvert.TransformTextUnit(System.Convert.ToInt32(goods.PrizeValue)) + text2;
					}
					gameObject.transform.Find("Describing").GetComponent<UILabel>().text = "[494949]" + goods.PrizeName;
					gameObject.transform.Find("Praise").GetComponent<UILabel>().text = goods.Frequency;
				}
				Main.instance.StartCoroutine(this.Func_SnapIcon(gameObject.transform.Find("RecommendedIcon")));
				i++;
			}
		}

		/// <summary>
		/// Destroys every row object and empties the list, so the next page is treated as a fresh
		/// list.
		/// </summary>
		public void Func_DestroyItemList()
		{
			int count = this.GoodsListInfoVar.Count;
			for (int i = 0; i < count; i++)
			{
				UnityEngine.Object.Destroy((UnityEngine.GameObject)this.GoodsListInfoVar[i]);
			}
			this.GoodsListInfoVar.Clear();
		}

		public void Func_DsstoryBImageList()
		{
			int count = this.BImageListVar.Count;
			for (int i = 0; i < count; i++)
			{
				UnityEngine.Object.Destroy((UnityEngine.GameObject)this.BImageListVar[i]);
			}
			this.BImageListVar.Clear();
		}
		private void Func_SetItemUITableReposition()
		{
			// Sets UITable to lay out its children again on its next update, after rows have been
			// added or changed.
			this.ItemUITableVar.GetComponent<UITable>().repositionNow = true;
		}

		public void Func_InitMainUI()
		{
			this.playerproxyVar = (GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy);
			this.playerVar = this.playerproxyVar.MyInfo;
			// Wallet and nickname come from PlayerProxy.MyInfo, which must already be loaded when
			// this runs.
			this.Main_WalletVar.Find("text").GetComponent<UILabel>().text = this.Func_FN(this.playerVar.PangXieVar.ToString());
			this.Main_PlayerIDVar.Find("text").GetComponent<UILabel>().text = this.playerVar.NickVar;
			for (int i = 0; i < this.topSortingListVar.Length; i++)
			{
				this.topSortingListVar[i].Find("selecticon").GetComponent<UISprite>().enabled = false;
				// Each sorting tab's text is passed through Func_ChangeTheTextcolor, then given a
				// fixed color tag, and its selection icon is hidden.
				string text = this.Func_ChangeTheTextcolor(this.topSortingListVar[i].Find("text").GetComponent<UILabel>().text);
				this.topSortingListVar[i].Find("text").GetComponent<UILabel>().text = "[010101]" + text;
			}
			for (int i = 0; i < this.leftCategoryListVar.Length; i++)
			{
				if (i == 0)
				{
					this.leftCategoryListVar[i].GetComponent<UISprite>().spriteName = "红色按钮";
					// The first category button is marked selected, and its GameObject name,
					// parsed as an int, becomes categoryVar. The name must therefore be numeric.
					this.categoryVar = int.Parse(this.leftCategoryListVar[i].name).ToString();
				}
				else
				{
					this.leftCategoryListVar[i].GetComponent<UISprite>().spriteName = "黄色按钮";
				}
			}
			this.ItemScrollViewVar.GetComponent<UIScrollView>().ResetPosition();
		}
	}
}
