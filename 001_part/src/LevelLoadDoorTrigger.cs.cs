/*
 * Relays trigger entry and exit to the parent transform's OpenDoor and CloseDoor, so it must sit
 * as a child of the door object.
 */
using UnityEngine;

[System.Serializable]
public class LevelLoadDoorTrigger : MonoBehaviour{
	
	private Transform LoadDoor;

	public virtual void Awake (){
		LoadDoor = transform.parent;
	}
	public virtual void OnTriggerEnter (){
		LoadDoor.SendMessage("OpenDoor");
	}
	public virtual void OnTriggerExit (){
		LoadDoor.SendMessage("CloseDoor");
	}
	public virtual void Main (){
	}
}
