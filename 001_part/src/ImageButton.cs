/*
 * Turns a world-space mesh into a clickable screen button. Start projects the renderer's bounds
 * through GUIcamera into a screen rectangle, writes default preferences, and shows OnTexture or
 * OffTexture on toggle buttons; OnGUI then draws an invisible GUI.RepeatButton over that
 * rectangle. A press, or a call to KeyPadEntry, runs ExecuteButton, which clears ButtonActive and
 * starts one action for each flag that is set. Each coroutine action saves its setting to
 * PlayerPrefs and sets ButtonActive back to true after a short wait, so repeat events while the
 * button is held are ignored until then. VolumeAdjustSide is the step sign for sliders, the page
 * step for the tutorial and the gun index for weapon buttons.
 */
using UnityEngine;

using System.Collections;

[System.Serializable]
public class ImageButton : MonoBehaviour
{
	
	
	/// <summary>
	/// Camera that renders the button mesh; Start uses it to turn the renderer bounds into screen
	/// pixels.
	/// </summary>
	public Camera GUIcamera;
	/// <summary>
	/// Defaults to true, so a newly added button loads a level unless this is cleared.
	/// </summary>
	public bool IsLevelLoadButton = true;

	/// <summary>
	/// Scene passed to Application.LoadLevel; the value LevelSelect_W gets the saved WorldMap index
	/// appended, e.g. world 2 loads LevelSelect_W2.
	/// </summary>
	public string LevelToLoad;
	public string LevelToLoadName;
	public bool UseLoadingScreen;
	public bool IsThumbstickButton;
	public bool IsMusicVolumeButton;
	public bool IsButtonsVisibleButton;
	public bool IsTutorialButton;
	public bool IsLinkButton;
	public bool IsMoreGamesButton;
	public bool IsWeaponButton;
	public bool IsOpenFeint;
	public bool isHighScore;
	public bool isLeaderBoards;
	public bool isExit;
	public bool isFogButton;
	public bool isButtonControls;
	public bool isCameraDistance;
	
	public string WeaponName;
	
	/// <summary>
	/// Signed multiplier for the slider steps (+1 raises, -1 lowers), the step added to the
	/// tutorial page, and for weapon buttons the gun index compared with and saved as CurrentGun.
	/// </summary>
	public int VolumeAdjustSide = 1;
	
	public string URL;
	
	public Texture2D OffTexture;
	public Texture2D OnTexture;
	
	/// <summary>
	/// customButton draws the clickable area; customActive draws the pressed look while KeyPressed
	/// is set.
	/// </summary>
	public GUIStyle customButton, customActive;
	
	private float ScreenWidth;
	private float ScreenHeight;
	
	/// <summary>
	/// Screen-space corners of the renderer bounds, from which OnGUI builds its rectangle.
	/// </summary>
	private Vector3 screenPosMin;
	private Vector3 screenPosMax;
	
	private float CurrentMusicVolume;
	private float CurrentSliderValue;
	private float CurrentButtonVisible;
	private float FogVisible;
	private int ButtonControlsOn;
	
	private GameObject MusicManager;
	private GameObject ThumbstickButtonManager;

	private GameObject WeaponIndicator;
	
	private int LeaderBoardID;
	
	/// <summary>
	/// Blocks ExecuteButton from running again until the started action coroutine sets it back to
	/// true.
	/// </summary>
	private bool ButtonActive = true;
	
	public void  Start ()
	{
	    // The projection runs once, so moving the camera or the mesh after Start leaves the hit
	    // rectangle where it was.
	    screenPosMin = GUIcamera.WorldToScreenPoint(renderer.bounds.min); // both screenPos's need this one.. 
	    screenPosMax = GUIcamera.WorldToScreenPoint(renderer.bounds.max);
		
		ButtonActive = true;
		
		
		if (IsMusicVolumeButton)
			MusicManager = GameObject.Find("Indicator_MusicManager");
		
		// First-run fog default depends on the device: on iPhone builds only the two listed iPad
		// generations start with fog on, and Android always does. Other platforms write no key, so
		// GetFloat later returns 0 (off).
		if (!PlayerPrefs.HasKey("FogOn"))
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				if (iPhoneSettings.generation == iPhoneGeneration.iPad1Gen || iPhoneSettings.generation == iPhoneGeneration.iPad2Gen)
					PlayerPrefs.SetFloat("FogOn", 1);
				else
					PlayerPrefs.SetFloat("FogOn", 0);
			}

			if (Application.platform == RuntimePlatform.Android)
				PlayerPrefs.SetFloat("FogOn", 1);

		}

		// Joystick controls and a camera distance of 1 are the defaults written the first time any
		// button starts.
		if (!PlayerPrefs.HasKey("JoystickControls"))
			PlayerPrefs.SetInt("JoystickControls", 1);

		if (!PlayerPrefs.HasKey("CameraDistance"))
			PlayerPrefs.SetFloat("CameraDistance", 1);

		
		// Toggle buttons show OnTexture for a positive stored value, the same test their toggle
		// coroutines use.
		if (isFogButton)
		{
			if(PlayerPrefs.GetFloat("FogOn") > 0)
				renderer.material.mainTexture = OnTexture;
			else
				renderer.material.mainTexture = OffTexture;
		}
		
		if (isButtonControls)
		{
			if(PlayerPrefs.GetInt("JoystickControls") > 0)
				renderer.material.mainTexture = OnTexture;
			else
				renderer.material.mainTexture = OffTexture;
		}
		
		// ButtonVisible gets no default, so a missing key reads as 0 and shows OffTexture.
		if (IsButtonsVisibleButton)
		{
			if(PlayerPrefs.GetFloat("ButtonVisible") > 0)
				renderer.material.mainTexture = OnTexture;
			else
				renderer.material.mainTexture = OffTexture;

		}
		
		if (IsThumbstickButton)
			ThumbstickButtonManager = GameObject.Find("Indicator_ThumbstickButtonManager");


		// Camera distance indicators are refreshed through the same manager object as the
		// thumbstick slider.
		if (isCameraDistance)
			ThumbstickButtonManager = GameObject.Find("Indicator_ThumbstickButtonManager");



		// A weapon button whose VolumeAdjustSide equals the saved CurrentGun moves the shared gun
		// indicator onto itself, at z -40.
		if (IsWeaponButton)
		{
			WeaponIndicator = GameObject.Find("Indicator_Gun");
			if (VolumeAdjustSide == PlayerPrefs.GetInt("CurrentGun"))
				WeaponIndicator.transform.position = new Vector3(transform.position.x,transform.position.y,-40);
		}
		
		
		// Read once here; a value that LoadLevel's tutorial branch writes later is seen only by
		// buttons that start afterwards.
		LeaderBoardID = PlayerPrefs.GetInt("LeaderBoardID");

	}	
	
	public void  OnGUI ()
	{
	    // RepeatButton returns true on every GUI event while held, so the ButtonActive check keeps
	    // a held press from starting actions again. The top edge is Screen.height minus max.y
	    // because GUI y grows downward while screen y grows upward.
	    if (GUI.RepeatButton(new Rect(screenPosMax.x, Screen.height - screenPosMax.y, screenPosMin.x - screenPosMax.x, screenPosMax.y - screenPosMin.y), string.Empty, customButton))
		{
			
			if (!ButtonActive) return;
			                             
			  ExecuteButton();
		}
		
		
		// While KeyPadEntry holds KeyPressed, a second button in customActive style is drawn over
		// the same rectangle to show the pressed look; its return value is ignored.
		if (KeyPressed)
			GUI.RepeatButton(new Rect(screenPosMax.x, Screen.height - screenPosMax.y, screenPosMin.x - screenPosMax.x, screenPosMax.y - screenPosMin.y), string.Empty, customActive);
		
		
	
	}
	
	bool KeyPressed;
    
	/// <summary>
	/// Starts every action whose flag is set, so one button can combine several. PostHighScore and
	/// ExitGame are called directly rather than as coroutines.
	/// </summary>
	public void ExecuteButton(){
		
			// Cleared before the actions start so repeat GUI events are ignored until a coroutine
			// sets it back.
			ButtonActive = false;
			
			if (IsLevelLoadButton)
				StartCoroutine(LoadLevel());
		
			if (IsThumbstickButton)
				StartCoroutine(SetThumbstickMovement());
		
			if (IsMusicVolumeButton)
				StartCoroutine(SetMusicVolume());
		
			if (IsButtonsVisibleButton)
				StartCoroutine(SetButtonsVisible());

			if (IsTutorialButton)
				StartCoroutine(SetTutorialPosition());
		
			if (IsLinkButton)
				StartCoroutine(GoToLink());
		
			if (IsMoreGamesButton)
				StartCoroutine(ShowMoreGames());
		
			if (IsWeaponButton)
				StartCoroutine(SetWeapon());
			
			if (IsOpenFeint)
				StartCoroutine(SetOpenFeint());
		
			if (isHighScore)
				PostHighScore();
		
			if (isLeaderBoards)
				StartCoroutine(ViewLeaderBoards());
		
			if (isExit)
				ExitGame();
		
			if (isFogButton)
				StartCoroutine(SetFog());
			
			if (isButtonControls)
				StartCoroutine(SetButtonControls());


			if (isCameraDistance)
				StartCoroutine(SetCameraDistance());


	}
	
	/// <summary>
	/// Keypad path: shows the highlight for 0.2 seconds and runs the button only if no action is
	/// pending.
	/// </summary>
	public IEnumerator KeyPadEntry() {
		
		KeyPressed = true;
		if (ButtonActive)
			ExecuteButton();
		
		yield return new WaitForSeconds(0.2f);
		
		KeyPressed = false;
		
	}
	
	/// <summary>
	/// Steps ThumbstickMovement by 0.1 times VolumeAdjustSide and clamps it to 0.1..0.5; e.g. 0.45
	/// with side +1 gives 0.55, which is clamped to 0.5. A missing key reads as 0 and ends at 0.1
	/// in either direction.
	/// </summary>
	public IEnumerator  SetThumbstickMovement (){
		
		audio.Play();
		
		CurrentSliderValue = PlayerPrefs.GetFloat("ThumbstickMovement");
		                          
		CurrentSliderValue += 0.1f * VolumeAdjustSide;
		
		if (CurrentSliderValue  <= 0.1f) CurrentSliderValue  = 0.1f;
		if (CurrentSliderValue  >= 0.5f) CurrentSliderValue  = 0.5f;
		
		print (CurrentSliderValue );
		
		PlayerPrefs.SetFloat("ThumbstickMovement", CurrentSliderValue);
		
		// The indicator manager reads the stored value, so the value must be saved before this
		// message is sent.
		ThumbstickButtonManager.SendMessage("UpdateIndicators");
		
		yield return new WaitForSeconds(0.5f);
		
		ButtonActive = true;
		
		
    }
	
	/// <summary>
	/// Flips ButtonVisible between 0 and 0.5, swaps the texture to match, and unlocks the button
	/// after one second.
	/// </summary>
	public IEnumerator SetButtonsVisible()
	{
		
		audio.Play();
		
		CurrentButtonVisible = PlayerPrefs.GetFloat("ButtonVisible");
		
		if (CurrentButtonVisible > 0)
		{
			
			CurrentButtonVisible = 0;
			
			renderer.material.mainTexture = OffTexture;
			
		}
		else
		{
			CurrentButtonVisible = 0.5f;
			renderer.material.mainTexture = OnTexture;
		}
		
		PlayerPrefs.SetFloat("ButtonVisible", CurrentButtonVisible);
		
		yield return new WaitForSeconds(1);
		
		ButtonActive = true;
		
		
    }
	
	
	/// <summary>
	/// Steps MusicVolume by 0.2 per press within 0..1, e.g. 0.8 + 0.2 = 1.0, then applies it to the
	/// main camera's AudioSource. Unlike the other actions it plays no click sound.
	/// </summary>
	public IEnumerator SetMusicVolume()
	{
		
		CurrentMusicVolume = PlayerPrefs.GetFloat("MusicVolume");
		                          
		CurrentMusicVolume += 0.2f * VolumeAdjustSide;
		
		if (CurrentMusicVolume <= 0) CurrentMusicVolume = 0;
		if (CurrentMusicVolume >= 1) CurrentMusicVolume = 1;
		
		print (CurrentMusicVolume);
		
		PlayerPrefs.SetFloat("MusicVolume", CurrentMusicVolume);
		
		MusicManager.SendMessage("UpdateIndicators");
			
		Camera.main.audio.volume = PlayerPrefs.GetFloat("MusicVolume");

		yield return new WaitForSeconds(0.5f);
		
		ButtonActive = true;
		
		
    }
	
	
	/// <summary>
	/// Moves TutorialScreen.ScreenPosition through 0..5 with wraparound: going below 0 jumps to 5,
	/// and going above 5 jumps to 0.
	/// </summary>
	public IEnumerator SetTutorialPosition()
	{
		
		audio.Play();
		
		TutorialScreen.ScreenPosition += VolumeAdjustSide;
		
		if (TutorialScreen.ScreenPosition < 0)
			TutorialScreen.ScreenPosition = 5;
		
		if (TutorialScreen.ScreenPosition > 5)
			TutorialScreen.ScreenPosition = 0;
		
		yield return new WaitForSeconds(1);
		
		ButtonActive = true;
		
		
    }
	
	/// <summary>
	/// Opens the dashboard directly on iPhone builds; on Android it messages the AndroidOpenFeint
	/// scene object, if there is one.
	/// </summary>
	public IEnumerator SetOpenFeint()
	{
		
	
		audio.Play();
		
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		    OpenFeint.LaunchDashboard();
			OpenFeint.allowNotifications = true;
		    
		}
		
		if (Application.platform == RuntimePlatform.Android)
		{
			if (GameObject.Find("AndroidOpenFeint") != null)
			{
				GameObject AndroidOF = GameObject.Find("AndroidOpenFeint");
				AndroidOF.SendMessage("ViewDashboard");
			}
		}
		
		yield return new WaitForSeconds(1);
		
		ButtonActive = true;
		
    }
	
	/// <summary>
	/// Same toggle pattern as SetButtonsVisible, but stores 0 or 1 under FogOn.
	/// </summary>
	public IEnumerator SetFog()
	{
		
		audio.Play();
		
		FogVisible = PlayerPrefs.GetFloat("FogOn");
		
		if (FogVisible > 0)
		{
			
			FogVisible = 0;
			
			renderer.material.mainTexture = OffTexture;
			
		}
		else
		{
			FogVisible = 1f;
			renderer.material.mainTexture = OnTexture;
		}
		
		PlayerPrefs.SetFloat("FogOn", FogVisible);
		
		yield return new WaitForSeconds(1);
		
		ButtonActive = true;
		
		
    }
	
	/// <summary>
	/// Toggles JoystickControls between 0 and 1; InputControlsManager reads this value when it is
	/// enabled.
	/// </summary>
	public IEnumerator SetButtonControls()
	{
		
		audio.Play();
		
		ButtonControlsOn = PlayerPrefs.GetInt("JoystickControls");
		
		if (ButtonControlsOn > 0)
		{
			
			ButtonControlsOn = 0;
			
			renderer.material.mainTexture = OffTexture;
			
		}
		else
		{
			ButtonControlsOn = 1;
			renderer.material.mainTexture = OnTexture;
		}
		
		PlayerPrefs.SetInt("JoystickControls", ButtonControlsOn);
		
		yield return new WaitForSeconds(1);
		
		ButtonActive = true;
		
		
    }

	/// <summary>
	/// Steps CameraDistance by 0.05 within 0.9..1; e.g. 1.0 with side -1 gives 0.95.
	/// </summary>
	public IEnumerator SetCameraDistance (){
		
		audio.Play();
		
		CurrentSliderValue = PlayerPrefs.GetFloat("CameraDistance");
		                          
		CurrentSliderValue += 0.05f * VolumeAdjustSide;
		
		if (CurrentSliderValue  <= 0.9f) CurrentSliderValue  = 0.9f;
		if (CurrentSliderValue  >= 1f) CurrentSliderValue  = 1f;
		
		print (CurrentSliderValue );
		
		PlayerPrefs.SetFloat("CameraDistance", CurrentSliderValue);
		
		ThumbstickButtonManager.SendMessage("UpdateIndicators");
		
		yield return new WaitForSeconds(0.5f);
		
		ButtonActive = true;
		
		
    }
	
	/// <summary>
	/// Shows the leaderboard for the ID read in Start; the Android path passes the ID as a string.
	/// </summary>
	public IEnumerator ViewLeaderBoards(){
		
		audio.Play();

		if (Application.platform == RuntimePlatform.IPhonePlayer)
			OpenFeint.LaunchDashboardWithLeaderboardID(LeaderBoardID);
		
		if (Application.platform == RuntimePlatform.Android)
		{
			if (GameObject.Find("AndroidOpenFeint") != null)
			{
				GameObject AndroidOF = GameObject.Find("AndroidOpenFeint");
				(AndroidOF.GetComponent(typeof(OpenFeintAndroid)) as OpenFeintAndroid).ShowLeaderboard(string.Empty + LeaderBoardID);
			}
		}
		
		
		yield return new WaitForSeconds(1);
		
		ButtonActive = true;
		
	
	}
	
	//SUBMIT HIGHSCORE
	
	public void PostHighScore(){
		
		audio.Play();
		
		//GET THE SCORES FROM THE CURRENT GAME
		var pointsKey = LevelManager.CurrentPrefsLevel + "Points";
		// The score key is the current level's prefs name followed by Points; a missing key reads
		// as 0.
		int SCORE = PlayerPrefs.GetInt(pointsKey);
		
		
		//POST TO APPROPRIATE LEADERBOARD
		if (Application.platform == RuntimePlatform.IPhonePlayer)
			OpenFeint.SubmitHighScore(SCORE, string.Empty + SCORE, LeaderBoardID, false);
		
		
		if (Application.platform == RuntimePlatform.Android)
		{
			if (GameObject.Find("AndroidOpenFeint") != null)
			{
				GameObject AndroidOF = GameObject.Find("AndroidOpenFeint");
				(AndroidOF.GetComponent(typeof(OpenFeintAndroid)) as OpenFeintAndroid).PostScore(SCORE, string.Empty + LeaderBoardID);
			}
		}
		
		
		// Relabels Text_SUBMIT to DONE, stops its animation and sets its scale to 8,8,1 right
		// after the submit calls.
		GameObject SBUTTON = GameObject.Find("Text_SUBMIT");
		TextMesh submitText = SBUTTON.GetComponent(typeof(TextMesh)) as TextMesh;
		submitText.text = "DONE";
		SBUTTON.animation.Stop();
		SBUTTON.transform.localScale = new Vector3(8,8,1);
		
	}
	
	
	/// <summary>
	/// Opens URL, then after one second sends GetIncentive to this object; an IncentifiedButton on
	/// it grants its reward, and the message is ignored when nothing receives it.
	/// </summary>
	public IEnumerator GoToLink()
	{
		
		audio.Play();
		
		Application.OpenURL(URL);
		
		yield return new WaitForSeconds(1);
		
		ButtonActive = true;
		
		gameObject.SendMessage("GetIncentive", SendMessageOptions.DontRequireReceiver);
		
		
	}
	
	public IEnumerator ShowMoreGames()
	{
		// The call is skipped when no manager instance exists, but the button still unlocks after
		// one second.
		if(UpsightController.Manager) UpsightController.Manager.ShowMoreGames();
		
		yield return new WaitForSeconds(1);
		
		ButtonActive = true;
		
		
	}
	
	/// <summary>
	/// Selects gun VolumeAdjustSide only when the WeaponName preference is positive or the index is
	/// 0. Otherwise no sound plays and the button just unlocks.
	/// </summary>
	public IEnumerator SetWeapon()
	{
		if (PlayerPrefs.GetInt(WeaponName) > 0 || VolumeAdjustSide == 0)
		{
		    audio.Play();
		    WeaponIndicator.transform.position = new Vector3(transform.position.x,transform.position.y,-40);
		    PlayerPrefs.SetInt("CurrentGun", VolumeAdjustSide);
		}
		      
		yield return new WaitForSeconds(1);
		
		ButtonActive = true;
		
		
	}
	
	
	public void ExitGame()
	{
		print("QUIT GAME");
		Application.Quit();
	}
	
	
	public IEnumerator LoadLevel (){
		
		audio.Play();
		
		// The wait lets the click sound begin before the scene is replaced.
		yield return new WaitForSeconds(0.2f);
		
		LevelLoadDoor.LevelToLoadName = LevelToLoadName;
		
		
		// For the world-select button, the display name comes from the saved WorldMap index 0..3;
		// any other index keeps LevelToLoadName.
		if (LevelToLoad == "LevelSelect_W")
		{
			var WorldNumber = PlayerPrefs.GetInt("WorldMap");
		
			switch (WorldNumber)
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
		
		
			// Appends the world index to the field, e.g. world 1 gives LevelSelect_W1.
			LevelToLoad = string.Empty + LevelToLoad + PlayerPrefs.GetInt("WorldMap");
			
			// While the Tutorial preference is positive, the chosen world is replaced by level
			// 1-1, that level's leaderboard ID is saved, and BlackOverlay is switched on.
			if (PlayerPrefs.GetInt("Tutorial") > 0)
			{
				
				BlackOverlay.Active = true;
				LevelLoadDoor.LevelToLoadName = "LEVEL 1-1";
				LevelToLoad = "Level1-1";
				PlayerPrefs.SetInt("LeaderBoardID", 764396);
			}
			
			
		}
		
		
		// Lets the main camera record its audio time before the scene changes; a missing receiver
		// is allowed.
		Camera.main.SendMessage("GetAudioTime", SendMessageOptions.DontRequireReceiver);
		
		
		// With a loading screen, the target is stored in LevelLoadDoor.currentLevel and
		// LevelSplash is loaded instead.
		if (UseLoadingScreen)
		{
			
			LevelLoadDoor.currentLevel = LevelToLoad;
			Application.LoadLevel ("LevelSplash");
			
		}
		else
			Application.LoadLevel(LevelToLoad);
		

	}
	
}
