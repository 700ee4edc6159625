/*
 * Drives a pop-up target that starts 100 units below its placed height and rises after 0 or 1
 * seconds. It stays up for 3 seconds with a reveal effect, then drops for 2 or 3 seconds, and
 * Start, EnterFrame, InFrame and LeaveFrame chain this cycle forever. Any trigger entry breaks it
 * into debris, adds a point to GunRangeController and drops it, but the cycle keeps running, so it
 * rises again at the next EnterFrame.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class EnemyAI_Range : MonoBehaviour
{
    public Transform RevealFX;
    public Transform DeathFX;
    public Transform[] DeathObject;
    
    private int CurrentFrequency;
    private Transform DebrisObject;
    private float DefaultPositionY;
    
    public void Awake()
    {
        DefaultPositionY = transform.position.y;
        Vector3 lPosition = transform.position;
        lPosition.y = DefaultPositionY - 100;
        transform.position = lPosition;
    }
    
    public IEnumerator Start()
    {
        // Integer division of 0 to 199 by 100 gives a wait of only 0 or 1 second.
        CurrentFrequency = (UnityEngine.Random.Range(0, 200) / 100);
        
        yield return new WaitForSeconds(CurrentFrequency);
        
        EnterFrame();
    }
    
    //Sprite rises up above ground.
    public void EnterFrame()
    {
        Vector3 lPosition = transform.position;
        lPosition.y = DefaultPositionY;
        transform.position = lPosition;
        
        StartCoroutine(InFrame());
    }
    
    public IEnumerator InFrame()
    {   
        Instantiate(RevealFX, transform.position, Quaternion.identity);
        
        yield return new WaitForSeconds(3);
        
        StartCoroutine(LeaveFrame());
    }
    
    public IEnumerator LeaveFrame()
    {
        float YOffset = DefaultPositionY - 100;
        Vector3 lPosition = transform.position;
        lPosition.y = YOffset;
        transform.position = lPosition;
        
        // 200 to 399 divided by 100 gives a wait of 2 or 3 seconds.
        CurrentFrequency = (UnityEngine.Random.Range(200, 400) / 100);
        
        yield return new WaitForSeconds(CurrentFrequency);
        
        EnterFrame();
    }
    
    public void OnTriggerEnter(Collider other)
    {   
        audio.Play();
        
        for (int i = 0; i < DeathObject.Length; i++)
        {
            //Spawn debris shards
            DebrisObject = (Transform)Instantiate(DeathObject[i], transform.position, Quaternion.identity);
            
            float LocalizedRandomVelocityF = UnityEngine.Random.Range(-1f, 1f);
            float LocalizedRandomVelocityU = UnityEngine.Random.Range(-1f, 1f);
            
            DebrisObject.rigidbody.velocity = new Vector3(LocalizedRandomVelocityF, 0.5F, LocalizedRandomVelocityU) * 150;
            DebrisObject.rigidbody.angularVelocity = new Vector3(LocalizedRandomVelocityF, LocalizedRandomVelocityU, LocalizedRandomVelocityF) * 150;
            
            // Shards pass through the player and are removed after 3 seconds.
            Physics.IgnoreCollision(DebrisObject.gameObject.collider, LevelManager.player.collider);
            
            Destroy(DebrisObject.gameObject, 3);
        }
        
        Instantiate(DeathFX, transform.position, Quaternion.identity);
        
        //Add a point, gather a point!
        GunRangeController.Points += 1;
        
        float YOffset = DefaultPositionY - 100;
        Vector3 lPosition = transform.position;
        lPosition.y = YOffset;
        transform.position = lPosition;
    }
}
