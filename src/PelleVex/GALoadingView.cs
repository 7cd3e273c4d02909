/*
 * The loading-screen view: a progress bar plus status labels. After base initialisation it finds
 * the "Label" transform, every UILabel including inactive ones, and the "Sprite" progress bar. It
 * then resets them to zero and subscribes UpdateProgress to Main.updateEvent. SetProgressValue
 * with smoothing sets a target, and UpdateProgress moves the bar toward it each update with
 * SmoothDamp while _smoothVar is true. Text writers skip labels whose name contains "des", so the
 * version label keeps its own text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;  

namespace PelleVex
{
	public class GALoadingView : GAViewBase
	{
        private UIProgressBar _progressVar;
        private List<UILabel> _listVar;
        private Transform _labelTransVar;

        public delegate void VoidDelegate();
        public event VoidDelegate initFinishVar;

        /// <summary>
        /// Target value that UpdateProgress eases the bar toward.
        /// </summary>
        public float _curTargetVar = 0;
        /// <summary>
        /// SmoothDamp smooth time, roughly how long the bar takes to reach the target.
        /// </summary>
        private float _smoothTimeVar = 1.0f;
        /// <summary>
        /// SmoothDamp velocity kept between updates; it is not reset when a new target is set.
        /// </summary>
        private float _velocityVar = 0;
        private bool _smoothVar = false;

        public GALoadingView(string url, string name, int version)
            : base(url, name, version)
        {
           
        }
       
        protected override void Func_InitView()
        {
            base.Func_InitView();

            Transform tempTrans = _view.transform.Find("background");
            _nguiDownloader.Unload(false);

            _labelTransVar = _view.transform.FindChild("Label");

            // Passing true includes inactive children, so labels that are hidden now still get
            // text later.
            _listVar = new List<UILabel>(_view.GetComponentsInChildren<UILabel>(true));


            _progressVar = _view.transform.Find("Sprite").GetComponent<UIProgressBar>();

            _progressVar.value = 0;

            // Writes "(0/0)" progress text into the labels and unsubscribes UpdateProgress; the
            // label is hidden again just below and the updater is re-added at the end.
            SetProgress(0, 0);

            SetProgressValue(0);

            _view.SetActive(true);

            _labelTransVar.gameObject.SetActive(false);

            Transform trans = _view.transform.Find("desversion");
            if (trans != null)
            {
                // Shows VERSION_ID followed by "_0"; the "des" in its name keeps other text
                // writers from overwriting it.
                trans.GetComponent<UILabel>().text = GAEntry.instance.VERSION_ID + "_" +0;
            }
            // Removing before adding keeps repeated initialisation from stacking duplicate
            // handlers.
            Main.updateEvent -= UpdateProgress;
            Main.updateEvent += UpdateProgress;
        }

        private void UpdateProgress()
        {
            if (_smoothVar)
            {
                // Moves the value part of the way toward _curTargetVar on each update, carrying
                // momentum in _velocityVar.
                _progressVar.value = Mathf.SmoothDamp(_progressVar.value, _curTargetVar, ref _velocityVar, _smoothTimeVar);
            }
        }

        public void NothingStr(string str)
        {
            if (_labelTransVar != null && _listVar != null)
            {
                _labelTransVar.gameObject.SetActive(true);
                foreach (var item in _listVar)
                {
                    // Skips null entries and labels whose name contains "des".
                    if (item != null && !item.name.Contains("des"))
                    {
                        item.text = str;
                    }
                }
            }
        }

        public void Nothing()
        {
            // Writes the loading text before resetting the bar.
            NothingStr();
            if (_view != null && _progressVar != null)
            {
                Main.updateEvent -= UpdateProgress;
                Main.updateEvent += UpdateProgress;
                // The bar restarts at 0 with the updater attached; it moves only after
                // SetProgressValue sets a higher target with smoothing.
                _progressVar.gameObject.SetActive(true);
                _progressVar.value = 0;
            }
           
        }

        public void ShowUI()
        {
            if (_view != null)
            {
                _view.SetActive(true);
                if (initFinishVar != null)
                {
                    initFinishVar();
                }
            }
        }

        public bool IsShow
        {
            get
            {
                // Reflects the root object's own active flag, not whether its parents are active.
                return _view.activeSelf;
            }
        }

        public void NothingStr()
        {
            var str = "正在载入";
            NothingStr(str);
        }

        public void SetProgress(int cur, int max)
        {
            if (_view != null)
            {
                // Resets the bar and stops smoothing updates; cur 3 and max 10 shows the updating
                // text followed by "(3/10)".
                _progressVar.value = 0;
                Main.updateEvent -= UpdateProgress;
                var str = "正在更新";
                _labelTransVar.gameObject.SetActive(true);
                foreach (var item in _listVar)
                {
                    if (!item.gameObject.name.Contains("des"))
                    {
                        item.text = str + "(" + cur.ToString() + "/" + max.ToString() + ")";
                    }
                }
            }
        }

        public void SetProgressValue(float cur)
        {
            SetProgressValue(cur, true);
        }

        public void SetProgressValue(float cur, bool smooth)
        {
            if (_view != null)
            {
                // Without smoothing the value is set at once, and the updater, if attached, stops
                // moving it.
                if (!smooth)
                {
                    _smoothVar = false;
                    _progressVar.value = cur;
                    return;
                }
                // Exactly 0 or 1 jumps at once and detaches the updater, so it cannot pull the bar
                // back toward an older target.
                if (cur == 1f || cur == 0f)
                {
                    Main.updateEvent -= UpdateProgress;
                    _progressVar.value = cur;
                    return;
                }
                // Only forward moves animate; with the bar at 0.6, a call with 0.4 leaves it at
                // 0.6.
                if (cur > _progressVar.value)
                {
                    _smoothVar = true;
                    _curTargetVar = cur;
                    Main.updateEvent -= UpdateProgress;
                    Main.updateEvent += UpdateProgress;
                }
            }
        }
    }
}
