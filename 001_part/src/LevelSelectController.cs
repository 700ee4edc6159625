/*
 * Runs the level-select scene. On start it chooses the console or standard set of pause-menu gun
 * buttons, loads which weapons are owned, places the player at a door or edge spawn point, and
 * fades in from black. Each frame, Update forwards Pause input to whichever button pauseButton
 * currently names, handles quit and exit input, and checks the neighbor-world colliders. Pause,
 * Resume and TutorialPopUp share the static gamePaused and the global Time.timeScale, and they
 * swap pauseButton so the same input closes what opened. World changes call FadeOut and then load
 * after a delay; the statics PreOrNext and FromLevel survive the load and tell
 * PreviousLevelDoorSpawn in the next scene where to put the player.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LevelSelectController : MonoBehaviour {
	[Header("Name")]
	public string MapName;
	[Header("WindowsPhone")]
	
	public GameObject BGCamera;

	public GameObject WindowBG;

	[Header("Neighbor Worlds")]

	public string NextWorld;

	public string PrevWorld;

	public LevelSelectCol NextCol;

	public LevelSelectCol PrevCol;

	public GameObject FadeObj;

	public GameObject QuitScreen;

	/// <summary>
	/// Set to the main camera's object in Awake; FadeOut fades this object's audio to zero.
	/// </summary>
	private GameObject SoundTrack;

	[Header("Spawn")]

	public GameObject spawnPointA = null;
	
	public GameObject spawnPointB = null;
	
	/// <summary>
	/// Indexed by door number minus one: doors "1" to "10" use elements 0 to 9, so the array needs
	/// an entry for the highest door number that can arrive.
	/// </summary>
	public Transform[] LevelDoorSpawnPoints;
	
	public GameObject player;
	
	[System.NonSerialized]
	public static bool PreOrNext = false;

	[Header("Panel")]

	public UIPanelManager PanelManager = null;

	[Header("Controller Sounds")]

	public AudioSource Sound_BackButton = null;

	[Header("Pause Buttons")]

	public UIButton Button_Pause = null;

	public UIButton Button_Resume_FromPause = null;

	public UIButton Button_Resume_FromTutorial = null;

	/// <summary>
	/// Target of the synthesized Pause input: Button_Pause during play, Button_Resume_FromPause
	/// after Pause, and Button_Resume_FromTutorial after TutorialPopUp.
	/// </summary>
	private UIButton pauseButton;

	[Header("Gun Select in Pause")]

	public UIButton Button_BounceGunE = null;

	public UIButton Button_LaserE = null;

	public UIButton Button_ShotgunE = null;

	public UIButton Button_DoubleLaserE = null;

	public UIButton Button_BazookaE = null;

	public Transform GunCursorE = null;

	[Header("Gun Select in Pause Console")]

	public UIButton Button_BounceGunC = null;

	public UIButton Button_LaserC = null;

	public UIButton Button_ShotgunC = null;

	public UIButton Button_DoubleLaserC = null;

	public UIButton Button_BazookaC = null;

	public Transform GunCursorC = null;

	/// <summary>
	/// Loaded in Start from the keys Laser, Shotgun, DoubleLaser and Bazooka; SetGunButtons enables
	/// a button only when the value is exactly 1.
	/// </summary>
	private int HasWeapon1;

	private int HasWeapon2;

	private int HasWeapon3;

	private int HasWeapon4;

	/// <summary>
	/// Start resolves these from either the E or the C set; every gun method works through them, so
	/// they are null until Start has run.
	/// </summary>
	private UIButton Button_BounceGun;

	private UIButton Button_Laser;

	private UIButton Button_Shotgun;

	private UIButton Button_DoubleLaser;

	private UIButton Button_Bazooka;

	private Transform GunCursor;

	[Header("Toggle Buttons")]

	public UIStateToggleBtn JoystickToggleScript;

	public UIStateToggleBtn ControlsOnToggleScript;

	public UIStateToggleBtn EffectOnToggleScript;

	public UIStateToggleBtn SoundToggleScript;

	[Header("References to HUD")]

	public GameObject GearGUI;

	public GameObject CoinGUI;

	public GameObject EnergyMeterGUI;

	public GameObject PlayerEnergy;

	[Header("Tutorial")]

	public TutorialPopUpScreen TutorialScreen;

	[System.NonSerialized]
	public static bool gamePaused = false;

	[System.NonSerialized]
	public static bool FromLevel = true;

	/// <summary>
	/// One POINTER_INFO is reused; Reset(0) clears it before each synthesized event.
	/// </summary>
	private POINTER_INFO ptr;

	[System.NonSerialized]
	public static LevelSelectController Manager;

	public bool transitionStarted;

	public virtual void Awake() {
		Manager = this;

		SoundTrack = Camera.main.gameObject;
		// Restores full music volume: a MusicVolume of 0.5 gives listener volume 0.5, and a
		// missing key reads as 0 and mutes.
		AudioListener.volume = (1f * PlayerPrefs.GetFloat("MusicVolume"));
	}

	/// <summary>
	/// Runs as a coroutine. The button fields must be resolved before Pause or any gun method runs.
	/// </summary>
	public virtual IEnumerator Start() {
		// The event is sent only when an analytics manager exists, with the loaded scene name
		// under LevelNumber.
		if (UnityAnalyticsIntegration.Manager != null) {
			var Data = new System.Collections.Generic.Dictionary<string, object>();
			Data["LevelNumber"] = Application.loadedLevelName;
			UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Level", Data);
		}
		ptr = new POINTER_INFO();

		pauseButton = Button_Pause;

		Button_BounceGun = ((!DevicePrefs.OnFireTv)
			? Button_BounceGunE
			: Button_BounceGunC);
		Button_Laser = ((!DevicePrefs.OnFireTv)
			? Button_LaserE
			: Button_LaserC);
		Button_Shotgun = ((!DevicePrefs.OnFireTv)
			? Button_ShotgunE
			: Button_ShotgunC);
		Button_DoubleLaser = ((!DevicePrefs.OnFireTv)
			? Button_DoubleLaserE
			: Button_DoubleLaserC);
		Button_Bazooka = ((!DevicePrefs.OnFireTv)
			? Button_BazookaE
			: Button_BazookaC);
		GunCursor = ((!DevicePrefs.OnFireTv)
			? GunCursorE
			: GunCursorC);

		PanelManager.BringIn("Main Panel");
		
		HasWeapon1 = PlayerPrefs.GetInt("Laser");
		HasWeapon2 = PlayerPrefs.GetInt("Shotgun");
		HasWeapon3 = PlayerPrefs.GetInt("DoubleLaser");
		HasWeapon4 = PlayerPrefs.GetInt("Bazooka");
		
		// The player is placed before the fade lifts, so the jump to the spawn point happens under
		// black.
		PreviousLevelDoorSpawn();

		//Fade Open
		FadeObj.SetActive(true);
		// Fades the overlay from black to clear over 1 second after a 0.1 second delay.
		FadeMaterial.Do(
			FadeObj.renderer.material, EZAnimation.ANIM_MODE.FromTo,
			Color.black, Color.clear,
			EZAnimation.GetInterpolator(EZAnimation.EASING_TYPE.Linear), 1f, 0.1f,
			null, null
		);
		// 1.2 seconds covers the 0.1 delay plus the 1 second fade. WaitForSeconds uses scaled
		// time, so a pause during the fade delays hiding the overlay until time runs again.
		yield return new WaitForSeconds(1.2f);
		FadeObj.SetActive(false);
	}
	
	public virtual void Update() {

		// The Pause button is turned into press and release events on the current pauseButton, so
		// it acts like a tap on whichever pause or resume button is active.
		if(Input.GetButtonDown("Pause")) {
			ptr.Reset(0);
			ptr.evt = POINTER_INFO.INPUT_EVENT.PRESS;
			pauseButton.OnInput(ref ptr);
		} else if(Input.GetButtonUp("Pause")) {
			ptr.Reset(0);
			ptr.evt = POINTER_INFO.INPUT_EVENT.RELEASE;
			pauseButton.OnInput(ref ptr);
		}
		
		//Pausing
		if(DevicePrefs.OnFireTv && Input.GetKeyDown(KeyCode.Menu)) {
			// On the console path, the Menu key toggles between Pause and Resume.
			if(gamePaused)
				Resume();
			else
				Pause();
		}
		if(Input.GetButtonDown("Jump") && QuitScreen.activeSelf) Quit();
		
		//Exiting Game
		if(!DevicePrefs.OnFireTv) {
			// On the standard path, Escape or BackXbox opens the quit screen.
			if(Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("BackXbox")) 
				ExitGame();
		}
		
		//World Transitions
		WholeNewWorld();
		
		//Quiting Game
		if(Input.GetButtonDown("Jump") && QuitScreen.activeSelf) {
			Quit();
		}

		// On the console path, when not paused, Button1 closes an open quit screen; with no quit
		// screen showing it leaves for the title menu.
		if(DevicePrefs.OnFireTv && Input.GetButtonDown("Button1") && !gamePaused) {
			if(QuitScreen.activeSelf) {
				Sound_BackButton.Play();
				CancelExit();
			} else ExitLevel();
		}
		
		//Console Control
		if(DevicePrefs.OnFireTv && gamePaused) ConsoleController();
	}
	
	/// <summary>
	/// Freezes time and points pauseButton at the tutorial's resume button, so the Pause input
	/// dismisses the tutorial.
	/// </summary>
	public virtual void TutorialPopUp(string title, string dscrptn1, string dscrptn2, Material image) {
		PanelManager.BringIn("Tutorial Panel");
		TutorialScreen.Activate(title, dscrptn1, dscrptn2, image);
		gamePaused = true;
		Time.timeScale = 0;

		pauseButton = Button_Resume_FromTutorial;
	}

	/// <summary>
	/// Number keys 1 to 4 map to UnlockGun 1 to 4.
	/// </summary>
	public virtual void DebugInput() {
		if (Input.GetKeyDown(KeyCode.Alpha1))
			UnlockGun(1);
		if (Input.GetKeyDown(KeyCode.Alpha2))
			UnlockGun(2);
		if (Input.GetKeyDown(KeyCode.Alpha3))
			UnlockGun(3);
		if (Input.GetKeyDown(KeyCode.Alpha4))
			UnlockGun(4);
	}
	
	public virtual void ConsoleController() {
		if(Input.GetButtonUp("Jump")) Resume();
		if(Input.GetButtonDown("Fire1")) Shop();
	}
	
	/// <summary>
	/// Acts only while a pause panel is current. Values 1 to 4 enable Laser, Shotgun, DoubleLaser
	/// or Bazooka, and other values do nothing. Nothing is saved, so the next SetGunButtons call on
	/// Pause resets the buttons from the HasWeapon fields.
	/// </summary>
	public virtual void UnlockGun(int gun) {
		if(PanelManager.CurrentPanel == null) return;
		if(PanelManager.CurrentPanel.name != "Pause Panel" 
		&& PanelManager.CurrentPanel.name != "Pause Panel Console") return;
		switch(gun) {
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
	
	//Ensure buttons show the correct values when they open
	public virtual void SetOptionToggleButtons() {
		// Toggle states are the inverse of the stored values: a stored 0 shows state 1, and any
		// nonzero value (for example, MusicVolume 0.5) shows state 0. The toggle handlers below
		// write the matching inverse back.
		if(PlayerPrefs.GetInt("JoystickControls") == 0)
			JoystickToggleScript.SetToggleState(1);
		else
			JoystickToggleScript.SetToggleState(0);
		
		if(PlayerPrefs.GetInt("ControlsVisible") == 0)
			ControlsOnToggleScript.SetToggleState(1);
		else
			ControlsOnToggleScript.SetToggleState(0);

		if(PlayerPrefs.GetFloat("FogOn") == 0)
			EffectOnToggleScript.SetToggleState(1);
		else
			EffectOnToggleScript.SetToggleState(0);
		
		if(PlayerPrefs.GetFloat("MusicVolume") == 0)
			SoundToggleScript.SetToggleState(1);
		else
			SoundToggleScript.SetToggleState(0);
	}
	
	//Sets the gun cursor to the position of the last used gun before pause
	public virtual void SetCurrentGun() {
		// CurrentGun 0 to 4 selects a button; any other value leaves the cursor where it is. A
		// missing key reads as 0, so the cursor goes to the bounce gun.
		int currentGun = PlayerPrefs.GetInt("CurrentGun");
		switch(currentGun) {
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
	/// Uses the same 0 to 4 mapping as SetCurrentGun; out-of-range values give null, which Pause
	/// then assigns as the console panel's start button.
	/// </summary>
	public virtual UIButton GetCurrentGunButton() {
		int currentGun = PlayerPrefs.GetInt("CurrentGun");		
		switch(currentGun) {
		default: return null;
		case 0: return Button_BounceGun;
		case 1: return Button_Laser;
		case 2: return Button_Shotgun;
		case 3: return Button_DoubleLaser;
		case 4: return Button_Bazooka;
		}
	}
	
	//Sets the access of guns you have purchased
	public virtual void SetGunButtons() {
		// The bounce gun is never disabled here; the other four are enabled only for an owned
		// value of exactly 1.
		Button_Laser.controlIsEnabled = HasWeapon1 == 1 ? true : false;
		Button_Shotgun.controlIsEnabled = HasWeapon2 == 1 ? true : false;
		Button_DoubleLaser.controlIsEnabled = HasWeapon3 == 1 ? true : false;
		Button_Bazooka.controlIsEnabled = HasWeapon4 == 1 ? true : false;
	}
	
	public virtual void Pause() {
		gamePaused = true;
		// Time.timeScale is global, so physics, scaled-time waits and Invoke all stop until Resume
		// or another call sets it back.
		Time.timeScale = 0; 
		
		if(DevicePrefs.OnFireTv) {
			// Find searches only the direct children of PanelManager, so a child named Pause Panel
			// Console with a UIPanelBase must exist. The start button is set before BringIn shows
			// the panel.
			Transform panel = PanelManager.transform.Find("Pause Panel Console");
			panel.gameObject.GetComponent<UIPanelBase>().XBoxButtonStartButton = GetCurrentGunButton();
			PanelManager.BringIn("Pause Panel Console");
		} else {
			PanelManager.BringIn("Pause Panel");
			SetCurrentGun();
		}
		SetOptionToggleButtons();
		SetGunButtons();
		SetCurrentGun();

		pauseButton = Button_Resume_FromPause;
		
		// Drops the volume to 20% while paused: a MusicVolume of 1 gives 0.2.
		AudioListener.volume = (0.2f * PlayerPrefs.GetFloat("MusicVolume"));
	}
	
	/// <summary>
	/// Reverses Pause: it clears the flag, restarts time, returns to Main Panel, restores
	/// Button_Pause as the input target and returns to full volume.
	/// </summary>
	public virtual void Resume() {
		gamePaused = false;
		Time.timeScale = 1;
		PanelManager.BringIn("Main Panel");
		
		pauseButton = Button_Pause;
		
		AudioListener.volume = (1f * PlayerPrefs.GetFloat("MusicVolume"));
	}
	
	//Move to shop
	public virtual void Shop() {
		gamePaused = false;
		
		//Reseting time if using console to shop
		Time.timeScale = 1;
		PlayerControl.Halfway = false;

		//Increasing Total Attempts
		int attempts = PlayerPrefs.GetInt("TotalAttempts");
		// Reads a missing key as 0, so the first shop visit stores 1; a stored 4 becomes 5.
		attempts++;
		PlayerPrefs.SetInt("TotalAttempts", attempts);
		
		LoadShop();
	}
	
	/// <summary>
	/// Sets transitionStarted so WholeNewWorld starts nothing else, fades out, and loads after 1
	/// second of scaled time.
	/// </summary>
	public virtual IEnumerator TransitionToSkateShop() {
		transitionStarted = true;
		FadeOut();
		yield return new WaitForSeconds(1f);
		Application.LoadLevel("SKATE SHOP");
	}
	
	/// <summary>
	/// Sets the LevelLoadDoor statics before loading, and loads at once with no fade.
	/// </summary>
	public virtual void LoadShop() {
		LevelLoadDoor.LevelToLoadName = "SKATE SHOP";
		LevelLoadDoor.currentLevel = "SKATE SHOP";

		Application.LoadLevel("SKATE SHOP");
	}
	
	public virtual void ExitLevel() {
		PlayerPrefs.SetInt("MusicStartTime", 0);
		FadeOut();
		// Invoke uses scaled time, so LoadTitle waits while timeScale is 0.
		Invoke("LoadTitle", 1.0f);
	}
	
	public virtual void LoadTitle() {
		Application.LoadLevel("TitleMenu");
	}
	
	/// <summary>
	/// Sets PreOrNext true so the next scene spawns the player at spawnPointB. The 0.5 second wait
	/// matches the 0.5 second fade.
	/// </summary>
	public virtual IEnumerator ToPreviousWorld() {
		transitionStarted = true;
		PreOrNext = true;
		FadeOut();
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(PrevWorld);
	}

	public virtual IEnumerator ToNextWorld() {
		transitionStarted = true;
		PreOrNext = false;
		FadeOut();
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(NextWorld);
	}
	
	/// <summary>
	/// Fades the music to zero over 1 second and the screen to black over 0.5 seconds. FadeObj
	/// stays active, so the screen stays black until the load.
	/// </summary>
	public virtual void FadeOut() {
		FadeObj.SetActive(true);
		iTween.AudioTo(SoundTrack, 0, 1, 1f);
		FadeMaterial.Do(
			FadeObj.renderer.material, EZAnimation.ANIM_MODE.FromTo,
			Color.clear, Color.black,
			EZAnimation.GetInterpolator(EZAnimation.EASING_TYPE.Linear), 0.5f, 0f,
			null, null
		);
	}

	//Gun Selection
	public virtual void GunSelect_BounceGun() {
		// Each GunSelect method moves the cursor, saves its index to CurrentGun, sets
		// PlayerControl.CurrentGun and sends ChangeGun to the player. The indexes 0 to 4 must
		// match the cases in SetCurrentGun and GetCurrentGunButton.
		GunCursor.position = Button_BounceGun.transform.position;
		PlayerPrefs.SetInt("CurrentGun", 0);
		PlayerControl.CurrentGun = 0;
		LevelManager.player.SendMessage("ChangeGun");
	}
	public virtual void GunSelect_Laser() {
		GunCursor.position = Button_Laser.transform.position;
		PlayerPrefs.SetInt("CurrentGun", 1);
		PlayerControl.CurrentGun = 1;
		LevelManager.player.SendMessage("ChangeGun");
	}
	public virtual void GunSelect_Shotgun() {
		GunCursor.position = Button_Shotgun.transform.position;
		PlayerPrefs.SetInt("CurrentGun", 2);
		PlayerControl.CurrentGun = 2;
		LevelManager.player.SendMessage("ChangeGun");
	}
	public virtual void GunSelect_DoubleLaser() {
		GunCursor.position = Button_DoubleLaser.transform.position;
		PlayerPrefs.SetInt("CurrentGun", 3);
		PlayerControl.CurrentGun = 3;
		LevelManager.player.SendMessage("ChangeGun");
	}
	public virtual void GunSelect_Bazooka() {
		GunCursor.position = Button_Bazooka.transform.position;
		PlayerPrefs.SetInt("CurrentGun", 4);
		PlayerControl.CurrentGun = 4;
		LevelManager.player.SendMessage("ChangeGun");
	}

	//Option Buttons
	public virtual void JoystickToggle() {
		// State 1 stores 0 and state 0 stores 1; any other state writes nothing, but Save still
		// runs.
		if(JoystickToggleScript.StateNum == 1)
			PlayerPrefs.SetInt("JoystickControls", 0);
		if(JoystickToggleScript.StateNum == 0)
			PlayerPrefs.SetInt("JoystickControls", 1);
		PlayerPrefs.Save();
	}
	public virtual void ControlsVisibleToggle() {
		if(ControlsOnToggleScript.StateNum == 1)
			PlayerPrefs.SetInt("ControlsVisible", 0);
		if(ControlsOnToggleScript.StateNum == 0)
			PlayerPrefs.SetInt("ControlsVisible", 1);
		PlayerPrefs.Save();
	}
	public virtual void EffectsToggle() {
		if(EffectOnToggleScript.StateNum == 1) {
			PlayerPrefs.SetFloat("FogOn", 0);
			
		}
		if(EffectOnToggleScript.StateNum == 0) {
			PlayerPrefs.SetFloat("FogOn", 1);
			
		}
		PlayerPrefs.Save();
	}
	public virtual void SoundToggle() {
		// State 1 stores volume 0 and state 0 stores 1.
		if(SoundToggleScript.StateNum == 1) {
			PlayerPrefs.SetFloat("MusicVolume", 0);
			
		}
		if(SoundToggleScript.StateNum == 0) {
			PlayerPrefs.SetFloat("MusicVolume", 1);
			
		}
		// Applies the paused 20% level: a stored 1 gives 0.2 and a stored 0 gives silence.
		AudioListener.volume = (0.2f * PlayerPrefs.GetFloat("MusicVolume"));
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Checked every frame; a transition starts once, when a collider is hit and no transition has
	/// started yet. The previous world wins if both are hit.
	/// </summary>
	public virtual void WholeNewWorld () {
		// StartCoroutine runs the transition up to its first yield at once, so transitionStarted
		// is already true before this method returns.
		if(transitionStarted) return;
		if(PrevCol.Hit == true)
			StartCoroutine(ToPreviousWorld());
		else if(NextCol.Hit == true)
			StartCoroutine(ToNextWorld());
	}
	
	public virtual void PreviousLevelDoorSpawn() {
		// The second piece after splitting on "-" is the door number. For example, "Name-2" gives
		// door "2" and LevelDoorSpawnPoints[1]. With no dash, or with FromLevel false, the door
		// becomes "0" and the default branch picks spawnPointA or spawnPointB.
		string spawnDoorString = Globals.GetString("PrevSceneName", string.Empty);
		string[] doorString = spawnDoorString.Split("-"[0]);
		string spawnDoor = (doorString != null) 
			&& (doorString.Length >= 2) && FromLevel
			? doorString[1] : "0";
		print("DS: " + spawnDoorString + ", " + FromLevel + ", " + spawnDoor);
		
		switch(spawnDoor) {
			case "1":
				player.transform.position = LevelDoorSpawnPoints[0].position;
			break;	
			case "2":
				player.transform.position = LevelDoorSpawnPoints[1].position;
			break;	
			case "3":
				player.transform.position = LevelDoorSpawnPoints[2].position;
			break;	
			case "4":
				player.transform.position = LevelDoorSpawnPoints[3].position;
			break;	
			case "5":
				player.transform.position = LevelDoorSpawnPoints[4].position;
			break;	
			case "6":
				player.transform.position = LevelDoorSpawnPoints[5].position;
			break;	
			case "7":
				player.transform.position = LevelDoorSpawnPoints[6].position;
			break;	
			case "8":
				player.transform.position = LevelDoorSpawnPoints[7].position;
			break;	
			case "9":
				player.transform.position = LevelDoorSpawnPoints[8].position;
			break;	
			case "10":
				player.transform.position = LevelDoorSpawnPoints[9].position;
			break;	
		
			default:
			// Both branches leave PreOrNext false, so a later spawn without a new transition uses
			// spawnPointA.
			if(PreOrNext == true) {
				player.transform.position = spawnPointB.transform.position;
				PreOrNext = false;
			} else if(PreOrNext == false) {
				player.transform.position = spawnPointA.transform.position;
				PreOrNext = false;
			}
			break;
		}
		FromLevel = false;
	}
	
	/// <summary>
	/// Freezes time and lowers the volume to 20% without setting gamePaused, so CancelExit knows
	/// whether to restart time.
	/// </summary>
	public virtual void ExitGame() {
		Time.timeScale = 0;
		QuitScreen.SetActive(true);
		AudioListener.volume = (0.2f * PlayerPrefs.GetFloat("MusicVolume"));
	}
	
	public virtual void CancelExit() {
		if(!gamePaused) Time.timeScale = 1;
		QuitScreen.SetActive(false);
		Sound_BackButton.Play();
		// Returns to the paused 20% level if the pause menu is still open, otherwise to full
		// volume.
		AudioListener.volume = ((gamePaused ? 0.2f : 1f) * PlayerPrefs.GetFloat("MusicVolume"));
	}
	
	public virtual void Quit() {
		print("QUIT GAME");
		// Application.Quit has no effect in the editor, which is what the print is for.
		Application.Quit();
	}

	/// <summary>
	/// Losing focus freezes time and audio; regaining it sets timeScale back to 1 unless the game
	/// is paused or the quit dialog is open.
	/// </summary>
	public virtual void OnApplicationFocus(bool focusStatus) {
		if (!focusStatus)
		{
			Time.timeScale = 0;
			AudioListener.pause = true;
		}
		else
		{
			if(!gamePaused && !QuitScreen.activeSelf) Time.timeScale = 1;
			AudioListener.pause = false;
		}
	}
}
