/*
 * Runs ScrollUVs only while some camera renders this object, and switches it off when the object
 * is unseen.
 */
using UnityEngine;

public class TurnOnInView : MonoBehaviour
{
	public void OnBecameVisible (){
		(this.GetComponent(typeof(ScrollUVs)) as ScrollUVs).enabled = true;
	}

	public void OnBecameInvisible (){
		(this.GetComponent(typeof(ScrollUVs)) as ScrollUVs).enabled = false;
	}
}
