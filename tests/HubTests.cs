// Jobs 4 and 5: the loading splash (scene "LevelSplash") and a world hub ("LevelSelect_W1") with its doors,
// each built as its scene holds it.
using UnityEngine;
using Xunit;

/// <summary>
/// Builds the LevelSplash scene by hand and checks both of its endings: a level waits for Continue,
/// and a hub goes in by itself.
/// </summary>
public class SplashTests : EngineTest
{
	/// <summary>
	/// Fields set by BuildSplash and read by the assertions.
	/// </summary>
	levelsplashload splash;
	SpriteText placeName;
	UIButton continueButton;
	Transform indicator;

	// The splash: the loader with its Continue button (an EZ GUI button calling Continue), the
	// loading indicator, the skating Roboto and the place-name text.
	void BuildSplash(string queuedScene, string screenName)
	{
		// The queued scene and its display name are set before the start level, so the splash
		// finds both when it starts.
		Globals.SetString("QueuedScene", queuedScene);
		LevelLoadDoor.LevelToLoadName = screenName;
		Application.SetStartLevel("LevelSplash");
		GameObject loader = Make("LevelSplash");
		splash = loader.AddComponent<levelsplashload>();
		continueButton = Make("ContinueButton").AddComponent<UIButton>();
		continueButton.scriptWithMethodToInvoke = splash;
		continueButton.methodToInvoke = "Continue";
		splash.ContinueButton = continueButton.gameObject;
		splash.Loading = Make("Loading");
		// The spinning indicator is a child of Loading, so hiding Loading hides it too.
		indicator = Make("Indicator", splash.Loading).AddComponent<LoadingIndicator>().transform;
		splash.Roboto = Make("Roboto");
		splash.Roboto.AddComponent<Animation>();
		// Roboto starts inactive; the splash shows it once loading is done.
		splash.Roboto.SetActive(false);
		splash.Roboto3D = Make("Roboto3D", splash.Roboto);
		splash.Roboto3D.AddComponent<Animation>();
		placeName = Make("LevelName").AddComponent<SpriteText>();
		placeName.gameObject.AddComponent<LevelSplashName>().GUItext = placeName;
	}

	[Fact]
	public void SplashLoadsAQueuedLevelAndActivatesItOnContinue()
	{
		BuildSplash("Level1-3", "LEVEL 1-3");
		// Ten frames finish the load: the place name shows, the indicator has turned, and Continue
		// has replaced Loading.
		Engine.Run(10);
		Assert.Equal("LEVEL 1-3", placeName.Text);
		Assert.NotEqual(0f, indicator.localEulerAngles.z);
		Assert.True(splash.ContinueButton.activeSelf);
		Assert.False(splash.Loading.activeSelf);
		Assert.True(splash.Roboto.activeSelf);
		// In Unity a background load paused before activation reports 0.9 progress, so the level
		// is ready but still not active.
		Assert.Equal(0.9f, splash.@async.progress);
		// The level is still the splash until Continue is tapped.
		Assert.Equal("LevelSplash", Application.loadedLevelName);

		POINTER_INFO tap = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP };
		continueButton.OnInput(ref tap);
		// Two frames after the tap, the queued level becomes active.
		Engine.Run(2);
		Assert.Equal("Level1-3", Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void SplashEntersAQueuedHubWithoutContinue()
	{
		BuildSplash("LevelSelect_W1", "MARS CITY");
		Engine.Run(1);
		Assert.Equal("MARS CITY", placeName.Text);
		// A hub needs no Continue: three more frames and it is loaded.
		Engine.Run(3);
		Assert.Equal("LevelSelect_W1", Application.loadedLevelName);
		NoErrors();
	}
}

/// <summary>
/// Builds a world hub by hand, with doors, world edges, pause menu and quit dialog, and drives it
/// by walking the player and pressing buttons.
/// </summary>
public class HubTests : EngineTest
{
	// Receives the message the pause menu's gun buttons send to the player (PlayerControl in the game).
	class GunChangeReceiver : MonoBehaviour
	{
		/// <summary>
		/// Counts the ChangeGun messages, so a test can check that choosing a gun tells the player.
		/// </summary>
		public int changes;
		void ChangeGun() { changes++; }
	}

	LevelSelectController hub;
	GameObject player;
	UIPanelManager panels;

	/// <summary>
	/// Works for both plain buttons and state toggles, since each is an AutoSpriteControlBase
	/// carrying the method to call.
	/// </summary>
	static T Button<T>(string name, GameObject parent, MonoBehaviour target, string method) where T : AutoSpriteControlBase
	{
		T button = Make(name, parent).AddComponent<T>();
		button.scriptWithMethodToInvoke = target;
		button.methodToInvoke = method;
		return button;
	}

	/// <summary>
	/// The size is set on the collider, not on the transform's scale, so children under it are not
	/// scaled.
	/// </summary>
	static T Trigger<T>(string name, Vector3 at, Vector3 size, GameObject parent = null) where T : Component
	{
		GameObject go = Make(name, parent);
		go.transform.position = at;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = true;
		return go.AddComponent<T>();
	}

	/// <summary>
	/// One frame down and one frame up, so each Press is a fresh press and nothing stays held for
	/// the next one.
	/// </summary>
	static void Press(string button)
	{
		Input.SetButton(button, true);
		Engine.Step();
		Input.SetButton(button, false);
		Engine.Step();
	}

	// A world's hub (world 1 unless named): the camera with the soundtrack, RunTimeScripts (LevelManager, SetWorldNumber),
	// the player, the controller with its fade, panels, buttons, spawn points and world edges.
	void BuildHub(int world = 1)
	{
		// The start level is set only when nothing is loaded yet, so when BuildHub rebuilds the
		// scene after a load, the loaded name is kept.
		if(Application.loadedLevelName == "") Application.SetStartLevel("LevelSelect_W" + world);
		GameObject cam = Make("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();

		player = Make("Player");
		player.tag = "Player";
		player.AddComponent<BoxCollider>();
		player.AddComponent<Rigidbody>().useGravity = false;
		// Gun buttons send ChangeGun to the player, and this receiver counts each one.
		player.AddComponent<GunChangeReceiver>();

		GameObject runTime = Make("RunTimeScripts");
		LevelManager manager = runTime.AddComponent<LevelManager>();
		manager.isThisMapScreen = true;
		runTime.AddComponent<SetWorldNumber>().CurrentWorld = world;

		hub = Make("LevelSelectController").AddComponent<LevelSelectController>();
		// For world 1 the neighbours are LevelSelect_W2 and LevelSelect_W0.
		hub.NextWorld = "LevelSelect_W" + (world + 1);
		hub.PrevWorld = "LevelSelect_W" + (world - 1);
		hub.player = player;
		hub.FadeObj = Make("Fade");
		hub.FadeObj.AddComponent<Renderer>();
		hub.QuitScreen = Make("QuitScreen");
		hub.QuitScreen.SetActive(false);
		hub.Sound_BackButton = hub.gameObject.AddComponent<AudioSource>();
		hub.spawnPointA = Make("SpawnA");
		// The hub places the player here at the edges: A on the left at -40, B on the right at 40.
		hub.spawnPointA.transform.position = new Vector3(-40f, 0f, 0f);
		hub.spawnPointB = Make("SpawnB");
		hub.spawnPointB.transform.position = new Vector3(40f, 0f, 0f);
		hub.LevelDoorSpawnPoints = new Transform[10];
		for(int i = 0; i < 10; i++)
		{
			hub.LevelDoorSpawnPoints[i] = Make("DoorSpawn" + (i + 1)).transform;
			// Door spawn i sits at -30 + 6i, so index 2 is at -18.
			hub.LevelDoorSpawnPoints[i].position = new Vector3(-30f + 6f * i, 0f, 0f);
		}
		// The edges sit at ±50, 10 units beyond the spawn points, so a player placed at a spawn
		// point is not inside an edge.
		hub.PrevCol = Trigger<LevelSelectCol>("PrevCol", new Vector3(-50f, 0f, 0f), new Vector3(2f, 10f, 10f));
		hub.NextCol = Trigger<LevelSelectCol>("NextCol", new Vector3(50f, 0f, 0f), new Vector3(2f, 10f, 10f));

		panels = Make("PanelManager").AddComponent<UIPanelManager>();
		GameObject main = Make("Main Panel", panels.gameObject);
		main.AddComponent<UIPanelBase>();
		GameObject pause = Make("Pause Panel", panels.gameObject);
		pause.AddComponent<UIPanelBase>();
		hub.PanelManager = panels;
		hub.Button_Pause = Button<UIButton>("Button_Pause", main, hub, "Pause");
		hub.Button_Resume_FromPause = Button<UIButton>("Button_Resume", pause, hub, "Resume");
		hub.Button_BounceGunE = Button<UIButton>("BounceGun", pause, hub, "GunSelect_BounceGun");
		hub.Button_LaserE = Button<UIButton>("Laser", pause, hub, "GunSelect_Laser");
		hub.Button_ShotgunE = Button<UIButton>("Shotgun", pause, hub, "GunSelect_Shotgun");
		hub.Button_DoubleLaserE = Button<UIButton>("DoubleLaser", pause, hub, "GunSelect_DoubleLaser");
		hub.Button_BazookaE = Button<UIButton>("Bazooka", pause, hub, "GunSelect_Bazooka");
		UIButton[] guns = { hub.Button_BounceGunE, hub.Button_LaserE, hub.Button_ShotgunE, hub.Button_DoubleLaserE, hub.Button_BazookaE };
		// The gun buttons sit at x 0 to 4, so the cursor's position shows which gun is selected.
		for(int i = 0; i < guns.Length; i++) guns[i].transform.position = new Vector3(i, 5f, 0f);
		hub.GunCursorE = Make("GunCursor", pause).transform;
		hub.JoystickToggleScript = Button<UIStateToggleBtn>("JoystickToggle", pause, hub, "JoystickToggle");
		hub.ControlsOnToggleScript = Button<UIStateToggleBtn>("ControlsToggle", pause, hub, "ControlsVisibleToggle");
		hub.EffectOnToggleScript = Button<UIStateToggleBtn>("EffectsToggle", pause, hub, "EffectsToggle");
		hub.SoundToggleScript = Button<UIStateToggleBtn>("SoundToggle", pause, hub, "SoundToggle");
	}

	// A hub door: LevelLoadDoor with its doorway trigger, its mesh and lock, its (level-only) end
	// trigger, and the wider LevelLoadDoorTrigger zone that opens it as the player comes near.
	LevelLoadDoor Door(string level, string screenName, float x)
	{
		// A narrow doorway of 1 by 4 by 4 at x, within the 6-wide zone that opens the door.
		LevelLoadDoor door = Trigger<LevelLoadDoor>("Door " + screenName, new Vector3(x, 0f, 0f), new Vector3(1f, 4f, 4f));
		door.LevelSelectDoor = true;
		door.LevelToLoad = level;
		door.LevelToLoadScreenName = screenName;
		door.DoorMesh = Make("DoorMesh", door.gameObject);
		door.DoorMesh.AddComponent<Animation>();
		door.LockMesh = Make("Lock", door.gameObject);
		door.LockMesh.AddComponent<Renderer>();
		door.EndTrigger = Make("EndTrigger", door.gameObject).AddComponent<BoxCollider>();
		Trigger<LevelLoadDoorTrigger>("Trigger", new Vector3(x, 0f, 0f), new Vector3(6f, 4f, 4f), door.gameObject);
		return door;
	}

	void Walk(float fromX, float speed)
	{
		player.transform.position = new Vector3(fromX, 0f, 0f);
		player.rigidbody.velocity = new Vector3(speed, 0f, 0f);
	}

	[Fact]
	public void HubEnteringAnUnlockedDoorQueuesItsLevelAndLeavesThroughTheShop()
	{
		PlayerPrefs.SetInt("Level1-3", 1);
		BuildHub();
		LevelLoadDoor open = Door("Level1-3", "LEVEL 1-3", 10f);
		LevelLoadDoor locked = Door("Level1-4", "LEVEL 1-4", -10f);
		Engine.Run(2);
		// The stored value of 1 for Level1-3 unlocks its door, and Level1-4 has no stored value,
		// so its door stays locked.
		Assert.False(open.LockMesh.renderer.enabled);
		Assert.True(locked.LockMesh.renderer.enabled);
		Assert.Equal(1, Globals.WorldMap);

		// At speed 10 from -16, 1.2 seconds takes the player to -4, across the locked door's zone
		// at -13 to -7.
		Walk(-16f, 10f);
		Engine.RunSeconds(1.2f);
		// Passing the locked door neither opens it nor queues anything.
		Assert.False(locked.DoorMesh.animation.isPlaying);
		Assert.Equal("", Globals.GetString("QueuedScene", ""));
		Assert.Equal("LevelSelect_W1", Application.loadedLevelName);

		Walk(4f, 10f);
		// From x 4 the player reaches the unlocked door at 10, and leaving goes through the shop.
		Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "SKATE SHOP", 200));
		Assert.Equal("Level1-3", Globals.GetString("QueuedScene", ""));
		Assert.Equal("LEVEL 1-3", Globals.GetString("QueuedSceneName", ""));
		Assert.Equal("LEVEL 1-3", LevelLoadDoor.LevelToLoadName);
		// The player loses control once a door is entered.
		Assert.False(PlayerControl.playerhascontrol);
		NoErrors();
	}

	[Fact]
	public void HubPlacesThePlayerAtTheDoorOfTheLevelJustLeftAndAtTheEdgeOnAWorldWalk()
	{
		// The player is coming back from Level1-3, so it is placed at door spawn 2.
		Globals.SetString("PrevSceneName", "Level1-3");
		BuildHub();
		Engine.Run(1);
		Assert.Equal(hub.LevelDoorSpawnPoints[2].position, player.transform.position);

		// When a scene is loaded, the engine rebuilds it as the world 0 hub.
		Engine.SceneBuilder = level => BuildHub(0);
		// Walking left from -45 reaches the left edge at -50.
		Walk(-45f, -20f);
		Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "LevelSelect_W0", 200));
		Engine.Run(1);
		// Coming from the next world, the player is placed at the right-hand spawn point B.
		Assert.Equal(hub.spawnPointB.transform.position, player.transform.position);
		NoErrors();
	}

	[Fact]
	public void HubStandingInAWorldEdgeFadesOutOnceAndLoadsTheNextWorld()
	{
		BuildHub();
		Engine.Run(2);
		Material fade = hub.FadeObj.renderer.material;
		// Standing still inside the right edge at 50.
		Walk(50f, 0f);
		Engine.RunSeconds(0.4f);
		// Within 0.4 seconds the fade is more than 70% opaque.
		Assert.True(fade.color.a > 0.7f);
		Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "LevelSelect_W2", 100));
		NoErrors();
	}

	[Fact]
	public void HubWorldGateLocksAndUnlocksByGoldGearsAgainstTheServedRequirement()
	{
		// The gate to world 2 on the right edge, as the inspector sets it (key World2GearRequirement, 5 gears).
		SignPop Gate(int gears)
		{
			PlayerPrefs.SetInt("TotalGoldGears", gears);
			SignPop sign = Make("Sign").AddComponent<SignPop>();
			sign.Arrow = Make("Arrow", sign.gameObject);
			sign.LockedContainer = Make("Locked", sign.gameObject);
			sign.Text_GearRequirement = Make("Text", sign.LockedContainer).AddComponent<SpriteText>();
			Engine.Run(1);
			return sign;
		}
		// The served requirement of 10 overrides the inspector's 5.
		Globals.WorldGoldGearRequirement["World2GearRequirement"] = 10;
		SignPop shut = Gate(9);
		Assert.True(LevelManager.RightBorderLocked);
		Assert.False(shut.Arrow.activeSelf);
		Assert.True(shut.LockedContainer.activeSelf);
		// With 9 gears the gate is locked and shows the requirement it reads, 10.
		Assert.Equal("10", shut.Text_GearRequirement.Text);

		// The engine is reset but the served requirement is kept, so the second gate reads 10 as
		// well.
		Engine.Reset();
		SignPop open = Gate(10);
		// With 10 gears, exactly the requirement, the gate opens.
		Assert.False(LevelManager.RightBorderLocked);
		Assert.True(open.Arrow.activeSelf);
		Assert.False(open.LockedContainer.activeSelf);
		NoErrors();
	}

	[Fact]
	public void HubMedalFollowsTheLevelsStoredRating()
	{
		Material bronze = new Material(), silver = new Material(), gold = new Material();
		Renderer Medal(string level, int rating)
		{
			PlayerPrefs.SetInt(level, rating);
			GameObject go = Make("Medal " + level);
			Renderer r = go.AddComponent<Renderer>();
			LevelCoinAchievement medal = go.AddComponent<LevelCoinAchievement>();
			medal.Level = level;
			medal.BronzeMaterial = bronze;
			medal.SilverMaterial = silver;
			medal.GoldMaterial = gold;
			return r;
		}
		// Ratings 2, 3 and 4 give bronze, silver and gold; a rating of 1 gives none of them.
		Renderer unrated = Medal("Level1-1", 1), b = Medal("Level1-2", 2), s = Medal("Level1-3", 3), g = Medal("Level1-4", 4);
		Engine.Run(1);
		Assert.Same(bronze, b.sharedMaterial);
		Assert.Same(silver, s.sharedMaterial);
		Assert.Same(gold, g.sharedMaterial);
		Assert.DoesNotContain(unrated.sharedMaterial, new[] { bronze, silver, gold });
		NoErrors();
	}

	[Fact]
	public void HubPauseMenuPausesWithGunsAndOptionsAndResumesTime()
	{
		PlayerPrefs.SetInt("Shotgun", 1);
		// Gun 2 is the Shotgun, which is owned, so the cursor starts on it.
		PlayerPrefs.SetInt("CurrentGun", 2);
		PlayerPrefs.SetFloat("MusicVolume", 1f);
		BuildHub();
		Engine.Run(2);
		Press("Pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(LevelSelectController.gamePaused);
		Assert.Equal("Pause Panel", panels.CurrentPanel.name);
		Assert.Equal(hub.Button_ShotgunE.transform.position, hub.GunCursorE.position);
		Assert.True(hub.Button_ShotgunE.controlIsEnabled);
		// The laser was never bought, so its button is disabled.
		Assert.False(hub.Button_LaserE.controlIsEnabled);
		Assert.Equal(0, hub.SoundToggleScript.StateNum);
		// With music volume 1 the sound toggle shows state 0, and the listener plays at 0.2 while
		// paused.
		Assert.Equal(0.2f, AudioListener.volume);

		POINTER_INFO tap = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP };
		hub.Button_BounceGunE.OnInput(ref tap);
		// Choosing the bounce gun stores gun 0 and sends one ChangeGun to the player.
		Assert.Equal(0, PlayerPrefs.GetInt("CurrentGun"));
		Assert.Equal(1, player.GetComponent<GunChangeReceiver>().changes);
		hub.SoundToggleScript.OnInput(ref tap);
		// The toggle mutes the music by storing 0.
		Assert.Equal(0f, PlayerPrefs.GetFloat("MusicVolume"));

		Press("Pause");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(LevelSelectController.gamePaused);
		Assert.Equal("Main Panel", panels.CurrentPanel.name);
		NoErrors();
	}

	[Fact]
	public void HubBackOpensTheQuitDialogAndJumpQuits()
	{
		BuildHub();
		Engine.Run(2);
		Escape();
		Assert.True(hub.QuitScreen.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Press("Jump");
		Assert.True(Application.QuitRequested);
		NoErrors();
	}

	[Fact]
	public void HubRegainingFocusUnderThePauseMenuOrTheQuitDialogKeepsTimeStopped()
	{
		BuildHub();
		Engine.Run(2);
		Press("Pause");
		// Losing and then regaining focus while paused leaves time stopped.
		Engine.Focus(false);
		Engine.Focus(true);
		Assert.Equal(0f, Time.timeScale);
		Press("Pause");
		// With the menu closed, Escape opens the quit dialog, and a focus change there also leaves
		// time stopped.
		Escape();
		Engine.Focus(false);
		Engine.Focus(true);
		Assert.Equal(0f, Time.timeScale);
		NoErrors();
	}

	[Fact]
	public void HubShopButtonRestoresTimeCountsAnAttemptAndLoadsTheShop()
	{
		BuildHub();
		// The shop button is added to the pause panel, so it can be used only while paused.
		UIButton shop = Button<UIButton>("Button_Shop", panels.transform.Find("Pause Panel").gameObject, hub, "Shop");
		Engine.Run(2);
		Press("Pause");
		POINTER_INFO tap = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP };
		shop.OnInput(ref tap);
		Assert.Equal("SKATE SHOP", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(LevelSelectController.gamePaused);
		// Leaving for the shop counts one attempt.
		Assert.Equal(1, PlayerPrefs.GetInt("TotalAttempts"));
		Assert.Equal("SKATE SHOP", LevelLoadDoor.LevelToLoadName);
		NoErrors();
	}
}
