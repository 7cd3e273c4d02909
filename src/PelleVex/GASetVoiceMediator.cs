/*
 * Runs the sound settings panel. It builds a GASetVoiceView from the SetVoice UI asset, subscribes
 * to the view's events, and turns each toggle or confirm into audio manager calls plus PlayerPrefs
 * writes. Notifications whose names start with NAME drive the lifecycle: LOAD builds the view,
 * SHOW displays it, and HIDE or DESTROY tears it down. While the base class reports waiting,
 * notifications are queued instead of handled. The view's own exit and confirm events also destroy
 * the view and release the UI mask lock held under NAME.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;

namespace PelleVex
{
    public class GASetVoiceMediator: GAMediatorBase
    {
        /// <summary>
        /// Every notification name below is this prefix plus a suffix, e.g. SHOW is
        /// "SetVoiceMediatorshow"; senders must use exactly these strings.
        /// </summary>
        public const string NAME = "SetVoiceMediator";

        public const string LOAD = NAME + "load";

        public const string SHOW = NAME + "show";

        public const string CLOSE = NAME + "close";

        public const string HIDE = NAME + "hide";

        public const string DESTROY = NAME + "destroy";

        public GASetVoiceMediator(): base(NAME)
        {
        }

        /// <summary>
        /// Raised from Func_LoadFinish when the view reports that loading is done, before the base
        /// class handles the same callback.
        /// </summary>
        public event Action loadFinish;

        public override void OnRegister()
        {
            base.OnRegister();
        }

        /// <summary>
        /// Creates a new view on every call and replaces the reference in m_viewComponent; all
        /// handlers are attached before Func_Show is called.
        /// </summary>
        public override void Func_Init()
        {
            ViewComponent = new GASetVoiceView(GAAssetsManager.Instance.GetUIAsset(GAUILib.SetVoice));

            ViewComponent.loadFinish += Func_LoadFinish;

            ViewComponent.exit += Func_Exit;
            ViewComponent.exitcenter += Func_ExitCenter;
            ViewComponent.confirm += Func_Confirm;
            ViewComponent.effectevent += Func_SetEffect;
            ViewComponent.vibrationevent += Func_SetVibration;
            ViewComponent.musicevent += Func_SetBackground;

            ViewComponent.Func_Show();
            base.Func_Init();
        }

        public override void OnRemove()
        {
            ViewComponent.loadFinish -= Func_LoadFinish;
            ViewComponent.exit -= Func_Exit;
            ViewComponent.confirm -= Func_Confirm;

            base.OnRemove();
        }

        protected override void Func_LoadFinish()
        {
            if (loadFinish != null)
            {
                loadFinish();
            }
            base.Func_LoadFinish();
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string>{ SHOW, LOAD, CLOSE, HIDE, DESTROY };
        }

        public override void HandleNotification(INotification notification)
        {
            // While waiting, each notification goes to Func_Enqueue instead of the switch, and a
            // SHOW first calls Func_Init so that a view exists.
            if (waiting)
            {
                if (notification.Name.Equals(SHOW))
                {
                    Func_Init();
                }
                Func_Enqueue(notification);
                return;
            }

            switch (notification.Name)
            {
                case LOAD:
                    Func_Init();
                    break;
                case SHOW:
                    ViewComponent.ShowUI();
                    break;
                case CLOSE:
                    break;
                case HIDE:
                    Func_Exit();
                    break;
                case DESTROY:
                    // Needed because Func_Exit, Func_ExitCenter and Func_Confirm have already
                    // destroyed the view and set it to null.
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_Destroy();
                        ViewComponent = null;
                    }
                    break;
                default:
                    break;
            }
        }

        public GASetVoiceView ViewComponent
        {
            get
            {
                return (GASetVoiceView)m_viewComponent;
            }

            set
            {
                m_viewComponent = value;
            }
        }

        /// <summary>
        /// Releases the mask lock taken under NAME, then hides and destroys the view; clearing the
        /// reference lets a later DESTROY skip it.
        /// </summary>
        void Func_Exit()
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            ViewComponent.Func_Hide();
            ViewComponent.Func_Destroy();
            ViewComponent = null;
        }

        /// <summary>
        /// Does the same teardown as Func_Exit and then sends the LobbyMediatorShowCenter
        /// notification.
        /// </summary>
        void Func_ExitCenter()
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            ViewComponent.Func_Hide();
            ViewComponent.Func_Destroy();
            ViewComponent = null;
            SendNotification("LobbyMediatorShowCenter");
        }

        /// <summary>
        /// Applies both slider values to the audio manager and stores them under the same
        /// PlayerPrefs keys that the toggles write, then closes the panel through Func_Exit.
        /// </summary>
        void Func_Confirm(float bg, float effect)
        {
            GAAudioClipManager.Instance.SetSoundVal(effect);
            GAAudioClipManager.Instance.SetBKSoundVal(bg);

            PlayerPrefs.SetFloat("SetVoiceMediatorbg", bg);
            PlayerPrefs.SetFloat("SetVoiceMediatoreffect", effect);
            Func_Exit();
        }

        /// <summary>
        /// Each toggle maps to full or zero: open gives 1 and closed gives 0, for both the audio
        /// manager and the stored preference, which PlayerPrefs.Save then writes out.
        /// </summary>
        void Func_SetBackground(bool open)
        {
            if (open)
            {
                GAAudioClipManager.Instance.SetBKSoundVal(1);
                PlayerPrefs.SetFloat("SetVoiceMediatorbg", 1);
            }
            else
            {
                GAAudioClipManager.Instance.SetBKSoundVal(0);
                PlayerPrefs.SetFloat("SetVoiceMediatorbg", 0);
            }
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Vibration goes to the audio manager as the bool itself, but it is stored as the float 1
        /// or 0 under its own key.
        /// </summary>
        void Func_SetVibration(bool open)
        {
            if (open)
            {
                GAAudioClipManager.Instance.SetVibrateVal(open);
                PlayerPrefs.SetFloat("SetVoiceMediatorvibration", 1);
            }
            else
            {
                GAAudioClipManager.Instance.SetVibrateVal(open);
                PlayerPrefs.SetFloat("SetVoiceMediatorvibration", 0);
            }
            PlayerPrefs.Save();
        }

        void Func_SetEffect(bool open)
        {
            if (open)
            {
                GAAudioClipManager.Instance.SetSoundVal(1);
                PlayerPrefs.SetFloat("SetVoiceMediatoreffect", 1);
            }
            else
            {
                GAAudioClipManager.Instance.SetSoundVal(0);
                PlayerPrefs.SetFloat("SetVoiceMediatoreffect", 0);
            }
            PlayerPrefs.Save();
        }
    }
}
