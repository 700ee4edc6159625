// Job 12: the skate shop (scene "SKATE SHOP") with the served prices, and the older 3-D store.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using Xunit;

/// <summary>
/// Each shop test sets PlayerPrefs first, builds the scene with Open, drives it with Click and
/// Right, and then reads the results back from PlayerPrefs and the controller's texts. The last
/// test builds the older store by hand and taps it through GUI.Click instead.
/// </summary>
public class ShopTests : EngineTest
{
	/// <summary>
	/// The two arrays run in parallel, one entry per gun index 0 to 4. Prefs gives the PlayerPrefs
	/// key prefix and Fields gives the suffix of the controller field. They differ only at index 0,
	/// where the key is "Gun" and the fields end in "BounceGun".
	/// </summary>
	static readonly string[] Prefs = { "Gun", "Laser", "Shotgun", "DoubleLaser", "Bazooka" };
	static readonly string[] Fields = { "BounceGun", "Laser", "Shotgun", "DoubleLaser", "Bazooka" };

	/// <summary>
	/// Open assigns shop before it wires anything, and Wire reads shop. Button and Wire therefore
	/// work only after that assignment.
	/// </summary>
	SkateShopController shop;
	/// <summary>
	/// Open fills all three: confirm is the Yes button inside ConfirmBox, while back and map sit on
	/// the root.
	/// </summary>
	UIButton confirm, back, map;

	// Globals.Items as WebDataController joins the served tables (webdata/ beside the tests).
	static void Serve()
	{
		// Each table pairs a file with a row parser. A row is split on '|': field 0 becomes the
		// key in Globals.Items and the later fields feed the constructor, so "A|B|C|7" in the
		// weapons file stores new WeaponInfo("B", "C", 7) under "A". The gizmo float is parsed
		// with InvariantCulture, so "0.5" reads the same under any current culture.
		var tables = new (string file, Func<string[], ItemInfo> info)[] {
			("roboto_getWeapons_LIVE.php", f => new WeaponInfo(f[1], f[2], int.Parse(f[3]))),
			("roboto_getGizmos_LIVE.php", f => new GizmoInfo(f[1], f[2], int.Parse(f[3]), int.Parse(f[4]), int.Parse(f[5]), float.Parse(f[6], CultureInfo.InvariantCulture))),
			("roboto_getAmmo_LIVE.php", f => new AmmoInfo(f[1], f[2], int.Parse(f[3]))),
			("roboto_getUpgrades_LIVE.php", f => new UpgradeInfo(f[1], f[2], int.Parse(f[3]), int.Parse(f[4]))),
			("roboto_getCoins_LIVE.php", f => new CoinInfo(f[1], f[2], int.Parse(f[3]))) };
		// Files are read from the webdata folder under AppContext.BaseDirectory. Blank lines are
		// skipped, and a repeated key overwrites the earlier entry, even when it comes from
		// another table.
		foreach(var t in tables)
			foreach(string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "webdata", t.file)).Where(l => l.Length > 0))
				Globals.Items[line.Split('|')[0]] = t.info(line.Split('|'));
	}

	/// <summary>
	/// The camera is tagged so lookups by the MainCamera tag find it. The older-store test moves it
	/// to z = -10.
	/// </summary>
	static GameObject MainCamera()
	{
		GameObject cam = Make("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		return cam;
	}

	// A list item: 2-D ones carry a frame (FrameManager), 3-D ones turn (Rotate).
	static GameObject Item(UIScrollList list, string name, bool flat)
	{
		// The item is parented under the list's GameObject, so Transform.Find on the list, as in
		// the suit test, finds it by this name.
		GameObject item = Make(name, list.gameObject);
		item.AddComponent<UIListItem>();
		// 3-D items get only Rotate. Flat items get a FrameManager with one corner whose renderer
		// holds two materials, because the ammo test checks that slot 1 holds ActiveMaterial. The
		// boxes field is an empty array rather than null.
		if(!flat) item.AddComponent<Rotate>();
		else
		{
			FrameManager frame = item.AddComponent<FrameManager>();
			frame.corners = new[] { Make("Corner", item) };
			frame.corners[0].AddComponent<Renderer>().sharedMaterials = new[] { new Material(), new Material() };
			frame.boxes = new GameObject[0];
			frame.ActiveMaterial = new Material();
			frame.InactiveMaterial = new Material();
		}
		return item;
	}

	// An ammo or upgrade item: its gauge, and past the starter gun the filter that keeps it listed while the gun is owned.
	static GameObject Dynamic(UIScrollList list, int gun, string kind, string val, string cap, bool flat)
	{
		// The name is built from the gun index: gun 0 with kind "Ammo" gives "Gun_01_Ammo", and
		// gun 3 gives "Gun_04_Ammo".
		GameObject item = Item(list, "Gun_0" + (gun + 1) + "_" + kind, flat);
		SetSliderFromPlayerPref gauge = Make("Gauge", item).AddComponent<SetSliderFromPlayerPref>();
		// Ammo items compare "<prefix>Ammo" against "<prefix>MaxAmmo", and upgrade items compare
		// "<prefix>MaxAmmo" against "<prefix>MaxAmmoCap". For example, the gun 3 upgrade reads
		// DoubleLaserMaxAmmo against DoubleLaserMaxAmmoCap, which the upgrade test sets to 180 and
		// 200.
		gauge.playerPrefValKey = Prefs[gun] + val;
		gauge.playerPrefCapKey = Prefs[gun] + cap;
		gauge.sliderThisLevel = Make("This", gauge.gameObject).AddComponent<UISlider>();
		gauge.sliderNextLevel = Make("Next", gauge.gameObject).AddComponent<UISlider>();
		// The starter gun gets no filter. The ammo and upgrade tests rely on this: with no other
		// gun owned the supplies list counts 1, and with the double laser owned the upgrades list
		// counts 2.
		if(gun == 0) return item;
		// The filter's key is the gun's own prefix and defaultIdx is its index. For guns 1 to 4,
		// Open stores this component, not the GameObject, in the controller's item field.
		RemoveFromListIfUnavailable filter = item.AddComponent<RemoveFromListIfUnavailable>();
		filter.ListManager = list;
		filter.playerPrefKey = Prefs[gun];
		filter.defaultIdx = gun;
		return item;
	}

	/// <summary>
	/// Creates a button under parent and points it at the shop through Wire.
	/// </summary>
	UIButton Button(GameObject parent, string name, string method)
	{
		UIButton button = Make(name, parent).AddComponent<UIButton>();
		Wire(button, method);
		return button;
	}

	void Wire(UIButton button, string method)
	{
		// Every wired button targets the shop controller, so method names one of the controller's
		// methods.
		button.scriptWithMethodToInvoke = shop;
		button.methodToInvoke = method;
	}

	// The shop scene: the controller (with the gamepad driver), its texts, boxes and buttons named after its fields,
	// the five lists, the services, and the served tables in Globals.
	void Open(bool analytics = false)
	{
		// Serve runs first so the served tables are already in Globals when the closing
		// Engine.Step starts the scene.
		Serve();
		MainCamera();
		// Tests later read request logs from both services: UnibillController.PurchaseRequests and
		// UnityAdController.Manager.PlayRequests. Analytics is added only on request, and only the
		// suit purchase test checks its event.
		Make("Unibill").AddComponent<UnibillController>();
		Make("UnityAds").AddComponent<UnityAdController>();
		if(analytics) Make("Analytics").AddComponent<UnityAnalyticsIntegration>();
		GameObject root = Make("ShopController");
		root.AddComponent<XBoxButtonController>();
		shop = root.AddComponent<SkateShopController>();
		// Lists are assigned by exact field name through reflection. A name with no matching
		// public field makes GetField return null, and SetValue then throws.
		foreach(string list in new[] { "SuppliesScrollList", "UpgradesScrollList", "GunScrollList", "SuitScrollList", "CoinScrollList" })
			typeof(SkateShopController).GetField(list).SetValue(shop, Make(list, root).AddComponent<UIScrollList>());
		// For g = 3 this sets Item_AmmoDoubleLaser and Item_UpgradeDoubleLaser. Gun 0's fields
		// take the GameObject, and the others take the filter component.
		for(int g = 0; g < 5; g++)
		{
			GameObject ammo = Dynamic(shop.SuppliesScrollList, g, "Ammo", "Ammo", "MaxAmmo", true);
			GameObject upgrade = Dynamic(shop.UpgradesScrollList, g, "Upgrade", "MaxAmmo", "MaxAmmoCap", false);
			typeof(SkateShopController).GetField("Item_Ammo" + Fields[g]).SetValue(shop, g == 0 ? ammo : ammo.GetComponent<RemoveFromListIfUnavailable>());
			typeof(SkateShopController).GetField("Item_Upgrade" + Fields[g]).SetValue(shop, g == 0 ? upgrade : upgrade.GetComponent<RemoveFromListIfUnavailable>());
		}
		// The coin list ends up with three items, including the device-filtered Coins_04. The coin
		// test expects a count of 2 from these.
		foreach(string name in new[] { "Gun_01", "Gun_02" }) Item(shop.GunScrollList, name, false);
		foreach(string name in new[] { "Suit_00", "Suit_03", "Board_01" }) Item(shop.SuitScrollList, name, false);
		foreach(string name in new[] { "Coins_00", "Coins_01" }) Item(shop.CoinScrollList, name, true);
		RemoveFromListIfUnavailable iPhoneOnly = Item(shop.CoinScrollList, "Coins_04", true).AddComponent<RemoveFromListIfUnavailable>();
		iPhoneOnly.ListManager = shop.CoinScrollList;
		iPhoneOnly.useDeviceFilter = true;
		// Every public instance field still null at this point gets an object named after the
		// field. GameObject fields get a child, Transform fields get that child's transform, and
		// Component fields get a child carrying that component. Fields set above are skipped
		// because they are no longer null, and fields of any other type stay null.
		foreach(FieldInfo f in typeof(SkateShopController).GetFields().Where(f => !f.IsStatic && f.GetValue(shop) == null))
		{
			if(f.FieldType == typeof(GameObject)) f.SetValue(shop, Make(f.Name, root));
			else if(f.FieldType == typeof(Transform)) f.SetValue(shop, Make(f.Name, root).transform);
			else if(typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(shop, Make(f.Name, root).AddComponent(f.FieldType));
		}
		// Range(3, 5) yields 3 to 7, giving HealthBar3 to HealthBar7. Each bar gets a Renderer,
		// and HealthBarsSliders is built in the same order with one child slider per bar.
		shop.HealthBars = Enumerable.Range(3, 5).Select(m => Make("HealthBar" + m, root)).ToArray();
		foreach(GameObject bar in shop.HealthBars) bar.AddComponent<Renderer>();
		shop.HealthBarsSliders = shop.HealthBars.Select(b => Make("Slider", b).AddComponent<UISlider>()).ToArray();
		// PanelManager and StoreItems exist only after the reflection loop, so these children must
		// be added after it. The suit test finds Suit_03 under StoreItems by name.
		Make("Main Panel", shop.PanelManager.gameObject).AddComponent<UIPanelBase>();
		Make("Suit_03", shop.StoreItems.gameObject);
		Make("Gun_LaserDouble", shop.StoreItems.gameObject);
		// These four screens start inactive, and the tests check whether they are shown or hidden
		// afterwards.
		foreach(GameObject hidden in new[] { shop.QuitScreen, shop.ConfirmBox, shop.NetworkErrorContainer, shop.LoadingScreen }) hidden.SetActive(false);
		Wire(shop.Button_Supplies, "ToSuppliesCategory");
		Wire(shop.Button_Upgrades, "ToUpgradesCategory");
		Wire(shop.Button_Guns, "ToGunCategory");
		Wire(shop.Button_Suits, "ToSuitCategory");
		Wire(shop.Button_Coins, "ToCoinCategory");
		Wire(shop.Button_Action, "BuyItem");
		// The network-error button gets its target but no method here. The no-network test reads
		// "Quit" as the method the shop sets on it.
		shop.Button_NetworkError.scriptWithMethodToInvoke = shop;
		confirm = Button(shop.ConfirmBox, "Button_Yes", "ConfirmBuy");
		Button(shop.ConfirmBox, "Button_No", "CancelBuy");
		back = Button(root, "Button_Back", "Back");
		map = Button(root, "Button_Map", "LoadMap");
		// A single Step starts the scene before any test acts.
		Engine.Step();
	}

	// A tap on a button the player can see.
	static void Click(UIButton button)
	{
		// A tap on a hidden button fails the test here instead of going through unseen.
		Assert.True(button.gameObject.activeInHierarchy, button.name + " is hidden");
		POINTER_INFO tap = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP };
		button.OnInput(ref tap);
		// One second of run time lets work triggered by the tap run before the asserts.
		Engine.RunSeconds(1f);
	}

	// The stick pushed right for a frame: the list scrolls to its next item.
	static void Right()
	{
		// The axis is held for exactly one Step and then released, so the list moves by one item.
		Input.SetAxis("Horizontal", 1f);
		Engine.Step();
		Input.SetAxis("Horizontal", 0f);
		Engine.RunSeconds(1f);
	}

	[Fact]
	public void BuyingAnAffordableSuitTakesItsServedPriceMarksItOwnedAndEquipsIt()
	{
		// Right moves from Suit_00 to Suit_03, and its price of 2500 taken from 3000 leaves the
		// 500 checked after confirming.
		PlayerPrefs.SetInt("PlayerCoins", 3000);
		Open(analytics: true);
		Click(shop.Button_Suits);
		Right();
		Assert.Equal("2500", shop.Text_Price.Text);
		Click(shop.Button_Action);
		Assert.Equal("DO YOU WANT TO BUY PADDED SUIT\nFOR 2500 COINS?", shop.Text_BuyPanelDescription.Text);
		Assert.True(shop.StoreItems.Find("Suit_03").gameObject.activeSelf);
		Click(confirm);
		Assert.Equal(500, PlayerPrefs.GetInt("PlayerCoins"));
		Assert.Equal("500", shop.Text_PlayerCoins.Text);
		Assert.Equal(1, PlayerPrefs.GetInt("hasSuit3"));
		Assert.Equal(3, PlayerPrefs.GetInt("CurrentSuit"));
		Assert.Equal(4, PlayerPrefs.GetInt("MaxPlayerHealth"));
		Assert.Equal("EQUIPPED", shop.Text_Price.Text);
		Assert.False(shop.ConfirmBox.activeSelf);
		// Only the equipped suit keeps rotating.
		Assert.False(shop.SuitScrollList.transform.Find("Suit_00").GetComponent<Rotate>().enabled);
		Assert.True(shop.SuitScrollList.transform.Find("Suit_03").GetComponent<Rotate>().enabled);
		Assert.Equal("Purchase", UnityAnalytics.Events.Single().data["Action"]);
		NoErrors();
	}

	[Fact]
	public void TooFewCoinsHideTheBuyButtonAndBuyNothing()
	{
		// 2000 is below the 2500 price. After the hidden action button is checked, holding Jump
		// for two frames must not buy anything either.
		PlayerPrefs.SetInt("PlayerCoins", 2000);
		Open();
		Click(shop.Button_Suits);
		Right();
		Assert.Equal(shop.Color_InsufficientFunds, shop.Text_Price.Color);
		Assert.False(shop.Button_Action.gameObject.activeSelf);
		Input.SetButton("Jump", true);
		Engine.Run(2);
		Assert.Equal(2000, PlayerPrefs.GetInt("PlayerCoins"));
		Assert.Equal(0, PlayerPrefs.GetInt("hasSuit3"));
		Assert.False(shop.ConfirmBox.activeSelf);
	}

	[Fact]
	public void AnOwnedItemIsEquippedNotBoughtAgain()
	{
		// 100 coins is far below the price, so equipping has to work without any charge.
		PlayerPrefs.SetInt("PlayerCoins", 100);
		PlayerPrefs.SetInt("hasSuit3", 1);
		Open();
		Click(shop.Button_Suits);
		Right();
		Assert.Equal("PURCHASED", shop.Text_Price.Text);
		Assert.Equal("EQUIP", shop.Button_Action.Text);
		Click(shop.Button_Action);
		Assert.Equal(3, PlayerPrefs.GetInt("CurrentSuit"));
		Assert.Equal(100, PlayerPrefs.GetInt("PlayerCoins"));
		Assert.False(shop.ConfirmBox.activeSelf);
		Assert.Equal("EQUIPPED", shop.Text_Price.Text);
		NoErrors();
	}

	[Fact]
	public void AnAmmoRefillStopsAtTheGunsMaximum()
	{
		// The gun is at 90 of 100 ammo. The refill costs 100, leaving 400 coins, and stops at 100,
		// so the gauge reads 1.
		PlayerPrefs.SetInt("PlayerCoins", 500);
		PlayerPrefs.SetInt("GunAmmo", 90);
		PlayerPrefs.SetInt("GunMaxAmmo", 100);
		PlayerPrefs.SetInt("PlayerHealth", 3);
		PlayerPrefs.SetInt("MaxPlayerHealth", 3);
		Open();
		Click(shop.Button_Supplies);
		Assert.Equal(1, shop.SuppliesScrollList.Count);
		FrameManager frame = shop.Item_AmmoBounceGun.GetComponent<FrameManager>();
		Assert.Same(frame.ActiveMaterial, frame.corners[0].renderer.sharedMaterials[1]);
		Assert.Equal("100", shop.Text_Price.Text);
		Click(shop.Button_Action);
		Assert.Equal(100, PlayerPrefs.GetInt("GunAmmo"));
		Assert.Equal(400, PlayerPrefs.GetInt("PlayerCoins"));
		Assert.Equal(1f, shop.Item_AmmoBounceGun.GetComponentInChildren<SetSliderFromPlayerPref>().sliderThisLevel.Value);
		Assert.Equal("FULL", shop.Text_Price.Text);
		Assert.False(shop.Button_Action.gameObject.activeSelf);
		NoErrors();
	}

	[Fact]
	public void AnUpgradeCostsTheServedPriceTimesTheMultiplierAndStopsAtTheCap()
	{
		// Owning the double laser keeps its upgrade listed next to the starter gun's, and Right
		// selects it. Raising the cap from 180 by 20 reaches the 200 cap, and 10000 - 8000 leaves
		// 2000.
		PlayerPrefs.SetInt("PlayerCoins", 10000);
		PlayerPrefs.SetInt("DoubleLaser", 1);
		PlayerPrefs.SetInt("DoubleLaserMaxAmmo", 180);
		PlayerPrefs.SetInt("DoubleLaserMaxAmmoCap", 200);
		Open();
		Click(shop.Button_Upgrades);
		Assert.Equal(2, shop.UpgradesScrollList.Count);
		Right();
		Assert.Equal("RAISES DOUBLE LASER AMMO CAPACITY BY 20 TO LEVEL 10.", shop.Text_Description.Text);
		Assert.Equal("8000", shop.Text_Price.Text);
		Click(shop.Button_Action);
		Click(confirm);
		Assert.Equal(200, PlayerPrefs.GetInt("DoubleLaserMaxAmmo"));
		Assert.Equal(2000, PlayerPrefs.GetInt("PlayerCoins"));
		Assert.Equal(1f, shop.Item_UpgradeDoubleLaser.GetComponentInChildren<SetSliderFromPlayerPref>().sliderThisLevel.Value);
		Assert.Equal("MAX LEVEL", shop.Text_Price.Text);
		Assert.False(shop.Button_Action.gameObject.activeSelf);
		NoErrors();
	}

	[Fact]
	public void ACoinPackAnswersUnpaidAndAddsNothing()
	{
		// Right selects Coins_01 at 1000. The tap records purchase request 0 but leaves the coins
		// at 100.
		PlayerPrefs.SetInt("PlayerCoins", 100);
		Open();
		Click(shop.Button_Coins);
		Assert.Equal(2, shop.CoinScrollList.Count);
		Right();
		Assert.Equal("1000", shop.Text_Price.Text);
		Click(shop.Button_Action);
		Assert.Equal(new[] { 0 }, UnibillController.PurchaseRequests);
		Assert.Equal(100, PlayerPrefs.GetInt("PlayerCoins"));
		Assert.False(shop.LoadingScreen.activeSelf);
		NoErrors();
	}

	[Fact]
	public void TheRewardedVideoOnlinePaysThePacksCoins()
	{
		// Without Right the first coin item stays selected, and the watched video takes 100 to
		// 200.
		PlayerPrefs.SetInt("PlayerCoins", 100);
		Open();
		Click(shop.Button_Coins);
		Assert.Equal("WATCH", shop.Button_Action.Text);
		Click(shop.Button_Action);
		Assert.Equal(new[] { "incentivisedVideoZone" }, UnityAdController.Manager.PlayRequests);
		Assert.Equal(200, PlayerPrefs.GetInt("PlayerCoins"));
		Assert.Equal("200", shop.Text_PlayerCoins.Text);
		Assert.False(shop.LoadingScreen.activeSelf);
		NoErrors();
	}

	[Fact]
	public void TheRewardedVideoNotReadyShowsTheNoticeAndLeavesTheStoreUsable()
	{
		PlayerPrefs.SetInt("PlayerCoins", 100);
		Open();
		// The ad manager's object is destroyed before any tap, so no video can play.
		UnityEngine.Object.Destroy(UnityAdController.Manager.gameObject);
		Click(shop.Button_Coins);
		Click(shop.Button_Action);
		Assert.Contains("INCENTIVE PROGRAM", shop.Text_NetworkErrorMsg.Text);
		Click(shop.Button_NetworkError);
		Assert.False(shop.NetworkErrorContainer.activeSelf);
		Assert.False(shop.LoadingScreen.activeSelf);
		Assert.Equal(100, PlayerPrefs.GetInt("PlayerCoins"));
		NoErrors();
	}

	[Fact]
	public void NoNetworkShowsTheNoticeAndBuysNothing()
	{
		// Reachability is set before Open, so the shop starts offline.
		Application.internetReachability = NetworkReachability.NotReachable;
		Open();
		Click(shop.Button_Coins);
		Right();
		Click(shop.Button_Action);
		Assert.Contains("REQUIRES AN INTERNET CONNECTION", shop.Text_NetworkErrorMsg.Text);
		Assert.Equal("Quit", shop.Button_NetworkError.methodToInvoke);
		Assert.Empty(UnibillController.PurchaseRequests);
		Assert.False(shop.LoadingScreen.activeSelf);
	}

	[Fact]
	public void BackReturnsThroughTheSplashToTheQueuedLevel()
	{
		// With the previous and queued scene both set, Back must load the splash and keep the
		// queue unchanged.
		Globals.SetString("PrevScene", "Level1-3");
		Globals.SetString("QueuedScene", "Level1-3");
		Open();
		Click(back);
		Assert.Equal("LevelSplash", Application.loadedLevelName);
		Assert.Equal("Level1-3", Globals.GetString("QueuedScene", ""));
	}

	[Fact]
	public void TheMapButtonGoesToTheWorldsHub()
	{
		Globals.WorldMap = 2;
		Open();
		Click(map);
		Assert.Equal("LevelSelect_W2", Application.loadedLevelName);
		Assert.Equal("SPACE PORT", LevelLoadDoor.LevelToLoadName);
	}

	[Fact]
	public void TheOlderStoresBuyTakesTheCostAndFlagsTheItem()
	{
		// The older store is built by hand without Open. A click at the screen centre selects the
		// laser, and a click at 80% width and 40% height buys it: 2000 - 1500 leaves 500, and
		// ObjectID 1 becomes CurrentGun.
		PlayerPrefs.SetInt("PlayerCoins", 2000);
		MainCamera().transform.position = new Vector3(0f, 0f, -10f);
		GameObject holder = Make("TargetPosition");
		holder.AddComponent<Rotate>();
		GameObject laser = Make("Laser");
		laser.AddComponent<Renderer>();
		laser.AddComponent<AudioSource>();
		laser.AddComponent<Rotate>();
		StoreItem item = laser.AddComponent<StoreItem>();
		item.TargetPosition = holder.transform;
		item.ItemName = "LASER";
		item.PrefName = "Laser";
		item.CoinCost = 1500;
		item.ObjectID = 1;
		GameObject panel = Make("Upgrades");
		panel.AddComponent<AudioSource>();
		PlayerUpgrade upgrade = panel.AddComponent<PlayerUpgrade>();
		upgrade.PlayerCoinText = Make("Coins", panel).AddComponent<SpriteText>();
		upgrade.ObjectTitleText = Make("Title", panel).AddComponent<SpriteText>();
		upgrade.ObjectCostText = Make("Cost", panel).AddComponent<SpriteText>();
		upgrade.ObjectDescText = Make("Description", panel).AddComponent<SpriteText>();
		upgrade.DimmerObject = Make("Dimmer", panel);
		upgrade.DimmerObject.AddComponent<Renderer>();
		upgrade.ExitButton = Make("Exit", panel);
		upgrade.ExitButton.AddComponent<NavButton>();
		Engine.Step();
		GUI.Click(Screen.width / 2f, Screen.height / 2f);
		Engine.Step();
		Assert.Equal("LASER", upgrade.ObjectTitleText.Text);
		GUI.Click(Screen.width * 0.8f, Screen.height * 0.4f);
		Engine.Step();
		Assert.Equal(500, PlayerPrefs.GetInt("PlayerCoins"));
		Assert.Equal("500", upgrade.PlayerCoinText.Text);
		Assert.Equal(1, PlayerPrefs.GetInt("Laser"));
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentGun"));
		Assert.False(laser.renderer.enabled);
		NoErrors();
	}
}
