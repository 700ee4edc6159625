/*
 * Runs the in-level UI for one level. Awake registers this object as the static Manager, picks the
 * health bar and applies the saved music volume; Start then shows the intro panel for the intro
 * clip's length before bringing in the main panel. Update turns gamepad and keyboard input into
 * pause and quit-prompt actions, plus console pause-menu actions when DevicePrefs.OnFireTv is set.
 * Pause, Resume, TutorialPopUp, ExitGame and CancelExit share the static gamePaused flag,
 * Time.timeScale and AudioListener.volume. Gun choice, option toggles and max health are read from
 * and written to PlayerPrefs, and each leave-level method counts an attempt before loading another
 * scene.
 */
using UnityEngine;
using System.Collections;

public class LevelController : MonoBehaviour {
	
	[Header("Panel")]
	public UIPanelManager PanelManager;
	
	//WindowsPhone
	[Header("WindowsPhone")]
	public GameObject BGCamera;
	public GameObject WindowBG;
	
	//QuitScreen
	[Header("QuitScreen")]
	public GameObject QuitScreen;
	public AudioSource Sound_BackButton;
	
	//PAUSE
	[Header("Pause Buttons")]
	public UIButton Button_Pause;
	public UIButton Button_Resume_FromPause;
	public UIButton Button_Resume_FromTutorial;	
	/// <summary>
	/// The button that Update forwards Pause presses and releases to. Start, Pause, Resume and
	/// TutorialPopUp swap it, so the same input acts on whichever panel is showing.
	/// </summary>
	private UIButton pauseButton;
	
	//OPTIONS
	[Header("Options in Pause")]
	public UIStateToggleBtn ToggleButton_Joystick;
	public UIStateToggleBtn ToggleButton_ControlsVisible;
	public UIStateToggleBtn ToggleButton_Effects;
	public UIStateToggleBtn ToggleButton_Sound;
	
	
	//GUNSELECT
	[Header("Gun Select in Pause")]
	public UIButton Button_BounceGunE;
	/// <summary>
	/// Start uses this E set and GunCursorE when DevicePrefs.OnFireTv is false, and the C set below
	/// when it is true.
	/// </summary>
	public UIButton Button_LaserE;
	public UIButton Button_ShotgunE;
	public UIButton	Button_DoubleLaserE;
	public UIButton Button_BazookaE;
	public Transform GunCursorE;
	
	//GUNSELECT
	[Header("Gun Select in Pause Console")]
	public UIButton Button_BounceGunC;
	public UIButton Button_LaserC;
	public UIButton Button_ShotgunC;
	public UIButton	Button_DoubleLaserC;
	public UIButton Button_BazookaC;
	public Transform GunCursorC;
	
	
	
	//FADE
	[Header("Fading Object")]
	public GameObject FadeObj;
	
	//OUTROSCREEN
	public GameObject OutroPanel;
	public Camera GUICamera;
	/// <summary>
	/// The main camera's GameObject, set in Awake. FadeOut fades its audio volume to 0.
	/// </summary>
	private GameObject SoundTrack;
	
	//INTRO
	public AnimationClip AnimIntro;
	
	//SOUND
	public AudioSource OutroSound;
	
	//REFS TO HUD
	[Header("References to HUD")]
	public GameObject GearGUI;
	public GameObject CoinGUI;
	public GameObject EnergyMeterGUI;
	public GameObject PlayerEnergy;
	

	
	public GameObject GunSmall;					//SMALL ICE GUN
	public GameObject GunLaser;					// YELLOW (LASER) GUN
	public GameObject GunShotGun;				// PURPLE (SHOTGUN) GUN
	public GameObject GunDbLaser;				// BLUE (DOUBBEAM) GUN
	public GameObject GunBazooka;				// RED (BAZOOKA) GUN
	public SpriteText Text_Ammo;

	public Transform EndLevelDoor;
	public GameObject OutroScreen;
	public GameObject Timer;
	public GameObject EmergencyTimer;
	/// <summary>
	/// Static so other scripts can reach it. GetHealthBar points it at the HealthBarsSliders entry
	/// that matches MaxPlayerHealth.
	/// </summary>
	static public UISlider HealthMeter;
	/// <summary>
	/// Indexes 0 to 4 stand for a max health of 3 to 7. GetHealthBar activates only the one that
	/// matches the saved value.
	/// </summary>
	public GameObject[] HealthBars;
	public UISlider[] HealthBarsSliders;
	
	
	//INVENTORY
	int HasWeapon1;
	/// <summary>
	/// HasWeapon1 to HasWeapon4 hold the saved Laser, Shotgun, DoubleLaser and Bazooka flags, read
	/// once in Start. SetGunButtons enables a button only when its flag is exactly 1.
	/// </summary>
	int HasWeapon2;
	int HasWeapon3;
	int HasWeapon4;
	
	/// <summary>
	/// Start chooses these platform-specific buttons and the cursor once. Every gun method below
	/// reads them, so they are null until Start has run.
	/// </summary>
	private UIButton Button_BounceGun;
	private UIButton Button_Laser;
	private UIButton Button_Shotgun;
	private UIButton Button_DoubleLaser;
	private UIButton Button_Bazooka;
	private Transform GunCursor;
	
	//TUTORIAL
	[Header("Tutorial")]
	public TutorialPopUpScreen TutorialScreen;

	/// <summary>
	/// Set by Pause, Resume, TutorialPopUp and the leave-level methods. CancelExit and
	/// OnApplicationFocus read it to decide whether time may run again.
	/// </summary>
	static public bool gamePaused;
	
	/// <summary>
	/// Reused for every synthetic press or release sent to pauseButton; Reset clears it before each
	/// event.
	/// </summary>
	POINTER_INFO ptr = new POINTER_INFO();
	
	
	static public LevelController Manager;
	
 void Awake ()
	{
		// Assigned in Awake, before any Start runs, so other Start methods can use
		// LevelController.Manager.
		Manager = this;
		GetHealthBar();
	 	SoundTrack = Camera.main.gameObject;
		
		// Normal volume is 1 times the saved MusicVolume, while Pause and the quit prompt use 0.2
		// times it, so a saved 0 mutes both.
		AudioListener.volume = 1f * PlayerPrefs.GetFloat("MusicVolume");
		// Looks up OutroScreen as a child of the main camera, replacing any inspector value. If no
		// such child exists, reading .gameObject throws.
		OutroScreen = Camera.main.transform.Find("OutroScreen").gameObject;
		Application.targetFrameRate = 60;
	}
	
	/// <summary>
	/// Runs as a coroutine so it can wait out the intro animation.
	/// </summary>
	IEnumerator Start()
	{
		if (UnityAnalyticsIntegration.Manager != null)
		{
			var CustomUAEvent = new System.Collections.Generic.Dictionary<string, object>();
			CustomUAEvent["LevelNumber"] = Application.loadedLevelName;
			UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Level", CustomUAEvent );
		}
		// Records this scene as the one to return to; LevelEndController.ReplayLevel later reads
		// PrevScene.
		Globals.SetString("PrevScene", Application.loadedLevelName);
		Globals.SetString("PrevSceneName", Application.loadedLevelName);
		print("Set PrevSceneName: " + Globals.GetString("PrevSceneName", ""));

		
		pauseButton = Button_Pause;	//Keep track of appropriate Pause button for gamepad input 
		
		// The console (C) set is used when DevicePrefs.OnFireTv is true, otherwise the E set. For
		// example, with OnFireTv true, Button_Laser becomes Button_LaserC.
		Button_BounceGun = !DevicePrefs.OnFireTv ? Button_BounceGunE : Button_BounceGunC; 
		Button_Laser = !DevicePrefs.OnFireTv ? Button_LaserE : Button_LaserC; 
		Button_Shotgun = !DevicePrefs.OnFireTv ? Button_ShotgunE : Button_ShotgunC;
		Button_DoubleLaser = !DevicePrefs.OnFireTv ? Button_DoubleLaserE : Button_DoubleLaserC;
		Button_Bazooka = !DevicePrefs.OnFireTv ? Button_BazookaE : Button_BazookaC;
		GunCursor = !DevicePrefs.OnFireTv ? GunCursorE : GunCursorC;
		
		OutroScreen.SetActive(false); 
		
		PanelManager.BringIn("Intro Panel");		//CALL INTRO
		
			
		// PlayerPrefs.GetInt returns 0 for a missing key, so a gun with no saved entry reads as
		// locked.
		HasWeapon1 = PlayerPrefs.GetInt("Laser");
		HasWeapon2 = PlayerPrefs.GetInt("Shotgun"); 
		HasWeapon3 = PlayerPrefs.GetInt("DoubleLaser"); 
		HasWeapon4 = PlayerPrefs.GetInt("Bazooka"); 
		
		
		// Recording starts only when SkateShopController.EveryplayActive is set and the manager
		// exists and reports that it is ready.
		if (SkateShopController.EveryplayActive && EveryPlayController.Manager && EveryPlayController.Manager.IsReady()) EveryPlayController.Manager.Record();
		// WaitForSeconds counts scaled time, so pausing during the intro delays the switch to Main
		// Panel.
		yield return new WaitForSeconds(AnimIntro.length);
		PanelManager.BringIn("Main Panel");

	
	}
	
 void Update ()
	{
		if (PlayerControl.PlayerDead) return; // Do no input during player death anim
		
		 //PRESS START (OR ESCAPE ON PC) TO BRING UP PAUSE MENU
		if (Input.GetButtonDown("Pause") && !QuitScreen.activeSelf)
		{
			// Pause is sent to pauseButton as a synthetic press and then a release, so the button
			// acts as if clicked. Input is ignored while the quit prompt is open.
			ptr.Reset (0);
			ptr.evt = POINTER_INFO.INPUT_EVENT.PRESS;
			pauseButton.OnInput(ref ptr);
		}
		else if (Input.GetButtonUp("Pause") && !QuitScreen.activeSelf)
		{
			ptr.Reset (0);
			ptr.evt = POINTER_INFO.INPUT_EVENT.RELEASE;
			pauseButton.OnInput(ref ptr);
		}
		
		// On console the Menu key toggles pause by calling Resume or Pause directly, bypassing
		// pauseButton.
		if (DevicePrefs.OnFireTv && Input.GetKeyDown(KeyCode.Menu)) { if (gamePaused == true) Resume(); else Pause(); }
		
		// While the quit prompt is open, Jump quits the application.
		if (Input.GetButtonDown("Jump") && QuitScreen.activeSelf)
		{
			Quit();
		}
		// This Button1 branch handles only the unpaused case. While paused, ConsoleController
		// handles Button1.
		if (DevicePrefs.OnFireTv && Input.GetButtonDown("Button1") && gamePaused == false && QuitScreen.activeSelf)
		{
			Sound_BackButton.Play();
			CancelExit();
		}
		
		// Off console, Escape or BackXbox opens the quit prompt even while paused. ExitGame sets
		// timeScale to 0 in either case.
		if (!DevicePrefs.OnFireTv) if (Input.GetKeyDown(KeyCode.Escape) ||  Input.GetButtonDown("BackXbox"))
		{			
			ExitGame();
		}
		
		// While paused on console, the pause menu is driven by ConsoleController.
		if (DevicePrefs.OnFireTv && gamePaused ==  true) ConsoleController();
	}
	
	
	
	
	/// <summary>
	/// Freezes time like Pause but shows the tutorial panel and leaves the volume unchanged. The
	/// Pause input is redirected to Button_Resume_FromTutorial.
	/// </summary>
	public void TutorialPopUp(string title, string dscrptn1, string dscrptn2, Material image)
	{
		PanelManager.BringIn("Tutorial Panel");
		TutorialScreen.Activate(title, dscrptn1, dscrptn2, image);
		gamePaused = true;
		Time.timeScale = 0;
		pauseButton = Button_Resume_FromTutorial;
	}
	
	
	/// <summary>
	/// Keys 1 to 4 go through UnlockGun, which acts only while a pause panel is showing. Keypad 3
	/// to 7 set max health 3 to 7 and send UpdateHealthMeter with 100 to the player. Key 0 toggles
	/// the main camera's audio mute.
	/// </summary>
	public void DebugInput()
	{
		if (Input.GetKeyDown(KeyCode.Alpha1)) UnlockGun(1);
		if (Input.GetKeyDown(KeyCode.Alpha2)) UnlockGun(2);
		if (Input.GetKeyDown(KeyCode.Alpha3)) UnlockGun(3);
		if (Input.GetKeyDown(KeyCode.Alpha4)) UnlockGun(4);
		if (Input.GetKeyDown(KeyCode.Keypad3)) {HealthMeterChange(0);LevelManager.player.SendMessage("UpdateHealthMeter", 100);}
		if (Input.GetKeyDown(KeyCode.Keypad4)) {HealthMeterChange(1);LevelManager.player.SendMessage("UpdateHealthMeter", 100);}
		if (Input.GetKeyDown(KeyCode.Keypad5)) {HealthMeterChange(2);LevelManager.player.SendMessage("UpdateHealthMeter", 100);}
		if (Input.GetKeyDown(KeyCode.Keypad6)) {HealthMeterChange(3);LevelManager.player.SendMessage("UpdateHealthMeter", 100);}	
		if (Input.GetKeyDown(KeyCode.Keypad7)) {HealthMeterChange(4);LevelManager.player.SendMessage("UpdateHealthMeter", 100);}
		if (Input.GetKeyDown(KeyCode.Alpha0)) Camera.main.gameObject.audio.mute = !Camera.main.gameObject.audio.mute;
	}
	
	/// <summary>
	/// Called from Update only while paused on console. Jump resumes on release, Button1 closes the
	/// quit prompt or else leaves to the map, and Button2 replays.
	/// </summary>
	public void ConsoleController()
	{
		if (Input.GetButtonUp("Jump"))
		{
			Resume();
		}
		if (Input.GetButtonDown("Fire1")) Shop(); 							// Y to Shop
		if (Input.GetButtonDown("Button1")) 
		{
			if (QuitScreen.activeSelf == true) 
			{
				Sound_BackButton.Play();		// Clone QuitScreen - CancelButton
				CancelExit();
			}
			else ExitLevel();
		}
		if (Input.GetButtonDown("Button2")) ReplayLevel();					// X to Replay
	}
	
	/// <summary>
	/// Enables one gun button for this pause only, without saving anything. Gun 1 to 4 map to
	/// Laser, Shotgun, DoubleLaser and Bazooka, and other values do nothing. The next Pause
	/// re-applies the saved flags through SetGunButtons.
	/// </summary>
	public void UnlockGun(int gun)
	{
		// Does nothing unless the current panel is one of the two pause panels.
		if (PanelManager.CurrentPanel == null || (PanelManager.CurrentPanel.name != "Pause Panel" && PanelManager.CurrentPanel.name != "Pause Panel Console")) return;
		
		switch (gun)
		{
			case 1:
				Button_Laser.controlIsEnabled = true;
			break;
				
			case 2:
				Button_Shotgun.controlIsEnabled = true;
			break;
				
			case 3:
				Button_DoubleLaser.controlIsEnabled = true;
			break;
				
			case 4:
				Button_Bazooka.controlIsEnabled = true;
			break;
			
		}
	}
	
	
	/// <summary>
	/// Each toggle shows the inverse of its saved value: a stored 0 shows state 1 and anything else
	/// shows state 0. This matches the toggle handlers below, which write 0 for state 1 and 1 for
	/// state 0.
	/// </summary>
	public void SetOptionToggleButtons()
	{
		if (PlayerPrefs.GetInt("JoystickControls") == 0) ToggleButton_Joystick.SetToggleState(1); else ToggleButton_Joystick.SetToggleState(0);
		if (PlayerPrefs.GetInt("ControlsVisible") == 0) ToggleButton_ControlsVisible.SetToggleState(1); else ToggleButton_ControlsVisible.SetToggleState(0);
		if (PlayerPrefs.GetFloat("FogOn") == 0) ToggleButton_Effects.SetToggleState(1); else ToggleButton_Effects.SetToggleState(0);
		// A MusicVolume of exactly 0 shows state 1; any other volume, such as 0.5, shows state 0.
		if (PlayerPrefs.GetFloat("MusicVolume") == 0) ToggleButton_Sound.SetToggleState(1); else ToggleButton_Sound.SetToggleState(0);
	}
	
	
	/// <summary>
	/// Moves the cursor onto the button for the saved CurrentGun, 0 to 4; any other value leaves
	/// the cursor where it was. Only the desktop branch of Pause calls this.
	/// </summary>
	public void SetCurrentGun()
	{
		int currentGun = PlayerPrefs.GetInt("CurrentGun");
		 switch (currentGun)
		 {
			 case 0:
				GunCursor.position = Button_BounceGun.transform.position;
			 break;
				
			case 1:
				GunCursor.position = Button_Laser.transform.position;
			break;
				
			case 2:
				GunCursor.position = Button_Shotgun.transform.position;
			break;
				
			case 3:
				GunCursor.position = Button_DoubleLaser.transform.position;
			break;
				
			case 4:
				GunCursor.position = Button_Bazooka.transform.position;
			break;
		 }
	}
	
	/// <summary>
	/// Maps the saved CurrentGun, 0 to 4, to its button and returns null for any other value. A
	/// missing key reads as 0, which gives the bounce gun button.
	/// </summary>
	public UIButton GetCurrentGunButton()
	{
		UIButton currentGunButton;
		int currentGun = PlayerPrefs.GetInt("CurrentGun");
		switch (currentGun)
		{
			case 0:
				currentGunButton = Button_BounceGun;
			break;
			
			case 1:
				currentGunButton = Button_Laser;
			break;
			
			case 2:
				currentGunButton = Button_Shotgun;
			break;
			
			case 3:
				currentGunButton = Button_DoubleLaser;
			break;
			
			case 4:
				currentGunButton = Button_Bazooka;
			break;
			
			default:
				currentGunButton = null;
			break;
			
		}
		return currentGunButton;
	}
	
	/// <summary>
	/// The bounce gun button is not touched here. Each other button is enabled only when its
	/// Start-time flag equals 1, so a stored 2 counts as locked.
	/// </summary>
	public void SetGunButtons()
	{
	
		Button_Laser.controlIsEnabled = (HasWeapon1 == 1 ? true : false);
		Button_Shotgun.controlIsEnabled = (HasWeapon2 == 1 ? true : false);
		Button_DoubleLaser.controlIsEnabled = (HasWeapon3 == 1 ? true : false);
		Button_Bazooka.controlIsEnabled = (HasWeapon4 == 1 ? true : false);
	}
	
	public void Pause()
	{
		gamePaused = true;
		Time.timeScale = 0;
		UIPanelBase currentPausePanel;
		// On console the pause panel is found by name under the panel manager, and its
		// XBoxButtonStartButton is set before BringIn so focus starts on the current gun.
		if (DevicePrefs.OnFireTv)
		{
			Transform currentPausePanelTrans = PanelManager.transform.Find("Pause Panel Console");
			currentPausePanel = currentPausePanelTrans.gameObject.GetComponent(typeof(UIPanelBase)) as UIPanelBase; //Pause Panel Console
			currentPausePanel.XBoxButtonStartButton = GetCurrentGunButton();
			PanelManager.BringIn("Pause Panel Console");
		}
		else
		{
			PanelManager.BringIn("Pause Panel");
			SetCurrentGun();
		}
		SetOptionToggleButtons();
		
			// Gun buttons are rebuilt from the saved flags on every pause, which undoes any
			// UnlockGun from an earlier pause.
			SetGunButtons();
		pauseButton = Button_Resume_FromPause; //Keep track of appropriate Pause button for gamepad input
		// Music drops to a fifth of the saved volume; for example, a MusicVolume of 1 gives 0.2.
		AudioListener.volume = 0.2f * PlayerPrefs.GetFloat("MusicVolume");
	}
	
	
	/// <summary>
	/// Undoes Pause: it restarts time, brings back the main panel, restores the Pause target button
	/// and returns to full saved volume.
	/// </summary>
	public void Resume()
	{
		gamePaused = false;
		Time.timeScale = 1;
		PanelManager.BringIn("Main Panel");
		pauseButton = Button_Pause; //Keep track of appropriate Pause button for gamepad input
		AudioListener.volume = 1f * PlayerPrefs.GetFloat("MusicVolume");
	}
	
	/// <summary>
	/// Sets timeScale to 1 first because Invoke's one-second delay runs on scaled time and would
	/// never elapse at 0.
	/// </summary>
	public void ReplayLevel()
	{
		gamePaused = false;
		Time.timeScale = 1;
		// ExitLevel and Shop also clear PlayerControl.Halfway before leaving the level.
		PlayerControl.Halfway = false;
		// TotalAttempts reads 0 when absent; each replay, exit or shop visit adds 1.
		int attempts = PlayerPrefs.GetInt("TotalAttempts");
					attempts++;
					PlayerPrefs.SetInt("TotalAttempts", attempts);
		FadeOut();
		Invoke("LoadSameLevel", 1);
	}
	
	/// <summary>
	/// Shows the fade object. iTween fades the soundtrack's volume to 0 over one second, and a
	/// 0.5-second linear colour animation runs on the fade material.
	/// </summary>
	public void FadeOut ()
	{
		
		print("FADE");
		FadeObj.SetActive(true);
		iTween.AudioTo(SoundTrack,0,1,1);	
		FadeMaterial.Do(FadeObj.renderer.material, EZAnimation.ANIM_MODE.By, Color.clear, Color.black, EZAnimation.GetInterpolator(EZAnimation.EASING_TYPE.Linear), 0.5f, 0, null, null);
	}
	
	/// <summary>
	/// Stops any recording, counts an attempt and goes to the world map through LoadMap. There is
	/// no fade, and LoadMap is what clears gamePaused.
	/// </summary>
	public void ExitLevel()
	{
		if (EveryPlayController.Manager && EveryPlayController.Manager.IsRecording()) EveryPlayController.Manager.Stop();
		PlayerControl.Halfway = false;
		LevelSelectController.FromLevel = true;
		int attempts = PlayerPrefs.GetInt("TotalAttempts");
		attempts++;
		PlayerPrefs.SetInt("TotalAttempts", attempts);
		
		LoadMap();
	}
	
	/// <summary>
	/// Loads the shop right after starting the fade, without the Invoke delay that ReplayLevel
	/// uses.
	/// </summary>
	public void Shop()
	{
		gamePaused = false;
		Time.timeScale = 1;		// unfreeze time
		PlayerControl.Halfway = false;
		int attempts = PlayerPrefs.GetInt("TotalAttempts");
		attempts++;
		PlayerPrefs.SetInt("TotalAttempts", attempts);
		FadeOut();
		LoadShop();
	}
	
	/// <summary>
	/// Invoked by name from ReplayLevel; it only loads the LevelSplash scene.
	/// </summary>
	public void LoadSameLevel()
	{
		Application.LoadLevel("LevelSplash");		
	}

	/// <summary>
	/// WorldMap 0 to 3 picks the display name, and any other value keeps the previous
	/// LevelToLoadName. For example, WorldMap 2 queues LevelSelect_W2.
	/// </summary>
	public void LoadMap()
	{
		switch (Globals.WorldMap)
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

		// ExitLevel can be reached from the paused menu while timeScale is 0.
		Time.timeScale = 1;		// unfreeze time
		LevelLoadDoor.currentLevel = "LevelSelect_W" + Globals.WorldMap;
		Globals.SetString("QueuedScene", LevelLoadDoor.currentLevel);
		gamePaused = false;
		Application.LoadLevel("LevelSplash");
	}
	
	/// <summary>
	/// PrevScene and QueuedScene both get this scene's name, and the two Name keys get
	/// LevelToLoadName. These writes must come before LevelToLoadName is overwritten with SKATE
	/// SHOP.
	/// </summary>
	public void LoadShop()
	{
Globals.SetString("PrevScene", Application.loadedLevelName);
Globals.SetString("PrevSceneName", LevelLoadDoor.LevelToLoadName);
Globals.SetString("QueuedScene", Application.loadedLevelName);
Globals.SetString("QueuedSceneName", LevelLoadDoor.LevelToLoadName);
LevelLoadDoor.LevelToLoadName = "SKATE SHOP";


		LevelLoadDoor.currentLevel = "SKATE SHOP";		// load SKATE SHOP
		Application.LoadLevel("SKATE SHOP");
	}
	
	
	
	//PAUSE MENU BUTTONS
	public void GunSelect_BounceGun() 
	{
		// Each GunSelect method moves the cursor, saves CurrentGun, sets PlayerControl.CurrentGun
		// and sends ChangeGun to the player. The numbers are 0 bounce, 1 laser, 2 shotgun, 3
		// double laser and 4 bazooka, the same as in SetCurrentGun.
		GunCursor.position = Button_BounceGun.transform.position;
		PlayerPrefs.SetInt("CurrentGun", 0);
		PlayerControl.CurrentGun = 0;
		LevelManager.player.SendMessage("ChangeGun");
	}
	
	public void GunSelect_Laser() 
	{
		GunCursor.position = Button_Laser.transform.position;
		PlayerPrefs.SetInt("CurrentGun", 1);
		PlayerControl.CurrentGun = 1;
		LevelManager.player.SendMessage("ChangeGun");
	}
	
	public void GunSelect_Shotgun() 
	{
		GunCursor.position = Button_Shotgun.transform.position;
		PlayerPrefs.SetInt("CurrentGun", 2);
		PlayerControl.CurrentGun = 2;
		LevelManager.player.SendMessage("ChangeGun");
	}
	
	public void GunSelect_DoubleLaser() 
	{
		GunCursor.position = Button_DoubleLaser.transform.position;
		PlayerPrefs.SetInt("CurrentGun", 3);
		PlayerControl.CurrentGun = 3;
		LevelManager.player.SendMessage("ChangeGun");
	}
	
	public void GunSelect_Bazooka() 
	{
		GunCursor.position = Button_Bazooka.transform.position;
		PlayerPrefs.SetInt("CurrentGun", 4);
		PlayerControl.CurrentGun = 4;
		LevelManager.player.SendMessage("ChangeGun");
	}
	
	public void JoystickToggle()
	{
		// StateNum 1 stores 0 and StateNum 0 stores 1. Any other state writes nothing, but Save
		// still runs.
		if (ToggleButton_Joystick.StateNum == 1) PlayerPrefs.SetInt("JoystickControls", 0);
		if (ToggleButton_Joystick.StateNum == 0) PlayerPrefs.SetInt("JoystickControls", 1);
		PlayerPrefs.Save();
	}
	
	public void ControlsVisibleToggle()
	{
		if (ToggleButton_ControlsVisible.StateNum == 1) PlayerPrefs.SetInt("ControlsVisible", 0);
		if (ToggleButton_ControlsVisible.StateNum == 0) PlayerPrefs.SetInt("ControlsVisible", 1);
		PlayerPrefs.Save();
	}
	
	public void EffectsToggle()
	{
		// FogOn is stored as a float to match the GetFloat read in SetOptionToggleButtons.
		if (ToggleButton_Effects.StateNum == 1) PlayerPrefs.SetFloat("FogOn", 0);
		if (ToggleButton_Effects.StateNum == 0) PlayerPrefs.SetFloat("FogOn", 1);
		PlayerPrefs.Save();
	}
	
	
	/// <summary>
	/// Shows the outro screen and sends StopTimer to both timer objects. It changes neither
	/// timeScale nor gamePaused.
	/// </summary>
	public void EndLevel()
	{
		OutroSound.Play();
		OutroScreen.SetActive(true);
		Timer.SendMessage("StopTimer");
		EmergencyTimer.SendMessage("StopTimer");
	}
	
	public void TimerUp()
	{
		// Sends ExplodePlayer to the player when the timer runs out.
		LevelManager.player.SendMessage("ExplodePlayer");
	}
	
	public void SoundToggle()
	{
		if (ToggleButton_Sound.StateNum == 1) PlayerPrefs.SetFloat("MusicVolume", 0);
		if (ToggleButton_Sound.StateNum == 0) PlayerPrefs.SetFloat("MusicVolume", 1);
		// Applies the new volume at a fifth, as Pause does, because this toggle sits in the pause
		// menu; Resume later restores the full level.
		AudioListener.volume = 0.2f * PlayerPrefs.GetFloat("MusicVolume");
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Shows the bar for a saved MaxPlayerHealth of 3 to 7 and points HealthMeter at its slider;
	/// for example, 5 shows HealthBars[2] and uses HealthBarsSliders[2]. Any other value, including
	/// 0 for a missing key, changes no bar and leaves HealthMeter as it was.
	/// </summary>
	public void GetHealthBar()
	{
		int healthCount = PlayerPrefs.GetInt("MaxPlayerHealth");
		if (healthCount == 3)
		{
			HealthBars[0].SetActive(true);
			HealthBars[1].SetActive(false);
			HealthBars[2].SetActive(false);
			HealthBars[3].SetActive(false);
			HealthBars[4].SetActive(false);
			HealthMeter = HealthBarsSliders[0];
		}
		else if (healthCount == 4)
		{
			HealthBars[0].SetActive(false);
			HealthBars[1].SetActive(true);
			HealthBars[2].SetActive(false);
			HealthBars[3].SetActive(false);
			HealthBars[4].SetActive(false);
			HealthMeter = HealthBarsSliders[1];
		}
		else if (healthCount == 5)
		{
			HealthBars[0].SetActive(false);
			HealthBars[1].SetActive(false);
			HealthBars[2].SetActive(true);
			HealthBars[3].SetActive(false);
			HealthBars[4].SetActive(false);
			HealthMeter = HealthBarsSliders[2];
			print(HealthMeter);
		}
		else if (healthCount == 6)
		{
			HealthBars[0].SetActive(false);
			HealthBars[1].SetActive(false);
			HealthBars[2].SetActive(false);
			HealthBars[3].SetActive(true);
			HealthBars[4].SetActive(false);
			HealthMeter = HealthBarsSliders[3];
		}
		else if (healthCount == 7)
		{
			HealthBars[0].SetActive(false);
			HealthBars[1].SetActive(false);
			HealthBars[2].SetActive(false);
			HealthBars[3].SetActive(false);
			HealthBars[4].SetActive(true);
			HealthMeter = HealthBarsSliders[4];
		}
		
	}
	
	/// <summary>
	/// Bar index 0 to 4 stores a max health of index plus 3. Other indexes store nothing but still
	/// refresh the bar.
	/// </summary>
	public void HealthMeterChange(int bar)
	{
		switch (bar)
		{
			case 0:
			PlayerPrefs.SetInt("MaxPlayerHealth", 3);
			break;
			
			case 1:
			PlayerPrefs.SetInt("MaxPlayerHealth", 4);
			break;
			
			case 2:
			PlayerPrefs.SetInt("MaxPlayerHealth", 5);
			break;
			
			case 3:
			PlayerPrefs.SetInt("MaxPlayerHealth", 6);
			break;
			
			case 4:
			PlayerPrefs.SetInt("MaxPlayerHealth", 7);
			break;
		}
		
		GetHealthBar();
	}
	
	
	
	/// <summary>
	/// Opens the quit prompt and freezes time without changing gamePaused, so CancelExit can tell
	/// whether time should restart.
	/// </summary>
	public void ExitGame()
	{
		Time.timeScale = 0;
		QuitScreen.SetActive(true);
		AudioListener.volume = 0.2f * PlayerPrefs.GetFloat("MusicVolume");
	}
	
	public void CancelExit()
	{
		// Time restarts only if the pause menu was not open underneath; a prompt opened while
		// paused keeps timeScale at 0.
		if (gamePaused == false) Time.timeScale = 1;
		QuitScreen.SetActive(false);
		Sound_BackButton.Play();
		// Volume returns to 0.2 times the saved value while paused, and 1 times otherwise.
		AudioListener.volume = (gamePaused ? 0.2f : 1f) * PlayerPrefs.GetFloat("MusicVolume");
	}
	
	public void Quit()
	{
		print("QUIT GAME");
		// Application.Quit has no effect when running inside the editor.
		Application.Quit();
	}
	
	
	/// <summary>
	/// Losing focus freezes time and audio; regaining it sets timeScale back to 1 unless the game
	/// is paused or the quit prompt is open.
	/// </summary>
	public void OnApplicationFocus(bool focusStatus) 
	{
		 if (focusStatus == false) 
		 {
			Time.timeScale = 0;
			// AudioListener.pause stops all audio, separately from the volume scaling used by
			// Pause.
			AudioListener.pause = true;
		 }
		 else 
		 {
			if (gamePaused == false && !QuitScreen.activeSelf) Time.timeScale = 1;
			AudioListener.pause = false;
		 }
	}
	
	
}
