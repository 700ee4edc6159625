/*
 * Drives the buttons and scene changes after a level ends. Nothing reacts to console input until a
 * BringInButtons call sets allowControl. After that, Update sends input to ConsoleController
 * according to the current panel. Next, ReplayLevel, ToMap and a successful purchase all write
 * QueuedScene and QueuedSceneName into Globals before loading an intermediate scene that reads
 * them. The purchase flow starts in UnlockFullGame and finishes when UnibillResult is called back
 * by message. The quit panel pauses by setting timeScale to 0.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

[Serializable]
public class LevelFinishController : MonoBehaviour {
	public UIPanelManager PanelManager;
	public GameObject EveryplayShareButton;
	public GameObject LoadingIcon;
	
	//new world unlocked
	public SpriteText Text_WorldUnlocked;
	
	//debug
	[Header("Debug")]
	public SpriteText Text_Debug;
	
	//quit
	[Header("QuitScreen")]
	public GameObject QuitScreen; /*Pause Game GameObj*/
	public AudioSource Sound_BackButton;
	
	private bool allowControl;
	
	public virtual void Awake () {
		allowControl = false;
		AdMobController.PrepareNewAd();
		
		if (!DevicePrefs.ShowOnScreenDebugText) {
			Text_Debug.gameObject.SetActive(false);
		}
		else {
			//setup debug string
			var debuginfo = "FireTv:" + DevicePrefs.OnFireTv + "\n";
			
			debuginfo += "NextLevel:" + LevelLoadDoor.NextLevel + "\n";
			debuginfo += "GameUnlocked:" + UnibillController.FullGamePurchased; 
			
			Text_Debug.Text = debuginfo; 
		}
		
		
	}
	
	public virtual void Update () {
		// The quit prompt opens on Escape or the back button, but never while the OnFireTv flag is
		// set.
		if (!DevicePrefs.OnFireTv)
			if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("BackXbox")) ExitGame();
		if (allowControl)
			ConsoleController();
	}
	
	public virtual void TestForNewWorldUnlock() {
		
		// Stops at the first world whose requirement exactly equals the stored gold gear count, so
		// the notice shows only when the count lands on that value; in every other case the normal
		// buttons appear.
		foreach(KeyValuePair<string, int> entry in Globals.WorldGoldGearRequirement) {
			
			if (PlayerPrefs.GetInt("TotalGoldGears") == entry.Value) {
				BringInNewWorldUnlockedNotification(entry.Key);
				return;
			}
		}
		
		BringInButtons(false);
	}
	
	public virtual void BringInNewWorldUnlockedNotification(string key) {
		// Takes the first run of digits in the key; for example, a key containing "2" shows "SPACE
		// PORT" and sets "Level2-1" to 1. A number with no matching case leaves the text null.
		var worldNumber = Regex.Match(key, @"[0-9]+").ToString();
		String unlockedStr = null;
		
		switch (worldNumber) {
			case "0":
				unlockedStr = "SKATE PARK";
				break;
			case "1":
				unlockedStr = "MARS CITY";
				break;
			case "2":
				unlockedStr = "SPACE PORT";
				break;
			case "3":
				unlockedStr = "SHIP WRECKAGE";
				break;
		}
		
		PanelManager.BringIn("NewWorldUnlocked Panel");
		Text_WorldUnlocked.Text = unlockedStr;
		PlayerPrefs.SetInt("Level"+worldNumber+"-1",1);
	}
	
	
	public virtual void EndEveryPlayRecording(Dictionary<string,object> metadata) { 
		// End the current recording (you can add some metadata for everyPlay here - up to 1000 chars of JSON)
		if (EveryPlayController.Manager && EveryPlayController.Manager.IsRecording()) {
			EveryPlayController.Manager.SetMetadata(metadata);
			EveryPlayController.Manager.Stop();
		} else //hide share button
			EveryplayShareButton.SetActive(false); ;
	}
	
	public virtual void PlayReplay ()  { 
		if (EveryPlayController.Manager)
			EveryPlayController.Manager.Show();
	}
	
	
	public virtual void UnlockFullGame () {
		LoadingIcon.SetActive(true);
		// The result comes back by message to this object's UnibillResult method.
		UnibillController.Me.InitiatePurchase(5, this.gameObject, "UnibillResult");
	}
	
	/**
	 * response from unibillactivities
	 * */
	public virtual void UnibillResult( ArrayList @params ) {
		print("UnibillResult");
		LoadingIcon.SetActive(false);
		
		PanelManager.Dismiss();
		
		// Expects a status string at index 0 and a value convertible to int at index 1. Any status
		// other than "SUCCESS" returns to the map.
		String status = ((string)@params[0]);
		int purchaseStatus = System.Convert.ToInt32(@params[1]);
		print(status + " " + purchaseStatus);
		if (status == "SUCCESS") {
			//START NEXT LEVEL
			Globals.SetString ("QueuedScene", LevelLoadDoor.NextLevel);
			Globals.SetString ("QueuedSceneName", LevelLoadDoor.currentLevel.ToUpper());
			Application.LoadLevel("SKATE SHOP");
		}
		else {
			//Back to Map
			ToMap();
		}
	}
	
	public virtual bool SatisfiesFullGameLock() {
		if (DevicePrefs.OnFireTv)
			return (LevelLoadDoor.NextLevel == "Level1-4") ? PlayerPrefs.GetInt("UnlockFullGame") > 0 : true;
		else
			return true;
	} 
	
	
	public virtual void ConsoleController() {
		//for FireTV
		
		if (PanelManager.CurrentPanel != null && PanelManager.CurrentPanel.name=="UnlockFullGame Panel" ) {
			
			if (Input.GetButtonDown("Jump"))
				UnlockFullGame();
			else if (Input.GetButtonDown("Button1"))
				ToMap();
			
		} else if (PanelManager.CurrentPanel != null && PanelManager.CurrentPanel.name=="NewWorldUnlocked Panel" ) {
			
			// Uses button-up rather than button-down, so the same Jump press that brought in the
			// panel does not dismiss it straight away.
			if (Input.GetButtonUp("Jump"))
				DismissNewWorldUnlocked();
			
		} else {
			// While the quit panel is showing, Jump confirms quitting and Button1 cancels;
			// otherwise they go to the next level and to the map.
			if (Input.GetButtonDown("Jump"))
				if (QuitScreen.activeSelf) {
					Sound_BackButton.Play();
					Quit();
				} else Next();
		
			if (Input.GetButtonDown("Button1"))
				if (QuitScreen.activeSelf) {
					Sound_BackButton.Play();
					CancelExit();
				} else ToMap();
			
			if (Input.GetButtonDown("Button2"))
					ReplayLevel();
			
		}
		
	}
	
	public virtual void BringInButtons(bool testNewWorldUnlock) {
		allowControl = true;
		
		if (testNewWorldUnlock)
			TestForNewWorldUnlock();
		else {
			if (DevicePrefs.OnFireTv)
				PanelManager.BringIn("Navigation Buttons Panel Console");
			else
				PanelManager.BringIn("Navigation Buttons Panel");
		}
		
	}
	
	
	public virtual void DismissNewWorldUnlocked(){
		BringInButtons(false);
	}
	
	public virtual void Next () {
		if (!SatisfiesFullGameLock())
			PanelManager.BringIn("UnlockFullGame Panel");
		else {
			//compare to see if we reached the end
			var levelSuffix = Regex.Match(LevelLoadDoor.currentLevel, @"-[0-9]+").ToString();
			// Reads the number after the dash; for example, "Level2-10" gives 10, the last level,
			// so control returns to the map. The level name must contain a dash followed by
			// digits, or Substring throws.
			int level = int.Parse(levelSuffix.Substring(1));
			if (level == 10)
				ToMap();
			else {
				Globals.SetString ("QueuedScene", LevelLoadDoor.NextLevel);
				Globals.SetString ("QueuedSceneName", LevelLoadDoor.currentLevel.ToUpper());
				
				if (DevicePrefs.OnFireTv)
					Application.LoadLevel("SKATE SHOP");
				else
					Application.LoadLevel("AdMob");
			}
		}
	}
	
	public virtual void ReplayLevel () {
		// Falls back to "LevelSelect_W0" when no previous scene was stored.
		Globals.SetString ("QueuedScene", Globals.GetString("PrevScene", "LevelSelect_W0"));
		Globals.SetString ("QueuedSceneName", Globals.GetString("PrevSceneName", "LevelSelect_W0"));
		
		if (DevicePrefs.OnFireTv)
			Application.LoadLevel("SKATE SHOP");
		else
			Application.LoadLevel("AdMob");
	}
	
	public virtual void ToMap () {
		int currentWorldMap = Globals.WorldMap;
		
		
		// A world index other than 0 to 3 leaves LevelToLoadName as it was.
		switch (currentWorldMap) {
			case 0:
				LevelLoadDoor.LevelToLoadName = "SKATE PARK";
				break;
			case 1:
				LevelLoadDoor.LevelToLoadName = "MARS CITY";
				break;
			case 2:
				LevelLoadDoor.LevelToLoadName = "SPACE PORT";
				break;
			case 3:
				LevelLoadDoor.LevelToLoadName = "SHIP WRECKAGE";
				break;
		}
		
		LevelLoadDoor.currentLevel = "LevelSelect_W" + currentWorldMap;
		
		LevelSelectController.FromLevel = true;
		
		Globals.SetString ("QueuedScene", LevelLoadDoor.currentLevel);
		Globals.SetString ("QueuedSceneName", LevelLoadDoor.LevelToLoadName);
		
		
		if (DevicePrefs.OnFireTv)
			Application.LoadLevel("LevelSplash");
		else
			Application.LoadLevel("AdMob");
	}
	
	public virtual void ExitGame () {
		// Setting timeScale to 0 freezes time-based play behind the quit prompt, and the volume
		// drops to a fifth of the music setting.
		Time.timeScale = 0;
		QuitScreen.SetActive(true); /*Display Confirm quit panel*/
		AudioListener.volume = 0.2f* PlayerPrefs.GetFloat("MusicVolume");
	}
	
	public virtual void CancelExit() {
		Time.timeScale = 1;
		QuitScreen.SetActive(false);  /*Hide Confirm quit panel*/
		Sound_BackButton.Play();
		AudioListener.volume = 1 * PlayerPrefs.GetFloat("MusicVolume");
	}
	
	public virtual void Quit () {
		print("QUIT GAME");
		Application.Quit();
	}
	
	public virtual void OnApplicationFocus( bool focusStatus ) {
		
		// Losing focus freezes time and pauses all audio; regaining focus restores both.
		if (focusStatus == false) {
			Time.timeScale = 0;
			AudioListener.pause = true;
		} else {
			Time.timeScale = 1;
			AudioListener.pause = false;
		}
	}
}
