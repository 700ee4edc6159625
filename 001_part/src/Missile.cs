/*
 * Flies a missile forward in its local frame with a sine-wave wobble plus a steady turn, pinned to
 * the z = 0 plane. On any collision it damages the player on a direct hit and spawns a blast
 * effect. It also applies blast damage when the player is within BlastRadius, then destroys
 * itself.
 */
using UnityEngine;

public class Missile : MonoBehaviour 
{
		public float Speed = 20;
		public float TurnRate = 10;
		public float DamageAmount = 1;
		public Transform SparkFX;
		public Transform BlastFX;
		public int BlastRadius = 20;
		
		public float undulationSpeed = 1;
		public float undulationOffset = 2; 
		
		GameObject ShakeNode;
		
		public void FixedUpdate()
		{
			float undulationDir = Mathf.Sin(Time.time*undulationSpeed)*undulationOffset;
			
			// undulationDir swings within ±undulationOffset and is scaled by 20. An offset of 2
			// therefore adds up to 40 degrees per second on top of TurnRate.
			transform.Rotate(0,undulationDir*Time.deltaTime*20 + (Time.deltaTime * TurnRate),0,Space.Self);
		
			transform.Translate(Vector3.forward * Time.deltaTime * Speed, Space.Self);
			
			Vector3 flatPosition = transform.position;
			flatPosition.z = 0;
			transform.position = flatPosition;
		}
		
		public void OnCollisionEnter(Collision collision)
		{
			ContactPoint contact = collision.contacts[0];
			if (collision.gameObject.tag == "Player")
			{
				rigidbody.velocity = Vector3.zero;
				
				// Knockback direction is the sign of the contact normal's x.
				PlayerControl.HitDirection = (int)Mathf.Sign(contact.normal.x);
				LevelManager.player.SendMessage("TakeDamage", -DamageAmount);
			}
		Blast();
		Destroy(gameObject);
		}
		
		public void Blast()
		{
			Instantiate(BlastFX, transform.position, Quaternion.identity);
			
			if (Vector3.Distance(transform.position, LevelManager.playerTransform.position) < BlastRadius) 
			{
				DamagePlayer(transform.position, DamageAmount);
			}
		}
		
		public void DamagePlayer(Vector3 DamagePosition, float DamageAmount)
		{	
			int dir = -1;
			
			// dir is 1 when the player is left of the blast, otherwise -1.
			if (LevelManager.playerTransform.position.x < DamagePosition.x)
			dir = 1;
			
			PlayerControl.HitDirection = (int)Mathf.Sign(dir);
			LevelManager.player.SendMessage("TakeDamage", -DamageAmount);
		}
}
