/*
 * Runs the title menu scene. On first launch it writes a full default save to PlayerPrefs. It
 * turns button and controller input into panel changes through two UIPanelManager instances, and
 * it writes option toggles, volume, camera distance and gun choice straight back to PlayerPrefs.
 * To change scenes, callers set the static LevelLoadDoor and Globals queue values, fade the screen
 * and soundtrack out, then Invoke a loader one second later. Purchases wait on TestConnection as a
 * nested coroutine, which sets the shared connected flag before the purchase starts. Failed
 * connections and failed events passed to UpsightEventHandler both show BringInNetworkError.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TitleScreenController : MonoBehaviour {
	/// <summary>
	/// The name of CurrentPanel is what GoBack, Update, ToPlayerStats and UnlockGun branch on, so
	/// panel names in the scene must match the strings used here exactly.
	/// </summary>
	public UIPanelManager PanelManager;
	/// <summary>
	/// Shows the overlay panel ("Back Panel" or "Main Panel") next to the main one. ToMain leaves
	/// it unchanged on console layouts.
	/// </summary>
	public UIPanelManager ExtrasPanelManager;
	/// <summary>
	/// Its active state also serves as the "quit confirmation open" flag that Update checks.
	/// </summary>
	public GameObject QuitScreen;
	
	[Header("Music Adjust")] 	
	public float CurrentMusicVolume;	
	
	[Header("Camera Adjust")]
	public float CurrentCameraDistance;
	
	[Header("Toggle Buttons")]
	public UIStateToggleBtn JoystickToggleScript;
	public UIStateToggleBtn ControlsOnToggleScript;
	public UIStateToggleBtn EffectOnToggleScript;
	public UIStateToggleBtn SoundToggleScript;
	
	[Header("Animations For the Character")]
	public string CharactersBothDown;
	public string CharactersBothUp;
	public string CharactersGirlDown;
	public string CharactersGirlUp;	
	public GameObject Characters;
	
	[Header("Container for Tutorial")]
	public GameObject TutorialScrollContainer;
	/// <summary>
	/// Seconds each tutorial page move takes in the iTween MoveTo calls.
	/// </summary>
	public float TransitionTime = 1;
	public iTween.EaseType TransitionEaseType;
	/// <summary>
	/// Local positions of the tutorial container, one per page. currentPos indexes this array and
	/// wraps at both ends, so it must not be empty.
	/// </summary>
	public Vector3[] positions;
	private int currentPos = 0;
	
	[Header("Gun Select in Menu")]
	public UIButton Button_BounceGun;
	public UIButton Button_Laser;
	public UIButton Button_Shotgun;
	public UIButton Button_DoubleLaser;	
	public UIButton Button_Bazooka;	
	public Transform GunCursor;
	public GameObject FadeObj;
	public GameObject SoundTrack;
	/// <summary>
	/// These four values are read once in Start from the Laser, Shotgun, DoubleLaser and Bazooka
	/// prefs. This class sets them nowhere else, so SetGunButtons uses the values from scene start.
	/// </summary>
	private int HasWeapon1;
	private int HasWeapon2;
	private int HasWeapon3;
	private int HasWeapon4;
	
	/// <summary>
	/// Both sliders receive normalised values computed in UpdateSliders: max ammo over 200 and
	/// range over 10.
	/// </summary>
	public UISlider AmmoCountSlider;
	public UISlider RangeSlider;
	public SpriteText Text_MaxAmmo;
	public SpriteText Text_CurrentAmmo;
	public SpriteText Text_Wallet;
	
	[Header("More Games Upsight Buttons")]
	public UIButton ExtrasUpsightButton;
	public UIButton MoreGamesUpsightButton;
	
	[Header("Unlock Full Game")]
	public GameObject UnlockFullGameButton;
	public UIButton Button_Play;
	
	[Header("Controller Sounds")]	
	public AudioSource Sound_BackButton;
	
	[Header("Loading Icon")]
	public GameObject LoadingIcon;
	
	[Header("Network")]
	public GameObject NoInternetConnectionScreen;
	public SpriteText Text_NetworkErrorMsg;
	/// <summary>
	/// Written only by TestConnection. MakeUnibillPurchase reads it after waiting for that
	/// coroutine to finish.
	/// </summary>
	private bool connected = true;
	
	[Header("Debug")]
	public SpriteText[] Text_Debug;
	public GameObject FPS;
		
    /// <summary>
    /// "Continue" marks an existing save. NewGameSetUp writes that key, so if it is missing this is
    /// a first launch, and every default is written before any other code reads prefs.
    /// </summary>
    public virtual void Awake() {

		if (!PlayerPrefs.HasKey("Continue"))
			NewGameSetUp();
		
		// This runs after NewGameSetUp, which sets FogOn through GetIOS_Device. On Fire TV, fog on
		// and hidden controls therefore win on every launch, whatever was saved before.
		if (DevicePrefs.OnFireTv) {
			PlayerPrefs.SetInt("ControlsVisible", 0);
			PlayerPrefs.SetFloat("FogOn", 1);
		}
						
		// Each debug text and the FPS object are disabled, so Text_Debug entries and FPS must be
		// assigned even when they are unused.
		if (!DevicePrefs.ShowOnScreenDebugText) {					
			for (int a = 0; a < Text_Debug.Length; a++)						
				Text_Debug[a].gameObject.SetActive(false);			
			FPS.SetActive(false);
		}		
	}
	
    /// <summary>
    /// A coroutine Start: it resets the quit state, shows the start panels, fades in, and only then
    /// checks the connection.
    /// </summary>
    public virtual IEnumerator Start() {
        // Hides the quit screen and sets the listener volume to the saved music volume.
        CancelExit();
		ToMain();	

		HasWeapon1 = PlayerPrefs.GetInt("Laser");
		HasWeapon2 = PlayerPrefs.GetInt("Shotgun");
		HasWeapon3 = PlayerPrefs.GetInt("DoubleLaser");
		HasWeapon4 = PlayerPrefs.GetInt("Bazooka");
        
        // Fades from black to clear over 1 second after a 0.1 second delay. The 1.2 second wait
        // covers delay plus fade before FadeObj is disabled.
        FadeObj.SetActive(true);
        UnlockFullGameButton.SetActive(false);
		FadeMaterial.Do(FadeObj.renderer.material, EZAnimation.ANIM_MODE.FromTo, Color.black, Color.clear, EZAnimation.GetInterpolator(EZAnimation.EASING_TYPE.Linear), 1.0f, 0.1f);
        SoundTrack.audio.Play();
        
        yield return new WaitForSeconds(1.2f);
        FadeObj.SetActive(false);
        
        // Started by name. Running it here means an offline device sees the network error screen
        // as soon as the menu opens.
        StartCoroutine("TestConnection");
	}

    public virtual void Update() {
		// On Fire TV, Escape and the "BackXbox" button never open the quit screen.
		if(!DevicePrefs.OnFireTv)
	        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("BackXbox"))
				ExitGame();
		
		// Button1 or Button2 always calls GoBack. The back sound plays only when leaving a
		// non-main panel. On a main panel GoBack just runs ToMain again.
		if (Input.GetButtonDown("Button1") || Input.GetButtonDown("Button2")) {
			if (PanelManager.CurrentPanel != null && PanelManager.CurrentPanel.name != "Main Panel" && PanelManager.CurrentPanel.name != "Main Panel Console")
				Sound_BackButton.Play();
			GoBack();
		}
		
		// The U key marks every level from 1-1 to 3-10 as unlocked.
		if (Input.GetKeyDown(KeyCode.U)) {
			UnlockLevels();
			print("Level Unlock");
		}
		
		// In this frame GoBack has already run for the same Button1 press, so closing the quit
		// screen also re-shows the main panel.
		if (Input.GetButtonDown("Button1") && QuitScreen.activeSelf) {
			Sound_BackButton.Play();
			CancelExit();
		}
		// GetButton is true while "Jump" is held, not just on the press, so holding it as the quit
		// screen opens quits at once.
		if (Input.GetButton("Jump") && QuitScreen.activeSelf) Quit();
	}
    
    /// <summary>
    /// Keys 1–4 enable the matching gun button through UnlockGun, which only acts on the Player
    /// Stats panel. D deletes all prefs, so the next Awake treats the game as a first launch.
    /// </summary>
    public virtual void DebugInput() {
		if (Input.GetKeyDown(KeyCode.Alpha1)) UnlockGun(1);
		if (Input.GetKeyDown(KeyCode.Alpha2)) UnlockGun(2);
		if (Input.GetKeyDown(KeyCode.Alpha3)) UnlockGun(3);
		if (Input.GetKeyDown(KeyCode.Alpha4)) UnlockGun(4);
		if (Input.GetKeyDown(KeyCode.D)) PlayerPrefs.DeleteAll();
	}
    
    public virtual void UnlockFullGame() {
		Text_Debug[0].Text += "\nPressed Unlock Game Button!";
		// Started by name, so the string must match the coroutine's name.
		StartCoroutine("MakeUnibillPurchase");
	}
    
    /// <summary>
    /// The nested yield waits for TestConnection to finish, so connected holds the final result
    /// before it is checked. On failure the error screen is already showing, and this only hides
    /// the loading icon.
    /// </summary>
    public virtual IEnumerator MakeUnibillPurchase() {
		LoadingIcon.SetActive(true);
		yield return StartCoroutine("TestConnection");
		if (!connected) {
			if(!DevicePrefs.OnFireTv)
				enabled = false;
			LoadingIcon.SetActive(false);
		}
		else
			UnibillController.Me.InitiatePurchase(5, gameObject, "UnibillResult");
		yield break;
	}
    
    /// <summary>
    /// params[0] is read as the product id and params[1] as the status. The status is only printed.
    /// The UI changes only when the first element equals "SUCCESS".
    /// </summary>
    public virtual void UnibillResult(ArrayList  @params ) {	
		LoadingIcon.SetActive(false);
		string productId = Convert.ToString(@params[0]);
		int status = Convert.ToInt32(@params[1]);
		print(productId + " " + status);
		
		if (productId == "SUCCESS") {
			// Sent as a message to components on this GameObject, so that input focus moves to the
			// Play button after unlocking.
			gameObject.SendMessage("SetNewActiveButtonAndUseOverControl", Button_Play);
			UnlockFullGameButton.SetActive(false);
		}
	}
    
    public virtual void RestorePurchase() {
		UnlockFullGameButton.SetActive(false);			
	}
    
    /// <summary>
    /// Checks in two stages. If reachability says NotReachable, it fails at once. Otherwise it
    /// pings a fixed host and polls once per frame for up to 2 seconds of Time.time. For example, a
    /// ping done at 0.5 s leaves connected true; a ping still pending at 2.0 s sets it false and
    /// shows the error.
    /// </summary>
    public virtual IEnumerator TestConnection() {
		connected = true;
		
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			connected = false;
			BringInNetworkError("CANNOT MAKE PURCHASE AT THIS TIME.\nCHECK YOUR INTERNET CONNECTION AND TRY AGAIN.");
			yield break;	
		}
		
		Ping ping = new Ping("8.8.8.8");
		float pingStartTime = Time.time;
		while (Time.time - pingStartTime < 2) {
			// Any completed ping counts as success. Its round-trip time is not checked.
			if (ping.isDone)
				yield break;
			yield return null;
		}
		connected = false;
		BringInNetworkError("CANNOT MAKE PURCHASE AT THIS TIME.\nCHECK YOUR INTERNET CONNECTION AND TRY AGAIN.");
		yield break;
	}
    
    /// <summary>
    /// Disabling this component stops Update, so back, quit and debug keys are ignored until
    /// something re-enables it. On Fire TV the component stays enabled.
    /// </summary>
    public virtual void BringInNetworkError(string msg) {		
		NoInternetConnectionScreen.SetActive(true);
		Text_NetworkErrorMsg.Text = msg;
		if (!DevicePrefs.OnFireTv)
			enabled = false;
	}
    
    public virtual void ExitGame() {
		QuitScreen.SetActive(true);
		// While the quit prompt is open, the listener plays at 20% of the music pref: a pref of
		// 0.6 gives 0.12. CancelExit brings it back to the full pref.
		AudioListener.volume = 0.2f * PlayerPrefs.GetFloat("MusicVolume");
	}
    
    public virtual void Quit() {
		print("QUIT GAME");
		Application.Quit();
	}
    
    /// <summary>
    /// Fades the screen clear to black in 0.5 s and the soundtrack to 0 in 1 s. Callers invoke the
    /// loader at 1 s so both fades have finished.
    /// </summary>
    public virtual void FadeOut() {
	print("FADE");
	FadeObj.SetActive(true);
	iTween.AudioTo(SoundTrack, 0, 1, 1);	
	FadeMaterial.Do(FadeObj.renderer.material, EZAnimation.ANIM_MODE.FromTo, Color.clear, Color.black, EZAnimation.GetInterpolator(EZAnimation.EASING_TYPE.Linear), 0.5f, 0.0f);
}
    
    public virtual void CancelExit() {
		QuitScreen.SetActive(false);	
		AudioListener.volume = 1.0f * PlayerPrefs.GetFloat("MusicVolume");
	}
    
    /// <summary>
    /// World 0–3 selects a display name. Any other value leaves LevelToLoadName as it was. The
    /// scene name is "LevelSelect_W" plus the world, so world 2 gives "LevelSelect_W2".
    /// </summary>
    public virtual void Play() {		
		
		string levelName = null;
		int world = Globals.WorldMap;
		switch (world) {								
			case 0:LevelLoadDoor.LevelToLoadName = "SKATE PARK";break;
			case 1:LevelLoadDoor.LevelToLoadName = "MARS CITY";break;
			case 2:LevelLoadDoor.LevelToLoadName = "SPACE PORT";break;
			case 3:LevelLoadDoor.LevelToLoadName = "SHIP WRECKAGE";break;
		}
		
		levelName = "LevelSelect_W" + world;	
								
		// FirstPlay is cleared here, so only the first Play after a new save goes straight to
		// Level1-1 and skips the level select.
		if (PlayerPrefs.GetInt("FirstPlay") == 1) {
			PlayerPrefs.SetInt("FirstPlay", 0);
			LevelLoadDoor.LevelToLoadName = "LEVEL 1-1";					
			levelName = "Level1-1";
			PlayerPrefs.SetInt("LeaderBoardID", 764396);
		}		
		
		LevelLoadDoor.currentLevel = levelName;
		// Both queue keys get the scene name, and the display name stays in LevelLoadDoor. These
		// statics are how the destination reaches the splash scene loaded below.
		Globals.SetString("QueuedScene", LevelLoadDoor.currentLevel);
		Globals.SetString("QueuedSceneName", LevelLoadDoor.currentLevel);
		FadeOut();
		Invoke("LoadNextLevel", 1);
	}
    
    public virtual void LoadNextLevel() {
		// Always loads LevelSplash. The real destination was queued by Play through the statics
		// above.
		Application.LoadLevel("LevelSplash");
	}
    
    public virtual void CharactersUp() {
		Characters.animation.Play(CharactersBothUp);
	}
    
    public virtual void CharactersDown() {
		Characters.animation.Play(CharactersBothDown);
	}
    
    public virtual void CharacterGUp() {
		Characters.animation.Play(CharactersGirlUp);
	}
    
    public virtual void CharacterGDown() {
		Characters.animation.Play(CharactersGirlDown);
	}
    
    /// <summary>
    /// Queues "TitleMenu" in the same fields Play uses, then loads the SKATE SHOP scene after the
    /// fade.
    /// </summary>
    public virtual void ToSkateShop() {						
		Globals.SetString("QueuedScene", "TitleMenu");
		Globals.SetString("QueuedSceneName", "TitleMenu");
		LevelLoadDoor.LevelToLoadName = "TitleMenu";
		LevelLoadDoor.currentLevel = "TitleMenu";				
		FadeOut();
		Invoke("LoadShop", 1);
	}
    
    public virtual void LoadShop() {
		Application.LoadLevel("SKATE SHOP");
	}
    
    public virtual void ToLeaderBoards() {
		print("ToLeaderBoards");
	}
    
    public virtual void ToPlayerStats() {
		// The characters slide down only when coming from the main panel. Coming back from the
		// "You Sure" panel leaves them as they are.
		if (PanelManager.CurrentPanel != null)
			if(PanelManager.CurrentPanel.name == "Main Panel") CharactersDown();		
		Text_Wallet.Text = PlayerPrefs.GetInt("PlayerCoins").ToString();
		SetGunButtons();
		
		// On Fire TV the Player Stats panel starts its controller focus on the current gun's
		// button. Elsewhere the cursor is moved instead. GetCurrentGunButton returns null for a
		// gun index outside 0–4.
		if (DevicePrefs.OnFireTv) {
			Transform pstats = PanelManager.transform.Find("Player Stats Panel");
			((UIPanelBase)pstats.gameObject.GetComponent(typeof(UIPanelBase))).XBoxButtonStartButton = GetCurrentGunButton();
		}
		else
			SetCurrentGun();
		UpdateSliders();	
		PanelManager.BringIn("Player Stats Panel");
		ExtrasPanelManager.BringIn("Back Panel");
	}
    
    public virtual void ToOptions() {
		CharactersDown();
		PanelManager.BringIn("Option Panel");
		ExtrasPanelManager.BringIn("Back Panel");		
		// Uses the inverted mapping: a pref of 0 gives toggle state 1. Only an exact 0 counts as
		// off, so a MusicVolume of 0.4 shows the sound toggle as on.
		if (PlayerPrefs.GetInt("JoystickControls") == 0)
			JoystickToggleScript.SetToggleState(1);
		else
			JoystickToggleScript.SetToggleState(0);
		if (PlayerPrefs.GetInt("ControlsVisible") == 0)
			ControlsOnToggleScript.SetToggleState(1);
		else
			ControlsOnToggleScript.SetToggleState(0);
		if (PlayerPrefs.GetFloat("FogOn") == 0)
			EffectOnToggleScript.SetToggleState(1);
		else
			EffectOnToggleScript.SetToggleState(0);
		if (PlayerPrefs.GetFloat("MusicVolume") == 0)
			SoundToggleScript.SetToggleState(1);
		else
			SoundToggleScript.SetToggleState(0);
	}
    
    public virtual void ToExtras() {
		if (PanelManager.CurrentPanel != null)
			if(PanelManager.CurrentPanel.name == "Main Panel") CharactersDown();
		PanelManager.BringIn("Extras Panel");
		ExtrasPanelManager.BringIn("Back Panel");
		// Without an UpsightController.Manager, the extras button is disabled so it cannot start a
		// call that would do nothing.
		if (UpsightController.Manager == null)
			ExtrasUpsightButton.controlIsEnabled = false;
	}
    
    public virtual void ToTutorial() {		
		PanelManager.BringIn("Tutorial Panel");
		// Jumps straight to the first page with no tween, so the tutorial always opens on page
		// one.
		currentPos = 0;
		TutorialScrollContainer.transform.localPosition = positions[currentPos];
	}
    
    public virtual void TutorialScrollNext() {
		// Wraps forward: with three positions, Next from index 2 goes to 0.
		if (currentPos == positions.Length-1)
			currentPos = 0;		
		else
			currentPos++;
		iTween.MoveTo(TutorialScrollContainer, iTween.Hash("position", positions[currentPos], "islocal", true,"time", TransitionTime,"easeType", TransitionEaseType));
	}
    
    public virtual void TutorialScrollPrevious() {
		// Wraps backward: with three positions, Previous from index 0 goes to 2.
		if (currentPos == 0)
			currentPos = positions.Length-1;		
		else
			currentPos--;		
		iTween.MoveTo(TutorialScrollContainer, iTween.Hash("position", positions[currentPos], "islocal",true, "time",  TransitionTime, "easeType", TransitionEaseType));
	}
    
    public virtual void ToCredits() {
		PanelManager.BringIn("Credits Panel");
	}
    
    public virtual void ToMain() {
		CharactersUp();
		// Fire TV and PC console mode use the console panel and leave the extras overlay as it is.
		if (DevicePrefs.OnFireTv || DevicePrefs.OnPCConsoleMode)
			PanelManager.BringIn("Main Panel Console");
		else {
			PanelManager.BringIn("Main Panel");
			ExtrasPanelManager.BringIn("Main Panel");
		}
	}
    
    public virtual void ToMoreGames() {
		PanelManager.BringIn("MoreGames Panel");
		ExtrasPanelManager.BringIn("Back Panel");
		if (UpsightController.Manager == null)
			MoreGamesUpsightButton.controlIsEnabled = false;
		CharactersDown();
	}
    
    public virtual void ShowUpsightMoreGames() {
		// Callbacks are sent to this object. UpsightEventHandler hides the loading icon again when
		// a result arrives.
		if (UpsightController.Manager) {
			LoadingIcon.SetActive(true);
			UpsightEventListener.Manager.SetupCallbackObject(gameObject);
			UpsightController.Manager.ShowMoreGames();
		}
	}
    
    public virtual void ShowUpsightAppLaunch() {
		if (UpsightController.Manager) {
			LoadingIcon.SetActive(true);
			UpsightEventListener.Manager.SetupCallbackObject(gameObject);
			UpsightController.Manager.ShowAppLaunch();
		}
	}
    
    /// <summary>
    /// Only vals[0] equal to "Failed" shows the error screen. Any other result just hides the
    /// loading icon.
    /// </summary>
    public virtual void UpsightEventHandler(string[] vals) {
		LoadingIcon.SetActive(false);
		if (vals[0] == "Failed")
			BringInNetworkError("INTERNET CONNECTION IS REQUIRED TO PLAY ROBOTO. PLEASE VERIFY THAT YOU CAN SUCCESSFULLY CONNECT TO THE INTERNET AND TRY AGAIN.");
	}
    
    /// <summary>
    /// Steps of 0.05 within the 0.9–1.0 range: from 1.0, two presses reach about 0.9 and further
    /// presses are clamped there.
    /// </summary>
    public virtual void CameraLeft() {
		CurrentCameraDistance = PlayerPrefs.GetFloat("CameraDistance");		
		CurrentCameraDistance -= 0.05f;		
		if (CurrentCameraDistance <= 0.9f) CurrentCameraDistance = 0.9f;
		if (CurrentCameraDistance >= 1.0f) CurrentCameraDistance = 1.0f;		
		PlayerPrefs.SetFloat("CameraDistance", CurrentCameraDistance);
		UpdateIndicators();
	}
    
    /// <summary>
    /// Mirrors CameraLeft. From 0.9, two presses reach about 1.0 and further presses are clamped.
    /// </summary>
    public virtual void CameraRight() {
		CurrentCameraDistance = PlayerPrefs.GetFloat("CameraDistance");		
		CurrentCameraDistance += 0.05f;		
		if (CurrentCameraDistance <= 0.9f) CurrentCameraDistance = 0.9f;
		if (CurrentCameraDistance >= 1.0f) CurrentCameraDistance = 1.0f;		
		PlayerPrefs.SetFloat("CameraDistance", CurrentCameraDistance);
		UpdateIndicators();
	}
    
    /// <summary>
    /// Steps of 0.2 clamped to 0–1, so five presses take the volume from 0 to 1. The listener gets
    /// the raw pref, with no quit-screen dimming.
    /// </summary>
    public virtual void VolumeUp() {
		CurrentMusicVolume = PlayerPrefs.GetFloat("MusicVolume");
		
		CurrentMusicVolume += 0.2f;
		CurrentMusicVolume = Mathf.Clamp(CurrentMusicVolume, 0.0f, 1.0f);		
		PlayerPrefs.SetFloat("MusicVolume", CurrentMusicVolume);
		UpdateIndicators();
		AudioListener.volume = PlayerPrefs.GetFloat("MusicVolume");
	}
    
    /// <summary>
    /// Mirrors VolumeUp, lowering the volume in 0.2 steps down to 0.
    /// </summary>
    public virtual void VolumeDown() {
		CurrentMusicVolume = PlayerPrefs.GetFloat("MusicVolume");
		
		CurrentMusicVolume -= 0.2f;
		CurrentMusicVolume = Mathf.Clamp(CurrentMusicVolume, 0.0f, 1.0f);		
		PlayerPrefs.SetFloat("MusicVolume", CurrentMusicVolume);
		UpdateIndicators();
		AudioListener.volume = PlayerPrefs.GetFloat("MusicVolume");
	}
    
    public virtual void YouSure() {
		PanelManager.BringIn("You Sure Panel");
	}
    
    /// <summary>
    /// Overwrites every key NewGameSetUp writes, then returns to the main panel. Keys it does not
    /// write keep their values.
    /// </summary>
    public virtual void ResetGameData() {
		NewGameSetUp();
		ToMain();
	}
    
    /// <summary>
    /// Writes the full default save. Every other method here reads these keys, so a new pref must
    /// get its default here too.
    /// </summary>
    public virtual void NewGameSetUp() {
        
        PlayerPrefs.SetInt("PlayVideos", 1);        
		PlayerPrefs.SetInt("Continue",1);
        PlayerPrefs.SetInt("IntroVideo",1);
		PlayerPrefs.SetString("BackButton","TitleMenu");		
		PlayerPrefs.SetInt("MusicStartTime", 0);
        
        PlayerPrefs.SetFloat("MusicVolume", 1f);
        // The restored volume is applied at once, not only on the next scene.
        AudioListener.volume = 1.0f * PlayerPrefs.GetFloat("MusicVolume");
		PlayerPrefs.SetFloat("FogOn",1f);		
		PlayerPrefs.SetFloat("CameraDistance",1f);
		PlayerPrefs.SetFloat("ThumbstickMovement", 0.2f);
		PlayerPrefs.SetInt("JoystickControls", 0);
		PlayerPrefs.SetInt("ControlsVisible", 1);
		
        PlayerPrefs.SetInt("TotalTimePlayed", 0);
		PlayerPrefs.SetInt("TotalEnemiesDestroyed",0);		
		PlayerPrefs.SetInt("TotalAttempts",1);
		
		// CurrentGun 0 maps to the bounce gun button in SetCurrentGun. The other four weapons
		// start locked.
		PlayerPrefs.SetInt("Gun",1);
		PlayerPrefs.SetInt("Laser",0);
		PlayerPrefs.SetInt("Shotgun",0);
		PlayerPrefs.SetInt("DoubleLaser",0);
		PlayerPrefs.SetInt("Bazooka",0);
		PlayerPrefs.SetInt("CurrentGun",0);
		
		// With ammo 20, range 1, range cap 10 and ammo cap 200, UpdateSliders shows 20/200 = 0.1
		// and 1/10 = 0.1 on a fresh save.
		PlayerPrefs.SetInt("GunAmmo",20);
		PlayerPrefs.SetInt("LaserAmmo",20);
		PlayerPrefs.SetInt("ShotgunAmmo",20);
		PlayerPrefs.SetInt("DoubleLaserAmmo",20);
		PlayerPrefs.SetInt("BazookaAmmo",20);
		PlayerPrefs.SetInt("GunMaxAmmo",20);
		PlayerPrefs.SetInt("LaserMaxAmmo",20);
		PlayerPrefs.SetInt("ShotgunMaxAmmo",20);
		PlayerPrefs.SetInt("DoubleLaserMaxAmmo",20);
		PlayerPrefs.SetInt("BazookaMaxAmmo",20);
		PlayerPrefs.SetInt("GunRange",1);
		PlayerPrefs.SetInt("LaserRange",1);
		PlayerPrefs.SetInt("ShotgunRange",1);
		PlayerPrefs.SetInt("DoubleLaserRange",1);
		PlayerPrefs.SetInt("BazookaRange",1);
		PlayerPrefs.SetInt("GunRangeCap",10);
		PlayerPrefs.SetInt("LaserRangeCap",10);
		PlayerPrefs.SetInt("ShotgunRangeCap",10);
		PlayerPrefs.SetInt("DoubleLaserRangeCap",10);
		PlayerPrefs.SetInt("BazookaRangeCap",10);
		PlayerPrefs.SetInt("GunMaxAmmoCap",200);
		PlayerPrefs.SetInt("LaserMaxAmmoCap",200);
		PlayerPrefs.SetInt("ShotgunMaxAmmoCap",200);
		PlayerPrefs.SetInt("DoubleLaserMaxAmmoCap",200);
		PlayerPrefs.SetInt("BazookaMaxAmmoCap",200);
		
		PlayerPrefs.SetInt("twitter",1);
		PlayerPrefs.SetInt("facebook",1);
		PlayerPrefs.SetInt("youtube",1);
		
		PlayerPrefs.SetInt("CurrentSuit",0);
		PlayerPrefs.SetInt("CurrentBoard",0);
		
		PlayerPrefs.SetInt("hasSuit1",0);
		PlayerPrefs.SetInt("hasSuit2",0);
		PlayerPrefs.SetInt("hasSuit3",0);
		PlayerPrefs.SetInt("hasSuit4",0);
		PlayerPrefs.SetInt("hasSuit5",0);
		PlayerPrefs.SetInt("hasSuit6",0);
		PlayerPrefs.SetInt("hasSuit7",0);
		PlayerPrefs.SetInt("hasSuit8",0);
		
		PlayerPrefs.SetInt("hasBoard1",0);
		PlayerPrefs.SetInt("hasBoard2",0);
		PlayerPrefs.SetInt("hasBoard3",0);
		PlayerPrefs.SetInt("hasBoard4",0);
		PlayerPrefs.SetInt("hasBoard5",0);
		PlayerPrefs.SetInt("hasBoard6",0);
		PlayerPrefs.SetInt("hasBoard7",0);
		PlayerPrefs.SetInt("hasBoard8",0);
		
		PlayerPrefs.SetInt("HasShield",0);
		
		PlayerPrefs.SetInt("PlayerCoins",0);
		PlayerPrefs.SetInt("PlayerPoints",0);
		PlayerPrefs.SetInt("PlayerHealth",3);
		PlayerPrefs.SetInt("MaxPlayerHealth",3);
		PlayerPrefs.SetInt("FirstPlay",1);
		
		// Only SKATE SHOP, Level0-1 and Level1-1 start unlocked.
		PlayerPrefs.SetInt("SKATE SHOP", 1);
		PlayerPrefs.SetInt("Level0-1", 1);
		PlayerPrefs.SetInt("Level0-2", 0);
		PlayerPrefs.SetInt("Level0-3", 0);
				
		PlayerPrefs.SetInt("Level1-1", 1);
		PlayerPrefs.SetInt("Level1-2", 0);
		PlayerPrefs.SetInt("Level1-3", 0);
		PlayerPrefs.SetInt("Level1-4", 0);
		PlayerPrefs.SetInt("Level1-5", 0);
		PlayerPrefs.SetInt("Level1-6", 0);
		PlayerPrefs.SetInt("Level1-7", 0);
		PlayerPrefs.SetInt("Level1-8", 0);
		PlayerPrefs.SetInt("Level1-9", 0);
		PlayerPrefs.SetInt("Level1-10", 0);
		
		PlayerPrefs.SetInt("Level2-1", 0);
		PlayerPrefs.SetInt("Level2-2", 0);
		PlayerPrefs.SetInt("Level2-3", 0);
		PlayerPrefs.SetInt("Level2-4", 0);
		PlayerPrefs.SetInt("Level2-5", 0);
		PlayerPrefs.SetInt("Level2-6", 0);
		PlayerPrefs.SetInt("Level2-7", 0);
		PlayerPrefs.SetInt("Level2-8", 0);
		PlayerPrefs.SetInt("Level2-9", 0);
		PlayerPrefs.SetInt("Level2-10", 0);
		
		PlayerPrefs.SetInt("Level3-1", 0);
		PlayerPrefs.SetInt("Level3-2", 0);
		PlayerPrefs.SetInt("Level3-3", 0);
		PlayerPrefs.SetInt("Level3-4", 0);
		PlayerPrefs.SetInt("Level3-5", 0);
		PlayerPrefs.SetInt("Level3-6", 0);
		PlayerPrefs.SetInt("Level3-7", 0);
		PlayerPrefs.SetInt("Level3-8", 0);
		PlayerPrefs.SetInt("Level3-9", 0);
		PlayerPrefs.SetInt("Level3-10", 0);
		
		// The wallet text is refreshed here because ResetGameData can run while the menu is open.
		Text_Wallet.Text = PlayerPrefs.GetInt("PlayerCoins").ToString();
		// Runs last, so its FogOn value replaces the 1 written above.
		GetIOS_Device();
	}
    
    public virtual void SetCurrentGun() {
		// Indexes 0–4 map to the five gun buttons. Any other value leaves the cursor where it was.
		int currentGun = PlayerPrefs.GetInt("CurrentGun");
		switch (currentGun) {
			case 0: GunCursor.position = Button_BounceGun.transform.position; break;
			case 1: GunCursor.position = Button_Laser.transform.position; break;
			case 2: GunCursor.position = Button_Shotgun.transform.position; break;
			case 3: GunCursor.position = Button_DoubleLaser.transform.position; break;			
			case 4: GunCursor.position = Button_Bazooka.transform.position; break;
		}
	}
    
    public virtual UIButton GetCurrentGunButton() {
		int currentGun = PlayerPrefs.GetInt("CurrentGun");
		switch (currentGun) {
			case 0: return Button_BounceGun;
			case 1: return Button_Laser;
			case 2: return Button_Shotgun;
			case 3: return Button_DoubleLaser;			
			case 4: return Button_Bazooka;
		}
		return null;
	}
    
    /// <summary>
    /// Fog is turned on only when the reported generation is the first or second iPad. Every other
    /// generation value turns it off.
    /// </summary>
    public virtual void GetIOS_Device() {
		if (iPhoneSettings.generation == iPhoneGeneration.iPad1Gen ||
			iPhoneSettings.generation == iPhoneGeneration.iPad2Gen)
			PlayerPrefs.SetFloat("FogOn", 1f);			
		else
			PlayerPrefs.SetFloat("FogOn", 0f);					
	}
    
    public virtual void JoystickToggle() {				
		// Both checks test exact states, so a state other than 0 or 1 leaves the pref unchanged.
		// Save writes the prefs to storage right away.
		if (JoystickToggleScript.StateNum == 1) PlayerPrefs.SetInt("JoystickControls", 0);
		if (JoystickToggleScript.StateNum == 0) PlayerPrefs.SetInt("JoystickControls", 1);
		PlayerPrefs.Save();		
	}
    
    public virtual void ControlsVisible() {
		if (ControlsOnToggleScript.StateNum == 1) PlayerPrefs.SetInt("ControlsVisible",0);
		if (ControlsOnToggleScript.StateNum == 0) PlayerPrefs.SetInt("ControlsVisible",1);
		PlayerPrefs.Save();
	}
    
    public virtual void SoundToggle() {			
		if (SoundToggleScript.StateNum == 1) PlayerPrefs.SetFloat("MusicVolume",0f);
		if (SoundToggleScript.StateNum == 0) PlayerPrefs.SetFloat("MusicVolume",1f);
		// The new volume is applied to the listener at once, as well as being stored.
		AudioListener.volume = PlayerPrefs.GetFloat("MusicVolume");
		PlayerPrefs.Save();
	}
    
    public virtual void EffectQuality() {			
		if (EffectOnToggleScript.StateNum == 1) PlayerPrefs.SetFloat("FogOn",0);
		if (EffectOnToggleScript.StateNum == 0) PlayerPrefs.SetFloat("FogOn",1f);
		PlayerPrefs.Save();
	}
    
    public virtual void SetGunButtons() {		
		// A button is enabled only when its value from Start is exactly 1.
		Button_Laser.controlIsEnabled = (HasWeapon1 == 1) ? true : false;
		Button_Shotgun.controlIsEnabled = (HasWeapon2 == 1) ? true : false;
		Button_DoubleLaser.controlIsEnabled = (HasWeapon3 == 1) ? true : false;
		Button_Bazooka.controlIsEnabled = (HasWeapon4 == 1) ? true : false;
	}
    
    public virtual void UnlockGun(int gun) {
		// Acts only on the Player Stats panel. It enables the button but writes no ownership pref,
		// so the change is lost when the panel is rebuilt or the scene reloads.
		if (PanelManager.CurrentPanel == null || PanelManager.CurrentPanel.name != "Player Stats Panel") return;
		switch (gun) {
			case 1: Button_Laser.controlIsEnabled = true; break;
			case 2: Button_Shotgun.controlIsEnabled = true; break;
			case 3: Button_DoubleLaser.controlIsEnabled = true; break;
			case 4: Button_Bazooka.controlIsEnabled = true; break;
		}
	}
    
    public virtual void UpdateIndicators() {
		// Sends "SetIndicatorImage" to this GameObject and all its children. With the default
		// options, Unity logs an error if nothing receives it.
		BroadcastMessage("SetIndicatorImage");
	}
    
    /// <summary>
    /// The cursor position, the CurrentGun pref and the static PlayerControl.CurrentGun are set
    /// together and must stay in step. The other four select methods follow the same pattern.
    /// </summary>
    public virtual void GunSelect_BounceGun() {
		GunCursor.position = Button_BounceGun.transform.position;
		PlayerPrefs.SetInt("CurrentGun", 0);
		PlayerControl.CurrentGun = 0;
		UpdateSliders();
	}
    
    public virtual void GunSelect_Laser() {
		GunCursor.position = Button_Laser.transform.position;
		PlayerPrefs.SetInt("CurrentGun", 1);	
		PlayerControl.CurrentGun = 1;
		UpdateSliders();
	}
    
    public virtual void GunSelect_Shotgun() {
		GunCursor.position = Button_Shotgun.transform.position;
		PlayerPrefs.SetInt("CurrentGun", 2);		
		PlayerControl.CurrentGun = 2;
		UpdateSliders();
	}
    
    public virtual void GunSelect_DoubleLaser() {
		GunCursor.position = Button_DoubleLaser.transform.position;
		PlayerPrefs.SetInt("CurrentGun", 3);
		PlayerControl.CurrentGun = 3;
		UpdateSliders();
	}
    
    public virtual void GunSelect_Bazooka() {
		GunCursor.position = Button_Bazooka.transform.position;
		PlayerPrefs.SetInt("CurrentGun", 4);
		PlayerControl.CurrentGun = 4;
		UpdateSliders();
	}

    public virtual void GoBack() {		
		// Credits goes back to Extras and "You Sure" to Player Stats; any other panel, including
		// main, goes to ToMain. With no current panel nothing happens.
		if (PanelManager.CurrentPanel != null) {
			if (PanelManager.CurrentPanel.name == "Credits Panel") ToExtras();
			else if (PanelManager.CurrentPanel.name == "You Sure Panel") ToPlayerStats();
			else ToMain();
		}
	}
    
    public virtual void UpdateSliders() {	
		// The ints are stored in floats before dividing, so the result is fractional. LaserMaxAmmo
		// 120 gives 0.6, LaserRange 7 gives 0.7, and the text reads like "45/120".
		float maxAmmo, curRange, ammoN, rangeN;
		int gun = PlayerPrefs.GetInt("CurrentGun");
		
		// A gun index outside 0–4 matches no branch, so the sliders and ammo text keep their
		// previous values.
		if (gun == 0){
			maxAmmo = PlayerPrefs.GetInt("GunMaxAmmo");
			curRange = PlayerPrefs.GetInt("GunRange");
			ammoN = (maxAmmo / 200);
			rangeN = (curRange / 10);
			AmmoCountSlider.Value = ammoN;
			RangeSlider.Value = rangeN;
			Text_CurrentAmmo.Text = PlayerPrefs.GetInt("GunAmmo").ToString() + "/" + PlayerPrefs.GetInt("GunMaxAmmo").ToString();
		} else if (gun == 1){
			maxAmmo = PlayerPrefs.GetInt("LaserMaxAmmo");
			curRange = PlayerPrefs.GetInt("LaserRange");
			ammoN = (maxAmmo / 200);
			rangeN = (curRange / 10);
			AmmoCountSlider.Value = ammoN;
			RangeSlider.Value = rangeN;
			Text_CurrentAmmo.Text = PlayerPrefs.GetInt("LaserAmmo").ToString() + "/" + PlayerPrefs.GetInt("LaserMaxAmmo").ToString();
		} else if (gun == 2){
			maxAmmo = PlayerPrefs.GetInt("ShotgunMaxAmmo");
			curRange = PlayerPrefs.GetInt("ShotgunRange");
			ammoN = (maxAmmo / 200);
			rangeN = (curRange / 10);
			AmmoCountSlider.Value = ammoN;
			RangeSlider.Value = rangeN;
			Text_CurrentAmmo.Text = PlayerPrefs.GetInt("ShotgunAmmo").ToString() + "/" + PlayerPrefs.GetInt("ShotgunMaxAmmo").ToString();
		} else if (gun == 3){
			maxAmmo = PlayerPrefs.GetInt("DoubleLaserMaxAmmo");
			curRange = PlayerPrefs.GetInt("DoubleLaserRange");
			ammoN = (maxAmmo / 200);
			rangeN = (curRange / 10);
			AmmoCountSlider.Value = ammoN;
			RangeSlider.Value = rangeN;
			Text_CurrentAmmo.Text = PlayerPrefs.GetInt("DoubleLaserAmmo").ToString() + "/" + PlayerPrefs.GetInt("DoubleLaserMaxAmmo").ToString();
		} else if (gun == 4){
			maxAmmo = PlayerPrefs.GetInt("BazookaMaxAmmo");
			curRange = PlayerPrefs.GetInt("BazookaRange");
			ammoN = (maxAmmo / 200);
			rangeN = (curRange / 10);
			AmmoCountSlider.Value = ammoN;
			RangeSlider.Value = rangeN;
			Text_CurrentAmmo.Text = PlayerPrefs.GetInt("BazookaAmmo").ToString() + "/" + PlayerPrefs.GetInt("BazookaMaxAmmo").ToString();
		}
	}
    
    /// <summary>
    /// Sets all 30 level keys for worlds 1–3 to 1. World 0 levels and the shop are left unchanged.
    /// </summary>
    public virtual void UnlockLevels() {
		PlayerPrefs.SetInt("Level1-1", 1);
		PlayerPrefs.SetInt("Level1-2", 1);
		PlayerPrefs.SetInt("Level1-3", 1);
		PlayerPrefs.SetInt("Level1-4", 1);
		PlayerPrefs.SetInt("Level1-5", 1);
		PlayerPrefs.SetInt("Level1-6", 1);
		PlayerPrefs.SetInt("Level1-7", 1);
		PlayerPrefs.SetInt("Level1-8", 1);
		PlayerPrefs.SetInt("Level1-9", 1);
		PlayerPrefs.SetInt("Level1-10", 1);
		PlayerPrefs.SetInt("Level2-1", 1);
		PlayerPrefs.SetInt("Level2-2", 1);
		PlayerPrefs.SetInt("Level2-3", 1);
		PlayerPrefs.SetInt("Level2-4", 1);
		PlayerPrefs.SetInt("Level2-5", 1);
		PlayerPrefs.SetInt("Level2-6", 1);
		PlayerPrefs.SetInt("Level2-7", 1);
		PlayerPrefs.SetInt("Level2-8", 1);
		PlayerPrefs.SetInt("Level2-9", 1);
		PlayerPrefs.SetInt("Level2-10", 1);
		PlayerPrefs.SetInt("Level3-1", 1);
		PlayerPrefs.SetInt("Level3-2", 1);
		PlayerPrefs.SetInt("Level3-3", 1);
		PlayerPrefs.SetInt("Level3-4", 1);
		PlayerPrefs.SetInt("Level3-5", 1);
		PlayerPrefs.SetInt("Level3-6", 1);
		PlayerPrefs.SetInt("Level3-7", 1);
		PlayerPrefs.SetInt("Level3-8", 1);
		PlayerPrefs.SetInt("Level3-9", 1);
		PlayerPrefs.SetInt("Level3-10", 1);		
	}
    
    /// <summary>
    /// Each link method opens a fixed page in the system browser through Application.OpenURL.
    /// </summary>
    public virtual void LinkToFacebook() {
		Application.OpenURL("http://www.facebook.com/rallarogames");
	} 
    
    public virtual void LinkToTwitter() {
		Application.OpenURL("http://www.twitter.com/RallaRoGames");
	}
    
    public virtual void LinkToYoutube() {
		Application.OpenURL("http://www.youtube.com/user/rallaroent");
	}
    
    public virtual void LinkToWebsite() {
		Application.OpenURL("http://www.rallaro.com"); 
	}
    
    public virtual void LinkToInternalMoreGames() {
		// The address comes from Globals, so it can be changed without touching this class.
		Application.OpenURL(Globals.MoreGamesInternalLink);
	}
    
    /// <summary>
    /// A timeScale of 0 also stops Time.time, so the 2 second ping window in TestConnection
    /// stretches while the app is unfocused. On regaining focus the scale is set back to exactly 1.
    /// </summary>
    public virtual void OnApplicationFocus(bool focusStatus) {
		if (!focusStatus) {
			Time.timeScale = 0;
			AudioListener.pause = true;
		}
		else {
			Time.timeScale = 1;
			AudioListener.pause = false;
		}
	}
    public virtual void Main() {}
}
