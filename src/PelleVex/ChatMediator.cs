/*
 * Connects the chat view's push-to-talk microphone button to the rest of the game through PureMVC
 * notifications. Func_Init builds a ChatView, subscribes to its press, cancel, too-short,
 * missing-device, missing-permission and time-limit events, and turns each into a "chatrecord"
 * notification carrying a RecordState or into an auto tween alert with localized text.
 * HandleNotification drives the view from outside: it shows it, hides it, moves the mic button,
 * updates the volume meter and tears it down on DESTROY. Until the base class clears its waiting
 * flag, notifications are queued, and a LOAD during that time builds the view first.
 */
namespace PelleVex
{
    using System.Collections.Generic;
    using PureMVC.Interfaces;
    using UnityEngine;

    public class ChatMediator : GAMediatorBase
    {
        /// <summary>
        /// NAME hides the base constant with the same value passed to the constructor; every other
        /// constant is a notification name prefixed with "ChatMediator" and listed in
        /// ListNotificationInterests.
        /// </summary>
        public new const string NAME = "ChatMediator";
        public const string LOAD = "ChatMediatorload";
        public const string SHOW = "ChatMediatorshow";
        public const string HIDE = "ChatMediatorhide";
        public const string DESTROY = "ChatMediatordestroy";
        public const string UPDATE_SOUND_VOLUME = "ChatMediatorupdate_sound_volume";
        public const string SETMICPOS = "ChatMediatorsetmicpos";
        public const string RECORDLENGTHSHOTTIPS = "ChatMediatorrecordlengthshottips";
        public const string CHATSERVERDISCONNECTTIPS = "ChatMediatorchatserverdisconnecttips";
        public const string SETMICTRANSFORM = "ChatMediatorsetmictransform";

        public ChatMediator() : base("ChatMediator")
        {
        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        /// <summary>
        /// Runs when LOAD arrives while the mediator is still waiting, so the view exists before
        /// any queued notification needs it.
        /// </summary>
        public override void Func_Init()
        {
            this.ViewComponent = new ChatView(GAAssetsManager.Instance.GetUIAsset(GAUILib.ChatView));
            // Each handler is subscribed here and removed in OnRemove, so the set of events here
            // and there must be kept identical.
            this.ViewComponent.loadFinish += new System.Action(this.Func_LoadFinish);
            this.ViewComponent.soundPressVar += new System.Action<bool>(this.Func_SoundPress);
            this.ViewComponent.cancelPressVar += new System.Action(this.Func_CancelSend);
            this.ViewComponent.recordLenShortVar += new System.Action(this.Func_RecordLenShort);
            this.ViewComponent.noVoiceDeviceVar += new System.Action(this.Func_NoVoiceDevice);
            this.ViewComponent.noVoicePermissionVar += new System.Action(this.Func_NoVoicePermission);
            this.ViewComponent.recordTimeFinishVar += new System.Action(this.Func_RecordTimeFinish);
            this.ViewComponent.Func_Show(false);
            base.Func_Init();
        }

        /// <summary>
        /// Removing a freshly created delegate works because C# delegate equality compares target
        /// and method, not instance, so each line detaches the handler Func_Init attached.
        /// </summary>
        public override void OnRemove()
        {
            this.ViewComponent.loadFinish -= new System.Action(this.Func_LoadFinish);
            this.ViewComponent.soundPressVar -= new System.Action<bool>(this.Func_SoundPress);
            this.ViewComponent.cancelPressVar -= new System.Action(this.Func_CancelSend);
            this.ViewComponent.recordLenShortVar -= new System.Action(this.Func_RecordLenShort);
            this.ViewComponent.noVoiceDeviceVar -= new System.Action(this.Func_NoVoiceDevice);
            this.ViewComponent.noVoicePermissionVar -= new System.Action(this.Func_NoVoicePermission);
            this.ViewComponent.recordTimeFinishVar -= new System.Action(this.Func_RecordTimeFinish);
            base.OnRemove();
        }

        /// <summary>
        /// Hides the base property and casts the shared m_viewComponent field to ChatView, so
        /// callers get the typed view; DESTROY sets it to null.
        /// </summary>
        public new ChatView ViewComponent
        {
            get
            {
                return (ChatView)this.m_viewComponent;
            }
            set
            {
                this.m_viewComponent = value;
            }
        }

        /// <summary>
        /// The mediator receives only these nine names; a new constant must be added here as well
        /// as to HandleNotification.
        /// </summary>
        public override IList<string> ListNotificationInterests()
        {
            List<string> strList = new List<string>
        {
            ChatMediator.LOAD,
            ChatMediator.SHOW,
            ChatMediator.HIDE,
            ChatMediator.DESTROY,
            ChatMediator.UPDATE_SOUND_VOLUME,
            ChatMediator.SETMICPOS,
            ChatMediator.RECORDLENGTHSHOTTIPS,
            ChatMediator.CHATSERVERDISCONNECTTIPS,
            ChatMediator.SETMICTRANSFORM
        };
            return strList;
        }

        public override void HandleNotification(INotification notification)
        {
            // While waiting, nothing is handled directly: the notification goes to the base queue,
            // and LOAD additionally creates the view before it is queued.
            if (this.waiting)
            {
                if (notification.Name.Equals(ChatMediator.LOAD))
                {
                    this.Func_Init();
                }
                this.Func_Enqueue(notification);
            }
            else
            {
                // The nested name checks act as a switch: each matching branch returns, a name
                // matching none does nothing, and a null name is ignored.
                string name = notification.Name;
                if (name != null)
                {
                    if (!(name == ChatMediator.LOAD))
                    {
                        if (!(name == ChatMediator.SHOW))
                        {
                            if (!(name == ChatMediator.HIDE))
                            {
                                if (!(name == ChatMediator.DESTROY))
                                {
                                    if (!(name == ChatMediator.UPDATE_SOUND_VOLUME))
                                    {
                                        if (!(name == ChatMediator.SETMICPOS))
                                        {
                                            if (name == ChatMediator.SETMICTRANSFORM)
                                            {
                                                // SETMICTRANSFORM and SETMICPOS share the same null
                                                // guard, so after DESTROY they do nothing instead of
                                                // touching a missing view.
                                                if (this.ViewComponent != null)
                                                {
                                                    // The body must be a Transform here, since the cast
                                                    // throws on any other type.
                                                    this.ViewComponent.Func_SetMicPos((Transform)notification.Body);
                                                    return;
                                                }
                                                return;
                                            }
                                            if (!(name == ChatMediator.RECORDLENGTHSHOTTIPS))
                                            {
                                                if (name == ChatMediator.CHATSERVERDISCONNECTTIPS)
                                                {
                                                    // Shows the chat server disconnect tip, looked up by
                                                    // text ID, as an auto tween alert.
                                                    this.SendNotification("deal auto tween alert", new GAAlertTweenInfo(GATextManager.Instance.GetByID("310008"), 1f, MsgType.Nomal));
                                                    return;
                                                }
                                                return;
                                            }
                                            else
                                            {
                                                // Uses the same text ID and alert form as
                                                // Func_RecordLenShort, but without its device and
                                                // permission checks.
                                                this.SendNotification("deal auto tween alert", new GAAlertTweenInfo(GATextManager.Instance.GetByID("280033"), 1f, MsgType.Nomal));
                                                return;
                                            }
                                        }
                                        else 
                                         {
                                            if (this.ViewComponent != null)
                                            {
                                                // The body must be a Vector3; the view treats it as
                                                // a world position, unlike SETMICTRANSFORM, which
                                                // reparents the button.
                                                this.ViewComponent.Func_SetMicPos((Vector3)notification.Body);
                                                return;
                                            }
                                            return;
                                        }
                                    }
                                    else 
                                    {
                                        // The body is an int that the view divides by 100 for its
                                        // fill amount, so 45 fills 0.45 of the voice sprite.
                                        this.ViewComponent.Func_Volume((int)notification.Body);
                                        return;
                                    }
                                }
                                else
                                {
                                    // Stops the proxy's updating and the view's countdown before
                                    // destroying the view, then clears the reference so later
                                    // guarded branches become no-ops.
                                    if (this.ViewComponent != null)
                                    {
                                        GAChatproxy local =
                                            GameFacade.Instance.RetrieveProxy("Chatproxy") as GAChatproxy;
                                        local.Func_StopUpdate();
                                        this.ViewComponent.Func_StopUpdate();
                                        this.ViewComponent.Func_Destroy();
                                        this.ViewComponent = null;
                                        return;
                                    }
                                    return;
                                }
                            }
                            else
                            {
                                if (this.ViewComponent != null)
                                {
                                    this.ViewComponent.Func_Hide();
                                    return;
                                }
                                return;
                            }
                        }
                        else
                        {
                            // SHOW and LOAD differ only in the flag passed to Func_Show: true
                            // here, false for LOAD.
                            this.ViewComponent.Func_Show(true);
                            return;
                        }
                    }
                    else
                    {
                        this.ViewComponent.Func_Show(false);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Maps the view's press state onto the record protocol: a press starts recording and hides
        /// any auto tween alert currently showing, and a release ends it.
        /// </summary>
        private void Func_SoundPress(bool pressed)
        {
            if (pressed)
            {
                this.SendNotification("chatrecord", RecordState.Start);
                this.SendNotification("AlertMediatorhidecurautotweenaler");
            }
            else
            {           
                this.SendNotification("chatrecord", RecordState.End);
            }
        }

        /// <summary>
        /// A drag-off release and a too-short release both report the Cancer state.
        /// </summary>
        private void Func_CancelSend()
        {
            this.SendNotification("chatrecord", RecordState.Cancer);
        }

        /// <summary>
        /// Cancels the recording, hides both the recording and cancel overlays, and then shows the
        /// too-short tip.
        /// </summary>
        private void Func_RecordLenShort()
        {
            this.SendNotification("chatrecord", RecordState.Cancer);
            this.ViewComponent.Func_SetMicRecordActive(false);
            this.ViewComponent.Func_SetCancerSendActive(false);
            // The tip is skipped when the device or permission is missing, so a failed press
            // released within a second leaves only the tip from Func_NoVoiceDevice or
            // Func_NoVoicePermission on screen.
            if (Main.instance.HasVoiceDevice() && Main.instance.HasVoicePermission())
            {
                this.SendNotification("deal auto tween alert", new GAAlertTweenInfo(GATextManager.Instance.GetByID("280033"), 1f, MsgType.Nomal));
            }
        }

        /// <summary>
        /// Fired by the view on press when Main reports no voice device; recording is not started.
        /// </summary>
        private void Func_NoVoiceDevice()
        {
            this.SendNotification("deal auto tween alert", new GAAlertTweenInfo(GATextManager.Instance.GetByID("310007"), 1f, MsgType.Nomal));
        }

        /// <summary>
        /// Fired on press when a device exists but Main reports no voice permission.
        /// </summary>
        private void Func_NoVoicePermission()
        {
            this.SendNotification("deal auto tween alert", new GAAlertTweenInfo(GATextManager.Instance.GetByID("280034"), 1f, MsgType.Nomal));
        }

        /// <summary>
        /// When the view's countdown runs out, this sends the same End state a release would; the
        /// view then skips its own End on the later release.
        /// </summary>
        private void Func_RecordTimeFinish()
        {
            this.Func_SoundPress(false);
        }
    }
}
