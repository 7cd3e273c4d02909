/*
 * Declares share-photo and exchange events for subscribers, plus two write-only flags whose
 * setters only store the value in private fields.
 */
using PelleVex;
using System;
using UnityEngine;
using UnityEngine.UI;
using XLua;

namespace PelleVex
{
    public partial class GAMallView : GAViewBase
    {
        public event GAMallView.ShareSavePhotoBtn sharesavephotoVar;

        public event Action beantocard;

        public event Action beantodiamond;

        public event GAMallView.SelectPXToDouEvent selectexpxtodou;

        /// <summary>
        /// Uses the same delegate type as selectexpxtodou, so handlers for either event take the
        /// same arguments.
        /// </summary>
        public event GAMallView.SelectPXToDouEvent selectexpxtodiamond;

        private bool _bsendingDataVar;

        private bool _slideroutVar;

        /// <summary>
        /// Write-only: callers can set this flag but cannot read it back.
        /// </summary>
        public bool sliderout
        {
            set
            {
                _slideroutVar = value;
            }
        }
        /// <summary>
        /// Write-only like sliderout; it stores the value in _bsendingDataVar.
        /// </summary>
        public bool sendingData
        {
            set
            {
                _bsendingDataVar = value;
            }
        }
    }
}
