/*
 * Turns notifications into bubble objects placed under the parent transform a GABubbleMessage
 * carries. Every show first calls Func_Init, which loads the two templates from Resources on first
 * use. A tip bubble gets a BubbleTip component and is played, while disconnection tips are kept by
 * seat so they can be removed one seat at a time or all together. DESTROY removes the tips and
 * drops the templates, so the next show loads them again.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// Speech bubbles at the table's seats: a tip bubble that shows a text and goes away by
    /// itself, and a disconnection tip that stays at a seat until that seat is back.
    /// </summary>
    public class GABubbleMediator : GAMediatorBase
    {
        public new const string NAME = "BubbleMediator";
        public const string LOAD = NAME + "load";
        public const string SHOW = NAME + "show";
        public const string DESTROY = NAME + "destroy";
        public const string SHOWTIP = NAME + "showtip";
        public const string SHOW_DISCONNECTION_TIP = NAME + "show disconnection tip";
        public const string HIDE_DISCONNECTION_TIP = NAME + "hide disconnection tip";

        private GameObject _bubbleVar;
        private GameObject _disconnectionVar;
        /// <summary>
        /// Maps a seat to its live disconnection object, with at most one per seat.
        /// </summary>
        private readonly Dictionary<int, GameObject> _disconnectionTipsVar = new Dictionary<int, GameObject>();

        public GABubbleMediator() : base(NAME)
        {
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string> { LOAD, SHOW, DESTROY, SHOWTIP, SHOW_DISCONNECTION_TIP, HIDE_DISCONNECTION_TIP };
        }

        public override void HandleNotification(INotification notification)
        {
            switch (notification.Name)
            {
                case LOAD:
                case SHOW:
                    Func_Init();
                    break;
                case SHOWTIP:
                    Func_Init();
                    ShowTip(notification.Body as GABubbleMessage);
                    break;
                case SHOW_DISCONNECTION_TIP:
                    Func_Init();
                    ShowDisconnection(notification.Body as GABubbleMessage);
                    break;
                case HIDE_DISCONNECTION_TIP:
                    // A null body hides every seat's tip; otherwise the body is converted to a
                    // seat number, so a boxed 2 and the string "2" both work.
                    if (notification.Body == null)
                    {
                        HideAllDisconnection();
                    }
                    else
                    {
                        HideDisconnection(System.Convert.ToInt32(notification.Body));
                    }
                    break;
                case DESTROY:
                    HideAllDisconnection();
                    _bubbleVar = null;
                    _disconnectionVar = null;
                    break;
            }
        }

        /// <summary>The bubble templates come with the game; they are ready at once.</summary>
        public override void Func_Init()
        {
            // Both templates load together, but only _bubbleVar is checked. Func_LoadFinish runs
            // on every call, loaded or not.
            if (_bubbleVar == null)
            {
                _bubbleVar = Resources.Load<GameObject>("bubble/Res_bubbl_e");
                _disconnectionVar = Resources.Load<GameObject>("bubble/Res_disconnectio_n");
            }
            Func_LoadFinish();
        }

        private GameObject Create(GameObject template, GABubbleMessage msg)
        {
            GameObject go = Object.Instantiate(template);
            go.transform.parent = msg.ParentVar;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            // The seat number is appended to the template name, giving one name per seat.
            go.name = template.name + msg.SiteVar;
            // Only the first UILabel found among the children receives the message text.
            UILabel label = go.GetComponentInChildren<UILabel>();
            if (label != null)
            {
                label.text = msg.MsgVar;
            }
            return go;
        }

        private void ShowTip(GABubbleMessage msg)
        {
            if (msg == null || msg.ParentVar == null)
            {
                return;
            }
            GameObject go = Create(_bubbleVar, msg);
            BubbleTip tip = go.GetComponent<BubbleTip>();
            if (tip == null)
            {
                // The template may lack a BubbleTip, so one is added before Play is called.
                tip = go.AddComponent<BubbleTip>();
            }
            tip.Play();
        }

        private void ShowDisconnection(GABubbleMessage msg)
        {
            if (msg == null || msg.ParentVar == null)
            {
                return;
            }
            // Removing the seat's old tip first keeps one per seat, so showing seat 3 twice
            // replaces rather than stacks.
            HideDisconnection(msg.SiteVar);
            GameObject go = Create(_disconnectionVar, msg);
            _disconnectionTipsVar[msg.SiteVar] = go;
        }

        private void HideDisconnection(int site)
        {
            GameObject go;
            if (_disconnectionTipsVar.TryGetValue(site, out go))
            {
                _disconnectionTipsVar.Remove(site);
                // The entry leaves the map either way; the check skips objects that Unity has
                // already destroyed elsewhere.
                if (go != null)
                {
                    Object.Destroy(go);
                }
            }
        }

        private void HideAllDisconnection()
        {
            // The keys are copied because HideDisconnection removes entries, and changing the
            // dictionary while enumerating its own Keys would throw.
            foreach (int site in new List<int>(_disconnectionTipsVar.Keys))
            {
                HideDisconnection(site);
            }
        }
    }
}
