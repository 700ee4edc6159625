// Job 2: the title menu (scene "TitleMenu") built as the scene holds it: the controller with the option
// icons under it, its panel managers and named panels, EZ GUI buttons and toggles calling it, the player
// stats, the quit dialog, the device-dependent objects, the music and the billing controller.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test loads the title scene through Open and drives it with simulated releases and held
/// input buttons. It then asserts on player prefs, Globals, the current panel and the engine's
/// recorded side effects, and finishes with NoErrors.
/// </summary>
public class TitleMenuTests : EngineTest
{
	/// <summary>
	/// Build assigns these fields again on every load of TitleMenu, so after a second Open they
	/// refer to the newly built objects, not the first ones.
	/// </summary>
	TitleScreenController menu;
	UIPanelManager panels;
	UIButton unlockButton;
	UIStateToggleBtn joystick, controls, effectsToggle, sound;
	GameObject effects, touchOnly, consoleOnly;
	SoundIndicator volumeIcon;
	SpriteText timePlayed;
	UISlider ammoThisLevel, ammoNextLevel;
	/// <summary>
	/// The assertions only compare these two textures by reference, with Assert.Same, to tell which
	/// one the SoundIndicator put on its renderer. They are created once per test instance, so both
	/// loads of the scene share the same pair.
	/// </summary>
	readonly Texture2D on = new Texture2D(1, 1), off = new Texture2D(1, 1);

	/// <summary>
	/// Build runs from the SceneBuilder hook that Open installs, once per load of TitleMenu. Make
	/// with a parent puts the new object under that parent; without one it becomes a scene root.
	/// </summary>
	void Build()
	{
		GameObject root = Make("TitleScreenController");
		// The controller is created before any Button or Toggle call, because those calls read the
		// menu field as their invocation target. If they ran earlier, they would target null, or
		// the previous load's controller.
		menu = root.AddComponent<TitleScreenController>();
		// With VolumeAssignment 1 on the MusicVolume pref, the tests expect the on texture at
		// volume 1 and the off texture at 0.8.
		volumeIcon = Make("VolumeIcon", root).AddComponent<SoundIndicator>();
		volumeIcon.gameObject.AddComponent<Renderer>();
		volumeIcon.PrefName = "MusicVolume";
		volumeIcon.VolumeAssignment = 1f;
		volumeIcon.OnTexture = on;
		volumeIcon.OffTexture = off;
		Make("PlayerData").AddComponent<ResetPlayerData>();

		menu.PanelManager = panels = Make("PanelManager").AddComponent<UIPanelManager>();
		GameObject main = Panel(panels, "Main Panel");
		menu.Button_Play = Button("Play", main, "Play");
		// Every button is named after the controller method it calls, so Press(name) finds it and
		// its release invokes that method.
		foreach(string b in new[] { "ToOptions", "ToPlayerStats", "ToSkateShop", "ToExtras", "ToMoreGames" }) Button(b, main, b);
		unlockButton = Button("UnlockFullGame", main, "UnlockFullGame");
		menu.UnlockFullGameButton = unlockButton.gameObject;
		// This panel stays empty. The Fire TV test expects it to be the current panel instead of
		// Main Panel.
		Panel(panels, "Main Panel Console");
		Panel(panels, "Credits Panel");
		GameObject sure = Panel(panels, "You Sure Panel");
		Button("ResetGameData", sure, "ResetGameData");

		GameObject options = Panel(panels, "Option Panel");
		// On a first run the tests expect the states 1, 0, 1, 0 for these four toggles. After one
		// press of each and a reload, they expect 0, 1, 0, 1.
		menu.JoystickToggleScript = joystick = Toggle("JoystickToggle", options);
		menu.ControlsOnToggleScript = controls = Toggle("ControlsVisible", options);
		menu.EffectOnToggleScript = effectsToggle = Toggle("EffectQuality", options);
		menu.SoundToggleScript = sound = Toggle("SoundToggle", options);
		foreach(string b in new[] { "VolumeUp", "VolumeDown", "CameraLeft" }) Button(b, options, b);

		GameObject stats = Panel(panels, "Player Stats Panel");
		menu.Button_BounceGun = Button("GunSelect_BounceGun", stats, "GunSelect_BounceGun");
		menu.Button_Laser = Button("GunSelect_Laser", stats, "GunSelect_Laser");
		menu.Button_Shotgun = Button("GunSelect_Shotgun", stats, "GunSelect_Shotgun");
		menu.Button_DoubleLaser = Button("GunSelect_DoubleLaser", stats, "GunSelect_DoubleLaser");
		menu.Button_Bazooka = Button("GunSelect_Bazooka", stats, "GunSelect_Bazooka");
		Button("YouSure", stats, "YouSure");
		// The tests compare the cursor's position with the selected gun button's position. Button
		// gives each child of this panel its own x, so each gun gives a different cursor position.
		menu.GunCursor = Make("GunCursor", stats).transform;
		menu.AmmoCountSlider = Make("AmmoSlider", stats).AddComponent<UISlider>();
		menu.RangeSlider = Make("RangeSlider", stats).AddComponent<UISlider>();
		menu.Text_CurrentAmmo = Make("CurrentAmmo", stats).AddComponent<SpriteText>();
		menu.Text_Wallet = Make("Wallet", stats).AddComponent<SpriteText>();
		timePlayed = Make("TimePlayed", stats).AddComponent<SpriteText>();
		// With DisplayAsTime set, a pref of 3725 seconds is expected to show as "01:02:05": 3600 s
		// is one hour, 120 s is two minutes, and 5 s remain.
		TextPrefsAssign time = timePlayed.gameObject.AddComponent<TextPrefsAssign>();
		time.GuiText = timePlayed;
		time.PrefName = "TotalTimePlayed";
		time.DisplayAsTime = true;
		// The stats test expects 0.1 on the this-level bar and 0.2 on the next-level bar. The two
		// values are one increment of 20 apart.
		SetSliderFromPlayerPref bars = Make("AmmoBars", stats).AddComponent<SetSliderFromPlayerPref>();
		bars.playerPrefValKey = "GunMaxAmmo";
		bars.playerPrefCapKey = "GunMaxAmmoCap";
		bars.increment = 20;
		bars.sliderThisLevel = ammoThisLevel = Make("ThisLevel", stats).AddComponent<UISlider>();
		bars.sliderNextLevel = ammoNextLevel = Make("NextLevel", stats).AddComponent<UISlider>();

		GameObject extras = Panel(panels, "Extras Panel");
		menu.ExtrasUpsightButton = Button("ShowUpsightAppLaunch", extras, "ShowUpsightAppLaunch");
		foreach(string b in new[] { "LinkToFacebook", "LinkToInternalMoreGames" }) Button(b, extras, b);
		GameObject more = Panel(panels, "MoreGames Panel");
		menu.MoreGamesUpsightButton = Button("ShowUpsightMoreGames", more, "ShowUpsightMoreGames");

		// This second manager has panels of its own, so the name "Main Panel" can repeat here:
		// each one sits under a different manager object. GoBack in its Back Panel is how the
		// extras test leaves Extras before it opens More Games.
		menu.ExtrasPanelManager = Make("ExtrasPanelManager").AddComponent<UIPanelManager>();
		Panel(menu.ExtrasPanelManager, "Main Panel");
		Button("GoBack", Panel(menu.ExtrasPanelManager, "Back Panel"), "GoBack");

		// Escape is expected to show this screen and drop AudioListener.volume to 0.2. CancelExit
		// is expected to hide it and bring the volume back to 1.
		menu.QuitScreen = Make("QuitScreen");
		Button("CancelExit", menu.QuitScreen, "CancelExit");
		Button("Quit", menu.QuitScreen, "Quit");
		menu.CharactersBothUp = "BothUp";
		menu.CharactersBothDown = "BothDown";
		menu.Characters = Make("Characters");
		menu.Characters.AddComponent<Animation>();
		menu.FadeObj = Make("Fade");
		menu.FadeObj.AddComponent<Renderer>();
		menu.SoundTrack = Make("SoundTrack");
		AudioSource track = menu.SoundTrack.AddComponent<AudioSource>();
		// The clip length of 100 lets the track keep playing through a test. The first-run test
		// expects Globals.SoundTrackTime above 2 after Open's 1.5 s plus the 1.1 s it waits after
		// Play, 2.6 s in total.
		track.clip = new AudioClip { length = 100f };
		menu.SoundTrack.AddComponent<MusicController>();
		menu.Sound_BackButton = Make("BackSound").AddComponent<AudioSource>();
		menu.LoadingIcon = Make("LoadingIcon");
		menu.NoInternetConnectionScreen = Make("NoInternet");
		menu.Text_NetworkErrorMsg = Make("NetworkErrorMsg", menu.NoInternetConnectionScreen).AddComponent<SpriteText>();
		// The notice starts inactive. The no-network test expects the controller to activate it
		// during Open.
		menu.NoInternetConnectionScreen.SetActive(false);
		menu.Text_Debug = new[] { Make("DebugText").AddComponent<SpriteText>() };
		menu.FPS = Make("FPS");

		// With default prefs and device, the tests expect Effects inactive, TouchControls active
		// and ConsoleHints inactive. On the Fire TV model they expect the reverse. Effects also
		// shows after the EffectQuality toggle has set FogOn to 1 and the scene is reloaded.
		effects = Make("Effects");
		effects.AddComponent<TurnOffObject>();
		touchOnly = Make("TouchControls");
		touchOnly.AddComponent<ConsleMode>();
		consoleOnly = Make("ConsoleHints");
		consoleOnly.AddComponent<HandHeldMode>();
		Make("Unibill").AddComponent<UnibillController>();
	}

	/// <summary>
	/// The panel is parented under the manager's object. Its name is the value that the
	/// CurrentPanel.name assertions compare against.
	/// </summary>
	static GameObject Panel(UIPanelManager manager, string name)
	{
		GameObject panel = Make(name, manager.gameObject);
		panel.AddComponent<UIPanelBase>();
		return panel;
	}

	UIButton Button(string name, GameObject parent, string method)
	{
		UIButton button = Make(name, parent).AddComponent<UIButton>();
		// The childCount already includes the new button, so the first child of a parent gets x =
		// 1, the second x = 2, and so on. For example, BounceGun gets 1 and Laser gets 2. Buttons
		// under different parents can share an x.
		button.transform.position = new Vector3(parent.transform.childCount, 0f, 0f);
		// The target is read from the menu field at build time, so the controller must already be
		// assigned.
		button.scriptWithMethodToInvoke = menu;
		button.methodToInvoke = method;
		return button;
	}

	UIStateToggleBtn Toggle(string method, GameObject parent)
	{
		// The object is named after its method, so the same string works both for Press and as the
		// invoked method.
		UIStateToggleBtn toggle = Make(method, parent).AddComponent<UIStateToggleBtn>();
		toggle.scriptWithMethodToInvoke = menu;
		toggle.methodToInvoke = method;
		return toggle;
	}

	// The scene loads as the game loads it, and runs past the fade-in and the connection test.
	void Open()
	{
		// Only TitleMenu gets objects built here. Later loads such as LevelSplash or SKATE SHOP
		// only change Application.loadedLevelName.
		Engine.SceneBuilder = level => { if(level == "TitleMenu") Build(); };
		Application.LoadLevel("TitleMenu");
		Engine.RunSeconds(1.5f);
	}

	// A press on a shown control (GameObject.Find sees only active objects).
	static void Press(string name) { Press(GameObject.Find(name).GetComponent<AutoSpriteControlBase>()); }

	/// <summary>
	/// A single RELEASE event is passed by ref to the control's input handler. The engine then
	/// steps once, so whatever the press started is processed before the caller asserts.
	/// </summary>
	static void Press(AutoSpriteControlBase control)
	{
		POINTER_INFO release = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.RELEASE };
		control.OnInput(ref release);
		Engine.Step();
	}

	/// <summary>
	/// Each change of the button is followed by one engine step, so every press and every release
	/// lands in its own update.
	/// </summary>
	static void Hold(string button, bool held)
	{
		Input.SetButton(button, held);
		Engine.Step();
	}

	[Fact]
	public void AFirstRunWritesTheNewGameAndPlayStartsLevelOneThroughTheSplash()
	{
		Open();
		Assert.Equal(1, PlayerPrefs.GetInt("Continue"));
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerCoins"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level1-1"));
		Assert.Equal(0, PlayerPrefs.GetInt("Level1-2"));
		Assert.Equal(1, PlayerPrefs.GetInt("Gun"));
		Assert.Equal(0, PlayerPrefs.GetInt("Laser"));
		Assert.Equal(20, PlayerPrefs.GetInt("BazookaAmmo"));
		Assert.Equal(200, PlayerPrefs.GetInt("BazookaMaxAmmoCap"));
		Assert.Equal(10, PlayerPrefs.GetInt("GunRangeCap"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("MusicVolume"));
		Assert.Equal(1, PlayerPrefs.GetInt("ControlsVisible"));
		Assert.Equal(0f, PlayerPrefs.GetFloat("FogOn"));
		Assert.Equal("TitleMenu", PlayerPrefs.GetString("BackButton"));
		Assert.Equal("Main Panel", panels.CurrentPanel.name);
		Assert.False(effects.activeSelf);
		Assert.True(touchOnly.activeSelf);
		Assert.False(consoleOnly.activeSelf);
		Assert.False(menu.FadeObj.activeSelf);
		Assert.Same(on, volumeIcon.renderer.material.mainTexture);

		// The extra 1.1 s lets the press run through to the splash load. The test then expects
		// FirstPlay cleared to 0.
		Press("Play");
		Engine.RunSeconds(1.1f);
		Assert.Equal("LevelSplash", Application.loadedLevelName);
		Assert.Equal("Level1-1", Globals.GetString("QueuedScene", ""));
		Assert.Equal("LEVEL 1-1", LevelLoadDoor.LevelToLoadName);
		Assert.Equal(0, PlayerPrefs.GetInt("FirstPlay"));
		Assert.True(Globals.SoundTrackTime > 2f);
		NoErrors();
	}

	[Fact]
	public void AReturningPlayersPlayQueuesTheHubOfTheirWorld()
	{
		// With Continue already set, the test expects Open to leave the new-game prefs unwritten
		// (GunMaxAmmoCap stays absent), and Play to queue the hub of world 2.
		PlayerPrefs.SetInt("Continue", 1);
		Globals.WorldMap = 2;
		Open();
		Assert.False(PlayerPrefs.HasKey("GunMaxAmmoCap"));
		Press("Play");
		Engine.RunSeconds(1.1f);
		Assert.Equal("LevelSplash", Application.loadedLevelName);
		Assert.Equal("LevelSelect_W2", Globals.GetString("QueuedScene", ""));
		Assert.Equal("SPACE PORT", LevelLoadDoor.LevelToLoadName);
		NoErrors();
	}

	[Fact]
	public void EachOptionToggleWritesItsPrefAndShowsItWhenTheMenuOpensAgain()
	{
		Open();
		Press("ToOptions");
		Assert.Equal(new[] { 1, 0, 1, 0 }, new[] { joystick.StateNum, controls.StateNum, effectsToggle.StateNum, sound.StateNum });
		foreach(string toggle in new[] { "JoystickToggle", "ControlsVisible", "EffectQuality", "SoundToggle" }) Press(toggle);
		Assert.Equal(1, PlayerPrefs.GetInt("JoystickControls"));
		Assert.Equal(0, PlayerPrefs.GetInt("ControlsVisible"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("FogOn"));
		Assert.Equal(0f, PlayerPrefs.GetFloat("MusicVolume"));
		Assert.Equal(0f, AudioListener.volume);

		// The reset keeps the persistent data path, and the second Open is expected to read back
		// every pref that the four presses wrote.
		Engine.Reset(Application.persistentDataPath);
		Open();
		Assert.True(effects.activeSelf);
		Press("ToOptions");
		Assert.Equal(new[] { 0, 1, 0, 1 }, new[] { joystick.StateNum, controls.StateNum, effectsToggle.StateNum, sound.StateNum });
		NoErrors();
	}

	[Fact]
	public void TheVolumeAndCameraSteppersStayInRangeAndRelightTheIcon()
	{
		Open();
		Press("ToOptions");
		// One step down takes the volume from 1 to 0.8. Two steps up from 0.8 end at 1, not 1.2,
		// so the upper end holds at 1.
		Press("VolumeDown");
		Assert.Equal(0.8f, PlayerPrefs.GetFloat("MusicVolume"));
		Assert.Equal(0.8f, AudioListener.volume);
		Assert.Same(off, volumeIcon.renderer.material.mainTexture);
		Press("VolumeUp");
		Press("VolumeUp");
		Assert.Equal(1f, PlayerPrefs.GetFloat("MusicVolume"));
		Assert.Same(on, volumeIcon.renderer.material.mainTexture);
		for(int i = 0; i < 4; i++) Press("CameraLeft");
		Assert.Equal(0.9f, PlayerPrefs.GetFloat("CameraDistance"));
		NoErrors();
	}

	[Fact]
	public void GunSelectTakesOnlyAGunThePlayerHas()
	{
		// The first Open writes the new-game prefs, and the values set next override them. The
		// second Open rebuilds the scene so it reads those values.
		Open();
		PlayerPrefs.SetInt("Shotgun", 1);
		PlayerPrefs.SetInt("ShotgunAmmo", 40);
		PlayerPrefs.SetInt("ShotgunMaxAmmo", 100);
		PlayerPrefs.SetInt("ShotgunRange", 5);
		PlayerPrefs.SetInt("PlayerCoins", 120);
		PlayerPrefs.SetInt("TotalTimePlayed", 3725);
		Open();
		Press("ToPlayerStats");
		Assert.Equal("120", menu.Text_Wallet.Text);
		Assert.Equal("01:02:05", timePlayed.Text);
		Assert.Equal(new[] { 0.1f, 0.2f }, new[] { ammoThisLevel.Value, ammoNextLevel.Value });
		Assert.Equal(menu.Button_BounceGun.transform.position, menu.GunCursor.position);
		Assert.Equal("20/20", menu.Text_CurrentAmmo.Text);

		// The Laser pref is 0 after a first run, so this press leaves CurrentGun at 0. The
		// Shotgun, set to 1 above, is then expected to select gun 2.
		Press("GunSelect_Laser");
		Assert.Equal(0, PlayerPrefs.GetInt("CurrentGun"));
		Press("GunSelect_Shotgun");
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentGun"));
		Assert.Equal(2, PlayerControl.CurrentGun);
		Assert.Equal(menu.Button_Shotgun.transform.position, menu.GunCursor.position);
		Assert.Equal(new[] { 0.5f, 0.5f }, new[] { menu.AmmoCountSlider.Value, menu.RangeSlider.Value });
		Assert.Equal("40/100", menu.Text_CurrentAmmo.Text);
		NoErrors();
	}

	[Fact]
	public void ResettingFromThePlayerStatsWritesTheNewGameAgainAndBackReturnsToTheStats()
	{
		Open();
		PlayerPrefs.SetInt("PlayerCoins", 500);
		PlayerPrefs.SetInt("Level1-2", 1);
		Press("ToPlayerStats");
		Press("YouSure");
		// Holding Button2 on the confirmation panel is expected to go back to the stats panel. The
		// button must be released before the next press so the hold does not carry over.
		Hold("Button2", true);
		Assert.Equal("Player Stats Panel", panels.CurrentPanel.name);
		Hold("Button2", false);
		Press("YouSure");
		Press("ResetGameData");
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerCoins"));
		Assert.Equal(0, PlayerPrefs.GetInt("Level1-2"));
		Assert.Equal("Main Panel", panels.CurrentPanel.name);
		NoErrors();
	}

	[Fact]
	public void TheShopButtonLoadsTheSkateShopWithTheTitleQueuedForTheWayBack()
	{
		Open();
		Press("ToSkateShop");
		Engine.RunSeconds(1.1f);
		Assert.Equal("SKATE SHOP", Application.loadedLevelName);
		Assert.Equal("TitleMenu", Globals.GetString("QueuedScene", ""));
		Assert.Equal("TitleMenu", LevelLoadDoor.LevelToLoadName);
		NoErrors();
	}

	[Fact]
	public void TheQuitDialogOpensCancelsAndQuitsByTouchAndByGamepad()
	{
		Open();
		Escape();
		Assert.True(menu.QuitScreen.activeSelf);
		Assert.Equal(0.2f, AudioListener.volume);
		Press("CancelExit");
		Assert.False(menu.QuitScreen.activeSelf);
		Assert.Equal(1f, AudioListener.volume);

		// BackXbox held together with Button1 is expected neither to open the dialog nor to quit.
		// A fresh press of BackXbox followed by Jump is expected to request the quit.
		Hold("BackXbox", true);
		Hold("Button1", true);
		Assert.False(menu.QuitScreen.activeSelf);
		Hold("Button1", false);
		Assert.False(Application.QuitRequested);
		Hold("BackXbox", false);
		Hold("BackXbox", true);
		Hold("Jump", true);
		Assert.True(Application.QuitRequested);

		// The flag is cleared so that the touch Quit button is checked on its own.
		Application.QuitRequested = false;
		Escape();
		Press("Quit");
		Assert.True(Application.QuitRequested);
		NoErrors();
	}

	[Fact]
	public void WithoutANetworkTheNoticeShowsAndNoPurchaseIsAsked()
	{
		// Reachability is set before Open so the connection test during Open sees it. The
		// controller is then expected to disable itself, and the unlock press is expected to send
		// no purchase request.
		Application.internetReachability = NetworkReachability.NotReachable;
		Open();
		Assert.True(menu.NoInternetConnectionScreen.activeSelf);
		Assert.Contains("CHECK YOUR INTERNET CONNECTION", menu.Text_NetworkErrorMsg.Text);
		Assert.False(menu.enabled);
		Press(unlockButton);
		Assert.Empty(UnibillController.PurchaseRequests);
		Assert.False(menu.LoadingIcon.activeSelf);
		NoErrors();
	}

	[Fact]
	public void TheFullGamePurchaseAnswersUnpaidAndLeavesTheGameLocked()
	{
		Open();
		// Start hides the unlock button and nothing in the title shows it again: pressed through its control.
		Press(unlockButton);
		// The extra updates give the purchase answer time to arrive before the checks.
		Engine.Run(3);
		Assert.Equal(new[] { 5 }, UnibillController.PurchaseRequests);
		Assert.False(UnibillController.FullGamePurchased);
		Assert.Equal(0, PlayerPrefs.GetInt("UnlockFullGame"));
		Assert.False(menu.LoadingIcon.activeSelf);
		Assert.Contains("FAILED 5", Debug.Logs);
		Assert.True(menu.enabled);
		NoErrors();
	}

	[Fact]
	public void TheExtrasLinksOpenAndMoreGamesWithoutContentShowsTheNetworkNotice()
	{
		// The link is set before Open so the extras button picks it up. The Upsight objects are
		// only created after the extras checks, while the Upsight button is still expected to be
		// disabled.
		Globals.MoreGamesInternalLink = "http://127.0.0.1/";
		Open();
		Press("ToExtras");
		Assert.False(menu.ExtrasUpsightButton.controlIsEnabled);
		Press("LinkToFacebook");
		Press("LinkToInternalMoreGames");
		Assert.Contains("facebook.com", Application.OpenedURLs[0]);
		Assert.Equal("http://127.0.0.1/", Application.OpenedURLs[1]);

		GameObject upsight = Make("Upsight");
		upsight.AddComponent<UpsightController>();
		upsight.AddComponent<UpsightEventListener>();
		Press("GoBack");
		Press("ToMoreGames");
		Press("ShowUpsightMoreGames");
		Assert.Equal(new[] { "more_games" }, UpsightController.Manager.Placements);
		Assert.False(menu.LoadingIcon.activeSelf);
		Assert.Contains("INTERNET CONNECTION IS REQUIRED", menu.Text_NetworkErrorMsg.Text);
		NoErrors();
	}

	[Fact]
	public void OnFireTvTheConsoleMenuAndObjectsShowAndTouchControlsHide()
	{
		// The model is set before Open because the device checks run while the scene starts.
		SystemInfo.deviceModel = "Amazon AFTB";
		Open();
		Assert.Equal("Main Panel Console", panels.CurrentPanel.name);
		Assert.Equal(0, PlayerPrefs.GetInt("ControlsVisible"));
		Assert.True(effects.activeSelf);
		Assert.False(touchOnly.activeSelf);
		Assert.True(consoleOnly.activeSelf);
		NoErrors();
	}
}
