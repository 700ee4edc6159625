/*
 * Draws the helperPurple.tif gizmo icon at this object's position in the Scene view.
 */
using System;
using UnityEngine;

[Serializable]
public class HelperPurpleIcon : MonoBehaviour
{
	public HelperPurpleIcon() {}
	
	public void OnDrawGizmos ()
	{
		Gizmos.DrawIcon (transform.position, "helperPurple.tif");
	}
}
