/*
 * A singleton error box drawn through MenuBase's GUI hooks: Warning stores a message, marks it
 * visible and pauses scaled time, and while it is visible each GUI pass draws the message with
 * CLOSE and COPY buttons beneath it. CLOSE hides the box and resumes time, and COPY sends the
 * message to the clipboard.
 */
using UnityEngine;

namespace PelleVex
{
    public class Error : MenuBase
    {
        public Error()
        {
            _ErrorMsg = "i found a error,but i don't why";
            _bShow = false;
        }

        public static Error instance
        {
            get
            {
                if (_singleton == null)
                {
                    _singleton = new Error();
                }
                return _singleton;
            }
        }
        protected static Error _singleton;
        protected GUIStyle _ErrorLabelStyle;
        protected string _ErrorMsg;
        protected bool _bShow;
        protected GUIStyle _buttonStyle;

        public void Init()
        {

        }

        /// <summary>
        /// Reads GUI.skin, so it must run inside a GUI callback; because it does not call the base,
        /// it stays attached to preGUIEvent and rebuilds both styles on every pass.
        /// </summary>
        protected override void SetStyle()
        {
            _ErrorLabelStyle = new GUIStyle(GUI.skin.box);
            _ErrorLabelStyle.fontSize = 14;
            _ErrorLabelStyle.normal.textColor = ColorRGB(255, 255, 255);
            _ErrorLabelStyle.wordWrap = true;
            _ErrorLabelStyle.alignment = TextAnchor.UpperLeft;



            _buttonStyle = new GUIStyle(GUI.skin.button);
        }

        public void Warning(string sErrorMsg)
        {
            _ErrorMsg = sErrorMsg;
            _bShow = true;
            // Stays at 0 until CLOSE sets it back to 1.
            Time.timeScale = 0;
        }

        protected override void Refresh()
        {
            if (_bShow)
            {
                GUI.Label(new Rect(256,192, 512, 384), _ErrorMsg, _ErrorLabelStyle);
            }

            ButtonEvent();
        }

        protected void ButtonEvent()
        {
            if (!_bShow)
            {
                return;
            }
            // Returning after CLOSE means COPY is not drawn or tested in that same pass.
            if (GUI.Button(new Rect(665.6f, 576, 102.4f, 38.4f), "CLOSE", _buttonStyle))
            {
                _bShow = false;
                Time.timeScale = 1;
                return;
            }

            if (GUI.Button(new Rect(563.2f, 576, 102.4f, 38.4f), "COPY", _buttonStyle))
            {
                TextEditor clipbord = new TextEditor();
                clipbord.content = new GUIContent(_ErrorMsg);
                clipbord.SelectAll();
                clipbord.Copy();
                return;
            }
        }
    }
}
