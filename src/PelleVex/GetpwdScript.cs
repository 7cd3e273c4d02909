/*
 * Each call to StartWaitForMinute runs one coroutine. It disables the view's btn_confirm button,
 * writes the seconds left on its label and raises _waitVar. StopWaitForMinute ends the countdown,
 * whether it is called early or when the count runs out, then re-enables the button and lowers
 * _waitVar. SetParam has to supply the view first.
 */
using System.Collections;
using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// On the get-password screen: after a code was sent, the resend button waits (the view's
    /// _waitVar is set) and counts the seconds down on its label, then can be pressed again.
    /// </summary>
    public class GetpwdScript : MonoBehaviour
    {
        /// <summary>
        /// Set by SetParam. Wait reads it without a null check, so SetParam must be called before
        /// StartWaitForMinute.
        /// </summary>
        private GAGetPasswordView _viewVar;
        /// <summary>
        /// The running countdown, or null when none runs. A new start or a stop uses it to end the
        /// old countdown.
        /// </summary>
        private Coroutine _waitRoutine;

        public void SetParam(GAGetPasswordView view)
        {
            _viewVar = view;
        }

        public void StartWaitForMinute(int minutes)
        {
            StopWaitForMinute();
            // Stopping first keeps only one countdown running. For example, minutes 2 gives 120
            // seconds, and the label counts from 120s down to 1s.
            _waitRoutine = StartCoroutine(Wait(minutes * 60));
        }

        public void StopWaitForMinute()
        {
            if (_waitRoutine != null)
            {
                StopCoroutine(_waitRoutine);
                _waitRoutine = null;
            }
            // The empty text leaves the label's last value in place, so only the button is
            // re-enabled.
            SetResend(true, string.Empty);
            if (_viewVar != null)
            {
                _viewVar._waitVar = false;
            }
        }

        private IEnumerator Wait(int seconds)
        {
            _viewVar._waitVar = true;
            for (int left = seconds; left > 0; left--)
            {
                SetResend(false, left + "s");
                yield return new WaitForSeconds(1f);
            }
            // The handle is cleared before the stop, so StopWaitForMinute does not call
            // StopCoroutine on this routine while it is still running its last step.
            _waitRoutine = null;
            StopWaitForMinute();
        }

        private void SetResend(bool enabled, string text)
        {
            if (_viewVar == null || _viewVar._pConfirmVar == null)
            {
                return;
            }
            Transform btn = _viewVar._pConfirmVar.Find("btn_confirm");
            if (btn == null)
            {
                return;
            }
            // Turning the collider off is what keeps the NGUI button from taking clicks while the
            // count runs.
            Collider collider = btn.GetComponent<Collider>();
            if (collider != null)
            {
                collider.enabled = enabled;
            }
            UILabel label = btn.GetComponentInChildren<UILabel>();
            if (label != null && !string.IsNullOrEmpty(text))
            {
                label.text = text;
            }
        }
    }
}
