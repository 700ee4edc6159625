// Job 13: the bonus games (invaders, ring toss, gun range) and their score screen.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// A bonus game is a level holding the player (LevelTest); these build its own objects and the score screen.
public abstract class BonusLevel : LevelTest
{
	protected readonly List<string> Loads = new List<string>();

	/// <summary>
	/// Each scene name passed to Engine.SceneBuilder is appended to Loads in order, so the tests
	/// read which level a timer or game asked to load from this list.
	/// </summary>
	protected BonusLevel() { Engine.SceneBuilder = name => Loads.Add(name); }

	// A prefab the game's assets would hold (out of the scene).
	protected static GameObject Prefab(string name, System.Action<GameObject> build = null)
	{
		GameObject go = Make(name);
		// build runs before Resources.Place, so any components it adds (a collider, a rigidbody)
		// are already on the object registered under "Bonus/" plus the name.
		if(build != null) build(go);
		Resources.Place("Bonus/" + name, go);
		return go;
	}

	/// <summary>
	/// Names must match exactly, so instantiated copies have to be looked up with their "(Clone)"
	/// suffix, as the tests below do.
	/// </summary>
	protected static GameObject[] Live(string name) { return Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Where(t => t.name == name).Select(t => t.gameObject).ToArray(); }

	protected static SpriteText Text(string name) { return Make(name).AddComponent<SpriteText>(); }

	// The stage's countdown (Timer) loading levelToLoad when it runs out.
	protected static Timer Countdown(float seconds, string levelToLoad)
	{
		Timer timer = Make("Timer").AddComponent<Timer>();
		timer.Display = timer.gameObject.AddComponent<SpriteText>();
		timer.countDownSeconds = seconds;
		timer.LevelToLoad = levelToLoad;
		return timer;
	}

	/// <summary>
	/// Action is pressed for exactly one engine run and then released for another, so a fire reads
	/// as a single press followed by a release.
	/// </summary>
	protected void Fire() { Action.Pressed = true; Engine.Run(1); Action.Pressed = false; Engine.Run(1); }

	// A shot from elsewhere: a small body flying at velocity.
	protected static GameObject Shot(Vector3 at, Vector3 velocity)
	{
		GameObject go = Box("Shot", at, new Vector3(0.5f, 0.5f, 0.5f));
		Rigidbody rb = go.AddComponent<Rigidbody>();
		// Without gravity the shot keeps the given velocity in a straight line; with Vector3.zero
		// it stays where it was placed, overlapping whatever is there.
		rb.useGravity = false;
		rb.velocity = velocity;
		return go;
	}
}

public class InvadersTests : BonusLevel
{
	/// <summary>
	/// The SpaceInvaders made by Stage; its Display holds the score text the tests read.
	/// </summary>
	SpaceInvaders Game;

	// The stage: a fixed screen (lock screen) whose SpaceInvaders loads the score screen and whose countdown reloads it.
	void Stage(float countdown = 60f)
	{
		BuildLevel("Level0-1");
		LevelManager.Invaders = true;
		LevelManager.isLockScreen = true;
		Game = Make("SpaceInvaders").AddComponent<SpaceInvaders>();
		Game.Display = Game.gameObject.AddComponent<SpriteText>();
		Game.LevelToLoad = "LevelEndPark";
		Countdown(countdown, "Level0-1");
	}

	EnemyAI_Invader Invader(Vector3 at, float speed = 5f)
	{
		// Each invader is a 2-unit box; the default speed of 5 is the one the per-frame distances
		// in the kill test are based on.
		EnemyAI_Invader inv = Box("Invader", at, new Vector3(2f, 2f, 2f)).AddComponent<EnemyAI_Invader>();
		inv.Speed = speed;
		inv.DeathFX = Prefab("InvaderDeath").transform;
		// The bomb prefab gets a collider and a rigidbody before it is registered, so dropped
		// copies are physical objects.
		inv.Projectile = Prefab("Bomb", b => { b.AddComponent<BoxCollider>(); b.AddComponent<Rigidbody>(); }).transform;
		return inv;
	}

	[Fact]
	public void TheLastInvaderShotEndsTheStageAndLoadsItsNextScene()
	{
		Projectile("Objects/PlayerProjectile 0");
		PlayerPrefs.SetInt("GunAmmo", 5);
		Stage();
		// Thirty invaders share one position; the asserts then expect the score to read "30" and a
		// single Fire to bring SpaceInvaders.Score to 0 and load LevelEndPark.
		for(int i = 0; i < 30; i++) Invader(new Vector3(-20f, 2f, 0f));
		Settle();
		Assert.Equal("30", Game.Display.Text);
		Fire();
		// The return value is ignored here; the Assert on Loads checks that the load happened
		// within the 100-frame limit.
		Engine.RunUntil(() => Loads.Count > 0, 100);
		Assert.Equal(new[] { "LevelEndPark" }, Loads);
		Assert.Equal(0, SpaceInvaders.Score);
		Assert.Equal(Timer.timeLeft, PlayerPrefs.GetFloat("Level0-1Time"), 0.05f);
		Assert.Equal("58", PlayerPrefs.GetString("displayTimeSec"));
		// levelTime is the time left in hundredths: with about 58 s left it is near 5800, within
		// 2.
		Assert.Equal(Timer.timeLeft * 100f, PlayerPrefs.GetFloat("levelTime"), 2f);
		NoErrors();
	}

	// Invaders move along their own right; each reaching a border reappears at the other and moves on.
	[Fact]
	public void AnInvaderWrapsAtEachBorder()
	{
		Stage();
		Transform toLeft = Invader(new Vector3(0f, 20f, 0f), 500f).transform, toRight = Invader(new Vector3(0f, 30f, 0f), -500f).transform;
		Engine.Run(1);
		// The asserts make right smaller than left, so the invader moving toward larger x wraps to
		// right, which is negative, and x < 0 detects the wrap.
		float left = LevelManager.LeftBorder + 10f, right = LevelManager.RightBorder - 10f;
		Assert.True(right < left);
		Engine.RunUntil(() => toLeft.position.x < 0f, 20);
		Assert.Equal(right, toLeft.position.x);
		Engine.RunUntil(() => toRight.position.x > 0f, 20);
		Assert.Equal(left, toRight.position.x);
		Engine.Run(1);
		// One frame after a wrap each invader has moved 10 units on: 500 × 0.02 s, the step these
		// figures fit.
		Assert.Equal(right + 10f, toLeft.position.x, 0.01f);
		Assert.Equal(left - 10f, toRight.position.x, 0.01f);
	}

	[Fact]
	public void EachKillSpeedsUpTheRestAndAShooterDropsBombsThatSpareIt()
	{
		Stage();
		EnemyAI_Invader hit = Invader(new Vector3(0f, 20f, 0f)), other = Invader(new Vector3(0f, 30f, 0f));
		other.Shooter = true;
		Engine.Run(2);
		float before = other.transform.position.x;
		Engine.Run(1);
		// The figures fit speed × SpaceInvaders.Speed × 0.02 s per frame: 5 × 1 × 0.02 = 0.1
		// before the kill, 5 × 2.5 × 0.02 = 0.25 after it.
		Assert.Equal(0.1f, other.transform.position.x - before, 0.001f);
		// The shot starts 4 units below the invader at y 20 and rises 2 units a frame at 100
		// units/s, so the two runs below reach it.
		Shot(new Vector3(0f, 16f, 0f), new Vector3(0f, 100f, 0f));
		Engine.Run(2);
		Assert.True(hit == null);
		Assert.Single(Live("InvaderDeath(Clone)"));
		// With only two invaders in the stage the score still goes from 30 to 29, so it does not
		// count the invaders present.
		Assert.Equal(29, SpaceInvaders.Score);
		Assert.Equal(2.5f, SpaceInvaders.Speed);
		before = other.transform.position.x;
		Engine.Run(1);
		Assert.Equal(0.25f, other.transform.position.x - before, 0.001f);
		Engine.RunSeconds(5f);
		// Five seconds gives the shooter time to drop bombs; the next assert requires that none of
		// them destroyed it.
		Assert.NotEmpty(Live("Bomb(Clone)"));
		Assert.True(other != null);
		NoErrors();
	}

	[Fact]
	public void ACountdownThatRunsOutReloadsTheStage()
	{
		Stage(2f);
		Timer timer = Object.FindObjectOfType(typeof(Timer)) as Timer;
		Engine.Run(76);
		// 76 frames at 0.02 s are 1.52 s of the 2-second countdown, leaving about 0.48 s, shown as
		// "00.5"; 0.6 s more runs it out, and the stage itself (Level0-1) is asked to load.
		Assert.Equal("00.5", timer.Display.Text);
		Assert.Empty(Loads);
		Engine.RunSeconds(0.6f);
		Assert.Equal(new[] { "Level0-1" }, Loads);
		NoErrors();
	}

	// Started mid-second, as after any level load, a countdown runs its whole length and shows its minutes.
	[Fact]
	public void ACountdownStartedMidSecondRunsItsWholeLengthAndShowsItsMinutes()
	{
		Engine.RunSeconds(0.5f);
		Timer timer = Countdown(75f, "Level0-1");
		Engine.Run(1);
		// 75 s shows with minutes as "1:15.0"; after that frame and 74.7 s more about 0.28 s is
		// left, shown as "00.3", and 0.4 s more ends it.
		Assert.Equal("1:15.0", timer.Display.Text);
		Engine.RunSeconds(74.7f);
		Assert.Equal("00.3", timer.Display.Text);
		Assert.Empty(Loads);
		Engine.RunSeconds(0.4f);
		Assert.Equal(new[] { "Level0-1" }, Loads);
		NoErrors();
	}
}

public class GunRangeTests : BonusLevel
{
	/// <summary>
	/// The GunRangeController made by Stage; its Display holds the hit count.
	/// </summary>
	GunRangeController Range;

	// The range: its controller forcing gun 4 and a countdown that ends it on the score screen.
	void Stage(float countdown = 60f)
	{
		BuildLevel("Level0-3");
		LevelManager.GunRange = true;
		Range = Make("GunRange").AddComponent<GunRangeController>();
		Range.Display = Range.gameObject.AddComponent<SpriteText>();
		Countdown(countdown, "LevelEndPark");
	}

	EnemyAI_Range Target(Vector3 at)
	{
		GameObject go = Box("Target", at, new Vector3(2f, 2f, 2f), true);
		go.AddComponent<AudioSource>();
		EnemyAI_Range target = go.AddComponent<EnemyAI_Range>();
		target.RevealFX = Prefab("Reveal").transform;
		target.DeathFX = Prefab("TargetDeath").transform;
		// One debris prefab with a collider and a rigidbody; the hit test checks that its spawned
		// copy is given a velocity.
		target.DeathObject = new[] { Prefab("Debris", d => { d.AddComponent<BoxCollider>(); d.AddComponent<Rigidbody>(); }).transform };
		return target;
	}

	[Fact]
	public void ATargetRisesHidesAndScoresWhenHit()
	{
		Stage();
		Transform target = Target(new Vector3(-10f, 5f, 0f)).transform;
		// After 1.1 s the target is still at its start height of 5 with one reveal effect spawned;
		// 3 s later it is hidden 100 units lower at -95.
		Engine.RunSeconds(1.1f);
		Assert.Equal(5f, target.position.y);
		Assert.Single(Live("Reveal(Clone)"));
		Engine.RunSeconds(3f);
		Assert.Equal(-95f, target.position.y);
		// RunUntil returns whether the condition held within its 200-frame limit; the still shot
		// is placed only once the target is back up at 5.
		Assert.True(Engine.RunUntil(() => target.position.y == 5f, 200));
		Shot(target.position, Vector3.zero);
		Engine.Run(2);
		Assert.Equal(1, GunRangeController.Points);
		Assert.Equal("1", Range.Display.Text);
		Assert.Equal(-95f, target.position.y);
		Assert.Single(Live("TargetDeath(Clone)"));
		Assert.True(Live("Debris(Clone)").Single().rigidbody.velocity.magnitude > 0f);
		NoErrors();
	}

	[Fact]
	public void TheRangeHandsGunFourAndItsCountdownRestoresTheDefaultGun()
	{
		// CurrentGun is 1 before the stage; the range must switch both the preference and
		// PlayerControl to 4, and the end of the countdown (2.1 s > 2 s) must put the preference
		// back to 1.
		PlayerPrefs.SetInt("CurrentGun", 1);
		Stage(2f);
		Engine.Run(2);
		Assert.Equal(4, PlayerPrefs.GetInt("CurrentGun"));
		Assert.Equal(4, PlayerControl.CurrentGun);
		Engine.RunSeconds(2.1f);
		Assert.Equal(new[] { "LevelEndPark" }, Loads);
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentGun"));
		NoErrors();
	}
}

public class GunRangeTimerTests : BonusLevel
{
	/// <summary>
	/// Each clock gets a Renderer, since the emergency test reads renderer.enabled; with children
	/// set, minutes, seconds and tenths go to three separate texts instead of one.
	/// </summary>
	static Timer1 Clock(TimerType type, DisplayType display, float length, bool children = false)
	{
		GameObject go = Make("Timer1");
		go.AddComponent<Renderer>();
		Timer1 t = go.AddComponent<Timer1>();
		t.type = type;
		t.display = display;
		t.TimerLengthInSeconds = length;
		t.StartOnLevelLoad = true;
		t.TextDisplay = go.AddComponent<SpriteText>();
		t.DisplayOnChildren = children;
		if(children) { t.TextDisplayMin = Text("Min"); t.TextDisplaySec = Text("Sec"); t.TextDisplayTenths = Text("Tenths"); }
		return t;
	}

	[Fact]
	public void Timer1ShowsItsFormats()
	{
		Timer1 waiting = Clock(TimerType.CountDown, DisplayType.MinutesWithSeconds, 65f);
		waiting.StartOnLevelLoad = false;
		Timer1 tenths = Clock(TimerType.CountUp, DisplayType.Tenths, 30f), hundreths = Clock(TimerType.CountUp, DisplayType.Hundreths, 0f);
		Timer1 children = Clock(TimerType.CountDown, DisplayType.MinutesWithTenths, 65f, true);
		Engine.Run(1);
		// The unstarted 65-second countdown reads "01.05"; 1.5 s after BeginTimer, 63.5 s are left
		// and it reads "1.04".
		Assert.Equal("01.05", waiting.TextDisplay.Text);
		waiting.SendMessage("BeginTimer");
		Engine.Run(75);
		Assert.Equal("1.04", waiting.TextDisplay.Text);
		// 76 frames are 1.52 s: count-up timers show it as "01.5" and "01.52" whatever their
		// length, and 65 − 1.52 = 63.48 s splits into "1", "03" and "4".
		Assert.Equal("01.5", tenths.TextDisplay.Text);
		Assert.Equal("01.52", hundreths.TextDisplay.Text);
		Assert.Equal(new[] { "1", "03", "4" }, new[] { children.TextDisplayMin.Text, children.TextDisplaySec.Text, children.TextDisplayTenths.Text });
		NoErrors();
	}

	// Started by a message mid-second, a timer counts from that moment.
	[Fact]
	public void ATimerStartedMidSecondCountsFromThatMoment()
	{
		Timer1 down = Clock(TimerType.CountDown, DisplayType.Tenths, 90f), up = Clock(TimerType.CountUp, DisplayType.Tenths, 0f);
		down.StartOnLevelLoad = up.StartOnLevelLoad = false;
		Engine.RunSeconds(0.5f);
		down.SendMessage("BeginTimer");
		up.SendMessage("StartCountUp");
		Engine.RunSeconds(1f);
		// Counting from the messages sent at 0.5 s, one second later the countdown shows 90 − 1 =
		// 89.0 and the count-up 01.0, not 88.5 and 01.5.
		Assert.Equal("89.0", down.TextDisplay.Text);
		Assert.Equal("01.0", up.TextDisplay.Text);
		NoErrors();
	}

	// In a level the timer calls LevelController.TimerUp on RunTimeScripts, which blows up the player.
	[Fact]
	public void AnEmergencyTimerShowsNearTheEndAndTheEndCallsItsMethod()
	{
		BuildLevel("Level0-3");
		Timer1 t = Clock(TimerType.CountDown, DisplayType.Seconds, 3f);
		t.EmergencyTimer = true;
		t.emergencyTime = 2;
		t.ScriptWithMethodToInvoke = LevelController.gameObject;
		t.MethodToInvoke = "TimerUp";
		// The figures fit a count that starts after this 0.5 s Delay: at 0.5 s it shows 03 and is
		// hidden, at 1.5 s 2 s are left (emergencyTime) and it shows, at 3.1 s it reads 00, and by
		// 3.6 s it has ended and called TimerUp.
		t.Delay = 0.5f;
		Engine.RunSeconds(0.5f);
		Assert.False(t.renderer.enabled);
		Assert.Equal("03", t.TextDisplay.Text);
		Engine.RunSeconds(1f);
		Assert.True(t.renderer.enabled);
		Engine.RunSeconds(1.6f);
		Assert.Equal("00", t.TextDisplay.Text);
		Assert.False(PlayerControl.PlayerDead);
		Engine.RunSeconds(0.5f);
		Assert.True(PlayerControl.PlayerDead);
		Engine.RunSeconds(2f);
		// Two seconds after the player blows up, LevelEnd is loaded and TotalAttempts has been
		// counted once.
		Assert.Equal(new[] { "LevelEnd" }, Loads);
		Assert.Equal(1, PlayerPrefs.GetInt("TotalAttempts"));
		NoErrors();
	}
}

public class RingTossTests : BonusLevel
{
	RingToss Ring(Vector3 at)
	{
		GameObject go = Box("Ring", at, new Vector3(3f, 3f, 1f), true);
		go.AddComponent<Rigidbody>();
		go.AddComponent<AudioSource>();
		RingToss ring = go.AddComponent<RingToss>();
		ring.HitFX = Prefab("RingHit").transform;
		return ring;
	}

	[Fact]
	public void AShotThroughARingScoresAndAFallenRingIsTossedBack()
	{
		BuildLevel("Level0-2");
		RingTossController controller = Make("RingToss").AddComponent<RingTossController>();
		controller.Display = controller.gameObject.AddComponent<SpriteText>();
		// The second ring starts at y -99.99; within three frames it must be thrown back up faster
		// than 250 units/s.
		RingToss ring = Ring(new Vector3(-10f, 5f, 0f)), fallen = Ring(new Vector3(-30f, -99.99f, 0f));
		ring.Points = 2;
		// A still shot inside the ring is destroyed while the ring stays, scoring the ring's
		// Points of 2.
		GameObject shot = Shot(ring.transform.position, Vector3.zero);
		Engine.Run(3);
		Assert.True(shot == null);
		Assert.True(ring != null);
		Assert.Equal(2, RingTossController.Points);
		Assert.Equal("2", controller.Display.Text);
		Assert.Single(Live("RingHit(Clone)"));
		Assert.True(fallen.rigidbody.velocity.y > 250f);
		NoErrors();
	}
}

public class ParkScoreTests : EngineTest
{
	/// <summary>
	/// Inside this class Screen names this field, so the members read through it are those of
	/// LevelEnd_ScorePark, not UnityEngine.Screen.
	/// </summary>
	LevelEnd_ScorePark Screen;
	LevelFinishController Gui;

	static Transform Label(string name) { return Make(name).AddComponent<SpriteText>().transform; }
	static string Shown(Transform label) { return label.GetComponent<SpriteText>().Text; }
	/// <summary>
	/// Art objects carry a Renderer, since the tests read its enabled flag and shared material.
	/// </summary>
	static GameObject Art(string name) { GameObject go = Make(name); go.AddComponent<Renderer>(); return go; }

	// The score screen as the scene holds it: the tally labels, the medal coin, the face, the gold bonus
	// and the LevelFinishController the screen hands over to. The bonus game left its statics behind.
	void Open(string level, bool invaders = false, bool rings = false, bool range = false)
	{
		// The level name drives the preference keys the asserts read, such as "Level0-1Points" and
		// "Level0-1".
		LevelManager.CurrentPrefsLevel = LevelLoadDoor.currentLevel = level;
		Gui = Make("GUIController").AddComponent<LevelFinishController>();
		Gui.PanelManager = Make("Panels", Gui.gameObject).AddComponent<UIPanelManager>();
		Make("Navigation Buttons Panel", Gui.PanelManager.gameObject).AddComponent<UIPanelBase>();
		Gui.EveryplayShareButton = Make("Share");
		Gui.Text_Debug = Make("Debug").AddComponent<SpriteText>();
		GameObject go = Make("Score");
		go.AddComponent<AudioSource>();
		LevelEnd_ScorePark s = Screen = go.AddComponent<LevelEnd_ScorePark>();
		s.GUIController = Gui.gameObject;
		s.Invaders = invaders; s.Rings = rings; s.Range = range;
		s.guiPoints = Label("Points"); s.guiTimeMin = Label("TimeMin"); s.guiTimeSec = Label("TimeSec");
		s.guiLevelPoints = Label("LevelPoints"); s.guiTotalPoints = Label("TotalPoints");
		s.guiTimeMinBest = Label("TimeMinBest"); s.guiTimeSecBest = Label("TimeSecBest"); s.guiLevelPointsBest = Label("LevelPointsBest");
		s.CoinObject = Art("Coin");
		s.BronzeMaterial = new Material(); s.SilverMaterial = new Material(); s.GoldMaterial = new Material();
		s.RobotoHeadObject = Art("Head"); s.RobotoEyeObject = Art("Eyes");
		s.FaceTextures = new Texture[] { new Texture2D(4, 4), new Texture2D(4, 4), new Texture2D(4, 4) };
		s.EyeTextures = new Texture[] { new Texture2D(4, 4), new Texture2D(4, 4) };
		s.RewardSound = new AudioClip();
		s.GoldNumber = Art("GoldNumber");
		s.GoldNumber.AddComponent<Animation>(); s.GoldNumber.AddComponent<AudioSource>();
		s.GoldTextNumber = Make("GoldText").AddComponent<SpriteText>();
		s.GoldX = Art("GoldX"); s.GoldCoin = Art("GoldCoin");
		// Waits up to 2000 frames for the score screen to hand over to the panel manager; every
		// assert in the tests runs after that point.
		Assert.True(Engine.RunUntil(() => Gui.PanelManager.CurrentPanel != null, 2000));
	}

	[Fact]
	public void InvadersScoreTheTimeLeftGiveFiftyCoinsAndTheGoldMedal()
	{
		// What the stage stored with 50.5 seconds left (levelTime in hundredths), after a best of 55.
		PlayerPrefs.SetFloat("levelTime", 5050f);
		PlayerPrefs.SetString("displayTimeMin", "0"); PlayerPrefs.SetString("displayTimeSec", "50");
		PlayerPrefs.SetString("displayTimeMinBest", "0"); PlayerPrefs.SetString("displayTimeSecBest", "55");
		PlayerPrefs.SetInt("PlayerPoints", 1000);
		PlayerPrefs.SetInt("PlayerCoins", 10);
		Open("Level0-1", invaders: true);
		Assert.Equal(new[] { "0", "50", "0", "55" }, new[] { Shown(Screen.guiTimeMin), Shown(Screen.guiTimeSec), Shown(Screen.guiTimeMinBest), Shown(Screen.guiTimeSecBest) });
		// The figures fit 5050 × 30 = 151500 level points; added to the stored 1000 they give the
		// 152500 total, and the coins go from 10 to 60 with "50" shown.
		Assert.Equal("151500", Shown(Screen.guiLevelPoints));
		Assert.Equal("152500", Shown(Screen.guiTotalPoints));
		Assert.Equal(152500, PlayerPrefs.GetInt("PlayerPoints"));
		Assert.Equal(151500, PlayerPrefs.GetInt("Level0-1Points"));
		Assert.Equal(60, PlayerPrefs.GetInt("PlayerCoins"));
		Assert.Equal("50", Screen.GoldTextNumber.Text);
		Assert.True(Screen.GoldCoin.renderer.enabled);
		Assert.Same(Screen.GoldMaterial, Screen.CoinObject.renderer.sharedMaterial);
		Assert.Equal(4, PlayerPrefs.GetInt("Level0-1"));
		Assert.Same(Screen.FaceTextures[2], Screen.RobotoHeadObject.renderer.sharedMaterial.mainTexture);
		Assert.Equal("Navigation Buttons Panel", Gui.PanelManager.CurrentPanel.name);
		NoErrors();
	}

	[Fact]
	public void RingsScoreTheCountKeepTheBestCountAndGiveNoCoinsBelowTwenty()
	{
		RingTossController.Points = 12;
		PlayerPrefs.SetInt("RingsHit", 25);
		PlayerPrefs.SetInt("Level0-2", 3);
		PlayerPrefs.SetInt("PlayerCoins", 10);
		Open("Level0-2", rings: true);
		Assert.Equal(new[] { "12", "25" }, new[] { Shown(Screen.guiTimeSec), Shown(Screen.guiTimeSecBest) });
		Assert.Equal(25, PlayerPrefs.GetInt("RingsHit"));
		// The figures fit 12 rings × 1000 = 12000 points; the stored best of 25 stays and Level0-2
		// keeps its earlier 3.
		Assert.Equal("12000", Shown(Screen.guiLevelPoints));
		Assert.Equal(10, PlayerPrefs.GetInt("PlayerCoins"));
		Assert.False(Screen.GoldCoin.renderer.enabled);
		Assert.Same(Screen.BronzeMaterial, Screen.CoinObject.renderer.sharedMaterial);
		Assert.Equal(3, PlayerPrefs.GetInt("Level0-2"));
		NoErrors();
	}

	[Fact]
	public void RangeHitsScoreTheCountSaveTheFirstBestAndGiveCoinsAndSilverFromTwentyThousand()
	{
		GunRangeController.Points = 30;
		Open("Level0-3", range: true);
		Assert.Equal(new[] { "30", "30" }, new[] { Shown(Screen.guiTimeSec), Shown(Screen.guiTimeSecBest) });
		Assert.Equal(30, PlayerPrefs.GetInt("RangeHit"));
		// The figures fit 30 hits × 750 = 22500 points, at or above 20000, which the test name
		// ties to coins and the silver medal; 30 is also saved as the first best.
		Assert.Equal("22500", Shown(Screen.guiLevelPoints));
		Assert.Equal(25, PlayerPrefs.GetInt("PlayerCoins"));
		Assert.Same(Screen.SilverMaterial, Screen.CoinObject.renderer.sharedMaterial);
		Assert.Equal(3, PlayerPrefs.GetInt("Level0-3"));
		Assert.Equal(1, PlayerPrefs.GetInt("LeaderboardPosted"));
		NoErrors();
	}
}
