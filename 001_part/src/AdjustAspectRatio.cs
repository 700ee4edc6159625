/*
 * Widens the x scale at start to suit the screen aspect.
 */
using UnityEngine;
using System;

[Serializable]
public class AdjustAspectRatio : MonoBehaviour 
{
	public virtual void Start () 
	{
		// A 16:9 screen gives about 1.17; a 3:2 screen gives exactly 1.
		float	scale	= 1.0f + ( (float)Screen.width / (float)Screen.height - 1.5f ) * 0.6f;
			
		Vector3	newScale	= transform.localScale;
				newScale.x	= scale;
		
		transform.localScale	= newScale;
	}
}
