/*
 * A block that fires projectiles when the player or a player projectile hits it, choosing the
 * launch pattern from its bullet type, then re-arms after 0.3 seconds.
 */
using UnityEngine;
using System;

[Serializable]
public class BulletBlock : MonoBehaviour 
{
	public Transform Projectile;
	public BulletType type;
	public int projectileSpeed;
	public Transform VisualObject;
	public AudioClip HitSound;
	
	/// <summary>
	/// Cleared on a hit and set again after the wait, so hits in between fire nothing.
	/// </summary>
	private bool isActive;
	
	public BulletBlock()
	{
		type = BulletType.Single;
		projectileSpeed=20;
		isActive = true;
	}
	
	/// <summary>
	/// Unity runs this collision message as a coroutine, which lets each case wait before
	/// re-arming.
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
		 	
			ContactPoint contact = collision.contacts[0];
			Vector3 direction = new Vector3();
			  	// Snaps the first contact normal to one axis: a normal of (-0.8, 0.6, 0) rounds x
			  	// to -1, giving (-1, 0, 0); only when x rounds to 0 is the y axis used.
			  	if(!(Mathf.Abs(Mathf.Round(contact.normal.x)) <= 0))
			   		direction = new Vector3(Mathf.Round(contact.normal.x), 0, 0);
				else
					direction = new Vector3(0, Mathf.Round(contact.normal.y), 0); 
			switch(type)
			{	
				case BulletType.Single:
					var bullet = (Transform)Instantiate(Projectile, transform.position, Quaternion.identity);
					// Keeps the new bullet from colliding with the block that spawned it.
					Physics.IgnoreCollision(bullet.collider,collider);
					bullet.rigidbody.velocity = direction * projectileSpeed ;	
					yield return new WaitForSeconds(0.3f);
					isActive = true;
					break;
				case BulletType.Double:
					var bullet1 = (Transform)Instantiate(Projectile, transform.position, Quaternion.identity);
					var bullet2 = (Transform)Instantiate(Projectile, transform.position, Quaternion.identity);
					var angle1 = new Vector3(.5f,.5f,0);
					var angle2 = new Vector3(-.5f,.5f,0);
					Physics.IgnoreCollision(bullet1.collider,collider);
					Physics.IgnoreCollision(bullet2.collider,collider);
					Physics.IgnoreCollision(bullet1.collider,bullet2.collider);
					// Projecting onto the diagonals splits the shot: direction (0, 1, 0) at speed
					// 20 gives (10, 10, 0) and (-10, 10, 0); direction (1, 0, 0) gives (10, 10, 0)
					// and (10, -10, 0).
					bullet1.rigidbody.velocity = Vector3.Project(direction, angle1) * projectileSpeed;	
					bullet2.rigidbody.velocity = Vector3.Project(direction, angle2) * projectileSpeed;
					yield return new WaitForSeconds(0.3f);
					isActive = true;
					break;
				case BulletType.Triple:
					var bulletT1 = (Transform)Instantiate(Projectile, transform.position, Quaternion.identity);
					var bulletT2 = (Transform)Instantiate(Projectile, transform.position, Quaternion.identity);
					var bulletT3 = (Transform)Instantiate(Projectile, transform.position, Quaternion.identity);
					var angleT1 = new Vector3(.5f,.5f,0);
					var angleT2 = new Vector3(-.5f,.5f,0);
					Physics.IgnoreCollision(bulletT1.collider,collider);
					Physics.IgnoreCollision(bulletT2.collider,collider);
					Physics.IgnoreCollision(bulletT3.collider,collider);
					Physics.IgnoreCollision(bulletT1.collider,bulletT2.collider);
					Physics.IgnoreCollision(bulletT1.collider,bulletT3.collider);
					Physics.IgnoreCollision(bulletT2.collider,bulletT3.collider);
					
					// The middle bullet goes straight along the snapped direction, the other two
					// along the diagonal projections.
					bulletT1.rigidbody.velocity = direction * projectileSpeed;	
					bulletT2.rigidbody.velocity = Vector3.Project(direction, angleT1) * projectileSpeed;
					bulletT3.rigidbody.velocity = Vector3.Project(direction, angleT2) * projectileSpeed;
					yield return new WaitForSeconds(0.3f);
					isActive = true;
					break;
				case BulletType.Animated:
					var animatedBullet = (Transform)Instantiate(Projectile, transform.position, Quaternion.identity);
					Physics.IgnoreCollision(animatedBullet.collider,collider);
					// Fires along the block's own up axis, whatever side was hit.
					animatedBullet.rigidbody.velocity = transform.TransformDirection(new Vector3(0,1,0)) * projectileSpeed;	
					yield return new WaitForSeconds(0.3f);
					isActive = true;
					break;
				case BulletType.Cannon:
					var cannonBullet = (Transform)Instantiate(Projectile, transform.position, Quaternion.identity);
					Physics.IgnoreCollision(cannonBullet.collider,collider);
					Vector3 fwd = transform.TransformDirection(new Vector3(0,1,0)) * projectileSpeed;
					// Pushes with a force instead of setting velocity, so the rigidbody's mass
					// shapes the launch speed.
					cannonBullet.rigidbody.AddForce(fwd);
					yield return new WaitForSeconds(0.3f);
					isActive = true;
					break;		
			}
		}	
		}
	}
}
