/*
 * Draws the overlay texture across the whole screen on every GUI pass.
 */
using UnityEngine;
using System;

[Serializable]
public class BlackOverlayInGame : MonoBehaviour
{
	public Texture2D OverlayTexture;
	
	public virtual void OnGUI()
	{
		GUI.DrawTexture( new Rect( 0,0,Screen.width,Screen.height ),OverlayTexture);
	}
}
