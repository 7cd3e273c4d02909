/*
 * Shows a counting number in target when enabled, stepping the value by per every per seconds,
 * then writes finish and calls the two optional callbacks.
 */
using UnityEngine;
using System.Collections;
using System;

/*
 * 数字效果，每秒进行插值处理
 * 
 */
public class CountLabel : MonoBehaviour
{
	public float length;
	public float per;
	public bool increase;
	public string start = string.Empty;
	public string end = string.Empty;
	public string finish = string.Empty;
	public UILabel target;
	//数值效果完成回调
	public Action aFinish;
	public Action<GameObject> aoFinish;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void OnEnable ()
	{
		if (target != null) {
			target.gameObject.SetActive (true);
			StartCoroutine (WaitForCount ());
		}
		
	}

	IEnumerator WaitForCount ()
	{
		string num = string.Empty;
		if (increase) {
			// Counts up from 0 while below length: with length 3 and per 1 it shows start+"0"+end,
			// then "1", then "2", one second each, then finish. Counting down gives 3, 2, 1
			// instead. per must be above zero for either loop to end.
			for (float i = 0; i < length; i = i + per) {
				num = start + i.ToString () + end;
				
				target.text = num;
				yield return new WaitForSeconds (per);
			}
			target.text = finish;
		} else {
			for (float i = length; i > 0; i = i - per) {
				num = start + i.ToString () + end;
				
				target.text = num;
				yield return new WaitForSeconds (per);
			}
			target.text = finish;
		}
		if (aFinish != null) {
			aFinish ();
		}
		if(aoFinish != null)
		{
			// aoFinish receives the label's parent object, so target must have a parent.
			aoFinish(target.transform.parent.gameObject);
		}
	}
}
