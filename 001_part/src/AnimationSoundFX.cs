/*
 * Forwards an animation's sound event index to the controller object's PlaySound.
 */
using UnityEngine;
using System;

[Serializable]
public class AnimationSoundFX : MonoBehaviour 
{
	public GameObject CotrollerObject;

	public virtual void PlaySound (int index) 
	{		
		CotrollerObject.gameObject.SendMessage( "PlaySound" , index );
	}
}
