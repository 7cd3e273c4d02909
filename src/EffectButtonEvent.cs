/*
 * Press-effect button built on ButtonEvent and attached to a target object. It reuses or adds a
 * UIPlayTween and a TweenScale there, and removes any TweenAlpha and TweenColor it finds. The
 * static SetButtonCallBack overloads find or add the component, set the trigger and the press
 * sound, and choose whether the target also serves as the huxi object. They then register the
 * finish callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectButtonEvent : ButtonEvent
{
	private GameObject _target;
	private GameObject _huxi;
	public void SetTarget (GameObject target)
	{
		this._target = target;
		OnStart ();
	}
	public void SetTarget(GameObject target, Trigger triggerEvent)
	{
		this._target = target;
		this.trigger = triggerEvent;
		OnStart ();
	}
	
	public void SetTarget(GameObject target, GameObject huxi)
	{
		this._target = target;
		this._huxi = huxi;
		OnStart ();
	}

	public void SetTarget(GameObject target,GameObject huxi,Trigger triggerEvent)
	{
		this._target = target;
		this._huxi = huxi;
		this.trigger = triggerEvent;
		OnStart ();
	}
	
	protected override UISprite[] ChildSprites {
		get {
			// Built once, from the direct children of _target that carry a UISprite; grandchildren
			// are not searched, and children added later are not picked up.
			if (childSprites == null) {
				List<UISprite> temp = new List<UISprite> ();
				for (int i = 0; i < _target.transform.childCount; i++) {
					Transform child = _target.transform.GetChild (i);
					UISprite sp = child.GetComponent<UISprite> ();
					if (sp != null) {
						temp.Add (sp);
					}
				}
				childSprites = temp.ToArray ();
			}
			return childSprites;
		}
	}
	
	protected override UIPlayTween GetPlayTween {
		get {
			if (uiPlayTween == null) {
				if (_target == null) {
					return uiPlayTween;
				}
				uiPlayTween = _target.GetComponent<UIPlayTween> ();
				
				// A tween added here plays on press, resets on each play and drives _target in
				// group 0.
				if (uiPlayTween == null) {
					uiPlayTween = _target.AddComponent<UIPlayTween> ();
					uiPlayTween.trigger = AnimationOrTween.Trigger.OnPressTrue;
					uiPlayTween.resetOnPlay = true;
					uiPlayTween.tweenTarget = _target;
					uiPlayTween.tweenGroup = 0;
				}
			}
			return uiPlayTween;
		}
	}
	
	public override TweenColor ChildTweenColor {
		get {
			// Strips TweenColor from _huxi and from each child of this object that has a UISprite,
			// setting those sprites back to white. When the field was null on entry, it is null
			// again at the end, so the getter then returns null.
			if (_huxi != null && childTweenColor == null) {
				childTweenColor = _huxi.GetComponent<TweenColor> ();
				if (childTweenColor != null) {
					Destroy (childTweenColor);
					childTweenColor = null;
				}
			}
			
			for (int i = 0; i < gameObject.transform.childCount; i++) {
				Transform child = gameObject.transform.GetChild (i);
				UISprite sp = child.GetComponent<UISprite> ();
				if (sp != null) {
					if (childTweenColor == null) {
						childTweenColor = child.GetComponent<TweenColor> ();
					}
					if (childTweenColor != null) {
						sp.color = Color.white;
						Destroy (childTweenColor);
						childTweenColor = null;
					}
				}
			}
			
			return childTweenColor;
		}
	}
	
	protected override TweenAlpha GetTweenAlpha {
		get {
			if (tweenAlpha == null) {
				if (_target == null) {
					return tweenAlpha;
				}
				tweenAlpha = _target.GetComponent<TweenAlpha> ();
				// Any TweenAlpha on the target is destroyed rather than used, so after a fresh
				// lookup this returns null.
				if (tweenAlpha != null) {
					
					Destroy (tweenAlpha);
					tweenAlpha = null;
				}
			}
			return tweenAlpha;
		}
	}
	
	
	protected override TweenScale GetTweenScale {
		get {
			if (tweenScale == null) {
				if (_target == null) {
					return tweenScale;
				}
				tweenScale = _target.GetComponent<TweenScale> ();
				if (tweenScale == null) {
					tweenScale = _target.AddComponent<TweenScale> ();
				}
				// The scale tween is kept disabled so it does not run on its own.
				tweenScale.enabled = false;
			}
			return tweenScale;
		}
	}
	
	public static EffectButtonEvent Get (GameObject go)
	{
		EffectButtonEvent ret = go.GetComponent <EffectButtonEvent> ();
		
		// Only a newly added component is registered in buttonEvents, so repeated calls add no
		// duplicates.
		if (ret == null) {
			ret = go.AddComponent <EffectButtonEvent> ();
			buttonEvents.Add (ret);
		}
		return ret;
	}

	public static EffectButtonEvent SetButtonCallBack (GameObject target,bool isHuXi ,VoidDelegatePressFinish callBack,bool isPlayPressSound = false)
	{
		EffectButtonEvent ret = Get (target);
		ret.IsPressTruePlaySound = isPlayPressSound;
		if(isHuXi)
		{
			// With isHuXi, the target doubles as the huxi object, so its own TweenColor is
			// stripped too.
			ret.SetTarget(target, target);
		}
		else{
			ret.SetTarget(target);
		}
		ret.SetPlayTweenFinishCallBackWithObj (callBack);
		return ret;
	}
	public static EffectButtonEvent SetButtonCallBack (GameObject target,bool isHuXi ,VoidDelegatePressFinish callBack,Trigger triggerEvent,bool isPlayPressSound = false)
	{
		EffectButtonEvent ret = Get (target);
		ret.trigger = triggerEvent;
		ret.IsPressTruePlaySound = isPlayPressSound;
		if(isHuXi)
		{
			ret.SetTarget(target, target);
		}
		else{
			ret.SetTarget(target);
		}
		ret.SetPlayTweenFinishCallBackWithObj (callBack);
		return ret;
	}
}
