// Shared level helper: a level scene as a level holds it. Derive from LevelTest, call BuildLevel(), add the
// level's own objects (Box for a static box, Trigger for a trigger with a script), then run the loop
// (Engine.Run / RunSeconds). Fields reach the parts: Player, PlayerControl, LevelManager, LevelController,
// Scroll (SideScroll on the main camera "Camera", under NoiseNode), Floor, the HUD and the virtual controls
// (Stick, Left, Right, Jump, Action). Settle() runs until the player stands on the floor and its intro delay
// (border clamp) is over. Saved state the level reads (CurrentSuit, CurrentBoard, ammo, health, controls) goes
// in PlayerPrefs before BuildLevel; unset, health is 3 of 3 and the controls are shown with the joystick
// (InputControlsManager only turns the renderers of hidden controls off; they still work). The spark prefab
// the landing effects load is placed. The level runs toward -x (the camera faces -z): right moves to lower x.
using UnityEngine;

public abstract class LevelTest : EngineTest
{
	protected GameObject Player, Floor, NoiseNode, Controls, Hud;
	protected PlayerControl PlayerControl;
	protected LevelManager LevelManager;
	protected LevelController LevelController;
	protected SideScroll Scroll;
	protected Camera MainCamera;
	protected VCAnalogJoystickBase Stick;
	protected VCButtonBase Left, Right, Jump, Action;

	static T Part<T>(string name, GameObject parent = null) where T : Component { return Make(name, parent).AddComponent<T>(); }
	static GameObject Shown(string name, GameObject parent = null) { GameObject go = Make(name, parent); go.AddComponent<Renderer>(); return go; }
	static T[] Many<T>(int n, System.Func<int, T> make) { T[] a = new T[n]; for(int i = 0; i < n; i++) a[i] = make(i); return a; }
	static Texture2D[] Textures(int n) { return Many(n, i => new Texture2D(4, 4)); }

	// A static box (no rigidbody), or a trigger, at the given centre.
	protected static GameObject Box(string name, Vector3 at, Vector3 size, bool trigger = false, GameObject parent = null)
	{
		GameObject go = Make(name, parent);
		go.transform.position = at;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return go;
	}

	protected static T Trigger<T>(string name, Vector3 at, Vector3 size) where T : Component { return Box(name, at, size, true).AddComponent<T>(); }

	// The player's projectile as the game's assets hold it: a rigidbody box with its death burst and trail.
	protected static ProjectilePlayer Projectile(string path)
	{
		GameObject go = Make("PlayerProjectile");
		go.tag = "PlayerProjectile";
		go.AddComponent<BoxCollider>();
		go.AddComponent<Rigidbody>().useGravity = false;
		go.AddComponent<AudioSource>();
		ProjectilePlayer p = go.AddComponent<ProjectilePlayer>();
		p.DeathFXEmitter = Make("DeathFX", go).AddComponent<ParticleEmitter>();
		p.DeathFXEmitter.gameObject.AddComponent<AudioSource>();
		p.Trail = Make("Trail", go);
		Resources.Place(path, go);
		return p;
	}

	protected void BuildLevel(string level = "Level1-1", float startX = 0f)
	{
		Application.SetStartLevel(level);
		if(!PlayerPrefs.HasKey("MaxPlayerHealth")) PlayerPrefs.SetInt("MaxPlayerHealth", 3);
		if(!PlayerPrefs.HasKey("PlayerHealth")) PlayerPrefs.SetInt("PlayerHealth", 3);
		if(!PlayerPrefs.HasKey("ControlsVisible")) PlayerPrefs.SetInt("ControlsVisible", 1);
		if(!PlayerPrefs.HasKey("JoystickControls")) PlayerPrefs.SetInt("JoystickControls", 1);
		Floor = Box("Floor", new Vector3(0f, -1f, 0f), new Vector3(2000f, 2f, 20f));

		// The camera: NoiseNode (NoiseMovement) holding "Camera" (MainCamera, SideScroll, the soundtrack, OutroScreen).
		NoiseNode = Make("NoiseNode");
		NoiseNode.AddComponent<NoiseMovement>();
		GameObject cam = Make("Camera", NoiseNode);
		cam.tag = "MainCamera";
		cam.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
		MainCamera = cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		Scroll = cam.AddComponent<SideScroll>();
		Scroll.RightBorder = -1000;
		Scroll.LeftBorder = 1000;
		Make("OutroScreen", cam);

		// RunTimeScripts with the HUD the controller hands to the player.
		GameObject runTime = Make("RunTimeScripts");
		LevelManager = runTime.AddComponent<LevelManager>();
		LevelController = runTime.AddComponent<LevelController>();
		LevelController lc = LevelController;
		Hud = Make("HUD");
		lc.PanelManager = Part<UIPanelManager>("Panels", Hud);
		Part<UIPanelBase>("Intro Panel", lc.PanelManager.gameObject);
		Part<UIPanelBase>("Main Panel", lc.PanelManager.gameObject);
		lc.AnimIntro = new AnimationClip { length = 0.5f };
		lc.QuitScreen = Make("QuitScreen", Hud);
		lc.QuitScreen.SetActive(false);
		lc.Sound_BackButton = runTime.AddComponent<AudioSource>();
		lc.Button_Pause = Part<UIButton>("Button_Pause", Hud);
		lc.FadeObj = Shown("Fade", Hud);
		lc.GearGUI = Part<Animation>("GearGUI", Hud).gameObject;
		lc.CoinGUI = Shown("CoinGUI", Hud);
		lc.EnergyMeterGUI = Part<Animation>("EnergyMeterGUI", Hud).gameObject;
		lc.PlayerEnergy = Shown("PlayerEnergy", Hud);
		lc.Text_Ammo = Part<SpriteText>("Text_Ammo", Hud);
		lc.Text_Ammo.gameObject.AddComponent<Animation>();
		lc.GunSmall = Shown("IconGunSmall", Hud);
		lc.GunLaser = Shown("IconGunLaser", Hud);
		lc.GunShotGun = Shown("IconGunShotgun", Hud);
		lc.GunDbLaser = Shown("IconGunDbLaser", Hud);
		lc.GunBazooka = Shown("IconGunBazooka", Hud);
		lc.HealthBarsSliders = Many(5, i => Part<UISlider>("HealthBar" + (i + 3), Hud));
		lc.HealthBars = Many(5, i => lc.HealthBarsSliders[i].gameObject);

		// The player and the named parts its Awake finds.
		Player = Make("Player");
		Player.tag = "Player";
		Player.transform.position = new Vector3(startX, 2f, 0f);
		Player.AddComponent<BoxCollider>().size = new Vector3(2f, 4f, 2f);
		Player.AddComponent<Rigidbody>().mass = 0.1f;
		Player.AddComponent<AudioSource>();
		Make("cameraTarget", Player);
		Part<Projector>("Shadow", Player);
		Part<ParticleEmitter>("LandingSplash", Player);
		Part<ParticleEmitter>("HitSplash", Player);
		Make("SparkTarget", Player);
		Part<ParticleEmitter>("GearUpFX", Part<Animation>("GearUp", Player).gameObject);
		Part<ParticleEmitter>("CoinSplash", Player);
		Part<ParticleEmitter>("StompSplash", Player);
		GameObject board = Make("Board", Player);
		GameObject body = Make("Roboto3D", board);
		body.AddComponent<Animation>();
		Shown("Roboto_Head", body);
		GameObject eyes = Shown("RobotoEyes", body);
		eyes.AddComponent<Animation>();
		eyes.AddComponent<FacialAnimation>().textures = Textures(2);
		Shown("Hover", board);
		Shown("ExhaustHover", board);
		Part<ParticleSystem>("HoverBurst 1", board);
		Make("SlideSmoke", board);
		Part<ParticleEmitter>("LandingFX", board);
		Shown("PlayerEnergyBall", Player).AddComponent<AudioSource>();
		Part<TrailRenderer>("PlayerTrail", Player);
		Shown("Exhaust", board);
		Shown("Exhaust2", board);
		Shown("RampShield", Player);
		Part<ParticleEmitter>("RampShieldFX", Player);
		GameObject gun = Shown("Gun", body);
		gun.AddComponent<Animation>();
		foreach(string model in new[] { "GunSmall", "Gun_Laser", "Gun_Shotgun", "Gun_LaserDouble", "Gun_Bazooka" }) Shown(model, gun);
		Make("ProjectileTarget", gun);
		Part<ParticleEmitter>("ShootBlankFX", gun);

		GameObject spark = Make("SparkRB");
		spark.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
		spark.AddComponent<Rigidbody>();
		Resources.Place("FX/SparkRB", spark);

		// The player's inspector fields: suits, boards and their effects, faces, gears and sounds.
		PlayerControl pc = PlayerControl = Player.AddComponent<PlayerControl>();
		pc.FaceSets = Many(9, i => new FaceSkinSets { FaceTextures = Textures(8) });
		pc.EyeTextures = Textures(6);
		pc.BodyTextures = Textures(10);
		pc.GearUpMaterial = new Material();
		pc.GearGoldMaterial = new Material();
		pc.RobotoSuitMaterial = new Material();
		pc.RobotoBoardMaterial = new Material();
		pc.FaceMaterial = new Material();
		pc.Boards = Many(4, i => Shown("BoardModel" + i, board));
		pc.BoardFXTarget = Many(6, i => Make("BoardFXTarget" + i, board).transform);
		pc.ExhaustFXMaterial = Many(8, i => new Material());
		pc.BoardParticle = Many(8, i => Make("BoardParticle" + i, board));
		pc.BoardTrail = new[] { Make("BoardTrail", board) };
		pc.HoverBurstParticle = Many(8, i => Part<ParticleSystem>("HoverBurst" + i, board));
		pc.LightningParticles = Part<ParticleSystem>("Lightning", Player);
		pc.MagnetParticles = Part<ParticleSystem>("MagnetFX", Player);
		pc.HoverSound = Part<AudioSource>("HoverSound", Player).gameObject;
		pc.HoverSound.audio.clip = new AudioClip();
		pc.Gears = Many(3, i => { GameObject g = Shown("GearGUI" + i, lc.GearGUI); g.AddComponent<Animation>(); return g; });
		pc.DeathObject = new Transform[0];
		pc.JumpSound = new AudioClip { name = "Jump" };
		pc.LandingSound = new AudioClip { name = "Landing" };

		// The on-screen controls under InputControlsManager, which shows the joystick or the d-pad as saved.
		Controls = Make("Controls");
		InputControlsManager input = Controls.AddComponent<InputControlsManager>();
		Stick = Control<VCAnalogJoystickBase>("joystick");
		Left = Control<VCButtonBase>("left");
		Right = Control<VCButtonBase>("right");
		Jump = Control<VCButtonBase>("jump");
		Action = Control<VCButtonBase>("action");
		input.Joystick = Stick.gameObject;
		input.DPadLeft = Left.gameObject;
		input.DPadRight = Right.gameObject;
		input.JumpButton = Jump.gameObject;
		input.ActionButton = Action.gameObject;
	}

	T Control<T>(string vcName) where T : MonoBehaviour
	{
		GameObject go = Shown("VC_" + vcName, Controls);
		T control = go.AddComponent<T>();
		if(control is VCButtonBase b) b.vcName = vcName;
		else (control as VCAnalogJoystickBase).vcName = vcName;
		return control;
	}

	// Runs until the player stands on the floor and the intro delay that starts the border clamp is over.
	protected void Settle() { Engine.RunSeconds(1.2f); }
}
