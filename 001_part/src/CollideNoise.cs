/*
 * Plays this object's sound when a player projectile hits, at most once per half second.
 */
using UnityEngine;
using System;

[Serializable]
public class CollideNoise : MonoBehaviour 
{
	private float nextFire;
	
	public virtual void OnCollisionEnter( Collision collision ) 
	{	
		if( collision.gameObject.CompareTag( "PlayerProjectile" ) )
		{
			if( Time.time <= nextFire ){ return; }
			nextFire	= Time.time + 0.5f;
			
			audio.Play( );
		}
	}
}
