/*
 * When enabled, hides target and shows this object's own UISprite if there is one. After delaytime
 * seconds it hides that sprite and sets target active or inactive by isActive.
 */
using UnityEngine;
using System.Collections;

public class DelayActive : MonoBehaviour
{
	public float delaytime;
	public bool isActive;
	public GameObject target;//等待激活的物体
	
	void OnEnable ()
	{
		target.SetActive (false);
		if (gameObject.GetComponent<UISprite> () != null) {
			gameObject.GetComponent<UISprite> ().enabled = true;
		}
		StartCoroutine (WaitForActive ());
	}
	
	IEnumerator WaitForActive ()
	{
		yield return new WaitForSeconds (delaytime);
		if (gameObject.GetComponent<UISprite> () != null) {
			gameObject.GetComponent<UISprite> ().enabled = false;
		}
		target.SetActive (isActive);
	}
}
