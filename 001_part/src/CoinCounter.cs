/*
 * Shows the coin total each frame, playing a squash animation whenever it changed.
 */
using UnityEngine;
using System;

[Serializable]
public class CoinCounter : MonoBehaviour 
{
	public SpriteText Display;
	private int count;
	
	public virtual void Update( )
	{
		// The shown text must parse as an integer.
		count	= int.Parse( Display.Text );
		
		if (count != PlayerControl.TotalCoins)
		{
			this.animation.Play("SquashHit_Unit1");
		}
	
		Display.Text = ""+PlayerControl.TotalCoins;
		
	}
}
