/*
 * Runs the Rotate component only while this object is visible to a camera.
 */
using UnityEngine;

public class TurnOnInViewRotate : MonoBehaviour
{
	public void OnBecameVisible (){
		(this.GetComponent(typeof(Rotate)) as Rotate).enabled = true;
	}

	public void OnBecameInvisible (){
		(this.GetComponent(typeof(Rotate)) as Rotate).enabled = false;
	}
}
