/*
 * On load, spawns one copy of each listed prefab at this object's position and destroys it one
 * second later, skipping null slots.
 */
using UnityEngine;


[System.Serializable]
public class LevelBucketController : MonoBehaviour
{
	
	public Transform[]  PreRenderObject;
	
public void Awake(){
	
		int i;
	
		for (i = 0; i < PreRenderObject.Length; i ++)
		{
	
			if (PreRenderObject[i] != null)
			{
				Transform spawned = (Transform)Instantiate (PreRenderObject[i], transform.position, Quaternion.identity);
				Destroy(spawned.gameObject, 1);
			}
		}
	}
	
}
