/*
 * Manages a player projectile that can survive several hits. Each counted collision, at most one
 * per 0.25 s, plays its sound, spends one point of lifeAmount and may spray sparks.
 * ProjectileDeath runs when lifeAmount runs out or after lifeTime seconds. It fires the death
 * particles and detaches the emitter and the trail, so they outlive the destroyed projectile.
 * Update removes the projectile without effects when it is outside the range it checks.
 */
using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

#pragma warning disable 1591

[Serializable]
public class ProjectilePlayer : MonoBehaviour
{
    public UnityEngine.ParticleEmitter DeathFXEmitter;
    public UnityEngine.ParticleEmitter EnergyBallFX;
    public UnityEngine.Renderer EnergyBallBullet;
    public float lifeAmount;
    public float lifeTime;
    public int SparkAmount;
    public UnityEngine.GameObject Trail;
    private UnityEngine.Transform SparkFXResource;
    private UnityEngine.Transform InstantitedSparkFX;
    private float EffectsOn;
    private float nextHit;

    public ProjectilePlayer()
    {
        this.lifeAmount = 5f;
        this.lifeTime = 5f;
        this.SparkAmount = 3;
    }

    public virtual void Awake()
    {
        this.SparkFXResource = (UnityEngine.Transform) Resources.Load("FX/SparkRB Projectile", typeof(UnityEngine.Transform));
        // Sparks appear only when the "FogOn" preference is exactly 1.
        this.EffectsOn = PlayerPrefs.GetFloat("FogOn");
    }

    public virtual IEnumerator Start()
    {
        yield return new WaitForSeconds(this.lifeTime);
        this.ProjectileDeath();
    }

    public virtual void Update()
    {
        // Projectiles within 50 units beyond either level border are kept; others are destroyed
        // without death effects.
        if (this.transform.position.x > LevelManager.RightBorder - 50 && this.transform.position.x < LevelManager.LeftBorder + 50)
        {
            return;
        }

        UnityEngine.Object.Destroy(this.gameObject);
    }

    public virtual void OnCollisionEnter()
    {
        // Hits within 0.25 s of the last counted one are ignored, so an impact that reports
        // several collisions costs one life point.
        if (Time.time <= this.nextHit)
            return;
        this.nextHit = Time.time + 0.25f;
        this.audio.Play();
        --this.lifeAmount;
        if (this.EffectsOn == 1.0 && this.SparkAmount > 0)
            this.MakeSparks();
        // With the default lifeAmount of 5, the fifth counted hit ends the projectile.
        if (this.lifeAmount <= 0.0)
            this.ProjectileDeath();
    }

    public virtual void MakeSparks()
    {
        for (var index = 0; index < this.SparkAmount; ++index)
        {
            this.InstantitedSparkFX =
                (UnityEngine.Transform) UnityEngine.Object.Instantiate(this.SparkFXResource,
                    this.transform.position, Quaternion.identity);
            var spread = Random.Range(-50, 50);
            // The same random value drives x and z, so the sparks spread along a diagonal while
            // moving 40 along the gravity-relative up direction.
            this.InstantitedSparkFX.rigidbody.velocity = new Vector3(spread, 40 * PlayerControl.GravityDirection, spread);
        }
    }

    public virtual void ProjectileDeath()
    {
        // The death particles inherit half the projectile's x speed, e.g. 30 becomes 15.
        var halfSpeedX = this.rigidbody.velocity.x / 2f;
        var velocity = this.DeathFXEmitter.worldVelocity;
        velocity.x = halfSpeedX;
        this.DeathFXEmitter.worldVelocity = velocity;
        this.DeathFXEmitter.Emit(Random.Range(10, 30));
        // The emitter is unparented so it is not destroyed along with the projectile.
        this.DeathFXEmitter.gameObject.transform.parent = null;
        this.DeathFXEmitter.audio.Play();
        if (this.Trail)
        {
            // The trail is unparented and kept for 3 s after the projectile is gone.
            this.Trail.gameObject.transform.parent = null;
            UnityEngine.Object.Destroy(this.Trail, 3f);
        }

        UnityEngine.Object.Destroy(this.gameObject);
    }
}
