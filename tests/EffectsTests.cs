// Job 19: visual effects and animation helpers, each object built as a level holds it.
using UnityEngine;
using Xunit;

/// <summary>
/// Runs each effect script in a bare scene without any level, so the only inputs are what the test
/// sets on the objects and the frames it advances.
/// </summary>
public class EffectsTests : EngineTest
{
	/// <summary>
	/// Tagged "Player" so scripts that look for the player by tag find it; it has no collider, so a
	/// test that needs trigger events adds its own collider and rigidbody.
	/// </summary>
	static GameObject Player(Vector3 position)
	{
		GameObject player = Make("Player");
		player.tag = "Player";
		player.transform.position = position;
		return player;
	}

	/// <summary>
	/// Size goes into localScale, so it is the full extent of the box: a size of 4 centred at zero
	/// spans -2 to 2. The layer lets a ray mask include or skip the box.
	/// </summary>
	static GameObject Box(string name, Vector3 position, Vector3 size, int layer = 0)
	{
		GameObject box = Make(name);
		box.layer = layer;
		box.AddComponent<BoxCollider>();
		box.transform.position = position;
		box.transform.localScale = size;
		return box;
	}

	[Fact]
	public void ARotateSpinsBySpeedDegreesASecondAndAFadeOutIsGoneAfterItsLifetime()
	{
		Rotate gear = Make("Gear").AddComponent<Rotate>();
		gear.Direction = Vector3.up;
		GameObject sparks = Make("Sparks");
		sparks.AddComponent<FadeOut>().lifetimeAmount = 0.5f;
		// At 20 frames the sparks must still exist, and by frame 50 they must be destroyed, so the
		// FadeOut lifetime of 0.5 falls between these two points.
		Engine.Run(20);
		Assert.True(sparks != null);
		Engine.Run(30);
		// Compares the spin to one decimal place, which allows for float drift in the angle.
		Assert.Equal(30f, gear.transform.eulerAngles.y, 1);
		Assert.True(sparks == null);
		NoErrors();
	}

	[Fact]
	public void CullingTriggersWakeTheirChildrenOnEnterAndOnlyTheExitKindPutsThemAway()
	{
		GameObject zone = Box("CullingZone", Vector3.zero, new Vector3(4f, 4f, 4f));
		// The zone's collider is a trigger, so the player passes through it and the culling script
		// gets enter and exit events instead of a collision.
		zone.collider.isTrigger = true;
		zone.AddComponent<CullingTrigger>();
		GameObject enemy = Make("Enemy", zone), gun = Make("Gun", enemy);
		GameObject once = Box("RevealZone", Vector3.zero, new Vector3(4f, 4f, 4f));
		once.collider.isTrigger = true;
		once.AddComponent<CullingTriggerNoExit>();
		GameObject crate = Make("Crate", once);
		GameObject player = Player(new Vector3(-10f, 0f, 0f));
		// Trigger events need a collider on the player, and in the usual Unity rule a rigidbody on
		// one of the two objects; gravity is off so the player moves along x alone.
		player.AddComponent<BoxCollider>();
		Rigidbody body = player.AddComponent<Rigidbody>();
		body.useGravity = false;
		Engine.Run(1);
		// After one frame every child of both zones is inactive, before the player has reached
		// either zone.
		Assert.False(enemy.activeSelf || gun.activeSelf || crate.activeSelf);

		body.velocity = new Vector3(10f, 0f, 0f);
		// Moving at 10 from x -10, the player enters both 4-wide zones (x -2 to 2) on its way to x
		// 0.
		Engine.RunUntil(() => player.transform.position.x > 0f);
		Assert.True(enemy.activeSelf && gun.activeSelf && crate.activeSelf);
		// Past x 10 the player has left both zones: the exit kind has put its children away, and
		// the no-exit zone's crate stays active.
		Engine.RunUntil(() => player.transform.position.x > 10f);
		Assert.False(enemy.activeSelf || gun.activeSelf);
		Assert.True(crate.activeSelf);
		NoErrors();
	}

	[Fact]
	public void ATextureScrollAdvancesWhileVisibleAndWraps()
	{
		GameObject water = Make("Water");
		water.AddComponent<Renderer>();
		ScrollUVs scroll = water.AddComponent<ScrollUVs>();
		scroll.scrollSpeedX = 0.4f;
		scroll.scrollSpeedY = 0f;
		// An update rate of zero lets the offset change on every frame.
		scroll.updateRate = 0f;
		Engine.Run(10);
		// The renderer is not yet visible, so ten frames leave the offset at zero.
		Assert.True(water.renderer.material.GetTextureOffset("_MainTex") == Vector2.zero);

		water.renderer.SetVisible(true);
		Engine.Run(40);
		Assert.Equal(0.4f, water.renderer.material.GetTextureOffset("_MainTex").x, 3);
		Engine.Run(100);
		// The offset reads 0.2 after it read 0.4, so it has passed 1 and wrapped instead of
		// growing.
		Assert.Equal(0.2f, water.renderer.material.GetTextureOffset("_MainTex").x, 3);

		water.renderer.SetVisible(false);
		// Once the renderer is hidden again, the offset stays where it was.
		Engine.Run(10);
		Assert.Equal(0.2f, water.renderer.material.GetTextureOffset("_MainTex").x, 3);
		NoErrors();
	}

	[Fact]
	public void ACameraDrivenReflectionScrollFollowsTheCameraAndWraps()
	{
		GameObject camera = Make("Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(101f, 0f, 0f);
		Material glass = new Material();
		// The manager takes its materials as an array and finds the camera through its MainCamera
		// tag.
		Make("ReflectionManager").AddComponent<ScrollUVsCameraManager>().ScrollMaterial = new[] { glass };
		Engine.Run(1);
		// Both expected offsets are below 1 even though the camera is past x 100, so the
		// reflection offset wraps.
		Assert.Equal(0.5f, glass.GetTextureOffset("_Reflect").x, 3);

		camera.transform.position = new Vector3(102.6f, 0f, 0f);
		// A second of running gives the offset time to follow the camera's new position.
		Engine.RunSeconds(1f);
		Assert.Equal(0.3f, glass.GetTextureOffset("_Reflect").x, 3);
		NoErrors();
	}

	[Fact]
	public void TheBlobShadowSitsOnTheGroundTheRayFindsAndGoesWithItsOwner()
	{
		const int groundLayer = 8;
		Box("Ground", new Vector3(0f, -10f, 0f), new Vector3(100f, 2f, 10f), groundLayer);
		Box("Ledge", new Vector3(10f, -5f, 0f), new Vector3(4f, 2f, 10f), groundLayer);
		// Sits right under the player on layer 0, which the ground mask leaves out, so rays pass
		// through it to the ground below.
		Box("Crate", new Vector3(0f, -5f, 0f), new Vector3(2f, 2f, 2f));
		GameObject player = Player(Vector3.zero);
		Shadow shadow = Make("BlobShadow", player).AddComponent<Shadow>();
		// Only layer 8 is in the mask, so of the three boxes only Ground and Ledge can stop the
		// ray.
		shadow.GroundMask = 1 << groundLayer;
		ProjectileShadow shotShadow = Make("ShotShadow", player).AddComponent<ProjectileShadow>();
		shotShadow.GroundMask = 1 << groundLayer;
		Engine.Run(2);
		// The shadow has left the player's hierarchy by now, yet it is still removed when the
		// player is destroyed.
		Assert.Null(shadow.transform.parent);
		// The ground's top is at -9 (centre -10, height 2), and the shadow sits 0.1 above it.
		Assert.Equal(-8.9f, shadow.transform.position.y, 3);
		Assert.Equal(-8.9f, shotShadow.transform.position.y, 3);
		// The scale depends on the drop: 0.55 for ground 9 below, against 0.8 for the ledge 4
		// below.
		Assert.Equal(0.55f, shadow.transform.localScale.x, 3);

		player.transform.position = new Vector3(10f, 0f, 0f);
		Engine.Run(1);
		// Over the ledge (top at -4), the ray stops at the ledge instead of reaching the ground,
		// so the shadow comes to y -3.9.
		Assert.True(shadow.transform.position == new Vector3(10f, -3.9f, 0f));
		Assert.Equal(0.8f, shadow.transform.localScale.x, 3);

		Object.Destroy(player);
		Engine.Run(2);
		Assert.True(shadow == null && shotShadow == null);
		NoErrors();
	}
}
