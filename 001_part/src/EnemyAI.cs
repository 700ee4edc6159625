using UnityEngine;
 
[System.Serializable]
public    class EnemyAI   : MonoBehaviour {
 
public	float speed = 0.1f;                     // The speed (and direction) of the enemy
 
public int hitPoints = 1;                       // Enemy hitPoints. Removed hitPoints when hit. 
 
public	bool pingPong;                          // Will the enemy ping-pong at the edge of an object?
public	bool jumper;                            // Will the enemy hop between two points (slightly randomized around base position)
public	bool crawler;                           // will the enemy stick to a platform, i.e. crawling on walls or ceilings?
public	bool shooter;                           // Does the enemy shoot?
public	bool flyer;                             // Is the enemy a flyer (ignores gravity?
 
public	int movementDirection = 1;              // Initial facing and movement direction (1 = right, -1 = left)
public bool freezeEnemy;                        // Disables update script, used for debugging or in cutscenes
 
public bool KillOnLoad;                         // Kills enemy on level load. Used for any enemies whose death is scripted
public Transform SparkFX;                       // Transform precast; Usually sparks, which appear when the enemy dies
 
public Transform PickUp;                        // Collectible pickup, shot out after the enemy is dead
public int PickUpAmout = 1;                     // How many collectibles spawn when enemy is killed
 
public bool Sheilded;                           // Update for shielded enemies; can be hit only from above or behind once sheilded
public float SheildHeight;
 
public Transform DeathFX;                       // Transform precast - An explosion or other special effect to make
public Transform HitSplash;                     // Transform precast; Hit Splash to appear when we're hit
 
public GameObject EnemyObject;                  // Monster mesh to animate
public Transform[] DeathObject;                 // Death debris pieces
public Transform Projectile;                    // Object to shoot at the player
public int ShootingFrequency = 200;             // How often does it shoot out? '0' is every frame
public AudioClip HitSound;                      // Sound to play on impact
 
private bool hitPlayer;                         // Run timer to allow enemy to play new animation when it hits player
private bool onGround;                          // Is the Enemy on ground? Needed for jumper
private int jumpCounter;                        // Jumping frequency counter
private int jumpType;                           // Type of Jump - Small, Medium, large (1, 2, 3)
private bool isHit;                             // Hit trigger
private int hitCounter;                         // Stun counter
private GameObject activePlatform;              // Where is the enemy located / what is it standing on? (only live during bounce calculation)
private int ShootingCounter;                    // Shooting frequency counter
private int FlyerCounter;                       // Timer for Flyer to change direction
 
private Transform powerUp1;                     // Power up to spawn
private Transform debrisObject;                 // Piece of the death explosion to create
private int gravityDirection;                   // -1 or 1; whether we're in normal gravity or inverted
private float r;                                // Random megnitude we're shooting collectibles out of the dead enemy
 
void Awake(){							// Awake functions are run when the object is created
			// Sleeping the rigidbody and turning gravity off here means gravity only comes on in
			// Update for non-crawlers.
			rigidbody.Sleep();					// Ignore any existing gravity or velocity misslealnous command sent to the rb from Play mode
			rigidbody.useGravity = (false);
			}
				
void  Update()  {
    if (freezeEnemy) return;                    // Disables movement on Rigidbody or transform so cutscenes or adjustments can take place
 
    // LevelManager.player is used before the null check further down, so a missing player throws
    // here first.
    float playerDistance = Vector3.Distance(LevelManager.player.transform.position, transform.position);
    // Everything below, including stun recovery, pauses while the player is more than 150 units
    // away.
    if (playerDistance > 150) {return;}                    // Don't update AI until we're withing 150 units of the player.. Saves CPU power and battery life if enemies are offscreen
    // Maps the physics gravity sign to 1 for normal gravity (negative y) and -1 for inverted, so
    // spawned pickups and sparks are thrown "up" in either case.
    gravityDirection = (int)(-Mathf.Sign(Physics.gravity.y));
 
    if (isHit ==true) { UpdateHit(); }              // Check to see if we need to stun the Enemy or animate it for being hit
 
    Vector3 position = transform.position;          // Set z-position to zero for all enemies; we're working in the 2-D plane as if it were a 2-D side scroller
    position.z = 0;
    transform.position = position;
 
    Vector3 angles = transform.localEulerAngles;    // Reset angles to zero
    angles.x = 0;
    transform.localEulerAngles = angles;
    angles = transform.localEulerAngles;
    angles.z = 0;
    transform.localEulerAngles = angles;
 
    // Crawlers never get gravity enabled; the constant upward force of 100 holds them to ceilings.
    if (crawler) rigidbody.AddForce(Vector3.up *100);     // Should the enemy stick to walls / platforms
    else rigidbody.useGravity = true;               // Otherwise, the enemy has gravity enabled, so don't add any forces! IF for some reason the enemy falls off the level, it's fall shouldn't be hindered
						
    if (shooter) 
    {                           // Does the enemy shoot?
        ShootingCounter ++;                         // shooting counter determines how often
        // With ShootingFrequency 200 a shot fires on every 201st frame; 0 fires every frame since
        // the counter exceeds 0 at once.
        if(ShootingCounter > ShootingFrequency)
            {
            ShootingCounter = 0;
        Transform shot = null;
						shot = (Transform)Instantiate(Projectile, transform.position, Quaternion.identity);		// Instantiate projectile at enemy location
						
						// Non-flyer shots travel along movementDirection, the way the enemy faces, at
						// speed 50.
						if (flyer == false) shot.rigidbody.velocity = new Vector3 (movementDirection, 0, 0) *50;
						else shot.rigidbody.AddForce(100 * movementDirection, 400,0);                                      // if it's a flyer, shoot down slightly
						
						// Without this the projectile would collide with the enemy that spawned it
						// at the same position.
						Physics.IgnoreCollision(shot.gameObject.collider, this.collider);						// Don't hit yourself.
						}
    }
				
    if (flyer ==true) {                             // Does the enemy fly / hover?
        FlyerCounter ++;                            // Yes, we're a flyer
        // At 500 frames per leg the flyer's target side flips every 501 Update calls, so the
        // period depends on frame rate.
        if (FlyerCounter > 500) {                   // Timer for flyers - they'll sit still and hover
            FlyerCounter = 0;                       // Reset counter for next time
            movementDirection *= -1;                // Changed direction / start to fly the opposity way
        }
        if (LevelManager.player !=null)            // This code is engaged to ensure the flyer keeps up with the player; otherwise it'll just sit and hover.
        {
            Vector3 flyerPosition = transform.position;
            // Lerps toward a point 20 units ahead of the player in the current direction; the
            // factor 0.5 * deltaTime keeps the catch-up frame-rate independent only approximately.
            flyerPosition.x = Mathf.Lerp(transform.position.x, LevelManager.player.transform.position.x+20 * movementDirection, 0.5f *Time.deltaTime);
            transform.position = flyerPosition;
        }
    }
				
    if (onGround && !isHit) rigidbody.AddForce(Vector3.right * speed * movementDirection);         // If the enemy is moving on the ground (and hasn't been hit), determine how fast / slow he should move
    if (jumper && onGround && !isHit) {                                     // Jumping Enemies. They are jumpers! Here we calculate how often they jump and how fast / how high
        jumpCounter ++;                                                     // Jump counter - how often does the enemy jump?
        // The counter only advances while grounded, so a jump fires on the fifth grounded frame
        // after the last jump.
        if (jumpCounter > 4)                                                // Jump Threshold. If counter > X, jump
        {
        jumpType ++;                                                        // 1 = low frictor; 2 = medium, 3 = large. Mix it up for more interesting gameplay
        int jumpTypeMod = 1;                                                // Variable to divide the jump by; 2 is medium, 3 is large
        // jumpType counts 1, 2, 3; on reaching 3 the big jump fires and jumpType resets to 0, so
        // the cycle is small, small, big.
        if(jumpType >2) {jumpTypeMod =2; jumpType =0;}                      // if jumpType > 2, it's time for a big jump - then reset to 0. Otherwise jumpTypemod = 1 for a small jump
        // With speed 0.1 and direction 1, a small jump adds (30, 1500, 0) and every third jump
        // doubles both parts to (60, 3000, 0).
        rigidbody.AddForce(300 * movementDirection * jumpTypeMod * speed, 1500*jumpTypeMod , 0);// Find out how far the enemy jumps. Can also be affected by the 'speed' variable
        jumpCounter = 0;                                                    // Reset jump counter
       }
    }
				
    if (pingPong == true && activePlatform) {       // Find the edge of a platform and turn around when we reach it (ping-pong)
			    // Looks 5 units ahead in the current direction, so the enemy turns before stepping
			    // past the platform renderer's bounds.
			    float positionX = transform.position.x + 5*movementDirection;
			    if(positionX <= activePlatform.renderer.bounds.min.x) {movementDirection = 1;}
			    if(positionX >= activePlatform.renderer.bounds.max.x) {movementDirection = -1;}
	}
    if (!flyer)                                     // Look in our movement direction. If it's a flyer, don't do anything (more of a design decision really)
    {
        Vector3 facing = transform.localEulerAngles;
        // Target yaw is 0 for direction 1 and -180 for -1; LerpAngle takes the short way round.
        facing.y = Mathf.LerpAngle (transform.localEulerAngles.y, ((90 *movementDirection) - 90) , Time.deltaTime *7.5f);
        transform.localEulerAngles = facing;
    }
}
				



public	void KillEnemy() {                          // Kills the enemy and generates PickUps and death props
    LevelManager.EnemiesKilled +=1;                 // Updates our score count
    // Each pickup ignores both this enemy and the player so they can fly clear before being
    // collected.
    for (var k = 0; k < PickUpAmout; k++) {         // According to the # of PickUps, Spawn them - they have their own rigidbody
        powerUp1 = (Transform)Instantiate(PickUp, transform.position, Quaternion.identity);
        Physics.IgnoreCollision(powerUp1.gameObject.collider, this.collider); // Don't collide with the enmy
        Physics.IgnoreCollision(powerUp1.gameObject.collider, LevelManager.player.collider);
						
        r = Random.Range(-1f, 1f);                  // How stong to shoot the power up in?
        // Every pickup gets the same upward velocity of 75 along gravity; only the spin r varies.
        powerUp1.rigidbody.velocity = new Vector3(0, 1.5f * gravityDirection, 0) *50;	// velocity
        powerUp1.rigidbody.angularVelocity = new Vector3 (r, r, r) * 50;		// angular velocity
    }
						
    for (var j = 0; j < DeathObject.Length; j++) {          // Create x number of death debris components at our numerous assets
	debrisObject = (Transform)Instantiate(DeathObject[j], transform.position, Quaternion.identity);	// Instantitate the object
        r = Random.Range(-1f, 1f);                          // Random position an orientation
				float randomZ = Random.Range (-1f, 1f);
	debrisObject.rigidbody.velocity = new Vector3(r, 0.5f, randomZ) *150;	// Throw the object in a random direction
        debrisObject.rigidbody.angularVelocity = new Vector3(r, randomZ, r) * 150;
	
	Physics.IgnoreCollision(debrisObject.gameObject.collider, LevelManager.player.collider);// If player is standing on the play, dont' knock em off immediately
	
	// Debris is destroyed after 3 seconds whether or not it has settled.
	Destroy(debrisObject.gameObject, 3); // destroy the object if it doesn't already exist in 3 seconds
	}
						
	if (DeathFX) Instantiate(DeathFX, transform.position, Quaternion.identity);          // Create an explosion (if one exists) on enemy death
	// Destroying here ends all further collision handling for this enemy.
	Destroy(gameObject);                                                    // Finally... destroy the Enemy
	}

public void MakeSparks() {                                                  // Create sparks and throw them randomly up in the air for added effect
	Transform sparks = null;
	
	for (var i = 0; i < 5; i ++){                                               // Create five sparks at the enemy position
	sparks = (Transform)Instantiate(SparkFX, transform.position, Quaternion.identity);
	Physics.IgnoreCollision(sparks.gameObject.collider, this.collider);
	
	sparks.rigidbody.velocity = new Vector3 (Random.Range(-30, 30), Random.Range(40,80) *gravityDirection, Random.Range(-20, 20));		// Our sparks don't need to fly anywhere in particular, just up in the air
	Destroy(sparks.gameObject, Random.Range(0.8f, 1.2f));                   // Destroy them after a certain amount of time
	}
	}

public void EnemyHitFlash() {                       // Hit Flash (or visual indication we've been damaged)
    // Resetting the counter delays the next shot a full ShootingFrequency after each hit.
    ShootingCounter =0;                             // A bug appears to allow us to fire while we're stunned, this resolves that issue
    Transform splash = (Transform)Instantiate (HitSplash, transform.position, transform.rotation);	// Generate the hit effect already attached to the transform
    splash.parent = transform;	
    Destroy (splash.gameObject, 1.0f);              // Destroy it - we don't need it!
    }
						
	public void UpdateHit()  {
			hitCounter ++;
			// Stun lasts 51 Update calls, and only advances while the player is within range.
			if (hitCounter > 50)    {                // Determines how long we're stunned for
				EnemyObject.animation.Play("Walk"); // Override the playing animation and simulate being stunned
				hitCounter = 0;                     // Reset it for next time
				isHit = false; 
		}
	}
				
void OnCollisionEnter(Collision collision) {        // Check for collision with objects, player, enemies, etc
	if (freezeEnemy) return;                        // Don't bother checking in mid cutscene etc.
	// The contact array is taken at index 0 with no length check, so a collision reporting no
	// contacts would throw here.
	ContactPoint contact = collision.contacts[0];                                   // We have a ray that checks for ground, not a ray that checks for other stuff. Create a contact point
	float bounceOffAngle = 1;                                                       // default value; not required but just to be safe
																					// Angle from which we bounce off the player
 if (collision.gameObject.tag == "Ground" || collision.gameObject.tag == "Slide") onGround = true;   // The platform our crawler will crawl along
 if (pingPong ==true) if (contact.normal.y > (0.8f * gravityDirection) && collision.gameObject.tag =="Ground") 
					activePlatform = collision.gameObject;                          // We found the ground, so assume this is a ping pong bouncer; find out where the platform is
 if (crawler == true && collision.gameObject.tag =="Ground") activePlatform = collision.gameObject;     // Assume it's the ground, but if it's too steep, it'll stop trying to find the bouncepoint
 
 if (collision.gameObject.tag == "Player")                  // Hit the player in the head!
 if (-contact.normal.y * gravityDirection > 0.7f)          // Enemy got hit on the head - we're more tolerant here, as it's too punishing to die when only slightly off
    {
	audio.PlayOneShot(HitSound);                            // This and the other sound (exlcuded due to redundancy) play a sound for player death on contact or enemy hit
	// GetComponent can return null; anything tagged Player without a PlayerControl would make this
	// line throw.
	StartCoroutine((collision.gameObject.GetComponent(typeof(PlayerControl)) as PlayerControl).PlayerStomp());// gives the player camera shake (or will)
    hitPoints -- ;                                          // Decrement hit points
    isHit = true;                                           // Stun the Enemy
    EnemyObject.animation.Play("Stomp");                    // Play stomped animation
    EnemyHitFlash();                                        // Play other effects we might have defined
	
    // The return skips the projectile and Slide/Enemy checks below, so one collision is handled by
    // at most one branch.
    if (hitPoints <= 0) KillEnemy();                        // Finally, if the enemy is dead, do whatever we need to kill it.
    return;
    }

if (collision.gameObject.tag == "PlayerProjectile")         // PlayerProjectiles hits enemy!
    {
    Destroy(collision.gameObject);                          // destroy the projectile
    audio.PlayOneShot(HitSound);                            
    
    if (Sheilded == true)                                   // We're sheilded enemy, check to see if we are sheilded in the area we got hit
        if (contact.point.y < collider.bounds.center.y + SheildHeight)
            if (contact.normal.x * movementDirection < 0)
        {
			EnemyObject.animation.Play("Block");            // It worked! We're sheilded. Play the block animation and block the projectile
			EnemyObject.animation.PlayQueued("Walk");       // Reset animation
			// Returning here leaves hitPoints, isHit and the stun counter untouched, so a blocked
			// shot costs nothing.
			return;
			}

	hitPoints --;                                           // If we are not sheilded, decrement hit points and stun the enemy
	isHit = true;                                           
	EnemyObject.animation.animation.Play("Hit");
	EnemyHitFlash();
	
	if (hitPoints <= 0) KillEnemy();                        // And if we're dead, kill the enemy
	}

    else if (collision.gameObject.tag == "Slide" || collision.gameObject.tag == "Enemy")	// Any object you don't want the Enemies to run into
    {
        // Angle between the contact normal and our right axis, shifted by 90, so a wall met
        // head-on gives roughly 0 or -90 and a glancing contact gives a larger value; only values
        // above 10 reverse direction.
        bounceOffAngle = Vector3.Angle(contact.normal, transform.right) - 90;               // Generate the angle between the player and the collided object
        if (bounceOffAngle > 10) movementDirection *=-1;                                    // If it's not within X degrees of hitting it head on, turn the other way to avoid the collided object
    }
}

/// <summary>
/// onGround is cleared on any contact exit for jumpers, so leaving a side wall while still on the
/// floor stops jumping until the next Stay.
/// </summary>
void OnCollisionStay()      {if (jumper) onGround = true;}                                  // Test for ground for being able to jump
void OnCollisionExit()      {if (jumper) onGround = false;}
}
