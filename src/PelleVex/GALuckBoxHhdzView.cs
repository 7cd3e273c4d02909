/*
 * Luck box view that replaces the base button with "BtnBox_hhdz" and shows the wheel's cur_value
 * out of gamecount on a slider and two labels. At the end it switches to an end marker.
 * Func_InitView finds the widgets and the "chest_effect_hhdz" chest effect, then builds a pool of
 * ten clones of the "count" template. Func_InitSet and each redraw store the current cur_value in
 * preValueVar.
 */
using RenvoVio.BaseCom;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PelleVex
{
    public class GALuckBoxHhdzView : GALuckBoxViewBase
    {
        private GameObject progressObjVar;

        private UISlider progressSliderVar;

        private UILabel lbProgressLeftNumberVar;

        private UILabel lbProgressrightNumberVar;

        private GameObject endVar;

        private GameObject countTargetVar;

        private int preValueVar;

        private List<GameObject> countObjsVar;

        public GALuckBoxHhdzView(UIAsset asset):base(asset)
        {

        }

        protected override void Func_InitView()
        {
            base.Func_InitView();
            this.countObjsVar = new List<GameObject>();
            // The base button is hidden before the field is pointed at the hhdz box, so only the
            // new box can show.
            this._btnBox.gameObject.SetActive(false);
            this._btnBox = this._btnPanel.Find("BtnBox_hhdz").gameObject;
            this.endVar = this._btnBox.transform.Find("end").gameObject;
            // Presses on the new box go to the base class's press handler.
            UIEventListener.Get(this._btnBox).onPress += new UIEventListener.BoolDelegate(this.Func_PressBtnBoxEvent);
            this.progressObjVar = this._btnBox.transform.Find("Progress Bar").gameObject;
            this.progressSliderVar = this.progressObjVar.GetComponent<UISlider>();
            this.lbProgressLeftNumberVar = this._btnBox.transform.Find("Progress Bar/left").GetComponent<UILabel>();
            this.lbProgressrightNumberVar = this._btnBox.transform.Find("Progress Bar/right").GetComponent<UILabel>();
            this._effectbox = this._endpanel.Find("chest/chest_effect_hhdz").gameObject;
            this._effectbox.SetActive(false);
            this.countTargetVar = this._btnBox.transform.Find("count").gameObject;
            // Must follow the assignment of countTargetVar, since every clone is copied from it.
            this.Func_CreateCounts();
            this.Func_InitSet();
        }

        public override void Func_InitSet()
        {
            base.Func_InitSet();
            LuckWheel luckWheel = GameClient.GetLuckWheel();
            bool flag = luckWheel != null;
            if (flag)
            {
                this.Func_SetPreValue(luckWheel.cur_value);
            }
            else
            {
                this.Func_SetPreValue(0);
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
            GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.countTargetVar);
            gameObject.transform.parent = this._btnBox.transform;
            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.localPosition = Vector3.zero;
            this.countObjsVar.Add(gameObject);
            return gameObject;
        }

        /// <summary>
        /// Returns the first inactive clone, or creates and keeps a new one when all are active.
        /// </summary>
        private GameObject Func_GetCountObj()
        {
            for (int i = 0; i < this.countObjsVar.Count; i++)
            {
                bool flag = !this.countObjsVar[i].activeSelf;
                if (flag)
                {
                    return this.countObjsVar[i];
                }
            }
            return this.Func_Create();
        }
        /// <summary>
        /// Sets the "+count" text and restarts the clip from frame 0, then turns the clone off
        /// after one clip length. A clone destroyed during the wait compares equal to null and is
        /// skipped.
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
            // No view means nothing is drawn.
            bool flag = this._view == null;
            if (!flag)
            {
                this._view.SetActive(true);
                LuckWheel luckWheel = GameClient.GetLuckWheel();
                bool flag2 = luckWheel != null;
                if (flag2)
                {
                    this._btnBox.gameObject.SetActive(true);
                    // With gamecount 0 the box shows but no progress is drawn, which avoids
                    // dividing by zero.
                    bool flag3 = luckWheel.gamecount == 0;
                    if (!flag3)
                    {
                        // Example: cur_value 4 with gamecount 10 gives a slider value of 0.4 and
                        // labels "4" and "/ 10 局".
                        this.progressSliderVar.value = (float)luckWheel.cur_value * 1f / (float)luckWheel.gamecount;
                        // The finished state shows at gamecount. With gamecount 10 it shows at
                        // cur_value 10, when the slider stands at 1.0.
                        bool flag4 = luckWheel.cur_value == luckWheel.gamecount;
                        // Only an exact match switches to the end marker; a cur_value above
                        // gamecount keeps the bar and labels, with the slider at its top.
                        if (flag4)
                        {
                            this.endVar.SetActive(true);
                            this.progressObjVar.SetActive(false);
                        }
                        else
                        {
                            this.progressObjVar.SetActive(true);
                            this.endVar.SetActive(false);
                            this.lbProgressLeftNumberVar.text = luckWheel.cur_value.ToString();
                            this.lbProgressrightNumberVar.text = "/ " + luckWheel.gamecount.ToString() + " 局";
                        }
                        this.Func_SetPreValue(luckWheel.cur_value);
                    }
                }
                else
                {
                    // With no wheel the box is hidden, and the progress widgets keep whatever they
                    // last showed.
                    this._btnBox.gameObject.SetActive(false);
                }
            }
        }

        private void Func_SetPreValue(int val)
        {
            this.preValueVar = val;
        }
    }
}
