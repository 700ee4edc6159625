/*
 * Controls a hostile projectile. A plain projectile destroys itself after lifeAmount seconds, or
 * on its first collision after spawning sparks. A Bomb flashes red, survives collisions, and
 * bursts only when its timer expires. Hitting the player stops the projectile, sets
 * PlayerControl.HitDirection from the contact normal and sends TakeDamage with the negated amount.
 * An Explosion projectile also calls Blast on every collision, which spawns BlastFX, damages the
 * player within BlastRadius and shakes the NoiseNode object.
 */
using System;
using System.Collections;
using UnityEngine;

#pragma warning disable 1591

[Serializable]
public class Projectile : MonoBehaviour
{
    public float lifeAmount;
    public float DamageAmount;
    public bool Bomb;
    public bool Explosion;
    public bool Laser;
    public UnityEngine.Transform SparkFX;
    public UnityEngine.Transform BlastFX;
    public int BlastRadius;
    private UnityEngine.GameObject ShakeNode;
    private int BombCounter;

    public Projectile()
    {
        this.lifeAmount = 5f;
        this.DamageAmount = 1f;
        this.BlastRadius = 20;
    }

    public virtual IEnumerator Start()
    {
        if (this.Explosion)
            this.ShakeNode = GameObject.Find("NoiseNode");
        if (!this.Bomb)
            UnityEngine.Object.Destroy(this.gameObject, this.lifeAmount);
        else
        {
            // After lifeAmount seconds, Explode spawns BlastFX and destroys the bomb; it does not
            // damage the player.
            yield return new WaitForSeconds(this.lifeAmount);
            this.Explode();
        }
    }

    public virtual void FixedUpdate()
    {
        if (this.Bomb)
        {
            // PingPong divided by 0.2 sweeps 0 to 1 and back, so the color cycles between red and
            // dark red every 0.4 s.
            float time = Mathf.PingPong(Time.time, 0.2f) / 0.2f;
            this.renderer.materials[0].color = Color.Lerp(Color.red, new Color(0.25f, 0.0f, 0.0f), time);
        }
    }

    public virtual void OnCollisionEnter(UnityEngine.Collision collision)
    {
        // Only the first contact point is used; the sign of its normal's x component becomes the
        // hit direction.
        ContactPoint contactPoint = collision.contacts[0];
        if (collision.gameObject.tag == "Player")
        {
            this.rigidbody.velocity = Vector3.zero;
            PlayerControl.HitDirection = (int) Mathf.Sign(contactPoint.normal.x);
            // Damage is sent negated, e.g. a DamageAmount of 1 sends -1.
            LevelManager.player.SendMessage("TakeDamage", (-this.DamageAmount));
        }

        if (this.Explosion)
            this.Blast();
        // Bombs survive collisions; they are removed only in Explode.
        if (!this.Bomb)
        {
            this.MakeSparks();
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }

    public virtual void Blast()
    {
        UnityEngine.Object.Instantiate(this.BlastFX, this.transform.position, Quaternion.identity);
        // Uses straight-line distance, e.g. a player 15 units away with radius 20 takes damage.
        if (Vector3.Distance(this.transform.position, LevelManager.playerTransform.position) < this.BlastRadius)
            this.DamagePlayer(this.transform.position, this.DamageAmount);
        this.ShakeNode.SendMessage("NoiseTimed", 0.5f);
    }

    public virtual void DamagePlayer(Vector3 DamagePosition, float DamageAmount)
    {
        var direction = -1;
        // The direction is 1 when the player is left of the damage point and -1 otherwise.
        if (LevelManager.playerTransform.position.x < DamagePosition.x)
            direction = 1;
        PlayerControl.HitDirection = (int) Mathf.Sign(direction);
        LevelManager.player.SendMessage("TakeDamage", (-DamageAmount));
    }

    public virtual void MakeSparks()
    {
        UnityEngine.Transform spark = null;
        for (var index = 0; index < 3; ++index)
        {
            spark = (UnityEngine.Transform) UnityEngine.Object.Instantiate(this.SparkFX, this.transform.position,
                Quaternion.identity);
            Physics.IgnoreCollision(spark.gameObject.collider, this.collider);
            // Each of the three sparks flies against gravity at 40 to 79 units with random x and
            // z, since the integer Random.Range excludes its maximum.
            spark.rigidbody.velocity = new Vector3(UnityEngine.Random.Range(-30, 30),
                UnityEngine.Random.Range(40, 80) * -Mathf.Sign(Physics.gravity.y), UnityEngine.Random.Range(-20, 20));
            UnityEngine.Object.Destroy(spark.gameObject, UnityEngine.Random.Range(0.8f, 1.2f));
        }
    }

    public virtual void Explode()
    {
        UnityEngine.Transform blast =
            (UnityEngine.Transform) UnityEngine.Object.Instantiate(this.BlastFX, this.transform.position,
                Quaternion.identity);
        UnityEngine.Object.Destroy(this.gameObject);
    }

    public virtual void ProjectileDeath()
    {
    }
}
