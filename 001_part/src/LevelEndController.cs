/*
 * Drives the level-complete screen. Awake asks AdMobController to prepare an ad. Start resets
 * PlayerHealth to 3, then either stops an active recording with the level name as metadata or
 * hides the share button, and brings in the console or normal main panel. Update polls controller
 * buttons every frame, and off console Escape or BackXbox opens the quit prompt; ToMap and
 * ReplayLevel queue the next scene.
 */
using UnityEngine;

public class LevelEndController : MonoBehaviour {
	
	public UIPanelManager PanelManager;
	
	public GameObject EveryplayShareButton;
	
	//QuitScreen
	[Header("QuitScreen")]
	public GameObject QuitScreen;
	public AudioSource Sound_BackButton;
	
	void Awake()
	{
		AdMobController.PrepareNewAd();
	}
	
 void Start ()
{
	
	PlayerPrefs.SetInt("PlayerHealth", 3);
	PlayerPrefs.Save();
	
	if (EveryPlayController.Manager && EveryPlayController.Manager.IsRecording())
	{
		var eventData = new System.Collections.Generic.Dictionary<string, object>();
		// Substring(5) drops the first five characters of currentLevel, so "Level7" would give
		// "LEVEL 7"; a name shorter than five characters throws.
		eventData ["LevelName"] = ("LEVEL " + LevelLoadDoor.currentLevel.Substring(5));
		eventData ["Score"] = 0;
		EveryPlayController.Manager.SetMetadata(eventData);
		EveryPlayController.Manager.Stop();
	}
	else EveryplayShareButton.SetActive(false);
	
	
	//IF ON XBOX, CHANGE TO SMALLER, BLANK PANEL
	if (DevicePrefs.OnFireTv)	PanelManager.BringIn("Main Panel Console");
	else						PanelManager.BringIn("Main Panel");
}

	
	void Update ()
	{
		// Runs every frame on every platform, unlike LevelController, which polls console buttons
		// only while paused on console.
		ConsoleController();
	
		
		if (!DevicePrefs.OnFireTv) if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("BackXbox"))
		{			
			ExitGame();
		}
		
	}
	
	public void PlayReplay()
	{
		if (EveryPlayController.Manager) EveryPlayController.Manager.Show();
	}
	
	public void ToMap()
	{
		int World = Globals.WorldMap;
		switch (World)
		{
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
				
		LevelLoadDoor.currentLevel = "LevelSelect_W" + World;
		LevelSelectController.FromLevel = true;
		
		Globals.SetString("QueuedScene", LevelLoadDoor.currentLevel);
		Globals.SetString("QueuedSceneName", LevelLoadDoor.LevelToLoadName);
		
		// Off console the AdMob scene is loaded first; on console LevelSplash is loaded directly.
		if (DevicePrefs.OnFireTv) Application.LoadLevel("LevelSplash");
		else Application.LoadLevel("AdMob");
	}
	
	public void ConsoleController()
	{
		
		if (Input.GetButtonDown("Jump"))
		{
			if (QuitScreen.activeSelf == true)
			 {
				Sound_BackButton.Play();
				Quit();
			}
			else ReplayLevel();
		}
		if (Input.GetButtonDown("Button1")) 
		{
			if (QuitScreen.activeSelf == true) 
			{
				Sound_BackButton.Play();		// Clone QuitScreen - CancelButton
				CancelExit();
			}
		
			else ToMap();
		}
	}
	
	public void ReplayLevel()
	{
	// Queues the previous level, falling back to LevelSelect_W0 when PrevScene is unset, and then
	// loads the SKATE SHOP scene.
	Globals.SetString("QueuedScene", Globals.GetString("PrevScene", "LevelSelect_W0"));
	Application.LoadLevel("SKATE SHOP");
	}
	
	
	public void ExitGame()
	{
		Time.timeScale = 0;
		QuitScreen.SetActive(true);
		AudioListener.volume = 0.2f * PlayerPrefs.GetFloat("MusicVolume");
	}
	
	public void CancelExit()
	{
		// Always restarts time, since this screen has no pause state.
		Time.timeScale = 1;
		QuitScreen.SetActive(false);
		Sound_BackButton.Play();
		AudioListener.volume = 1f * PlayerPrefs.GetFloat("MusicVolume");
	}
	
	public void Quit()
	{
		print("QUIT GAME");
		Application.Quit();
	}
	
	
	
	public void OnApplicationFocus(bool focusStatus) {
      if (focusStatus == false) {
          Time.timeScale = 0;
          AudioListener.pause = true;
      }
      else { 
          if (!QuitScreen.activeSelf) Time.timeScale = 1;
          AudioListener.pause = false;
      }
   }
	
	
	
	
	
	
	
}
