using System;
using UnityEngine;

namespace CalneLor
{
    /// <summary>
    /// Rolls a label's number from cur - offset to cur over time seconds, then calls finish;
    /// sStart is shown before the number.
    /// </summary>
    public class RollNumber : MonoBehaviour
    {
        public float time = 1f;
        public int cur;
        public int offset;
        public Action finish;

        private UILabel _label;
        /// <summary>Text shown before the number (a sign).</summary>
        public string sStart = string.Empty;
        private float _elapsed;
        private bool _playing;

        /// <summary>Shows the start value; plain drops sStart.</summary>
        public void Init(bool plain = false)
        {
            _label = GetComponent<UILabel>();
            if (plain)
            {
                sStart = string.Empty;
            }
            _elapsed = 0f;
            _playing = false;
            Show(cur - offset);
        }

        public void Play()
        {
            if (_label == null)
            {
                Init();
            }
            _elapsed = 0f;
            _playing = true;
            if (time <= 0f)
            {
                End();
            }
        }

        private void Update()
        {
            if (!_playing)
            {
                return;
            }
            _elapsed += Time.deltaTime;
            if (_elapsed >= time)
            {
                End();
                return;
            }
            float t = _elapsed / time;
            Show(cur - offset + (int)(offset * t));
        }

        private void End()
        {
            _playing = false;
            Show(cur);
            if (finish != null)
            {
                Action done = finish;
                done();
            }
        }

        private void Show(int value)
        {
            if (_label != null)
            {
                _label.text = sStart + value;
            }
        }
    }
}
