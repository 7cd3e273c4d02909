/*
 * When enabled, sets the BoxCollider to startActive, pauses the TweenColor and dims the UISprite
 * to half alpha. After delaytime seconds it flips the collider to the opposite state, resumes the
 * tween and restores full alpha.
 */
using UnityEngine;
using System.Collections;

public class BoxColliderDelayActive : MonoBehaviour {
	
	public float delaytime;
	public bool startActive = false;
	public TweenColor ta;
	public UISprite us;
	
	void OnEnable () {
		BoxCollider _bc = gameObject.GetComponent<BoxCollider>();
		if (_bc != null) {
			
			_bc.enabled = startActive;	
		}
		
		// The coroutine yields before it reads ta and us, so both are assigned below before it
		// resumes.
		StartCoroutine (WaitForActive ());
		
		ta =GetComponent<TweenColor>();
		us =GetComponent<UISprite>();
		if (ta != null) {
		
			ta.enabled = false;
		}
		
		if (us != null) {
		
			us.alpha = 0.5f;
		}
		
	}
	
	IEnumerator WaitForActive()
	{
		yield return new WaitForSeconds(delaytime);
		
		BoxCollider bc = gameObject.GetComponent<BoxCollider>();
		if (bc != null) {
			
			bc.enabled = !startActive;	
		}
		
		if (ta != null) {
		
			ta.enabled = true;
		}
		
		if (us != null) {
		
			us.alpha = 1;
		}

	}
}
