// Job 11: finishing a level. The level (LevelTest) with its exit door, the score screen and the ad
// scenes, each built as its scene holds it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The level's exit and timers, and the score screen ("LevelComplete"): LevelEnd_Score tallying into its
// texts, medal coin, reward and Roboto, and LevelFinishController with its panels and buttons.
public abstract class LevelEndScene : LevelTest
{
	/// <summary>
	/// The tally component under test; BuildScoreScreen assigns it and wires its text transforms,
	/// coin, reward and Roboto parts.
	/// </summary>
	protected LevelEnd_Score Score;
	protected LevelFinishController Finish;
	protected SpriteText EnergyText, EnemiesText, GearsText, RewardText, WorldText;
	protected GameObject Coin;
	/// <summary>
	/// Each medal material is a separate instance, so Assert.Same on the coin's sharedMaterial
	/// tells bronze, silver and gold apart by reference; the names only help when reading failures.
	/// </summary>
	protected Material Bronze = new Material { name = "Bronze" }, Silver = new Material { name = "Silver" }, Gold = new Material { name = "Gold" };
	/// <summary>
	/// Given to the Roboto cinematic as its face material, so a test can read which face texture
	/// the tally chose from Face.mainTexture.name.
	/// </summary>
	protected Material Face = new Material();
	protected UIButton NextButton, ReplayButton, DismissButton;

	/// <summary>
	/// The added Renderer gives the object a material and an enabled flag that the tests can check,
	/// such as the coin's sharedMaterial or whether GoldNumber is shown.
	/// </summary>
	static GameObject Shown(string name, GameObject parent = null) { GameObject go = Make(name, parent); go.AddComponent<Renderer>(); return go; }
	static SpriteText Text(string name, GameObject parent) { GameObject go = Shown(name, parent); return go.AddComponent<SpriteText>(); }
	/// <summary>
	/// Named textures let a test identify the chosen texture by name instead of by reference.
	/// </summary>
	static Texture2D Tex(string name) { return new Texture2D(4, 4) { name = name }; }

	/// <summary>
	/// The button keeps a target script and a method name; a tap (see Tap) reaches that method on
	/// that script, so the name must match a method of the target.
	/// </summary>
	protected static T Button<T>(string name, GameObject parent, MonoBehaviour target, string method) where T : AutoSpriteControlBase
	{
		T button = Make(name, parent).AddComponent<T>();
		button.scriptWithMethodToInvoke = target;
		button.methodToInvoke = method;
		return button;
	}

	protected static UIButton Button(string name, GameObject parent, MonoBehaviour target, string method) { return Button<UIButton>(name, parent, target, method); }

	/// <summary>
	/// Holds the button down for one engine step and releases it on the next, so both the press and
	/// the release are seen in separate frames.
	/// </summary>
	protected static void Press(string button)
	{
		Input.SetButton(button, true);
		Engine.Step();
		Input.SetButton(button, false);
		Engine.Step();
	}

	/// <summary>
	/// Sends a TAP pointer event straight to the button, bypassing screen hit-testing, then runs
	/// one step so the invoked method's effects are visible.
	/// </summary>
	protected static void Tap(UIButton button)
	{
		POINTER_INFO tap = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP };
		button.OnInput(ref tap);
		Engine.Step();
	}

	// The exit door "EndLevel": the trigger around it opens it, its own trigger ends the level. With the
	// outro sound and the two timers the level controller stops.
	protected LevelLoadDoor ExitDoor(float x, string unlock = "Level1-2")
	{
		// The door's own trigger is only 2 wide. The opener below is 12 wide and centred at the
		// same x, so a player arriving from higher x enters it before reaching the door.
		GameObject door = Box("EndLevel", new Vector3(x, 2f, 0f), new Vector3(2f, 6f, 20f), true);
		door.AddComponent<AudioSource>();
		LevelLoadDoor d = door.AddComponent<LevelLoadDoor>();
		// Both the score screen scene and the level to unlock are plain names. The first test
		// checks that the unlock sets "Level1-2" to 1 in PlayerPrefs.
		d.LevelToLoad = "LevelComplete";
		d.LevelToUnlock = unlock;
		d.EndTriggerPlayer = door.collider;
		d.LockMesh = Shown("Lock", door);
		d.LockMesh.AddComponent<Animation>();
		d.DoorMesh = Make("DoorMesh", door);
		d.DoorMesh.AddComponent<Animation>();
		GameObject opener = Box("DoorTrigger", new Vector3(x, 2f, 0f), new Vector3(12f, 6f, 20f), true, door);
		opener.AddComponent<LevelLoadDoorTrigger>();
		d.EndTrigger = opener.collider;
		// The level controller expects an outro sound and both timers; ExitDoor supplies them here
		// because a level without an exit never needs them.
		LevelController.OutroSound = Make("OutroSound").AddComponent<AudioSource>();
		LevelController.Timer = Clock("Timer");
		LevelController.EmergencyTimer = Clock("EmergencyTimer");
		return d;
	}

	protected static GameObject Clock(string name)
	{
		GameObject go = Shown(name);
		// Timer1 writes its countdown to a SpriteText on the same object.
		go.AddComponent<Timer1>().TextDisplay = go.AddComponent<SpriteText>();
		return go;
	}

	/// <summary>
	/// Builds the "LevelComplete" scene. Panel, button and text names match the names the tests
	/// assert through PanelManager.CurrentPanel.name, and each button is wired to the
	/// LevelFinishController method it should call.
	/// </summary>
	protected void BuildScoreScreen()
	{
		GameObject gui = Make("GUIController");
		Finish = gui.AddComponent<LevelFinishController>();
		Finish.PanelManager = Make("Panels", gui).AddComponent<UIPanelManager>();
		GameObject nav = Make("Navigation Buttons Panel", Finish.PanelManager.gameObject);
		nav.AddComponent<UIPanelBase>();
		Make("Navigation Buttons Panel Console", Finish.PanelManager.gameObject).AddComponent<UIPanelBase>();
		Make("UnlockFullGame Panel", Finish.PanelManager.gameObject).AddComponent<UIPanelBase>();
		GameObject unlocked = Make("NewWorldUnlocked Panel", Finish.PanelManager.gameObject);
		unlocked.AddComponent<UIPanelBase>();
		NextButton = Button("Button_Next", nav, Finish, "Next");
		ReplayButton = Button("Button_Replay", nav, Finish, "ReplayLevel");
		Button("Button_Map", nav, Finish, "ToMap");
		DismissButton = Button("Button_OK", unlocked, Finish, "DismissNewWorldUnlocked");
		WorldText = Text("Text_WorldUnlocked", unlocked);
		Finish.Text_WorldUnlocked = WorldText;
		Finish.Text_Debug = Text("Text_Debug", gui);
		Finish.EveryplayShareButton = Make("Button_Share", nav);
		Finish.LoadingIcon = Make("LoadingIcon", gui);
		Finish.QuitScreen = Make("QuitScreen", gui);
		// The quit prompt starts hidden, matching the level's QuitScreen.
		Finish.QuitScreen.SetActive(false);
		Finish.Sound_BackButton = gui.AddComponent<AudioSource>();

		GameObject tally = Make("Score");
		tally.AddComponent<AudioSource>();
		Score = tally.AddComponent<LevelEnd_Score>();
		Score.GUIController = gui;
		Score.guiPoints = Text("Points", tally).transform;
		Score.guiTimeMin = Text("TimeMin", tally).transform;
		Score.guiTimeSec = Text("TimeSec", tally).transform;
		Score.guiLevelPoints = Text("LevelPoints", tally).transform;
		// These assignments keep the energy, enemies and gears texts in fields so tests can read
		// their percentages after the tally.
		Score.guiEnergy = (EnergyText = Text("Energy", tally)).transform;
		Score.guiEnemy = (EnemiesText = Text("Enemies", tally)).transform;
		Score.guiGears = (GearsText = Text("Gears", tally)).transform;
		Score.guiTotalPoints = Text("TotalPoints", tally).transform;
		Score.guiTimeMinBest = Text("TimeMinBest", tally).transform;
		Score.guiTimeSecBest = Text("TimeSecBest", tally).transform;
		Score.guiEnergyBest = Text("EnergyBest", tally).transform;
		Score.guiEnemyBest = Text("EnemiesBest", tally).transform;
		Score.guiGearsBest = Text("GearsBest", tally).transform;
		Score.guiLevelPointsBest = Text("LevelPointsBest", tally).transform;
		Coin = Score.CoinObject = Shown("Coin", tally);
		Score.BronzeMaterial = Bronze;
		Score.SilverMaterial = Silver;
		Score.GoldMaterial = Gold;
		Score.GoldTextMaterial = new Material();
		Score.GoldNumber = Shown("GoldNumber", tally);
		Score.GoldNumber.AddComponent<AudioSource>();
		Score.GoldNumber.AddComponent<Animation>();
		// The reward number's SpriteText is kept as RewardText; the tests expect "25", "75" or
		// "150" there depending on the medal.
		RewardText = Score.GoldTextNumber = Score.GoldNumber.AddComponent<SpriteText>();
		Score.GoldX = Shown("GoldX", tally);
		Score.GoldCoin = Shown("GoldCoin", tally);
		Score.RewardSound = new AudioClip();
		Score.EyeTextures = new Texture[] { Tex("Eyes"), Tex("EyesGold") };
		Score.RobotoEyeObject = Shown("RobotoEyes", tally);
		GameObject roboto = Make("RobotoCinematic", tally);
		PlayerCinematic cinematic = roboto.AddComponent<PlayerCinematic>();
		// The face textures are in this order: idle, closed smile, smile, tongue smile. The tests
		// expect the closed smile for bronze, the smile for silver and the tongue smile for gold.
		cinematic.FaceSets = new[] { new FaceSkinSets { FaceTextures = new[] { Tex("_Idle_"), Tex("_ClosedSmile_"), Tex("_Smile_"), Tex("_TongueSmile_") } } };
		// An empty list, so no extra facial expressions are allowed; BodyTextures is left as ten
		// null slots.
		cinematic.FacialExpressionsAllowed = new int[0];
		cinematic.BodyTextures = new Texture2D[10];
		cinematic.Boards = new[] { Shown("Board0", roboto), Shown("Board1", roboto), Shown("Board2", roboto), Shown("Board3", roboto) };
		cinematic.RobotoSuitMaterial = new Material();
		cinematic.RobotoBoardMaterial = new Material();
		cinematic.RobotoFaceMaterial = Face;
		Score.RobotoCinematic = roboto;
	}

	// The stats a finished level leaves for the score screen (as LevelManager.CalculateTime stores them).
	protected static void Finished(string level, float energy, float ofEnergy, float enemies, float ofEnemies, float gears, float ofGears, float levelTime = 6000f)
	{
		// Both statics name the finished level, which the score screen reads to decide which
		// level's medal and unlocks to update.
		LevelLoadDoor.currentLevel = LevelManager.CurrentPrefsLevel = level;
		PlayerPrefs.SetFloat("EnergyCollected", energy);
		PlayerPrefs.SetFloat("LevelEnergy", ofEnergy);
		PlayerPrefs.SetFloat("EnemiesKilled", enemies);
		PlayerPrefs.SetFloat("LevelEnemies", ofEnemies);
		PlayerPrefs.SetFloat("GearsCollected", gears);
		PlayerPrefs.SetFloat("LevelGears", ofGears);
		// levelTime is stored in hundredths of a second; the first test checks that it equals the
		// saved seconds times 100. The default 6000 is therefore 60 seconds.
		PlayerPrefs.SetFloat("levelTime", levelTime);
		// The score screen becomes the starting scene, so a test can build it directly without
		// playing a level.
		Application.SetStartLevel("LevelComplete");
	}

	// Runs the score screen until its tally has brought in a panel.
	protected void Tally() { Assert.True(Engine.RunUntil(() => Finish.PanelManager.CurrentPanel != null, 2000)); }
}

/// <summary>
/// Plays levels through their exit, the level clock's best-time rules and the pause menu.
/// </summary>
public class LevelEndTests : LevelEndScene
{
	static GameObject Pickup<T>(string name, float x, float y = 2f) where T : Component
	{
		GameObject go = Box(name, new Vector3(x, y, 0f), new Vector3(1f, 1f, 20f), true);
		go.tag = "PickUp";
		T pickup = go.AddComponent<T>();
		// Only energy pickups get a collect effect emitter; gears are left with just their
		// component.
		if(pickup is PickUp_Energy e) e.CollectFXEmitter = Make("CollectFX", go).AddComponent<ParticleEmitter>();
		return go;
	}

	[Fact]
	public void ALevelFinishedThroughItsDoorIsScoredRewardedAndNextQueuesTheNextLevel()
	{
		BuildLevel("Level1-1");
		Pickup<PickUp_Energy>("EnergyBall", -10f);
		Pickup<PickUp_Energy>("EnergyBall", -20f);
		// At y = 60 this energy ball is out of the player's reach, so the run collects 2 of 3
		// energy; all three gears lie between x = 0 and the door at x = -45.
		Pickup<PickUp_Energy>("EnergyBall", -20f, 60f);
		Pickup<PickUp_Gear>("PickUpGear", -12f);
		Pickup<PickUp_Gear>("PickUpGear", -15f);
		Pickup<PickUp_Gear>("PickUpGear", -25f);
		// A tagged enemy that is never killed, so the stats read 0 of 1 enemies.
		Make("Enemy").tag = "Enemy";
		ExitDoor(-45f);
		Settle();
		// When the door loads "LevelComplete", the engine builds the score screen through this
		// callback.
		Engine.SceneBuilder = level => BuildScoreScreen();
		// Full right on the stick moves toward lower x, where the door is.
		Stick.AxisX = 1f;
		Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "LevelComplete", 1000));
		Assert.Equal(1, PlayerPrefs.GetInt("Level1-2"));
		float time = PlayerPrefs.GetFloat("Level1-1Time");
		Assert.InRange(time, 2f, 10f);
		// The time in hundredths must match the saved seconds to two decimal places; for example,
		// 4.37 s gives 437.
		Assert.Equal(time * 100f, PlayerPrefs.GetFloat("levelTime"), 2);
		Assert.Equal(new[] { 2f, 3f, 0f, 1f, 3f, 3f }, new[] { "EnergyCollected", "LevelEnergy", "EnemiesKilled", "LevelEnemies", "GearsCollected", "LevelGears" }.Select(k => PlayerPrefs.GetFloat(k)));

		Tally();
		// 2 of 3 energy is shown as "66%", so the percentage is rounded down; 0 of 1 enemies gives
		// "0%" and 3 of 3 gears gives "100%".
		Assert.Equal("66%", EnergyText.Text);
		Assert.Equal("0%", EnemiesText.Text);
		Assert.Equal("100%", GearsText.Text);
		Assert.Same(Bronze, Coin.renderer.sharedMaterial);
		// One full category (gears) gives bronze and a reward of 25 coins, added to PlayerCoins,
		// which starts unset here; the level's saved value becomes 2.
		Assert.Equal("25", RewardText.Text);
		Assert.Equal(25, PlayerPrefs.GetInt("PlayerCoins"));
		Assert.Equal(2, PlayerPrefs.GetInt("Level1-1"));
		Assert.Equal("Navigation Buttons Panel", Finish.PanelManager.CurrentPanel.name);

		Tap(NextButton);
		// Next does not load the next level directly. It queues it in Globals and goes to the
		// "AdMob" scene first.
		Assert.Equal("Level1-2", Globals.GetString("QueuedScene", ""));
		Assert.Equal("AdMob", Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void TheBestTimeIsKeptNotTheLast()
	{
		// A stored best of 0.5 s beats the roughly 1.2 s that Settle runs, so CalculateTime must
		// keep 0.5.
		PlayerPrefs.SetFloat("Level1-1Time", 0.5f);
		BuildLevel("Level1-1");
		Settle();
		LevelManager.gameObject.SendMessage("CalculateTime");
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("Level1-1Time"));
		Assert.Equal("0:00.5", PlayerPrefs.GetString("displayTimeBest"));
		// The last run is still shown: after Settle's 1.2 s it formats as "0:01." followed by the
		// tenths digit.
		Assert.StartsWith("0:01.", PlayerPrefs.GetString("displayTime"));
		NoErrors();
	}

	[Fact]
	public void AnInvadersStageKeepsTheHigherTimeLeft()
	{
		PlayerPrefs.SetFloat("Level1-1Time", 30f);
		BuildLevel("Level1-1");
		// In an Invaders stage the timer counts down, so the time kept is the larger time left: 42
		// beats the stored 30, and "0:42.0" is shown.
		LevelManager.Invaders = true;
		Settle();
		Timer.timeLeft = 42f;
		LevelManager.gameObject.SendMessage("CalculateTime");
		Assert.Equal(42f, PlayerPrefs.GetFloat("Level1-1Time"));
		Assert.Equal("0:42.0", PlayerPrefs.GetString("displayTime"));
		NoErrors();
	}

	// The pause menu: the HUD's pause button, the pause panel with its resume and gun buttons, cursor and option toggles.
	void PausePanel()
	{
		// Wires the pause button and the pause panel's buttons to LevelController methods by name,
		// as BuildScoreScreen does for the finish panel.
		LevelController lc = LevelController;
		GameObject panel = Make("Pause Panel", lc.PanelManager.gameObject);
		panel.AddComponent<UIPanelBase>();
		lc.Button_Pause.scriptWithMethodToInvoke = lc;
		lc.Button_Pause.methodToInvoke = "Pause";
		lc.Button_Resume_FromPause = Button("Button_Resume", panel, lc, "Resume");
		lc.Button_BounceGunE = Button("Button_BounceGun", panel, lc, "GunSelect_BounceGun");
		lc.Button_LaserE = Button("Button_Laser", panel, lc, "GunSelect_Laser");
		lc.Button_ShotgunE = Button("Button_Shotgun", panel, lc, "GunSelect_Shotgun");
		lc.Button_DoubleLaserE = Button("Button_DoubleLaser", panel, lc, "GunSelect_DoubleLaser");
		lc.Button_BazookaE = Button("Button_Bazooka", panel, lc, "GunSelect_Bazooka");
		lc.GunCursorE = Make("GunCursor", panel).transform;
		// The option toggles use UIStateToggleBtn through the generic Button helper.
		lc.ToggleButton_Joystick = Button<UIStateToggleBtn>("Toggle_Joystick", panel, lc, "JoystickToggle");
		lc.ToggleButton_ControlsVisible = Button<UIStateToggleBtn>("Toggle_Controls", panel, lc, "ControlsVisibleToggle");
		lc.ToggleButton_Effects = Button<UIStateToggleBtn>("Toggle_Effects", panel, lc, "EffectsToggle");
		lc.ToggleButton_Sound = Button<UIStateToggleBtn>("Toggle_Sound", panel, lc, "SoundToggle");
	}

	[Fact]
	public void PauseStopsTimeAndTheLevelClockAndResumeRestartsThem()
	{
		BuildLevel("Level1-1");
		PausePanel();
		Settle();
		Press("Pause");
		Assert.True(LevelController.gamePaused);
		Assert.Equal("Pause Panel", LevelController.PanelManager.CurrentPanel.name);
		float pausedAt = Time.time;
		Engine.Run(100);
		// Time.time stays fixed across 100 engine steps while paused.
		Assert.Equal(pausedAt, Time.time);

		Press("Pause");
		Assert.False(LevelController.gamePaused);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("Main Panel", LevelController.PanelManager.CurrentPanel.name);
		Engine.RunSeconds(0.5f);
		LevelManager.gameObject.SendMessage("CalculateTime");
		// Settle runs 1.2 s and the later run adds 0.5 s, giving about 1.7 s; the range 1.5–1.9
		// shows that the 100 paused steps were not counted.
		Assert.InRange(PlayerPrefs.GetFloat("Level1-1Time"), 1.5f, 1.9f);
		NoErrors();
	}

	[Fact]
	public void RegainingFocusUnderThePauseMenuOrTheQuitPromptKeepsTheLevelStopped()
	{
		BuildLevel("Level1-1");
		PausePanel();
		Settle();
		Press("Pause");
		// Losing and regaining focus while paused must not restart time.
		Engine.Focus(false);
		Engine.Focus(true);
		float pausedAt = Time.time;
		Engine.Run(10);
		Assert.Equal(pausedAt, Time.time);

		Press("Pause");
		// Escape after resuming opens the quit prompt; a focus cycle under that prompt must leave
		// timeScale at 0.
		Escape();
		Assert.True(LevelController.QuitScreen.activeSelf);
		Engine.Focus(false);
		Engine.Focus(true);
		Assert.Equal(0f, Time.timeScale);
		NoErrors();
	}
}

/// <summary>
/// Starts directly on the score screen with stats written by Finished and checks the medal, coins,
/// unlocks and navigation.
/// </summary>
public class ScoreScreenTests : LevelEndScene
{
	[Fact]
	public void NoFullCategoryGivesBronzeAndNoCoins()
	{
		// Energy 1 of 2, enemies 1 of 2, gears 1 of 3: no category is full.
		Finished("Level1-1", 1, 2, 1, 2, 1, 3);
		BuildScoreScreen();
		Tally();
		Assert.Equal("50%", EnergyText.Text);
		Assert.Same(Bronze, Coin.renderer.sharedMaterial);
		// With no reward, PlayerCoins is never written and the reward number stays hidden.
		Assert.False(PlayerPrefs.HasKey("PlayerCoins"));
		Assert.False(Score.GoldNumber.renderer.enabled);
		Assert.Equal(2, PlayerPrefs.GetInt("Level1-1"));
		Assert.Equal("_ClosedSmile_", Face.mainTexture.name);
		NoErrors();
	}

	[Fact]
	public void TwoFullCategoriesGiveSilverAnd75Coins()
	{
		PlayerPrefs.SetInt("PlayerCoins", 100);
		// Energy and gears full, enemies 0 of 2: two full categories give silver and 75 coins,
		// added to the existing 100 to make 175.
		Finished("Level1-1", 2, 2, 0, 2, 3, 3);
		BuildScoreScreen();
		Tally();
		Assert.Same(Silver, Coin.renderer.sharedMaterial);
		Assert.Equal("75", RewardText.Text);
		Assert.Equal(175, PlayerPrefs.GetInt("PlayerCoins"));
		Assert.Equal(3, PlayerPrefs.GetInt("Level1-1"));
		Assert.Equal("_Smile_", Face.mainTexture.name);
		NoErrors();
	}

	[Fact]
	public void AFirstGoldAddsAGoldGearAndASecondGoldOnlyCoins()
	{
		// All three categories full gives gold, 150 coins and a gold gear; the level's saved value
		// becomes 4.
		Finished("Level1-1", 3, 3, 2, 2, 3, 3);
		BuildScoreScreen();
		Tally();
		Assert.Same(Gold, Coin.renderer.sharedMaterial);
		Assert.Equal("150", RewardText.Text);
		Assert.Equal(1, PlayerPrefs.GetInt("TotalGoldGears"));
		Assert.Equal(4, PlayerPrefs.GetInt("Level1-1"));
		Assert.Equal("_TongueSmile_", Face.mainTexture.name);

		Tap(ReplayButton);
		Assert.Equal("AdMob", Application.loadedLevelName);
		// Replaying to gold again adds another 150 (150 + 150 = 300), but TotalGoldGears stays 1:
		// a level's gold gear is counted only once.
		Finished("Level1-1", 3, 3, 2, 2, 3, 3);
		BuildScoreScreen();
		Tally();
		Assert.Equal(300, PlayerPrefs.GetInt("PlayerCoins"));
		Assert.Equal(1, PlayerPrefs.GetInt("TotalGoldGears"));
		NoErrors();
	}

	[Fact]
	public void ReachingAWorldsGoldGearRequirementUnlocksItsFirstLevel()
	{
		// With 9 gold gears saved and a requirement of 10, the first gold on Level1-5 brings the
		// total to 10 and unlocks world 2's first level.
		Globals.WorldGoldGearRequirement["World2GearRequirement"] = 10;
		PlayerPrefs.SetInt("TotalGoldGears", 9);
		Finished("Level1-5", 3, 3, 2, 2, 3, 3);
		BuildScoreScreen();
		Tally();
		Assert.Equal("NewWorldUnlocked Panel", Finish.PanelManager.CurrentPanel.name);
		// The unlock panel shows the new world's name; the OK button returns to the navigation
		// panel.
		Assert.Equal("SPACE PORT", WorldText.Text);
		Assert.Equal(1, PlayerPrefs.GetInt("Level2-1"));
		Tap(DismissButton);
		Assert.Equal("Navigation Buttons Panel", Finish.PanelManager.CurrentPanel.name);
		NoErrors();
	}

	[Fact]
	public void NextAfterAWorldsLastLevelGoesToTheMap()
	{
		// Level1-10 ends world 1, so Next queues world 1's level select instead of Level2-1 and
		// marks the map as entered from a level.
		Globals.WorldMap = 1;
		LevelLoadDoor.NextLevel = "Level2-1";
		Finished("Level1-10", 1, 2, 1, 2, 1, 3);
		BuildScoreScreen();
		Tally();
		Tap(NextButton);
		Assert.Equal("LevelSelect_W1", Globals.GetString("QueuedScene", ""));
		Assert.True(LevelSelectController.FromLevel);
		Assert.Equal("AdMob", Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void OnFireTvTheGatePastLevel1_3StaysClosedUnpaidAndGoesToTheMap()
	{
		// This device model makes the score screen use the console navigation panel, driven by the
		// Jump button instead of taps.
		SystemInfo.deviceModel = "Amazon AFTB";
		Globals.WorldMap = 1;
		Make("Unibill").AddComponent<UnibillController>();
		LevelLoadDoor.NextLevel = "Level1-4";
		Finished("Level1-3", 1, 2, 1, 2, 1, 3);
		BuildScoreScreen();
		Tally();
		Assert.Equal("Navigation Buttons Panel Console", Finish.PanelManager.CurrentPanel.name);
		Press("Jump");
		Assert.Equal("UnlockFullGame Panel", Finish.PanelManager.CurrentPanel.name);
		Press("Jump");
		// The second Jump requests purchase 5 through the Unibill controller, which grants nothing
		// here, so UnlockFullGame stays 0 and the game goes to the map through "LevelSplash".
		Assert.Equal(new[] { 5 }, UnibillController.PurchaseRequests);
		Assert.Equal(0, PlayerPrefs.GetInt("UnlockFullGame"));
		Assert.Equal("LevelSelect_W1", Globals.GetString("QueuedScene", ""));
		Assert.Equal("LevelSplash", Application.loadedLevelName);
		NoErrors();
	}
}

/// <summary>
/// Checks where the ad scenes send the game after the score screen, online and offline.
/// </summary>
public class AdSceneTests : LevelEndScene
{
	// The "AdMob" scene: its controller with the error overlay and the debug text.
	static AdMobSceneController AdMobScene()
	{
		AdMobSceneController ad = Make("AdMob").AddComponent<AdMobSceneController>();
		ad.NetworkErrorContainer = Make("NetworkError");
		// The network error overlay starts hidden; the tests check whether it is shown.
		ad.NetworkErrorContainer.SetActive(false);
		ad.Text_NetworkErrorMsg = Make("ErrorText", ad.NetworkErrorContainer).AddComponent<SpriteText>();
		ad.Text_Debug = Make("DebugText").AddComponent<SpriteText>();
		return ad;
	}

	[Fact]
	public void OnlineNextAfterALevelShowsTheAdAndGoesOnToTheQueuedLevelsShop()
	{
		Finished("Level1-1", 1, 2, 0, 2, 1, 3);
		LevelLoadDoor.NextLevel = "Level1-2";
		BuildScoreScreen();
		Tally();
		List<string> loads = new List<string>();
		// Records each scene load in order and builds the AdMob scene when it is loaded, so the ad
		// scene actually runs.
		Engine.SceneBuilder = level => { loads.Add(level); if(level == "AdMob") AdMobScene(); };
		Tap(NextButton);
		// When a level is queued, the ad scene goes on to "SKATE SHOP" rather than to the level
		// itself.
		Assert.Equal(new[] { "AdMob", "SKATE SHOP" }, loads);
		NoErrors();
	}

	[Fact]
	public void TheAdMobSceneWithoutAConnectionGoesOnToTheQueuedHub()
	{
		// With no connection the ad scene goes straight to the queued scene within three steps.
		Application.internetReachability = NetworkReachability.NotReachable;
		AdMobController.PrepareNewAd();
		Globals.SetString("QueuedScene", "LevelSelect_W2");
		Application.SetStartLevel("AdMob");
		AdMobScene();
		Engine.Run(3);
		Assert.Equal("LevelSelect_W2", Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void TheUnityAdsSceneGoesOnToTheShopForAQueuedLevel()
	{
		Globals.SetString("QueuedScene", "Level1-2");
		Application.SetStartLevel("AdMob");
		UnityAdsSceneController ad = Make("UnityAds").AddComponent<UnityAdsSceneController>();
		ad.NetworkErrorContainer = Make("NetworkError");
		ad.NetworkErrorContainer.SetActive(false);
		ad.Text_NetworkErrorMsg = Make("ErrorText", ad.NetworkErrorContainer).AddComponent<SpriteText>();
		Engine.RunSeconds(1.5f);
		Assert.Equal("SKATE SHOP", Application.loadedLevelName);
		// The shop is reached without the network error overlay being shown.
		Assert.False(ad.NetworkErrorContainer.activeSelf);
		NoErrors();
	}
}
