/*
 * Connects the GPS alert view to PureMVC notifications. Func_Init builds the GPSView from its UI
 * asset, subscribes to its load and warning-button events and starts loading it hidden.
 * HandleNotification then maps each notification name to a view call. While the base class reports
 * waiting, notifications are queued instead, and LOAD also triggers Func_Init. Site and player
 * updates are gated on the GPS proxy's Check flag, and warning-button presses are routed back into
 * the view by seat.
 */
using PureMVC.Interfaces;
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

namespace PelleVex
{  
    [GAHotfix]
    public class GPSMediator : GAMediatorBase
    {
        public const string NAME = "GPSMediator";
        /// <summary>
        /// Notification names handled by this mediator; each of these and OFF_ALL_LIGHT appears in
        /// ListNotificationInterests.
        /// </summary>
        public const string LOAD = "GPSMediatorload";
        public const string SHOW = "GPSMediatorshow";
        public const string HIDE = "GPSMediatorhide";
        public const string DESTROY = "GPSMediatordestroy";
        public const string SET_PARNET = "GPSMediatorset_parnet";
        public const string SET_SITE_DOWN = "GPSMediatorset_site_down";
        public const string FLUSH_PLAYER = "GPSMediatorFlushPlayer";
        public const string CHECK_CONFIG = "GPSMediatorcheck_config";



        public const string OFF_ALL_LIGHT = "GPSMediatoroff_all_light";
        private static Dictionary<string, int> light_followSeat;

        public GPSMediator() : base(NAME)
        {
        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        public override void Func_Init()
        {
            ViewComponent = new GPSView(GAAssetsManager.Instance.GetUIAsset(GAUILib.GPSAlert));
            ViewComponent.loadFinish += Func_LoadFinish;
            ViewComponent.pressBtnWarningVar += PressBtnWarning;
            // Func_Show(false) starts the load but keeps the view hidden once it is built.
            ViewComponent.Func_Show(false);
            base.Func_Init();
        }

        public override void OnRemove()
        {
            // Unsubscribing here stops the view's events from calling into a removed mediator.
            ViewComponent.loadFinish -= Func_LoadFinish;
            ViewComponent.pressBtnWarningVar -= PressBtnWarning;
            base.OnRemove();
        }

        public GPSView ViewComponent
        {
            get { return (GPSView)this.m_viewComponent; }
            set { this.m_viewComponent = value; }
        }

        public override IList<string> ListNotificationInterests()
        {
            IList<string> list = new List<string>
                {
                    LOAD,
                    SHOW,
                    HIDE,
                    DESTROY,
                    SET_PARNET,
                    SET_SITE_DOWN,
                    CHECK_CONFIG,
                    FLUSH_PLAYER,
                    OFF_ALL_LIGHT
                };
            return list;
        }

        public override void HandleNotification(INotification notification)
        {
            // While waiting, every notification is enqueued; LOAD first creates the view, and is
            // then enqueued itself after Func_Init runs.
            if (waiting)
            {
                if (notification.Name.Equals(LOAD))
                {
                    this.Func_Init();
                }
                this.Func_Enqueue (notification);
                return;
            }
            switch (notification.Name)
            {
                case LOAD:
                    ViewComponent.Func_Show(false);
                    break;
                case SHOW:
                    ViewComponent.Func_Show(true);
                    break;
                case HIDE:
                    if (ViewComponent != null)
                        ViewComponent.Func_Hide();
                    break;
                case DESTROY:
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_Destroy();
                        // Clearing the reference makes the null-guarded cases below ignore later
                        // notifications until a new view is set.
                        ViewComponent = null;
                    }
                    break;
                case SET_PARNET:
                    if (ViewComponent != null)
                    {
                        UnityEngine.GameObject par = (UnityEngine.GameObject)notification.Body;
                        // The notification's Type string carries the position and scale, which are
                        // passed to SetParnet along with the parent object from Body.
                        string alertPosScale = notification.Type;
                        ViewComponent.SetParnet(par, alertPosScale);
                    }
                    break;
                case SET_SITE_DOWN:
                    if (ViewComponent != null)
                    {
                        GPS_proxy proxy = Facade.RetrieveProxy("GPS_proxy") as GPS_proxy;
                        // The Check gate applies only when the proxy is registered; with no proxy,
                        // the update goes through.
                        if (proxy != null)
                        {
                            if (!proxy.Check)
                                return;
                        }
                        int site = (int)notification.Body;
                        string s = notification.Type;
                        // A Type of "1" means load; any other value, null included, gives false.
                        bool load = s == "1" ? true : false;
                        ViewComponent.ActiveSite(site, load);
                    }
                    break;
                case FLUSH_PLAYER:
                    if (ViewComponent != null)
                    {
                        GPS_proxy proxy = Facade.RetrieveProxy("GPS_proxy") as GPS_proxy;
                        if (proxy != null)
                        {
                            if (!proxy.Check)
                                return;
                        }
                        // Body holds the player data string, and a Type of "1" opens it, as with
                        // SET_SITE_DOWN.
                        string data = (string)notification.Body;
                        string f = notification.Type;
                        bool open = f == "1" ? true : false;
                        ViewComponent.FlushPlayer(data, open);
                    }
                    break;
                case CHECK_CONFIG:
                    if (ViewComponent != null)
                    {
                        GPS_proxy proxy = Facade.RetrieveProxy("GPS_proxy") as GPS_proxy;
                        // Data is initialised only while the proxy reports GetLoad as false, so
                        // repeated checks do not reload it.
                        if (!proxy.GetLoad)
                        {
                            proxy.InitData();
                        }
                    }
                    break;
                case OFF_ALL_LIGHT:
                    if (ViewComponent != null)
                    {
                        ViewComponent.OffUI();
                    }
                    break;
                default:
                    break;
            }
        }

        private void PressBtnWarning(GameObject go, bool press)
        {
            if (ViewComponent != null)
            {
                string bt = go.name;
                // The seat number comes from the name of the button's parent; for example, a
                // parent named "3" gives seat 3, and a non-numeric name makes Convert.ToInt32
                // throw.
                int seat = Convert.ToInt32(go.transform.parent.gameObject.name);
                if (press)
                {
                    // On press, the yellow light passes true and the red light false as the third
                    // SetWarningPart argument; other button names are ignored.
                    switch (bt)
                    {
                        case "Effect_light_yellow":
                            ViewComponent.SetWarningPart(go, seat, true,true);
                            break;
                        case "Effect_light_red":
                            ViewComponent.SetWarningPart(go, seat, false,true);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // On release, every button, whatever its name, hides that seat's part and
                    // closes its warning.
                    ViewComponent.HidePart(seat);
                    ViewComponent.SetWarningClose(go, seat);
                }
            }
        }
    }
}
