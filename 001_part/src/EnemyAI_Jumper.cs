/*
 * A Unity enemy sits idle until ActivateAI is called; after that it runs one AI step per physics
 * tick in FixedUpdate. Each step keeps the body on the z=0 plane and clamps its speed. It then
 * runs hit recovery while EnemyHit is set; otherwise it blinks and either flies near the player
 * and shoots, or hops along a fixed patrol range. Collisions call TakeDamage, which sets EnemyHit
 * and, once HitPoints reach zero, calls KillEnemy. KillEnemy updates kill totals, spawns pickups
 * and debris, and destroys the object. The collision stay and exit callbacks set OnGround, and
 * patrol hops only run while it is true.
 */
using UnityEngine;

[System.Serializable]
public class EnemyAI_Jumper : MonoBehaviour {
	
	public bool Flyer  ;
	public bool Shooter  ;
	public float Speed  ;
	public float HitPoints  = 3;
	public int PickUpAmout  = 1;
	public int PatrolDistance  = 80;
	public int ShootingFrequency  = 200;
	public int ProjectileSpeed  = 50;
	public Transform ProjectileTarget ;
	public int JumpAmount  = 300;
	public AudioClip HitSound   ;
    public AudioClip JumpSound   ;
    public AudioClip FlyingSound   ;
	public Transform SparkFX  ;
	public Transform PickUp  ;
	public GameObject EnemyObject  ;
	public Renderer EnemyRenderer  ;
    public Transform Projectile    ;
	public Transform DeathFX  ;
	public Transform[] DeathObject  ;
	public Texture[] EyeTextures   ; 

	private float DamageAmount  = 1;
    private Transform EnemyTransform;
    private Rigidbody EnemyRigidBody;
	private bool Active; 
	private string HitAnimation;
	private int SuperJumpSpeedModifier;
	private int MovementDirection= 1;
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
    private int index = 0;
    private int EyeExpression;
    private int FlyerCounter;
	private bool EnemyDead;
	private Transform PowerUp;
    private Transform PickUpResource;
	private Transform HitSplash;
	private ParticleEmitter HitSplashEmitter;
	private Transform DebrisObject;
	private Vector3 SmoothVelocity=Vector3.zero;
	private int RandomMove=60;
	private int RandomOffest=15;
	private int jumpCounter;
	private int jumpType; 
	private float StartingY; 
	private GameObject RunTimeScripts;
	
	/// <summary>
	/// The body starts asleep with gravity off, so a walker does not fall before activation. The
	/// patrol range runs from the spawn x to spawn x plus PatrolDistance; for example, spawning at
	/// x=10 with 80 gives 10 to 90. A child named EnemyHitSplash with a ParticleEmitter is
	/// required, or HitSplash is null and the GetComponent call throws.
	/// </summary>
	public void Awake ()
	{
	EnemyTransform = gameObject.transform;
	EnemyRigidBody = gameObject.rigidbody;
	rigidbody.Sleep();
	rigidbody.useGravity = false;
	HitSplash = transform.Find("EnemyHitSplash");
	HitSplashEmitter = (ParticleEmitter)HitSplash.GetComponent(typeof(ParticleEmitter));
	MinX = EnemyTransform.position.x; 
	MaxX = EnemyTransform.position.x + PatrolDistance;
	// Coin is the default drop; KillEnemy loads other prefabs only in its health and ammo
	// branches.
	PickUpResource = (Transform)Resources.Load("Objects/Coin",typeof(Transform));
	if (Flyer)
		StartingY = transform.position.y; 
	if (GameObject.Find("RunTimeScripts"))
	   RunTimeScripts=GameObject.Find("RunTimeScripts");
	// Without an assigned target, projectiles spawn at the enemy's own position.
	if (!ProjectileTarget)
		ProjectileTarget = transform; 
	
	}
	
	public void FixedUpdate()
	{
	// A paused or slowed game (timeScale below 1) skips all AI work, as does an enemy not yet
	// activated.
	if (!Active || Time.timeScale<1)
			return; 
	Vector3 position = transform.position;
	position.z = 0;
	transform.position = position;
	Vector3 velocity = EnemyRigidBody.velocity;
	// Rigidbody.velocity returns a Vector3 copy, so each axis is clamped to ±200 and written back.
	velocity.x = Mathf.Clamp( EnemyRigidBody.velocity.x, -200, 200 );
	EnemyRigidBody.velocity = velocity;
	velocity = EnemyRigidBody.velocity;
	velocity.y = Mathf.Clamp( EnemyRigidBody.velocity.y, -200, 200 );
	EnemyRigidBody.velocity = velocity;
	 
	// While recovering from a hit, no blinking, flight or patrol runs.
	if (EnemyHit)
		UpdateHit();
	else {
		UpdateBlink();
		if (Flyer)
			UpdateFlight();
		  else if (!TurningAround&&OnGround)
		      UpdatePatrol();
			  }
	}
	
	
	public void ActivateAI()
	{
		// Only the first call has any effect. Walkers get gravity; flyers keep gravity off and
		// start their idle animation and flying sound.
		if (!Active)
		{
	    Active = true; 
	     if (!Flyer)
			 EnemyRigidBody.useGravity = true;
		     else {
		     EnemyObject.animation.Play("Flyer_Idle");
	         audio.clip = FlyingSound;   
			 audio.Play();
		      }
		}
	} 
	
	public void Jump()
	{
	// The fixed force of 300 is signed by PlayerControl.GravityDirection, and the jump is ignored
	// while the enemy is hit.
	if (!EnemyHit)
		EnemyRigidBody.AddForce(0,300*PlayerControl.GravityDirection,0);
	}
	
	public void UpdatePatrol()
	{
	// A turn only happens when the enemy is past a bound and still heading outward, so it cannot
	// flip back and forth while outside the range.
	if (EnemyTransform.position.x>MaxX&&MovementDirection==1)
		TurnAround();
	if (EnemyTransform.position.x<MinX&&MovementDirection==-1)
		TurnAround();
	jumpCounter+=1;
	// A hop fires on every fifth grounded call. jumpType runs 1, 2, then 3, which resets it, so
	// every third hop gets double force: 300, 300, 600 with the default JumpAmount.
	if (jumpCounter>4)
		{
		jumpType+=1;
		int multiplier =1;
		
		if (jumpType>2) {
						multiplier=2; 
						jumpType=0; 
						}
		
	   audio.PlayOneShot(JumpSound);
	   rigidbody.AddForce(MovementDirection*Speed,JumpAmount*multiplier,0);
	   jumpCounter=0;
						}
	
	}
	
	public void UpdateFlight()
	{
	
	FlyerCounter+=1;
	// After 50 to 99 steps, a new offset of 5 to 39 and a new direction are picked. Mathf.Sign
	// maps a roll of 0 to +1, so the direction is always ±1.
	if (FlyerCounter>RandomMove)
	  {
	  RandomMove = Random.Range(50,100);
	  RandomOffest = Random.Range(5,40);
	  MovementDirection = Random.Range(-100,100);
	  MovementDirection = (int)Mathf.Sign(MovementDirection);
	  FlyerCounter = 0;
	  }
	
	if (LevelManager.player!=null)
		{
		// The enemy eases toward a point at player x minus offset times direction, at its spawn
		// height. For example, player x=100 with offset 20 and direction 1 gives a target of 80.
		// Smoothing takes 0.5 seconds with a top speed of 50.
		this.transform.position = Vector3.SmoothDamp(transform.position, new Vector3(LevelManager.player.transform.position.x-(RandomOffest*MovementDirection), StartingY,0), ref SmoothVelocity, 0.5f, 50f); 
		float angle;  
		// Yaw eases toward 270 when the enemy is level with or right of the player, and toward 360
		// otherwise.
		if (transform.position.x>=LevelManager.player.transform.position.x)
		    angle = 270;   
		else angle = 360; 
		 
		   float yAngle = Mathf.Lerp(transform.localEulerAngles.y, angle, Time.deltaTime * 5); 
	   Vector3 eulerAngles = transform.localEulerAngles;
	   eulerAngles.y = yAngle; 
	   transform.localEulerAngles = eulerAngles;
	   // Shooting only runs here, so only flyers fire, and only while a player exists.
	   UpdateShoot();
		}
	}
	
	public void UpdateShoot()
	{
	ShootingCounter+=1;
	// A shot fires once the counter exceeds ShootingFrequency, which is every 201st call by
	// default.
	if (ShootingCounter>ShootingFrequency)
		{
		ShootingCounter=0;
		Transform shotboltInstance = null;
		shotboltInstance = (Transform)Instantiate(this.Projectile,ProjectileTarget.position, Quaternion.identity);
		
		// Shooters aim straight at the player at speed 60; other shots are lobbed with force (50 ×
		// direction, 400).
		if (Shooter) {
		shotboltInstance.LookAt(LevelManager.player.transform);
		Vector3 vel = shotboltInstance.TransformDirection(new Vector3(0, 0, 1));
		shotboltInstance.rigidbody.velocity = vel * 60;
					}
		else shotboltInstance.rigidbody.AddForce(50*MovementDirection,400,0);
		
   	    // The shot ignores the enemy's own collider so it does not hit its spawner on creation.
   	    Physics.IgnoreCollision(shotboltInstance.gameObject.collider, this.collider);
		}
	
	}
	
	public void TurnAround()
	{
	 	MovementDirection *= -1;
	}
	
	public void UpdateBlink()
	{
	BlinkCounter+=1;
	// ChangeInterval starts at 0, so the first call switches at once. Texture 1 is then held for
	// 10 to 19 steps, and the EyeExpression texture for 40 to 59 steps.
	if (BlinkCounter>ChangeInterval)
		 if (this.index==0)
			{
			this.index = 1;
		    EnemyRenderer.materials[1].mainTexture  = EyeTextures[1];
			this.ChangeInterval = 15+Random.Range(-5,5);
			this.BlinkCounter = 0;
			}
		 else if (this.index==1)
		 	{
			  this.index = 0;
			  EnemyRenderer.materials[1].mainTexture  = this.EyeTextures[EyeExpression];
			  this.ChangeInterval = 50 + Random.Range(-10,10);
			  this.BlinkCounter =0; 
		     }
	}
	
	public void TakeDamage(float Amount)
	{
	// Velocity is zeroed before and after the hit effects. The shoot and hit timers restart, and
	// the hit texture is shown.
	EnemyRigidBody.velocity = Vector3.zero;
	audio.PlayOneShot(HitSound);
	HitSplashEmitter.emit = true;
	this.HitPoints-=Amount;
	EnemyHit=true;
	 this.ShootingCounter=0; 
	 this.HitCounter=0;
	 EnemyRenderer.materials[1].mainTexture  = this.EyeTextures[1]; 
	 EnemyRigidBody.velocity = Vector3.zero;
	// EnemyDead guards against running KillEnemy twice.
	if (HitPoints<=0&&!EnemyDead)
	    KillEnemy();
	}
	
	public void UpdateHit()
	{
	this.HitCounter+=1;
	// Recovery ends on the 31st step. It restores the animation, stops the splash and restarts the
	// blink cycle in its open state.
	if (this.HitCounter>30)
		{
		if (!Flyer)
		    EnemyObject.animation.Play("Walk");
		       else EnemyObject.animation.CrossFade("Flyer_Idle",0.2f);
		this.HitCounter=0; 
		EnemyHit=false; 
		HitSplashEmitter.emit = false; 
		this.index = 0;
		EnemyRenderer.materials[1].mainTexture  = this.EyeTextures[EyeExpression];
		this.ChangeInterval = 50 + Random.Range(-10,10);
		this.BlinkCounter =0; 
		}
	}
	
	public void  KillEnemy()
	{
	EnemyDead = true; 
	// Both the session count and the persisted total go up by one.
	LevelManager.EnemiesKilled += 1;
	int EnemiesKilled = PlayerPrefs.GetInt("TotalEnemiesDestroyed");
	EnemiesKilled++;
	PlayerPrefs.SetInt("TotalEnemiesDestroyed",EnemiesKilled);
	if (RunTimeScripts != null) RunTimeScripts.SendMessage("EnemyAchievements");
	
	Vector3 vel = Vector3.zero; 
	int CurrentGun = PlayerPrefs.GetInt("CurrentGun");
	int AmmoBalance = 0; 
	// A gun index outside 0 to 4 leaves AmmoBalance at 0, which makes the ammo drop eligible.
	if (CurrentGun==0)
	     AmmoBalance=PlayerPrefs.GetInt("GunAmmo");
	     if (CurrentGun==1)
	  	   AmmoBalance=PlayerPrefs.GetInt("LaserAmmo");
	    if (CurrentGun==2)
	  	   AmmoBalance=PlayerPrefs.GetInt("ShotgunAmmo");
		if (CurrentGun==3)
		 	AmmoBalance=PlayerPrefs.GetInt("DoubleLaserAmmo");
		if (CurrentGun==4)
		 	AmmoBalance=PlayerPrefs.GetInt("BazookaAmmo");
	
	// The health drop is checked first, then the ammo drop; otherwise PickUpAmout copies of the
	// Awake-loaded coin are spawned.
	if (PlayerPrefs.GetInt("PlayerHealth")<=0&&Globals.GetDropChance("EnemyHealthDrop",0.5f)>Random.value)
		  {
		  PickUpResource = (Transform)Resources.Load("Objects/EnergyBattEnemyDrop",typeof(Transform));
          PickUp = (Transform)Instantiate(PickUpResource , EnemyTransform.position, Quaternion.identity);
    	  PickUp.audio.Play();	
		  vel.y =Random.Range(-1.0f,1.0f); 
		  vel.x =Random.Range(0.2f,1.0f);
    	  PickUp.rigidbody.velocity = new Vector3(vel.x*PlayerControl.direction,(1.0f+vel.y*0.5f)*PlayerControl.GravityDirection,0)*80; 
	      PickUp.rigidbody.angularVelocity =new Vector3(vel.y,vel.x,vel.y)*50;
		  }	  
	 else if (AmmoBalance<=3&&Globals.GetDropChance("EnemyAmmoDrop",0.5f)>Random.value)
		  {
		  PickUpResource = (Transform)Resources.Load("Objects/EnergyCubeEnemyDrop",typeof(Transform));
          PickUp = (Transform)Instantiate(PickUpResource , EnemyTransform.position, Quaternion.identity);
    	  PickUp.audio.Play();	
		  vel.y =Random.Range(-1.0f,1.0f); 
		  vel.x =Random.Range(0.2f,1.0f);
    	  PickUp.rigidbody.velocity = new Vector3(vel.x*PlayerControl.direction,(1.0f+vel.y*0.5f)*PlayerControl.GravityDirection,0)*80; 
	      PickUp.rigidbody.angularVelocity =new Vector3(vel.y,vel.x,vel.y)*50;
		  }		
	   else {
		
		
		for (int i =0;i<PickUpAmout;i++)
			{
		   PickUp = (Transform)Instantiate(PickUpResource , EnemyTransform.position, Quaternion.identity);
    	   PickUp.audio.Play();	
		   vel.y =Random.Range(-1.0f,1.0f); 
		   vel.x =Random.Range(0.2f,1.0f);
    	   // The sideways speed grows with i, so the first copy (i=0) rises straight up. For
    	   // example, i=2 with vel.x=0.5 gives x = 0.5 × 2 × 0.2 × 80 = 16 in the player's
    	   // direction.
    	   PickUp.rigidbody.velocity = new Vector3(vel.x*i*0.2f*PlayerControl.direction,(1.0f+vel.y*0.5f)*PlayerControl.GravityDirection,0)*80; 
	       PickUp.rigidbody.angularVelocity =new Vector3(vel.y,vel.x,vel.y)*50;
			}
 	  
		}
	 
	 
	// Each debris piece spins, spreads in x and z, ignores the player's collider and is destroyed
	// after 3 seconds.
	for (int j =0;j<DeathObject.Length;j++)
		   {
		   DebrisObject = (Transform)Instantiate(DeathObject[j], this.transform.position, Quaternion.identity);
		   vel.y =Random.Range(-1.0f,1.0f); 
		   vel.x =Random.Range(-1.0f,1.0f);
		   DebrisObject.rigidbody.velocity = new Vector3(vel.y,Random.Range(0.7f,1.2f)*PlayerControl.GravityDirection,vel.x)*100; 
	       DebrisObject.rigidbody.angularVelocity =new Vector3(vel.y,vel.x,vel.y)*150;
		   Physics.IgnoreCollision(DebrisObject.gameObject.collider,LevelManager.player.collider);
		   Destroy(DebrisObject.gameObject,3.0f); 
		   }
		   
		   
	Instantiate(DeathFX , this.transform.position, Quaternion.identity);
	Destroy(gameObject);
	}
	
	public void OnCollisionEnter( Collision collision) {
	   // Only the first contact point is used.
	   ContactPoint hit = collision.contacts[0];
	if (collision.gameObject.CompareTag("Player")) 
	{
     // The contact counts as a stomp when the gravity-adjusted normal points mostly down, above
     // 0.7.
     if (-hit.normal.y*PlayerControl.GravityDirection>0.7f)
		 {
		 LevelManager.player.SendMessage("PlayerStomp"); 
		 HitAnimation="Stomp";
		 // Doubling happens before TakeDamage, so a killing stomp drops the doubled count.
		 // Repeated stomps compound it: 1, 2, 4.
		 PickUpAmout*=2;
		 TakeDamage(PlayerControl.StompDamageAmount*2);
		 return;
		 }
	 else  { 
		 // Side contact pushes the player by the sign of the normal's x and sends a negative
		 // DamageAmount to the player.
		 PlayerControl.HitDirection = (int)Mathf.Sign(hit.normal.x);
		 LevelManager.player.SendMessage("TakeDamage",-DamageAmount);
		 EnemyRenderer.materials[1].mainTexture  = this.EyeTextures[1]; 
		 }
	}
	if (collision.gameObject.CompareTag("PlayerProjectile"))
	{
	collision.gameObject.SendMessage("ProjectileDeath");
	HitAnimation="Hit";
	TakeDamage(PlayerControl.GunDamageAmount);
	}
	else if (collision.gameObject.CompareTag("BulletBoxProjectile"))
	{
	HitAnimation="Hit";
	TakeDamage(1);
	}
	else if (collision.gameObject.CompareTag("Enemy"))
	TurnAround();
	}
	
	public void OnCollisionStay() 
	{
	// Any ongoing contact marks the enemy as grounded, which enables patrol hops.
	OnGround=true; 
	}
	
	public void OnCollisionExit() 
	{
	SuperJumpSpeedModifier=0;
	OnGround=false; 
	}
	
	}
