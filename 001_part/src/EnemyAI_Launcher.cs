using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyAI_Launcher : MonoBehaviour {
	public bool Patroller = false; //Whether this robot will patrol in an area (True) or stand still and wait for the player
	public bool Pursuer = false; //Whether this robot will pursue the player
	public bool Shooter = false; //Whether this robot will shoot at the player
	public float Speed = 20F; // The robot's move speed
	public float HitPoints = 3.0F; // How much damage this robot can take (before dying)
	public int PickUpAmout = 1; // How many pickups the object will create on death
	int DamageAmount = 1; // How mucn damage the robot will do when it hits the player
	public int HitDuration = 50; //How long the robot will flash as a result of being hit
	public int PatrolDistance = 80; //The distance the robot will travel when patrolling
	public int ProjectileSpeed = 50; // The speed the robot's attack projectiles will travel
	public Transform ProjectileTarget; // The position the robot's projectiles will spawn
	public Vector2 ShootFrequency = Vector2.zero; //The random amount of time the robot will shoot after this amount of time has passed
	public AudioClip HitSound; //The sound to play if hit by a player's or bulletbox projectile
	public AudioClip ShootSound; //The sound to play when the robot shoots
	public AudioClip JumpSound; //The sound to play when the robot jumps
	public Transform SparkFX; //Spark effect
	public Transform PickUp; // The object the robot will drop
	public GameObject EnemyObject; // The gameobject that represents this enemy       
	public Renderer EnemyRenderer; //The object's renderer; used to change its texture for the various states (patrol, pursue, shoot, etc.)
	public Transform Projectile; //The projectile the robot will shoot
	public Transform DeathFX; //The effect that is used when the robot is finally destroyed
	public Transform[] DeathObject; //The 'Debris' objects that are spawned to replace this robot after its destroyed
    public Texture[] EyeTextures; //These textures are used to 'swap out' the eye of the robot's texture, to change its expression . All of these eyes
                                  //should be named the same as in the original robot's texture file to make it easier to find when changing the look of this robot
	int MovementDirection = -1; // Which direction this robot will move in (1 = forward(not negative), -1 = backward(is negative))
	int SuperJumpSpeedModifier = 0; //How much the robot will be 'helped' to get across an area by a Super Jump
	bool TurningAround = false; // Whether or not this robot is turning around
	float SlopeAngle; //Used for when the player enters an area through a slope
	bool OnGround = false;
	bool Active = false; //Whether or not the robot is active and should undergo UpdateAI; This state is activated when the player is nearby. The opposite is true when the player is away
	bool EnemyDead = false; //Whether or not the enemy is dead (true) or alive (false)
	bool UpsideDown = false; //Whether or not the robot has fallen onto a ground, upside-down
								
	string HitAnimation = ""; //Which animation (the name associated with it in the Unity Editor) the robot should play when hit
	bool EnemyHit = false; //Whether or not the robot has been hit
	bool PursuitActive = false; // WHether or not the robot has been activated to pursue
	int HitCounter = 0; //Used when the robot has been hit to count how long it should flash
	
	Transform EnemyTransform; //Cache this object's Transform
	Rigidbody EnemyRigidBody; //Cache this object's Rigidbody
	
	float MinX = 0F;//The smallest distance towards the left-hand portion of the screen the robot will go when patrolling
	float MaxX = 0F;//The largest distance towards the right-hand portion of the screen the robot will go when patrolling
	int BlinkCounter = 0; //Used when the robot has not been hit and is keeping track of how long to wait before changing his eye from a 'idle' eye to a 'blink'. Once the counter has 'ended', it will turn back to the 'idle' eye
	int ChangeInterval = 0; // The amount of time to determine when to change the eye from an 'idle' eye to a 'blink'
	int index = 0; //Used by the robot's AI to determine whether or not it is time to change between a 'idle' eye and a 'blink' eye
	int EyeExpression = 0; // an integer used to refer to the Texture array that holds the desired eye to use for this robot (for instance, different robots may have different eye variations)
	
	float NextShot = 0F; //Counts down until its time for the robot to fire
	
	Transform PowerUp; // The prefabbed Coin object to instantiate
	
	Transform PickUpResource; // The pickup this object uses
	
	Transform HitSplash; // A 'Impact' effect that is used when the robot is struck
	ParticleEmitter HitSplashEmitter; // The robot's 'impact' effect emitter, used to emit particles when struck.
	Transform DebrisObject; //The 'Debris' spawned after this robot's death
	GameObject RunTimeScripts; //The RunTimeScripts object, used to check achievements

	public void Awake () {
		//Cache this objects transform and rigidbody
		EnemyTransform = gameObject.transform;
		EnemyRigidBody = gameObject.rigidbody;
		
		//Turn off the robot's rigidbody, until the player gets near
		rigidbody.Sleep();
		rigidbody.useGravity = false;
		
		//Find the robot's particle emitter before it is first hit 
		HitSplash = transform.Find("EnemyHitSplash");
		HitSplashEmitter = (ParticleEmitter)HitSplash.GetComponent(typeof(ParticleEmitter));
		
		// Get the minimum and miximum distance towards the left and right-hand portion of the screen
		MinX = EnemyTransform.position.x;
		// Patrol runs from the spawn x to the right only, PatrolDistance units wide.
		MaxX = EnemyTransform.position.x + PatrolDistance; 
		
		//Get the robot's PickUp Object to spawn, if it has one
		PickUpResource = (Transform)Resources.Load("Objects/Coin", typeof(Transform));
		
		//The random amount of tiem till the robot fires
		NextShot = Time.time + Random.Range(ShootFrequency.x, ShootFrequency.y);
		
		//Find the RunTimeScripts object and store it (if available)
		if (GameObject.Find("RunTimeScripts") != null) RunTimeScripts = GameObject.Find("RunTimeScripts");
	}

	public void FixedUpdate () {
		// A timeScale below 1 (paused or slowed) freezes all AI updates, including the hit flash
		// countdown.
		if (Active == true && Time.timeScale >= 1) {
			//Locks this object's Z-position to 0 (which allows units to be placed in both 2D and 3D levels).
			//Should not see this in use if in 3D levels.
			int ZValue = 0;
			Vector3 LockedPosition = transform.position;
			LockedPosition.z = ZValue;
			transform.position = LockedPosition;
			
			//Clamp the movespeed of this object to a maximum of 200 and a minimum of -200 for the X and Y axisas
			Vector3 ClampedVelocity = EnemyRigidBody.velocity;
			// X and Y are clamped one after another. The velocity is read back between the steps,
			// so the Y clamp does not undo the X clamp.
			ClampedVelocity.x = Mathf.Clamp(EnemyRigidBody.velocity.x, -200, 200);
			EnemyRigidBody.velocity = ClampedVelocity;
			ClampedVelocity = EnemyRigidBody.velocity;
			ClampedVelocity.y = Mathf.Clamp(EnemyRigidBody.velocity.y, -200, 200);
			EnemyRigidBody.velocity = ClampedVelocity;
			
			// A hit robot neither blinks nor shoots until UpdateHit has counted HitDuration fixed
			// steps.
			if (EnemyHit == true) UpdateHit(); //If the robot has been hit, then do that first said item here.
			else {
				//Robot is not hit and active; time to begin the enemy updates
				UpdateBlink();
				if (Pursuer == true) UpdatePursuit();
				else if (Patroller == true && TurningAround == false && OnGround == true) UpdatePatrol();
				if (Shooter == true) UpdateShoot();
			}
		}
	}

	public void ActivateAI () {
		//Activates this object via the player coming near
		if (Active == false) {
			Active = true;
			EnemyRigidBody.useGravity = true;
			StartCoroutine(TurnAround(true));
			// The fire timer is reset on every activation, so a robot that has been woken never
			// fires the instant the player arrives.
			NextShot = Time.time + Random.Range(ShootFrequency.x, ShootFrequency.y);
		}
	}
	
	public void DeActivateAI () {
		//Deactivates this object via the player moving away
		if (Active == true) {
			Active = false;
			EnemyRigidBody.useGravity = false;
			EnemyRigidBody.Sleep();
		}
	}

	public void Jump () {
		//Performs this robot's jump ability, unless it has been hit
		if (EnemyHit == false) {
			EnemyRigidBody.velocity = Vector3.zero; //Clear the move force just in case
			EnemyRigidBody.AddForce(0, 300 * PlayerControl.GravityDirection, 0);
			audio.PlayOneShot(JumpSound);	
		}
	}
	
	public void UpdateShoot () {
		//Shoot a projectile when the timer is done and the shoot random threshold has been achieved
		if (Time.time > NextShot) {
			//Make robots face their target before actually doing this (if the robot is not set to pursue)
			if (Pursuer == false) {
				if (LevelManager.playerTransform.position.x < EnemyTransform.position.x) MovementDirection = -1;
				else MovementDirection = 1;
				
				// Maps MovementDirection to a yaw: -1 gives 180 degrees, 1 gives 0 degrees. Any
				// other value gives a yaw that is neither of the two facings.
				int yaw = 90 + -MovementDirection * 90;
				Vector3 FacingAngles = EnemyObject.transform.localEulerAngles;
				FacingAngles.y = yaw;
				EnemyObject.transform.localEulerAngles = FacingAngles;
			}
			
			StartCoroutine(Shoot()); //Run the shoot method
		}
	}
	
	public IEnumerator Shoot () {
		int savedDirection = MovementDirection; //Stores the giving direction to shoot in
		// Setting MovementDirection to 0 stops patrol force during the 0.4 s wind-up. The stored
		// direction is restored before the bullet spawns.
		MovementDirection = 0; //Stops movement temporarily to shoot
		// The next shot is scheduled before the yield, so UpdateShoot does not start a second
		// Shoot coroutine during the wind-up.
		NextShot = Time.time + Random.Range(ShootFrequency.x, ShootFrequency.y);
		EnemyObject.animation.Play("Shoot");
        
		yield return new WaitForSeconds(0.4f);
		//Spawn the projectile at the robot's shoot position (in right-facing direction)

		audio.PlayOneShot(ShootSound);
		MovementDirection = savedDirection;
		
		//Spawn Bullet
		Transform Bullet = null;
		Bullet = (Transform) Instantiate(Projectile, ProjectileTarget.position, ProjectileTarget.rotation);
		// Keeps the robot's own bullet from colliding with it on spawn.
		Physics.IgnoreCollision(Bullet.gameObject.collider, collider);
		
	}

	public void UpdatePatrol () {
		//If this object has passed its patrol distance to the right-hand portion of the screen,
		//turn around; do the same towards the left-hand portion of the screen
		if (EnemyTransform.position.x > MaxX) if (MovementDirection == 1) StartCoroutine(TurnAround(true));
		if (EnemyTransform.position.x < MinX) if (MovementDirection == -1) StartCoroutine(TurnAround(true));
		
		//If not upside-down, add movement force to this object
		if (UpsideDown == false) rigidbody.AddForce(Vector3.right * (MovementDirection * (Speed + SuperJumpSpeedModifier)));
		
	}
	
	public void UpdatePursuit () {
		//Determine which side the player is on
		MovementDirection = 1;
		if (LevelManager.playerTransform.position.x < EnemyTransform.position.x) MovementDirection = -1;
		
		//If not upside-down, add movement force to this object
		if (UpsideDown == false) EnemyRigidBody.AddForce(Vector3.right * ( MovementDirection * (Speed + SuperJumpSpeedModifier)));
		
		//Turn this object towards its target based off of his movement direction
		float yaw = Mathf.LerpAngle(EnemyTransform.localEulerAngles.y, 90 * MovementDirection - 90, Time.deltaTime * 7.5f);
		Vector3 FacingAngles = EnemyTransform.localEulerAngles;
		FacingAngles.y = yaw;
		EnemyTransform.localEulerAngles = FacingAngles;
	}

	public IEnumerator TurnAround (bool ShouldJump) {
		TurningAround = true;
		EnemyRigidBody.velocity = Vector3.zero;
		if (ShouldJump == true) Jump(); //Only perform the jump part if this method is told to
		
		//Turn this object towards its target based off of his movement direction
		MovementDirection *= -1;
		// Same mapping as in UpdateShoot, applied after the flip, so a robot moving -1 that turns
		// ends up at 0 degrees facing +X.
		int yaw = 90 + -MovementDirection * 90;
		Vector3 FacingAngles = EnemyObject.transform.localEulerAngles;
		FacingAngles.y = yaw;
		EnemyObject.transform.localEulerAngles = FacingAngles;
		yield return new WaitForSeconds (0.5F); //Give some time for the enemy to turn around before allowing movement again
		TurningAround = false;
	}
	
	public void EnterSuperJump (int SpeedAmount) {
		//Apply the super jump speed boost if it points in this robot's movement direction
		if (MovementDirection == Mathf.Sign(SpeedAmount)) SuperJumpSpeedModifier = Mathf.Abs(SpeedAmount);
	}
	              
	public void UpdateBlink () {//Makes this enemy 'blink' as a means of idle animation
		BlinkCounter ++;
		// Blink lasts about 10 to 19 steps and idle about 40 to 59, because the int Random.Range
		// excludes its maximum.
		if (BlinkCounter > ChangeInterval) {
			if (index == 0) { //Blink Eyes
				index = 1;
				// EyeTextures[1] is the blink and wide-eye texture, and EyeTextures[EyeExpression]
				// is the idle one. Material slot 1 must be the eye.
				EnemyRenderer.materials[1].mainTexture = EyeTextures[1];
				ChangeInterval = 15 + Random.Range(-5, 5);
				BlinkCounter = 0;
			}
			else if (index == 1){ //Idle Eyes 
				index = 0;
				EnemyRenderer.materials[1].mainTexture = EyeTextures[EyeExpression];	
				ChangeInterval = 50 + Random.Range(-10, 10);
				BlinkCounter = 0;
			}
		}
	}

	public void TakeDamage (float Amount) {//Stop all velocities and update enemy state
		EnemyRigidBody.velocity = Vector3.zero;
		
		audio.PlayOneShot(HitSound);
		EnemyObject.animation.Play(HitAnimation);
		HitSplashEmitter.emit = true;
		// HitPoints can go negative, and EnemyDead guards against KillEnemy running twice for
		// repeated hits in one frame.
		HitPoints -= Amount;
		EnemyHit = true;
		HitCounter = 0;
		EnemyRenderer.materials[1].mainTexture = EyeTextures[1]; //Swap to the wide-eye
		EnemyRigidBody.velocity = Vector3.zero;
		
		// The hit state is still set even on a killing blow, just before the object is destroyed.
		if (HitPoints <= 0){ //Kill the enemy once it runs out of hit points
			if (EnemyDead == false) KillEnemy();
		}
	}

	public void UpdateHit () { //Updates the enemy's state based on its having been hit
		HitCounter ++;
		// Restoring the idle eye and restarting the blink cycle hands control back to UpdateBlink
		// cleanly.
		if (HitCounter > HitDuration) {
			HitCounter = 0;
			EnemyHit = false;
			HitSplashEmitter.emit = false;
			//Return to idle blink loop
			index = 0;
			EnemyRenderer.materials[1].mainTexture = EyeTextures[EyeExpression];
			ChangeInterval = 50 + Random.Range(-10, 10);
			BlinkCounter = 0;
		}	
	}

	public void KillEnemy () {
		//Mark this enemy as dead
		EnemyDead = true;
		//Increment enemies killed
		LevelManager.EnemiesKilled += 1;
		//Increment the total amount of enemies the player has destroyed
		int totalDestroyed = PlayerPrefs.GetInt("TotalEnemiesDestroyed");
		totalDestroyed++;
		PlayerPrefs.SetInt("TotalEnemiesDestroyed", totalDestroyed);
		//Run the enemy achievement checker
		if (RunTimeScripts != null) RunTimeScripts.SendMessage("EnemyAchievements");
		
		//The position to spawn the pickups at
		Vector3 NewPosition = EnemyTransform.position;
		
		//Get the player's ammo for the current weapon
		int AmmoAmount = 0;
		int currentGun = PlayerPrefs.GetInt("CurrentGun");
		
		// A gun index outside 0 to 4 leaves AmmoAmount at 0, which qualifies for the ammo-drop
		// branch.
		if(currentGun == 0){AmmoAmount = PlayerPrefs.GetInt("GunAmmo");}
		else if(currentGun == 1){AmmoAmount = PlayerPrefs.GetInt("LaserAmmo");}
		else if(currentGun == 2){AmmoAmount = PlayerPrefs.GetInt("ShotgunAmmo");}
		else if(currentGun == 3){AmmoAmount = PlayerPrefs.GetInt("DoubleLaserAmmo");}
		else if(currentGun == 4){AmmoAmount = PlayerPrefs.GetInt("BazookaAmmo");}
			
		// A health drop takes priority over an ammo drop, and only one of the three drop kinds
		// ever happens per kill.
		if (PlayerPrefs.GetInt("PlayerHealth") <= 0 && Globals.GetDropChance("EnemyHealthDrop", 0.5f) > Random.value){ //If the player does not have health, and if the EnemyHealthDrop chance says so, then drop a health battery
			PickUpResource = (Transform)Resources.Load("Objects/EnergyBattEnemyDrop", typeof(Transform));
				
			// Spawn the pickup and play its audio
			PickUp = (Transform)Instantiate(PickUpResource, NewPosition, Quaternion.identity);
			PickUp.audio.Play();
			
			// throw the pickup in a random direction
			float randomY = Random.Range(-1.0f,1.0f);
			float randomX = Random.Range(0.2f,1.0f);
			// Pickups are thrown toward PlayerControl.direction, and upward relative to
			// GravityDirection, at 40 to 120 units of vertical speed.
			PickUp.rigidbody.velocity = new Vector3(randomX * PlayerControl.direction, (1 + randomY * 0.5f) * PlayerControl.GravityDirection, 0) * 80;
			// throw some spin on the moneh
			PickUp.rigidbody.angularVelocity = new Vector3(randomY, randomX, randomY) * 50;
		}
		else if (AmmoAmount <= 3  && Globals.GetDropChance("EnemyAmmoDrop", 0.5f) > Random.value) { //If the player is almost out of ammo for a weapon, and if the EnemyAmmoDrop chance says so, then drop an ammo canister
			PickUpResource = (Transform)Resources.Load("Objects/EnergyCubeEnemyDrop", typeof(Transform));
			
				// Spawn the pickup and play its audio
				PickUp = (Transform)Instantiate(PickUpResource, NewPosition, Quaternion.identity);
				PickUp.audio.Play();
				
				// throw the pickup in a random direction
				float randomY = Random.Range(-1.0f,1.0f);
				float randomX = Random.Range(0.2f,1.0f);
				PickUp.rigidbody.velocity = new Vector3(randomX * PlayerControl.direction, (1 + randomY * 0.5f) * PlayerControl.GravityDirection, 0) * 80;
				// throw some spin on the moneh
				PickUp.rigidbody.angularVelocity = new Vector3(randomY, randomX, randomY) * 50;
			}
		else {
			// If PickUpAmout is 0 or less, no coins drop.
			for (int i = 0; i < PickUpAmout; i++) {
				PickUp = (Transform)Instantiate(PickUpResource, NewPosition, Quaternion.identity);
				PickUp.audio.Play();
				
				// throw the pickup in a random direction
				float randomY = Random.Range(-1.0f,1.0f);
				float randomX = Random.Range(0.2f,1.0f);
				// Horizontal speed grows with i, so the first coin (i = 0) goes straight up. For
				// example, i = 3 and randomX = 1 gives x = 0.6 * 80 = 48.
				PickUp.rigidbody.velocity = new Vector3(randomX * i * 0.2f * PlayerControl.direction, (1 + randomY * 0.5f) * PlayerControl.GravityDirection, 0) * 80;
				// throw some spin on the moneh
				PickUp.rigidbody.angularVelocity = new Vector3(randomY, randomX, randomY) * 50;
			}
		}
		
		//Spawn debris objects
		for (int i = 0; i < DeathObject.Length; i++) {
				DebrisObject = (Transform)Instantiate(DeathObject[i], transform.position, Quaternion.identity);
				float randomX = Random.Range(-1.0f,1.0f);
				float randomZ = Random.Range(-1.0f,1.0f);
				DebrisObject.rigidbody.velocity = new Vector3(randomX, 1 * PlayerControl.GravityDirection, randomZ) * 100;
				DebrisObject.rigidbody.angularVelocity = new Vector3(randomX, randomZ, randomX) * 150;
				// Debris removes itself after 3 seconds.
				Destroy(DebrisObject.gameObject, 3);
		}
		
		//Spawn the death effect here
		Instantiate(DeathFX, transform.position, Quaternion.identity);
		
		//Destroy this object
		Destroy(gameObject);
	}
	
	
	public void OnCollisionEnter (Collision collision) {
		//Check if whether or not this enemy has fallen onto a ground, upside-down
		ContactPoint contact = collision.contacts[0];
		// The first contact point decides both the ground check and the stomp test below. A
		// near-vertical normal (|y| > 0.9) is needed before the ground is checked.
		if (Mathf.Abs(contact.normal.y) > 0.9f) { //Horizonal contact only 
			if (collision.gameObject.CompareTag("Ground")) {
				// Euler z is read back in the range 0 to 360, so a slight negative tilt reads just
				// under 360 and counts as level too when the normal points down.
				if (contact.normal.y < 0) if (EnemyTransform.localEulerAngles.z < 1 || EnemyTransform.localEulerAngles.z > 359) UpsideDown = true;
				if (contact.normal.y > 0) if (EnemyTransform.localEulerAngles.z < 181 && EnemyTransform.localEulerAngles.z > 179) UpsideDown = true;
			}
		}
		
		//Deal damage to the player, or if player is stomping, damage the enemy
		if (collision.gameObject.CompareTag("Player")) {
			
			//If the player is stomping, do damage to the enemy
			if (-contact.normal.y * PlayerControl.GravityDirection > 0.7f) {
				LevelManager.player.SendMessage("PlayerStomp");
				HitAnimation = "Stomp";
				// Doubles the drop count before TakeDamage, so a stomp kill spawns twice the
				// coins. The value stays doubled if the robot survives the hit.
				PickUpAmout *= 2;
				TakeDamage(PlayerControl.StompDamageAmount * 2);
				// Returns early, so a stomp is never also counted as a projectile hit or an enemy
				// bump in this same collision.
				return;
			}
			// ...if the player is not, do damage to the player instead
			else {
				//Knock the player back based off of its position relative to the enemy's current X position
				PlayerControl.HitDirection = (int)Mathf.Sign(contact.normal.x);
				//Do damage to the player
				LevelManager.player.SendMessage("TakeDamage", -DamageAmount);
				
				//Bounce off enemy upon contact with player
				EnemyRenderer.materials[1].mainTexture = EyeTextures[1];
				EnemyRigidBody.velocity = Vector3.zero;
				EnemyRigidBody.AddForce(PlayerControl.HitDirection * 80, 60 * PlayerControl.GravityDirection, 0);
			}
		}
		
		//Take Damage from player projectile colliding
		if (collision.gameObject.CompareTag("PlayerProjectile")) {
			// Destroy the projectile after it has hit
			collision.gameObject.SendMessage("ProjectileDeath");
			HitAnimation = "Hit";
			TakeDamage(PlayerControl.GunDamageAmount);
		}
		
		//Take Damage from launcher projectile colliding
		else if (collision.gameObject.CompareTag("BulletBoxProjectile")) {
			HitAnimation = "Hit";
			TakeDamage(1);
		}
	
		//Turn around when colliding with other enemy robots
		else if (collision.gameObject.CompareTag("Enemy")) {
			StartCoroutine(TurnAround(false));
		}
	}
	
	public void OnCollisionStay () {OnGround = true;}
	public void OnCollisionExit () {SuperJumpSpeedModifier = 0; OnGround = false;}
}
