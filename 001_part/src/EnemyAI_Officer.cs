/*
 * Runs one enemy that waits until ActivateAI is called. Each physics step it then keeps the enemy
 * on the z=0 plane, caps its velocity, and either plays out a hit reaction or runs blinking,
 * patrolling, pursuing and shooting as the Patroller, Pursuer and Shooter flags allow. The
 * counters HitCounter, ShootingCounter and BlinkCounter measure time in FixedUpdate steps.
 * MovementDirection is the shared sign that patrol, pursuit, turning and projectiles all read.
 * Collisions drive the rest: stomps and projectiles call TakeDamage, which can end in KillEnemy
 * spawning drops and debris before the object is destroyed.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class EnemyAI_Officer : MonoBehaviour
{
    public bool Patroller;
    
    public bool Pursuer;
    public bool Shooter;
    public float Speed = 20f;
    public float HitPoints = 3;
    public int PickUpAmout = 1;
    /// <summary>
    /// Length of the hit reaction in FixedUpdate steps; UpdateHit ends it once HitCounter exceeds
    /// this, so the default 50 lasts 51 steps.
    /// </summary>
    public int HitDuration = 50;
    /// <summary>
    /// World units the patrol extends to the right of the spawn x; Awake builds MinX and MaxX from
    /// it.
    /// </summary>
    public int PatrolDistance = 80;
    /// <summary>
    /// Steps between shots; UpdateShoot fires once ShootingCounter passes this value.
    /// </summary>
    public int ShootingFrequency = 200;
    public int ProjectileSpeed = 50;
    /// <summary>
    /// Sent to the player negated on side contact, so by default the player receives -1.
    /// </summary>
    private float DamageAmount = 1;
    public AudioClip HitSound;
    public AudioClip ShootSound;
    public AudioClip JumpSound;
    public Transform SparkFX;
    public Transform PickUp;
    public GameObject EnemyObject;
    public Renderer EnemyRenderer;
    public Renderer AlarmObject;
    public Transform Projectile;
    public Transform DeathFX;
    public Transform[] DeathObject;
    public Texture[] EyeTextures;
    private Transform EnemyTransform;
    private Rigidbody EnemyRigidBody;
    private bool Active = false;
    private string HitAnimation;
    /// <summary>
    /// -1 for left and 1 for right. It starts at -1, so the first TurnAround in ActivateAI flips it
    /// to 1 and the enemy begins by walking right towards MaxX.
    /// </summary>
    private int MovementDirection = -1;
    /// <summary>
    /// Extra patrol and pursuit force from a superjump field, cleared whenever any collision ends.
    /// </summary>
    private int SuperJumpSpeedModifier = 0;
    private bool TurningAround = false;
    private float SlopeAngle;
    private bool OnGround = false;
    private bool EnemyHit = false;
    private bool PursuitActive = false;
    private int HitCounter = 0;
    private int ShootingCounter = 0;
    private float MinX;
    private float MaxX;
    private int BlinkCounter = 0;
    private int ChangeInterval = 0;
    private int index = 0;
    /// <summary>
    /// Index into EyeTextures shown between blinks; it becomes 2 when pursuit starts, so a pursuer
    /// needs at least three eye textures.
    /// </summary>
    private int EyeExpression = 0;
    private bool EnemyDead = false;
    /// <summary>
    /// Only ever set to true in this class; once set, patrol and pursuit stop adding walking force.
    /// </summary>
    private bool UpsideDown = false;
    private Transform PowerUp;
    private Transform PickUpResource;
    private Transform HitSplash;
    private ParticleEmitter HitSplashEmitter;
    private Transform DebrisObject;
    private GameObject RunTimeScripts;
    
    public void Awake()
    {
        EnemyTransform = gameObject.transform;
        EnemyRigidBody = gameObject.rigidbody;
        
        // The body sleeps without gravity so the enemy hangs in place until ActivateAI turns
        // gravity back on.
        rigidbody.Sleep();
        rigidbody.useGravity = false;
        
        HitSplash = transform.Find("EnemyHitSplash");
        HitSplashEmitter = (ParticleEmitter)HitSplash.GetComponent(typeof(ParticleEmitter));
        
        // Patrol bounds run from the spawn x to spawn x plus PatrolDistance, e.g. spawn 10 with 80
        // gives 10 to 90.
        MinX = EnemyTransform.position.x;
        MaxX = EnemyTransform.position.x + PatrolDistance;
        // Starting halfway makes the first shot come sooner: with 200, the counter goes from 100
        // past 200 in 101 steps.
        ShootingCounter = ShootingFrequency / 2;
        
        // The coin is the default drop used by the fallback branch in KillEnemy.
        PickUpResource = (Transform)Resources.Load("Objects/Coin", typeof(Transform));
        
        if(GameObject.Find("RunTimeScripts") != null)
        {
            RunTimeScripts = GameObject.Find("RunTimeScripts");
        }
        
        AlarmObject.audio.loop = true;
    }
    
    public void FixedUpdate()
    {
        // Nothing runs before activation, or when the time scale is below normal, as when slowed
        // or paused.
        if(Active && Time.timeScale >= 1)
        {
            Vector3 lPosition = transform.position;
            // Pins the enemy to the z=0 gameplay plane each step.
            lPosition.z = 0;
            transform.position = lPosition;
            
            Vector3 lVelocity = EnemyRigidBody.velocity;
            // Caps each velocity axis separately to the range -200 to 200.
            lVelocity.x = Mathf.Clamp(EnemyRigidBody.velocity.x, -200, 200);
            EnemyRigidBody.velocity = lVelocity;
            lVelocity = EnemyRigidBody.velocity;
            lVelocity.y = Mathf.Clamp(EnemyRigidBody.velocity.y, -200, 200);
            EnemyRigidBody.velocity = lVelocity;
            
            // A hit reaction replaces all other behaviour until UpdateHit clears EnemyHit.
            if(EnemyHit == true)
            {
                UpdateHit();
            }
            
            else
            {
                UpdateBlink();
            
                if(Patroller == true)
                {
                    // Patrol force is withheld during the half-second turn and while OnGround is
                    // false.
                    if(TurningAround == false && OnGround == true)
                    {
                        UpdatePatrol();
                    }
                }
                
                //pursuers wont go to pursuit until you step over their spot
                if(Pursuer == true)
                {
                    // Pursuit starts once the player is left of the enemy. It happens only once,
                    // since nothing here resets PursuitActive. It also ends patrolling for good
                    // and raises both speeds by half, e.g. 20 to 30 and 50 to 75.
                    if(PursuitActive == false && LevelManager.playerTransform.position.x < EnemyTransform.position.x)
                    {
                        Patroller = false;
                        PursuitActive = true;
                        ProjectileSpeed = (int)(ProjectileSpeed * 1.5f);
                        Speed = Speed * 1.5f;
                        EyeExpression = 2;
                        EnemyRenderer.materials[1].mainTexture = EyeTextures[EyeExpression];
                        AlarmObject.audio.Play();
                    }
                
                    if(PursuitActive == true)
                    {
                        UpdatePursuit();
                    }
                }
                
                if(Shooter == true)
                {
                    // Shooting pursuers fire only once pursuit has begun; other shooters fire on
                    // their own timer from activation.
                    if(Pursuer == true)
                    {
                        if(PursuitActive == true)
                        {
                            UpdateShoot();
                        }
                    }
                    
                    else
                    {
                        UpdateShoot();
                    }
                }
            }
        }
    }
    
    public void ActivateAI()
    {
        if(Active == false)
        {
            Active = true;
            EnemyRigidBody.useGravity = true;
            // Begins with a jump and flips MovementDirection from -1 to 1.
            StartCoroutine(TurnAround(true));
            EnemyObject.animation.Play("Walk");
        }
    }
    
    public void Jump()
    {
        if(EnemyHit == false)
        {
            // Velocity is cleared so the jump does not depend on earlier motion; GravityDirection
            // flips the push when gravity is inverted.
            EnemyRigidBody.velocity = Vector3.zero;
            EnemyRigidBody.AddForce(0, 300 * PlayerControl.GravityDirection, 0);
            audio.PlayOneShot(JumpSound);
        }
    }
    
    public void UpdateShoot()
    {
        ShootingCounter += 1;
        
        if(ShootingCounter > ShootingFrequency)
        {
            // Non-pursuers snap to face the player just before firing; pursuers already set
            // MovementDirection towards the player in UpdatePursuit.
            if(Pursuer == false)
            {
                MovementDirection = 1;
                
                if(LevelManager.playerTransform.position.x < EnemyTransform.position.x)
                {
                    MovementDirection = -1;
                }
                
                // Direction 1 gives a yaw of 180 and direction -1 gives 0.
                int TargetAngle = 90 + MovementDirection * 90;
                Vector3 lEulers = EnemyObject.transform.localEulerAngles;
                lEulers.y = TargetAngle;
                EnemyObject.transform.localEulerAngles = lEulers;
            }
            
            Shoot();
        }
    }
    
    public void Shoot()
    {
        audio.PlayOneShot(ShootSound);
        
        // The interval restarts here whether the shot came from UpdateShoot or UpdateHit.
        ShootingCounter = 0;
        
        Transform Shot = null;
        
        //Get projectile
        Shot = (Transform)Instantiate(this.Projectile, transform.position, Quaternion.identity);
        // The shot travels only along x at MovementDirection times ProjectileSpeed, e.g. -1 * 75 =
        // -75 after pursuit starts.
        Shot.rigidbody.velocity = Vector3.right * MovementDirection * ProjectileSpeed;
        
        //Ignore collisions with self for shooting under platforms.
        Physics.IgnoreCollision(Shot.gameObject.collider, gameObject.collider);
    }
    
    public void UpdatePatrol()
    {
        // Both bound checks also require moving outward, so an enemy that has already turned back
        // is not turned again while it is still outside the range.
        if(EnemyTransform.position.x > MaxX && MovementDirection == 1)
        {
            StartCoroutine(TurnAround(true));
        }
        
        if(EnemyTransform.position.x < MinX && MovementDirection == -1)
        {
            StartCoroutine(TurnAround(true));
        }
        
        if(UpsideDown == false)
        {
            // Force is Speed plus any superjump bonus, e.g. 20 + 30 = 50 pushing right when the
            // direction is 1.
            rigidbody.AddForce(Vector3.right * (MovementDirection * (Speed + SuperJumpSpeedModifier)));
        }
    }

    //Pursuers move towards player
    public void UpdatePursuit()
    {
        AnimateAlarm();
        
        MovementDirection = 1;
        
        // Direction is chosen again every step, so the pursuer always pushes towards the player's
        // x.
        if(LevelManager.playerTransform.position.x < EnemyTransform.position.x)
        {
            MovementDirection = -1;
        }
        
        if(UpsideDown == false)
        {
            EnemyRigidBody.AddForce(Vector3.right * (MovementDirection * (Speed + SuperJumpSpeedModifier)));
        }
        
        // Eases the whole enemy's yaw towards 0 when moving right or -180 when moving left,
        // covering 7.5 × deltaTime of the remaining angle each step rather than snapping.
        float TargetAngle = Mathf.LerpAngle(EnemyTransform.localEulerAngles.y, 90 * MovementDirection - 90, Time.deltaTime * 7.5f);
        Vector3 lEulers = EnemyTransform.localEulerAngles;
        lEulers.y = TargetAngle;
        EnemyTransform.localEulerAngles = lEulers;
    }
    
    public void AnimateAlarm()
    {
        // t rises from 0 to 1 over 0.2 s and falls back. For example, Time.time 0.3 gives PingPong
        // 0.1 and t 0.5, a colour halfway between red and blue.
        float t = Mathf.PingPong(Time.time, 0.2f) / 0.2f;
        
        AlarmObject.material.color = Color.Lerp(Color.red, Color.blue, t);
    }
    
    public IEnumerator TurnAround(bool ShouldJump)
    {
        // TurningAround keeps UpdatePatrol from running until the half-second wait ends.
        TurningAround = true;
        EnemyRigidBody.velocity = Vector3.zero;
        
        if(ShouldJump == true)
        {
            Jump();
        }
        
        MovementDirection = MovementDirection * -1;
        
        // Same yaw rule as UpdateShoot: 180 when facing right, 0 when facing left.
        int TargetAngle = 90 + MovementDirection * 90;
        Vector3 lEulers = EnemyObject.transform.localEulerAngles;
        lEulers.y = TargetAngle; 
        EnemyObject.transform.localEulerAngles = lEulers;
        
        yield return new WaitForSeconds(0.5f);
        
        TurningAround = false;
    }
    
    //Gets called when entering superjump field
    public void EnterSuperJump(int SpeedAmount)
    {
        //If the field is facing the other direction the agent is facing, ignore. otherwise, add it.
        if(MovementDirection == Mathf.Sign(SpeedAmount))
        {
            // Mathf.Sign returns 1 for zero, so a zero field matches a right-moving enemy and sets
            // the bonus to 0.
            SuperJumpSpeedModifier = Mathf.Abs(SpeedAmount);
        }
    }
    
    public void ResetAlarm()
    {
        AlarmObject.material.color = Color.blue;
    }

    public void UpdateBlink()
    {   
        // Alternates two states. Texture 1 is held for 10 to 19 steps, then the current
        // EyeExpression for 40 to 59 steps, because integer Random.Range excludes its upper bound.
        BlinkCounter += 1;
        
        if(BlinkCounter > ChangeInterval)
        {
            if(index == 0)
            {
                index = 1;
                EnemyRenderer.materials[1].mainTexture = EyeTextures[1];
                ChangeInterval = 15 + UnityEngine.Random.Range(-5, 5);
                BlinkCounter = 0;
            }
            
            else if(index == 1)
            {
                index = 0;
                EnemyRenderer.materials[1].mainTexture = EyeTextures[EyeExpression];
                ChangeInterval = 50 + UnityEngine.Random.Range(-10, 10);
                BlinkCounter = 0;
            }
        }
    }

    /// <summary>
    /// The caller must set HitAnimation before this runs; each collision path in OnCollisionEnter
    /// sets it first.
    /// </summary>
    public void TakeDamage(float Amount)
    {
        EnemyRigidBody.velocity = Vector3.zero;
        audio.PlayOneShot(HitSound);
        EnemyObject.animation.Play(HitAnimation);
        HitSplashEmitter.emit = true;
        HitPoints -= Amount;
        EnemyHit = true;
        
        // Both counters restart, so the reaction lasts a full HitDuration and the only shot when
        // it ends is the one UpdateHit makes.
        ShootingCounter = 0;
        HitCounter = 0;
        
        EnemyRenderer.materials[1].mainTexture = EyeTextures[1];
        
        EnemyRigidBody.velocity = Vector3.zero;
        
        if(HitPoints <= 0)
        {
            // EnemyDead stops a second kill if more damage arrives before the deferred Destroy
            // takes effect.
            if(EnemyDead == false)
            {
                KillEnemy();
            }
        }
    }
    
    public void UpdateHit()
    {
        HitCounter += 1;
        AnimateAlarm();
        
        // On recovery the eyes, blink timer and alarm colour return to their idle state.
        if(HitCounter > HitDuration)
        {
            EnemyObject.animation.Play("Walk");
            HitCounter = 0;
            ShootingCounter = 0;
            EnemyHit = false;
            HitSplashEmitter.emit = false;
            ResetAlarm();
            index = 0;
            EnemyRenderer.materials[1].mainTexture = EyeTextures[EyeExpression];
            ChangeInterval = 50 + UnityEngine.Random.Range(-10, 10);
            BlinkCounter = 0;
            // Calls Shoot directly, so recovering from a hit fires one projectile whatever the
            // Shooter flag is.
            Shoot();
        }
    }
    
    public void KillEnemy()
    {
        EnemyDead = true;
        
        //Get killed enemies for level stats.
        LevelManager.EnemiesKilled += 1;
        
        //Get world killed enemies for world stats.
        int TotalEnemiesDestroyed = PlayerPrefs.GetInt("TotalEnemiesDestroyed");
        // PlayerPrefs.GetInt gives 0 for a missing key, so the first kill stores 1.
        TotalEnemiesDestroyed += 1;
        PlayerPrefs.SetInt("TotalEnemiesDestroyed", TotalEnemiesDestroyed);
        
        //Check to see if any achievements are unlocked
        if(RunTimeScripts != null) RunTimeScripts.SendMessage("EnemyAchievements");
        
        //Spawn pickups.
        Vector3 SpawnPosition = EnemyTransform.position;
        int EnergyCubes = 0;
        
        // Reads the ammo for the selected gun. Any gun value other than 0 to 4 leaves EnergyCubes
        // at 0, which counts as low ammo below.
        int Gun = PlayerPrefs.GetInt("CurrentGun");
        if(Gun == 0)
        {
            EnergyCubes = PlayerPrefs.GetInt("GunAmmo");
        }
        
        else if(Gun == 1)
        {
            EnergyCubes = PlayerPrefs.GetInt("LaserAmmo");
        }
        
        else if(Gun == 2)
        {
            EnergyCubes = PlayerPrefs.GetInt("ShotgunAmmo");
        }
        
        else if(Gun == 3)
        {
            EnergyCubes = PlayerPrefs.GetInt("DoubleLaserAmmo");
        }
        
        else if(Gun == 4)
        {
            EnergyCubes = PlayerPrefs.GetInt("BazookaAmmo");
        }
        
        
     // Drop priority: a battery if stored health is 0 or less and its chance roll passes.
     // Otherwise an energy cube if ammo is 3 or less and its roll passes. Otherwise PickUpAmout
     // coins.
     if((PlayerPrefs.GetInt("PlayerHealth") <= 0) && Globals.GetDropChance("EnemyHealthDrop", 0.5f) > UnityEngine.Random.value)
        {
            PickUpResource = (Transform)Resources.Load("Objects/EnergyBattEnemyDrop", typeof(Transform));
            
            PickUp = (Transform)Instantiate(PickUpResource, SpawnPosition, Quaternion.identity);
            
            PickUp.audio.Play();
            
            float LocalizedRandomVelocityF = UnityEngine.Random.Range(-1f, 1f);
            float LocalizedRandomVelocityU = UnityEngine.Random.Range(0.2f, 1f);
            
            // Launches the drop towards PlayerControl.direction with x speed 16 to 80 and speed 40
            // to 120 along gravity, e.g. U 0.5 and F 0 give (40 × direction, 80 × gravity).
            PickUp.rigidbody.velocity = new Vector3(LocalizedRandomVelocityU * PlayerControl.direction, (1.0F + LocalizedRandomVelocityF * 0.5F) * PlayerControl.GravityDirection, 0.0F) * 80;
            PickUp.rigidbody.angularVelocity = new Vector3(LocalizedRandomVelocityF, LocalizedRandomVelocityU, LocalizedRandomVelocityF) * 50;
        }
        
        else if(EnergyCubes <= 3 && Globals.GetDropChance("EnemyAmmoDrop", 0.5f) > UnityEngine.Random.value)
        {
            PickUpResource = (Transform)Resources.Load("Objects/EnergyCubeEnemyDrop", typeof(Transform));
            
            PickUp = (Transform)Instantiate(PickUpResource, SpawnPosition, Quaternion.identity);
            
            PickUp.audio.Play();
            
            float LocalizedRandomVelocityF = UnityEngine.Random.Range(-1f, 1f);
            float LocalizedRandomVelocityU = UnityEngine.Random.Range(0.2f, 1f);
            
            PickUp.rigidbody.velocity = new Vector3(LocalizedRandomVelocityU * PlayerControl.direction, (1.0F + LocalizedRandomVelocityF * 0.5F) * PlayerControl.GravityDirection, 0.0F) * 80;
            PickUp.rigidbody.angularVelocity = new Vector3(LocalizedRandomVelocityF, LocalizedRandomVelocityU, LocalizedRandomVelocityF) * 50;
        }
        
        else
        {
            // PickUpAmout is doubled before a stomp's damage, so a killing stomp drops twice the
            // coins.
            for (int i = 0; i < PickUpAmout; i++)
            {
                PickUp = (Transform)Instantiate(PickUpResource, SpawnPosition, Quaternion.identity);
                
                PickUp.audio.Play();
                
                float LocalizedRandomVelocityF = UnityEngine.Random.Range(-1f, 1f);
                float LocalizedRandomVelocityU = UnityEngine.Random.Range(0.2f, 1f);
                
                // Horizontal speed grows with i, so the first coin flies straight up and later
                // ones fan out, e.g. i 3 with U 1 gives 1 × 3 × 0.2 × 80 = 48.
                PickUp.rigidbody.velocity = new Vector3(LocalizedRandomVelocityU * i * 0.2f * PlayerControl.direction, (1.0F + LocalizedRandomVelocityF * 0.5F) * PlayerControl.GravityDirection, 0.0F) * 80;
                PickUp.rigidbody.angularVelocity = new Vector3(LocalizedRandomVelocityF, LocalizedRandomVelocityU, LocalizedRandomVelocityF) * 50;
            }
        }
        
        for (int i = 0; i < DeathObject.Length; i++)
        {
            //Spawn debris shards
            DebrisObject = (Transform)Instantiate(DeathObject[i], transform.position, Quaternion.identity);
            
            float LocalizedRandomVelocityF = UnityEngine.Random.Range(-1f, 1f);
            float LocalizedRandomVelocityU = UnityEngine.Random.Range(0.2f, 1f);
            
            // Debris spreads randomly in x and z, with a fixed speed of 50 along gravity.
            DebrisObject.rigidbody.velocity = new Vector3(LocalizedRandomVelocityF, 1.0F * PlayerControl.GravityDirection, LocalizedRandomVelocityU) * 50;
            DebrisObject.rigidbody.angularVelocity = new Vector3(LocalizedRandomVelocityF, LocalizedRandomVelocityU, LocalizedRandomVelocityF) * 150;
            
            // Shards pass through the player and are removed after 3 seconds.
            Physics.IgnoreCollision(DebrisObject.gameObject.collider, LevelManager.player.collider);
            
            Destroy(DebrisObject.gameObject, 3);
        }
        
        
        Instantiate(DeathFX, transform.position, Quaternion.identity);
        
        Destroy(gameObject);
    }
    
    public void OnCollisionEnter(Collision collision)
    {
        // Only the first contact point is used for every test below.
        ContactPoint contact = collision.contacts[0];
        
        //Check to see if the surface is flat ground or ceiling.
        if(Mathf.Abs(contact.normal.y) > 0.9f && collision.gameObject.CompareTag("Ground"))
        {
            //Walking on the ceiling. Officers are turning around forever
            if(contact.normal.y < 0)
            {
                // A ceiling contact while upright (z near 0), or a floor contact while rolled over
                // (z between 179 and 181), marks the enemy upside down.
                if(EnemyTransform.localEulerAngles.z < 1 || EnemyTransform.localEulerAngles.z > 359)
                {
                    if(EnemyTransform.localEulerAngles.z > -1)
                    {   
                        UpsideDown = true;
                    }
                }
            }
            
            if(contact.normal.y > 0)
            {
                if(EnemyTransform.localEulerAngles.z < 181)
                {
                    if(EnemyTransform.localEulerAngles.z > 179)
                    {   
                        UpsideDown = true;
                    }
                }
            }
        }
        
        //Player collisions/stomps
        if(collision.gameObject.CompareTag("Player"))
        {
            // A stomp is a contact whose normal points against the gravity direction, e.g. gravity
            // 1 and normal y -1 give 1 > 0.5; other player contacts take the side branch.
            if(-contact.normal.y * PlayerControl.GravityDirection > 0.5f)
            {
                LevelManager.player.SendMessage("PlayerStomp");
                
                HitAnimation = "Stomp";
                
                // Doubled before TakeDamage, so KillEnemy spawns twice the coins if this stomp
                // kills.
                PickUpAmout *= 2;
                
                TakeDamage(PlayerControl.StompDamageAmount * 2);
            }
            
            else
            {
                // The player is knocked towards the sign of the contact normal's x.
                PlayerControl.HitDirection = (int)Mathf.Sign(contact.normal.x);
                
                LevelManager.player.SendMessage("TakeDamage", -DamageAmount);
                
                EnemyRenderer.materials[1].mainTexture = EyeTextures[1];
                
                EnemyRigidBody.velocity = Vector3.zero;
                // The enemy bounces with force 200 along HitDirection and 300 along gravity.
                EnemyRigidBody.AddForce((PlayerControl.HitDirection * 200), 300 * PlayerControl.GravityDirection, 0);
            }
        }
        
        if(collision.gameObject.CompareTag("PlayerProjectile"))
        {
            collision.gameObject.SendMessage("ProjectileDeath");
            
            HitAnimation = "Hit";
            
            TakeDamage(PlayerControl.GunDamageAmount);
        }
        
        else if(collision.gameObject.CompareTag("BulletBoxProjectile"))
        {
            HitAnimation = "Hit";
            
            TakeDamage(1);
        }

        //Make enemies turn around on collision
        if(collision.gameObject.CompareTag("Enemy"))
        {
            // No jump here, so bumping another enemy only flips its direction.
            StartCoroutine(TurnAround(false));
        }
    }
    
    public void OnCollisionStay()
    {
        // Any ongoing contact counts as ground, including walls and the player.
        OnGround = true;
    }
    
    public void OnCollisionExit()
    {
        // Leaving any collider clears the superjump bonus and the ground flag, even if other
        // contacts remain.
        SuperJumpSpeedModifier = 0;
        OnGround = false;
    }
}
