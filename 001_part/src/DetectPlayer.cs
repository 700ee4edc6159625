/*
 * Damages the player on trigger entry, and has helpers to shake the camera and play its sound.
 */
using System;
using UnityEngine;

[Serializable]
public class DetectPlayer : MonoBehaviour
{
	public float DamageAmount;
	
	public DetectPlayer()
	{
		DamageAmount	= 1.0f;
	}
	
	public virtual void OnTriggerEnter( Collider other )
	{
		if( other.gameObject.tag == "Player" )
		{
			PlayerControl.HitDirection	= -1;
			// The amount is sent negated, so the default 1.0 arrives as -1.
			LevelManager.player.SendMessage( "TakeDamage", -DamageAmount );
		}
	}
	
	public virtual void CameraShake()
	{
		LevelManager.NoiseNode.SendMessage( "NoiseTimed",0.5f );
	}
	
	public virtual void PlaySound()
	{
		audio.Play( );
	}
}
