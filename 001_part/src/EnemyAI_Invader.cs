/*
 * Moves an invader sideways at its own speed times a shared SpaceInvaders speed, wrapping it
 * between two inset borders, and, when marked as a shooter, drops a projectile at random
 * intervals. Any collision destroys it, lowers the shared score and raises the shared speed that
 * every invader's movement reads.
 */
using UnityEngine;
using UnityScript;
using UnityScript.Lang;
using System;
using Boo.Lang.Runtime;

[Serializable]
public class EnemyAI_Invader : MonoBehaviour
{
    public float Speed = 5f;
    public bool Shooter;
    public Transform DeathFX;
    public Transform Projectile;
    private float LeftBorder;
    private float RightBorder;
    private float bombingFrequency = 3f;
    private float nextDrop;
    
    /// <summary>
    /// Borders are inset 10 units from the level's; with the default frequency of 3, the first drop
    /// comes 1.5 to 4.5 seconds after start.
    /// </summary>
    public virtual void Start() {
        LeftBorder = LevelManager.LeftBorder + 10;
        RightBorder = LevelManager.RightBorder - 10;
        nextDrop = (Time.time + UnityEngine.Random.Range(bombingFrequency / 2, bombingFrequency + (bombingFrequency / 2)));
    }
    
    public virtual void Update() {
        if(Time.timeScale >= 1) {
            // Translate moves in local space and is scaled by frame time so the speed is per
            // second; raising SpaceInvaders.Speed speeds up all invaders at once.
            this.transform.Translate((Vector3.right) * (Time.deltaTime * (SpaceInvaders.Speed * Speed)));
            // Reaching either border teleports the invader to the other one, 10 units beyond the
            // level borders (RightBorder is the lower x), so a move to the left also wraps.
            if(this.transform.position.x <= RightBorder) {
                Vector3 position = this.transform.position;
                position.x = LeftBorder;
                this.transform.position = position;
            }
            else if(this.transform.position.x >= LeftBorder) {
                Vector3 position = this.transform.position;
                position.x = RightBorder;
                this.transform.position = position;
            }
            // Each shot schedules the next one 1.5 to 4.5 seconds ahead, and the missile ignores
            // this invader's collider so it does not destroy its own shooter on spawn.
            if(Shooter && !(Time.time <= nextDrop)) {
                nextDrop = (Time.time + UnityEngine.Random.Range(bombingFrequency / 2, bombingFrequency + (bombingFrequency / 2)));
                Transform NewMissle = null;
                NewMissle = (Transform)UnityEngine.Object.Instantiate(this.Projectile, this.transform.position, Quaternion.identity);
                Physics.IgnoreCollision(NewMissle.gameObject.collider, this.collider);
            }
        }
    }
    
    /// <summary>
    /// Any collision, whatever it hits, counts as a kill, and each loss adds 1.5 to the shared
    /// speed.
    /// </summary>
    public virtual void OnCollisionEnter() {
        SpaceInvaders.Score--;
        SpaceInvaders.Speed += 1.5f;
        UnityEngine.Object.Instantiate(DeathFX, this.transform.position, Quaternion.identity);
        UnityEngine.Object.Destroy(this.gameObject);
    }
    
    public virtual void Main() {
    }
}
