/*
 * Sets Hit when the Player-tagged collider enters and clears it when any other collider enters;
 * leaving does not reset it.
 */
using UnityEngine;

[System.Serializable]
public class LevelSelectCol : MonoBehaviour{
	public bool Hit;
	public virtual void OnTriggerEnter (Collider thing){
		if(thing.gameObject.tag=="Player"){
			print ("Hit");
			Hit = true;
		}else{
			Hit = false;
		}
	}
	public virtual void Main (){
	}
}
