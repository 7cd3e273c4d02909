/*
 * Cycles a UISprite on the same object through a list of sprite names each frame and then leaves
 * it on a result name. InitRoll must run first, since it fetches the sprite and sets the rolling
 * flag that Update checks. Without play, or with a null or empty list, the result is shown at once
 * and Update does nothing.
 */
using UnityEngine;

namespace CalneLor
{
    /// <summary>
    /// A sprite that rolls through a list of sprite names, one cycle a cycleTime, for rollTime
    /// seconds, and then stops on the result.
    /// </summary>
    public class SpriteRollEffect : MonoBehaviour
    {
        public float rollTime = 1f;
        public float cycleTime = 1f;
        public int offset;

        private UISprite _sprite;
        private string[] _sprites;
        private string _result;
        private float _elapsed;
        private bool _rolling;

        public void InitRoll(string[] sprites, bool play, string result)
        {
            _sprite = GetComponent<UISprite>();
            _sprites = sprites;
            _result = result;
            _elapsed = 0f;
            _rolling = play && sprites != null && sprites.Length > 0;
            if (!_rolling)
            {
                SetSprite(result);
            }
        }

        private void Update()
        {
            if (!_rolling)
            {
                return;
            }
            _elapsed += Time.deltaTime;
            if (_elapsed >= rollTime)
            {
                _rolling = false;
                SetSprite(_result);
                return;
            }
            float step = cycleTime / _sprites.Length;
            // Each name shows for cycleTime divided by the list length, and the list wraps. For
            // example, cycleTime 1 with 4 names gives a step of 0.25, so at elapsed 0.6 the index
            // is 2. A cycleTime of zero or less pins the index to 0.
            int index = step > 0f ? (int)(_elapsed / step) % _sprites.Length : 0;
            SetSprite(_sprites[index]);
        }

        private void SetSprite(string name)
        {
            // A null name leaves the sprite as it was.
            if (_sprite != null && name != null)
            {
                _sprite.spriteName = name;
            }
        }
    }
}
