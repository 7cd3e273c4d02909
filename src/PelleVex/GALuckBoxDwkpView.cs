/*
 * Luck box view that replaces the base button with "BtnBox_dwkp" and shows a progress bar of games
 * played out of the wheel's gamecount. Each time the shown value rises, it animates a "+N" label.
 * preValue holds the last value drawn. nextValue holds a pending amount, added by
 * Func_SetNextValue on top of the wheel's cur_value. Func_UpdateProcess shows cur_value plus
 * nextValue and animates the difference from preValue. The "+N" labels come from a pool of clones
 * of the "count" template: ten are made at setup, and more are made when all of them are playing.
 */
using RenvoVio.BaseCom;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PelleVex
{
    public class GALuckBoxDwkpView : GALuckBoxViewBase
    {
        private GameObject progressObj;

        private UISlider progressSlider;

        private UILabel lbProgressLeftNumber;

        private UILabel lbProgressrightNumber;

        private GameObject end;

        private GameObject countTarget;

        private int preValue;

        private int nextValue;

        private List<GameObject> countObjs;

        public GALuckBoxDwkpView(UIAsset asset):base(asset)
        {

        }
        protected override void Func_InitView()
        {
            base.Func_InitView();
            this.countObjs = new List<GameObject>();
            // The base button is hidden before the field is pointed at the dwkp box, so only the
            // new box can show.
            this._btnBox.gameObject.SetActive(false);
            this._btnBox = this._btnPanel.Find("BtnBox_dwkp").gameObject;
            this._btnBox.GetComponent<UIPanel>().renderQueue = UIPanel.RenderQueue.StartAt;
            this._btnBox.GetComponent<UIPanel>().startingRenderQueue = 500;
            // The end marker is placed at a fixed position before its reference is stored.
            this._btnBox.transform.Find("end").localPosition = new Vector3(420f, 20f, 0f);
            this.end = this._btnBox.transform.Find("end").gameObject;
            // Presses on the new box go to the base class's press handler.
            UIEventListener.Get(this._btnBox).onPress += new UIEventListener.BoolDelegate(this.Func_PressBtnBoxEvent);
            this.progressObj = this._btnBox.transform.Find("Progress Bar").gameObject;
            this.progressSlider = this.progressObj.GetComponent<UISlider>();
            this.lbProgressLeftNumber = this._btnBox.transform.Find("Progress Bar/left").GetComponent<UILabel>();
            this.lbProgressrightNumber = this._btnBox.transform.Find("Progress Bar/right").GetComponent<UILabel>();
            this._effectbox = this._endpanel.Find("chest/chest_effect_animalrun").gameObject;
            this._effectbox.SetActive(false);
            this.countTarget = this._btnBox.transform.Find("count").gameObject;
            // Must follow the assignment of countTarget, since every pool entry is cloned from it.
            this.Func_CreateCounts();
            // Sets preValue to the current value, so the first update does not animate the whole
            // existing count as a gain.
            this.Func_InitSet();
        }

        public override void Func_InitSet()
        {
            base.Func_InitSet();
            LuckWheel luckWheel = GameClient.GetLuckWheel();
            bool flag = luckWheel != null;
            if (flag)
            {
                // Only preValue is set here; nextValue keeps any pending amount.
                this.preValue = luckWheel.cur_value;
            }
            else
            {
                this.preValue = 0;
            }
        }

        private void Func_CreateCounts()
        {
            for (int i = 0; i < 10; i++)
            {
                this.Func_Create();
            }
        }

        private GameObject Func_Create()
        {
            GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.countTarget);
            // Each clone sits at the box's origin with unit scale; the animation moves it from
            // there.
            gameObject.transform.parent = this._btnBox.transform;
            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.localPosition = Vector3.zero;
            this.countObjs.Add(gameObject);
            return gameObject;
        }

        /// <summary>
        /// Returns the first inactive clone. When every clone is active, a new one is created and
        /// added, so the pool only ever grows.
        /// </summary>
        private GameObject Func_GetCountObj()
        {
            for (int i = 0; i < this.countObjs.Count; i++)
            {
                bool flag = !this.countObjs[i].activeSelf;
                if (flag)
                {
                    return this.countObjs[i];
                }
            }
            return this.Func_Create();
        }

        /// <summary>
        /// Samples the clip at time 0 and resets normalizedTime, so a reused clone starts from the
        /// first frame. After waiting one clip length it turns the clone off, which returns it to
        /// the pool. Unity's == treats a destroyed object as null, so a clone destroyed during the
        /// wait is skipped.
        /// </summary>
        private IEnumerator Play(GameObject g, int count)
        {
            g.SetActive(true);
            UnityEngine.Animation anim = g.GetComponent<UnityEngine.Animation>();
            g.transform.Find("Label").GetComponent<UILabel>().text = "+" + count;
            float time = anim["luckbox_num"].length;
            Main.instance.AnimationSample(anim, "luckbox_num", 0f);
            anim["luckbox_num"].normalizedTime = 0f;
            anim.Play("luckbox_num");
            yield return new WaitForSeconds(time);
            bool flag = g != null;
            if (flag)
            {
                g.SetActive(false);
            }
        }
        public override void Func_UpdateProcess()
        {
            // No view means nothing is drawn and preValue is left as it was.
            bool flag = this._view == null;
            if (!flag)
            {
                this._view.SetActive(true);
                LuckWheel luckWheel = GameClient.GetLuckWheel();
                bool flag2 = luckWheel != null;
                if (flag2)
                {
                    this._btnBox.gameObject.SetActive(true);
                    // With gamecount 0 the box shows but nothing is drawn, which avoids dividing
                    // by zero below.
                    bool flag3 = luckWheel.gamecount == 0;
                    if (!flag3)
                    {
                        // Gain since the last draw. Example: cur_value 3, nextValue 2, preValue 4
                        // gives 1, so "+1" floats; the slider is 5/10 = 0.5, the labels read "5"
                        // and "/ 10局", and preValue becomes 5.
                        int num = luckWheel.cur_value + this.nextValue - this.preValue;
                        bool flag4 = num > 0;
                        if (flag4)
                        {
                            Main.instance.StartCoroutine(this.Play(this.Func_GetCountObj(), num));
                        }
                        this.progressSlider.value = (float)(luckWheel.cur_value + this.nextValue) * 1f / (float)luckWheel.gamecount;
                        // Once the sum reaches or passes gamecount, the end marker replaces the
                        // bar and the labels are left unchanged.
                        bool flag5 = (float)(luckWheel.cur_value + this.nextValue) * 1f / (float)luckWheel.gamecount >= 1f;
                        if (flag5)
                        {
                            this.end.SetActive(true);
                            this.progressObj.SetActive(false);
                        }
                        else
                        {
                            this.progressObj.SetActive(true);
                            this.end.SetActive(false);
                            this.lbProgressLeftNumber.text = (luckWheel.cur_value + this.nextValue).ToString();
                            this.lbProgressrightNumber.text = "/ " + luckWheel.gamecount.ToString() + "局";
                        }
                        this.SetPreValue(luckWheel.cur_value + this.nextValue);
                    }
                }
                else
                {
                    this._btnBox.gameObject.SetActive(false);
                }
            }
        }

        private void SetPreValue(int val)
        {
            this.preValue = val;
        }

        public override void Func_SetNextValue(int val)
        {
            // A value of 0 clears the pending amount; any other value adds to it, so 2 and then 3
            // give 5. The view is redrawn right away.
            bool flag = val == 0;
            if (flag)
            {
                this.nextValue = 0;
            }
            else
            {
                this.nextValue += val;
            }
            this.Func_UpdateProcess();
        }
    }
}
