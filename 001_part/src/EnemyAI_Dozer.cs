/*
 * Drives a ground enemy that, once activated, shuttles between its spawn x and a point
 * PatrolDistance further right, charging one way and backing up with a flashing alarm the other.
 * FixedUpdate is the per-step hub: it pins the body to z = 0, clamps velocity and runs the eye
 * blink. It then either plays out a hit reaction, holds still while a TurnAround coroutine waits,
 * or pushes the patrol force. Collisions feed TakeDamage, which sets the hit state that UpdateHit
 * later clears and calls KillEnemy once hit points reach zero. KillEnemy records the kill in
 * shared counters and saved prefs, scatters pickups and debris, and destroys the object.
 */
using UnityEngine;
using UnityScript;
using UnityScript.Lang;
using System.Collections;
using System;
using Boo.Lang.Runtime;

[Serializable]
public class EnemyAI_Dozer : MonoBehaviour
{
    public float ChargeSpeed = 20f;
    public float BackUpSpeed = 20f;
    /// <summary>
    /// Reduced by each hit in TakeDamage; the enemy dies on the hit that brings it to zero or
    /// below.
    /// </summary>
    public float HitPoints = 3;
    /// <summary>
    /// Number of copies of the default pickup (loaded in Awake) that KillEnemy scatters when
    /// neither the health drop nor the ammo drop is chosen.
    /// </summary>
    public int PickUpAmout = 1;
    public Transform SparkFX;
    public Transform PickUp;
    /// <summary>
    /// Width in world units of the patrol range, measured rightwards from the spawn x.
    /// </summary>
    public int PatrolDistance = 80;
    public GameObject EnemyObject;
    public Renderer EnemyRenderer;
    public Renderer AlarmObject;
    public Transform DeathFX;
    public Transform [] DeathObject;
    /// <summary>
    /// Index 1 is the blink and hit texture; index EyeExpression (left at 0 here) is the open-eye
    /// texture, so at least two entries are needed.
    /// </summary>
    public Texture [] EyeTextures;
    public AudioClip HitSound;
    public AudioClip IdleSound;
    public AudioClip ChargeSound;
    /// <summary>
    /// Sent negated to the player's TakeDamage on a side collision.
    /// </summary>
    private float DamageAmount = 1;
    private Transform EnemyTransform;
    private Rigidbody EnemyRigidBody;
    private bool Active;
    /// <summary>
    /// Clip name set by OnCollisionEnter just before each TakeDamage call, so the matching reaction
    /// ("Stomp" or "Hit") plays.
    /// </summary>
    private string HitAnimation;
    /// <summary>
    /// +1 moves right towards MaxX and -1 moves left back to MinX; it is flipped only inside
    /// TurnAround.
    /// </summary>
    private int MovementDirection = 1;
    private int SuperJumpSpeedModifier;
    /// <summary>
    /// True while a TurnAround coroutine is waiting; FixedUpdate holds the body still and skips
    /// patrol until it clears.
    /// </summary>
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
    private float Speed;
    private float offsetY;
    private bool EnemyDead;
    /// <summary>
    /// Set by OnCollisionEnter when the body lands on its top; nothing in this class clears it, so
    /// from then on UpdatePatrol stops pushing.
    /// </summary>
    private bool UpsideDown;
    private Transform PowerUp;
    private Transform PickUpResource;
    private Transform HitSplash;
    private ParticleEmitter HitSplashEmitter;
    private Transform DebrisObject;
    private GameObject RunTimeScripts;
    
    /// <summary>
    /// Keeps the body asleep and without gravity so the enemy stays frozen until ActivateAI, and
    /// fixes the patrol range from the spawn x: spawning at x = 40 with PatrolDistance 80 gives
    /// MinX 40 and MaxX 120.
    /// </summary>
    public virtual void Awake() {
        EnemyTransform = this.gameObject.transform;
        EnemyRigidBody = this.gameObject.rigidbody;
        this.rigidbody.Sleep();
        this.rigidbody.useGravity = false;
        HitSplash = this.transform.Find("EnemyHitSplash");
        HitSplashEmitter = (ParticleEmitter)HitSplash.GetComponent(typeof(ParticleEmitter));
        MinX = EnemyTransform.position.x;
        MaxX = EnemyTransform.position.x + PatrolDistance;
        // The coin is the default drop; KillEnemy swaps in other prefabs for the health and ammo
        // cases.
        PickUpResource = (Transform)Resources.Load("Objects/Coin", typeof(Transform));
        Speed = ChargeSpeed;
        // RunTimeScripts is optional; KillEnemy checks it for null before sending the achievement
        // message.
        if(GameObject.Find("RunTimeScripts")!=null) RunTimeScripts = GameObject.Find("RunTimeScripts");
    }
    
    public virtual void FixedUpdate() {
        // Skipped while the AI is inactive or while time runs slower than normal, so pausing
        // freezes the patrol, blink and hit counters, which all count physics steps.
        if(Active && Time.timeScale >= 1) {
            Vector3 position = transform.position;
            // Pinning z and clamping each velocity axis to ±200 keep impacts from knocking the
            // body out of the play plane or launching it too fast.
            position.z = 0;
            transform.position = position;
            Vector3 velocity = EnemyRigidBody.velocity;
            velocity.x = Mathf.Clamp(velocity.x, -200, 200);
            EnemyRigidBody.velocity = velocity;
            velocity = EnemyRigidBody.velocity;
            velocity.y = Mathf.Clamp(velocity.y, -200, 200);
            EnemyRigidBody.velocity = velocity;
            UpdateBlink();
            // A hit reaction takes priority over patrolling; UpdateHit animates the alarm itself
            // in that case.
            if(EnemyHit) {
                UpdateHit();
            }           else {
                if(TurningAround) {
                    EnemyRigidBody.velocity = Vector3.zero;
                }               else if(OnGround) {
                    UpdatePatrol();
                }
                // The alarm flashes whenever the enemy travels left, which after the first cycle
                // is the backing-up leg.
                if(MovementDirection==-1) {
                    AnimateAlarm();
                }
            }
        }
    }
    
    /// <summary>
    /// The Active guard makes repeated calls harmless. Starting from MovementDirection 1, the first
    /// TurnAround flips it to -1 and waits half a second; the first patrol step left of MinX then
    /// turns it around again to charge right.
    /// </summary>
    public virtual void ActivateAI() {
        if(!Active) {
            Active = true;
            EnemyRigidBody.useGravity = true;
            StartCoroutine_Auto(TurnAround(false, 0.5f));
            this.audio.clip = IdleSound;
            this.audio.Play();
        }
    }
    
    /// <summary>
    /// Each TurnAround flips MovementDirection before waiting, so the border test that started it
    /// stops matching and only one coroutine starts per border crossing.
    /// </summary>
    public virtual void UpdatePatrol() {
        if(EnemyTransform.position.x > MaxX && MovementDirection == 1) {
            StartCoroutine_Auto(TurnAround(true, 2));
        }
        if(EnemyTransform.position.x < MinX && MovementDirection == -1) {
            StartCoroutine_Auto(TurnAround(false, 1));
        }
        float time = Time.time;
        // Scrolls material 3 in step with speed and direction: with Speed 20, direction 1 and time
        // 2.3 the product is -4.6, and Repeat maps it to 0.4.
        offsetY = Mathf.Repeat((time * ((Speed * -0.1f) * MovementDirection)), 1);
        EnemyRenderer.materials[3].SetTextureOffset("_MainTex", new Vector2(0, offsetY));
        if(!UpsideDown) {
            // A force each step rather than a set velocity, so gravity and knock-backs still act;
            // the ±200 clamp in FixedUpdate bounds the result.
            EnemyRigidBody.AddForce((Vector3.right * (MovementDirection * Speed)));
        }
    }
    
    /// <summary>
    /// BackUp true is used at MaxX and sets BackUpSpeed with the alarm sound and idle loop; false
    /// sets ChargeSpeed, silences the alarm and plays the charge sound. In both cases the body is
    /// stopped and held by FixedUpdate for rechargeTime seconds before patrol resumes.
    /// </summary>
    public virtual IEnumerator TurnAround(bool BackUp, float rechargeTime) {
        TurningAround = true;
        EnemyRigidBody.velocity = Vector3.zero;
        if(BackUp) {
            Speed = BackUpSpeed;
            AlarmObject.audio.Play();
            this.audio.clip = IdleSound;
            this.audio.Play();
        }       else {
            Speed = ChargeSpeed;
            AlarmObject.audio.Stop();
            ResetAlarm();
            this.audio.clip = ChargeSound;
            this.audio.Play();
        }
        MovementDirection *= -1;
        yield return new WaitForSeconds(rechargeTime);
        TurningAround = false;
    }
    
    public virtual void AnimateAlarm() {
        // PingPong over 0.5 s makes t rise from 0 to 1 and fall back each second, so the colour
        // sweeps red to blue and back: at time 0.25, t is 0.5, halfway between.
        float t = Mathf.PingPong(Time.time, 0.5f) / 0.5f;
        AlarmObject.material.color = Color.Lerp(Color.red, Color.blue, t);
    }
    
    public virtual void ResetAlarm() {
        AlarmObject.material.color = Color.blue;
    }
    
    /// <summary>
    /// Counts physics steps: the blink texture shows for 10 to 19 steps and the open eyes for 40 to
    /// 59, since the integer Random.Range excludes its upper bound. ChangeInterval starts at 0, so
    /// the first active step blinks at once.
    /// </summary>
    public virtual void UpdateBlink() {
        BlinkCounter++;
        if(BlinkCounter > ChangeInterval) {
            if(index == 0) {
                index = 1;
                EnemyRenderer.materials[1].mainTexture = EyeTextures[1];
                ChangeInterval = (15 + UnityEngine.Random.Range(-5, 5));
                BlinkCounter = 0;
            }           else if(index == 1) {
                index = 0;
                EnemyRenderer.materials[1].mainTexture = EyeTextures[EyeExpression];
                ChangeInterval = (50 + UnityEngine.Random.Range(-10, 10));
                BlinkCounter = 0;
            }
        }
    }
    
    /// <summary>
    /// Puts the enemy into the hit state that FixedUpdate hands to UpdateHit, restarting its timer
    /// on every hit. The EnemyDead flag stops a later hit, arriving before the object is destroyed,
    /// from running KillEnemy again.
    /// </summary>
    public virtual void TakeDamage(float Amount) {
        EnemyRigidBody.velocity = Vector3.zero;
        this.audio.PlayOneShot(HitSound);
        EnemyObject.animation.Play(HitAnimation);
        HitSplashEmitter.emit = true;
        HitPoints -= Amount;
        EnemyHit = true;
        ShootingCounter = 0;
        HitCounter = 0;
        EnemyRenderer.materials[1].mainTexture = EyeTextures[1];
        EnemyRigidBody.velocity = Vector3.zero;
        if(HitPoints <= 0 && !EnemyDead) {
            KillEnemy();
        }
    }
    
    /// <summary>
    /// On the 31st step after the last hit it restores the walk animation, stops the splash, resets
    /// the alarm colour and restarts the blink cycle on open eyes.
    /// </summary>
    public virtual void UpdateHit() {
        HitCounter++;
        AnimateAlarm();
        if(HitCounter > 30) {
            EnemyObject.animation.Play("Walk");
            HitCounter = 0;
            EnemyHit = false;
            HitSplashEmitter.emit = false;
            ResetAlarm();
            index = 0;
            EnemyRenderer.materials[1].mainTexture = EyeTextures[EyeExpression];
            ChangeInterval = (50 + UnityEngine.Random.Range(-10, 10));
            BlinkCounter = 0;
        }
    }
    
    /// <summary>
    /// Only one kind of drop is spawned: a health battery if the saved PlayerHealth is 0 or less
    /// and its roll passes, otherwise an ammo cube if the current gun holds 3 or fewer rounds and
    /// its roll passes, otherwise PickUpAmout default pickups.
    /// </summary>
    public virtual void KillEnemy() {
        EnemyDead = true;
        LevelManager.EnemiesKilled += 1;
        int totalDestroyed = PlayerPrefs.GetInt("TotalEnemiesDestroyed");
        totalDestroyed++;
        PlayerPrefs.SetInt("TotalEnemiesDestroyed", totalDestroyed);
        if(RunTimeScripts != null) RunTimeScripts.SendMessage("EnemyAchievements");
        Vector3 dropPosition = EnemyTransform.position;
        // A CurrentGun value outside 0 to 4 leaves AmmoCount at 0, which counts as low ammo below.
        int AmmoCount = 0;
        int currentGun = PlayerPrefs.GetInt("CurrentGun");
        if(currentGun == 0) {
            AmmoCount = PlayerPrefs.GetInt("GunAmmo");
        }       else if(currentGun == 1) {
            AmmoCount = PlayerPrefs.GetInt("LaserAmmo");
        }       else if(currentGun == 2) {
            AmmoCount = PlayerPrefs.GetInt("ShotgunAmmo");
        }       else if(currentGun == 3) {
            AmmoCount = PlayerPrefs.GetInt("DoubleLaserAmmo");
        }       else if(currentGun == 4) {
            AmmoCount = PlayerPrefs.GetInt("BazookaAmmo");
        }
        // The negated test passes when the roll is below the chance: with the fallback 0.5, a roll
        // of 0.3 drops and 0.7 does not.
        if(PlayerPrefs.GetInt("PlayerHealth") <= 0 && !(Globals.GetDropChance("EnemyHealthDrop", 0.5f) <= UnityEngine.Random.value)) {
            PickUpResource = (Transform)Resources.Load("Objects/EnergyBattEnemyDrop", typeof(Transform));
            this.PickUp = (Transform)UnityEngine.Object.Instantiate(PickUpResource, dropPosition, Quaternion.identity);
            this.PickUp.audio.Play();
            float vertical = UnityEngine.Random.Range(-1f, 1f);
            float horizontal = UnityEngine.Random.Range(0.2f, 1);
            // Launched towards the player's facing and against gravity: vertical in [-1, 1] gives
            // an upward factor from 0.5 to 1.5, times 80.
            this.PickUp.rigidbody.velocity = (new Vector3(horizontal * PlayerControl.direction, (1 + (vertical * 0.5f)) * PlayerControl.GravityDirection, 0)) * 80;
            this.PickUp.rigidbody.angularVelocity = (new Vector3(vertical, horizontal, vertical)) * 50;
        }       else if(AmmoCount <= 3 && !(Globals.GetDropChance("EnemyAmmoDrop", 0.5f) <= UnityEngine.Random.value)) {
            PickUpResource = (Transform)Resources.Load("Objects/EnergyCubeEnemyDrop", typeof(Transform));
            this.PickUp = (Transform)UnityEngine.Object.Instantiate(PickUpResource, dropPosition, Quaternion.identity);
            this.PickUp.audio.Play();
            float vertical = UnityEngine.Random.Range(-1f, 1f);
            float horizontal = UnityEngine.Random.Range(0.2f, 1);
            this.PickUp.rigidbody.velocity = (new Vector3(horizontal * PlayerControl.direction, (1 + (vertical * 0.5f)) * PlayerControl.GravityDirection, 0)) * 80;
            this.PickUp.rigidbody.angularVelocity = (new Vector3(vertical, horizontal, vertical)) * 50;
        }       else {
            for(int PickUpLoop = 0; PickUpLoop < PickUpAmout; PickUpLoop++) {
                this.PickUp = (Transform)UnityEngine.Object.Instantiate(PickUpResource, dropPosition, Quaternion.identity);
                this.PickUp.audio.Play();
                float vertical = UnityEngine.Random.Range(-1f, 1f);
                float horizontal = UnityEngine.Random.Range(0.2f, 1);
                // Horizontal speed grows with the loop index so the pickups fan out: the first
                // gets none, and the third with horizontal 0.5 gets 0.5 × 2 × 0.2 × 80 = 16 units
                // along the player's facing.
                this.PickUp.rigidbody.velocity = (new Vector3(horizontal * PickUpLoop * 0.2f * PlayerControl.direction, (1 + (vertical * 0.5f)) * PlayerControl.GravityDirection, 0)) * 80;
                this.PickUp.rigidbody.angularVelocity = (new Vector3(vertical, horizontal, vertical)) * 50;
            }
        }
        // Each debris piece flies at up to 150 units per axis, ignores collisions with the
        // player's collider, and is destroyed after 3 seconds.
        for(int deathLoop = 0; deathLoop < DeathObject.Length; deathLoop++) {
            DebrisObject = (Transform)UnityEngine.Object.Instantiate(DeathObject[deathLoop], this.transform.position, Quaternion.identity);
            float randomX = UnityEngine.Random.Range(-1f, 1f);
            float randomZ = UnityEngine.Random.Range(-1f, 1f);
            DebrisObject.rigidbody.velocity = (new Vector3(randomX, 0.5f * PlayerControl.GravityDirection, randomZ)) * 150;
            DebrisObject.rigidbody.angularVelocity = (new Vector3(randomX, randomZ, randomX)) * 150;
            Physics.IgnoreCollision(DebrisObject.gameObject.collider, LevelManager.player.collider);
            UnityEngine.Object.Destroy(DebrisObject.gameObject, 3);
        }
        UnityEngine.Object.Instantiate(DeathFX, this.transform.position, Quaternion.identity);
        // The enemy is destroyed only after the drops and effects have been spawned from its
        // position.
        UnityEngine.Object.Destroy(this.gameObject);
    }
    
    /// <summary>
    /// Only the first contact point is examined.
    /// </summary>
    public virtual void OnCollisionEnter(Collision collision) {
        ContactPoint contact = collision.contacts[0];
        // Only near-vertical contacts with Ground count: a normal pointing down while the body is
        // upright (z about 0) or up while it is turned over (z about 180) marks it as upside down.
        if(Mathf.Abs(contact.normal.y) > 0.9f && collision.gameObject.CompareTag("Ground")) {
            if(contact.normal.y < 0 && (EnemyTransform.localEulerAngles.z < 1 || EnemyTransform.localEulerAngles.z > 359)) {
                UpsideDown = true;
            }
            if(contact.normal.y > 0 && EnemyTransform.localEulerAngles.z < 181 && EnemyTransform.localEulerAngles.z > 179) {
                UpsideDown = true;
            }
        }
        if(collision.gameObject.CompareTag("Player")) {
            // Gravity direction flips the test so stomps work either way up: with GravityDirection
            // 1, a normal y of -0.9 gives 0.9 and is a stomp, while -0.5 gives 0.5 and is a side
            // hit that hurts the player and knocks the enemy back.
            if(-contact.normal.y * PlayerControl.GravityDirection <= 0.7f) {
                PlayerControl.HitDirection = (int)Mathf.Sign(contact.normal.x);
                LevelManager.player.SendMessage("TakeDamage", -DamageAmount);
                EnemyRenderer.materials[1].mainTexture = EyeTextures[1];
                EnemyRigidBody.velocity = Vector3.zero;
                EnemyRigidBody.AddForce(PlayerControl.HitDirection * 200, 300 * PlayerControl.GravityDirection, 0);
            }           else {
                LevelManager.player.SendMessage("PlayerStomp");
                HitAnimation = "Stomp";
                TakeDamage(PlayerControl.StompDamageAmount * 2);
                // Returns so the stomp is the only damage applied for this contact.
                return;
            }
        }
        if(collision.gameObject.CompareTag("PlayerProjectile")) {
            collision.gameObject.SendMessage("ProjectileDeath");
            HitAnimation = "Hit";
            TakeDamage(PlayerControl.GunDamageAmount);
        }       else if(collision.gameObject.CompareTag("BulletBoxProjectile")) {
            HitAnimation = "Hit";
            TakeDamage(1);
        }       else if(collision.gameObject.CompareTag("Enemy")) {
        }
    }
    
    /// <summary>
    /// Any collider counts, not only Ground, so resting against a wall or another enemy also
    /// enables the patrol force.
    /// </summary>
    public virtual void OnCollisionStay() {
        OnGround = true;
    }
    
    /// <summary>
    /// Leaving any one collider clears OnGround even if another contact remains, until the next
    /// OnCollisionStay sets it again.
    /// </summary>
    public virtual void OnCollisionExit() {
        SuperJumpSpeedModifier = 0;
        OnGround = false;
    }
    
    public virtual void Main() {
    }
}
