/*
 * Runs a once-per-second countdown from start down to 1 each time it is enabled. Each step sets
 * the sprite names to the current number and replays any fade and scale tweens. At the end it
 * hides the parent object and calls finish.
 */
using UnityEngine;
using System.Collections;
using System;
using PelleVex;

public class CountdownEffect : MonoBehaviour
{
	public UISprite effectsprite;
	public UISprite baiSprite;
	public int start = 10;
	public string str = "b";
	public Action finish;
	
	// Use this for initialization
	void Start ()
	{
	
	}

	void OnEnable ()
	{
		effectsprite.gameObject.SetActive (true);
		baiSprite.gameObject.SetActive (true);
		// Started by name so OnDisable can stop it by name; an interrupted countdown is not
		// resumed, and the next enable begins again from start.
		StartCoroutine ("Waitfor",start);
	}
	
	void OnDisable ()
	{
		StopCoroutine ("Waitfor");
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	IEnumerator Waitfor (int time)
	{
		for (int i = time; i > 0; i--) {
			// The timer tip sound plays only in the last five seconds.
			if (i <= 5) {
				MahjongSoundPlay.Instance.PlayGameEffectSound (MahjongSoundPlay.EffectType.TimerTip);
			}
			GetComponent<UISprite> ().spriteName = i.ToString ();
			effectsprite.spriteName = i.ToString ();
			// With str "b" and i 7, the names become "7" and "7b".
			baiSprite.spriteName = i.ToString () + str;
			TweenAlpha ta = effectsprite.GetComponent<TweenAlpha> ();
			TweenAlpha tbai = baiSprite.GetComponent<TweenAlpha> ();
			if (tbai != null) {
				tbai.ResetToBeginning ();
				tbai.enabled = true;
			}
			if (ta != null) {
				ta.ResetToBeginning ();
				ta.enabled = true;
			}
			TweenScale ts = effectsprite.GetComponent<TweenScale> ();
			if (ts != null) {
				ts.ResetToBeginning ();
				ts.enabled = true;
			}
			yield return new WaitForSeconds (1f);
		}
		transform.parent.gameObject.SetActive (false);
		if (finish != null) {
			finish ();
		}
	}
}
