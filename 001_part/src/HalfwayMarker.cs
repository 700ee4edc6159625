/*
 * On its first trigger entry, removes the ScrollUVs scroller, fixes the texture to one tile, sets
 * PlayerControl.Halfway and plays its sound and animation. SetStartPosition copies StartPoint's
 * position into a static.
 */
using System;
using UnityEngine;

[Serializable]
public class HalfwayMarker : MonoBehaviour
{
	public GameObject[] UI_Gears;
	public GameObject[] Level_Gears;
	public Transform StartPoint;
	public static Vector3 StartPointPosition;
	private bool Active;
	
	public HalfwayMarker()
	{
		Active = true;
	}
	
	public void SetStartPosition ()
	{
		StartPointPosition = StartPoint.position;
	}
	
	public void OnTriggerEnter ()
	{
		if (Active)
		{
			Destroy(GetComponent(typeof(ScrollUVs)));

			var mat = renderer.material;
			
			mat.SetTextureScale ("_MainTex", new Vector2(1, 1));
			mat.SetTextureOffset ("_MainTex", new Vector2(0, 0.9f));
			
			PlayerControl.Halfway = true;
			
			audio.Play();
			animation.Play();
			
			Active = false;
		}
	}
}
