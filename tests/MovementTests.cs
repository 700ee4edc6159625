// Job 6: the player moves, jumps and hovers, the camera follows, and the level objects the player rides,
// each placed in a level built by LevelTest as the level holds it.
using UnityEngine;
using Xunit;

public class MovementTests : LevelTest
{
	/// <summary>
	/// X and Y are shorthand for the player's current position.
	/// </summary>
	float X { get { return Player.transform.position.x; } }
	float Y { get { return Player.transform.position.y; } }

	[Fact]
	public void HoldingTheJoystickRightMovesThePlayerTheCameraFollowsAndAJumpLiftsIt()
	{
		BuildLevel();
		Settle();
		float cameraX = Scroll.transform.position.x;
		// Holding the stick at +1 moves the player toward negative x, with direction reading -1,
		// and the camera follows the same way.
		Stick.AxisX = 1f;
		Engine.Run(50);
		Assert.True(X < -20f);
		Assert.True(Scroll.transform.position.x < cameraX - 20f);
		Assert.Equal(-1, PlayerControl.direction);
		Stick.AxisX = 0f;
		Jump.Pressed = true;
		Engine.Run(15);
		Assert.True(Y > 15f);
		Assert.Contains(PlayerControl.JumpSound, Player.audio.PlayedOneShots);
		NoErrors();
	}

	[Fact]
	public void HoverHoldsThePlayerUpForItsTimeThenItFalls()
	{
		BuildLevel();
		Settle();
		Jump.Pressed = true;
		Engine.Run(5);
		Jump.Pressed = false;
		// This waits until the jump's upward speed is spent; pressing jump again in mid-air then
		// starts the hover.
		Engine.RunUntil(() => Player.rigidbody.velocity.y < 0f);
		Jump.Pressed = true;
		Engine.Step();
		float fall = Player.rigidbody.velocity.y;
		Engine.RunSeconds(0.5f);
		// During the hover the vertical speed stays within 0.1 of the speed caught at its start.
		Assert.Equal(fall, Player.rigidbody.velocity.y, 0.1f);
		Assert.True(GameObject.Find("ExhaustHover").renderer.enabled);
		Assert.True(PlayerControl.HoverSound.audio.isPlaying);
		Engine.RunSeconds(0.3f);
		// After a further 0.3 s the hover has ended, and the player falls more than 10 units per
		// second faster.
		Assert.True(Player.rigidbody.velocity.y < fall - 10f);
		NoErrors();
	}

	// The zone that flips gravity does not free switching on its exit; a zone entered while switching is
	// blocked does nothing but free it on its exit, so the third zone flips gravity back.
	[Fact]
	public void AGravityZoneFlipsGravityAndThePlayerUntilAnotherZoneFreesSwitching()
	{
		BuildLevel();
		// A ceiling at y 31 gives the flipped player a surface to land on, which the Y > 25 and
		// onGround condition waits for.
		Box("Ceiling", new Vector3(0f, 31f, 0f), new Vector3(2000f, 2f, 20f));
		GameObject zones = Make("GravityZones");
		ScrollUVs scroller = zones.AddComponent<ScrollUVs>();
		zones.AddComponent<Renderer>();
		foreach(float x in new[] { -20f, -70f, -110f })
		{
			GameObject zone = Box("GravityZone", new Vector3(x, 15f, 0f), new Vector3(4f, 30f, 20f), true, zones);
			// kz is true only for the zone at x -20 (-20 > -40); the zones at -70 and -110 get
			// false.
			zone.AddComponent<GravityReverse>().kz = x > -40f;
			zone.AddComponent<AudioSource>().clip = new AudioClip();
		}
		Settle();
		Stick.AxisX = 1f;
		Engine.RunUntil(() => Y > 25f && PlayerControl.onGround);
		Assert.InRange(X, -60f, -25f);
		// Flipped gravity is +150, pulling up, and GravityDirection reads -1.
		Assert.Equal(150f, Physics.gravity.y);
		Assert.Equal(-1, PlayerControl.GravityDirection);
		// The shared zone texture is mirrored with scale y -1 while gravity is flipped.
		Assert.Equal(-1f, scroller.renderer.material.GetTextureScale("_MainTex").y);
		Assert.False(PlayerControl.CanSwitchGravity);

		// Passing the second zone at -70 leaves gravity flipped and only frees switching.
		Engine.RunUntil(() => X < -75f);
		Assert.Equal(150f, Physics.gravity.y);
		Assert.True(Player.transform.up.y < -0.99f);
		Assert.True(PlayerControl.CanSwitchGravity);
		Engine.RunUntil(() => X < -115f);
		// One second lets the player fall back to the floor after the third zone restores gravity.
		Engine.RunSeconds(1f);
		Assert.Equal(-150f, Physics.gravity.y);
		Assert.Equal(1, PlayerControl.GravityDirection);
		Assert.True(Y < 5f && PlayerControl.onGround);
		NoErrors();
	}

	[Fact]
	public void ThePlayerIsHeldBetweenTheLevelBorders()
	{
		BuildLevel();
		// The borders are set on the scroll camera, but the test checks the player against
		// LevelManager's border values.
		Scroll.RightBorder = -30;
		Scroll.LeftBorder = -15;
		Settle();
		Stick.AxisX = 1f;
		Engine.RunSeconds(4f);
		Assert.InRange(X, LevelManager.RightBorder - 1f, LevelManager.RightBorder);
		// X > -70 shows the border stopped the player before it could travel far.
		Assert.True(X > -70f);
		Stick.AxisX = 0f;
		// The stick is released and then pushed the other way, toward the left border.
		Stick.AxisX = -1f;
		Engine.RunSeconds(4f);
		Assert.InRange(X, LevelManager.LeftBorder, LevelManager.LeftBorder + 1f);
		Assert.True(X < 30f);
		NoErrors();
	}

	[Fact]
	public void ATrampolineBouncesThePlayerAgainstGravity()
	{
		BuildLevel();
		// The pad's top sits at y 1, and the player is dropped onto it from y 10.
		Trampoline pad = Box("Trampoline", new Vector3(0f, 0.5f, 0f), new Vector3(6f, 1f, 6f)).AddComponent<Trampoline>();
		pad.gameObject.AddComponent<AudioSource>().clip = new AudioClip();
		pad.AnimatedObject = Make("TrampolineSpring", pad.gameObject);
		pad.AnimatedObject.AddComponent<Animation>();
		pad.TrampolineAmount = 500;
		Player.transform.position = new Vector3(0f, 10f, 0f);
		// Each wait is capped at 200 steps: first until the bounce makes the player rise, then
		// until it peaks, which must be above 20.
		Engine.RunUntil(() => Player.rigidbody.velocity.y > 0f, 200);
		Engine.RunUntil(() => Player.rigidbody.velocity.y <= 0f, 200);
		Assert.True(Y > 20f);
		Assert.True(pad.AnimatedObject.animation.isPlaying);
		Assert.True(pad.audio.isPlaying);
		NoErrors();
	}

	[Fact]
	public void ASuperJumpRampSpeedsThePlayerThatRidesItsWayAndShieldsIt()
	{
		BuildLevel();
		GameObject ramp = Make("SuperJumpRamp");
		// The ramp collider spans x -50 to 50 with its top at y 2, and the player starts on it at
		// y 4.
		SuperJump jump = Box("RampCollider", new Vector3(0f, 1f, 0f), new Vector3(100f, 2f, 10f), false, ramp).AddComponent<SuperJump>();
		jump.gameObject.AddComponent<AudioSource>();
		jump.SuperJumpModifier = 30;
		Box("RampLights", new Vector3(0f, 4f, 0f), new Vector3(100f, 4f, 10f), true, ramp).AddComponent<SuperJumpLights>().gameObject.AddComponent<Renderer>();
		Player.transform.position = new Vector3(0f, 4f, 0f);
		Settle();
		Assert.True(GameObject.Find("RampShield").renderer.enabled);
		Stick.AxisX = 1f;
		Engine.Step();
		// The ramp sets the modifier to its SuperJumpModifier of 30 after one step.
		Assert.Equal(30, PlayerControl.SuperJumpSpeedModifier);
		Engine.Run(2);
		Assert.True(Player.rigidbody.velocity.x < -MaxOnFloor());

		Stick.AxisX = -1f;
		// Turning back so direction reads 1 and jumping clears the modifier, and landing again
		// does not restore it.
		Engine.RunUntil(() => PlayerControl.direction == 1);
		Jump.Pressed = true;
		Engine.Run(3);
		Assert.Equal(0, PlayerControl.SuperJumpSpeedModifier);
		Jump.Pressed = false;
		Engine.RunUntil(() => PlayerControl.onGround);
		Engine.Run(2);
		Assert.Equal(0, PlayerControl.SuperJumpSpeedModifier);
		NoErrors();
	}

	// The speed the same push gives after three steps on the plain floor.
	float MaxOnFloor()
	{
		// With, for example, mass 1 and fixedDeltaTime 0.02, this gives 35 + 50 × 0.02 = 36.
		return 35f + 50f / Player.rigidbody.mass * Time.fixedDeltaTime;
	}

	[Fact]
	public void AFallingPlatformFallsOnceThePlayerLandsOnIt()
	{
		BuildLevel();
		GameObject platform = Box("FallingPlatform", new Vector3(0f, 20f, 0f), new Vector3(8f, 2f, 8f));
		platform.AddComponent<Rigidbody>().drag = 100f;
		platform.AddComponent<FallingPlatform>();
		Engine.RunSeconds(1f);
		// Untouched, the platform stays at y 20; only a landing starts its fall.
		Assert.Equal(20f, platform.transform.position.y);
		Player.transform.position = new Vector3(0f, 30f, 0f);
		Engine.RunSeconds(1.5f);
		// After the landing the test expects the platform's mass to be 2 and the platform to have
		// fallen below y 2.
		Assert.Equal(2f, platform.rigidbody.mass);
		Assert.True(platform.transform.position.y < 2f);
		NoErrors();
	}

	[Fact]
	public void ARestartedLevelPutsThePlayerAtTheHalfwayMarker()
	{
		// SceneBuilder rebuilds the halfway level when LoadLevel runs, so the restart gets a new
		// marker.
		Engine.SceneBuilder = level => BuildHalfwayLevel(level);
		BuildHalfwayLevel("Level1-1");
		HalfwayMarker marker = GameObject.Find("HalfwayMarker").GetComponent<HalfwayMarker>();
		Settle();
		Stick.AxisX = 1f;
		Engine.RunUntil(() => X < -45f);
		Assert.True(PlayerControl.Halfway);
		Assert.Null(marker.GetComponent<ScrollUVs>());
		// Once passed, the marker loses its ScrollUVs and its texture offset is set to 0.9.
		Assert.Equal(0.9f, marker.renderer.material.GetTextureOffset("_MainTex").y);

		Application.LoadLevel("Level1-1");
		Engine.Run(2);
		Assert.NotSame(marker, GameObject.Find("HalfwayMarker").GetComponent<HalfwayMarker>());
		// After the restart the player starts at the marker's StartPoint x of -40, the camera is
		// near it, and the level time is 60.
		Assert.Equal(-40f, X);
		Assert.Equal(-40f, Scroll.transform.position.x, 5f);
		Assert.Equal(60f, LevelManager.levelTime);
		NoErrors();
	}

	void BuildHalfwayLevel(string level)
	{
		BuildLevel(level);
		// The marker's trigger is at x -40, so moving left to X < -45 passes it.
		GameObject marker = Box("HalfwayMarker", new Vector3(-40f, 5f, 0f), new Vector3(2f, 10f, 10f), true);
		marker.AddComponent<Renderer>();
		marker.AddComponent<ScrollUVs>();
		marker.AddComponent<AudioSource>();
		marker.AddComponent<Animation>();
		HalfwayMarker halfway = marker.AddComponent<HalfwayMarker>();
		halfway.StartPoint = Make("StartPoint", marker).transform;
		halfway.StartPoint.position = new Vector3(-40f, 2f, 0f);
	}

	[Fact]
	public void AConveyerCarriesThePlayerStandingOnIt()
	{
		BuildLevel();
		// Direction -1 carries the player toward negative x, more than 3 units in 0.5 s.
		Box("Conveyer", new Vector3(0f, 0.5f, 0f), new Vector3(20f, 1f, 6f)).AddComponent<Conveyer>().Direction = -1;
		Player.transform.position = new Vector3(0f, 3f, 0f);
		Engine.RunSeconds(0.5f);
		Assert.True(X < -3f);
		NoErrors();
	}

	[Fact]
	public void ACloudPlatformLetsThePlayerJumpUpThroughAndLandOnIt()
	{
		BuildLevel();
		// The cloud's top is at y 10.5; the player jumps up through it and is expected to rest at
		// Y 12.5.
		GameObject cloud = Box("Cloud", new Vector3(0f, 10f, 0f), new Vector3(20f, 1f, 6f));
		cloud.AddComponent<CloudPlatform>();
		Settle();
		Jump.Pressed = true;
		Engine.Run(8);
		Jump.Pressed = false;
		Engine.RunSeconds(2f);
		Assert.Equal(12.5f, Y, 0.01f);
		Assert.True(PlayerControl.onGround);
		NoErrors();
	}

	[Fact]
	public void ACameraNodeReframesTheCameraTheFogFollowsItAndTheNoiseNodeShakesIt()
	{
		BuildLevel();
		Trigger<CameraNode>("CameraNode", new Vector3(-20f, 5f, 0f), new Vector3(2f, 10f, 10f));
		FollowObject fog = Make("Fog").AddComponent<FollowObject>();
		fog.gameObject.AddComponent<Renderer>();
		Settle();
		Stick.AxisX = 1f;
		Engine.RunUntil(() => X < -25f);
		// Crossing the node at x -20 sets the camera distance to 60 and offsetY to 20.
		Assert.Equal(60, SideScroll.distance);
		Assert.Equal(20f, SideScroll.offsetY);
		Engine.RunSeconds(2f);
		Assert.Equal(60f, Scroll.transform.position.z, 1f);
		Assert.True(Scroll.transform.position.y > 15f);
		// The fog stays 100 units behind the camera on x.
		Assert.Equal(Scroll.transform.position.x - 100f, fog.transform.position.x, 5f);

		// NoiseTimed with 0.5 shakes the noise node, which returns to within 0.1 of the origin
		// after 3 s.
		LevelManager.NoiseNode.SendMessage("NoiseTimed", 0.5f);
		Engine.Run(5);
		Assert.NotEqual(Vector3.zero, NoiseNode.transform.position);
		Engine.RunSeconds(3f);
		Assert.True(NoiseNode.transform.position.magnitude < 0.1f);
		NoErrors();
	}

	[Fact]
	public void HiddenControlsStayHiddenAndStillMoveAndJumpThePlayer()
	{
		// With ControlsVisible at 0, the stick and jump renderers stay off but still drive the
		// player.
		PlayerPrefs.SetInt("ControlsVisible", 0);
		BuildLevel();
		Settle();
		Assert.False(Stick.renderer.enabled);
		Assert.False(Jump.renderer.enabled);
		Stick.AxisX = 1f;
		Engine.Run(30);
		Assert.True(X < -5f);
		Stick.AxisX = 0f;
		Jump.Pressed = true;
		Engine.Run(15);
		Assert.True(Y > 10f);
		NoErrors();
	}

	[Fact]
	public void WithTheDPadSavedTheJoystickIsHiddenAndTheButtonsAndGamepadMoveThePlayer()
	{
		// With JoystickControls at 0, the stick object is inactive and the Right button moves the
		// player.
		PlayerPrefs.SetInt("JoystickControls", 0);
		BuildLevel();
		Settle();
		Assert.False(Stick.gameObject.activeSelf);
		Right.Pressed = true;
		Engine.Run(20);
		Assert.True(X < -5f);
		Right.Pressed = false;
		// A DPadHorizontal value of -1 moves the player toward positive x, so direction reads 1.
		Input.SetAxis("DPadHorizontal", -1f);
		Engine.RunSeconds(1f);
		Assert.Equal(1, PlayerControl.direction);
		Assert.True(Player.rigidbody.velocity.x > 0f);
		NoErrors();
	}
}
