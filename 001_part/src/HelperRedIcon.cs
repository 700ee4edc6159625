/*
 * Draws the helperRed gizmo icon at this object's position in the Scene view.
 */
using System;
using UnityEngine;

[Serializable]
public class HelperRedIcon : MonoBehaviour
{
	public HelperRedIcon() {}
	
	public void OnDrawGizmos ()
	{
		Gizmos.DrawIcon (transform.position, "helperRed");
	}
}
