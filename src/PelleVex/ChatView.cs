/*
 * Implements the push-to-talk microphone button, its recording and cancel overlays, and a
 * ten-second countdown. Func_PressSpeak reacts to press and release on the button: on press it
 * checks device and permission, starts the countdown through Main.updateEvent and raises
 * soundPressVar; on release it decides between cancel, too-short and end. Drag handlers swap the
 * recording overlay for the cancel overlay while the finger is off the button. The owner
 * subscribes to the public System.Action fields to learn the outcome, and every public method does
 * nothing once _view is gone.
 */
namespace PelleVex
{
    using UnityEngine;

    public class ChatView : GAViewBase
    {
        public ChatView(UIAsset asset) : base(asset)
        {
        }

        /// <summary>
        /// Resolves the button and both overlays by child name under the view, so renaming those
        /// children in the UI asset breaks the lookups.
        /// </summary>
        protected override void Func_InitView()
        {
            base.Func_InitView();
            this.chatProxyVar = GameFacade.Instance.RetrieveProxy("Chatproxy") as GAChatproxy;
            this.btnMicVar = base._view.transform.Find("btnmic").gameObject;
            this.micRecordVar = base._view.transform.Find("micRecord").gameObject;
            this.cancerSendVar = base._view.transform.Find("cancerSend").gameObject;
            UIEventListener.Get(this.btnMicVar).onPress += new UIEventListener.BoolDelegate(this.Func_PressSpeak);
        }

        /// <summary>
        /// Reparents the mic button under t and resets its local position and scale, so it sits at
        /// t's origin with t's scale.
        /// </summary>
        public void Func_SetMicPos(Transform t) {
            if (this._view != null)
            {
                this.btnMicVar.transform.parent = t;
                this.btnMicVar.transform.localPosition = Vector3.zero;
                this.btnMicVar.transform.localScale = Vector3.one;
            }
        }

        /// <summary>
        /// Moves the button to a world position while keeping its current parent.
        /// </summary>
        public void Func_SetMicPos(Vector3 v)
        {
            if (this._view != null)
            {
                this.btnMicVar.transform.position = v;
            }
        }

        public void Func_SetMicRecordActive(bool flag)
        {
            if (this._view != null)
            {
                this.micRecordVar.gameObject.SetActive(flag);
            }
        }

        public void Func_SetCancerSendActive(bool flag)
        {
            if (this._view != null)
            {
                this.cancerSendVar.gameObject.SetActive(flag);
            }
        }

        /// <summary>
        /// Called by the UI event listener for both press (flag true) and release (flag false) on
        /// the mic button.
        /// </summary>
        private void Func_PressSpeak(GameObject go, bool flag)
        {
            if (this._view == null)
            {
                return;
            }
            this.isPressedVar = flag;
            // Both overlays are hidden on every event and shown again below only when a recording
            // actually starts.
            this.micRecordVar.SetActive(false);
            this.cancerSendVar.SetActive(false);
            // A second press event while already pressed is ignored, so recording is not
            // restarted.
            if (this._prePressed == this.isPressedVar && this.isPressedVar)
            {
                return;
            }
            this._prePressed = flag;
            if (flag)
            {
                this.isTimeFinishVar = false;
                this.preTimeVar = Time.time;
                this._preTime = Time.time;
                // Unsubscribing first keeps the update handler attached at most once, however many
                // presses arrive.
                this.Func_StopUpdate();
                Main.updateEvent += new System.Action(this.Func_UpdateTime);
                if (Main.instance.HasVoiceDevice())
                {
                    if (Main.instance.HasVoicePermission())
                    {
                        // Clearing the drag delegates before adding keeps one handler each,
                        // instead of one more per press.
                        UIEventListener.Get(this.btnMicVar).onDragOut = null;
                        UIEventListener.Get(this.btnMicVar).onDragOver = null;
                        UIEventListener.Get(this.btnMicVar).onDragOut += new UIEventListener.VoidDelegate(this.OnDragOut);
                        UIEventListener.Get(this.btnMicVar).onDragOver += new UIEventListener.VoidDelegate(this.OnDragOver);
                        this.soundPressVar(flag);
                        this.micRecordVar.SetActive(true);
                    }
                    else
                    {
                        this.noVoicePermissionVar();
                    }
                }
                else
                {
                    this.noVoiceDeviceVar();
                }
            }
            else
            {
                this.micRecordVar.SetActive(false);
                this.cancerSendVar.SetActive(false);
                this._preTime = 0f;
                this.Func_StopUpdate();
                // A release that ends over a different object, compared by name, is treated as a
                // cancel.
                if (UICamera.currentTouch.last != null && UICamera.currentTouch.last.name != go.name)
                {
                    this.cancelPressVar();
                }
                else
                {
                    // Holding from 5.0 to 5.6 seconds gives 0.6, under one second, so the
                    // recording is cancelled and flagged too short.
                    float f = Time.time - this.preTimeVar;
                    if (f < 1f)
                    {
                        this.cancelPressVar();
                        this.recordLenShortVar();
                    }
                    else if (!this.isTimeFinishVar)
                    {
                        // When the countdown has already fired recordTimeFinishVar, End was
                        // already sent, so it is not sent again here.
                        this.soundPressVar(flag);
                    }
                }
            }
        }

        /// <summary>
        /// Runs every frame while subscribed; whole elapsed seconds are truncated, so 10.9 seconds
        /// gives 10 and shows 0, and 11.0 gives -1 and ends the recording.
        /// </summary>
        private void Func_UpdateTime()
        {
            if (this._view == null)
            {
                this.Func_StopUpdate();
                return;
            }
            int num = (int)(Time.time - this._preTime);
            this._Lefttime = 10 - num;
            if (this._Lefttime < 0)
            {
                // Without a listener the overlays and drag handlers are left as they are and only
                // the countdown stops.
                if (this.recordTimeFinishVar != null)
                {
                    this.micRecordVar.SetActive(false);
                    this.cancerSendVar.SetActive(false);
                    UIEventListener.Get(this.btnMicVar).onDragOut = null;
                    UIEventListener.Get(this.btnMicVar).onDragOver = null;
                    this.isTimeFinishVar = true;
                    this.recordTimeFinishVar();
                }
                this.Func_StopUpdate();
            }
            else
            {
                this.Func_UpdateTimeLable(this._Lefttime);
            }
        }

        /// <summary>
        /// Removing a handler that is not subscribed leaves the event unchanged, so this may be
        /// called at any time.
        /// </summary>
        public void Func_StopUpdate()
        {
            Main.updateEvent -= new System.Action(this.Func_UpdateTime);
        }

        private void Func_UpdateTimeLable(int sec)
        {
            if (this._view != null)
            {
                UILabel component = this.micRecordVar.transform.Find("time").GetComponent<UILabel>();
                component.text = sec.ToString();
            }
        }

        /// <summary>
        /// Hides both overlays and reports a release through soundPressVar when a listener is
        /// attached.
        /// </summary>
        private void Func_RecordEnd()
        {
            this.micRecordVar.SetActive(false);
            this.cancerSendVar.SetActive(false);
            if (this.soundPressVar != null)
            {
                this.soundPressVar(false);
            }
        }

        /// <summary>
        /// While pressed, leaving the button swaps the recording overlay for the cancel overlay;
        /// OnDragOver swaps them back.
        /// </summary>
        private void OnDragOut(GameObject go)
        {
            if (this.isPressedVar && this._view != null)
            {
                this.micRecordVar.gameObject.SetActive(false);
                this.cancerSendVar.gameObject.SetActive(true);
            }
        }

        private void OnDragOver(GameObject go)
        {
            if (this.isPressedVar && this._view != null)
            {
                this.micRecordVar.gameObject.SetActive(true);
                this.cancerSendVar.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The meter fill is cur divided by 100, so 100 fills the voice sprite completely.
        /// </summary>
        public void Func_Volume(int cur)
        {
            if (this._view == null)
            {
                return;
            }
            UISprite component = this.micRecordVar.transform.Find("voice").GetComponent<UISprite>();
            component.fillAmount = (float)cur / 100f;
        }

        public GameObject btnMicVar;
        public GameObject micRecordVar;
        public GameObject cancerSendVar;
        public System.Action<bool> soundPressVar;
        public System.Action cancelPressVar;
        public System.Action recordLenShortVar;
        public System.Action noVoicePermissionVar;
        public System.Action noVoiceDeviceVar;
        public System.Action recordTimeFinishVar;
        /// <summary>
        /// preTimeVar is the press time used to measure hold length on release; _preTime is the
        /// countdown start and is reset to 0 on release.
        /// </summary>
        private float preTimeVar;
        private bool isPressedVar;
        private bool isTimeFinishVar;
        private GAChatproxy chatProxyVar;
        /// <summary>
        /// The last press state seen, used to ignore repeated press events.
        /// </summary>
        private bool _prePressed;
        private float _preTime;
        private int _Lefttime;
    }
}
