using UnityEngine;
using System;

/// <summary>
/// Block that fires projectiles when hit by the player or a player projectile, then rearms after
/// 0.3s.
/// </summary>
[Serializable]
public class BulletBlock : MonoBehaviour 
{
	public Transform Projectile;
	public BulletType type;
	public int projectileSpeed;
	public Transform VisualObject;
	public AudioClip HitSound;
	
	private bool isActive;
	
	public BulletBlock()
	{
		type = BulletType.Single;
		projectileSpeed=20;
		isActive = true;
	}
	
	/// <summary>
	/// Runs as a coroutine; isActive blocks any further hits until the wait completes.
	/// </summary>
	public System.Collections.IEnumerator OnCollisionEnter( Collision collision )
	{
		if( isActive )
		{
		if( collision.gameObject.tag == "Player" || collision.gameObject.tag == "PlayerProjectile" )
		{
			isActive = false;
			VisualObject.animation.Play("BlockHitCannon");
			audio.PlayOneShot(HitSound);
		 	
			// The rounded first contact normal gives the firing axis, with x taking priority over
			// y.
			ContactPoint contact = collision.contacts[0];
			Vector3 newAngle = new Vector3();
			  	if(!(Mathf.Abs(Mathf.Round(contact.normal.x)) <= 0))
			   		newAngle = new Vector3(Mathf.Round(contact.normal.x), 0, 0);
				else
					newAngle = new Vector3(0, Mathf.Round(contact.normal.y), 0); 
			// Example for Double: a normal of (0,1,0) projected onto (0.5,0.5,0) gives
			// (0.5,0.5,0), so speed 20 yields a velocity of (10,10,0).
			switch(type)
			{	
				case BulletType.Single:
					var powerUp = (Transform)Instantiate(Projectile, transform.position, Quaternion.identity);
					// Keeps the new projectile from colliding with the block that spawned it.
					Physics.IgnoreCollision(powerUp.collider,collider);
					powerUp.rigidbody.velocity = newAngle * projectileSpeed ;	
					yield return new WaitForSeconds(0.3f);
					isActive = true;
					break;
				case BulletType.Double:
					var powerUp1 = (Transform)Instantiate(Projectile, transform.position, Quaternion.identity);
					var powerUp2 = (Transform)Instantiate(Projectile, transform.position, Quaternion.identity);
					var angle1 = new Vector3(.5f,.5f,0);
					var angle2 = new Vector3(-.5f,.5f,0);
					Physics.IgnoreCollision(powerUp1.collider,collider);
					Physics.IgnoreCollision(powerUp2.collider,collider);
					Physics.IgnoreCollision(powerUp1.collider,powerUp2.collider);
					powerUp1.rigidbody.velocity = Vector3.Project(newAngle, angle1) * projectileSpeed;	
					powerUp2.rigidbody.velocity = Vector3.Project(newAngle, angle2) * projectileSpeed;
					yield return new WaitForSeconds(0.3f);
					isActive = true;
					break;
				case BulletType.Triple:
					var powerUpT1 = (Transform)Instantiate(Projectile, transform.position, Quaternion.identity);
					var powerUpT2 = (Transform)Instantiate(Projectile, transform.position, Quaternion.identity);
					var powerUpT3 = (Transform)Instantiate(Projectile, transform.position, Quaternion.identity);
					var angleT1 = new Vector3(.5f,.5f,0);
					var angleT2 = new Vector3(-.5f,.5f,0);
					Physics.IgnoreCollision(powerUpT1.collider,collider);
					Physics.IgnoreCollision(powerUpT2.collider,collider);
					Physics.IgnoreCollision(powerUpT3.collider,collider);
					Physics.IgnoreCollision(powerUpT1.collider,powerUpT2.collider);
					Physics.IgnoreCollision(powerUpT1.collider,powerUpT3.collider);
					Physics.IgnoreCollision(powerUpT2.collider,powerUpT3.collider);
					
					powerUpT1.rigidbody.velocity = newAngle * projectileSpeed;	
					powerUpT2.rigidbody.velocity = Vector3.Project(newAngle, angleT1) * projectileSpeed;
					powerUpT3.rigidbody.velocity = Vector3.Project(newAngle, angleT2) * projectileSpeed;
					yield return new WaitForSeconds(0.3f);
					isActive = true;
					break;
				case BulletType.Animated:
					var powerUp3 = (Transform)Instantiate(Projectile, transform.position, Quaternion.identity);
					Physics.IgnoreCollision(powerUp3.collider,collider);
					// Animated and Cannon fire along the block's local up axis, not along the hit
					// normal.
					powerUp3.rigidbody.velocity = transform.TransformDirection(new Vector3(0,1,0)) * projectileSpeed;	
					yield return new WaitForSeconds(0.3f);
					isActive = true;
					break;
				case BulletType.Cannon:
					var powerUp4 = (Transform)Instantiate(Projectile, transform.position, Quaternion.identity);
					Physics.IgnoreCollision(powerUp4.collider,collider);
					Vector3 fwd = transform.TransformDirection(new Vector3(0,1,0)) * projectileSpeed;
					// Cannon applies a force instead of a velocity, so the result depends on the
					// projectile's mass.
					powerUp4.rigidbody.AddForce(fwd);
					yield return new WaitForSeconds(0.3f);
					isActive = true;
					break;		
			}
		}	
		}
	}
}
