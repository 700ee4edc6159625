/*
 * Spawns one copy of prefab at this position when a Player-tagged collider first enters the
 * trigger, then destroys itself; canSpawn blocks repeats before destruction completes.
 */
using UnityEngine; using System; using Boo.Lang;

[System.Serializable]
public class EnemySpawnPoint : MonoBehaviour {
	public Transform prefab;
	
	public int spawnDirection = -1;
	private bool canSpawn = true;
	
	void OnTriggerEnter(Collider other){
		if(canSpawn){
			if(other.gameObject.tag == "Player"){
				Transform newObject = null;
				newObject = (Transform)Instantiate(prefab, transform.position, Quaternion.identity);
				canSpawn = false;
				
				Destroy(gameObject);
			}
		}
	}
}
