using System.Collections;
using UnityEngine;

namespace RentaVelBar
{
    /// <summary>
    /// Turns a seat's head to look at another seat and back. Init gives the seat and, for each
    /// seat it may look at, the turn in degrees (its own seat's entry is 0).
    /// </summary>
    public class HeadAnimation : MonoBehaviour
    {
        public float lookTime = 1f;

        private int _site;
        private GameObject _head;
        private float[] _angles;
        private Vector3 _rest;
        private Coroutine _running;

        public void Init(int site, GameObject head, float[] angles)
        {
            _site = site;
            _head = head;
            _angles = angles;
            _rest = head.transform.localEulerAngles;
        }

        /// <summary>Looks at the target seat for lookTime seconds.</summary>
        public void Play(int target)
        {
            if (_head == null || _angles == null || target < 0 || target >= _angles.Length || target == _site)
            {
                return;
            }
            if (_running != null)
            {
                StopCoroutine(_running);
            }
            _running = StartCoroutine(Look(_angles[target]));
        }

        private IEnumerator Look(float angle)
        {
            _head.transform.localEulerAngles = new Vector3(_rest.x, _rest.y + angle, _rest.z);
            yield return new WaitForSeconds(lookTime);
            _head.transform.localEulerAngles = _rest;
            _running = null;
        }
    }
}
