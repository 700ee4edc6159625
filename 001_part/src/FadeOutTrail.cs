/*
 * Destroys the object once no camera renders it.
 */
using UnityEngine; using System; using Boo.Lang;

[System.Serializable]
public class FadeOutTrail : MonoBehaviour {
	
	void OnBecameInvisible() {
		Destroy(gameObject);
	}
}
