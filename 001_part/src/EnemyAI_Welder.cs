/*
 * A patrolling enemy that walks between its spawn x and PatrolDistance to the right, hopping at
 * each turn, takes damage from stomps and projectiles, and on death drops pickups, debris and an
 * effect. It stays asleep with gravity off until ActivateAI runs. From then on, FixedUpdate pins z
 * to 0, clamps velocity and picks either hit recovery or patrol. TakeDamage sets EnemyHit, which
 * blocks patrol until UpdateHit has counted HitDuration steps. The TurnAround coroutine raises
 * TurningAround to pause patrol for half a second, and the collision callbacks keep OnGround
 * current, which gates both patrol and the reverse-gravity push.
 */
using UnityEngine; using System; using Boo.Lang;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class EnemyAI_Welder : MonoBehaviour {
	
	public float Speed = 20;
	public float HitPoints = 3;
	public int PickUpAmout = 1;
	/// <summary>
	/// Counted in FixedUpdate steps by UpdateHit, not in seconds.
	/// </summary>
	public int HitDuration = 50;
	/// <summary>
	/// World units added to the starting x in Awake to give MaxX.
	/// </summary>
	public int PatrolDistance = 80;
	/// <summary>
	/// When set, rigidbody gravity stays off and FixedUpdate pushes the body upward while airborne;
	/// TurnAround then uses fixed facing angles.
	/// </summary>
	public bool UseReverseGravity;
	
	public AudioClip HitSound;
	public AudioClip JumpSound;
	
	public Transform SparkFX;
	public Transform PickUp;
	
	public GameObject EnemyObject;
	public Renderer EnemyRenderer;
	public Renderer AlarmObject;
	public Transform DeathFX;
	public Transform[] DeathObject;
	/// <summary>
	/// Index 1 is the blink texture; EyeExpression, which defaults to 0, selects the open-eye
	/// texture.
	/// </summary>
	public Texture[] EyeTextures;
	
	private float DamageAmount = 1;

	private Transform EnemyTransform;
	private Rigidbody EnemyRigidBody;
	
	private bool Active;
	private string HitAnimation;
	private int SuperJumpSpeedModifier = 0;
	
	/// <summary>
	/// +1 moves right and -1 moves left; the TurnAround run by ActivateAI flips it to +1, so patrol
	/// starts heading toward MaxX.
	/// </summary>
	private int MovementDirection = -1;
	
	private bool TurningAround;
	private float SlopeAngle;
	private bool OnGround;
	private bool EnemyHit;
	private bool PursuitActive;
	
	private int HitCounter;
	private int ShootingCounter;
	
	private float MinX;
	private float MaxX;
	
	private int BlinkCounter;
	private int ChangeInterval;
	private int index;
	private int EyeExpression;
	private bool EnemyDead;
	private bool UpsideDown;
	
	private Transform PowerUp;
	private Transform PickUpResource;
	private Transform HitSplash;
	private ParticleEmitter HitSplashEmitter;
	private Transform DebrisObject;
	
	private GameObject RunTimeScripts;
			
	void Awake () {
		EnemyTransform = gameObject.transform;
		EnemyRigidBody = gameObject.rigidbody;
		
		// The body is put to sleep without gravity so the enemy hangs in place until ActivateAI
		// enables gravity.
		rigidbody.Sleep();
		rigidbody.useGravity = false;
		
		HitSplash = transform.Find("EnemyHitSplash");
		HitSplashEmitter = (ParticleEmitter)HitSplash.GetComponent(typeof(ParticleEmitter));
				
		// Example: spawned at x=10 with PatrolDistance 80, the enemy patrols from 10 to 90.
		MinX = EnemyTransform.position.x;
		MaxX = EnemyTransform.position.x + PatrolDistance;
		
		// Coins are the default drop; KillEnemy may swap this for another resource.
		PickUpResource = (Transform)Resources.Load("Objects/Coin", typeof(Transform));
		
		// Left null when absent; KillEnemy checks before sending achievements.
		if(GameObject.Find("RunTimeScripts") != null) RunTimeScripts = GameObject.Find("RunTimeScripts");
	}
		
	void FixedUpdate () {
		// The AI freezes whenever the game is paused or slowed below normal speed.
		if(Active && Time.timeScale >= 1){
			int zero = 0;
			Vector3 position = transform.position;
			position.z = zero;
			transform.position = position;
			
			Vector3 velocity = EnemyRigidBody.velocity;
			// Each axis is clamped on its own to the range -200..200.
			velocity.x = Mathf.Clamp(EnemyRigidBody.velocity.x, -200, 200);
			EnemyRigidBody.velocity = velocity;
			
			velocity = EnemyRigidBody.velocity;
			velocity.y = Mathf.Clamp(EnemyRigidBody.velocity.y, -200, 200);
			EnemyRigidBody.velocity = velocity;
			
			// With rigidbody gravity off, this upward force acts as the only gravity for
			// reverse-gravity enemies.
			if(UseReverseGravity && !OnGround){ rigidbody.AddForce(Vector3.up * 30); }
			
			UpdateBlink();
			
			// Hit recovery takes priority; patrol force is applied only when grounded and not
			// mid-turn.
			if(EnemyHit){ UpdateHit(); }
			else if(!TurningAround && OnGround){ UpdatePatrol(); }
		}
	}
	
	void ActivateAI(){
		// The guard makes repeated activation do nothing.
		if(!Active){
			Active = true;
			StartCoroutine(TurnAround(true));
			if(!UseReverseGravity) EnemyRigidBody.useGravity = true;
			EnemyObject.animation.Play("Walk");
		}
	}

	void Jump(){
		if(!EnemyHit){
			// The hop follows PlayerControl.GravityDirection so it pushes away from the current
			// floor; reverse-gravity enemies always push down.
			if(!UseReverseGravity){ EnemyRigidBody.AddForce(0, 300 * PlayerControl.GravityDirection, 0);  }
			else{ EnemyRigidBody.AddForce(0, -300, 0);  }
			audio.PlayOneShot(JumpSound);
		}
	
	}
	
	
	
	void UpdatePatrol(){
		// The direction test stops the turn from retriggering every step while still past the
		// bound: at x=91 moving +1 with MaxX 90 it turns, the direction becomes -1 and the check
		// fails next step.
		if(EnemyTransform.position.x > MaxX && MovementDirection == 1){ StartCoroutine(TurnAround(true)); }
		if(EnemyTransform.position.x < MinX && MovementDirection == -1){ StartCoroutine(TurnAround(true)); }
		
		// Force is direction times (Speed + SuperJumpSpeedModifier), e.g. -20 on x with the
		// defaults while moving left; an upside-down enemy gets no drive.
		if(!UpsideDown) rigidbody.AddForce(Vector3.right * (MovementDirection * (Speed + SuperJumpSpeedModifier)));
		
	}
	
	void AnimateAlarm () {
		// PingPong over 0.2 s normalised to 0..1 swings the alarm between red and blue.
		float t = Mathf.PingPong(Time.time, 0.2f)/0.2f;
		AlarmObject.material.color = Color.Lerp(Color.red, Color.blue, t);
	}
	
	void ResetAlarm () {
		AlarmObject.material.color = Color.blue;
	}
	
	
	/// <summary>
	/// Zeroes velocity, optionally hops, flips direction and rotates the model to face it: 150 or
	/// 30 degrees scaled by GravityDirection (e.g. -150 or -30 when it is -1), or 210 or 330 under
	/// reverse gravity.
	/// </summary>
	IEnumerator TurnAround(bool ShouldJump) {
		TurningAround = true;
		EnemyRigidBody.velocity = Vector3.zero;
		if(ShouldJump) Jump();
		MovementDirection *= -1;
		
		Vector3 angles = EnemyObject.transform.localEulerAngles;
		if(!UseReverseGravity)
		{
			if (MovementDirection == 1){ angles.y = 150 * PlayerControl.GravityDirection; EnemyObject.transform.localEulerAngles = angles; }
			else{ angles.y = 30 * PlayerControl.GravityDirection; EnemyObject.transform.localEulerAngles = angles; }
		}
		
		else
		{
			if (MovementDirection == 1){ angles.y = 210; EnemyObject.transform.localEulerAngles = angles; }
			else{ angles.y = 330; EnemyObject.transform.localEulerAngles = angles; }
		}

		yield return new WaitForSeconds(0.5f);
		TurningAround = false;
	}
	
	/// <summary>
	/// Alternates blink and open eyes; integer Random.Range excludes its maximum, so eyes stay
	/// closed for 10–19 steps and open for 40–59.
	/// </summary>
	void UpdateBlink(){
		BlinkCounter++;
		if(BlinkCounter > ChangeInterval){
			if(index == 0) {
				index = 1;
				EnemyRenderer.materials[1].mainTexture = EyeTextures[1];
				ChangeInterval = 15 + UnityEngine.Random.Range(-5, 5);
				BlinkCounter = 0;
			}
			else if(index == 1){
				index = 0;
				EnemyRenderer.materials[1].mainTexture = EyeTextures[EyeExpression];
				ChangeInterval = 50 + UnityEngine.Random.Range(-10, 10);
				BlinkCounter = 0;
			}
		}
	}
	
	/// <summary>
	/// Callers set HitAnimation first. The EnemyDead guard makes KillEnemy run once even if several
	/// hits land.
	/// </summary>
	void TakeDamage(float Amount){
		EnemyRigidBody.velocity = Vector3.zero;
		audio.PlayOneShot(HitSound);
		EnemyObject.animation.Play(HitAnimation);
		HitSplashEmitter.emit = true;
		HitPoints -= Amount;
		EnemyHit = true;
		ShootingCounter = 0;
		HitCounter = 0;
		EnemyRenderer.materials[1].mainTexture = EyeTextures[1];
		EnemyRigidBody.velocity = Vector3.zero;
		if(HitPoints <= 0 && !EnemyDead){ KillEnemy(); }
	}
	
	void UpdateHit(){
		HitCounter++;
		AnimateAlarm();
		// Recovery ends after HitDuration+1 steps, restoring the walk, splash, alarm and an
		// open-eye blink cycle.
		if(HitCounter > HitDuration){
			EnemyObject.animation.Play("Walk");
			HitCounter = 0;
			EnemyHit = false;
			HitSplashEmitter.emit = false;
			ResetAlarm();
			
			index = 0;
			EnemyRenderer.materials[1].mainTexture = EyeTextures[EyeExpression];
			ChangeInterval = 50 + UnityEngine.Random.Range(-10, 10);
			BlinkCounter = 0;
		}
	}
	
	void KillEnemy(){
		EnemyDead = true;
		// The kill counts in both the level tally and the persistent total in PlayerPrefs.
		LevelManager.EnemiesKilled += 1;
		int sum = PlayerPrefs.GetInt("TotalEnemiesDestroyed");
		sum ++;
		PlayerPrefs.SetInt("TotalEnemiesDestroyed", sum);
		
		if(RunTimeScripts != null) RunTimeScripts.SendMessage("EnemyAchievements");
		
		Vector3 Pos = EnemyTransform.position;
		
		float xOffset;
		float yOffset;
		int CurrentGunAmmo = 0;
		// Guns 0–4 map to their ammo keys; any other value leaves ammo at 0.
		int CurrentGun = PlayerPrefs.GetInt("CurrentGun");
		
		if(CurrentGun == 0) CurrentGunAmmo = PlayerPrefs.GetInt("GunAmmo");
		if(CurrentGun == 1) CurrentGunAmmo = PlayerPrefs.GetInt("LaserAmmo");
		if(CurrentGun == 2) CurrentGunAmmo = PlayerPrefs.GetInt("ShotgunAmmo");
		if(CurrentGun == 3) CurrentGunAmmo = PlayerPrefs.GetInt("DoubleLaserAmmo");
		if(CurrentGun == 4) CurrentGunAmmo = PlayerPrefs.GetInt("BazookaAmmo");
		
		// Drops happen when Random.value is below the chance, so 0.5 gives about half. The first
		// branch drops an energy battery, the second an ammo cube when ammo is 3 or less, the last
		// PickUpAmout copies of PickUpResource.
		if(PlayerPrefs.GetInt("PlayerHealth") <= 0 && !(Globals.GetDropChance("EnemyHealthDrop", 0.5f) <= UnityEngine.Random.value))
		{
			PickUpResource = (Transform)Resources.Load("Objects/EnergyBattEnemyDrop", typeof(Transform));
				
			this.PickUp = (Transform)Instantiate (PickUpResource, Pos, Quaternion.identity);
			this.PickUp.audio.Play();  
			
			xOffset = UnityEngine.Random.Range(-1f, 1f);
			yOffset = UnityEngine.Random.Range(0.2f, 1f);
			
			// Example: xOffset 0, yOffset 0.5, direction 1 and GravityDirection 1 give a velocity
			// of (40, 80, 0).
			this.PickUp.rigidbody.velocity =  new Vector3(yOffset * PlayerControl.direction, (1 + xOffset * 0.5f) * PlayerControl.GravityDirection, 0) * 80;
			this.PickUp.rigidbody.angularVelocity = new Vector3(xOffset, yOffset, xOffset) * 50;
		}
		else if(CurrentGunAmmo <= 3 && !(Globals.GetDropChance("EnemyAmmoDrop", 0.5f) <= UnityEngine.Random.value))
		{
			PickUpResource = (Transform)Resources.Load("Objects/EnergyCubeEnemyDrop", typeof(Transform));
				
			this.PickUp = (Transform)Instantiate (PickUpResource, Pos, Quaternion.identity);
			this.PickUp.audio.Play();  
			
			xOffset = UnityEngine.Random.Range(-1f, 1f);
			yOffset = UnityEngine.Random.Range(0.2f, 1f);
			
			this.PickUp.rigidbody.velocity =  new Vector3(yOffset * PlayerControl.direction, (1 + xOffset * 0.5f) * PlayerControl.GravityDirection, 0) * 80;
			this.PickUp.rigidbody.angularVelocity = new Vector3(xOffset, yOffset, xOffset) * 50;
		}
		else
		{
			for(int i = 0; i < PickUpAmout; i ++)
			{
				this.PickUp = (Transform)Instantiate (PickUpResource, Pos, Quaternion.identity);
				this.PickUp.audio.Play();  
				
				xOffset = UnityEngine.Random.Range(-1f, 1f);
				yOffset = UnityEngine.Random.Range(0.2f, 1f);
				
				// Scaling x by i*0.2 fans the coins out; the first one (i=0) flies straight along
				// the gravity axis.
				this.PickUp.rigidbody.velocity =  new Vector3(yOffset * i * 0.2f * PlayerControl.direction, (1 + xOffset * 0.5f) * PlayerControl.GravityDirection, 0) * 80;
				this.PickUp.rigidbody.angularVelocity = new Vector3(xOffset, yOffset, xOffset) * 50;
			}
		}
		
		for(int i = 0; i < DeathObject.Length; i ++)
		{
			DebrisObject = (Transform)Instantiate(DeathObject[i], transform.position, Quaternion.identity);
			
			xOffset = UnityEngine.Random.Range(-1f, 1f);
			yOffset = UnityEngine.Random.Range(-1f, 1f);
			
			DebrisObject.rigidbody.velocity = new Vector3(xOffset, (0.5f) * PlayerControl.GravityDirection, yOffset) * 150;
			DebrisObject.rigidbody.angularVelocity = new Vector3(xOffset, yOffset, xOffset) * 150;
			// Debris passes through the player and is removed after 3 s.
			Physics.IgnoreCollision(DebrisObject.gameObject.collider, LevelManager.player.collider);
		    Destroy(DebrisObject.gameObject, 3.0f);
		}
			
		Instantiate(DeathFX, transform.position, Quaternion.identity);	
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Only the first contact point is read. Flat ground (|normal.y| &gt; 0.9) sets UpsideDown in
	/// two cases: the normal points down with z rotation within 1 of 0, or it points up with z
	/// strictly between 179 and 181.
	/// </summary>
	void OnCollisionEnter (Collision collision) {
		ContactPoint contact = collision.contacts[0];
		if(Mathf.Abs(contact.normal.y) > 0.9f){
			if(collision.gameObject.CompareTag("Ground")){
				if(contact.normal.y < 0){
					if(!(EnemyTransform.localEulerAngles.z >= 1 && EnemyTransform.localEulerAngles.z <= 359)){
						if(!(EnemyTransform.localEulerAngles.z <= -1)){
							UpsideDown = true;
						}
					}
				}
				if(contact.normal.y > 0){
					if(!(EnemyTransform.localEulerAngles.z >= 181)){
						if(!(EnemyTransform.localEulerAngles.z <= 179)){
							UpsideDown = true;
						}
					}
				}
			}
		}
		// The contact counts as a stomp when -normal.y times GravityDirection exceeds 0.7; it
		// doubles PickUpAmout, deals twice StompDamageAmount and returns before the player is
		// damaged.
		if(collision.gameObject.CompareTag("Player")){
			if(-contact.normal.y * PlayerControl.GravityDirection > 0.7f){ 
				LevelManager.player.SendMessage("PlayerStomp"); 
				PickUpAmout *= 2;
				HitAnimation = "Stomp";
				TakeDamage(PlayerControl.StompDamageAmount*2);
				return;
			}
			// Side contact knocks the player toward the sign of normal.x and sends DamageAmount
			// negated.
			PlayerControl.HitDirection = (int)Mathf.Sign(contact.normal.x);
			LevelManager.player.SendMessage("TakeDamage", -DamageAmount);
			EnemyRenderer.materials[1].mainTexture = EyeTextures[1];
		}
		
		// Player projectiles are told to die and deal GunDamageAmount, bullet-box hits deal 1, and
		// touching another enemy turns around without hopping.
		if(collision.gameObject.CompareTag("PlayerProjectile")){ 	
			collision.gameObject.SendMessage("ProjectileDeath");
			HitAnimation = "Hit";
			TakeDamage(PlayerControl.GunDamageAmount);
		}
		
		else if(collision.gameObject.CompareTag("BulletBoxProjectile")){
			HitAnimation = "Hit";
			TakeDamage(1f);
		}

		
		else if(collision.gameObject.CompareTag("Enemy")){ 
			StartCoroutine(TurnAround(false)); 
		}
	}
	
	void OnCollisionStay() {
		// Any ongoing contact counts as ground; leaving any contact clears it and the speed
		// modifier.
		OnGround = true;
	}
	
	void OnCollisionExit() {
		SuperJumpSpeedModifier = 0;
		OnGround = false;
	}
}
