/*
 * Wraps the "gameloading" child object and plays a two-stage effect: a legacy Animation first,
 * then an Animator, sequenced by a coroutine. playFinish fires when the first stage hands over to
 * the second, and effectFinish fires after a further pause. A Play request that arrives before the
 * view is ready is remembered and replayed by Func_InitView.
 */
using System;
using System.Collections;
using System.Diagnostics;
using UnityEngine;
using PelleVex;
using Debug = UnityEngine.Debug;
namespace CalneLor
{
    public class GAGameLoadingView
    {
        public Action playFinish;
        public Action effectFinish;
        private Animation first;
        private Animator second;
        /// <summary>
        /// Set when Func_Play is called without a view; Func_InitView clears it and plays then.
        /// </summary>
        private bool needPlay = false;
        private GameObject _view;

        public GAGameLoadingView(Transform root)
        {
            _view = root.Find("gameloading").gameObject;
            // Starts hidden until Func_ShowUI.
            _view.SetActive(false);
        }

        public void Func_InitView()
        {
            first = _view.transform.Find("men/men_effect").GetComponent<Animation>();
			// Both components start disabled so nothing animates until Func_Play.
			first.enabled=false;
            second = _view.transform.Find("men/men_effect_1").GetComponent<Animator>();
			second.enabled=false;
            if (needPlay)
            {
                needPlay = false;
                Func_Play();
            }
        }

        public void Func_ShowUI()
        {
            if (_view != null)
            {
                _view.SetActive(true);
            }
        }
        public void Func_Play()
        {
            if (_view == null)
            {
                needPlay = true;
                return;
            }

            first.gameObject.SetActive(true);
            // This class is not a MonoBehaviour, so the coroutine is run on Main.instance.
            Main.instance.StartCoroutine(Func_WaitFor());
        }

        IEnumerator Func_WaitFor()
        {
            first.gameObject.SetActive(true);
            first.enabled = true;
            first.Play();
            // Timeline: 0.66s first stage, switch and playFinish, 0.083s second stage, then 0.5s
            // before effectFinish, about 1.24s in all.
            yield return new WaitForSeconds(0.66f);
            // playFinish is still raised if the view is gone, so its listener is not left waiting.
            if (_view == null || first == null)
            {
                if (playFinish != null)
                    playFinish();
                yield break;
            }
		    first.enabled=false;
            second.gameObject.SetActive(true);
			second.enabled=true;
            second.Play(0);
            first.gameObject.SetActive(false);
            if (playFinish != null)
                playFinish();
            yield return new WaitForSeconds(0.083f);
            // Once past playFinish, a missing view ends the sequence without raising effectFinish.
            if (_view == null || second == null)
                yield break;
			second.enabled=false;
            second.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.5f);
            if (effectFinish != null)
                effectFinish();
        }

        public void Func_Hide()
        {
            if (_view != null)
            {
                _view.SetActive(false);
            }
        }
    }
}
