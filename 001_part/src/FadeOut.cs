/*
 * Destroys the object lifetimeAmount seconds after Start; a value of 0 or less keeps it alive.
 */
using UnityEngine; using System; using Boo.Lang;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class FadeOut : MonoBehaviour {
	public float lifetimeAmount;
	
	IEnumerator Start () {
		if(lifetimeAmount > 0){
			yield return new WaitForSeconds(lifetimeAmount);
			Destroy(gameObject);
		}
	}
}
