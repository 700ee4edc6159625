/*
 * Draws an IMGUI bar filled to size.x times barDisplay. HealthBarUpdate subtracts one from
 * barDisplay and reloads the current scene once it reaches zero or below.
 */
using System;
using UnityEngine;

[Serializable]
public class HealthBar : MonoBehaviour
{
	public float barDisplay; //current progress
	public Vector2 pos;	
	public Vector2 size; 
	
	public GUIStyle customBarBG;
	public GUIStyle customBarFG;
	
	public HealthBar()
	{
		pos	 = new Vector2(20,40);
		size = new Vector2(60,20);
	}
	
	public void OnGUI ()
	{
		//draw the background:
		GUI.BeginGroup (new Rect (pos.x,pos.y,size.x,size.y));

		GUI.Box (new Rect(0,0,size.x,size.y), String.Empty, customBarBG);
		
		//draw the filled-in part:
		GUI.BeginGroup (new Rect (0,0,size.x * barDisplay,size.y));

		// The inner group clips this full-size box, so a barDisplay of 0.5 shows 30 of the default
		// 60 pixels.
		GUI.Box (new Rect(0,0,size.x,size.y), String.Empty, customBarFG);
		
		GUI.EndGroup ();
		
		GUI.EndGroup ();
	}
	
	
	public void HealthBarUpdate ()
	{
		barDisplay--;
		
		if (barDisplay <= 0) 
			Application.LoadLevel(Application.loadedLevel);
	}
	
	
}
