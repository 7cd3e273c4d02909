/*
 * Drives a clock-shaped progress display. Awake finds the mask, hand, circle and effect children
 * by path, and Appear and Disappear play the root animations. SetProgressValue maps a 0–1 progress
 * onto the mask fill and the hand angles. Once progress comes within one step of 1, the masks are
 * hidden and the hands keep turning by the last step size. They turn either every frame in Update
 * or at a fixed interval through InvokeRepeating when Appear(frequency) was used. Reset restores
 * the starting pose and the counters.
 */
using UnityEngine;
using System.Collections;

public class ClockUIController : MonoBehaviour {

    //-------------------都是子物体-------------------
    private GameObject Masker, MaskLeft, MaskRight; // 钟表的遮罩类，用来完成钟表自动转和半透明效果
    private GameObject HourHand, MinuteHand;        // 钟表指针
    private GameObject ClockCircle;                 // 时钟圆圈
    private GameObject EffectIn;

    private float stepValue;                           // 前进fillAmount的步进值
    private float lastValue;                        // 最近一次记录的fillAmount值
    private float curValue;                         // 当前记录的fillAmount值
    /// <summary>
    /// Set by the Appear overloads. True selects InvokeRepeating every frequency seconds; false
    /// selects rotation every frame in Update.
    /// </summary>
    private bool isNeedFrequency;                   // 是否需要指定外部接受值的频率
    private int timeOfRecieveValue = 0;			    // 收到值的次数
    private float frequency=5f;                         // 指定外部接受值的频率
    private bool isManualState = true;              // 判断当前是需要手动控制还是需要自动补齐时钟表

    private bool isRotatingInUpdate = false;         // Update里判断是否需要转动时钟表
    private float rotateValue = 0f;                 // 假想的时间经过百分比 -> 相当于fillAmount

    /// <summary>
    /// Transform.Find returns null for a missing path, so reading .gameObject throws; the child
    /// paths must match the hierarchy exactly.
    /// </summary>
    void Awake()
    {

        Masker = gameObject.transform.Find("maskerPanel/masker").gameObject;
        MaskLeft = gameObject.transform.Find("maskerPanel/maskLeft").gameObject;
        MaskRight = gameObject.transform.Find("maskerPanel/maskRight").gameObject;

        HourHand = gameObject.transform.Find("hourHand").gameObject;
        MinuteHand = gameObject.transform.Find("minuteHand").gameObject;

        ClockCircle = gameObject.transform.Find("clockCircle").gameObject;
        EffectIn = gameObject.transform.Find("in_effect").gameObject;
    }

    public void Appear()
    {
        
        isNeedFrequency = false;
        gameObject.GetComponent<Animation>().Play("clockRootAppear");
    }

    public void Appear(float frequency)
    {
        isNeedFrequency = true;
        this.frequency = frequency;
        gameObject.GetComponent<Animation>().Play("clockRootAppear");
    }

    /// <summary>
    /// The manual branch applies progress directly. At 0.25, fillAmount is 0.25, the right mask z
    /// is 89, the hour hand is at -91 degrees and the minute hand at -1440, which is four turns
    /// because it moves 16 times as fast. Any exception is swallowed by the catch.
    /// </summary>
    public void SetProgressValue(float progressValue)
    {
		try {

			if (timeOfRecieveValue < 2) {

				EffectIn.GetComponent<ParticleSystem>().Clear();

				timeOfRecieveValue++;
				getStepValue (progressValue);
			}
        
			if (isManualState) {
				getStepValue (progressValue);

				Masker.GetComponent<UITexture> ().fillAmount = progressValue;
				MaskRight.transform.eulerAngles = new Vector3 (0, -180, 360 * progressValue - 1);
				HourHand.transform.eulerAngles = new Vector3 (0, 0, -360 * (progressValue) - 1);
				MinuteHand.transform.eulerAngles = new Vector3 (0, 0, -360 * (progressValue) * 16);
            
				// Switches to automatic mode once progress is within one step of 1, fills the mask
				// completely and hides both half masks.
				if (progressValue >= 1f - stepValue) {
					MaskRight.GetComponent<UITexture> ().enabled = false;
					MaskLeft.GetComponent<UITexture> ().enabled = false;
					Masker.GetComponent<UITexture> ().fillAmount = 1;
					isManualState = false;
				}
			}
			else
			{
				// In automatic mode, isNeedFrequency chooses between the timed repeat and turning
				// every frame.
				if (isNeedFrequency)
				{
					InvokeRepeating ("stillRotate", 0.001f, frequency);
				}
				else
				{
					isRotatingInUpdate = true;
				}
			}

		} catch {
		}
    }

    /// <summary>
    /// The step is the difference from the previous value: calls with 0.4 and then 0.5 give 0.1,
    /// which stillRotate adds on each tick.
    /// </summary>
    private void getStepValue(float progressValue)
    {
		
        curValue = progressValue;
        stepValue = curValue - lastValue;
        lastValue = curValue;
    }

    /// <summary>
    /// Advances the assumed progress by one step and sets both hands with the same formulas as the
    /// manual branch. rotateValue keeps growing, and Euler angles accept any size.
    /// </summary>
    private void stillRotate()
    {
        rotateValue += stepValue;
        HourHand.transform.eulerAngles = new Vector3(0, 0, -360 * rotateValue - 1);
        MinuteHand.transform.eulerAngles = new Vector3(0, 0, -360 * rotateValue * 16);
    }

    void Update()
    {
        if(isRotatingInUpdate)
        {
            stillRotate();
        }
    }

    /// <summary>
    /// An inactive object is skipped because a coroutine cannot be started on it. Deactivation
    /// waits for the length of the disappear animation.
    /// </summary>
    public void Disappear()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        gameObject.GetComponent<Animation>().Play("clockRootDisappear");
        StartCoroutine(setFalseAfterSeconds(GetComponent<Animation>()["clockRootDisappear"].length));
    }

    /// <summary>
    /// After the wait, stops the repeating rotation if one was used and clears the particles before
    /// deactivating the object.
    /// </summary>
    private IEnumerator setFalseAfterSeconds(float sec)
    {
        yield return new WaitForSeconds(sec);

		try {
			
        	if (isNeedFrequency)
        	{
            	CancelInvoke("stillRotate");
        	}

			EffectIn.GetComponent<ParticleSystem>().Clear();
			gameObject.SetActive (false);

		} catch
		{
		}
    }

    /// <summary>
    /// Restores the masks, hands, counters and green circle, and stops whichever rotation mode was
    /// running. Unity also calls a method named Reset in the editor, where Awake has not filled the
    /// fields, and the catch absorbs the resulting errors.
    /// </summary>
    public void Reset()
    {
		try {


			EffectIn.GetComponent<ParticleSystem>().Clear();

			MaskRight.GetComponent<UITexture>().enabled = true;
			MaskLeft.GetComponent<UITexture>().enabled = true;

			Masker.GetComponent<UITexture>().fillAmount = 0.005f;

			MaskRight.transform.eulerAngles = new Vector3(0, -180, 0);
			MaskLeft.transform.eulerAngles = new Vector3(0, 0, -1.5f);
			HourHand.transform.eulerAngles = new Vector3(0,0,0);
			MinuteHand.transform.eulerAngles = new Vector3(0,0,0);

        //开始为绿色
			ClockCircle.GetComponent<UITexture>().color = new Color(0, 1, 0, 1);

			timeOfRecieveValue = 0;
			stepValue = 0;
			lastValue = 0;
			curValue = 0;
			rotateValue = 0f;
			isManualState = true;
			if (isNeedFrequency)
			{
				CancelInvoke("stillRotate");
			}
			else
			{
				isRotatingInUpdate = false;
			}

		} catch {
		}

    }

}
