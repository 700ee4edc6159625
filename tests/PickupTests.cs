// Jobs 7 and 8: shooting with guns and ammo; the pickups, the blocks that release them and the counters.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public abstract class PickupLevel : LevelTest
{
	// A pickup: its script on a trigger box with its collect burst; parentObject is the given root or the box.
	protected static T Pickup<T>(string name, Vector3 at, GameObject root = null) where T : MonoBehaviour
	{
		GameObject go = Box(name, at, Vector3.one * (root ? 1f : 2f), true, root);
		Renderer look = go.AddComponent<Renderer>();
		ParticleEmitter fx = Make("CollectFX", go).AddComponent<ParticleEmitter>();
		T p = go.AddComponent<T>();
		foreach((string field, object value) in new (string, object)[] { ("parentObject", root ?? go), ("CollectFXEmitter", fx), ("CubeRenderer", look), ("CoinRenderer", look), ("lifetimeAmount", 10f), ("amount", 5) })
			typeof(T).GetField(field)?.SetValue(p, value);
		return p;
	}

	// The prefab a block releases from Resources: a rigidbody box holding the pickup's trigger.
	protected static T Released<T>(string path) where T : MonoBehaviour
	{
		GameObject root = Make(Path.GetFileName(path));
		root.AddComponent<BoxCollider>().size = Vector3.one * 2f;
		root.AddComponent<Rigidbody>();
		root.AddComponent<AudioSource>();
		T p = Pickup<T>("PickUp", Vector3.zero, root);
		Resources.Place(path, root);
		return p;
	}

	protected static PowerUpBlock Block(PowerUpType type, Vector3 at)
	{
		GameObject go = Box("PowerUpBlock", at, Vector3.one * 4f);
		go.AddComponent<AudioSource>();
		GameObject look = Make("VisualBox", go);
		look.AddComponent<Animation>();
		look.AddComponent<Renderer>().materials = new[] { new Material(), new Material(), new Material() };
		PowerUpBlock block = go.AddComponent<PowerUpBlock>();
		block.type = type;
		return block;
	}

	// A bullet block as a level holds it, firing the block-shot prefab.
	protected static BulletBlock ShotBlock(BulletType type, Vector3 at)
	{
		BulletBlock block = Box("BulletBlock", at, Vector3.one * 4f).AddComponent<BulletBlock>();
		block.type = type;
		block.gameObject.AddComponent<AudioSource>();
		block.VisualObject = Make("VisualBox", block.gameObject).AddComponent<Animation>().transform;
		block.Projectile = Projectile("Objects/BlockShot").transform;
		return block;
	}

	protected static GameObject[] Live(string name) { return Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Where(t => t.name == name).Select(t => t.gameObject).ToArray(); }

	protected static void Tap(UIButton button) { POINTER_INFO p = new POINTER_INFO(); p.evt = POINTER_INFO.INPUT_EVENT.TAP; button.OnInput(ref p); }

	// One press of the action button: GetInput reads it in Update, FixedUpdate fires on the next step.
	protected void Fire() { Action.Pressed = true; Engine.Run(1); Action.Pressed = false; Engine.Run(1); }

	protected void Ammo(string gun, int ammo, int max) { PlayerPrefs.SetInt(gun + "Ammo", ammo); PlayerPrefs.SetInt(gun + "MaxAmmo", max); }
}

public class ShootingTests : PickupLevel
{
	[Fact]
	public void FiringSpendsAmmoAndLaunchesTheProjectile()
	{
		Ammo("Gun", 5, 20);
		Projectile("Objects/PlayerProjectile 0");
		BuildLevel();
		Settle();
		Fire();
		Engine.Run(10);
		Assert.Equal(4, PlayerPrefs.GetInt("GunAmmo"));
		Assert.Equal("4/20", LevelController.Text_Ammo.Text);
		GameObject shot = Assert.Single(Live("PlayerProjectile(Clone)"));
		Assert.Equal(-80f, shot.rigidbody.velocity.x);
		Assert.True(shot.transform.position.x < -10f);
		NoErrors();
	}

	[Fact]
	public void WithoutAmmoTheGunFiresBlank()
	{
		Ammo("Gun", 0, 20);
		Projectile("Objects/PlayerProjectile 0");
		BuildLevel();
		Settle();
		Fire();
		Assert.Empty(Live("PlayerProjectile(Clone)"));
		Assert.Equal(0, PlayerPrefs.GetInt("GunAmmo"));
		Assert.Equal(10, GameObject.Find("ShootBlankFX").particleEmitter.EmittedCount);
		NoErrors();
	}

	// The pause menu's gun buttons: only owned guns are enabled; choosing one loads its ammo and its projectile.
	[Fact]
	public void ChangingGunTakesOnlyOwnedGuns()
	{
		PlayerPrefs.SetInt("Shotgun", 1);
		Ammo("Gun", 5, 20);
		Ammo("Laser", 7, 20);
		Ammo("Shotgun", 9, 30);
		BuildLevel();
		LevelController lc = LevelController;
		Make("Pause Panel", lc.PanelManager.gameObject).AddComponent<UIPanelBase>();
		lc.GunCursorE = Make("GunCursor", Hud).transform;
		UIButton Gun(string method) { UIButton b = Make(method, Hud).AddComponent<UIButton>(); b.scriptWithMethodToInvoke = lc; b.methodToInvoke = method; return b; }
		lc.Button_BounceGunE = Gun("GunSelect_BounceGun");
		lc.Button_LaserE = Gun("GunSelect_Laser");
		lc.Button_ShotgunE = Gun("GunSelect_Shotgun");
		lc.Button_DoubleLaserE = Gun("GunSelect_DoubleLaser");
		lc.Button_BazookaE = Gun("GunSelect_Bazooka");
		lc.ToggleButton_Joystick = Make("Joystick", Hud).AddComponent<UIStateToggleBtn>();
		lc.ToggleButton_ControlsVisible = Make("ControlsVisible", Hud).AddComponent<UIStateToggleBtn>();
		lc.ToggleButton_Effects = Make("Effects", Hud).AddComponent<UIStateToggleBtn>();
		lc.ToggleButton_Sound = Make("Sound", Hud).AddComponent<UIStateToggleBtn>();
		lc.Button_Pause.scriptWithMethodToInvoke = lc;
		lc.Button_Pause.methodToInvoke = "Pause";
		Settle();
		Tap(lc.Button_Pause);
		Tap(lc.Button_LaserE);
		Assert.Equal(0, PlayerControl.CurrentGun);
		Assert.Equal("5/20", lc.Text_Ammo.Text);
		Tap(lc.Button_ShotgunE);
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentGun"));
		Assert.Equal("9/30", lc.Text_Ammo.Text);
		Assert.True(lc.GunShotGun.renderer.enabled);
		Assert.False(lc.GunSmall.renderer.enabled);
		NoErrors();
	}

	[Fact]
	public void AnAmmoCubeFillsUpToTheMaximum()
	{
		Ammo("Gun", 15, 20);
		BuildLevel();
		Settle();
		Pickup<PickUp_EnergyCube>("EnergyCube", Player.transform.position);
		Engine.RunSeconds(1f);
		Assert.Equal(20, PlayerPrefs.GetInt("GunAmmo"));
		Assert.Equal("20/20", LevelController.Text_Ammo.Text);
		Assert.Empty(Live("EnergyCube"));
		NoErrors();
	}

	// A shot loses one life per hit and dies at its last; a shot that hits nothing dies after its lifetime.
	[Fact]
	public void AShotDiesAtItsLastHitOrAfterItsLifetime()
	{
		Ammo("Gun", 5, 20);
		ProjectilePlayer prefab = Projectile("Objects/PlayerProjectile 0");
		prefab.lifeAmount = 2f;
		prefab.lifeTime = 1f;
		BuildLevel();
		Box("Wall1", new Vector3(-10f, 2f, 0f), new Vector3(1f, 10f, 10f));
		Box("Wall2", new Vector3(-40f, 2f, 0f), new Vector3(1f, 10f, 10f));
		Settle();
		Fire();
		ProjectilePlayer shot = Live("PlayerProjectile(Clone)")[0].GetComponent<ProjectilePlayer>();
		ParticleEmitter death = shot.DeathFXEmitter;
		Engine.Run(8);
		Assert.Equal(1f, shot.lifeAmount);
		Engine.Run(20);
		Assert.Empty(Live("PlayerProjectile(Clone)"));
		Assert.True(death.EmittedCount >= 10);
		Assert.Null(death.transform.parent);

		Object.Destroy(GameObject.Find("Wall1"));
		Object.Destroy(GameObject.Find("Wall2"));
		Fire();
		Engine.RunSeconds(0.8f);
		Assert.Single(Live("PlayerProjectile(Clone)"));
		Engine.RunSeconds(0.3f);
		Assert.Empty(Live("PlayerProjectile(Clone)"));
		NoErrors();
	}
}

public class PickupTests : PickupLevel
{
	// The coin counter as the HUD holds it: on CoinGUI, showing a number.
	SpriteText Counter()
	{
		CoinCounter counter = LevelController.CoinGUI.AddComponent<CoinCounter>();
		LevelController.CoinGUI.AddComponent<Animation>();
		counter.Display = Make("Text_Coins", LevelController.CoinGUI).AddComponent<SpriteText>();
		counter.Display.Text = "0";
		return counter.Display;
	}

	[Fact]
	public void TouchingACoinAddsItsValueToTheSavedCoins()
	{
		PlayerPrefs.SetInt("PlayerCoins", 100);
		BuildLevel();
		SpriteText shown = Counter();
		Settle();
		Assert.Equal("100", shown.Text);
		Pickup<PickUp_Coin>("Coin", Player.transform.position);
		Engine.RunSeconds(1f);
		Assert.Equal(105, PlayerPrefs.GetInt("PlayerCoins"));
		Assert.Equal("105", shown.Text);
		Assert.Empty(Live("Coin"));
		NoErrors();
	}

	[Fact]
	public void ABatteryHealsUpToTheMaximumHealth()
	{
		PlayerPrefs.SetInt("PlayerHealth", 1);
		BuildLevel();
		Settle();
		Assert.Equal(1f / 3f, LevelController.HealthMeter.Value, 3);
		Pickup<PickUp_Batt>("EnergyBatt", Player.transform.position);
		Engine.RunSeconds(2.5f);
		Assert.Equal(3, PlayerPrefs.GetInt("PlayerHealth"));
		Assert.Equal(1f, LevelController.HealthMeter.Value);
		Assert.Equal(PlayerControl.DefaultHealthColour, LevelController.HealthMeter.Color);
		NoErrors();
	}

	// Gears and energy balls placed in the level make its totals; those the player touches are counted.
	[Fact]
	public void CollectedGearsAndEnergyCountTowardTheLevelTotals()
	{
		BuildLevel();
		foreach(float x in new[] { -6f, -26f, -300f }) Trigger<PickUp_Gear>("Gear", new Vector3(x, 2f, 0f), Vector3.one * 2f).tag = "PickUp";
		PickUp_Energy ball = Trigger<PickUp_Energy>("EnergyBall", new Vector3(-3f, 2f, 0f), Vector3.one * 2f);
		ball.tag = "PickUp";
		ball.CollectFXEmitter = Make("CollectFX", ball.gameObject).AddComponent<ParticleEmitter>();
		Settle();
		Stick.AxisX = 1f;
		Engine.RunUntil(() => Player.transform.position.x < -30f, 500);
		Stick.AxisX = 0f;
		Engine.RunSeconds(1.2f);
		Assert.Equal(3f, LevelManager.LevelGears);
		Assert.Equal(2, PlayerControl.TotalGears);
		Assert.Equal(1f, LevelManager.LevelEnergy);
		Assert.Equal(1f, LevelManager.EnergyCollected);
		Assert.Same(PlayerControl.GearGoldMaterial, PlayerControl.Gears[1].renderer.sharedMaterial);
		Assert.NotSame(PlayerControl.GearGoldMaterial, PlayerControl.Gears[2].renderer.sharedMaterial);
		NoErrors();
	}

	// Hit by the player's shots, a block releases its pickup once; later hits find it spent.
	[Fact]
	public void APowerUpBlockReleasesItsPickupOnce()
	{
		Ammo("Gun", 5, 20);
		Projectile("Objects/PlayerProjectile 0");
		Released<PickUp_Batt>("Objects/EnergyBatt");
		BuildLevel();
		PowerUpBlock block = Block(PowerUpType.EnergyBatt, new Vector3(-12f, 2f, 0f));
		Settle();
		Fire();
		Engine.Run(10);
		GameObject batt = Assert.Single(Live("EnergyBatt(Clone)"));
		Assert.True(batt.rigidbody.velocity.y > 0f);
		Fire();
		Engine.Run(10);
		Assert.Single(Live("EnergyBatt(Clone)"));
		Assert.Single(block.audio.PlayedOneShots);
		NoErrors();
	}

	// Hit by the player's shot, a bullet block fires its projectile along the hit and rearms 0.3 s later.
	[Fact]
	public void ABulletBlockFiresAlongTheHit()
	{
		Ammo("Gun", 5, 20);
		Projectile("Objects/PlayerProjectile 0");
		BuildLevel();
		ShotBlock(BulletType.Single, new Vector3(-12f, 2f, 0f));
		Settle();
		Fire();
		Fire();
		Engine.Run(30);
		Fire();
		Engine.Run(20);
		GameObject[] shots = Live("PlayerProjectile(Clone)").Where(s => s.rigidbody.velocity.x == -20f).ToArray();
		Assert.Equal(2, shots.Length);
		NoErrors();
	}

	// Hit from below by the player, a triple block fires up and to both sides; its shots spare the block and each other.
	[Fact]
	public void ATripleBulletBlockFiresShotsThatSpareTheBlockAndEachOther()
	{
		ShotBlock(BulletType.Triple, new Vector3(0f, 10f, 0f));
		GameObject player = Box("Player", new Vector3(0f, 5f, 0f), new Vector3(2f, 4f, 2f));
		player.tag = "Player";
		player.AddComponent<Rigidbody>().velocity = new Vector3(0f, 10f, 0f);
		Engine.RunUntil(() => Live("PlayerProjectile(Clone)").Length > 0, 50);
		Engine.Run(2);
		ProjectilePlayer[] shots = Live("PlayerProjectile(Clone)").Select(s => s.GetComponent<ProjectilePlayer>()).ToArray();
		Assert.Equal(new[] { -10f, 0f, 10f }, shots.Select(s => s.rigidbody.velocity.x).OrderBy(x => x));
		Assert.All(shots, s => Assert.True(s.rigidbody.velocity.y > 0f && s.lifeAmount == 5f));
		NoErrors();
	}

	// A points platform scores the player's landing by its distance from the centre, once: landing again adds nothing.
	[Fact]
	public void APointsPlatformScoresOnlyTheFirstLanding()
	{
		GameObject platform = Make("Platform");
		platform.transform.localScale = new Vector3(10f, 1f, 4f);
		platform.AddComponent<BoxCollider>();
		platform.AddComponent<Renderer>();
		PlatformPoints score = platform.AddComponent<PlatformPoints>();
		GameObject player = Box("Player", new Vector3(2.5f, 3f, 0f), new Vector3(1f, 2f, 1f));
		player.tag = "Player";
		player.AddComponent<Rigidbody>();
		Engine.RunSeconds(1f);
		Assert.Equal(500, score.points);
		player.rigidbody.velocity = new Vector3(0f, 5f, 0f);
		Engine.RunSeconds(2f);
		Assert.Equal(500, score.points);
		NoErrors();
	}

	// With the served drop chances, Random blocks choose ammo, health, magnet and coins in those shares.
	[Fact]
	public void RandomBlocksFollowTheServedChances()
	{
		foreach(string line in File.ReadAllLines("webdata/roboto_getRouletteValues_LIVE.php").Where(l => l.Contains('|')))
			Globals.DropChance[line.Split('|')[0]] = float.Parse(line.Split('|')[1]);
		PowerUpBlock[] blocks = Enumerable.Range(0, 1000).Select(i => Block(PowerUpType.Random, new Vector3(10f * i, 50f, 0f))).ToArray();
		Engine.Run(1);
		int Share(PowerUpType t) { return blocks.Count(b => b.type == t); }
		Assert.InRange(Share(PowerUpType.Energy), 140, 260);
		Assert.InRange(Share(PowerUpType.EnergyBatt), 140, 260);
		Assert.InRange(Share(PowerUpType.Magnet), 60, 140);
		Assert.InRange(Share(PowerUpType.MultiBolt), 420, 580);
		NoErrors();
	}

	// A magnet pickup gives the player the magnet, whose field pulls a coin in to be collected.
	[Fact]
	public void AMagnetPullsCoinsToThePlayer()
	{
		BuildLevel();
		Settle();
		GameObject root = Make("CoinRoot");
		root.transform.position = Player.transform.position + new Vector3(-20f, 0f, 0f);
		root.AddComponent<Rigidbody>().useGravity = false;
		Pickup<PickUp_Coin>("Coin", root.transform.position, root).PickUpRigidBody = root.rigidbody;
		Engine.RunSeconds(1f);
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerCoins"));
		Pickup<PickUp_Magnet>("Magnet", Player.transform.position);
		Engine.RunSeconds(3f);
		Assert.True(PlayerControl.HasMagnet);
		Assert.Equal(5, PlayerPrefs.GetInt("PlayerCoins"));
		NoErrors();
	}
}
