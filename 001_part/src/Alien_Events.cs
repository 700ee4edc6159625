/*
 * Relays an animation's MakeNoise event to the root object.
 */
using UnityEngine;
using System;

[Serializable]
public class Alien_Events : MonoBehaviour 
{
	public GameObject RootObject;
	
	public virtual void MakeNoise( )
	{
		RootObject.SendMessage( "MakeNoise" );
	}
}
