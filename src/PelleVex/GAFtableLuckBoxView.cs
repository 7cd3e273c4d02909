/*
 * Drives a lucky-box screen tied to a LuckWheel fetched from GameClient: a button shows progress
 * toward the next box, a panel lists the possible awards with their odds, and an opening sequence
 * reveals the won award. Func_InitView must run first, since it caches the box and tips transforms
 * and wires the button press. Func_UpdateProcess and Func_UpdateButton keep the button text and
 * visibility in step with the wheel. Func_PlayEffect reads a one-based award index from the
 * LuckBoxProxy and stores the matching item in awardItem and awardType. The WaitForSecondOver
 * coroutine later reads those fields to time the reveal and raise PlayBoxEffectFinish.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RenvoVio.BaseCom;
using UnityEngine;

namespace PelleVex
{
	public class GAFtableLuckBoxView : GALuckBoxViewBase
	{
		public GAFtableLuckBoxView(UIAsset asset) : base(asset)
		{
		}

		protected override void Func_InitView()
		{
			base.Func_InitView();
			// Cached once here and reused by every later lookup under the box panel, so the other
			// methods depend on this having run.
			this.ftableBoxVar = this._view.transform.Find("FtableBox");
			this._btnPanel.gameObject.SetActive(true);
			this._btnBox.SetActive(false);
			// Depth and render queues place the end panel above the rest: the reward UI at 4510
			// draws over the star and particles at 4507, which draw over the chest at 3500.
			this._endpanel.GetComponent<UIPanel>().depth = 40;
			this._endpanel.GetComponent<UIPanel>().startingRenderQueue = 4500;
			this._endpanel.Find("chest/chest_ui/Reward").GetComponent<UIPanel>().startingRenderQueue = 4510;
			this._endpanel.Find("chest").GetComponent<MaterialRenderQuene>().RenderQuene = 3500;
			this._endpanel.Find("chest/chest_ui/star").GetComponent<MaterialRenderQuene>().RenderQuene = 4507;
			this._endpanel.Find("chest/chest_ui/Reward_partical").GetComponent<MaterialRenderQuene>().RenderQuene = 4507;
			this._ftableBtnBox.gameObject.SetActive(false);
			this.popFtableTips = this._ftableBtnBox.transform.Find("popRoot");
			this._ftableBtnBox.transform.Find("popRoot/tips").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("270054");
			this.popFtableTips.gameObject.SetActive(false);
			// Adds the event component only when it is missing, so a repeated init does not attach
			// a second one.
			if (this._ftableBtnBox.GetComponent<LuckBoxButtonEvent>() == null)
			{
				this._ftableBtnBox.AddComponent<LuckBoxButtonEvent>();
			}
			UIEventListener.Get(this._ftableBtnBox).onPress += base.Func_PressBtnBoxEvent;
		}

		public override void Func_SetFtableBtnBox(Transform par)
		{
			LuckWheel luckWheel = GameClient.GetLuckWheel();
			if (luckWheel != null)
			{
				// Reparents the button under the given transform and resets its local offset and
				// scale, so it sits at the parent's origin at unit size.
				this._ftableBtnBox.transform.parent = par;
				this._ftableBtnBox.transform.localPosition = Vector3.zero;
				this._ftableBtnBox.transform.localScale = Vector3.one;
				this._ftableBtnBox.gameObject.SetActive(luckWheel.can_show);
			}
		}

		public override void Func_ShowBoxPanel(bool flag)
		{
			if (this._view == null)
			{
				return;
			}
			this.InitFriendTableBox(flag);
		}

		/// <summary>
		/// Fills the award panel from the wheel's item list and shows or hides it by flag. The
		/// panel's active state is set whenever a wheel exists, even if the list is null and no
		/// labels were refreshed.
		/// </summary>
		public override void InitFriendTableBox(bool flag)
		{
			LuckWheel luckWheel = GameClient.GetLuckWheel();
			if (luckWheel != null)
			{
				string gameName = GlobalVar.GetGameName(GlobalVar.GAME_ID);
				int gamecount = luckWheel.gamecount;
				int cur_value = luckWheel.cur_value;
				List<FrdTaskBoxItem> frdTaskBoxItemList = luckWheel.GetFrdTaskBoxItemList();
				if (frdTaskBoxItemList != null)
				{
					// Always unlocks the mask first, then locks it again with 32 only when the
					// panel is being shown. A hide call therefore only releases the lock.
					GAUIMask.InstanceVar.Func_UnLock("FtableBox");
					if (flag)
					{
						GAUIMask.InstanceVar.Func_Lock("FtableBox", 32);
					}
					this.ftableBoxVar.Find("parent/Topinfo/Label1").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("270047");
					this.ftableBoxVar.Find("parent/Topinfo/jushu").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("270048", gamecount.ToString());
					this.ftableBoxVar.Find("parent/Topinfo/gameneme").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("270049", gameName);
					this.ftableBoxVar.Find("parent/Topinfo/cishu").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("270050");
					this.ftableBoxVar.Find("parent/center/right/title").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("270052");
					this.ftableBoxVar.Find("parent/center/right/tips").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("270053");
					for (int i = 0; i < frdTaskBoxItemList.Count; i++)
					{
						FrdTaskBoxItem frdTaskBoxItem = frdTaskBoxItemList[i];
						// Item 0 is the featured award shown on the left with its own texture.
						// Each later item i goes into slot award(i-1) on the right, so item 3
						// fills award2.
						if (i == 0)
						{
							this.ftableBoxVar.Find("parent/center/left/awardLable").GetComponent<UILabel>().text = frdTaskBoxItem.aw_name;
							this.ftableBoxVar.Find("parent/center/left/rateLabel").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("270051", frdTaskBoxItem.aw_odds + "%");
							if (frdTaskBoxItem.aw_image != null)
							{
								string str = GAEntry.getIconPath + "/jpImg/" + frdTaskBoxItem.aw_goodsid + "/" + frdTaskBoxItem.aw_image;
								GameObject gameObject = this.ftableBoxVar.Find("parent/center/left/awardTexture").gameObject;
								gameObject.transform.Find("Sprite").gameObject.SetActive(true);
								// The placeholder Sprite is turned on before the load starts, and
								// LoadImageCallBack turns it off again.
								GALoadWebTexture.InstanceVar.Func_LoadTexture2D(gameObject, str, frdTaskBoxItem.img_version, new Action<int>(this.LoadImageCallBack));
							}
						}
						else
						{
							if (frdTaskBoxItem.aw_image != null)
							{
								string path = GAEntry.getIconPath + "/jpImg/" + frdTaskBoxItem.aw_goodsid + "/" + frdTaskBoxItem.aw_image;
								// Other award images are only downloaded in the background with no
								// target object, presumably so a later display finds them ready.
								GALoadWebTexture.InstanceVar.Func_SilentDownLoadTexture2D(path, frdTaskBoxItem.img_version, null);
							}
							this.ftableBoxVar.Find("parent/center/right/otheraward/award" + (i - 1) + "/award").GetComponent<UILabel>().text = frdTaskBoxItem.aw_name;
							this.ftableBoxVar.Find("parent/center/right/otheraward/award" + (i - 1) + "/rate").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("270051", frdTaskBoxItem.aw_odds + "%");
						}
					}
				}
				this._view.transform.Find("FtableBox").gameObject.SetActive(flag);
			}
		}

		/// <summary>
		/// Ignores the finish value and hides the placeholder whenever the view still exists.
		/// </summary>
		private void LoadImageCallBack(int finish)
		{
			if (this._view != null)
			{
				this.ftableBoxVar.Find("parent/center/left/awardTexture/Sprite").gameObject.SetActive(false);
			}
		}

		public override void HideFriendTableBox()
		{
			GAUIMask.InstanceVar.Func_UnLock("FtableBox");
			this._view.transform.Find("FtableBox").gameObject.SetActive(false);
		}

		/// <summary>
		/// Any exception in this sequence is caught and discarded, so a failed step ends the call
		/// silently.
		/// </summary>
		public override void Func_PlayEffect()
		{
			try
			{
				LuckWheel luckWheel = GameClient.GetLuckWheel();
				if (luckWheel != null)
				{
					GALuckBoxProxy galuckBoxProxy = GameFacade.Instance.RetrieveProxy("LuckBoxProxy") as GALuckBoxProxy;
					int finalAward = galuckBoxProxy.FinalAward;
					// FinalAward is one-based: 0 or less means no award and nothing happens, while
					// 2 selects list item 1.
					if (finalAward > 0)
					{
						List<FrdTaskBoxItem> frdTaskBoxItemList = luckWheel.GetFrdTaskBoxItemList();
						this.awardItem = frdTaskBoxItemList[finalAward - 1];
						this.awardType = this.awardItem.aw_type;
						// Hides the award panel and the buttons, starts the two sounds, turns on
						// the particle for the type, then hands off to the base Func_PlayNext.
						this.HideFriendTableBox();
						this._btnPanel.gameObject.SetActive(false);
						Main.instance.StartCoroutine(this.PlayLuckBoxSound());
						this.Func_FtaleSetRewardpartical(this.awardItem.aw_type);
						this.Func_PlayNext();
					}
				}
			}
			catch
			{
			}
		}

		public override IEnumerator PlayLuckBoxSound()
		{
			LuckWheel luckWheel = GameClient.GetLuckWheel();
			string startSound = "049000100";
			GAAudioClipManager.Instance.PlaySoundStart(uint.Parse(startSound), false);
			// The second sound starts a hundredth of a second after the first instead of in the
			// same frame.
			yield return new WaitForSeconds(0.01f);
			string openSound = "049000101";
			GAAudioClipManager.Instance.PlaySoundStart(uint.Parse(openSound), false);
		}

		public override IEnumerator WaitForSecondOver()
		{
			try
			{
				this._endpanel.gameObject.SetActive(true);
				this._endpanel.transform.Find("chest").gameObject.SetActive(true);
				this._effectbox.SetActive(false);
				// Turning the background effect off and then on re-enables its Animator, so it
				// starts again from its default state.
				this._effectbg.SetActive(false);
				this._effectbg.SetActive(true);
			}
			catch
			{
			}
			// Waits one frame so the Animator state read below belongs to the freshly restarted
			// animation.
			yield return 0;
			float length = 0f;
			try
			{
				length = this._effectbg.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length;
				this.HideFriendTableBox();
				this.Func_fTableUpdateRward();
			}
			catch
			{
			}
			// Type 7 freezes the animation for 3 seconds after 1.5 seconds, then plays the rest.
			// With a 4 second clip that is 1.5 + 3 + 2.5 = 7 seconds. Other types wait exactly the
			// clip length.
			if (this.awardType == 7)
			{
				yield return new WaitForSeconds(1.5f);
				if (this._view != null)
				{
					this._effectbg.GetComponent<Animator>().speed = 0f;
				}
				yield return new WaitForSeconds(3f);
				if (this._view != null)
				{
					this._effectbg.GetComponent<Animator>().speed = 1f;
				}
				yield return new WaitForSeconds(length - 1.5f);
			}
			else
			{
				yield return new WaitForSeconds(length);
			}
			// When the wait is over, the box is hidden again and PlayBoxEffectFinish is raised if
			// anyone subscribed.
			try
			{
				this.HideFriendTableBox();
				if (this.PlayBoxEffectFinish != null)
				{
					this.PlayBoxEffectFinish();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Enables the single reward object for awardItem's type after InitReward runs. Types 0 to
		/// 6 use prebuilt objects, type 7 loads its image into _rewardShiwu, and any other type
		/// enables none.
		/// </summary>
		public void Func_fTableUpdateRward()
		{
			LuckWheel luckWheel = GameClient.GetLuckWheel();
			this.InitReward();
			switch (this.awardItem.aw_type)
			{
			case 0:
				this._rewardCoin.SetActive(true);
				break;
			case 1:
				this._rewardPx.SetActive(true);
				break;
			case 2:
				this._rewardLpA.SetActive(true);
				break;
			case 3:
				this._rewardLpB.SetActive(true);
				break;
			case 4:
				this._rewardbisaipai.SetActive(true);
				break;
			case 5:
				this._rewardBlueDiamond.SetActive(true);
				break;
			case 6:
				this._rewardRedDiamond.SetActive(true);
				break;
			case 7:
			{
				string str = GAEntry.getIconPath + "/jpImg/" + this.awardItem.aw_goodsid + "/" + this.awardItem.aw_image;
				GALoadWebTexture.InstanceVar.Func_LoadTexture2D(this._rewardShiwu, str, this.awardItem.img_version, null);
				this._rewardShiwu.transform.Find("AwardName").GetComponent<UILabel>().text = this.awardItem.aw_name;
				this._rewardShiwu.transform.Find("AwardTips").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("270055");
				this._rewardShiwu.SetActive(true);
				break;
			}
			}
			string text = string.Empty;
			// Non-type-7 awards show a count. 500 gives "x500", and from 1000 up the "0,000"
			// format adds a group separator in the current culture, so 12345 gives "x12,345".
			if (this.awardItem != null && this.awardItem.aw_type != 7)
			{
				text = "x" + this.awardItem.aw_num;
				if (this.awardItem.aw_num >= 1000)
				{
					text = "x" + this.awardItem.aw_num.ToString("0,000");
				}
				this._rewardlable.text = text;
				this._rewardlable.gameObject.SetActive(true);
			}
			else
			{
				this._rewardlable.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Types 0 to 6 each enable one particle object. There is no case for type 7, so it gets no
		/// particle here.
		/// </summary>
		public void Func_FtaleSetRewardpartical(int aw_type)
		{
			this.InitRewardPartial();
			switch (aw_type)
			{
			case 0:
				this._effectcoin.SetActive(true);
				break;
			case 1:
				this._effectPangxie.SetActive(true);
				break;
			case 2:
				this._effectLpA.SetActive(true);
				break;
			case 3:
				this._effectLpB.SetActive(true);
				break;
			case 4:
				this._effectBisaipai.SetActive(true);
				break;
			case 5:
				this._effectBlueDiamond.SetActive(true);
				break;
			case 6:
				this._effectRedDiamond.SetActive(true);
				break;
			}
		}

		/// <summary>
		/// This override and the four below have empty bodies, so these base calls do nothing in
		/// this view.
		/// </summary>
		public override void Func_SetDuiHuaFeiPopActive(bool isactive)
		{
		}

		public override void Func_UpdateHuafeiProgress()
		{
		}

		public override void Func_UpdateHuafeiPopLabel()
		{
		}

		public override void Func_SetHuafeiAchorData()
		{
		}

		public override void Func_SetBtnDuihuanHuafeiEnable(bool isCanClick)
		{
		}

		/// <summary>
		/// A missing wheel or one with can_show false hides both the panel and the button. Only a
		/// showable wheel lets flag decide the button's visibility.
		/// </summary>
		public override void Func_UpdateButton(bool flag)
		{
			if (this._view != null)
			{
				LuckWheel luckWheel = GameClient.GetLuckWheel();
				if (luckWheel == null)
				{
					this.HideFriendTableBox();
					this._ftableBtnBox.SetActive(false);
				}
				else if (!luckWheel.can_show)
				{
					this.HideFriendTableBox();
					this._ftableBtnBox.SetActive(false);
				}
				else
				{
					this._ftableBtnBox.SetActive(flag);
				}
			}
		}

		public override void Func_UpdateProcess()
		{
			if (this._view == null)
			{
				return;
			}
			LuckWheel luckWheel = GameClient.GetLuckWheel();
			if (luckWheel != null)
			{
				this._view.SetActive(true);
				this._ftableBtnBox.gameObject.SetActive(luckWheel.can_show);
				// Games still needed before the next box. For example gamecount 10 and cur_value 7
				// give 3.
				int num = luckWheel.gamecount - luckWheel.cur_value;
				// wh_type 0 and 2 use the overload that takes the precomputed count, and 1 and 3
				// the one that computes it itself. Types 2 and 3 pass isGame true. Any other
				// wh_type only updates button visibility.
				if (luckWheel.wh_type == 0)
				{
					this.Func_LuckBoxMisson(luckWheel, num, false);
				}
				else if (luckWheel.wh_type == 1)
				{
					this.Func_LuckBoxMisson(luckWheel, false);
				}
				else if (luckWheel.wh_type == 2)
				{
					this.Func_LuckBoxMisson(luckWheel, num, true);
				}
				else if (luckWheel.wh_type == 3)
				{
					this.Func_LuckBoxMisson(luckWheel, true);
				}
			}
			else
			{
				this._ftableBtnBox.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Computes the remaining count from the wheel. At zero it shows one of two fixed texts,
		/// otherwise a text with the count, each chosen by isGame. It uses text IDs separate from
		/// the other overload.
		/// </summary>
		public override void Func_LuckBoxMisson(LuckWheel luckwheel, bool isGame)
		{
			this._ftableBtnBox.gameObject.SetActive(luckwheel != null && luckwheel.can_show);
			UILabel component = this._ftableBtnBox.transform.Find("info").GetComponent<UILabel>();
			component.gameObject.SetActive(true);
			int num = luckwheel.gamecount - luckwheel.cur_value;
			if (num == 0)
			{
				if (!isGame)
				{
					component.text = GATextManager.Instance.GetByID("270001");
				}
				else
				{
					component.text = GATextManager.Instance.GetByID("270002");
				}
			}
			else if (!isGame)
			{
				component.text = GATextManager.Instance.GetByID("270003", num.ToString());
			}
			else
			{
				component.text = GATextManager.Instance.GetByID("270004", num.ToString());
			}
		}

		/// <summary>
		/// Same layout as the overload above, but it takes the remaining count from the caller and
		/// uses its own set of text IDs.
		/// </summary>
		public override void Func_LuckBoxMisson(LuckWheel luckwheel, int lastCount, bool isGame)
		{
			this._ftableBtnBox.gameObject.SetActive(luckwheel != null && luckwheel.can_show);
			UILabel component = this._ftableBtnBox.transform.Find("info").GetComponent<UILabel>();
			component.gameObject.SetActive(true);
			if (lastCount == 0)
			{
				if (!isGame)
				{
					component.text = GATextManager.Instance.GetByID("270005");
				}
				else
				{
					component.text = GATextManager.Instance.GetByID("270006");
				}
			}
			else if (!isGame)
			{
				component.text = GATextManager.Instance.GetByID("270007", lastCount.ToString());
			}
			else
			{
				component.text = GATextManager.Instance.GetByID("270008", lastCount.ToString());
			}
		}

		public override void Func_PopFtableBoxTips(bool active)
		{
			if (this._view != null)
			{
				this.popFtableTips.gameObject.SetActive(active);
				// Samples the clip at time 0 first so the tips start from the clip's first frame.
				// The clip is played only when showing.
				Main.instance.AnimationSample(this.popFtableTips.GetComponent<Animation>(), "ftabbtnbox_pop_appear", 0f);
				if (active)
				{
					this.popFtableTips.GetComponent<Animation>().Play("ftabbtnbox_pop_appear");
				}
			}
		}

		/// <summary>
		/// When clicks are not allowed, the button is faded to 0.4 alpha, its collider is disabled
		/// so presses stop reaching it, and the award panel is closed. Full alpha returns when
		/// clicks are allowed again.
		/// </summary>
		public override void Func_SetBtnBoxAlpha(bool isCanClick)
		{
			float alpha = 1f;
			if (!isCanClick)
			{
				alpha = 0.4f;
				this.HideFriendTableBox();
			}
			this._btnPanel.GetComponent<UIWidget>().alpha = alpha;
			this._ftableBtnBox.transform.Find("bg").GetComponent<UISprite>().alpha = alpha;
			this._ftableBtnBox.transform.Find("info").GetComponent<UILabel>().alpha = alpha;
			this._ftableBtnBox.GetComponent<Collider>().enabled = isCanClick;
		}

		/// <summary>
		/// Transform of the award panel under the view, set in Func_InitView.
		/// </summary>
		private Transform ftableBoxVar;

		/// <summary>
		/// Tips popup under the box button, set and hidden in Func_InitView.
		/// </summary>
		private Transform popFtableTips;

		/// <summary>
		/// Type of the last won award, set in Func_PlayEffect. Value 7 changes the reveal timing in
		/// WaitForSecondOver.
		/// </summary>
		private int awardType;

		/// <summary>
		/// Item won in Func_PlayEffect, read later when the reward display is built.
		/// </summary>
		private FrdTaskBoxItem awardItem;
	}
}
