/*
 * Controls the player character in a Unity side-scroller. Update reads touch, gamepad and
 * on-screen button input, and FixedUpdate turns it into physics: it clamps velocity, applies
 * ground or air movement, jump and hover forces, and fires projectiles or raises a shield while
 * the action button is held. Static fields share run state with other scripts, such as gravity
 * direction, ground contact, hit and death flags, gun damage, gears and coins. Awake finds scene
 * objects by name and reads saved PlayerPrefs values, and Start wires the HUD and additive
 * animation layers, so FixedUpdate depends on both having run. Collision callbacks set ground
 * state and board tilt, and the public pickup and damage methods update health, ammo, gears and
 * coins and save them in PlayerPrefs.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class PlayerControl : MonoBehaviour
{
	/// <summary>
	/// Facing sign, -1 or +1. FixedUpdate sets it from the sign of movement.x, and projectiles,
	/// board yaw, camera offset and eye textures all read it. Awake resets it to -1.
	/// </summary>
	[System.NonSerialized]
	public static int direction = -1;

	/// <summary>
	/// Sign multiplied into the horizontal knockback force in TakeDamage.
	/// </summary>
	[System.NonSerialized]
	public static int HitDirection = 1;

	/// <summary>
	/// Ground force scale. FixedUpdate multiplies it by the negated stick input, with
	/// SuperJumpSpeedModifier added.
	/// </summary>
	public int movementSpeed = 50;

	public int airSpeed = 10;

	/// <summary>
	/// Horizontal speed limit, applied each physics step while the rigidbody is not kinematic.
	/// </summary>
	public int MaxVelocity = 35;

	/// <summary>
	/// Upward force per physics step while jumping. It is copied into NewJumpAmount every step that
	/// jump is released.
	/// </summary>
	public int JumpAmount = 65;

	/// <summary>
	/// Number of physics steps jump can be held before the jump force drops to zero. With 10, the
	/// eleventh held step sets NewJumpAmount to 0.
	/// </summary>
	public int JumpTime = 10;

	/// <summary>
	/// Held-step count in the air after which the jump turns into a hover.
	/// </summary>
	public int HoverTime = 10;

	/// <summary>
	/// Seconds of hover per airborne stretch. SetUpSuitModifier adds the board bonus to it, and
	/// landing refills HoverCounter from it.
	/// </summary>
	public float HoverTimeInAir = 0.6f;

	/// <summary>
	/// Overwritten per weapon in ChangeGun.
	/// </summary>
	public int projectileSpeed = 60;

	/// <summary>
	/// Minimum seconds between shots while the action button stays held.
	/// </summary>
	public float shootingRate = 0.5f;

	/// <summary>
	/// Set per weapon in ChangeGun and static, so other scripts can read the current shot damage.
	/// </summary>
	[System.NonSerialized]
	public static float GunDamageAmount = 1f;

	/// <summary>
	/// Set per board in SetUpSuitModifier.
	/// </summary>
	[System.NonSerialized]
	public static float StompDamageAmount = 1f;

	[System.NonSerialized]
	public static bool CanSwitchGravity = true;

	/// <summary>
	/// HUD gear icons, filled in order with GearGoldMaterial. Its length is the number of gears
	/// needed to open the exit.
	/// </summary>
	public GameObject[] Gears;

	public Material GearUpMaterial;

	public Material GearGoldMaterial;

	public Material RobotoSuitMaterial;

	public Material RobotoBoardMaterial;

	public Material FaceMaterial;

	/// <summary>
	/// Indexed by suit number and by RobotoBoard. Index 9 is used for boards 4, 5 and 7.
	/// </summary>
	public Texture2D[] BodyTextures;

	public Texture2D[] FaceTextures;

	/// <summary>
	/// Indexed by the saved CurrentSuit value. The chosen set replaces FaceTextures in
	/// ChangeRobotoFaceSet.
	/// </summary>
	public FaceSkinSets[] FaceSets;

	public GameObject[] Boards;

	/// <summary>
	/// BoardFXTarget, ExhaustFXMaterial, BoardParticle and HoverBurstParticle are indexed by board
	/// number in ChangeRobotoSuit.
	/// </summary>
	public Transform[] BoardFXTarget;

	public Material[] ExhaustFXMaterial;

	public GameObject[] BoardParticle;

	public GameObject[] BoardTrail;

	public ParticleSystem[] HoverBurstParticle;

	[NonSerialized]
	public static Color DefaultHealthColour = new Color(0f, 0.46f, 1f);

	[NonSerialized]
	public static Color DangerHealthColour = Color.red;

	public Texture[] EyeTextures;

	public Transform[] DeathObject;

	public Transform GearObject;

	public ParticleSystem LightningParticles;

	public ParticleSystem MagnetParticles;

	public AudioClip LandingSound;

	public AudioClip JumpSound;

	public AudioClip ShootSound;

	public AudioClip EnergyBallSound;

	public AudioClip EnergyCubeSound;

	public AudioClip CoinSound;

	public AudioClip GearSound;

	public AudioClip GearCollectSound;

	public AudioClip HitSound;

	public AudioClip DeathSound;

	public AudioClip GearAlarmSound;

	public AudioClip BounceGunSound;

	public AudioClip LaserSound;

	public AudioClip ShotgunSound;

	public AudioClip DoubleLaserSound;

	public AudioClip BazookaSound;

	public AudioClip EmptyShootSound;

	public AudioClip ShieldSound;

	public AudioClip BlinkSound;

	public AudioClip DoorSound;

	public GameObject HoverSound;

	[NonSerialized]
	public static bool playerhascontrol = true;

	[NonSerialized]
	public static float FieldRadius = 60f;

	/// <summary>
	/// Magnitude of the downward Physics.gravity that Awake sets.
	/// </summary>
	[NonSerialized]
	public static int gravity = 150;

	/// <summary>
	/// Target rotation that UpdateGravity slerps the player toward each physics step.
	/// </summary>
	[NonSerialized]
	public static Quaternion GravityRotationAngle = Quaternion.Euler(0f, 0f, 0f);

	/// <summary>
	/// Horizontal input summed in GetInput. FixedUpdate negates it, so positive input moves toward
	/// negative x.
	/// </summary>
	private float thumbPadMovement;

	private bool iPhone;

	private Transform cameraTarget;

	private Vector3 movement = Vector3.zero;

	private GameObject Board;

	private Transform BoardTransform;

	private GameObject Character;

	private int RobotoSuit;

	private int RobotoBoard;

	private GameObject GearHolder;

	private GameObject CoinHolder;

	private GameObject Hover;

	private GameObject HoverExhaust;

	private GameObject Eyes;

	private bool CanResetFace;

	private int ResetFaceCounter;

	private Component[] PlayerRenderers;

	private bool LockScreen;

	private GameObject Gun;

	private GameObject CurrentGunObject;

	private GameObject Weapon0;

	private GameObject Weapon1;

	private GameObject Weapon2;

	private GameObject Weapon3;

	private GameObject Weapon4;

	private float GunEnergyUsage;

	private Transform ProjectileTarget;

	private Transform ProjectileResource;

	private ParticleEmitter ShootBlankFX;

	/// <summary>
	/// Time.time from which the next shot is allowed. It is reset to the current time whenever fire
	/// is released, so a fresh press fires at once.
	/// </summary>
	private float nextFire;

	/// <summary>
	/// Physics steps since the last shot. UpdateGun hides the gun once it passes 50.
	/// </summary>
	private int GunTimer;

	private bool GunActive = true;

	private float hitRecover;

	/// <summary>
	/// Horizontal knockback force computed in TakeDamage.
	/// </summary>
	private int KnockbackAmount;

	/// <summary>
	/// Sideways recoil force per weapon, set in ChangeGun.
	/// </summary>
	private int RecoilAmount;

	private bool HasShield;

	/// <summary>
	/// Shots fired during the current hold of the action button. A shield needs it to be above
	/// zero.
	/// </summary>
	private int GunCounter;

	private bool ShieldOn;

	private float SheildEnergyUsage = -0.005f;

	/// <summary>
	/// Overwritten from PlayerPrefs in Awake.
	/// </summary>
	private int PlayerHealth = 1;

	[NonSerialized]
	public static int MaxPlayerHealth;

	private LevelSelectController LevelSelectControl;

	private Transform ShadowObject;

	private Projector Shadow;

	private Transform LandingSplash;

	private ParticleEmitter LandingSplashEmitter;

	private ParticleEmitter LandingFX;

	private Transform HitSplash;

	private ParticleEmitter HitSplashEmitter;

	private ParticleEmitter StompSplashEmitter;

	private GameObject TrailObject;

	private TrailRenderer Trail;

	private Transform ExhaustFX;

	private Transform ExhaustFX2;

	private ParticleSystem HoverBurst;

	/// <summary>
	/// Current exhaust scale. UpdateExhaust oscillates it between about 0.6 and 1.4.
	/// </summary>
	private float ExhaustFXScale = 1f;

	private Transform SparkFXTarget;

	private Transform SparkFXResource;

	private Transform InstantitedSparkFX;

	private float ExhaustVelocity;

	private Transform GearUpFX;

	private ParticleEmitter GearUpEmitter;

	private ParticleEmitter CoinSplashEmitter;

	private GameObject SlideSmoke;

	private Color CurrentRampColor;

	private Color DefaultRampColor;

	private Renderer RampRenderer;

	private Material RampMaterial;

	private bool RampFadeIn;

	private bool RampFadeOut;

	private bool RampActive;

	private float RampoffsetY;

	private ParticleEmitter RampShieldFX;

	private GameObject Energy;

	/// <summary>
	/// Extra hover seconds granted by the current board.
	/// </summary>
	private float RobotoBoardModifier;

	private Material EnergyMaterial;

	private GameObject EnergyMeter;

	private Transform EnergyTransform;

	private Animation EnergyMeterAnimation;

	private bool HealthMeterLow;

	private Color EnergyColorStart = new Color(0f, 0.46f, 1f);

	private Color EnergyColorEnd = new Color(1f, 1f, 1f);

	private GameObject EnergyBall;

	private Renderer EnergyBallRenderer;

	private bool jumping;

	private bool hovering;

	[NonSerialized]
	public static bool canJump;

	[NonSerialized]
	public static bool PlayerHit;

	[NonSerialized]
	public static bool PlayerDead;

	[NonSerialized]
	public static bool onGround;

	private bool jumpButtonDown;

	private bool actionButtonDown;

	private int randomJump;

	private int oldDir = -1;

	/// <summary>
	/// Vertical force actually applied per step while jumping. Jump release restores it, JumpTime
	/// zeroes it, and hovering replaces it with hover lift.
	/// </summary>
	private int NewJumpAmount = 65;

	private float newRotation;

	private Quaternion newRotationAngle;

	/// <summary>
	/// Direction of the movement force. It follows the board's yaw and tilt.
	/// </summary>
	private Vector3 BoardRelativeRight = Vector3.right;

	/// <summary>
	/// Skate pose 0 to 3, chosen by SetRandomSkate.
	/// </summary>
	private int RandomSkate;

	private bool TrailActive;

	private float heathMeterSize;

	/// <summary>
	/// Sign, +1 or -1, of the exhaust scale's current target.
	/// </summary>
	private int ExhaustModifier = 1;

	/// <summary>
	/// Added to both ground and air speed. OnCollisionExit zeroes it.
	/// </summary>
	[NonSerialized]
	public static int SuperJumpSpeedModifier;

	private AnimationState lookLeft;

	private AnimationState lookRight;

	private AnimationState shootRight;

	private bool SlidingStopActive;

	private bool CoinHolderActive;

	/// <summary>
	/// Camera target lead ahead of the board, clamped to plus or minus 10.
	/// </summary>
	private float cameraOffset;

	/// <summary>
	/// Weapon index 0 to 4, loaded from PlayerPrefs and applied by ChangeGun.
	/// </summary>
	[NonSerialized]
	public static int CurrentGun;

	/// <summary>
	/// Time before which landing effects and sliding stops are suppressed.
	/// </summary>
	private float NextLanding;

	private float LandingRate = 1f;

	private ContactPoint contactStay;

	private ContactPoint contactEnter;

	private UISlider HealthBar;

	private int CoinHolderTimer;

	/// <summary>
	/// Physics steps that the lightning effect has been showing.
	/// </summary>
	private int EnergyBallCounter;

	private int onGroundCounter;

	/// <summary>
	/// Seconds of hover left in the current airborne stretch.
	/// </summary>
	private float HoverCounter;

	private int hitCounter;

	/// <summary>
	/// Physics steps that jump has been held.
	/// </summary>
	private int JumpTimer;

	/// <summary>
	/// Seconds since the last ground contact.
	/// </summary>
	private float inAirCounter;

	private int currentAmmo;

	private int currentMaxAmmo;

	[NonSerialized]
	public static Texture2D EyeTexture;

	[NonSerialized]
	public static Color CurrentHealthColour;

	[NonSerialized]
	public static bool HasMagnet;

	/// <summary>
	/// +1 under normal downward gravity and -1 when inverted. Vertical forces and offsets are
	/// multiplied by it.
	/// </summary>
	[NonSerialized]
	public static int GravityDirection;

	[NonSerialized]
	public static int CurrentLevelPoints;

	[NonSerialized]
	public static int TotalCoins;

	[NonSerialized]
	public static int TotalGears;

	[NonSerialized]
	public static bool EnergyBallActive;

	[NonSerialized]
	public static bool Halfway;

	[NonSerialized]
	public static bool ExitOpen;

	private SpriteText Text_Ammo;

	private GameObject IconBounceGun;

	private GameObject IconLaser;

	private GameObject IconShotgun;

	private GameObject IconDoubleLaser;

	private GameObject IconBazooka;

	public virtual void Awake()
	{
		// Must run before FaceTextures[0] is read below, because it replaces FaceTextures with the
		// current suit's set.
		ChangeRobotoFaceSet();
		// PlayerPrefs.GetInt returns 0 for a key that was never saved.
		PlayerHealth = PlayerPrefs.GetInt("PlayerHealth");
		MaxPlayerHealth = PlayerPrefs.GetInt("MaxPlayerHealth");
		cameraTarget = transform.Find("cameraTarget");
		Character = GameObject.Find("Roboto3D");
		Board = GameObject.Find("Board");
		BoardTransform = Board.transform;
		Hover = GameObject.Find("Hover");
		HoverExhaust = GameObject.Find("ExhaustHover");
		HoverBurst = (ParticleSystem)GameObject.Find("HoverBurst 1").GetComponent(typeof(ParticleSystem));
		Eyes = GameObject.Find("RobotoEyes");
		EyeTexture = (Texture2D)EyeTextures[0];
		FaceMaterial.mainTexture = FaceTextures[0];
		CanResetFace = true;
		PlayerRenderers = GetComponentsInChildren(typeof(Renderer));
		GameObject levelSelectGUI = GameObject.Find("LevelSelectGUI");
		// The level select GUI exists only on that screen. When LevelSelectControl is set,
		// AmmoCount succeeds without spending ammo.
		if (levelSelectGUI)
		{
			LevelSelectControl = (LevelSelectController)levelSelectGUI.GetComponent(typeof(LevelSelectController));
		}
		ShadowObject = transform.Find("Shadow");
		Shadow = (Projector)ShadowObject.GetComponent(typeof(Projector));
		SlideSmoke = GameObject.Find("SlideSmoke");
		LandingSplash = transform.Find("LandingSplash");
		LandingSplashEmitter = (ParticleEmitter)LandingSplash.GetComponent(typeof(ParticleEmitter));
		LandingFX = GameObject.Find("LandingFX").particleEmitter;
		HitSplash = transform.Find("HitSplash");
		HitSplashEmitter = (ParticleEmitter)HitSplash.GetComponent(typeof(ParticleEmitter));
		EnergyBall = GameObject.Find("PlayerEnergyBall");
		EnergyBallRenderer = EnergyBall.renderer;
		TrailObject = GameObject.Find("PlayerTrail");
		Trail = (TrailRenderer)TrailObject.GetComponent(typeof(TrailRenderer));
		ExhaustFX = GameObject.Find("Exhaust").transform;
		ExhaustFX2 = GameObject.Find("Exhaust2").transform;
		SparkFXTarget = transform.Find("SparkTarget");
		SparkFXResource = (Transform)Resources.Load("FX/SparkRB", typeof(Transform));
		GearUpFX = transform.Find("GearUp");
		GearUpEmitter = GearUpFX.transform.Find("GearUpFX").particleEmitter;
		// The gear pickup effect stays tinted black until PlayerGetGear brightens it.
		GearUpMaterial.SetColor("_TintColor", new Color(0f, 0f, 0f));
		CoinSplashEmitter = transform.Find("CoinSplash").particleEmitter;
		StompSplashEmitter = transform.Find("StompSplash").particleEmitter;
		LightningParticles.Stop();
		MagnetParticles.Stop();
		RampRenderer = GameObject.Find("RampShield").renderer;
		RampMaterial = RampRenderer.material;
		// Remembered as the fade-in target for UpdateRampShield.
		DefaultRampColor = RampMaterial.GetColor("_TintColor");
		RampRenderer.enabled = false;
		RampShieldFX = GameObject.Find("RampShieldFX").particleEmitter;
		// Needs Hover, HoverExhaust, ExhaustFX and ExhaustFX2, which are found above. It also sets
		// the max health preference and the hover time.
		ChangeRobotoSuit();
		Gun = GameObject.Find("Gun");
		Weapon0 = GameObject.Find("GunSmall");
		Weapon1 = GameObject.Find("Gun_Laser");
		Weapon2 = GameObject.Find("Gun_Shotgun");
		Weapon3 = GameObject.Find("Gun_LaserDouble");
		Weapon4 = GameObject.Find("Gun_Bazooka");
		// Applied to the weapon objects by ChangeGun in Start.
		CurrentGun = PlayerPrefs.GetInt("CurrentGun");
		ProjectileTarget = GameObject.Find("ProjectileTarget").transform;
		ProjectileResource = (Transform)Resources.Load("Objects/PlayerProjectile 1", typeof(Transform));
		ShootBlankFX = GameObject.Find("ShootBlankFX").particleEmitter;
		CurrentLevelPoints = 0;
		TotalCoins = PlayerPrefs.GetInt("PlayerCoins");
		ExitOpen = false;
		EnergyBallRenderer.enabled = false;
		Gun.renderer.enabled = false;
		TotalGears = 0;
		// Resuming from the checkpoint adds 60 to the level time. The marker is told to compute
		// its start point before that point is read.
		if (Halfway)
		{
			LevelManager.levelTime += 60;
			GameObject halfwayMarker = GameObject.Find("HalfwayMarker");
			halfwayMarker.BroadcastMessage("SetStartPosition");
			transform.position = HalfwayMarker.StartPointPosition;
		}
		LevelLoadDoor.currentLevel = Application.loadedLevelName;
		// Gravity points down, so GravityDirection = -sign(-150) = +1.
		Physics.gravity = new Vector3(0f, -gravity, 0f);
		GravityRotationAngle = Quaternion.Euler(0f, 0f, 0f);
		GravityDirection = (int)(0f - Mathf.Sign(Physics.gravity.y));
		newRotation = 0f;
		RandomSkate = 0;
		onGroundCounter = 0;
		direction = -1;
		// The initial force direction is the board's right axis flipped by direction -1.
		BoardRelativeRight = BoardTransform.TransformDirection(Vector3.right) * direction;
		PlayerDead = false;
		LockScreen = false;
		CanSwitchGravity = true;
		playerhascontrol = true;
		HasMagnet = false;
		if (PlayerPrefs.GetInt("HasShield") == 1)
		{
			HasShield = true;
		}
		// Mobile platforms set the iPhone flag. XperiaPlaySetup can change it later.
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			iPhone = true;
		}
	}

	/// <summary>
	/// Runs as a coroutine. The HUD wiring and animation layer setup happen on the first frame, and
	/// the timed eye intro follows.
	/// </summary>
	public virtual IEnumerator Start()
	{
		if (LevelController.HealthMeter)
		{
			HealthBar = LevelController.HealthMeter;
			// An amount of 0 refreshes the bar and its colour without changing health.
			StartCoroutine(UpdateHealthMeter(0f));
			HealthBar.color = CurrentHealthColour;
		}
		// In a level both HUD sets are wired. On the level select screen no ammo text or gun icons
		// are assigned, which is why UpdateAmmo and ActivateGunIcon check LevelController.Manager.
		if (LevelController.Manager)
		{
			GearHolder = LevelController.Manager.GearGUI;
			CoinHolder = LevelController.Manager.CoinGUI;
			EnergyMeter = LevelController.Manager.EnergyMeterGUI;
			Energy = LevelController.Manager.PlayerEnergy;
			Text_Ammo = LevelController.Manager.Text_Ammo;
			IconBounceGun = LevelController.Manager.GunSmall;
			IconLaser = LevelController.Manager.GunLaser;
			IconShotgun = LevelController.Manager.GunShotGun;
			IconDoubleLaser = LevelController.Manager.GunDbLaser;
			IconBazooka = LevelController.Manager.GunBazooka;
		}
		else if (LevelSelectController.Manager)
		{
			GearHolder = LevelSelectController.Manager.GearGUI;
			CoinHolder = LevelSelectController.Manager.CoinGUI;
			EnergyMeter = LevelSelectController.Manager.EnergyMeterGUI;
			Energy = LevelSelectController.Manager.PlayerEnergy;
		}
		// Requires one of the two managers above, since Energy and EnergyMeter are only assigned
		// there.
		EnergyMaterial = Energy.renderer.material;
		EnergyTransform = Energy.transform;
		EnergyMeterAnimation = EnergyMeter.animation;
		ChangeGun();
		lookLeft = Character.animation["LookLeft"];
		lookRight = Character.animation["LookRight"];
		shootRight = Character.animation["ShootRight"];
		// Layers 5 and 9 sit above the skating animations and blend additively. FixedUpdate drives
		// the look weights every step.
		lookLeft.layer = 5;
		lookRight.layer = 5;
		shootRight.layer = 9;
		lookLeft.blendMode = AnimationBlendMode.Additive;
		lookRight.blendMode = AnimationBlendMode.Additive;
		shootRight.blendMode = AnimationBlendMode.Additive;
		// ClampForever holds the head turn at its last frame for as long as the weight keeps it
		// visible.
		lookLeft.wrapMode = WrapMode.ClampForever;
		lookRight.wrapMode = WrapMode.ClampForever;
		yield return new WaitForSeconds(0.1f);
		lookLeft.enabled = true;
		lookRight.enabled = true;
		shootRight.enabled = true;
		lookLeft.weight = 0f;
		lookRight.weight = 0f;
		shootRight.weight = 1f;
		// Parks the shoot pose at its end. ShootFaceExpressions rewinds it to 0 on each shot.
		shootRight.normalizedTime = 1f;
		yield return new WaitForSeconds(1f);
		// Border clamping in FixedUpdate starts only here, about 1.1 seconds in.
		LockScreen = true;
		EyeTexture = (Texture2D)EyeTextures[2];
		FacialAnimation.Me.AssignEyeTexture();
		yield return new WaitForSeconds(0.2f);
		FacialAnimation.Me.ForceBlink();
		yield return new WaitForSeconds(0.3f);
		FacialAnimation.Me.ForceBlink();
		EyeTexture = (Texture2D)EyeTextures[0];
		FacialAnimation.Me.AssignEyeTexture();
	}

	public virtual void Update()
	{
		// Input is sampled every frame here and used in FixedUpdate.
		GetInput();
	}

	/// <summary>
	/// The 9 key refills the current gun to its saved maximum.
	/// </summary>
	public virtual void DebugInput()
	{
		if (Input.GetKeyDown(KeyCode.Alpha9))
		{
			DebugMoreAmmo();
		}
	}

	public virtual void FixedUpdate()
	{
		// Hover lift per physics step. A rising player gets 7 and a falling one gets 15, which
		// slows descent more than it boosts ascent.
		float risingHoverLift = 7f;
		float fallingHoverLift = 15f;
		// Look weights are zeroed before the control check, so with control removed the head faces
		// forward.
		lookRight.weight = 0f;
		lookLeft.weight = 0f;
		if (!playerhascontrol)
		{
			return;
		}
		movement = Vector3.zero;
		// Pins the player to the z = 0 plane.
		Vector3 position = transform.position;
		position.z = 0f;
		transform.position = position;
		if (!rigidbody.isKinematic)
		{
			// Clamps x to plus or minus MaxVelocity and y to plus or minus 200. For example, an x
			// velocity of 50 becomes 35.
			float clampedVelocityX = Mathf.Clamp(rigidbody.velocity.x, -MaxVelocity, MaxVelocity);
			Vector3 velocity = rigidbody.velocity;
			velocity.x = clampedVelocityX;
			rigidbody.velocity = velocity;
			float clampedVelocityY = Mathf.Clamp(rigidbody.velocity.y, -200f, 200f);
			velocity = rigidbody.velocity;
			velocity.y = clampedVelocityY;
			rigidbody.velocity = velocity;
		}
		float boardTilt;
		Vector3 boardAngles;
		if (LockScreen)
		{
			if (!LevelManager.LevelSelectScreen)
			{
				// RightBorder is the minimum because rightward input moves toward negative x.
				float clampedX = Mathf.Clamp(transform.position.x, LevelManager.RightBorder, LevelManager.LeftBorder);
				Vector3 playerPosition = transform.position;
				playerPosition.x = clampedX;
				transform.position = playerPosition;
			}
			else
			{
				// On the level select screen each side is clamped only while its border is locked.
				if (LevelManager.RightBorderLocked)
				{
					float clampedX = Mathf.Max(transform.position.x, LevelManager.RightBorder);
					Vector3 playerPosition = transform.position;
					playerPosition.x = clampedX;
					transform.position = playerPosition;
				}
				if (LevelManager.LeftBorderLocked)
				{
					float clampedX = Mathf.Min(transform.position.x, LevelManager.LeftBorder);
					Vector3 playerPosition = transform.position;
					playerPosition.x = clampedX;
					transform.position = playerPosition;
				}
			}
		}
		// These effects keep updating even when the player is hit or dead, because the early
		// returns come after them.
		UpdateGravity();
		UpdateTrail();
		UpdateExhaust();
		if (CoinHolderActive)
		{
			UpdateCoinHolder();
		}
		if (GunActive)
		{
			UpdateGun();
		}
		if (HealthMeterLow)
		{
			HealthMeterPulse();
		}
		if (!CanResetFace)
		{
			UpdateResetFaceCounter();
		}
		if (PlayerDead)
		{
			return;
		}
		// While hit, movement, jumping and shooting wait until UpdateHit clears the flag.
		if (PlayerHit)
		{
			UpdateHit();
			return;
		}
		if (EnergyBallActive)
		{
			UpdateEnergyBall();
		}
		if (RampActive)
		{
			UpdateRampShield();
		}
		if (onGround)
		{
			// For example, input 0.5 with speed 50 gives movement.x = -25. The dead zone drops
			// input below 0.19 when the speed modifier is 0.
			movement.x = (0f - thumbPadMovement) * (movementSpeed + SuperJumpSpeedModifier);
			if (Mathf.Abs(movement.x / movementSpeed) < 0.19f)
			{
				movement.x = 0f;
			}
			SetRandomSkate();
			// Steering against the current slide triggers a braking burst, but only once the
			// landing cooldown has passed.
			if (Mathf.Abs(movement.x) > 0.9f && Mathf.Sign(movement.x) != Mathf.Sign(rigidbody.velocity.x) && !(Time.time <= NextLanding))
			{
				StartCoroutine(SlidingStop());
			}
		}
		else
		{
			// In the air, airSpeed replaces movementSpeed and the board eases back to zero tilt.
			movement.x = (0f - thumbPadMovement) * (airSpeed + SuperJumpSpeedModifier);
			SetRandomJump();
			newRotation = 0f;
			boardTilt = Mathf.LerpAngle(BoardTransform.localEulerAngles.z, newRotation, Time.deltaTime * 6f);
			boardAngles = BoardTransform.localEulerAngles;
			boardAngles.z = boardTilt;
			BoardTransform.localEulerAngles = boardAngles;
			BoardRelativeRight = -BoardTransform.TransformDirection(Vector3.right);
			inAirCounter += Time.deltaTime;
			// A rise faster than 80 turns on the yellow trail in UpdateTrail.
			if (rigidbody.velocity.y > 80f)
			{
				TrailActive = true;
			}
		}
		// Only clear input above 0.4 changes facing, so small stick drift keeps the current
		// direction.
		if (Mathf.Abs(movement.x) > 0.4f)
		{
			direction = (int)Mathf.Sign(movement.x);
		}
		if (oldDir != direction)
		{
			ChangeEyeTexture();
		}
		oldDir = direction;
		// The two weights are opposite signs. For direction -1 and gravity +1, lookRight is 1 and
		// lookLeft is -1.
		lookRight.weight = -direction * GravityDirection;
		lookLeft.weight = direction * GravityDirection;
		// The yaw target is 0° when direction is -1 and 180° when it is +1.
		float boardYaw = Mathf.LerpAngle(BoardTransform.localEulerAngles.y, 90 * direction + 90, Time.deltaTime * 7.5f);
		Vector3 yawAngles = BoardTransform.localEulerAngles;
		yawAngles.y = boardYaw;
		BoardTransform.localEulerAngles = yawAngles;
		// The force's sign comes from BoardRelativeRight, which turns with the board, while
		// movement.x supplies only the magnitude.
		rigidbody.AddForce(BoardRelativeRight * Mathf.Abs(movement.x));
		// The camera leads by |vx|/200 per step. At vx 35 it gains 0.175 per step, so it reaches
		// the clamp of 10 in about 58 steps.
		cameraOffset += Mathf.Abs(rigidbody.velocity.x) / 200f * direction;
		cameraOffset = Mathf.Clamp(cameraOffset, -10, 10);
		float cameraX = BoardTransform.position.x + cameraOffset;
		position = cameraTarget.transform.position;
		position.x = cameraX;
		cameraTarget.transform.position = position;
		if (jumpButtonDown)
		{
			// canJump is set only while touching something (OnCollisionStay) and is cleared on
			// release, so each takeoff needs a fresh press.
			if (canJump)
			{
				if (!jumping && !hovering)
				{
					audio.PlayOneShot(JumpSound);
				}
				jumping = true;
				onGroundCounter = 0;
				RandomSkate = 0;
				JumpTimer++;
				// After JumpTime held steps the jump force stops, and only hover lift can push
				// further.
				if (JumpTimer > JumpTime)
				{
					NewJumpAmount = 0;
				}
			}
			if (!onGround && JumpTimer > HoverTime)
			{
				hovering = true;
			}
			// Pressing jump in the air without a takeoff goes straight into hovering.
			if (!onGround && !canJump)
			{
				hovering = true;
				jumping = true;
			}
		}
		else
		{
			// Releasing jump resets all jump and hover state and silences the hover effects.
			JumpTimer = 0;
			NewJumpAmount = JumpAmount;
			jumping = false;
			canJump = false;
			hovering = false;
			HoverExhaust.renderer.enabled = false;
			HoverSound.audio.Stop();
		}
		if (hovering)
		{
			HoverExhaust.renderer.enabled = true;
			if (!HoverBurst.isPlaying)
			{
				HoverBurst.Play();
			}
			if (!HoverSound.audio.isPlaying)
			{
				HoverSound.audio.Play();
			}
			// Hover lift applies until HoverCounter drops below zero. Only landing refills it.
			if (!(HoverCounter < 0f))
			{
				HoverCounter -= Time.deltaTime;
				if (GravityDirection > 0)
				{
					if (rigidbody.velocity.y <= 0f)
					{
						NewJumpAmount = (int)fallingHoverLift;
					}
					else
					{
						NewJumpAmount = (int)risingHoverLift;
					}
				}
				else if (rigidbody.velocity.y >= 0f)
				{
					NewJumpAmount = (int)fallingHoverLift;
				}
				else
				{
					NewJumpAmount = (int)risingHoverLift;
				}
			}
			else
			{
				// Once hover time runs out, jumping is cleared so no more force is added until
				// release.
				jumping = false;
				HoverExhaust.renderer.enabled = false;
				HoverSound.audio.Stop();
			}
		}
		else if (HoverBurst.isPlaying)
		{
			HoverBurst.Stop();
		}
		if (jumping)
		{
			// Resolves to up × NewJumpAmount × GravityDirection. For example, 65 with gravity +1
			// pushes (0, 65, 0), and with gravity -1 it pushes downward.
			rigidbody.AddForce(Vector3.up * -NewJumpAmount * -GravityDirection);
		}
		if (!actionButtonDown)
		{
			// Releasing fire resets the rate limit and shot count, and drops any active shield.
			nextFire = Time.time;
			GunCounter = 0;
			if (ShieldOn)
			{
				ShieldOn = false;
				EnergyBallRenderer.enabled = false;
				EnergyBall.audio.Stop();
			}
		}
		else
		{
			if (!(Time.time > nextFire))
			{
				// Rate limit. Returning here is safe because shooting is the last thing this
				// method does.
				return;
			}
			// With a shield owned, the second and later shots of one hold become a shield while
			// health is above zero. At zero health the shield drops and the shot fires.
			if (HasShield && GunCounter > 0)
			{
				if (!(PlayerHealth <= 0))
				{
					if (!ShieldOn)
					{
						EnergyBallRenderer.enabled = true;
						EnergyBall.audio.Play();
						ShieldOn = true;
					}
					return;
				}
				if (ShieldOn)
				{
					ShieldOn = false;
					EnergyBallRenderer.enabled = false;
					EnergyBall.audio.Stop();
				}
			}
			// Each shot shows the gun, restarts its hide timer and schedules the next allowed
			// shot.
			CurrentGunObject.renderer.enabled = true;
			GunTimer = 0;
			GunCounter++;
			GunActive = true;
			nextFire = Time.time + shootingRate;
			// Spends ammo. A false result plays the empty-click branch instead.
			if (AmmoCount())
			{
				audio.PlayOneShot(ShootSound);
				Gun.animation.Play("GunShoot");
				Recoil();
				Transform projectile = (Transform)UnityEngine.Object.Instantiate(ProjectileResource, ProjectileTarget.position, Quaternion.identity);
				// The main projectile flies horizontally in the facing direction at
				// projectileSpeed.
				projectile.rigidbody.velocity = Vector3.right * direction * projectileSpeed;
				if (CurrentGun == 2)
				{
					Transform upperPellet = (Transform)UnityEngine.Object.Instantiate(ProjectileResource, ProjectileTarget.position, Quaternion.identity);
					// The shotgun adds two pellets angled along gravity-up. At speed 70, facing
					// +1, gravity +1, the upper pellet moves at (52.5, 17.5, 0).
					upperPellet.rigidbody.velocity = new Vector3(0.75f * direction, 0.25f * GravityDirection, 0f) * projectileSpeed;
					Transform lowerPellet = (Transform)UnityEngine.Object.Instantiate(ProjectileResource, ProjectileTarget.position, Quaternion.identity);
					lowerPellet.rigidbody.velocity = new Vector3(0.75f * direction, -0.25f * GravityDirection, 0f) * projectileSpeed;
				}
				if (CurrentGun == 3)
				{
					Transform secondShot = (Transform)UnityEngine.Object.Instantiate(ProjectileResource, ProjectileTarget.position, Quaternion.identity);
					position = secondShot.position;
					// The double laser adds a second shot 2 units higher along gravity-up.
					position.y += 2 * GravityDirection;
					secondShot.position = position;
					secondShot.rigidbody.velocity = Vector3.right * direction * projectileSpeed;
				}
				if (CurrentGun == 4 && direction > 0)
				{
					Quaternion localRotation = projectile.localRotation;
					localRotation.y = 180f;
					projectile.localRotation = localRotation;
				}
				StartCoroutine(ShootFaceExpressions());
			}
			else
			{
				// With no ammo the gun animates and puffs, but no projectile or recoil follows.
				Gun.animation.Play("GunShoot");
				ShootBlankFX.Emit(10);
				audio.PlayOneShot(EmptyShootSound);
			}
		}
	}

	/// <summary>
	/// On the level select screen it always succeeds and spends nothing. In a level it spends one
	/// ammo and saves it. With none left it returns LevelManager.NoEnergyDrain.
	/// </summary>
	public virtual bool AmmoCount()
	{
		bool result;
		if (LevelSelectControl)
		{
			result = true;
		}
		else if (currentAmmo > 0)
		{
			currentAmmo--;
			UpdateAmmo();
			result = true;
		}
		else
		{
			result = LevelManager.NoEnergyDrain;
		}
		return result;
	}

	public virtual void GetInput()
	{
		// Input is rebuilt from zero each frame. The joystick and d-pad values add together, and
		// the left and right buttons then override the sum; right wins if both are pressed.
		thumbPadMovement = 0f;
		if (LevelSelectController.Manager && LevelSelectController.Manager.transitionStarted)
		{
			// During a level select transition, input is ignored and x velocity halves every
			// frame.
			float halvedVelocityX = rigidbody.velocity.x / 2f;
			Vector3 velocity = rigidbody.velocity;
			velocity.x = halvedVelocityX;
			rigidbody.velocity = velocity;
			return;
		}
		if (VCAnalogJoystickBase.GetInstance("joystick") != null)
		{
			thumbPadMovement += VCAnalogJoystickBase.GetInstance("joystick").AxisX;
		}
		if (DevicePrefs.OnFireTv)
		{
			thumbPadMovement += Input.GetAxis("FireTVDpadHorizontal");
		}
		else
		{
			thumbPadMovement += Input.GetAxis("DPadHorizontal");
		}
		if (VCButtonBase.GetInstance("left") != null && VCButtonBase.GetInstance("left").Pressed)
		{
			thumbPadMovement = -1f;
		}
		if (VCButtonBase.GetInstance("right") != null && VCButtonBase.GetInstance("right").Pressed)
		{
			thumbPadMovement = 1f;
		}
		// Jump and action keep their last value when their on-screen buttons do not exist.
		if (VCButtonBase.GetInstance("jump") != null)
		{
			if (VCButtonBase.GetInstance("jump").Pressed)
			{
				jumpButtonDown = true;
			}
			else
			{
				jumpButtonDown = false;
			}
		}
		if (VCButtonBase.GetInstance("action") != null)
		{
			if (VCButtonBase.GetInstance("action").Pressed)
			{
				actionButtonDown = true;
			}
			else
			{
				actionButtonDown = false;
			}
		}
	}

	public virtual void SetRandomSkate()
	{
		// Every 101 ground steps a new skate pose from 0 to 3 is drawn, since the integer
		// Random.Range excludes its maximum.
		onGroundCounter++;
		if (onGroundCounter > 100)
		{
			onGroundCounter = 0;
			RandomSkate = UnityEngine.Random.Range(0, 4);
		}
		// Near-zero movement shows idle and skips the eye update.
		if (Mathf.Abs(movement.x) < 0.1f)
		{
			Character.animation.CrossFade("idle", 0.2f);
			return;
		}
		switch (RandomSkate)
		{
		case 0:
			Character.animation.CrossFade("skateRight", 0.2f);
			break;
		case 1:
			Character.animation.CrossFade("SkateHoldTip", 0.2f);
			break;
		case 2:
			Character.animation.CrossFade("SkateLounge", 0.2f);
			break;
		case 3:
			Character.animation.CrossFade("SkateHeadStand", 0.2f);
			break;
		}
		ChangeEyeTexture();
	}

	public virtual void SetRandomJump()
	{
		// randomJump was drawn in OnCollisionEnter. Case 1 changes only the face and keeps the
		// current eyes.
		if (jumping)
		{
			switch (randomJump)
			{
			case 0:
				Character.animation.CrossFade("jumpRight", 0.1f);
				FaceMaterial.mainTexture = FaceTextures[0];
				EyeTexture = (Texture2D)EyeTextures[2];
				break;
			case 1:
				Character.animation.CrossFade("JumpRightVar1", 0.1f);
				FaceMaterial.mainTexture = FaceTextures[1];
				break;
			case 2:
				Character.animation.CrossFade("JumpRightVar2", 0.1f);
				FaceMaterial.mainTexture = FaceTextures[2];
				EyeTexture = (Texture2D)EyeTextures[3];
				break;
			case 3:
				Character.animation.CrossFade("JumpRightVar3", 0.1f);
				FaceMaterial.mainTexture = FaceTextures[3];
				EyeTexture = (Texture2D)EyeTextures[2];
				break;
			}
			ChangeEyeTexture();
		}
	}

	/// <summary>
	/// On the ground, eyes 0 or 1 follow direction × GravityDirection. A shield or hit forces eyes
	/// 2. The Eyes object is then told to apply EyeTexture.
	/// </summary>
	public virtual void ChangeEyeTexture()
	{
		if (onGround)
		{
			if (direction * GravityDirection < 0)
			{
				EyeTexture = (Texture2D)EyeTextures[0];
			}
			else
			{
				EyeTexture = (Texture2D)EyeTextures[1];
			}
		}
		if (EnergyBallRenderer.enabled || PlayerHit)
		{
			EyeTexture = (Texture2D)EyeTextures[2];
		}
		Eyes.SendMessage("AssignEyeTexture");
	}

	public virtual IEnumerator ShootFaceExpressions()
	{
		// Shows eyes 5 and rewinds the shoot pose, then after 0.2 seconds restores the eyes for
		// the current facing.
		EyeTexture = (Texture2D)EyeTextures[5];
		Eyes.SendMessage("AssignEyeTexture");
		Eyes.SendMessage("ResetBlink");
		shootRight.normalizedTime = 0f;
		yield return new WaitForSeconds(0.2f);
		if (direction * GravityDirection < 0)
		{
			EyeTexture = (Texture2D)EyeTextures[0];
		}
		else
		{
			EyeTexture = (Texture2D)EyeTextures[1];
		}
		Eyes.SendMessage("AssignEyeTexture");
	}

	public virtual void ResetFaceTexture()
	{
		// Draws 0 or 1. Low health chooses face 4 or 5, otherwise face 0 or 6.
		int faceChoice = UnityEngine.Random.Range(0, 2);
		if (HealthMeterLow)
		{
			switch (faceChoice)
			{
			case 0:
				FaceMaterial.mainTexture = FaceTextures[4];
				break;
			case 1:
				FaceMaterial.mainTexture = FaceTextures[5];
				break;
			}
			return;
		}
		switch (faceChoice)
		{
		case 0:
			FaceMaterial.mainTexture = FaceTextures[0];
			break;
		case 1:
			FaceMaterial.mainTexture = FaceTextures[6];
			break;
		}
	}

	public virtual IEnumerator Outro()
	{
		print("OUTRO");
		// Freezes physics so the tween alone moves the player to 4 units past the EndLevel point
		// along gravity.
		rigidbody.velocity = Vector3.zero;
		rigidbody.isKinematic = true;
		Vector3 endPosition = GameObject.Find("EndLevel").transform.position;
		endPosition.y -= 4 * GravityDirection;
		iTween.MoveTo(gameObject, iTween.Hash("position", endPosition, "time", 0.5f));
		Board.transform.eulerAngles = Vector3.zero;
		// With inverted gravity the board is rolled 180° so it stays under the character.
		if (GravityDirection == -1)
		{
			Vector3 eulerAngles = Board.transform.eulerAngles;
			eulerAngles.z = 180f;
			Board.transform.eulerAngles = eulerAngles;
		}
		Character.animation.Play("LevelFinishOllie_copy");
		FaceMaterial.mainTexture = FaceTextures[2];
		EyeTexture = (Texture2D)EyeTextures[2];
		FacialAnimation.Me.AssignEyeTexture();
		FacialAnimation.Me.ResetBlink();
		yield return new WaitForSeconds(2.5f);
		FacialAnimation.Me.ForceBlink();
		Blink();
		yield return new WaitForSeconds(0.3f);
		FacialAnimation.Me.ForceBlink();
		Blink();
	}

	public virtual void PlaySound(int index)
	{
		// Indexes 0 to 3 map to door, jump, gear collect and landing sounds. Any other index plays
		// nothing.
		switch (index)
		{
		case 0:
			audio.PlayOneShot(DoorSound);
			break;
		case 1:
			audio.PlayOneShot(JumpSound);
			break;
		case 2:
			audio.PlayOneShot(GearCollectSound);
			break;
		case 3:
			audio.PlayOneShot(LandingSound);
			break;
		}
	}

	public virtual void Blink()
	{
		audio.PlayOneShot(BlinkSound);
	}

	public virtual void UpdateGravity()
	{
		// Eases the rotation a fraction of Time.deltaTime × 6 toward the gravity rotation each
		// step.
		newRotationAngle = Quaternion.Slerp(transform.rotation, GravityRotationAngle, Time.deltaTime * 6f);
		if (newRotationAngle != GravityRotationAngle)
		{
			transform.rotation = newRotationAngle;
		}
	}

	public virtual IEnumerator PlayerStomp()
	{
		StompSplashEmitter.Emit(1);
		Eyes.animation.Play("BigEyes");
		EyeTexture = (Texture2D)EyeTextures[2];
		FaceMaterial.mainTexture = FaceTextures[7];
		ChangeEyeTexture();
		// Clears vertical speed first so the 350 bounce along gravity-up is the same however fast
		// the player was falling.
		Vector3 velocity = rigidbody.velocity;
		velocity.y = 0f;
		rigidbody.velocity = velocity;
		rigidbody.AddForce(0f, 350 * GravityDirection, 0f);
		yield return new WaitForSeconds(1.5f);
		ChangeEyeTexture();
		ResetFaceTexture();
	}

	public virtual void Recoil()
	{
		// Zeroes all velocity, then pushes opposite the facing by RecoilAmount and 100 along
		// gravity-up. For example, the bazooka pushes with 200.
		rigidbody.velocity = Vector3.zero;
		rigidbody.AddForce(RecoilAmount * -direction, 100 * GravityDirection, 0f);
	}

	public virtual void UpdateGun()
	{
		// The gun hides after 51 physics steps without a shot, about one second at Unity's default
		// 0.02 s step.
		GunTimer++;
		if (GunTimer > 50)
		{
			GunTimer = 0;
			GunActive = false;
			CurrentGunObject.renderer.enabled = false;
		}
	}

	public virtual void DebugMoreAmmo()
	{
		currentAmmo = currentMaxAmmo;
		UpdateAmmo();
	}

	/// <summary>
	/// Saves currentAmmo under the current gun's key and reloads that gun's maximum. In a level it
	/// shows the result as current/max, such as "8/10".
	/// </summary>
	public virtual void UpdateAmmo()
	{
		switch (CurrentGun)
		{
		case 0:
			PlayerPrefs.SetInt("GunAmmo", currentAmmo);
			currentMaxAmmo = PlayerPrefs.GetInt("GunMaxAmmo");
			break;
		case 1:
			PlayerPrefs.SetInt("LaserAmmo", currentAmmo);
			currentMaxAmmo = PlayerPrefs.GetInt("LaserMaxAmmo");
			break;
		case 2:
			PlayerPrefs.SetInt("ShotgunAmmo", currentAmmo);
			currentMaxAmmo = PlayerPrefs.GetInt("ShotgunMaxAmmo");
			break;
		case 3:
			PlayerPrefs.SetInt("DoubleLaserAmmo", currentAmmo);
			currentMaxAmmo = PlayerPrefs.GetInt("DoubleLaserMaxAmmo");
			break;
		case 4:
			PlayerPrefs.SetInt("BazookaAmmo", currentAmmo);
			currentMaxAmmo = PlayerPrefs.GetInt("BazookaMaxAmmo");
			break;
		}
		if (LevelController.Manager)
		{
			Text_Ammo.Text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(currentAmmo.ToString(), "/"), currentMaxAmmo.ToString());
			Text_Ammo.gameObject.animation.Play();
		}
	}

	/// <summary>
	/// Adds the pickup and caps it at the current gun's saved maximum. For example, 8 + 5 with a
	/// maximum of 10 becomes 10.
	/// </summary>
	public virtual void GetAmmoCount(int ammo)
	{
		PlayerGetEnergyFX(EnergyCubeSound);
		currentAmmo += ammo;
		switch (CurrentGun)
		{
		case 0:
			if (currentAmmo > PlayerPrefs.GetInt("GunMaxAmmo"))
			{
				currentAmmo = PlayerPrefs.GetInt("GunMaxAmmo");
			}
			break;
		case 1:
			if (currentAmmo > PlayerPrefs.GetInt("LaserMaxAmmo"))
			{
				currentAmmo = PlayerPrefs.GetInt("LaserMaxAmmo");
			}
			break;
		case 2:
			if (currentAmmo > PlayerPrefs.GetInt("ShotgunMaxAmmo"))
			{
				currentAmmo = PlayerPrefs.GetInt("ShotgunMaxAmmo");
			}
			break;
		case 3:
			if (currentAmmo > PlayerPrefs.GetInt("DoubleLaserMaxAmmo"))
			{
				currentAmmo = PlayerPrefs.GetInt("DoubleLaserMaxAmmo");
			}
			break;
		case 4:
			if (currentAmmo > PlayerPrefs.GetInt("BazookaMaxAmmo"))
			{
				currentAmmo = PlayerPrefs.GetInt("BazookaMaxAmmo");
			}
			break;
		}
		UpdateAmmo();
	}

	/// <summary>
	/// One flag per HUD icon, in gun order 0 to 4.
	/// </summary>
	public virtual void ActivateGunIcon(bool val1, bool val2, bool val3, bool val4, bool val5)
	{
		if (LevelController.Manager)
		{
			IconBounceGun.renderer.enabled = val1;
			IconLaser.renderer.enabled = val2;
			IconShotgun.renderer.enabled = val3;
			IconDoubleLaser.renderer.enabled = val4;
			IconBazooka.renderer.enabled = val5;
		}
	}

	public virtual void HideAllGuns()
	{
		Weapon0.renderer.enabled = false;
		Weapon1.renderer.enabled = false;
		Weapon2.renderer.enabled = false;
		Weapon3.renderer.enabled = false;
		Weapon4.renderer.enabled = false;
	}

	public virtual void ChangeRobotoFaceSet()
	{
		FaceTextures = FaceSets[PlayerPrefs.GetInt("CurrentSuit")].FaceTextures;
	}

	public virtual void ChangeRobotoSuit()
	{
		// Everything optional is hidden first, and then only the parts of the saved board are
		// turned back on.
		RobotoSuit = PlayerPrefs.GetInt("CurrentSuit");
		Boards[0].renderer.enabled = false;
		Boards[1].renderer.enabled = false;
		Boards[2].renderer.enabled = false;
		Boards[3].renderer.enabled = false;
		Hover.renderer.enabled = false;
		HoverExhaust.SetActive(false);
		ExhaustFX2.gameObject.SetActive(false);
		for (int i = 0; i < BoardParticle.Length; i++)
		{
			BoardParticle[i].SetActive(false);
		}
		for (int j = 0; j < BoardTrail.Length; j++)
		{
			BoardTrail[j].SetActive(false);
		}
		switch (PlayerPrefs.GetInt("CurrentBoard"))
		{
		// Boards 0 to 3 and 6 share the hover board model and differ in exhaust material,
		// particles and burst. RobotoBoard keeps the board number for the texture lookup.
		case 0:
			Boards[0].renderer.enabled = true;
			RobotoBoard = PlayerPrefs.GetInt("CurrentBoard");
			Hover.renderer.enabled = true;
			HoverExhaust.SetActive(true);
			ExhaustFX.position = BoardFXTarget[0].position;
			ExhaustFX.rotation = BoardFXTarget[0].rotation;
			ExhaustFX.renderer.material = ExhaustFXMaterial[0];
			BoardParticle[0].SetActive(true);
			HoverBurst = HoverBurstParticle[0];
			break;
		case 1:
			Boards[0].renderer.enabled = true;
			RobotoBoard = PlayerPrefs.GetInt("CurrentBoard");
			Hover.renderer.enabled = true;
			HoverExhaust.SetActive(true);
			ExhaustFX.position = BoardFXTarget[0].position;
			ExhaustFX.rotation = BoardFXTarget[0].rotation;
			ExhaustFX.renderer.material = ExhaustFXMaterial[1];
			BoardParticle[1].SetActive(true);
			HoverBurst = HoverBurstParticle[1];
			break;
		case 2:
			Boards[0].renderer.enabled = true;
			RobotoBoard = PlayerPrefs.GetInt("CurrentBoard");
			Hover.renderer.enabled = true;
			HoverExhaust.SetActive(true);
			ExhaustFX.position = BoardFXTarget[0].position;
			ExhaustFX.rotation = BoardFXTarget[0].rotation;
			ExhaustFX.renderer.material = ExhaustFXMaterial[2];
			BoardParticle[2].SetActive(true);
			HoverBurst = HoverBurstParticle[2];
			break;
		case 3:
			Boards[0].renderer.enabled = true;
			RobotoBoard = PlayerPrefs.GetInt("CurrentBoard");
			Hover.renderer.enabled = true;
			HoverExhaust.SetActive(true);
			ExhaustFX.position = BoardFXTarget[0].position;
			ExhaustFX.rotation = BoardFXTarget[0].rotation;
			ExhaustFX.renderer.material = ExhaustFXMaterial[3];
			BoardParticle[3].SetActive(true);
			HoverBurst = HoverBurstParticle[3];
			break;
		// Boards 4, 5 and 7 use other models without hover parts and use body texture 9. Boards 4
		// and 7 also place the second exhaust.
		case 4:
			Boards[1].renderer.enabled = true;
			RobotoBoard = 9;
			ExhaustFX.position = BoardFXTarget[1].position;
			ExhaustFX.rotation = BoardFXTarget[1].rotation;
			ExhaustFX.renderer.material = ExhaustFXMaterial[4];
			ExhaustFX2.gameObject.SetActive(true);
			ExhaustFX2.position = BoardFXTarget[2].position;
			ExhaustFX2.rotation = BoardFXTarget[2].rotation;
			ExhaustFX2.renderer.material = ExhaustFXMaterial[4];
			BoardParticle[4].SetActive(true);
			HoverBurst = HoverBurstParticle[4];
			break;
		case 5:
			Boards[3].renderer.enabled = true;
			RobotoBoard = 9;
			ExhaustFX.position = BoardFXTarget[5].position;
			ExhaustFX.rotation = BoardFXTarget[5].rotation;
			ExhaustFX.renderer.material = ExhaustFXMaterial[5];
			BoardParticle[5].SetActive(true);
			HoverBurst = HoverBurstParticle[5];
			break;
		case 6:
			Boards[0].renderer.enabled = true;
			RobotoBoard = PlayerPrefs.GetInt("CurrentBoard");
			Hover.renderer.enabled = true;
			HoverExhaust.SetActive(true);
			ExhaustFX.position = BoardFXTarget[0].position;
			ExhaustFX.rotation = BoardFXTarget[0].rotation;
			ExhaustFX.renderer.material = ExhaustFXMaterial[6];
			BoardParticle[6].SetActive(true);
			HoverBurst = HoverBurstParticle[6];
			break;
		case 7:
			Boards[2].renderer.enabled = true;
			RobotoBoard = 9;
			ExhaustFX.position = BoardFXTarget[3].position;
			ExhaustFX.rotation = BoardFXTarget[3].rotation;
			ExhaustFX.renderer.material = ExhaustFXMaterial[7];
			ExhaustFX2.gameObject.SetActive(true);
			ExhaustFX2.position = BoardFXTarget[4].position;
			ExhaustFX2.rotation = BoardFXTarget[4].rotation;
			ExhaustFX2.renderer.material = ExhaustFXMaterial[7];
			BoardTrail[0].SetActive(true);
			BoardParticle[7].SetActive(true);
			HoverBurst = HoverBurstParticle[7];
			break;
		}
		// A board value outside 0 to 7 leaves every board hidden and keeps the previous
		// RobotoBoard.
		RobotoBoardMaterial.mainTexture = BodyTextures[RobotoBoard];
		RobotoSuitMaterial.mainTexture = BodyTextures[RobotoSuit];
		SetUpSuitModifier();
	}

	public virtual void ChangeGun()
	{
		// Hides every gun model. Each case then sets the chosen gun's projectile prefab, speed,
		// damage, sound, recoil and saved ammo.
		HideAllGuns();
		GunTimer = 0;
		GunActive = true;
		switch (CurrentGun)
		{
		case 0:
			CurrentGunObject = Weapon0;
			ProjectileResource = (Transform)Resources.Load("Objects/PlayerProjectile 0", typeof(Transform));
			projectileSpeed = 80;
			GunDamageAmount = 1f;
			ShootSound = BounceGunSound;
			RecoilAmount = 50;
			currentAmmo = PlayerPrefs.GetInt("GunAmmo");
			ActivateGunIcon(true, false, false, false, false);
			break;
		case 1:
			CurrentGunObject = Weapon1;
			ProjectileResource = (Transform)Resources.Load("Objects/PlayerProjectile 1", typeof(Transform));
			projectileSpeed = 120;
			GunDamageAmount = 1.2f;
			ShootSound = LaserSound;
			RecoilAmount = 75;
			currentAmmo = PlayerPrefs.GetInt("LaserAmmo");
			ActivateGunIcon(false, true, false, false, false);
			break;
		case 2:
			CurrentGunObject = Weapon2;
			ProjectileResource = (Transform)Resources.Load("Objects/PlayerProjectile 2", typeof(Transform));
			projectileSpeed = 70;
			GunDamageAmount = 2f;
			ShootSound = ShotgunSound;
			RecoilAmount = 150;
			currentAmmo = PlayerPrefs.GetInt("ShotgunAmmo");
			ActivateGunIcon(false, false, true, false, false);
			break;
		case 3:
			CurrentGunObject = Weapon3;
			ProjectileResource = (Transform)Resources.Load("Objects/PlayerProjectile 3", typeof(Transform));
			projectileSpeed = 120;
			GunDamageAmount = 1.2f;
			ShootSound = DoubleLaserSound;
			RecoilAmount = 100;
			currentAmmo = PlayerPrefs.GetInt("DoubleLaserAmmo");
			ActivateGunIcon(false, false, false, true, false);
			break;
		case 4:
			CurrentGunObject = Weapon4;
			ProjectileResource = (Transform)Resources.Load("Objects/PlayerProjectile 4", typeof(Transform));
			projectileSpeed = 110;
			GunDamageAmount = 4f;
			ShootSound = BazookaSound;
			RecoilAmount = 200;
			currentAmmo = PlayerPrefs.GetInt("BazookaAmmo");
			ActivateGunIcon(false, false, false, false, true);
			break;
		}
		// Saves the ammo back and refreshes the maximum and the HUD text.
		UpdateAmmo();
	}

	public virtual void SetUpSuitModifier()
	{
		// Each suit has a default max health that a matching Globals.Items entry overrides. The
		// value is only saved to PlayerPrefs; MaxPlayerHealth is read from there in Awake before
		// this runs.
		int maxHealth = 0;
		switch (RobotoSuit)
		{
		case 0:
			maxHealth = 3;
			if (Globals.Items.ContainsKey("Suit_00"))
			{
				maxHealth = ((GizmoInfo)Globals.Items["Suit_00"]).MaxHealth;
			}
			PlayerPrefs.SetInt("MaxPlayerHealth", maxHealth);
			break;
		case 1:
			maxHealth = 3;
			if (Globals.Items.ContainsKey("Suit_01"))
			{
				maxHealth = ((GizmoInfo)Globals.Items["Suit_01"]).MaxHealth;
			}
			PlayerPrefs.SetInt("MaxPlayerHealth", maxHealth);
			break;
		case 2:
			maxHealth = 3;
			if (Globals.Items.ContainsKey("Suit_02"))
			{
				maxHealth = ((GizmoInfo)Globals.Items["Suit_02"]).MaxHealth;
			}
			PlayerPrefs.SetInt("MaxPlayerHealth", maxHealth);
			break;
		case 3:
			maxHealth = 4;
			if (Globals.Items.ContainsKey("Suit_03"))
			{
				maxHealth = ((GizmoInfo)Globals.Items["Suit_03"]).MaxHealth;
			}
			PlayerPrefs.SetInt("MaxPlayerHealth", maxHealth);
			break;
		case 4:
			maxHealth = 4;
			if (Globals.Items.ContainsKey("Suit_04"))
			{
				maxHealth = ((GizmoInfo)Globals.Items["Suit_04"]).MaxHealth;
			}
			PlayerPrefs.SetInt("MaxPlayerHealth", maxHealth);
			break;
		case 5:
			maxHealth = 5;
			if (Globals.Items.ContainsKey("Suit_05"))
			{
				maxHealth = ((GizmoInfo)Globals.Items["Suit_05"]).MaxHealth;
			}
			PlayerPrefs.SetInt("MaxPlayerHealth", maxHealth);
			break;
		case 6:
			maxHealth = 6;
			if (Globals.Items.ContainsKey("Suit_06"))
			{
				maxHealth = ((GizmoInfo)Globals.Items["Suit_06"]).MaxHealth;
			}
			PlayerPrefs.SetInt("MaxPlayerHealth", maxHealth);
			break;
		case 7:
			maxHealth = 4;
			if (Globals.Items.ContainsKey("Suit_07"))
			{
				maxHealth = ((GizmoInfo)Globals.Items["Suit_07"]).MaxHealth;
			}
			PlayerPrefs.SetInt("MaxPlayerHealth", maxHealth);
			break;
		case 8:
			maxHealth = 3;
			if (Globals.Items.ContainsKey("Suit_08"))
			{
				maxHealth = ((GizmoInfo)Globals.Items["Suit_08"]).MaxHealth;
			}
			PlayerPrefs.SetInt("MaxPlayerHealth", maxHealth);
			break;
		}
		// Each board sets a hover bonus and stomp damage, again overridden by Globals.Items. Board
		// 8 has no defaults and keeps the earlier values.
		switch (PlayerPrefs.GetInt("CurrentBoard"))
		{
		case 0:
			RobotoBoardModifier = 0f;
			StompDamageAmount = 2f;
			if (Globals.Items.ContainsKey("Board_00"))
			{
				RobotoBoardModifier = ((GizmoInfo)Globals.Items["Board_00"]).HoverDistance;
			}
			if (Globals.Items.ContainsKey("Board_00"))
			{
				StompDamageAmount = ((GizmoInfo)Globals.Items["Board_00"]).StompDamage;
			}
			break;
		case 1:
			RobotoBoardModifier = 0f;
			StompDamageAmount = 3f;
			if (Globals.Items.ContainsKey("Board_01"))
			{
				RobotoBoardModifier = ((GizmoInfo)Globals.Items["Board_01"]).HoverDistance;
			}
			if (Globals.Items.ContainsKey("Board_01"))
			{
				StompDamageAmount = ((GizmoInfo)Globals.Items["Board_01"]).StompDamage;
			}
			break;
		case 2:
			RobotoBoardModifier = 0.2f;
			StompDamageAmount = 1f;
			if (Globals.Items.ContainsKey("Board_02"))
			{
				RobotoBoardModifier = ((GizmoInfo)Globals.Items["Board_02"]).HoverDistance;
			}
			if (Globals.Items.ContainsKey("Board_02"))
			{
				StompDamageAmount = ((GizmoInfo)Globals.Items["Board_02"]).StompDamage;
			}
			break;
		case 3:
			RobotoBoardModifier = 0.4f;
			StompDamageAmount = 1f;
			if (Globals.Items.ContainsKey("Board_03"))
			{
				RobotoBoardModifier = ((GizmoInfo)Globals.Items["Board_03"]).HoverDistance;
			}
			if (Globals.Items.ContainsKey("Board_03"))
			{
				StompDamageAmount = ((GizmoInfo)Globals.Items["Board_03"]).StompDamage;
			}
			break;
		case 4:
			RobotoBoardModifier = 0f;
			StompDamageAmount = 6f;
			if (Globals.Items.ContainsKey("Board_04"))
			{
				RobotoBoardModifier = ((GizmoInfo)Globals.Items["Board_04"]).HoverDistance;
			}
			if (Globals.Items.ContainsKey("Board_04"))
			{
				StompDamageAmount = ((GizmoInfo)Globals.Items["Board_04"]).StompDamage;
			}
			break;
		case 5:
			RobotoBoardModifier = 0.2f;
			StompDamageAmount = 2f;
			if (Globals.Items.ContainsKey("Board_05"))
			{
				RobotoBoardModifier = ((GizmoInfo)Globals.Items["Board_05"]).HoverDistance;
			}
			if (Globals.Items.ContainsKey("Board_05"))
			{
				StompDamageAmount = ((GizmoInfo)Globals.Items["Board_05"]).StompDamage;
			}
			break;
		case 6:
			RobotoBoardModifier = 0.2f;
			StompDamageAmount = 3f;
			if (Globals.Items.ContainsKey("Board_06"))
			{
				RobotoBoardModifier = ((GizmoInfo)Globals.Items["Board_06"]).HoverDistance;
			}
			if (Globals.Items.ContainsKey("Board_06"))
			{
				StompDamageAmount = ((GizmoInfo)Globals.Items["Board_06"]).StompDamage;
			}
			break;
		case 7:
			RobotoBoardModifier = 0.6f;
			StompDamageAmount = 7f;
			if (Globals.Items.ContainsKey("Board_07"))
			{
				RobotoBoardModifier = ((GizmoInfo)Globals.Items["Board_07"]).HoverDistance;
			}
			if (Globals.Items.ContainsKey("Board_07"))
			{
				StompDamageAmount = ((GizmoInfo)Globals.Items["Board_07"]).StompDamage;
			}
			break;
		case 8:
			if (Globals.Items.ContainsKey("Board_08"))
			{
				RobotoBoardModifier = ((GizmoInfo)Globals.Items["Board_08"]).HoverDistance;
			}
			if (Globals.Items.ContainsKey("Board_08"))
			{
				StompDamageAmount = ((GizmoInfo)Globals.Items["Board_08"]).StompDamage;
			}
			break;
		}
		// For example, board 2 adds 0.2, so HoverCounter starts at 0.6 + 0.2 = 0.8 seconds.
		HoverTimeInAir += RobotoBoardModifier;
		HoverCounter = HoverTimeInAir;
	}

	public virtual IEnumerator TakeDamage(float DamageAmount)
	{
		// An active shield absorbs the hit and only plays a sound. A hit already in progress
		// ignores new ones.
		if (ShieldOn)
		{
			audio.PlayOneShot(ShieldSound);
		}
		else if (!PlayerHit)
		{
			PlayerHit = true;
			hitRecover = Time.time + 0.15f;
			audio.PlayOneShot(HitSound);
			Character.animation.CrossFade("Hit", 0.2f);
			HitSplashEmitter.Emit(1);
			Eyes.animation.Play("BigEyes");
			EyeTexture = (Texture2D)EyeTextures[2];
			FaceMaterial.mainTexture = FaceTextures[7];
			ChangeEyeTexture();
			EnergyMeterAnimation.Play();
			// Knockback is 200 in the air and 500 on the ground, scaled by the damage. For
			// example, 500 × 1.5 = 750.
			KnockbackAmount = 200;
			if (onGround)
			{
				KnockbackAmount = 500;
			}
			KnockbackAmount = (int)(KnockbackAmount * DamageAmount);
			// The check uses health before this hit. A hit taken at 1 or more knocks the player
			// back, and a hit taken at 0 or less explodes the player.
			if (PlayerHealth > 0.01f)
			{
				// UpdateHealthMeter adds DamageAmount to health exactly as given.
				StartCoroutine(UpdateHealthMeter(DamageAmount));
				rigidbody.velocity = Vector3.zero;
				rigidbody.AddForce(KnockbackAmount * HitDirection, 300 * GravityDirection, 0f);
			}
			else
			{
				StartCoroutine(ExplodePlayer());
			}
			yield return new WaitForSeconds(1f);
			HitSplashEmitter.emit = false;
			ChangeEyeTexture();
			ResetFaceTexture();
		}
	}

	public virtual IEnumerator ExplodePlayer()
	{
		CreateExplosionFX();
		PlayerDead = true;
		MakeInvisible();
		// Counts the failed attempt in PlayerPrefs, then loads LevelEnd after 2 seconds.
		int totalAttempts = PlayerPrefs.GetInt("TotalAttempts");
		totalAttempts++;
		PlayerPrefs.SetInt("TotalAttempts", totalAttempts);
		PlayDeathSound();
		yield return new WaitForSeconds(2f);
		Application.LoadLevel("LevelEnd");
	}

	public virtual void MakeInvisible()
	{
		int i = 0;
		// Uses the renderer list cached in Awake, so child renderers added later stay visible.
		int count = PlayerRenderers.Length;
		while (i < count)
		{
			Renderer renderer = (Renderer)PlayerRenderers[i];
			renderer.enabled = false;
			i++;
		}
		Shadow.enabled = false;
	}

	public virtual void PlayDeathSound()
	{
		audio.PlayOneShot(DeathSound);
	}

	public virtual void UpdateHit()
	{
		// Clears the hit state once the 0.15 seconds set in TakeDamage have passed.
		if (!(Time.time > hitRecover))
		{
			return;
		}
		PlayerHit = false;
		hitCounter = 0;
	}

	public virtual void PlayerContinueGear(int amount)
	{
		// Marks the first amount gear icons as collected. The amount must not exceed Gears.Length.
		TotalGears = amount;
		for (int i = 0; i < amount; i++)
		{
			Gears[i].renderer.material = GearGoldMaterial;
		}
	}

	public virtual IEnumerator ShowGears()
	{
		GearHolder.animation.Play("GearHolderDown");
		StartCoroutine(FinishPlayerGetGear());
		// Pulses the uncollected icons from the end. For example, with 5 icons and 3 gears, icons
		// 4 and 3 pulse.
		int GearsLeft = Gears.Length - TotalGears;
		yield return new WaitForSeconds(0.75f);
		if (GearsLeft > 0)
		{
			audio.PlayOneShot(GearAlarmSound);
		}
		for (int i = 0; i < GearsLeft; i++)
		{
			Gears[Gears.Length - i - 1].animation.Play("PulseGearGUI");
		}
	}

	public virtual IEnumerator PlayerGetGear()
	{
		audio.PlayOneShot(GearSound);
		GearUpMaterial.SetColor("_TintColor", new Color(1f, 0.69f, 0f));
		// Turns and offsets the effect by gravity, giving yaw -180 and z -3 under normal gravity.
		int gearYaw = 180 * -GravityDirection;
		Vector3 localEulerAngles = GearUpFX.localEulerAngles;
		localEulerAngles.y = gearYaw;
		GearUpFX.localEulerAngles = localEulerAngles;
		int gearOffsetZ = 3 * -GravityDirection;
		Vector3 localPosition = GearUpFX.localPosition;
		localPosition.z = gearOffsetZ;
		GearUpFX.localPosition = localPosition;
		GearUpFX.animation.Play("idle");
		GearUpEmitter.Emit(50);
		GearHolder.animation.Play("GearHolderDown");
		Eyes.animation.Play("BigEyes");
		TotalGears++;
		// Collecting the last gear opens the exit and unlocks the EndLevel object.
		if (TotalGears == Gears.Length)
		{
			ExitOpen = true;
			GameObject.Find("EndLevel").SendMessage("TurnOffLock");
		}
		EyeTexture = (Texture2D)EyeTextures[3];
		FaceMaterial.mainTexture = FaceTextures[2];
		ChangeEyeTexture();
		StartCoroutine(FinishPlayerGetGear());
		yield return new WaitForSeconds(0.75f);
		GearUpMaterial.SetColor("_TintColor", new Color(0f, 0f, 0f));
		// After 0.75 seconds the icon for the newest gear turns gold.
		Gears[TotalGears - 1].renderer.material = GearGoldMaterial;
		Gears[TotalGears - 1].animation.Play("SquashHit_Unit2");
		audio.PlayOneShot(GearCollectSound);
		yield return new WaitForSeconds(0.25f);
		Gears[TotalGears - 1].animation.Play("RotateGearGUI");
	}

	public virtual IEnumerator FinishPlayerGetGear()
	{
		yield return new WaitForSeconds(2f);
		ChangeEyeTexture();
		ResetFaceTexture();
		GearHolder.animation.Play("GearHolderUp");
	}

	public virtual IEnumerator PlayerGetCoin(int CoinAmount)
	{
		audio.PlayOneShot(CoinSound);
		CoinSplashEmitter.Emit(1);
		// The first coin while the holder is inactive is counted after 0.5 seconds, and later
		// coins are counted immediately. Each total is saved.
		if (!CoinHolderActive)
		{
			yield return new WaitForSeconds(0.5f);
			TotalCoins += CoinAmount;
			PlayerPrefs.SetInt("PlayerCoins", TotalCoins);
		}
		else
		{
			TotalCoins += CoinAmount;
			PlayerPrefs.SetInt("PlayerCoins", TotalCoins);
		}
		CoinHolderTimer = 0;
		CoinHolderActive = true;
	}

	public virtual void UpdateCoinHolder()
	{
		// Counts physics steps and wraps to 0 after 300. PlayerGetCoin resets it.
		CoinHolderTimer++;
		if (CoinHolderTimer > 300)
		{
			CoinHolderTimer = 0;
		}
	}

	public virtual void PlayerGetEnergyCube(float amount)
	{
		PlayerGetEnergyFX(EnergyCubeSound);
		// Adds the amount to health and shakes the meter.
		StartCoroutine(UpdateHealthMeter(amount));
		EnergyMeterAnimation.Play();
	}

	public virtual void PlayerGetEnergyBall(float amount)
	{
		LevelManager.EnergyCollected++;
		PlayerGetEnergyFX(EnergyBallSound);
	}

	public virtual void PlayerGetEnergyFX(AudioClip sound)
	{
		// Lightning starts only when no shield is up. The counter restarts so UpdateEnergyBall
		// shows it for another 41 steps.
		if (!ShieldOn)
		{
			EnergyBallActive = true;
			LightningParticles.Play();
		}
		EnergyBallCounter = 0;
		audio.PlayOneShot(sound);
		Eyes.animation.Play("BigEyes");
		EyeTexture = (Texture2D)EyeTextures[2];
		FaceMaterial.mainTexture = FaceTextures[3];
		ChangeEyeTexture();
	}

	public virtual IEnumerator UpdateHealthMeter(float amount)
	{
		// Health is an int, so fractions are cut off. For example, 3 + (-1.5) = 1.5 becomes 1.
		// Only the maximum is clamped.
		PlayerHealth = (int)(PlayerHealth + amount);
		if (PlayerHealth > MaxPlayerHealth)
		{
			PlayerHealth = MaxPlayerHealth;
		}
		float healthFraction = (float)PlayerHealth / MaxPlayerHealth;
		HealthBar.Value = healthFraction;
		// Health below 2 turns the bar red and starts the pulse in FixedUpdate.
		if (PlayerHealth < 2)
		{
			HealthMeterLow = true;
			CurrentHealthColour = DangerHealthColour;
			HealthBar.Color = CurrentHealthColour;
		}
		else
		{
			HealthMeterLow = false;
			CurrentHealthColour = DefaultHealthColour;
			HealthBar.Color = CurrentHealthColour;
		}
		// Only the first call within the cooldown waits 1.5 seconds to reset the face, and in that
		// case the save below waits too. UpdateResetFaceCounter reopens the cooldown after 101
		// steps.
		if (CanResetFace)
		{
			CanResetFace = false;
			yield return new WaitForSeconds(1.5f);
			ResetFaceTexture();
		}
		PlayerPrefs.SetInt("PlayerHealth", PlayerHealth);
		PlayerPrefs.Save();
	}

	public virtual void UpdateResetFaceCounter()
	{
		ResetFaceCounter++;
		if (ResetFaceCounter > 100)
		{
			CanResetFace = true;
			ResetFaceCounter = 0;
		}
	}

	public virtual void HealthMeterPulse()
	{
		// PingPong runs from 0 to 0.2 and back, and dividing by 0.2 gives 0 to 1, so the colour
		// cycles every 0.4 seconds.
		float t = Mathf.PingPong(Time.time, 0.2f) / 0.2f;
		EnergyMaterial.color = Color.Lerp(EnergyColorStart, EnergyColorEnd, t);
	}

	public virtual void UpdateEnergyBall()
	{
		EnergyBallCounter++;
		// Lightning stops after 41 physics steps.
		if (EnergyBallCounter > 40)
		{
			LightningParticles.Stop();
			EnergyBallCounter = 0;
			EnergyBallActive = false;
		}
	}

	public virtual void GetMagnet()
	{
		print("GOT MAGNET!!!");
		HasMagnet = true;
		MagnetParticles.Play();
		PlayerGetEnergyFX(EnergyCubeSound);
	}

	public virtual void MakeSparks()
	{
		// The bound is redrawn on every check as 2 or 3, so two or three sparks spawn. They ignore
		// the player's collider and fly forward and along gravity-up.
		for (int i = 0; i < UnityEngine.Random.Range(2, 4); i++)
		{
			InstantitedSparkFX = (Transform)UnityEngine.Object.Instantiate(SparkFXResource, SparkFXTarget.position, Quaternion.identity);
			int sparkSpeed = UnityEngine.Random.Range(1, 30);
			Physics.IgnoreCollision(InstantitedSparkFX.gameObject.collider, collider);
			InstantitedSparkFX.rigidbody.velocity = new Vector3(rigidbody.velocity.x + sparkSpeed, (sparkSpeed + 20) * GravityDirection, sparkSpeed);
		}
	}

	public virtual void ActivateRampShield()
	{
		// Fade-in starts from black. UpdateRampShield runs while RampActive is true.
		RampFadeIn = true;
		RampFadeOut = false;
		RampActive = true;
		CurrentRampColor = Color.black;
		RampRenderer.enabled = true;
		RampShieldFX.emit = true;
	}

	public virtual void DeActivateRampShield()
	{
		RampFadeIn = false;
		RampFadeOut = true;
		RampShieldFX.emit = false;
	}

	public virtual void UpdateRampShield()
	{
		// Scrolls the texture 2.5 times per second.
		RampoffsetY = Mathf.Repeat(Time.time * 2.5f, 1f);
		RampMaterial.SetTextureOffset("_MainTex", new Vector2(0f, RampoffsetY));
		if (RampFadeIn)
		{
			// Eases toward the remembered colour and stops fading once it matches.
			CurrentRampColor = Color.Lerp(CurrentRampColor, DefaultRampColor, Time.deltaTime * 10f);
			RampMaterial.SetColor("_TintColor", CurrentRampColor);
			if (CurrentRampColor == DefaultRampColor)
			{
				RampFadeIn = false;
			}
		}
		if (RampFadeOut)
		{
			// Fades to black more slowly, then hides the shield and stops its updates.
			CurrentRampColor = Color.Lerp(CurrentRampColor, Color.black, Time.deltaTime * 5f);
			RampMaterial.SetColor("_TintColor", CurrentRampColor);
			if (CurrentRampColor == Color.black)
			{
				RampFadeOut = false;
				RampActive = false;
				RampRenderer.enabled = false;
			}
		}
	}

	public virtual void CreateLandingFX()
	{
		// Tilts the emitter with the board. Particles move 10 units along the facing and upward
		// opposite the tilt sign; since Mathf.Sign(0) is 1, flat ground gives -1.
		Vector3 eulerAngles = LandingFX.transform.eulerAngles;
		eulerAngles.z = newRotation;
		LandingFX.transform.eulerAngles = eulerAngles;
		int velocityX = 10 * direction;
		Vector3 localVelocity = LandingFX.localVelocity;
		localVelocity.x = velocityX;
		LandingFX.localVelocity = localVelocity;
		float velocityY = 0f - Mathf.Sign(newRotation);
		localVelocity = LandingFX.localVelocity;
		localVelocity.y = velocityY;
		LandingFX.localVelocity = localVelocity;
		LandingFX.Emit(10);
		// Sparks appear only when the FogOn preference is exactly 1.
		if (PlayerPrefs.GetFloat("FogOn") == 1f)
		{
			MakeSparks();
		}
		// Blocks further landing effects and sliding stops for LandingRate seconds.
		NextLanding = Time.time + LandingRate;
	}

	public virtual void CreateExplosionFX()
	{
		Transform debris = null;
		// Each death piece flies out at up to 150 along gravity-up, spins, and is destroyed after
		// 3 seconds.
		for (int i = 0; i < DeathObject.Length; i++)
		{
			debris = (Transform)UnityEngine.Object.Instantiate(DeathObject[i], base.transform.position, Quaternion.identity);
			debris.rigidbody.velocity = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(0.2f, 1f) * GravityDirection, UnityEngine.Random.Range(-1f, 1f)) * 150f;
			debris.rigidbody.angularVelocity = new Vector3(UnityEngine.Random.Range(-0.5f, 0.5f), UnityEngine.Random.Range(-0.5f, 0.5f), UnityEngine.Random.Range(-0.5f, 0.5f)) * 150f;
			UnityEngine.Object.Destroy(debris.gameObject, 3f);
		}
		Transform deathFX = (Transform)UnityEngine.Object.Instantiate((Transform)Resources.Load("FX/PlayerDeathFX", typeof(Transform)));
		deathFX.position = base.transform.position;
		// One loose gear is thrown per collected gear.
		for (int i = 0; i < TotalGears; i++)
		{
			debris = (Transform)UnityEngine.Object.Instantiate(GearObject, base.transform.position, Quaternion.identity);
			debris.rigidbody.velocity = new Vector3(UnityEngine.Random.Range(-0.3f, 0.3f), UnityEngine.Random.Range(0.9f, 1.1f) * GravityDirection, UnityEngine.Random.Range(0.05f, 0.1f)) * 150f;
			debris.rigidbody.angularVelocity = new Vector3(UnityEngine.Random.Range(-0.5f, 0.5f), UnityEngine.Random.Range(-0.5f, 0.5f), UnityEngine.Random.Range(-0.5f, 0.5f)) * 300f;
			UnityEngine.Object.Destroy(debris.gameObject, 3f);
		}
	}

	public virtual IEnumerator SlidingStop()
	{
		// movement.x points against the current slide, so this force brakes. The landing effect
		// plays once per 0.5 second window.
		rigidbody.AddForce(Vector3.right * movement.x * 1.5f);
		if (!SlidingStopActive)
		{
			SlidingStopActive = true;
			CreateLandingFX();
		}
		yield return new WaitForSeconds(0.5f);
		SlidingStopActive = false;
	}

	public virtual void UpdateExhaust()
	{
		// Faster motion, clamped between 10 and 40, makes the exhaust pulse faster.
		ExhaustVelocity = Mathf.Clamp(Mathf.Abs(rigidbody.velocity.x), 10f, 40f);
		ExhaustFXScale = Mathf.Lerp(ExhaustFXScale, 1f + 0.5f * ExhaustModifier, Time.deltaTime * ExhaustVelocity);
		// The target is 1.5 or 0.5, and it flips on passing 1.4 or 0.6, which keeps the scale
		// swinging. Both exhausts get half the scale on x.
		if (ExhaustFXScale > 1.4f || ExhaustFXScale < 0.6f)
		{
			ExhaustModifier *= -1;
		}
		float exhaustScaleX = ExhaustFXScale / 2f;
		Vector3 localScale = ExhaustFX.localScale;
		localScale.x = exhaustScaleX;
		ExhaustFX.localScale = localScale;
		float exhaust2ScaleX = ExhaustFXScale / 2f;
		localScale = ExhaustFX2.localScale;
		localScale.x = exhaust2ScaleX;
		ExhaustFX2.localScale = localScale;
	}

	public virtual void UpdateTrail()
	{
		Color color = Trail.material.GetColor("_TintColor");
		// When active, the trail turns yellow and lengthens toward 2 seconds, then deactivates
		// once past 1.9.
		if (TrailActive)
		{
			color = Color.Lerp(color, Color.yellow, Time.deltaTime * 20f);
			Trail.material.SetColor("_TintColor", color);
			Trail.time = Mathf.Lerp(Trail.time, 2f, Time.deltaTime * 20f);
			if (!(Trail.time < 1.9f))
			{
				TrailActive = false;
			}
		}
		else
		{
			// When inactive, the trail fades to black and shortens toward 0.1 once its green value
			// is nearly gone.
			color = Color.Lerp(color, Color.black, Time.deltaTime * 5f);
			Trail.material.SetColor("_TintColor", color);
			if (color.g < 0.05f)
			{
				Trail.time = Mathf.Lerp(Trail.time, 0.1f, Time.deltaTime * 10f);
			}
		}
	}

	public virtual void OnCollisionStay(Collision collision)
	{
		// Any contact counts as ground, including walls and ceilings. Only the first contact point
		// sets the board tilt.
		if (!PlayerDead)
		{
			onGround = true;
			canJump = true;
			inAirCounter = 0f;
			contactStay = collision.contacts[0];
			CalculateNewRotation(contactStay.normal);
		}
	}

	public virtual void CalculateNewRotation(Vector3 Normal)
	{
		// Flat ground gives a normal at 90° to transform.right, so the tilt is 0. For example, a
		// normal at 70° with direction -1 gives 1 × (70 - 90) = -20°.
		newRotation = -direction * (Vector3.Angle(Normal, transform.right) - 90f);
		float boardTilt = Mathf.LerpAngle(BoardTransform.localEulerAngles.z, newRotation, Time.deltaTime * 5f);
		Vector3 eulerAngles = BoardTransform.localEulerAngles;
		eulerAngles.z = boardTilt;
		BoardTransform.localEulerAngles = eulerAngles;
		BoardRelativeRight = -BoardTransform.TransformDirection(Vector3.right);
	}

	public virtual IEnumerator OnCollisionEnter(Collision collision)
	{
		// Picks the jump animation for the next takeoff.
		randomJump = UnityEngine.Random.Range(0, 4);
		if (!(inAirCounter <= 0.5f))
		{
			audio.PlayOneShot(LandingSound);
		}
		// A landing after more than 0.3 seconds in the air, on anything not tagged Enemy, tilts
		// the board, changes the face and refills the hover time. A fall longer than 2 seconds
		// also splashes.
		if (!(inAirCounter <= 0.3f) && !(collision.gameObject.tag == "Enemy"))
		{
			Character.animation.Play("landRight");
			contactEnter = collision.contacts[0];
			CalculateNewRotation(contactEnter.normal);
			if (!(Time.time <= NextLanding))
			{
				CreateLandingFX();
			}
			EyeTexture = (Texture2D)EyeTextures[5];
			FaceMaterial.mainTexture = FaceTextures[6];
			ChangeEyeTexture();
			if (!(inAirCounter <= 2f))
			{
				LandingSplashEmitter.Emit(1);
			}
			HoverCounter = HoverTimeInAir;
			inAirCounter = 0f;
			yield return new WaitForSeconds(0.3f);
			ChangeEyeTexture();
			ResetFaceTexture();
		}
	}

	public virtual void OnCollisionExit()
	{
		// Leaving any collider marks the player airborne, even while touching another.
		// OnCollisionStay sets the flag again on the next step.
		SuperJumpSpeedModifier = 0;
		onGround = false;
		NextLanding = Time.time;
	}

	public virtual void OnApplicationQuit()
	{
		// Restores the default textures on the shared face and suit materials, which were changed
		// at runtime.
		FaceMaterial.mainTexture = FaceTextures[0];
		RobotoSuitMaterial.mainTexture = BodyTextures[0];
	}

	public virtual void XperiaPlaySetup(int KeyBoardOn)
	{
		// A value of 1 clears the mobile flag. Any other value restores the platform check from
		// Awake.
		if (KeyBoardOn == 1)
		{
			iPhone = false;
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			iPhone = true;
		}
	}
}
