/*
 * Draws a full-screen texture while the static Active flag is set; Start clears it.
 */
using UnityEngine;
using System;

[Serializable]
public class BlackOverlay : MonoBehaviour
{
	public Texture2D OverlayTexture;
	/// <summary>
	/// Shared by all instances.
	/// </summary>
	[NonSerialized]	public static bool	Active;
	
	public virtual void Start( )
	{
		Active	= false;
	}
	
	public virtual void OnGUI( )
	{
		if( Active )
		{
			GUI.DrawTexture( new Rect( 0, 0, Screen.width, Screen.height ), OverlayTexture );
		}
	}
}
