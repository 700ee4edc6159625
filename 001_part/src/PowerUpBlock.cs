/*
 * Turns a block into a one-shot dispenser of pickups. Awake resolves the configured PowerUpType
 * into a concrete type and loads the matching prefab from Resources. Magnet and Random are
 * rewritten there, so when the block is hit, type holds Energy, EnergyBatt, MultiBolt, MegaBolt or
 * Magnet. The first collision with the player or a player projectile switches the block off, swaps
 * its textures and launches pickups. Each pickup spawns along the up direction given by
 * PlayerControl.GravityDirection and ignores the block's collider for a short delay before
 * collisions with the block resume.
 */
using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

#pragma warning disable 1591

[Serializable]
public class PowerUpBlock : MonoBehaviour
{
    public PowerUpType type;
    public int projectileSpeed;
    /// <summary>
    /// When set, the visual box is hidden until the block is first hit.
    /// </summary>
    public bool invisible;
    public UnityEngine.AudioClip HitSound;
    /// <summary>
    /// Index of the visual renderer material whose texture is swapped to OffMap on hit; material 2
    /// is swapped as well.
    /// </summary>
    public int ScrollMaterialID;
    public UnityEngine.Texture OffMap;
    /// <summary>
    /// Cleared on the first qualifying collision, so the block dispenses only once.
    /// </summary>
    private bool isOn;
    /// <summary>
    /// Holds the most recently spawned pickup; in the MultiBolt loop it is overwritten on every
    /// iteration.
    /// </summary>
    private UnityEngine.Transform PickUp;
    private UnityEngine.Transform PickUpResource;
    private UnityEngine.Renderer VisualObjectRenderer;
    private UnityEngine.Transform VisualObject;
    private UnityEngine.Vector3 StartPosition;
    /// <summary>
    /// Random spin factor in [-1,1], drawn anew for each MultiBolt coin.
    /// </summary>
    private float spin;

    public PowerUpBlock()
    {
        this.type = PowerUpType.MultiBolt;
        this.projectileSpeed = 20;
        this.ScrollMaterialID = 1;
        this.isOn = true;
    }

    public virtual void Awake()
    {
        // Expects a child named "VisualBox" carrying a renderer.
        this.VisualObject = this.transform.Find("VisualBox");
        this.VisualObjectRenderer = this.VisualObject.renderer;
        if (this.invisible)
            this.VisualObjectRenderer.enabled = false;
        switch (type)
        {
            case PowerUpType.Energy:
                this.PickUpResource =
                    (UnityEngine.Transform) Resources.Load("Objects/EnergyCube", typeof(UnityEngine.Transform));
                break;
            case PowerUpType.MultiBolt:
                this.PickUpResource =
                    (UnityEngine.Transform) Resources.Load("Objects/Coin", typeof(UnityEngine.Transform));
                break;
            case PowerUpType.MegaBolt:
                this.PickUpResource =
                    (UnityEngine.Transform) Resources.Load("Objects/CoinMega", typeof(UnityEngine.Transform));
                break;
            case PowerUpType.EnergyBatt:
                this.PickUpResource =
                    (UnityEngine.Transform) Resources.Load("Objects/EnergyBatt", typeof(UnityEngine.Transform));
                break;
            case PowerUpType.Magnet:
                // A magnet block gives a coin instead when the player already has a magnet, and
                // type is changed so the collision code takes the coin path.
                if (PlayerControl.HasMagnet)
                {
                    type = PowerUpType.MultiBolt;
                    PickUpResource =
                        (UnityEngine.Transform) Resources.Load("Objects/Coin", typeof(UnityEngine.Transform));
                }
                else
                {
                    type = PowerUpType.Magnet;
                    PickUpResource =
                        (UnityEngine.Transform) Resources.Load("Objects/Magnet", typeof(UnityEngine.Transform));
                }

                break;
            case PowerUpType.Random:
                // Thresholds are cumulative; if GetDropChance returns 0.2, 0.2 and 0.1, a roll
                // below 0.2 gives Energy, below 0.4 EnergyBatt, below 0.5 the magnet or a coin,
                // otherwise a coin. E.g. a roll of 0.35 gives EnergyBatt.
                var roll = Random.value;
                var ammoThreshold = Globals.GetDropChance("ChanceForAmmoDrop", 0.2f);
                var healthThreshold = ammoThreshold + Globals.GetDropChance("ChanceForHealthDrop", 0.2f);
                var magnetThreshold = healthThreshold + Globals.GetDropChance("ChanceForMagnetDrop", 0.1f);
                if (roll < ammoThreshold)
                {
                    type = PowerUpType.Energy;
                    PickUpResource =
                        (UnityEngine.Transform) Resources.Load("Objects/EnergyCube", typeof(UnityEngine.Transform));
                }
                else if (roll < healthThreshold)
                {
                    type = PowerUpType.EnergyBatt;
                    PickUpResource =
                        (UnityEngine.Transform) Resources.Load("Objects/EnergyBatt", typeof(UnityEngine.Transform));
                }
                else if (roll < magnetThreshold)
                {
                    if (PlayerControl.HasMagnet)
                    {
                        type = PowerUpType.MultiBolt;
                        PickUpResource =
                            (UnityEngine.Transform) Resources.Load("Objects/Coin", typeof(UnityEngine.Transform));
                    }
                    else
                    {
                        type = PowerUpType.Magnet;
                        PickUpResource =
                            (UnityEngine.Transform) Resources.Load("Objects/Magnet", typeof(UnityEngine.Transform));
                    }
                }
                else
                {
                    // When the three chances sum to more than 1, this branch is never reached,
                    // since Random.value is at most 1.
                    type = PowerUpType.MultiBolt;
                    PickUpResource =
                        (UnityEngine.Transform) Resources.Load("Objects/Coin", typeof(UnityEngine.Transform));
                }

                break;
        }
    }

    /// <summary>
    /// As a coroutine, Unity resumes it after each wait, which spaces out the spawns and the
    /// re-enabling of collisions.
    /// </summary>
    public virtual IEnumerator OnCollisionEnter(UnityEngine.Collision collision)
    {
        if (this.isOn && (collision.gameObject.CompareTag("Player") ||
                          collision.gameObject.CompareTag("PlayerProjectile")))
        {
            // Cleared before any yield, so collisions during the spawn delays cannot start a
            // second dispense.
            this.isOn = false;
            // An invisible block becomes visible once hit.
            this.VisualObjectRenderer.enabled = true;
            this.VisualObjectRenderer.materials[this.ScrollMaterialID].SetTexture("_MainTex", this.OffMap);
            // The renderer therefore needs at least three materials, and ScrollMaterialID must be
            // a valid index.
            this.VisualObjectRenderer.materials[2].SetTexture("_MainTex", this.OffMap);
            this.audio.PlayOneShot(this.HitSound);
            // Random has no case because Awake has already replaced it with a concrete type.
            switch (type)
            {
                case PowerUpType.Energy:
                    this.VisualObject.animation.Play("BlockHit");
                    // The spawn point is 7 units along the gravity-relative up direction; with
                    // GravityDirection -1 it is 7 below the block.
                    this.StartPosition = new Vector3(this.transform.position.x,
                        this.transform.position.y + 7f * PlayerControl.GravityDirection,
                        this.transform.position.z);
                    this.PickUp =
                        (UnityEngine.Transform) UnityEngine.Object.Instantiate(this.PickUpResource,
                            this.StartPosition, Quaternion.identity);
                    this.PickUp.audio.Play();
                    Physics.IgnoreCollision(this.gameObject.collider, this.PickUp.collider);
                    // The launch velocity is (-0.5, g, 0) times (projectileSpeed + 30), where g is
                    // GravityDirection; with the default 20 that gives (-25, 50g, 0).
                    this.PickUp.rigidbody.velocity = new Vector3(-0.5f, 1f * PlayerControl.GravityDirection, 0.0f) *
                                                     (this.projectileSpeed + 30);
                    this.PickUp.rigidbody.angularVelocity = new Vector3(0.5f, 0.5f * PlayerControl.GravityDirection, 0.5f) *
                                                            this.projectileSpeed;
                    // The block and the pickup ignore each other for 0.2 s so the pickup can clear
                    // the block; then collisions resume.
                    yield return new WaitForSeconds(0.2f);
                    Physics.IgnoreCollision(this.gameObject.collider, this.PickUp.collider, false);
                    break;
                // Same launch as Energy, using the battery prefab.
                case PowerUpType.EnergyBatt:
                    this.VisualObject.animation.Play("BlockHit");
                    this.StartPosition = new Vector3(this.transform.position.x,
                        this.transform.position.y + 7f * PlayerControl.GravityDirection,
                        this.transform.position.z);
                    this.PickUp =
                        (UnityEngine.Transform) UnityEngine.Object.Instantiate(this.PickUpResource,
                            this.StartPosition, Quaternion.identity);
                    this.PickUp.audio.Play();
                    Physics.IgnoreCollision(this.gameObject.collider, this.PickUp.collider);
                    this.PickUp.rigidbody.velocity = new Vector3(-0.5f, 1f * PlayerControl.GravityDirection, 0.0f) *
                                                     (this.projectileSpeed + 30);
                    this.PickUp.rigidbody.angularVelocity = new Vector3(0.5f, 0.5f * PlayerControl.GravityDirection, 0.5f) *
                                                            this.projectileSpeed;
                    yield return new WaitForSeconds(0.2f);
                    Physics.IgnoreCollision(this.gameObject.collider, this.PickUp.collider, false);
                    break;
                case PowerUpType.MultiBolt:
                    this.StartPosition = new Vector3(this.transform.position.x,
                        this.transform.position.y + 7f * PlayerControl.GravityDirection,
                        this.transform.position.z);
                    // sideways falls by 0.2 for i 0 to 5, reaching -1.2, then rises to -0.4 by i
                    // 9, so every coin drifts toward negative x at a different rate.
                    float sideways = 0;
                    int i = 0;
                    // Spawns ten coins, one every 0.1 s, restarting the block animation for each.
                    while (i < 10)
                    {
                        this.VisualObject.animation.Play("BlockHit");
                        this.PickUp =
                            (UnityEngine.Transform) UnityEngine.Object.Instantiate(this.PickUpResource,
                                this.StartPosition, Quaternion.identity);
                        this.PickUp.audio.Play();
                        Physics.IgnoreCollision(this.gameObject.collider, this.PickUp.collider);
                        this.spin = Random.Range(-1f, 1f);
                        if (i < 6)
                            sideways -= 0.2f;
                        else
                            sideways += 0.2f;
                        // Upward speed is 2 × projectileSpeed along the gravity-relative up
                        // direction, e.g. 40 with the default; the first coin's x speed is -0.2 ×
                        // 20 = -4.
                        this.PickUp.rigidbody.velocity =
                            new Vector3(sideways, 2f * PlayerControl.GravityDirection, 0.0f) * this.projectileSpeed;
                        // The same random factor is used on all three axes, scaled by twice the
                        // speed.
                        this.PickUp.rigidbody.angularVelocity = new Vector3(this.spin, this.spin, this.spin) * (this.projectileSpeed * 2f);
                        yield return new WaitForSeconds(0.1f);
                        // Only the coin spawned in this iteration gets its collision re-enabled,
                        // after its own 0.1 s.
                        Physics.IgnoreCollision(this.gameObject.collider, this.PickUp.collider, false);
                        i++;
                    }

                    break;
                // MegaBolt spawns 12 units up rather than 7, doubles the pickup's scale, and
                // launches without the +30, e.g. (-10, 30g, 0) at the default speed.
                case PowerUpType.MegaBolt:
                    this.VisualObject.animation.Play("BlockHit");
                    this.StartPosition = new Vector3(this.transform.position.x,
                        this.transform.position.y + 12f * PlayerControl.GravityDirection,
                        this.transform.position.z);
                    this.PickUp =
                        (UnityEngine.Transform) UnityEngine.Object.Instantiate(this.PickUpResource,
                            this.StartPosition, Quaternion.identity);
                    this.PickUp.audio.Play();
                    Physics.IgnoreCollision(this.gameObject.collider, this.PickUp.collider);
                    this.PickUp.localScale = this.PickUp.localScale * 2f;
                    this.PickUp.rigidbody.velocity = new Vector3(-0.5f, 1.5f * PlayerControl.GravityDirection, 0.0f) *
                                                     this.projectileSpeed;
                    // Spins only about the y axis.
                    this.PickUp.rigidbody.angularVelocity = new Vector3(0.0f, 1f, 0.0f) * this.projectileSpeed;
                    yield return new WaitForSeconds(0.1f);
                    Physics.IgnoreCollision(this.gameObject.collider, this.PickUp.collider, false);
                    break;
                // Same launch as Energy, using the magnet prefab.
                case PowerUpType.Magnet:
                    this.VisualObject.animation.Play("BlockHit");
                    this.StartPosition = new Vector3(this.transform.position.x,
                        this.transform.position.y + 7f * PlayerControl.GravityDirection,
                        this.transform.position.z);
                    this.PickUp =
                        (UnityEngine.Transform) UnityEngine.Object.Instantiate(this.PickUpResource,
                            this.StartPosition, Quaternion.identity);
                    this.PickUp.audio.Play();
                    Physics.IgnoreCollision(this.gameObject.collider, this.PickUp.collider);
                    this.PickUp.rigidbody.velocity = new Vector3(-0.5f, 1f * PlayerControl.GravityDirection, 0.0f) *
                                                     (this.projectileSpeed + 30);
                    this.PickUp.rigidbody.angularVelocity = new Vector3(0.5f, 0.5f * PlayerControl.GravityDirection, 0.5f) *
                                                            this.projectileSpeed;
                    yield return new WaitForSeconds(0.2f);
                    Physics.IgnoreCollision(this.gameObject.collider, this.PickUp.collider, false);
                    break;
            }
        }
    }
}
