/*
 * Lazily created single instance that marks the last played card by showing the "tip" child of
 * that card's transform. Only the tip child named after the seat's integer value is activated, and
 * moving to a new card first hides the previous tip. Func_HideEffect hides the current tip, and
 * Func_UpdateEffectPosition copies position and rotation from the last marked card onto the tip.
 */
using System;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;
using RenvoVio.GameHall;
using RenvoVio.BaseCom;
using PelleVex;

namespace CalneLor
{
    public class GALastCardEffectManager
    {
        private Transform _tip;
        private Transform _last;
        private static GALastCardEffectManager _instance;
        public static GALastCardEffectManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GALastCardEffectManager();
                }
                return _instance;
            }
        }

        public void Func_Init() 
        {
            // Drops the reference without hiding the tip, so an earlier tip stays as it is.
            _tip = null;
        }

        public void Func_LastTipEffect(GAPlayerSite site,Transform t) 
        {
            // Hides the previous card's tip before switching to the new one.
            if (this._tip != null)
            {
                this._tip.gameObject.SetActive(false);
            }
            // If t has no "tip" child, _tip becomes null and _last keeps the previous card.
            this._tip = t.Find("tip");
            if (this._tip != null)
            {
                this._last = t;
                // E.g. a site whose integer value is 2 activates child "2" and deactivates every
                // other child.
                string name = ((int)site).ToString();
                foreach (Transform tt in this._tip)
                {
                    if (tt.name.Equals(name))
                    {
                        tt.gameObject.SetActive(true);
                    }
                    else 
                    {
                        tt.gameObject.SetActive(false);
                    }
                }
                this._tip.gameObject.SetActive(true);
            }
        }

        public void Func_HideEffect() 
        {
            if (this._tip != null) 
            {
                this._tip.gameObject.SetActive(false);
            }
        }

        private void Func_UpdateEffectPosition() 
        {
            if (this._tip != null&&this._tip.gameObject.activeInHierarchy) 
            {
                this._tip.position = this._last.position;
                this._tip.rotation = this._last.rotation;
            }
        }
    }
}
