/*
 * Pops a bubble in by fading alpha to 1 and scaling from half to full size over 0.3 seconds. Play
 * does the same and then schedules Hide after 3 seconds. Hide reverses both tweens and destroys
 * the object once the scale tween finishes.
 */
using UnityEngine;

public class BubbleTip : MonoBehaviour {
	
	private TweenScale tweenScale;
	private EventDelegate eventDelegate;
	
	void Start () {
	
	}
	
	public void Show()
	{
		TweenAlpha.Begin(gameObject,0.3f,1f);
		tweenScale = TweenScale.Begin(gameObject,0.3f,Vector3.one);
		tweenScale.from = new Vector3(0.5f,0.5f,0.5f);
	}
	
	public void Play()
	{
		TweenAlpha.Begin(gameObject,0.3f,1f);
		tweenScale = TweenScale.Begin(gameObject,0.3f,Vector3.one);
		tweenScale.from = new Vector3(0.5f,0.5f,0.5f);
		Invoke("Hide",3f);
	}
	
	public void Hide()
	{
		TweenAlpha.Begin(gameObject,0.3f,0);
		tweenScale = TweenScale.Begin(gameObject,0.3f,new Vector3(0.5f,0.5f,0.5f));
		eventDelegate = new EventDelegate();
		eventDelegate.methodName = "HideComplete";
		eventDelegate.target = this;
		tweenScale.onFinished.Add(eventDelegate);	
	}
	
	private void HideComplete()
	{
		Destroy(gameObject);
	}
	
	
	
}
