/*
 * Draws an "R" repeat button at the configured position and size.
 */
using UnityEngine;
using System;

[Serializable]
public class Button_Right : MonoBehaviour 
{
	public 	Vector2		pos		= new Vector2( 20, 40 );
	public 	Vector2		size	= new Vector2( 60, 20 );
	public 	GUIStyle 	customBarBG;
	private bool 		gamePaused;
	
	public virtual void OnGUI()
	{
	    // True on every GUI pass while held, not only on the first press.
	    if (GUI.RepeatButton(new Rect(pos.x,pos.y,size.x,size.y), "R"))
		{
	    	GameObject board = GameObject.Find( "Board" );
		} 
	}
}
