/*
 * Counts projectile hits on a weak spot, spawning a splash and telling the root object to take
 * damage, and reports BossDead once hit points run out.
 */
using UnityEngine;
using System;

[Serializable]
public class AlienVulnerable : MonoBehaviour 
{
	/// <summary>
	/// Set to 4 in the constructor, so the fourth projectile hit reports the boss dead.
	/// </summary>
	private int HitPoints;
	private int hitCounter;
	private bool isHit;
	public Transform HitSplash;
	public GameObject RootObject;
	public Transform EyeStart;
	
	public AlienVulnerable( )
	{
		HitPoints = 4;
	}
	
	
	public virtual void OnCollisionEnter( Collision collision )
	{
		if( collision.gameObject.tag == "PlayerProjectile" )
		{
			HitPoints	-= 1;
			if( HitPoints <= 0 )
			{
				RootObject.SendMessage( "BossDead" );
				// Destroy takes effect at the end of the frame, so the flash and TakeDamage below
				// still run on the killing hit.
				Destroy( gameObject );
			}
			
			EnemyHitFlash( );
			RootObject.SendMessage( "TakeDamage" );
		}
	}
	
	
	public virtual void UpdateHit( )
	{
		hitCounter	+= 1;
		// Runs 0 to 1 and back every 0.2 seconds, blinking white to grey; black tints are left
		// alone.
		float	time	= Mathf.PingPong( Time.time, 0.1f ) / 0.1f;
		
		if( renderer.material.color != Color.black )
			renderer.material.color	= Color.Lerp( Color.white, Color.grey, time );
		
		if( hitCounter > 50 )
		{
			hitCounter	= 0;
			isHit		= false;
			
			if( renderer.material.color != Color.black )
				renderer.material.color	= Color.white;
		}
	}
	
	
	public virtual void EnemyHitFlash( )
	{
		var VulnerableAnimation	= (Transform)	Instantiate( HitSplash, transform.position, transform.rotation );
			// The splash is pushed 25 units along z, parented here and removed after 2 seconds.
			var newZ	= VulnerableAnimation.transform.position.z + 25;
			Vector3 newPosition	= VulnerableAnimation.transform.position;
				newPosition.z	= newZ;
			VulnerableAnimation.transform.position	= newPosition;
			VulnerableAnimation.parent	= transform;
		
		Destroy( VulnerableAnimation.gameObject, 2 );
	}
}
