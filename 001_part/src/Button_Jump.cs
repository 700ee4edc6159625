/*
 * Draws a "Jump" button at pos with size on the immediate-mode GUI.
 */
using UnityEngine;
using System;

[Serializable]
public class Button_Jump : MonoBehaviour 
{
	public Vector2			pos		= new Vector2( 20, 40 );
	public Vector2			size	= new Vector2( 60, 20 );
	public GUIStyle 		customBarBG;
	
	public virtual void OnGUI()
	{
	    // RepeatButton reports true on every GUI pass while held, not only on the first press.
	    if (GUI.RepeatButton(new Rect(pos.x,pos.y,size.x,size.y), "Jump"))
		{
	    	GameObject board = GameObject.Find( "Board" );
		} 
	}
}
