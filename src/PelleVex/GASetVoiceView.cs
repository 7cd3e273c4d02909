/*
 * A sound-settings panel that connects its exit button and its effect, vibration and music toggles
 * to public events, and sets each toggle from a stored PlayerPrefs float. Func_InitView must run
 * before the panel is used: it caches the view transform, attaches every handler, restores the
 * toggle states and locks a UI mask just below the panel. Each toggle click plays one sound and
 * then raises its event with the toggle's value at that moment.
 */
using UnityEngine;

namespace PelleVex
{
    public class GASetVoiceView : GAViewBase
    {
        /// <summary>
        /// Cached root transform of the view; it is null until Func_InitView runs, and all the Find
        /// lookups start from it.
        /// </summary>
        UnityEngine.Transform _panelVar;

        #region Event
        public event System.Action exit;
        public event System.Action exitcenter;
        public event System.Action<float, float> confirm;
        public event System.Action<bool> musicevent;
        public event System.Action<bool> effectevent;
        public event System.Action<bool> vibrationevent;
        #endregion

        public GASetVoiceView(UIAsset asset) : base(asset) { }

        protected override void Func_InitView()
        {
            base.Func_InitView();
            _panelVar = _view.transform;

            // The exit button raises exit only after its press tween finishes, and its press sound
            // is turned off.
            EffectButtonEvent.Get(_panelVar.Find("btn_exit").gameObject).SetTarget(_panelVar.Find("btn_exit").gameObject);
            EffectButtonEvent.Get(_panelVar.Find("btn_exit").gameObject).SetPlayTweenFinishCallBackWithObj(Func_Exit);
            EffectButtonEvent.Get(_panelVar.Find("btn_exit").gameObject).IsPressTruePlaySound = false;
            UIEventListener.Get(_panelVar.Find("effect_btn").gameObject).onClick += Func_SetEffect;
            UIEventListener.Get(_panelVar.Find("vibration_btn").gameObject).onClick += Func_SetVibration;
            UIEventListener.Get(_panelVar.Find("music_btn").gameObject).onClick += Func_SetBackground;
            // The same exit button is also registered with InputMng, which routes it to
            // Func_ExitCenter and the exitcenter event.
            InputMng.instance.Add(_panelVar.Find("btn_exit").gameObject, Func_ExitCenter);
            Func_InitBtn();
            // The mask sits one depth below the panel, so a panel at depth 10 puts the mask at 9.
            GAUIMask.InstanceVar.Func_Lock("SetVoiceMediator", _view.GetComponent<UIPanel>().depth - 1);
        }

        public void ShowUI()
        {
            _view.SetActive(true);
        }

        /// <summary>
        /// The null check lets the panel run with no subscribers.
        /// </summary>
        void Func_Exit(GameObject go)
        {
            if (exit != null)
            {
                exit();
            }
        }

        void Func_ExitCenter (GameObject go)
        {
            if (exitcenter != null) {
                exitcenter ();
            }
        }

        void Func_OnOKClick(GameObject go)
        {
        }

        /// <summary>
        /// The same click sound plays whether or not anyone listens to musicevent.
        /// </summary>
        void Func_SetBackground(GameObject go)
        {
            GAAudioClipManager.Instance.PlaySoundStart(49000000u, false);
            if(musicevent!=null)
            {
                musicevent(go.GetComponent<UIToggle>().value);
            }
        }

        void Func_SetEffect(GameObject go)
        {
            GAAudioClipManager.Instance.PlaySoundStart(49000000u, false);
            if (effectevent != null)
            {
                effectevent(go.GetComponent<UIToggle>().value);
            }
        }

        void Func_SetVibration(GameObject go)
        {
            GAAudioClipManager.Instance.PlaySoundStart(49000000u, false);
            if(vibrationevent!=null)
            {
                vibrationevent(go.GetComponent<UIToggle>().value);
            }
        }

        void Func_InitBtn()
        {
            // Any stored value above 0 turns a toggle on. When a key is missing, effect and music
            // default to on and vibration defaults to off.
            _panelVar.Find("effect_btn").gameObject.GetComponent<UIToggle>().value = PlayerPrefs.GetFloat("SetVoiceMediatoreffect", 1f) > 0 ? true : false;
            _panelVar.Find("vibration_btn").gameObject.GetComponent<UIToggle>().value = PlayerPrefs.GetFloat("SetVoiceMediatorvibration", 0f) > 0 ? true : false;
            _panelVar.Find("music_btn").gameObject.GetComponent<UIToggle>().value = PlayerPrefs.GetFloat("SetVoiceMediatorbg", 1f) > 0 ? true : false;
        }
    }
}
