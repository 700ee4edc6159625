// Jobs 14, 16 and 17: tutorial pop-ups, the immediate-mode menus and gamepad navigation.
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests : LevelTest
{
	// The level's tutorial panel: the pop-up screen with its texts and picture, and its resume button.
	TutorialPopUpScreen TutorialPanel()
	{
		// The panel is parented to the level's PanelManager and named "Tutorial Panel", the name
		// the test expects as CurrentPanel while the pop-up shows.
		GameObject panel = Make("Tutorial Panel", LevelController.PanelManager.gameObject);
		panel.AddComponent<UIPanelBase>();
		TutorialPopUpScreen screen = Make("TutorialScreen", panel).AddComponent<TutorialPopUpScreen>();
		screen.gameObject.AddComponent<Renderer>();
		screen.TitleText = Make("Title", panel).AddComponent<SpriteText>();
		screen.DescriptionText1 = Make("Description1", panel).AddComponent<SpriteText>();
		screen.DescriptionText2 = Make("Description2", panel).AddComponent<SpriteText>();
		// The resume button calls LevelController's Resume by name when tapped.
		UIButton resume = LevelController.Button_Resume_FromTutorial = Make("Button_Resume", panel).AddComponent<UIButton>();
		resume.scriptWithMethodToInvoke = LevelController;
		resume.methodToInvoke = "Resume";
		// The screen is stored on LevelController before it is returned, so the trigger's pop-up
		// uses this screen.
		return LevelController.TutorialScreen = screen;
	}

	void MovePlayerTo(float x)
	{
		Player.transform.position = new Vector3(x, Player.transform.position.y, 0f);
		// One Step lets the trigger react to the new position before the next assertion.
		Engine.Step();
	}

	[Fact]
	public void EnteringATutorialTriggerTheFirstTimeShowsItsPopUpAndMarksItSeen()
	{
		// A value of 1 lets the pop-up show; the test expects it to drop to 0 once shown, and a
		// second entry then shows nothing.
		PlayerPrefs.SetInt("Tutorial1", 1);
		BuildLevel();
		TutorialPopUpScreen screen = TutorialPanel();
		TutorialPopUp tutorial = Trigger<TutorialPopUp>("Tutorial1", new Vector3(-20f, 2f, 0f), new Vector3(2f, 10f, 10f));
		tutorial.TutorialNumber = 1;
		tutorial.TutorialMaterial = new Material();
		Settle();
		Assert.Equal("Main Panel", LevelController.PanelManager.CurrentPanel.name);

		MovePlayerTo(-20f);
		Assert.Equal("Tutorial Panel", LevelController.PanelManager.CurrentPanel.name);
		Assert.Equal("How to Play", screen.TitleText.Text);
		Assert.Equal("Use the thumbstick to move.", screen.DescriptionText1.Text);
		Assert.Same(tutorial.TutorialMaterial, screen.renderer.sharedMaterial);
		// While the pop-up is open the game is paused with timeScale 0; resuming brings it back to
		// 1.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0, PlayerPrefs.GetInt("Tutorial1"));

		POINTER_INFO tap = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP };
		LevelController.Button_Resume_FromTutorial.OnInput(ref tap);
		// Leaving the trigger at x 0 and re-entering at -20 checks that a seen tutorial does not
		// open again.
		MovePlayerTo(0f);
		MovePlayerTo(-20f);
		Assert.Equal("Main Panel", LevelController.PanelManager.CurrentPanel.name);
		Assert.Equal(1f, Time.timeScale);
		NoErrors();
	}
}

public class ImmediateMenuTests : EngineTest
{
	// The 3-D menu's GUI camera looks down -z (turned 180° about y), so a button's world max x is its
	// left edge on screen, as ImageButton builds its rect. It is also the main camera with the music.
	static void MenuCamera()
	{
		GameObject cam = Make("GUICamera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		// Placed at z 10 and turned 180°, the camera faces the buttons built at the origin.
		cam.transform.position = new Vector3(0f, 0f, 10f);
		cam.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
	}

	static ImageButton Button(string name)
	{
		GameObject go = Make(name);
		go.AddComponent<Renderer>();
		go.AddComponent<AudioSource>();
		// Scale x 2 gives the button a width on screen that a tap can hit.
		go.transform.localScale = new Vector3(2f, 1f, 1f);
		ImageButton button = go.AddComponent<ImageButton>();
		// Camera.main resolves to the GUICamera tagged MainCamera, so MenuCamera must run before
		// any Button call.
		button.GUIcamera = Camera.main;
		return button;
	}

	// A tap in the middle of the button drawn by the latest OnGUI pass, seen by the next pass.
	static void Tap(string kind)
	{
		// First throws when nothing of that kind was drawn, which fails the test at the tap.
		Rect r = GUI.Drawn.First(i => i.kind == kind).rect;
		// The tap lands at the rect's centre, for example x 100 + 200 / 2 = 200.
		GUI.Click(r.x + r.width / 2f, r.y + r.height / 2f);
		Engine.Step();
	}

	[Fact]
	public void ClickingNewGameWritesTheNewGamePrefsAndLoadsItsLevel()
	{
		// Starting with 500 coins shows that a new game resets them to 0.
		PlayerPrefs.SetInt("PlayerCoins", 500);
		GameObject curtain = Make("Curtain");
		curtain.AddComponent<Renderer>();
		curtain.AddComponent<Animation>();
		curtain.AddComponent<AnimationEvents>();
		NewGameButton button = Make("Button_NewGame").AddComponent<NewGameButton>();
		button.percentageX = 40;
		button.percentageY = 60;
		button.size = new Vector2(200f, 100f);
		button.buttonName = "NEW GAME";
		button.levelToLoad = "LevelSelect_W";
		button.ID = 1;
		// For two frames nothing is drawn, because the button waits for the curtain's event.
		Engine.Run(2);
		Assert.Empty(GUI.Drawn);

		// Sending guiOnEvent with 1 to the curtain lets the button draw on the next frame.
		curtain.SendMessage("guiOnEvent", 1);
		Engine.Step();
		Tap("Button");
		// The loaded level is levelToLoad with the ID appended: "LevelSelect_W" + 1 =
		// "LevelSelect_W1".
		Assert.Equal("LevelSelect_W1", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("Gun"));
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerCoins"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level1-1"));
		NoErrors();
	}

	[Fact]
	public void AWorldButtonLoadsItsWorldThroughTheSplash()
	{
		// The saved world 2 completes the name: "LevelSelect_W" + 2 = "LevelSelect_W2".
		PlayerPrefs.SetInt("WorldMap", 2);
		MenuCamera();
		ImageButton button = Button("Button_Play");
		button.LevelToLoad = "LevelSelect_W";
		button.UseLoadingScreen = true;
		Engine.Run(2);
		Tap("RepeatButton");
		// 0.3 s covers the delay before the splash level loads; the real target waits in
		// LevelLoadDoor.currentLevel.
		Engine.RunSeconds(0.3f);
		Assert.Equal("LevelSplash", Application.loadedLevelName);
		Assert.Equal("LevelSelect_W2", LevelLoadDoor.currentLevel);
		Assert.Equal("SPACE PORT", LevelLoadDoor.LevelToLoadName);
		NoErrors();
	}

	[Fact]
	public void AMusicButtonStepsTheVolumeUpToItsLimitAndUpdatesTheIndicators()
	{
		// The volume starts at 0.8, and the test expects one press to raise it to exactly 1, the
		// limit.
		PlayerPrefs.SetFloat("MusicVolume", 0.8f);
		MenuCamera();
		GameObject indicators = Make("Indicator_MusicManager");
		indicators.AddComponent<SoundIndicatorManager>();
		GameObject top = Make("Indicator5", indicators);
		top.AddComponent<Renderer>();
		SoundIndicator indicator = top.AddComponent<SoundIndicator>();
		indicator.PrefName = "MusicVolume";
		// An indicator with VolumeAssignment 1 is expected to show its OnTexture once the volume
		// reaches 1.
		indicator.VolumeAssignment = 1f;
		indicator.OnTexture = new Texture2D(1, 1);
		ImageButton button = Button("Button_MusicUp");
		button.IsLevelLoadButton = false;
		button.IsMusicVolumeButton = true;
		Engine.Run(2);
		Tap("RepeatButton");
		Assert.Equal(1f, PlayerPrefs.GetFloat("MusicVolume"));
		Assert.Equal(1f, Camera.main.audio.volume);
		Assert.Same(indicator.OnTexture, top.renderer.material.mainTexture);
		NoErrors();
	}

	/// <summary>
	/// LinkScene builds a link button with an IncentifiedButton paying 100 coins under PrefFile
	/// "twitter"; the same scene is built again after a reload.
	/// </summary>
	static ImageButton LinkScene()
	{
		MenuCamera();
		ImageButton button = Button("Button_Twitter");
		button.IsLevelLoadButton = false;
		button.IsLinkButton = true;
		button.URL = "http://twitter.example/";
		IncentifiedButton reward = button.gameObject.AddComponent<IncentifiedButton>();
		reward.IncentiveAmount = 100;
		reward.PrefFile = "twitter";
		Engine.Run(2);
		return button;
	}

	[Fact]
	public void ALinkButtonPaysItsCoinsOnceOnly()
	{
		PlayerPrefs.SetInt("PlayerCoins", 50);
		ImageButton button = LinkScene();
		Tap("RepeatButton");
		// 1.1 s lets the reward and the button's hiding complete after the URL opens.
		Engine.RunSeconds(1.1f);
		Assert.Equal(new[] { "http://twitter.example/" }, Application.OpenedURLs);
		// 50 starting coins + 100 reward = 150.
		Assert.Equal(150, PlayerPrefs.GetInt("PlayerCoins"));
		Assert.False(button.gameObject.activeSelf);

		// After loading another level and rebuilding the scene, the button starts hidden, draws
		// nothing and pays nothing again.
		Application.LoadLevel("TitleMenu");
		Engine.Step();
		button = LinkScene();
		Assert.False(button.gameObject.activeSelf);
		Assert.Empty(GUI.Drawn);
		Assert.Equal(150, PlayerPrefs.GetInt("PlayerCoins"));
		NoErrors();
	}
}

public class GamepadTests : EngineTest
{
	// The pause panels as the gamepad sample scene holds them; each button invokes the controller.
	static XBoxButtonController Pad(out UIPanelManager panels)
	{
		// Panel_Pause must exist before Button is called, since Button finds it by name.
		panels = Make("PanelManager").AddComponent<UIPanelManager>();
		Make("Panel_Pause", panels.gameObject).AddComponent<UIPanelBase>();
		Make("Panel_Pause2", panels.gameObject).AddComponent<UIPanelBase>();
		XBoxButtonController pad = Make("XBoxButtonController").AddComponent<XBoxButtonController>();
		pad.PanelManager = panels;
		return pad;
	}

	static XBoxManagedButton Button(string name, XBoxButtonController pad, string method, XBoxManagedButton left = null)
	{
		UIButton button = Make(name, GameObject.Find("Panel_Pause")).AddComponent<UIButton>();
		button.scriptWithMethodToInvoke = pad;
		button.methodToInvoke = method;
		XBoxManagedButton managed = button.gameObject.AddComponent<XBoxManagedButton>();
		// Neighbours are linked both ways, so right from left and left from right reach each
		// other.
		if(left != null) { left.ButtonRight = managed; managed.ButtonLeft = left; }
		return managed;
	}

	/// <summary>
	/// The axis is held for one step and released on the next, so each call counts as a single
	/// press.
	/// </summary>
	static void Frame(string axis, float value)
	{
		Input.SetAxis(axis, value);
		Engine.Step();
		Input.SetAxis(axis, 0f);
		Engine.Step();
	}

	/// <summary>
	/// The state is read from the UIButton behind ThisButton, where OVER marks the highlighted
	/// button.
	/// </summary>
	static UIButton.CONTROL_STATE State(XBoxManagedButton b) { return ((UIButton)b.ThisButton).controlState; }

	[Fact]
	public void TheDpadMovesTheHighlightRightAndJumpPressesThatButton()
	{
		UIPanelManager panels;
		XBoxButtonController pad = Pad(out panels);
		XBoxManagedButton resume = Button("Button_Resume", pad, "TestFunction");
		XBoxManagedButton options = Button("Button_Options", pad, "ToPanel2", resume);
		pad.StartButton = resume;
		// After one step the start button is highlighted.
		Engine.Step();
		Assert.Equal(UIButton.CONTROL_STATE.OVER, State(resume));

		Frame("Horizontal", 1f);
		Assert.Equal(UIButton.CONTROL_STATE.NORMAL, State(resume));
		Assert.Equal(UIButton.CONTROL_STATE.OVER, State(options));

		// Jump presses the highlighted options button, whose ToPanel2 switches panels; the absence
		// of a "Function Invoked" log shows resume was not pressed.
		Input.SetButton("Jump", true);
		Engine.Step();
		Input.SetButton("Jump", false);
		Engine.Step();
		Assert.Equal("Panel_Pause2", panels.CurrentPanel.name);
		Assert.DoesNotContain(Debug.Logs, l => l.StartsWith("Function Invoked"));
		NoErrors();
	}

	[Fact]
	public void DisabledAndHiddenNeighboursAreSkipped()
	{
		UIPanelManager panels;
		XBoxButtonController pad = Pad(out panels);
		XBoxManagedButton resume = Button("Button_Resume", pad, "TestFunction");
		XBoxManagedButton locked = Button("Button_Laser", pad, "TestFunction", resume);
		XBoxManagedButton hidden = Button("Button_Shotgun", pad, "TestFunction", locked);
		XBoxManagedButton shop = Button("Button_Shop", pad, "TestFunction", hidden);
		// The laser button is disabled before the first step, and the shotgun button is
		// deactivated after it.
		locked.GetComponent<UIButton>().controlIsEnabled = false;
		pad.StartButton = resume;
		Engine.Step();
		hidden.gameObject.SetActive(false);

		// Moving right skips both the disabled and the hidden button and lands on shop.
		Frame("Horizontal", 1f);
		Assert.Equal(UIButton.CONTROL_STATE.OVER, State(shop));
		// Shop has no vertical neighbours, so a vertical press keeps it highlighted.
		Frame("Vertical", 1f);
		Assert.Equal(UIButton.CONTROL_STATE.OVER, State(shop));
		// Moving left skips the same two buttons back to resume and clears shop's highlight.
		Frame("Horizontal", -1f);
		Assert.Equal(UIButton.CONTROL_STATE.OVER, State(resume));
		Assert.Equal(UIButton.CONTROL_STATE.NORMAL, State(shop));
		NoErrors();
	}

	[Fact]
	public void TheKeypadMovesTheFocusAndJumpEntersTheFocusedNavButton()
	{
		DevicePrefs.XperiaPlayKeypad = true;
		PlayerPrefs.SetInt("WorldMap", 2);
		GameObject cam = Make("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		ButtonController keypad = Make("ButtonController").AddComponent<ButtonController>();
		keypad.gameObject.AddComponent<AudioSource>();
		// Button and ButtonHighlight are parallel arrays: button i shows highlight i.
		keypad.Button = new GameObject[2];
		keypad.ButtonHighlight = new GameObject[2];
		string[] levels = { "SkateShop", "LevelSelect_W" };
		for(int i = 0; i < 2; i++)
		{
			keypad.Button[i] = Make("Button" + i);
			keypad.Button[i].AddComponent<AudioSource>();
			keypad.Button[i].AddComponent<NavButton>().levelToLoad = levels[i];
			keypad.ButtonHighlight[i] = Make("Highlight" + i);
			// All highlights start disabled; after one step the first is shown.
			keypad.ButtonHighlight[i].AddComponent<Renderer>().enabled = false;
		}
		Engine.Step();
		Assert.True(keypad.ButtonHighlight[0].renderer.enabled);

		Frame("Horizontal", 1f);
		Assert.False(keypad.ButtonHighlight[0].renderer.enabled);
		Assert.True(keypad.ButtonHighlight[1].renderer.enabled);
		Input.SetButton("Jump", true);
		Engine.Step();
		Input.SetButton("Jump", false);
		Engine.RunSeconds(0.3f);
		// The focused NavButton loads "LevelSelect_W" with the saved world 2 appended.
		Assert.Equal("LevelSelect_W2", Application.loadedLevelName);
		NoErrors();
	}
}
