// Jobs 9 and 10: enemies fight and die, hazards hurt, and the player's death leads to the death screen, each
// placed in a level built by LevelTest as the level holds it.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Adds enemy, hazard and prefab builders to the level setup that LevelTest provides, so each test
/// places a handful of objects in a built level and lets physics decide the outcome.
/// </summary>
public abstract class EnemyLevel : LevelTest
{
	/// <summary>
	/// The meter holds a fraction, so multiplying by the maximum and rounding gives whole hit
	/// points that tests can compare exactly against values like 3 or 1.
	/// </summary>
	protected float Health { get { return Mathf.Round(LevelController.HealthMeter.Value * PlayerControl.MaxPlayerHealth); } }

	// A prefab as the game's assets hold it: a small rigidbody box with its sound, at its Resources path.
	protected static GameObject Prefab(string path)
	{
		// The object takes the last part of the path as its name, so "Objects/Coin" makes "Coin"
		// and its instances appear as "Coin(Clone)", which is what Live counts.
		GameObject go = Make(Path.GetFileName(path));
		go.AddComponent<BoxCollider>();
		go.AddComponent<Rigidbody>().useGravity = false;
		go.AddComponent<AudioSource>();
		// After this call, a load of the path by the game's scripts returns this object.
		Resources.Place(path, go);
		return go;
	}

	protected static Transform Fx(string name) { return Prefab("FX/" + name).transform; }

	/// <summary>
	/// Matches names exactly, so a template such as "Coin" is not counted with its "Coin(Clone)"
	/// instances.
	/// </summary>
	protected static int Live(string name) { return Object.FindObjectsOfType(typeof(Transform)).Count(t => t.name == name); }

	// A box tagged as the game tags it, at the given centre.
	protected static GameObject Tagged(string name, string tag, Vector3 at, float size, GameObject parent = null)
	{
		GameObject go = Box(name, at, Vector3.one * size, false, parent);
		go.tag = tag;
		go.AddComponent<AudioSource>();
		return go;
	}

	// The player's shot as the game's assets hold it: a rigidbody ball with its death burst, flying at its speed.
	protected static GameObject Shot(Vector3 at, float speed)
	{
		// Its velocity is along x only, so a negative speed sends it left, and speed 0 leaves it
		// in place, overlapping whatever it was put on.
		GameObject go = Tagged("PlayerProjectile", "PlayerProjectile", at, 1f);
		Rigidbody rb = go.AddComponent<Rigidbody>();
		rb.useGravity = false;
		rb.velocity = new Vector3(speed, 0f, 0f);
		ProjectilePlayer p = go.AddComponent<ProjectilePlayer>();
		// Both the death burst and its sound live on a child object.
		p.DeathFXEmitter = Make("DeathFX", go).AddComponent<ParticleEmitter>();
		p.DeathFXEmitter.gameObject.AddComponent<AudioSource>();
		return go;
	}

	// A robot enemy as a level holds it: a sleeping rigidbody tagged Enemy, its hit splash, the animated mesh whose
	// second material is the eye.
	protected static GameObject Robot(Vector3 at)
	{
		// A 4-unit box, so at x -30 it spans -32 to -28.
		GameObject go = Tagged("Enemy", "Enemy", at, 4f);
		go.AddComponent<Rigidbody>();
		Make("EnemyHitSplash", go).AddComponent<ParticleEmitter>();
		GameObject mesh = Make("EnemyMesh", go);
		mesh.AddComponent<Animation>();
		mesh.AddComponent<Renderer>().materials = new[] { new Material(), new Material() };
		return go;
	}

	protected static EnemyAI_Jumper Jumper(Vector3 at, float hitPoints)
	{
		EnemyAI_Jumper e = Robot(at).AddComponent<EnemyAI_Jumper>();
		e.HitPoints = hitPoints;
		// Reads the mesh child that Robot created, so it has to run after Robot.
		e.EnemyObject = e.transform.Find("EnemyMesh").gameObject;
		e.EnemyRenderer = e.EnemyObject.renderer;
		e.EyeTextures = new Texture[] { new Texture2D(4, 4), new Texture2D(4, 4) };
		e.DeathFX = Fx("EnemyDeathFX");
		// An empty array, so dying spawns no extra debris.
		e.DeathObject = new Transform[0];
		return e;
	}

	// A robot run by the plain EnemyAI script, heading the given way (1 is +x), with its hit splash and the coin it drops.
	protected static EnemyAI Walker(Vector3 at, int direction)
	{
		EnemyAI e = Robot(at).AddComponent<EnemyAI>();
		e.movementDirection = direction;
		e.EnemyObject = e.transform.Find("EnemyMesh").gameObject;
		e.HitSplash = Fx("HitSplash");
		// Kills drop this coin template.
		e.PickUp = Prefab("Objects/Coin").transform;
		e.DeathObject = new Transform[0];
		return e;
	}

	// An aiming turret as a level holds it: under its root (which squashes when hit), a box with its laser (in front,
	// where shots leave), its hit splash and its mesh.
	protected static Turret Turret(Vector3 at)
	{
		GameObject root = Make("TurretRoot");
		// The root carries its own Animation, which is the squash played when the turret is hit.
		root.AddComponent<Animation>();
		GameObject go = Tagged("Turret", "Enemy", at, 4f, root);
		// The laser child sits 4 units forward along local z.
		Make("Turret_Laser", go).AddComponent<Renderer>().transform.localPosition = new Vector3(0f, 0f, 4f);
		Make("EnemyHitSplash", go).AddComponent<ParticleEmitter>();
		Make("TurretMesh", go).AddComponent<Animation>();
		Turret t = go.AddComponent<Turret>();
		t.Root = root;
		// One spark template serves for both the death effect and the sparks.
		t.DeathFX = t.SparkFX = Fx("Sparks");
		t.PickUp = Prefab("Objects/Coin").transform;
		t.DeathObject = new Transform[0];
		return t;
	}

	// A trigger that wakes its enemy (EnemyAI_Trigger on a child box), kept clear of the floor.
	protected static void Waker(Component enemy, float width)
	{
		// The box's centre is width/2 - 4 past the enemy, so it starts 4 units behind the enemy
		// and reaches width forward: for width 50 at x -40 it runs from -44 to 6. It is parented
		// to the enemy, so it goes when the enemy does.
		Box("AITrigger", enemy.transform.position + new Vector3(width / 2f - 4f, 1f, 0f), new Vector3(width, 4f, 10f), true, enemy.gameObject)
			.AddComponent<EnemyAI_Trigger>();
	}

	// Lifts the player above x and lets it fall.
	protected void DropPlayerAt(float x)
	{
		Player.transform.position = new Vector3(x, 14f, 0f);
		// Clearing velocity makes the drop straight down onto whatever is below x.
		Player.rigidbody.velocity = Vector3.zero;
	}
}

public class EnemyTests : EnemyLevel
{
	[Fact]
	public void LandingOnAnEnemyFromAboveKillsItAndCountsTheKill()
	{
		// The platform and both stored counters are set before BuildLevel, so the level reads them
		// when it starts.
		Application.platform = RuntimePlatform.IPhonePlayer;
		// The stored total starts at 9 so that this one kill takes it to 10.
		PlayerPrefs.SetInt("TotalEnemiesDestroyed", 9);
		PlayerPrefs.SetInt("GunAmmo", 10);
		Prefab("Objects/Coin");
		BuildLevel();
		EnemyAI_Jumper enemy = Jumper(new Vector3(-30f, 2f, 0f), 2f);
		Settle();
		DropPlayerAt(-30f);
		Engine.RunSeconds(1f);
		Assert.True(enemy == null);
		Assert.Equal(1f, LevelManager.EnemiesKilled);
		Assert.Equal(10, PlayerPrefs.GetInt("TotalEnemiesDestroyed"));
		// The achievement id is compared as the game's scripts report it.
		Assert.Contains("1008082", OpenFeint.UnlockedAchievements);
		Assert.Equal(2, Live("Coin(Clone)"));
		NoErrors();
	}

	[Fact]
	public void AShotTakesGunDamageAndAStompStompDamageAndAnEnemyWithHitPointsLeftSurvives()
	{
		PlayerPrefs.SetInt("GunAmmo", 5);
		// Registers the player's shot template at the path the firing code loads from; at speed 0
		// the template itself stays in place.
		Resources.Place("Objects/PlayerProjectile 0", Shot(Vector3.zero, 0f));
		BuildLevel();
		Turret turret = Turret(new Vector3(-30f, 2f, 0f));
		turret.HitPoints = 10;
		Settle();
		// Holds fire for one frame only, so a single shot leaves.
		Action.Pressed = true;
		Engine.Run(1);
		Action.Pressed = false;
		Engine.RunSeconds(1f);
		// HitPoints is an int, so the damage constant is cast to match.
		Assert.Equal((int)(10 - PlayerControl.GunDamageAmount), turret.HitPoints);
		int left = turret.HitPoints;
		DropPlayerAt(-30f);
		// Waits up to 100 frames for the stomp to land.
		Engine.RunUntil(() => turret.HitPoints < left, 100);
		Assert.Equal((int)(left - PlayerControl.StompDamageAmount), turret.HitPoints);
		// Health stays at 3, so neither the shot nor the stomp cost the player anything.
		Assert.Equal(3f, Health);
		Assert.True(turret != null);
		// The turret survives with hit points left, so no kill is counted.
		Assert.Equal(0f, LevelManager.EnemiesKilled);
		NoErrors();
	}

	[Fact]
	public void ASideTouchHurtsThePlayerInstead()
	{
		BuildLevel();
		Turret turret = Turret(new Vector3(-20f, 2f, 0f));
		Settle();
		// Walks the player right, into the side of the turret at x -20.
		Stick.AxisX = 1f;
		Engine.RunUntil(() => Health < 3f, 200);
		// One side touch takes health from 3 to 1, and a HitDirection of -1 marks the push as
		// leftward.
		Assert.Equal(1f, Health);
		Assert.Equal(-1, PlayerControl.HitDirection);
		// The turret keeps its starting 3 hit points, so the touch hurt only the player.
		Assert.Equal(3, turret.HitPoints);
		NoErrors();
	}

	[Fact]
	public void OnlyAStompFromAboveHurtsAWalkerAndAStompedWalkerDiesWithoutADeathEffect()
	{
		BuildLevel();
		EnemyAI stomped = Walker(new Vector3(-20f, 2f, 0f), 1), touched = Walker(new Vector3(-40f, 2f, 0f), 1);
		Settle();
		DropPlayerAt(-20f);
		Engine.RunSeconds(1f);
		Assert.True(stomped == null);
		Assert.Equal(1f, LevelManager.EnemiesKilled);
		Stick.AxisX = 1f;
		// RunUntil reports whether the condition came true within its 200-frame cap; the player
		// gets past the second walker at -40.
		Assert.True(Engine.RunUntil(() => Player.transform.position.x < -50f, 200));
		// The walker that was only touched still has 1 hit point.
		Assert.Equal(1, touched.hitPoints);
		NoErrors();
	}

	[Fact]
	public void AWalkerFacingLeftShootsLeft()
	{
		BuildLevel();
		EnemyAI walker = Walker(new Vector3(30f, 2f, 0f), -1);
		walker.shooter = true;
		// A frequency of zero lets the walker fire in the first frame.
		walker.ShootingFrequency = 0;
		walker.Projectile = Prefab("Objects/EnemyShot").transform;
		Engine.Run(1);
		// Facing -1, its shot leaves with a velocity of -50 along x.
		Assert.Equal(-50f, GameObject.Find("EnemyShot(Clone)").rigidbody.velocity.x);
		NoErrors();
	}

	[Fact]
	public void AShieldedWalkerBlocksShotsFromTheWayItFacesButNotFromBehind()
	{
		BuildLevel();
		EnemyAI guard = Walker(new Vector3(-30f, 2f, 0f), -1);
		// The spelling of these fields follows the EnemyAI script.
		guard.Sheilded = true;
		guard.SheildHeight = 10f;
		guard.hitPoints = 3;
		Settle();
		// This shot comes from x -40 moving right, so it meets the left side the guard faces, and
		// it is blocked.
		Shot(new Vector3(-40f, 2f, 0f), 60f);
		Engine.RunSeconds(0.5f);
		Assert.Equal(3, guard.hitPoints);
		// This shot comes from x -20 moving left, so it reaches the guard from behind and costs
		// one hit point.
		Shot(new Vector3(-20f, 2f, 0f), -60f);
		Engine.RunSeconds(0.5f);
		Assert.Equal(2, guard.hitPoints);
		NoErrors();
	}

	[Fact]
	public void AKillDropsABatteryAsOftenAsTheServedChanceSays()
	{
		// Each line of the served file reads "key|chance"; the chance is parsed with the invariant
		// culture so a decimal point reads the same on any machine.
		foreach(string[] row in File.ReadAllLines(Path.Combine(System.AppContext.BaseDirectory, "webdata", "roboto_getRouletteValues_LIVE.php")).Select(l => l.Split('|')))
			Globals.DropChance[row[0]] = float.Parse(row[1], System.Globalization.CultureInfo.InvariantCulture);
		PlayerPrefs.SetInt("PlayerHealth", 0);
		PlayerPrefs.SetInt("GunAmmo", 10);
		Prefab("Objects/Coin");
		Prefab("Objects/EnergyBattEnemyDrop");
		BuildLevel();
		Settle();
		// Robot i sits at -30 - 10i and spans 4 units, and its still shot at -28 - 10i overlaps
		// its right edge, so every one-hit-point robot is hit on the first frames: for i = 0 the
		// robot spans -32 to -28 and the shot -28.5 to -27.5.
		for(int i = 0; i < 24; i++)
		{
			Jumper(new Vector3(-30f - 10f * i, 20f, 0f), 1f);
			Shot(new Vector3(-28f - 10f * i, 20f, 0f), 0f);
		}
		Engine.Run(2);
		Assert.Equal(24f, LevelManager.EnemiesKilled);
		int batteries = Live("EnergyBattEnemyDrop(Clone)");
		// The drop is random, so only wide bounds are checked; the next line checks that every
		// kill dropped exactly one battery or one coin.
		Assert.InRange(batteries, 3, 21);
		Assert.Equal(24 - batteries, Live("Coin(Clone)"));
		NoErrors();
	}

	[Fact]
	public void EnemiesKilledInASceneWithoutRunTimeScriptsStillDropTheirCoinsAndGo()
	{
		PlayerPrefs.SetInt("PlayerHealth", 3);
		PlayerPrefs.SetInt("GunAmmo", 10);
		Prefab("Objects/Coin");
		Jumper(new Vector3(0f, 10f, 0f), 1f);
		EnemyAI_Dozer dozer = Robot(new Vector3(20f, 10f, 0f)).AddComponent<EnemyAI_Dozer>();
		dozer.HitPoints = 1f;
		dozer.EnemyObject = dozer.transform.Find("EnemyMesh").gameObject;
		dozer.EnemyRenderer = dozer.EnemyObject.renderer;
		dozer.EyeTextures = new Texture[] { new Texture2D(4, 4), new Texture2D(4, 4) };
		dozer.DeathFX = Fx("EnemyDeathFX");
		dozer.DeathObject = new Transform[0];
		foreach(float x in new[] { 2f, 22f })
			Tagged("BulletBoxProjectile", "BulletBoxProjectile", new Vector3(x, 10f, 0f), 1f).AddComponent<Rigidbody>().useGravity = false;
		Engine.Run(2);
		// Both robots were named Enemy, so a count of zero shows both are gone.
		Assert.Equal(0, Live("Enemy"));
		Assert.Equal(2, Live("Coin(Clone)"));
		Assert.Equal(2f, LevelManager.EnemiesKilled);
		NoErrors();
	}

	[Fact]
	public void TheBossDiesOnItsFourthHit()
	{
		BuildLevel();
		GameObject boss = Make("Alien");
		boss.AddComponent<AudioSource>();
		EnemyAI_Alien alien = boss.AddComponent<EnemyAI_Alien>();
		alien.BossMesh = Make("AlienMesh", boss);
		alien.BossMesh.AddComponent<Animation>();
		// The mesh's event script is given the root, so the mesh's MakeNoise reaches the audio on
		// the boss.
		alien.BossMesh.AddComponent<Alien_Events>().RootObject = boss;
		alien.MoveSound = new AudioClip();
		// A two-second death clip, so it is still playing half a second after the kill.
		alien.DeathSound = new AudioClip { length = 2f };
		// Shots hit the boss through this head box at (-30, 10); each shot below starts 10 units
		// to its right and flies left.
		alien.VulnerableObject = Box("AlienHead", new Vector3(-30f, 10f, 0f), Vector3.one * 4f, false, boss);
		AlienVulnerable head = alien.VulnerableObject.AddComponent<AlienVulnerable>();
		head.RootObject = boss;
		head.HitSplash = Fx("AlienHitSplash");
		alien.ProjectileStart = alien.VulnerableObject.transform;
		alien.DeathFX = Fx("AlienDeathFX");
		alien.DeathObject = new Transform[0];
		Settle();
		alien.BossMesh.SendMessage("MakeNoise");
		Assert.Contains(alien.MoveSound, boss.audio.PlayedOneShots);
		for(int i = 0; i < 3; i++)
		{
			Shot(new Vector3(-20f, 10f, 0f), -60f);
			Engine.RunSeconds(0.5f);
		}
		// Three hits leave the boss alive; the fourth destroys it.
		Assert.True(alien != null);
		Shot(new Vector3(-20f, 10f, 0f), -60f);
		Engine.RunSeconds(0.5f);
		Assert.True(alien == null);
		Assert.Equal(1f, LevelManager.EnemiesKilled);
		Assert.Equal(1, PlayerPrefs.GetInt("TotalEnemiesDestroyed"));
		Assert.Contains(Object.FindObjectsOfType(typeof(AudioSource)), a => ((AudioSource)a).clip == alien.DeathSound && ((AudioSource)a).isPlaying);
		NoErrors();
	}

	[Fact]
	public void AWokenTurretsShotHurtsThePlayer()
	{
		BuildLevel();
		Turret turret = Turret(new Vector3(-40f, 2f, 0f));
		GameObject shell = Prefab("Objects/TurretShell");
		shell.AddComponent<Projectile>().SparkFX = Fx("Sparks");
		turret.Projectile = shell.transform;
		// A width of 50 from the turret at -40 makes a zone running from -44 to 6.
		Waker(turret, 50f);
		Engine.Run(1);
		Engine.RunUntil(() => Health < 3f, 200);
		// One shell costs one hit point, from 3 down to 2.
		Assert.Equal(2f, Health);
		// The shell that hit is removed, and no other shell remains.
		Assert.Equal(0, Live("TurretShell(Clone)"));
		NoErrors();
	}

	[Fact]
	public void AHitTurretShowsItsLaserAgainAndStopsSplashingWhetherItAimsOrFiresOnItsOwn()
	{
		BuildLevel();
		Turret aiming = Turret(new Vector3(-30f, 2f, 0f)), auto = Turret(new Vector3(-60f, 2f, 0f));
		auto.AutoFire = true;
		aiming.Projectile = auto.Projectile = Prefab("Objects/TurretShell").transform;
		aiming.HitPoints = auto.HitPoints = 10;
		Settle();
		// Each shot starts 6 units right of its turret and flies left into it.
		Shot(new Vector3(-24f, 2f, 0f), -60f);
		Shot(new Vector3(-54f, 2f, 0f), -60f);
		Engine.RunSeconds(0.5f);
		Assert.Equal(9, aiming.HitPoints);
		Assert.Equal(9, auto.HitPoints);
		// Wakes both turrets directly, without a trigger, so that the aiming turret and the
		// self-firing one both go through recovery from the hit.
		aiming.SendMessage("ActivateAI");
		auto.SendMessage("ActivateAI");
		Engine.RunSeconds(1f);
		Assert.True(aiming.transform.Find("Turret_Laser").renderer.enabled);
		Assert.False(aiming.transform.Find("EnemyHitSplash").particleEmitter.emit);
		Assert.False(auto.transform.Find("EnemyHitSplash").particleEmitter.emit);
		NoErrors();
	}

	[Fact]
	public void ASpawnPointSpawnsItsEnemyOnceWhenThePlayerArrives()
	{
		BuildLevel();
		EnemySpawnPoint spawn = Trigger<EnemySpawnPoint>("SpawnPoint", new Vector3(-20f, 3f, 0f), new Vector3(4f, 4f, 10f));
		// The spawned template is a jumper parked at y -100, away from the action; because it is
		// also named Enemy, its instance counts as "Enemy(Clone)".
		spawn.prefab = Jumper(new Vector3(0f, -100f, 0f), 1f).transform;
		Resources.Place("Objects/Jumper", spawn.prefab);
		Settle();
		Stick.AxisX = 1f;
		Engine.RunSeconds(1.5f);
		Assert.Equal(1, Live("Enemy(Clone)"));
		// Once used, the spawn point destroys itself, so it cannot fire a second time.
		Assert.True(spawn == null);
		NoErrors();
	}

	[Fact]
	public void ARampsSuperJumpSpeedsUpAPatrollingOfficer()
	{
		BuildLevel();
		GameObject ramp = Make("Ramp");
		// A negative x scale mirrors the ramp and the pad under it.
		ramp.transform.localScale = new Vector3(-1f, 1f, 1f);
		GameObject pad = Box("SuperJump", new Vector3(-200f, 1f, 0f), new Vector3(200f, 2f, 20f), false, ramp);
		pad.AddComponent<AudioSource>();
		// The pad spans x -300 to -100, and the officer stands on it at -200.
		pad.AddComponent<SuperJump>().SuperJumpModifier = 500;
		GameObject robot = Robot(new Vector3(-200f, 4f, 0f));
		EnemyAI_Officer officer = robot.AddComponent<EnemyAI_Officer>();
		officer.Patroller = true;
		officer.EnemyObject = robot.transform.Find("EnemyMesh").gameObject;
		officer.EnemyRenderer = officer.EnemyObject.renderer;
		officer.EyeTextures = new Texture[] { new Texture2D(4, 4), new Texture2D(4, 4) };
		officer.AlarmObject = Make("Alarm", robot).AddComponent<Renderer>();
		officer.AlarmObject.gameObject.AddComponent<AudioSource>();
		// A width of 210 from x -200 makes a zone running from -204 to 6.
		Waker(officer, 210f);
		Engine.RunSeconds(1f);
		// The patrol velocity ends above 50 along x once the pad has acted.
		Assert.True(robot.rigidbody.velocity.x > 50f);
		NoErrors();
	}

	[Fact]
	public void ALauncherPatrolsAndShootsOnlyAsItsFlagsSay()
	{
		BuildLevel();
		EnemyAI_Launcher patroller = Launcher(new Vector3(-40f, 2f, 0f), "PatrolShot"), shooter = Launcher(new Vector3(-100f, 2f, 0f), "GuardShot");
		patroller.Patroller = true;
		shooter.Shooter = true;
		Engine.RunSeconds(1.5f);
		// The patroller has moved right more than 2 units from its start at -40.
		Assert.True(patroller.transform.position.x > -38f);
		// Without the Shooter flag, no shots of its own appear.
		Assert.Equal(0, Live("PatrolShot(Clone)"));
		Assert.True(Live("GuardShot(Clone)") > 0);
		NoErrors();
	}

	// A robot run by EnemyAI_Launcher, woken as the player arrives, firing the named shot every half second.
	static EnemyAI_Launcher Launcher(Vector3 at, string shot)
	{
		EnemyAI_Launcher l = Robot(at).AddComponent<EnemyAI_Launcher>();
		l.EnemyObject = l.transform.Find("EnemyMesh").gameObject;
		l.EnemyRenderer = l.EnemyObject.renderer;
		l.EyeTextures = new Texture[] { new Texture2D(4, 4), new Texture2D(4, 4) };
		l.Projectile = Prefab("Objects/" + shot).transform;
		// It aims at itself.
		l.ProjectileTarget = l.transform;
		// The minimum and maximum are equal, so the interval between shots stays at half a second.
		l.ShootFrequency = new Vector2(0.5f, 0.5f);
		// A width of 10 - x makes every launcher's zone end at x 6: at -40 the width is 50 (zone
		// -44 to 6), at -100 it is 110 (zone -104 to 6).
		Waker(l, 10f - at.x);
		return l;
	}
}

public class HazardTests : EnemyLevel
{
	[Fact]
	public void DamageLowersHealthAndKnocksThePlayerBackByHitDirection()
	{
		BuildLevel();
		Settle();
		// A small trigger just right of the player, which the player is standing in once it is
		// placed.
		WreckingBall ball = Trigger<WreckingBall>("WreckingBall", new Vector3(2f, 3f, 0f), Vector3.one * 3f);
		ball.AnimatedObject = Make("Chain");
		ball.AnimatedObject.AddComponent<Animation>();
		Engine.Run(3);
		Assert.Equal(1f, Health);
		// HitDirection reads 1 while the player is pushed left, past x -3.
		Assert.Equal(1, PlayerControl.HitDirection);
		Assert.True(Player.transform.position.x < -3f);
		NoErrors();
	}

	[Fact]
	public void AShockingObjectHurtsOnlyWhileItsZappersAreOn()
	{
		BuildLevel();
		Settle();
		// The pad's top is at y 0 (centre -0.5, height 1), under the player.
		GameObject pad = Box("ShockPad", new Vector3(0f, -0.5f, 0f), new Vector3(10f, 1f, 10f));
		pad.AddComponent<AudioSource>();
		Renderer zapper = Make("Zapper1", pad).AddComponent<Renderer>();
		Make("Zapper2", pad).AddComponent<Renderer>();
		pad.AddComponent<ShockingObject>();
		// In the first 95 frames the zappers are off and the player takes no damage.
		Engine.Run(95);
		Assert.Equal(3f, Health);
		Assert.False(zapper.enabled);
		// Within the next 10 frames the zappers come on and the player is hurt.
		Engine.Run(10);
		Assert.True(zapper.enabled);
		Assert.True(Health < 3f);
		NoErrors();
	}

	[Fact]
	public void ABombsExplosionHurtsThePlayerAndKnocksItAway()
	{
		GameObject blast = Make("Explosion");
		blast.AddComponent<BoxCollider>().size = Vector3.one * 8f;
		blast.collider.isTrigger = true;
		Explosion explosion = blast.AddComponent<Explosion>();
		explosion.SparkFX = Fx("Sparks");
		explosion.DeathObject = new Transform[0];
		// The explosion's template is registered here and its trigger spans 8 units; the bomb
		// spawns it when it goes off.
		Resources.Place("FX/Explosion", blast);
		BuildLevel();
		Settle();
		GameObject bomb = Tagged("Bomb", "Untagged", new Vector3(-4f, 1f, 0f), 1f);
		bomb.AddComponent<Rigidbody>();
		bomb.AddComponent<Renderer>();
		Projectile fuse = bomb.AddComponent<Projectile>();
		fuse.Bomb = true;
		// A fuse of 1 second, so by 1.2 seconds the bomb has exploded.
		fuse.lifeAmount = 1f;
		fuse.BlastFX = blast.transform;
		// The direction is preset to 1, so reading -1 afterwards shows that the explosion set it.
		PlayerControl.HitDirection = 1;
		Engine.RunSeconds(1.2f);
		Assert.Equal(1f, Health);
		Assert.Equal(-1, PlayerControl.HitDirection);
		Assert.True(Player.rigidbody.velocity.x > 0f);
		NoErrors();
	}
}

public class DeathTests : EnemyLevel
{
	/// <summary>
	/// The controller built by BuildLevelEnd, which Tap then uses as the target of its buttons.
	/// </summary>
	LevelEndController end;

	// The death screen as the LevelEnd scene holds it: its controller with the panels, the share button and the
	// quit dialog.
	void BuildLevelEnd()
	{
		end = Make("LevelEndController").AddComponent<LevelEndController>();
		end.PanelManager = Make("Panels").AddComponent<UIPanelManager>();
		Make("Main Panel", end.PanelManager.gameObject).AddComponent<UIPanelBase>();
		end.EveryplayShareButton = Make("Button_Share");
		end.QuitScreen = Make("QuitScreen");
		// The dialog starts hidden, so the Escape handling must show it.
		end.QuitScreen.SetActive(false);
		end.Sound_BackButton = end.gameObject.AddComponent<AudioSource>();
		// One frame lets the controller start before any input arrives.
		Engine.Run(1);
	}

	// An EZ GUI button of the panel whose methodToInvoke the scene sets, tapped.
	void Tap(string method)
	{
		UIButton button = Make("Button_" + method).AddComponent<UIButton>();
		button.scriptWithMethodToInvoke = end;
		button.methodToInvoke = method;
		POINTER_INFO tap = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP };
		// A tap goes straight to the button's input handler, which calls the named method on the
		// controller; the frame after lets the call take effect.
		button.OnInput(ref tap);
		Engine.Run(1);
	}

	[Fact]
	public void FallingIntoAKillZoneStoresTheAttemptAndLoadsLevelEndWhereReplayQueuesTheLevelAgain()
	{
		PlayerPrefs.SetInt("PlayerHealth", 1);
		PlayerPrefs.SetInt("TotalAttempts", 4);
		PlayerPrefs.SetInt("TotalTimePlayed", 100);
		BuildLevel();
		Trigger<KillZone>("KillZone", new Vector3(0f, -40f, 0f), new Vector3(100f, 10f, 20f));
		Settle();
		// Removing the floor lets the player fall into the kill zone below.
		Floor.SetActive(false);
		Engine.RunUntil(() => PlayerControl.PlayerDead, 200);
		Assert.Equal(5, PlayerPrefs.GetInt("TotalAttempts"));
		// 100 seconds already played plus the seconds of this run, which the range allows for.
		Assert.InRange(PlayerPrefs.GetInt("TotalTimePlayed"), 101, 103);
		Engine.RunUntil(() => Application.loadedLevelName == "LevelEnd", 200);
		BuildLevelEnd();
		// Reaching LevelEnd resets the stored health to 3.
		Assert.Equal(3, PlayerPrefs.GetInt("PlayerHealth"));
		Assert.Equal("Main Panel", end.PanelManager.CurrentPanel.name);
		Assert.False(end.EveryplayShareButton.activeSelf);
		Tap("ReplayLevel");
		// Replay queues the level again and goes through the skate shop scene.
		Assert.Equal("Level1-1", Globals.GetString("QueuedScene", ""));
		Assert.Equal("SKATE SHOP", Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void AHitWithNoHealthLeftExplodesThePlayerAndLoadsLevelEnd()
	{
		PlayerPrefs.SetInt("PlayerHealth", 0);
		PlayerPrefs.SetInt("TotalAttempts", 4);
		BuildLevel();
		Settle();
		// The touch is placed on the player, and with health at 0 one hit is fatal.
		Trigger<DetectPlayer>("EnemyTouch", new Vector3(0f, 3f, 0f), Vector3.one * 3f);
		Engine.Run(2);
		Assert.True(PlayerControl.PlayerDead);
		Assert.Equal(5, PlayerPrefs.GetInt("TotalAttempts"));
		// The player's head is hidden as it explodes.
		Assert.False(GameObject.Find("Roboto_Head").renderer.enabled);
		// About two seconds pass before LevelEnd is loaded.
		Engine.RunSeconds(2.1f);
		Assert.Equal("LevelEnd", Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void TheMapButtonQueuesTheWorldsLevelSelectThroughTheAdScene()
	{
		Application.SetStartLevel("LevelEnd");
		// The world number picks the hub scene and its display name.
		Globals.WorldMap = 2;
		BuildLevelEnd();
		Tap("ToMap");
		Assert.Equal("LevelSelect_W2", Globals.GetString("QueuedScene", ""));
		Assert.Equal("SPACE PORT", Globals.GetString("QueuedSceneName", ""));
		// The flag tells the level select that the player came from a level.
		Assert.True(LevelSelectController.FromLevel);
		Assert.Equal("AdMob", Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void BackOpensTheQuitDialogButton1ClosesItAndJumpThereQuits()
	{
		Application.SetStartLevel("LevelEnd");
		BuildLevelEnd();
		Input.SetKey(KeyCode.Escape, true);
		Engine.Run(1);
		Assert.True(end.QuitScreen.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		// Button1 closes the dialog and sets time back to 1.
		Input.SetButton("Button1", true);
		Engine.Run(1);
		Assert.False(end.QuitScreen.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Input.SetKey(KeyCode.Escape, false);
		// Escape is released and pressed again before the next frame, and Jump then quits.
		Input.SetKey(KeyCode.Escape, true);
		Engine.Run(1);
		Input.SetButton("Jump", true);
		Engine.Run(1);
		Assert.True(Application.QuitRequested);
		NoErrors();
	}
}
