using UnityEngine;
 
[System.Serializable]
 
public class EnemyAI_Alien : MonoBehaviour {
public GameObject VulnerableObject;                     // The object we're damaging when we stand on the floor (whatever is visible)
public GameObject BossMesh;                             // The initial Boss (whatever is visible whsn we're flying)
 
public Transform Projectile;                            // Laser projectile - used for attack
public Transform ProjectileStart;                       // Starting point for the projectile emit
public Transform EyeStart;                              // Starting evil eye emit point (crashes it to the ground) - not used
 
public Transform DeathFX;                               // Special effects
public Transform[] DeathObject;                         // Debris objects
 
public AudioClip IntroSound;                            // Intro Sound Clip
public AudioClip MoveSound;                             // Footstep sound
public AudioClip ShootSound;                            // Attacky sound
public AudioClip HitSound;                              // Generalized hungh sound for when he takes damage
public AudioClip DeathSound;                            // Death sound clip
 
private int AttackCounter;                              // Timer to make him attack
private bool Active;                                    // Don't display the entire fight at once - this is a trigger
private Transform PickUp;                               // Power up to spawn upon impact
private Transform DebrisObject;                         // Debris objects to break off upon explosion
[System.NonSerialized]
public static bool isHit;                               // Takes damage?
private GameObject RunTimeScripts;                      // Runtime scripts - achievements etc. needs to be informed when we kill the enemy to increment or update
 
		
void Start(){
	// If no object of that name exists, RunTimeScripts stays null and BossDead skips the
	// achievement message.
	if (GameObject.Find("RunTimeScripts") !=null) RunTimeScripts = GameObject.Find("RunTimeScripts");
	Active = false;									// Don't activate battle yet.
}
				
void FixedUpdate()  {
	if (!Active) return;									// Disable scripts when the battle isn't in progress. Nothin_ to update, really
	// Skipped under slowed time, so the attack timer freezes during slow motion or pause.
	if (Time.timeScale < 1) return;                             // Don't update unless the timescale is 1
	VulnerableObject.transform.LookAt(LevelManager.playerTransform);                // Alien looks at the player
	AttackCounter++;										// Timer for attacking
	// At the default fixed step of 0.02 s, 201 steps put a laser roughly every 4 seconds.
	if (AttackCounter > 200) {								// When the timer is >X...
	AttackCounter =0;										// ...reset the counter		
	LaserAttack();											// ... shoot the player
	}
}
			
void OnTriggerEnter() {										// Boss Fight trigger
	// Any collider entering the trigger starts the fight; Active is never cleared, so the intro
	// plays once.
	if (Active ==false) {									// Only active once.
	Active =true;											// Active State
	BossMesh.animation.Play("AlienIntro");					// Play an intro event / shot / scene
	audio.PlayOneShot(IntroSound);							// Play intro sound
	}
}
						
public void StartAttack(){
	BossMesh.animation.CrossFade("AlienFlight", 1f);		// Start fight and floating
}

public void TakeDamage(){									// Play the hurt sound when the alien takes damage
	audio.PlayOneShot(HitSound);
}
			
public void BossDead(){										// This function is called from another method when the alien dies
    LevelManager.EnemiesKilled += 1;
    // The lifetime total is kept in PlayerPrefs, so it persists across sessions unlike
    // LevelManager.EnemiesKilled.
    int Total = PlayerPrefs.GetInt("TotalEnemiesDestroyed");
    Total +=1;
    PlayerPrefs.SetInt("TotalEnemiesDestroyed", Total);
    if (RunTimeScripts != null) RunTimeScripts.SendMessage("EnemyAchievements");    // Tell the achievement system that we've killed the boss
	AudioSource.PlayClipAtPoint(DeathSound, transform.position);	// Play dying screaming

	Instantiate(DeathFX, VulnerableObject.transform.position, Quaternion.identity);
						
	for (var j = 0; j < DeathObject.Length; j++) {
	DebrisObject = (Transform)Instantiate(DeathObject[j], ProjectileStart.position, Quaternion.identity);
	float randomX = Random.Range(-1f, 1f);
	float randomZ = Random.Range(-1f, 1f);
	DebrisObject.rigidbody.velocity = new Vector3(randomX, 0.5f, randomZ) *150;
	DebrisObject.rigidbody.angularVelocity = new Vector3(randomX, randomZ, randomX) * 150;
	
	// Debris is tripled in scale each time it spawns from the prefab, not compounded across
	// pieces.
	DebrisObject.transform.localScale = DebrisObject.transform.localScale *3;				// The alien is much bigger than standard enemies, this scales the prefab objects to that size
	Physics.IgnoreCollision(DebrisObject.gameObject.collider, LevelManager.player.collider);// If player is standing on the play, dont' knock em off immediately
	
	Destroy(DebrisObject.gameObject, 3); // destroy the object if it doesn't already exist in 3 seconds
	}
				
	Destroy(gameObject) ; // Destroy the enemy
	}
				
public void LaserAttack(){										// Attacky attack with pew pew
	audio.PlayOneShot(ShootSound);							// LASER SOUND!


	Transform shot = (Transform)Instantiate(Projectile, ProjectileStart.position,Quaternion.identity);
	Physics.IgnoreCollision(shot.gameObject.collider, VulnerableObject.collider); // Don't hit yourself.
											
	// The laser flies along the eye's forward, which already faces the player from FixedUpdate's
	// LookAt.
	Vector3 forward = VulnerableObject.transform.TransformDirection(Vector3.forward); // Turn it down
	// Orients the shot back toward the eye for visuals only; the velocity set next decides the
	// path.
	shot.LookAt(VulnerableObject.transform);
	shot.rigidbody.velocity = forward * 80;						
}
			
public void MakeNoise(){										// This is specifically added to make our animation thuds more interesting. Footsteps.
	audio.PlayOneShot(MoveSound);
}
}
