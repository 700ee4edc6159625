/*
 * Drives a door that either starts a level from a level-select screen or ends the current level
 * and loads the next. Awake sets the lock visuals and trigger state from PlayerPrefs and the
 * inspector flags. OpenDoor and CloseDoor toggle DoorActive as a child trigger reports the player
 * arriving or leaving. OnTriggerEnter acts only while DoorActive is set: in-level doors run a
 * timed outro, record unlocks and time, then load LevelToLoad, while select doors queue the target
 * scene in Globals and start the skate shop transition.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LevelLoadDoor : MonoBehaviour{
	
	public string LevelToLoad;
	public string LevelToLoadScreenName;
	public string LevelToUnlock;
	
	public int LeaderBoardID;
	public bool NewGame;
	public bool NewGameUnlockedAll;
	public bool Continue;
	public bool LevelSelectDoor;
	
	public Collider EndTriggerPlayer;
	
	public GameObject DoorMesh;
	public GameObject LockMesh;
	
	public Collider EndTrigger;
	public bool FullGameCap;
	
	[System.NonSerialized]
	public static string currentLevel;
	[System.NonSerialized]
	public static string NextLevel;
	[System.NonSerialized]
	public static string LevelToLoadName;


	
	
	
	private bool DoorActive;
	/// <summary>
	/// Starts true and only the non-select branch of Awake clears it, so OpenDoor's unlocked path
	/// is reachable only for in-level doors.
	/// </summary>
	private bool locked = true;
	private bool ContinueOpen;
	
	private GameObject player;
	private GameObject RunTimeScripts;
	public virtual void Awake (){
		// For select doors, the lock mesh stays visible unless a saved Continue key, progress
		// above 0 for LevelToLoad, or NewGame hides it, and the end trigger stays off.
		if(LevelSelectDoor){
		if(Continue){
			if(!PlayerPrefs.HasKey("Continue")){
				ContinueOpen = false;
			}else{
				ContinueOpen = true;
				LockMesh.renderer.enabled = false;
			}
		}
		if(Continue && PlayerPrefs.GetInt("Continue")==1){
				ContinueOpen = true;
		}
		
		if(SatisfiesFullGameLock()&&PlayerPrefs.GetInt(LevelToLoad)>0)LockMesh.renderer.enabled = false;
		if(NewGame){
		LockMesh.renderer.enabled = false;
		}
		EndTrigger.enabled = false;
		}else{
			LockMesh.renderer.enabled = false;
			EndTrigger.enabled = true;
			locked = false;
			EndTriggerPlayer.enabled = true;
		}
		
		if(!string.IsNullOrEmpty(LevelToUnlock))NextLevel = LevelToUnlock;
		if(GameObject.Find("Player")!=null)player = GameObject.Find("Player");
		if(GameObject.Find("RunTimeScripts")!=null)RunTimeScripts = GameObject.Find("RunTimeScripts");
DoorActive = false;
	}
	/// <summary>
	/// Unity runs an IEnumerator OnTriggerEnter as a coroutine, which lets the in-level branch wait
	/// between outro steps; nothing happens until OpenDoor has set DoorActive.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter ()
	{
		if(DoorActive){
			
		PlayerControl.playerhascontrol = false;
			if(LevelSelectDoor){
			if(NewGame){
				if(!PlayerPrefs.HasKey("Continue")){
					gameObject.SendMessage("NewGameSetUp");	
					Application.LoadLevel("LevelSelect_W1");
				}else{
					Application.LoadLevel(LevelToLoad);
				}
			}else{
				PlayerPrefs.SetInt("LeaderBoardID",LeaderBoardID);
				PlayerPrefs.SetInt("MusicStartTime",0);
				LevelToLoadName = LevelToLoadScreenName;
				// Picks the world select scene by appending Globals.WorldMap, so a value of 2
				// gives LevelSelect_W2; the field itself is changed.
				if(LevelToLoad=="LevelSelect_W")LevelToLoad+=Globals.WorldMap;
				Globals.SetString("QueuedScene", LevelToLoad);
				Globals.SetString("QueuedSceneName", LevelToLoadName);
				print(LevelToLoad);
				print(LevelToLoadName);
				StartCoroutine(LevelSelectController.Manager.TransitionToSkateShop());
			}
			
			}else{
				// The two waits total 3.32 seconds: outro and zoom first, then the level end,
				// before times are saved and the next scene loads.
				player.SendMessage("Outro");
				yield return new WaitForSeconds(1.2f);
				SideScroll.Me.SendMessage("EndZoom",gameObject);
				LevelController.Manager.SendMessage("EndLevel");
				yield return new WaitForSeconds(2.12f);
				// Only a level still at 0 is marked 1, so a higher stored progress value for it is
				// never lowered.
				if(LevelToUnlock!=string.Empty&&PlayerPrefs.GetInt(LevelToUnlock)==0)PlayerPrefs.SetInt(LevelToUnlock,1);
				RunTimeScripts.SendMessage("CalculateTime");
				Application.LoadLevel(LevelToLoad);
			}
		}
	}
	
	public virtual void OpenDoor (){
		
		if(LevelSelectDoor){
			// A select door opens only when SatisfiesFullGameLock passes and at least one holds:
			// saved progress above 0 for LevelToLoad, NewGame, ContinueOpen or NewGameUnlockedAll.
			if(SatisfiesFullGameLock()&&((PlayerPrefs.GetInt(LevelToLoad)>0)||NewGame||ContinueOpen||NewGameUnlockedAll)){
				DoorActive = true;
				if(DoorMesh!=null)DoorMesh.animation.Play("DoorOpen");
			}
		}else{
			if(!locked){
				LevelManager.player.SendMessage("ShowGears");
				if(LockMesh != null)LockMesh.animation.Play();
				DoorActive = true;
				if(DoorMesh!=null)DoorMesh.animation.Play("DoorOpen");
				audio.Play();
			}
		}
	}
	
	public virtual void TurnOffLock (){
		LockMesh.renderer.enabled = false;
		EndTriggerPlayer.enabled = true;
	}
	
	public virtual void CloseDoor (){
		if(DoorActive){
			DoorActive = false;
			if(DoorMesh!=null)DoorMesh.animation.Play("DoorClose");
		}
	}
	
	/// <summary>
	/// Returns true here; because it is virtual, a subclass can override it to add a further gate
	/// on both Awake's lock display and OpenDoor.
	/// </summary>
	public virtual bool SatisfiesFullGameLock (){
		return true;
	}
	public virtual void Main (){
	}
}
