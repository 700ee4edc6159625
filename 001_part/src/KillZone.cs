/*
 * Trigger volume that destroys enemies outright, and kills the player or removes player
 * projectiles only when the sign of the zone's y matches the negated gravity direction.
 */
using System.Collections.Generic;

using UnityEngine;

using System.Collections;

[System.Serializable]
public class KillZone : MonoBehaviour
{
	private GameObject RunTimeScripts;
	
/// <summary>
/// Looked up once; it stays null when there is no RunTimeScripts object.
/// </summary>
public void Awake(){
	    if (GameObject.Find("RunTimeScripts") != null)
	        RunTimeScripts = GameObject.Find("RunTimeScripts");
	  }
	  
	  
	public IEnumerator OnTriggerEnter ( Collider other ){
		
		
		if (other.gameObject.CompareTag("Player"))
		{
			
			// Mathf.Sign returns 1 for 0, so with GravityDirection -1 zones at y >= 0 count, and
			// with +1 only zones below 0 count.
			if (-PlayerControl.GravityDirection == Mathf.Sign(transform.position.y))
			{
				// Has the total time computed and the death sound, explosion and hiding run, then
				// freezes the rigidbody so the body stays in place.
				RunTimeScripts.SendMessage("CalculateTotalTime");
				LevelManager.player.SendMessage("PlayDeathSound");
		        LevelManager.player.SendMessage("CreateExplosionFX");
		        LevelManager.player.SendMessage("MakeInvisible");
				PlayerControl.PlayerDead = true;
				other.gameObject.rigidbody.useGravity = false;
				other.gameObject.rigidbody.velocity = Vector3.zero;
				
				var TotalAttempts = PlayerPrefs.GetInt("TotalAttempts");
				TotalAttempts ++;
				PlayerPrefs.SetInt("TotalAttempts", TotalAttempts);
		
				// Because OnTriggerEnter is a coroutine, the effects get two seconds before
				// LevelEnd loads.
				yield return new WaitForSeconds(2);
				Application.LoadLevel("LevelEnd");
			}
			
		}
		
		if (other.gameObject.CompareTag("Enemy"))
		{
			Destroy(other.gameObject);
		}
		
		if (other.gameObject.CompareTag("PlayerProjectile"))
		{
			
			if (-PlayerControl.GravityDirection == Mathf.Sign(transform.position.y))
				Destroy(other.gameObject);
			
		}
		
		
	}
	
}
