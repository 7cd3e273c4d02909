using UnityEngine;
using System.Collections;

public class DelayHideTip : MonoBehaviour
{
	public float delaytime;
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
		// Each enable hides the object again after delaytime; disabling it sooner drops the
		// pending hide.
		StartCoroutine (DelayHide (delaytime));
	}
	
	IEnumerator DelayHide (float time)
	{
		yield return new WaitForSeconds (time);
		this.gameObject.SetActive (false);
	}
}
