/*
 * Runs an enemy turret that stays idle until ActivateAI is called, then acts once per physics step
 * while timeScale is at least 1. Auto-fire turrets spin and shoot along local x on a step counter.
 * Aiming turrets face the player, stretch a laser to the first ray hit and shoot when that hit is
 * within 100 units. Boss turrets skip both modes and expose BossShoot instead. Stomps and player
 * projectiles go through TakeDamage, which stuns aiming turrets through UpdateHit and calls
 * KillEnemy at zero hit points. KillEnemy records the kill, scatters pickups, debris and effects,
 * and destroys Root.
 */
using UnityEngine;

public class Turret : MonoBehaviour
{
	public bool AutoFire;
	public bool Boss;
	public int ProjectileSpeed = 30;
	public Transform Projectile;
	public Transform SparkFX;
	public Transform DeathFX;
	public Transform[] DeathObject;
	public Transform PickUp;
	public int PickUpAmout = 3;
	/// <summary>
	/// TakeDamage truncates the remaining points to int. For example, 3 minus 1.5 leaves 1, and a
	/// second 1.5 gives -0.5, which is stored as 0 and kills.
	/// </summary>
	public int HitPoints = 3;
	/// <summary>
	/// This is the number of physics steps between shots, because the counter must exceed it. A
	/// value of 100 means one shot every 101 counted steps.
	/// </summary>
	public int ShootingFequency = 100;
	public float DamageAmount = 1.5f;
	
	public GameObject Root;
	public AudioClip HitSound;
	
	private GameObject target;
	
	private Transform laser;
	private int TurretCounter;
	private bool Active;
	/// <summary>
	/// The same counter times the stun for aiming turrets and the hit splash for auto-fire turrets.
	/// </summary>
	private int HitCounter;
	private bool EnemyHit;
	
	private ParticleEmitter HitSplashEmitter;
	private Transform HitSplash;
	
	private Transform DebrisObject;
	private Transform ParentObject;
	private Transform MeshObject;
	
	private int layer1  = 16;
	private int layer2  = 17;
	private int layerMask;
	private GameObject RunTimeScripts;
	
	
	public void Awake ()
	{
		target = GameObject.Find("Player");
		laser = transform.Find("Turret_Laser");
		HitSplash = transform.Find("EnemyHitSplash");
		// Awake needs children named Turret_Laser and EnemyHitSplash, and EnemyHitSplash must
		// carry a ParticleEmitter. Aiming turrets also need TurretMesh, because Shoot animates it.
		HitSplashEmitter = (ParticleEmitter)HitSplash.GetComponent(typeof(ParticleEmitter));
		
		if(!AutoFire)
			MeshObject = transform.Find("TurretMesh");
		
		// Hit and shot animations for auto-fire turrets, BossShoot and TakeDamage play on this
		// parent, so the parent needs an Animation component.
		this.ParentObject = transform.parent;
		
		// RunTimeScripts is optional here, and KillEnemy checks it for null before sending.
		if(GameObject.Find("RunTimeScripts") != null)
			RunTimeScripts = GameObject.Find("RunTimeScripts");
		
		// Starting the counter full lets the first counted step after activation shoot at once.
		TurretCounter = ShootingFequency;
		
		// The mask covers every layer except 16 and 17, so the laser ray passes through objects on
		// those two layers.
		layerMask = ~((1 << layer1) | (1 << layer2));
	}
	
	public void FixedUpdate()
	{
		// While paused or slowed, everything freezes, counters and stun included.
		if(Active && Time.timeScale >= 1)
		{
			// A stun takes priority over shooting, and bosses still recover through UpdateHit.
			if(EnemyHit)
			{
				UpdateHit ();
			}
			
			else if(!Boss)
			{
				if(AutoFire)
				{
					// The turret spins at 50 degrees per second, clockwise about local z.
					transform.Rotate( new Vector3 (0, 0, 1) * Time.deltaTime* -50);
					// Auto-fire turrets are not stunned, so their hit splash is stopped here after
					// as many steps as a stun lasts.
					if(HitSplashEmitter.emit && ++HitCounter > 30)
					{
						HitCounter = 0;
						HitSplashEmitter.emit = false;
					}
					TurretCounter +=1;
					
					if(TurretCounter > ShootingFequency)
					{
						Shoot (new Vector3(1,0,0));
						TurretCounter = 0;
					}
				}
				else
					LookAndShoot ();
			}
		}
	}
	
	/// <summary>
	/// Repeated calls do nothing. An auto-fire turret shoots once here, and because its counter
	/// starts at ShootingFequency, it also fires on its first physics step.
	/// </summary>
	public void ActivateAI ()
	{
		if(!Active)
		{
			Active = true;
			
			if(AutoFire)
				Shoot (new Vector3(1,0,0));
		}
	}
	
	public void LookAndShoot ()
	{
		// The ray starts at the laser and runs along the turret's forward axis for up to 1000
		// units. On a miss, the laser and counter stay unchanged.
		transform.LookAt(LevelManager.playerTransform);
		
		Vector3 ShootingDirection = transform.TransformDirection (new Vector3(0,0,1));
		RaycastHit hit;
		
		if(Physics.Raycast(laser.position, ShootingDirection, out hit, 1000, layerMask))
		{
			float hitDist = hit.distance;
			Vector3 laserScale = laser.localScale;
			laserScale.z = hitDist;
			laser.localScale = laserScale;
			
			// The distance belongs to whatever the ray hits first, not only the player. Hits at
			// 100 units or more reset the counter and shrink the laser's z scale back to 1.
			if(hit.distance < 100)
			{
				TurretCounter +=1;
				
				if(TurretCounter > ShootingFequency)
				{
					Shoot (new Vector3(0,0,1));
					TurretCounter = 0;
				}
				
			}
			
			else
			{
				TurretCounter = 0;
				Vector3 resetScale = laser.localScale;
				resetScale.z = 1;
				laser.localScale = resetScale;
			}
		}
	}
	
	/// <summary>
	/// ShootingDirection is local and is turned into world space. The projectile starts at the
	/// laser and needs a Rigidbody, and its speed is ProjectileSpeed.
	/// </summary>
	public void Shoot (Vector3 ShootingDirection)
	{
		Vector3 direction = transform.TransformDirection (ShootingDirection);
		
		Transform shell = null;
		shell = (Transform)Instantiate (Projectile, laser.position, Quaternion.identity);
		shell.rigidbody.velocity = direction * ProjectileSpeed;
		
		if(AutoFire)
			ParentObject.animation.Play("SquashHit_Unit1");
		
		else
			MeshObject.animation.Play("SquashHit_Unit1");
		
	}
	
	/// <summary>
	/// The boss always fires along local forward and always animates the parent.
	/// </summary>
	public void BossShoot ()
	{
		Vector3 direction = transform.TransformDirection (new Vector3(0,0,1));
		
		Transform shell = null;
		shell = (Transform)Instantiate (Projectile, laser.position, Quaternion.identity);
		shell.rigidbody.velocity = direction * ProjectileSpeed;
		
		ParentObject.animation.Play("SquashHit_Unit1");
	}
	
	/// <summary>
	/// Five sparks fly out against gravity without colliding with the turret, and each is destroyed
	/// after 0.8 to 1.2 seconds.
	/// </summary>
	public void MakeSparks ()
	{
		Transform spark = null;
		
		for (int counter = 0; counter < 5; counter++)
		{
			spark = (Transform)Instantiate (SparkFX, this.transform.position, Quaternion.identity);
			
			Physics.IgnoreCollision(spark.gameObject.collider, this.collider);
			// These are integer Range overloads, so they give whole numbers with the maximum
			// excluded, for example -30 to 29 sideways.
			spark.rigidbody.velocity = new Vector3(Random.Range(-30, 30), Random.Range(40, 80)*-Mathf.Sign(Physics.gravity.y), Random.Range(-20, 20));
			Destroy (spark.gameObject, Random.Range(0.8f, 1.2f));
		}
	}
	
	public void TakeDamage (float Amount)
	{
		audio.PlayOneShot(HitSound);
		ParentObject.animation.Play("SquashHit_Unit1");
		HitSplashEmitter.emit = true;
		
		// A hit shrinks the laser's z scale to 1 until the next raycast stretches it again.
		Vector3 laserScale = laser.localScale;
		laserScale.z = 1;
		laser.localScale = laserScale;
		
		HitPoints = (int)(HitPoints - Amount);
		
		// Only aiming turrets are stunned; the laser is hidden until UpdateHit clears EnemyHit
		// and shows it again.
		if(!AutoFire)
		{
			EnemyHit = true;
			laser.renderer.enabled = false;
			HitCounter = 0;
		}
		
		if(HitPoints <= 0)
			KillEnemy ();
		
	}
	
	/// <summary>
	/// Runs each physics step while stunned. The counter goes from 1 to 31, so the stun lasts 31
	/// steps, and then the splash stops and the laser shows again.
	/// </summary>
	public void UpdateHit ()
	{
		HitCounter +=1;
		
		if(HitCounter > 30)
		{
			HitCounter = 0;
			EnemyHit = false;
			HitSplashEmitter.emit = false;
			laser.renderer.enabled = true;
		}
	}
	
	/// <summary>
	/// Counts the kill both for this session and in the saved lifetime total, and then tells
	/// RunTimeScripts, if present, to check achievements.
	/// </summary>
	public void KillEnemy ()
	{
		LevelManager.EnemiesKilled +=1;
		
		int EnemiesDestroyed = PlayerPrefs.GetInt("TotalEnemiesDestroyed");
		EnemiesDestroyed +=1;
		PlayerPrefs.SetInt("TotalEnemiesDestroyed", EnemiesDestroyed);
		if(RunTimeScripts != null)
			RunTimeScripts.SendMessage("EnemyAchievements");
		
		Transform PickUpObject = null;
		
		for (int counter = 0; counter < PickUpAmout; counter++)
		{
			PickUpObject = (Transform)Instantiate (PickUp, this.transform.position, Quaternion.identity);
			float rand1 =  Random.Range(-1.0f,1.0f);
			float rand2 =  Random.Range(-1.0f,1.0f);
			// Sideways spread grows with the pickup count. With 3 pickups, x is at most ±15 and
			// vertical speed is 50 to 100 along PlayerControl.GravityDirection.
			PickUpObject.rigidbody.velocity = new Vector3 (rand2*PickUpAmout*0.1f, (1.5f+ rand1*0.5f)*PlayerControl.GravityDirection, 0)*50;
			PickUpObject.rigidbody.angularVelocity = new Vector3 (rand1, rand2, rand1)*50;
		}
		
		for (int counter = 0; counter < DeathObject.Length; counter++)
		{
			DebrisObject= (Transform)Instantiate (DeathObject[counter], this.transform.position, Quaternion.identity);
			float rand1 =  Random.Range(-1.0f,1.0f);
			float rand2 =  Random.Range(-1.0f,1.0f);
			// Debris flies up to ±150 on x and z and at 75 vertically, passes through the player,
			// and is destroyed after 3 seconds.
			DebrisObject.rigidbody.velocity = new Vector3 (rand1, (0.5f)*PlayerControl.GravityDirection, rand2)*150;
			DebrisObject.rigidbody.angularVelocity = new Vector3 (rand1, rand2, rand1)*150;
			Physics.IgnoreCollision(DebrisObject.gameObject.collider, LevelManager.player.collider);
			Destroy (DebrisObject.gameObject, 3);
		}
		
		Instantiate (DeathFX, this.transform.position, Quaternion.identity);
		MakeSparks ();
		
		// Root must be set, because destroying it is what removes the turret.
		Destroy (Root);
	}
	
	public void OnCollisionEnter(Collision collision)
	{
		ContactPoint contact = collision.contacts[0];
		
		if (collision.gameObject.CompareTag("Player"))
		{
			// A contact counts as a stomp when the normal's vertical part, negated and scaled by
			// GravityDirection, exceeds 0.7. That is roughly within 45 degrees of vertical.
			if( -contact.normal.y*PlayerControl.GravityDirection > 0.7f)
			{
				LevelManager.player.SendMessage("PlayerStomp");
				TakeDamage(PlayerControl.StompDamageAmount);
			}
			
			else
			{
				// On a side hit, the player's knockback side is taken from the sign of the
				// normal's x, and the player's TakeDamage receives DamageAmount as a negative
				// number.
				PlayerControl.HitDirection = (int)Mathf.Sign(contact.normal.x);
				LevelManager.player.SendMessage("TakeDamage", -DamageAmount);
			}
		}
		
		// A player projectile deals gun damage and is then told to run its own ProjectileDeath.
		if (collision.gameObject.tag == "PlayerProjectile")
		{
			TakeDamage(PlayerControl.GunDamageAmount);
			collision.gameObject.SendMessage("ProjectileDeath");
		}
		
	}
}
