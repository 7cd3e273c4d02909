/*
 * Runs a countdown in real time from the last start or enable. Each frame it passes the whole
 * seconds left to the callbacks and shrinks the sprite's fill from 1. When the time runs out it
 * calls callBack and hides root. SetTime sets the remaining and total seconds; its one-argument
 * form also restarts the clock.
 */
using System;

using UnityEngine;

/// <summary>
/// 控制倒计时
/// </summary>
[RequireComponent(typeof(UISprite))]
public class AutoControlProgress : MonoBehaviour
{
    private int _seat;

    public float            time;
    /// <summary>
    /// 回调
    /// </summary>
    public System.Action callBack;

    public System.Action<int> refreshCallBack;

    public System.Action<int,int> refreshOtherCallBack;
    public GameObject root;
    float _allTime;
    UISprite us;

    void Start()
    {
        us = gameObject.GetComponent<UISprite>();

        if (us != null)
        {
            us.fillAmount = 1;
        }
        startTime = Time.realtimeSinceStartup;
    }
    float startTime;
    float currCount;
	// Update is called once per frame
	void Update ()
    {
        // Seconds left: with time 10 and _allTime 20, four seconds after startTime currCount is 6
        // and the fill is 0.3.
        currCount =time - Time.realtimeSinceStartup + startTime;
        if (currCount >= 0)
        {
            float amount = currCount / _allTime;
            if (amount < 0)
            {
                amount = 0;
            }
            if (refreshCallBack != null)//自己
            {
                // Convert.ToInt32 rounds halves to even, so 2.5 seconds reports 2.
                refreshCallBack(Convert.ToInt32(currCount));
            }
            if (refreshOtherCallBack != null)//别人
            {
                refreshOtherCallBack(Seat, Convert.ToInt32(currCount));
            }
            if (us != null)
            {
                us.fillAmount = amount;
            }
        }
        else
        {
            if (callBack !=null)
            {
                callBack();
            }
            root.gameObject.SetActive(false);
        }
    }

    public void SetTime(int currtime,int alltime)
    {
        time = currtime;
        _allTime = alltime;
    }

    public void SetTime(int currtime)
    {
        startTime = Time.realtimeSinceStartup;
        SetTime(currtime, currtime);
    }

    public int UseTime
    {
        get { 
            // With 6.3 seconds left this gives 5.
            return Mathf.RoundToInt(currCount-1); }
    }

    public int Seat
    {
        get
        {
            return this._seat;
        }

        set
        {
            this._seat = value;
        }
    }

    void OnEnable()
    {
        startTime = Time.realtimeSinceStartup;
        us = gameObject.GetComponent<UISprite>();
        if (us != null)
        {
            us.fillAmount = 1;
        }
    }
}
