/*
 * Turns this object every frame to look at the main camera's transform, which is cached at Start.
 */
using UnityEngine; using System; using Boo.Lang;

[System.Serializable]
public class FaceCamera : MonoBehaviour {
	private Transform target;
	
	void Start () {
		target = Camera.main.transform;
	}

	void Update () {
		transform.LookAt(target);
	}
}
