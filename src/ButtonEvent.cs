/*
 * Adds press or click callbacks to a button, along with a sound, a lock on the UI camera and a
 * delayed finish callback. Get attaches the component on demand. OnEnable copies settings from
 * template tweens on the UI camera once, and clears tween listeners on every enable. A press or
 * click, depending on trigger, plays the sound, locks the camera, fires the registered callbacks
 * and starts DelayCallBack. After duration seconds that coroutine calls OnFinished, which unlocks
 * the camera, sets isComplete and fires the finish callbacks. The isEnabled setter switches the
 * collider, tweens and sprite tints together.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 按钮点击扩展
/// </summary>
public class ButtonEvent : MonoBehaviour
{
	public delegate void VoidDelegate();
	public delegate void VoidDelegateObj(GameObject go);
	
	public delegate void VoidDelegatePressFinish(GameObject go);
	/// <summary>
	/// 按钮触发类型
	/// </summary>
	public enum Trigger
	{
		/// <summary>
		/// 点击时触发
		/// </summary>
		OnClick,
		/// <summary>
		/// 按下时触发(Tween现实)
		/// </summary>
		OnPressTrue
	}
	/// <summary>
	/// Components created by Get are added here, and Clear empties the list. A component already on
	/// the object when Get is called is returned without being added.
	/// </summary>
	protected static List<ButtonEvent> buttonEvents = new List<ButtonEvent>();
	
	
	private VoidDelegateObj _clickCallBack = null;
	private VoidDelegateObj _pressCallBackObj = null;
	private VoidDelegate _pressCallBack = null;
	public delegate void BoolDelegate(GameObject go, bool state);
	private BoolDelegate _pressCallBackBool = null;
	private VoidDelegate _playTweenFinish = null;
	VoidDelegatePressFinish _playTweenFinishPress = null;
	protected UIPlayTween uiPlayTween;
	protected TweenAlpha tweenAlpha;
	protected TweenScale tweenScale;
	private BoxCollider boxCollider;
	/// <summary>
	/// Tints set by the isEnabled setter: opaque white when enabled, and white at alpha 38 of 255
	/// (about 15%) when disabled, unless DisableColor replaces that value.
	/// </summary>
	private Color32 normalColor = new Color32(255, 255, 255, 255);
	private Color32 disableColor = new Color32(255, 255, 255, 38);

	protected UISprite[] childSprites = null;
	protected TweenColor childTweenColor = null;
	/// <summary>
	/// Set to false by a handled press or click and back to true in OnFinished; read through
	/// isComplete.
	/// </summary>
	private bool complete = true;
	
	
	/// <summary>
	/// Seconds DelayCallBack waits before calling OnFinished; OnStart may replace it with template
	/// tween durations.
	/// </summary>
	private float duration = 0.22f;
	
    /// <summary>
    /// 按钮携带的参数
    /// </summary>
    public object parameter = null;
    /// <summary>
    /// 按钮触发类型
    /// </summary>
    protected Trigger trigger = Trigger.OnPressTrue;
	/// <summary>
	/// Makes the template setup in OnStart run on the first enable only, while Init runs on every
	/// enable.
	/// </summary>
	bool isStart = false;//组件是否初始化过(初始化一次)
	
	/// <summary>
	/// When true, every handled press or click plays the button sound.
	/// </summary>
	bool isPressTruePlaySound = true;
	public bool IsPressTruePlaySound 
	{
		get { return isPressTruePlaySound; }
		set { isPressTruePlaySound =value;}
	}
	

	/// <summary>
	/// Trigger
	/// </summary>
	public Trigger PressTrigger
	{
		// Decides which of OnClick and OnPress handles input; the default is OnPressTrue.
		set
		{
			this.trigger=value;
		}
	}
	
	/// <summary>
	/// The paired setters replace two slots at once and the single setters replace one. A later
	/// call overwrites an earlier callback rather than chaining to it.
	/// </summary>
	public void SetCallBack(VoidDelegate pressCallBack, VoidDelegate finishCallBack)
	{
		_pressCallBack = pressCallBack;
		_playTweenFinish = finishCallBack;
	}
	
	public void SetCallBackfinishWithObj(VoidDelegateObj pressCallBack, VoidDelegatePressFinish finishpressCallBack)
	{
		_pressCallBackObj = pressCallBack;
		_playTweenFinishPress = finishpressCallBack;
	}
	
	public void SetClickCallBackObj(VoidDelegateObj callBack)
	{
		_clickCallBack = callBack;
	}
	
	public void SetPressCallBackObj(VoidDelegateObj callBack)
	{
		_pressCallBackObj = callBack;
	}
	
	public void SetPressCallBack(VoidDelegate callBack)
	{
		_pressCallBack = callBack;
	}

	public void SetPressCallBackBool(BoolDelegate pressCallBack)
	{
		_pressCallBackBool = pressCallBack;
	}
	
	public void SetPlayTweenFinishCallBack(VoidDelegate callBack)
	{
		_playTweenFinish = callBack;
	}

	public void SetPlayTweenFinishCallBackWithObj(VoidDelegatePressFinish finishpressCallBack)
	{
		_playTweenFinishPress = finishpressCallBack;
	}
    /// <summary>
    /// Copies duration and animation curve from template tweens on the UI camera onto this button's
    /// tweens, and sets the ranges and the style. The alpha template's duration replaces the 0.22
    /// default, and the scale template's replaces it only if longer. For example, alpha 0.2 and
    /// scale 0.3 give 0.3. With no tweens present the default stays.
    /// </summary>
    protected void OnStart()
	{
        TweenAlpha ta = this.GetTweenAlpha;
        if (ta != null)
        {
            TweenAlpha taTemplate = PelleVex.GAGameCamera.InstanceVar.UICameraVar.GetComponent<TweenAlpha>();
            ta.from = 1f;
            ta.to = 0.3f;
            ta.duration = taTemplate.duration;
            ta.style = UITweener.Style.Once;
            ta.tweenGroup = 0;
            ta.animationCurve = taTemplate.animationCurve;
            duration = taTemplate.duration;
        }
        TweenScale ts = this.GetTweenScale;
        if (ts != null)
        {
            TweenScale tsTemplate = PelleVex.GAGameCamera.InstanceVar.UICameraVar.GetComponent<TweenScale>();
            ts.from = new Vector3(0.5f, 0.5f, 0.5f);
            ts.to = Vector3.one;
            ts.style = UITweener.Style.Once;
            ts.duration = tsTemplate.duration;
            ts.tweenGroup = 0;
            ts.animationCurve = tsTemplate.animationCurve;
            if (tsTemplate.duration > duration)
            {
                duration = tsTemplate.duration;
            }
        }
        TweenColor tc = this.ChildTweenColor;
        if (tc != null)
        {
            TweenColor tcTemplate = PelleVex.GAGameCamera.InstanceVar.UICameraVar.GetComponent<TweenColor>();
            // A looping tint from grey (202) to white in tween group 1, separate from the group-0
            // press tweens. It starts disabled until isEnabled or ToggleHuXiEffect turns it on.
            tc.from = new Color32(202, 202, 202, 255);
            tc.to = Color.white;
            tc.style = UITweener.Style.Loop;
            tc.duration = tcTemplate.duration;
            tc.tweenGroup = 1;
            tc.animationCurve = tcTemplate.animationCurve;
            tc.enabled = false;
        }

        UIPlayTween pt = this.GetPlayTween;
        if (pt != null)
        {
            // The play tween fires on press by default; the OnClick trigger switches it below.
            pt.trigger = AnimationOrTween.Trigger.OnPressTrue;
        }
        if (trigger == Trigger.OnClick)
        {
            pt.trigger = AnimationOrTween.Trigger.OnClick;
        }
	}

    /// <summary>
    /// OnStart must run before Init on the first enable so the tweens are set up before their
    /// listeners are cleared.
    /// </summary>
    void OnEnable()
    {
        if (!isStart)
        {
            isStart = true;
            OnStart();
        }
        Init();
	}
	
	/// <summary>
	/// Unlocks the UI camera and stops any pending DelayCallBack, so a button disabled mid-press
	/// does not leave the camera locked or call OnFinished later. In that case complete stays false
	/// and the finish callbacks do not run.
	/// </summary>
	void OnDisable()
	{
		try
		{
			EnableClick(true);
			StopCoroutine("DelayCallBack");
		}
		catch
		{
		}
	}
	
	/// <summary>
	/// Clears the onFinished listeners so none from an earlier activation fire again, and restores
	/// the alpha of any UIPanel on the object to 1.
	/// </summary>
	void Init()
	{
       
	
	    if (this.GetTweenAlpha != null)
	    {
	        this.GetTweenAlpha.enabled = false;
	    }
		
		if (this.GetTweenAlpha != null)
		{
            this.GetTweenAlpha.onFinished.Clear();
		}

		if (this.GetTweenScale != null)
		{
			this.GetTweenScale.onFinished.Clear();
		}

		if (this.GetPlayTween != null)
		{
			this.GetPlayTween.onFinished.Clear();
		}

		
		UIPanel uiPanel = GetComponent<UIPanel>();
		if (uiPanel != null)
		{
			uiPanel.alpha = 1;
		}
		
	}
	
	public static void ResetEffect()
	{
	}
	/// <summary>
	/// Empties the registry and unlocks the UI camera, even if a button's finish delay is still
	/// pending.
	/// </summary>
	public static void Clear()
	{
		buttonEvents.Clear();
		PelleVex.GAGameCamera.InstanceVar.Func_UnLockUICamera();
	}
	
    public Color32 DisableColor
    {
        set
        {
            disableColor = value;
        }
    }

	

	/// <summary>
	/// False between a handled press or click and the matching OnFinished.
	/// </summary>
	public bool isComplete
	{
		get { return complete; }
	}
	/// <summary>
	/// 按钮是否可以启动
	/// </summary>
	public bool isEnabled
	{
		// True only when the object is active itself and has an enabled BoxCollider; with no
		// collider it reads false.
		get
		{
			if (gameObject.activeSelf)
			{
                if (this.GetBoxCollider != null)
                {
                    return this.GetBoxCollider.enabled; 
                }
                else
                {
                    return false;
                }
			}
			else return false;
		}
        // Does nothing on an inactive object. Enabling restarts the colour loop, tints the sprites
        // normalColor and enables the collider. Disabling stops the tweens, applies disableColor
        // and disables the collider, so NGUI stops sending events to this object.
        set
        {
            if (!gameObject.activeSelf)
            {
                return;
            }
            if (this.GetTweenAlpha != null)
            {
                this.GetTweenAlpha.enabled = value;
            }
            if (this.ChildTweenColor != null)
            {
                this.ChildTweenColor.enabled = value;
                if (value)
                {
                    // Resetting the factor to 0 before PlayForward restarts the loop from its grey
                    // starting colour.
                    this.ChildTweenColor.tweenFactor = 0;
                    this.ChildTweenColor.PlayForward();
                }
            }
            if (ChildSprites != null)
            {
                foreach (UISprite sprite in ChildSprites)
                {
                    if (value)
                    {
                        sprite.color = normalColor;

                    }
                    else
                    {
                        sprite.color = disableColor;
                    }
                }
            }
            UISprite us = gameObject.GetComponent<UISprite>();
            if (us != null)
            {
                if (value)
                {
                    us.color = normalColor;
                }
                else
                {
                    us.color = disableColor;
                }
            }
          
            if (this.GetBoxCollider != null)
            {
               
                this.GetBoxCollider.enabled = value; 
            }
        }
	}

    protected virtual TweenAlpha GetTweenAlpha
    {
        get
        {
            if (tweenAlpha == null)
            {
                tweenAlpha = GetComponent<TweenAlpha>();
            }
            
			if (tweenAlpha != null) {

				Destroy (tweenAlpha);
				tweenAlpha = null;
			}
            return tweenAlpha;
		}
	}

    protected virtual TweenScale GetTweenScale
    {
        get
        {
            if (tweenScale == null)
            {
                tweenScale = GetComponent<TweenScale>();
            }
            return tweenScale;
        }
	}

    protected virtual UIPlayTween GetPlayTween
    {
        get
        {
            if (uiPlayTween == null)
            {
                uiPlayTween = GetComponent<UIPlayTween>();
            }

            return uiPlayTween;
        }
    }

    public BoxCollider GetBoxCollider
    {
        get
        {
            if (boxCollider == null)
            {
                boxCollider = GetComponent<BoxCollider>();
            }
            return boxCollider;
        }
    }

    /// <summary>
    /// Gathers the UISprites on direct children only, not on deeper descendants, and builds the
    /// array once. Children added later are not picked up.
    /// </summary>
    protected virtual UISprite[] ChildSprites
    {
        get
        {
            if (childSprites == null)
            {
                List<UISprite> list = new List<UISprite>();
                for (int i = 0; i < this.gameObject.transform.childCount; i++)
                {
                    Transform childTransform = this.gameObject.transform.GetChild(i);

                    UISprite s = childTransform.GetComponent<UISprite>();
                    if (s != null)
                    {
                        list.Add(s);
                    }
                }
                childSprites = list.ToArray();
            }
            return childSprites;
        }
    }

    public virtual TweenColor ChildTweenColor
    {
        get 
        {
            if (childTweenColor == null)
            {
                for (int i = 0; i < this.gameObject.transform.childCount; i++)
                {
                    Transform childTransform = this.gameObject.transform.GetChild(i);

                    UISprite s = childTransform.GetComponent<UISprite>();
                    if (s != null)
                    {
						s.color = Color.white;
                        if (childTweenColor == null)
                        {
                            childTweenColor = childTransform.GetComponent<TweenColor>();
                        }

						if (childTweenColor!= null)
						{
							Destroy(childTweenColor);
							childTweenColor= null;
						}
                    }
                }
            }
            return childTweenColor;
		}
    }
    /// <summary>
    /// Turns the child colour loop on or off without changing the collider or the tints.
    /// </summary>
    public void ToggleHuXiEffect(bool state)
    {
        TweenColor tc = this.ChildTweenColor;
        if (tc != null)
        {
            tc.enabled = state;
        }
    }
	
	/// <summary>
	/// A lock taken by a press or click is released by OnFinished, OnDisable or Clear.
	/// </summary>
	private void EnableClick(bool state)
	{
        if (state)
        {
            PelleVex.GAGameCamera.InstanceVar.Func_UnLockUICamera();
        }
        else
        {
            PelleVex.GAGameCamera.InstanceVar.Func_LockUICamera();
        }
	}
	
	/// <summary>
	/// Handled only while this component is enabled and the trigger is OnClick. The steps run in
	/// order: sound, finish timer, camera lock, then the click callback.
	/// </summary>
	void OnClick()
	{
		if (this.enabled)
		{
			if (this.trigger != Trigger.OnClick)
			{
				return;
			}
			
		if (isPressTruePlaySound) {
				PelleVex.GAAudioClipManager.Instance.PlaySoundStart(uint.Parse("049000000"), false);
			}
			
            // Started by name so that OnDisable can stop it with StopCoroutine(string).
            StartCoroutine("DelayCallBack");
            EnableClick(false);

            if (_clickCallBack != null)
            {
                _clickCallBack(gameObject);
            }


        	complete = false;
		}
	}

	/// <summary>
	/// The bool callback receives both press and release before the trigger check, even when the
	/// trigger is OnClick. The rest runs only on press-down with the OnPressTrue trigger.
	/// </summary>
	void OnPress(bool isPressed)
	{
		if (this.enabled)
		{
            if (_pressCallBackBool != null)
            {
                _pressCallBackBool(gameObject, isPressed);
            }
			if (this.trigger != Trigger.OnPressTrue)
			{
				return;
			}
			else if((this.trigger == Trigger.OnPressTrue) && (!isPressed))
            {
                return;
            }
			
			if (isPressTruePlaySound) {
				PelleVex.GAAudioClipManager.Instance.PlaySoundStart(uint.Parse("049000000"), false);
			}
			
            
			StartCoroutine("DelayCallBack");
            // When a bool callback is set the camera is not locked here, but OnFinished still
            // unlocks it after duration.
            if (_pressCallBackBool == null)
            {
                EnableClick(false);
            }
			if (_pressCallBack != null)
			{
				_pressCallBack();
			}

			if (_pressCallBackObj != null)
			{
				_pressCallBackObj(gameObject);
			}
			
			complete = false;
		}
		else
		{
		}
	}
	
	/// <summary>
	/// Marks the button complete and unlocks the camera. It then runs the plain finish callback and
	/// the GameObject finish callback, in that order.
	/// </summary>
	void OnFinished() 
	{
		complete = true;

        EnableClick(true);
		if (_playTweenFinish != null)
		{
			_playTweenFinish();
		}
		else
		{
		}
		if (_playTweenFinishPress != null)
		{
			_playTweenFinishPress(gameObject);
		}
		else
		{
		}
	}
	
	/// <summary>
	/// A second press before the first finishes starts another coroutine, and each one calls
	/// OnFinished.
	/// </summary>
	IEnumerator DelayCallBack()
	{
        yield return new WaitForSeconds(duration);
        OnFinished();
	}
	
	/// <summary>
	/// Get
	/// </summary>
	/// <param name="go"></param>
	/// <returns></returns>
	public static ButtonEvent Get(GameObject go)
	{
		// Returns the existing component, or adds one; only added components go into buttonEvents.
		ButtonEvent ucm = go.GetComponent<ButtonEvent>();
		
		if (ucm == null)
		{
			ucm = go.AddComponent<ButtonEvent>();
			buttonEvents.Add(ucm);
		}
		return ucm;
	}
}
