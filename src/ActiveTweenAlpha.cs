/*
 * Fades this object's alpha between the inspector values whenever it is enabled, reusing or adding
 * a TweenAlpha; on disable it removes that tween and resets the texture colour to opaque white.
 */
using UnityEngine;

public class ActiveTweenAlpha :MonoBehaviour {
    public UITweener.Style style;

    [Range(0,1)]
    public float from = 1;
    [Range(0, 1)]
    public float to = 1;

	// Use this for initialization
	void Start () {
		
	}

    void OnEnable() {
        TweenAlpha tween = GetComponent<TweenAlpha>();
        if (tween == null) {
            tween = gameObject.AddComponent<TweenAlpha>();
        }
        tween.from = from;
        tween.to = to;
        tween.style = style;
        tween.Play();
    }

    void OnDisable() {
        TweenAlpha tween = GetComponent<TweenAlpha>();
        if(tween != null)
        {
            tween.enabled = false;
            // Destroying the tween makes the next enable add a fresh one.
            Destroy(tween);
        }
        UITexture a = GetComponent<UITexture>();
        a.color = Color.white;
    }

    // Update is called once per frame
    void Update () {
		
	}
}
