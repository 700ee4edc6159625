// Job 1: the game opens. The first scene (built as Play builds it) against the server's stand-in over loopback HTTP.
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class StartUpTests : EngineTest
{
	/// <summary>
	/// xUnit builds a new instance for each test, so every test gets its own server with empty
	/// Requested and Failing.
	/// </summary>
	readonly WebServer server = new WebServer();

	WebDataController Open()
	{
		WebDataController controller = FirstScene.Build(server.Url);
		FirstScene.Run(controller);
		return controller;
	}

	/// <summary>
	/// persistentDataPath is kept across the engine reset, so the cached data files survive. Items
	/// and the request log are cleared, so the next Open shows only its own effect.
	/// </summary>
	void Restart()
	{
		string dataPath = Application.persistentDataPath;
		Globals.Items.Clear();
		Engine.Reset(dataPath);
		server.Requested.Clear();
	}

	[Fact]
	public void OpeningLoadsTheTablesAndTheTitleMenu()
	{
		// Loading under de-DE, which writes decimals with a comma, checks that 0.1 still parses.
		// The finally block restores the culture even if Open throws.
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		WebDataController controller;
		try { controller = Open(); }
		finally { CultureInfo.CurrentCulture = culture; }
		Assert.Equal("TitleMenu", Application.loadedLevelName);
		Assert.Equal("BOUNCE GUN", Globals.Items["Gun_01"].Name);
		Assert.Equal(10, Globals.WorldGoldGearRequirement["World2GearRequirement"]);
		Assert.Equal(0.1f, Globals.GetDropChance("ChanceForMagnetDrop", 0f));
		Assert.Equal("http://127.0.0.1/", Globals.MoreGamesInternalLink);
		Assert.NotNull(Globals.MoreGamesInternalImage);
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "data.dat")));
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "dataVersion.dat")));
		Assert.False(controller.LoadingScreen.activeSelf);
		NoErrors();
	}

	[Fact]
	public void TheSameVersionKeyUsesTheCachedTablesAndANewKeyFetchesAgain()
	{
		Open();
		// With the same version key, the changed weapons table must not be fetched and the cached
		// name stays.
		Restart();
		server.Write("roboto_getWeapons_LIVE.php", "Gun_01|NEW NAME|X|5\n");
		Open();
		Assert.Equal("TitleMenu", Application.loadedLevelName);
		Assert.Equal("BOUNCE GUN", Globals.Items["Gun_01"].Name);
		Assert.DoesNotContain("roboto_getWeapons_LIVE.php", server.Requested);

		Restart();
		// A new key with a failing ammo table loads no scene. Once that failure is cleared, the
		// next open fetches the new name.
		server.Write("roboto_getCurrentVersionKey_LIVE.php", "2");
		server.Failing.Add("roboto_getAmmo_LIVE.php");
		Open();
		Assert.Equal("", Application.loadedLevelName);

		Restart();
		server.Failing.Clear();
		Open();
		Assert.Equal("NEW NAME", Globals.Items["Gun_01"].Name);
	}

	[Fact]
	public void NoNetworkShowsTheConnectionNoticeAndLoadsNothing()
	{
		Application.internetReachability = NetworkReachability.NotReachable;
		WebDataController controller = Open();
		Assert.Contains("REQUIRES AN INTERNET CONNECTION", controller.Text_FailureMsg.Text);
		Assert.False(controller.LoadingScreen.activeSelf);
		Assert.Equal("", Application.loadedLevelName);
		Assert.Empty(server.Requested);
		// Waiting out the full timeout must not replace the connection notice.
		Engine.RunSeconds(controller.LengthUntilTimeOut);
		Assert.Contains("REQUIRES AN INTERNET CONNECTION", controller.Text_FailureMsg.Text);
		Assert.False(controller.LoadingScreen.activeSelf);
	}

	[Theory]
	[InlineData("roboto_getCurrentVersionKey_LIVE.php", "ERROR CONNECTING TO THE SERVER")]
	[InlineData("roboto_getAmmo_LIVE.php", "ERROR DOWNLOADING DATA")]
	public void AServerErrorGivesItsNotice(string failing, string notice)
	{
		server.Failing.Add(failing);
		WebDataController controller = Open();
		Assert.Contains(notice, controller.Text_FailureMsg.Text);
		Assert.Equal("", Application.loadedLevelName);
		Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "data.dat")));
	}

	[Fact]
	public void ATableThatDoesNotParseGivesTheParseNotice()
	{
		// "lots" sits where a number is expected, so parsing fails.
		server.Write("roboto_getCoins_LIVE.php", "Coins_01|BAG|SMALL|lots\n");
		WebDataController controller = Open();
		Assert.Contains("ERROR PARSING SERVER DATA", controller.Text_FailureMsg.Text);
		Assert.Equal("", Application.loadedLevelName);
	}

	[Fact]
	public void TheTimeoutNoticeShowsWhileLoadingGoesOn()
	{
		WebDataController controller = FirstScene.Build(server.Url);
		// With a 0.01 s timeout, one Step shows the notice while loading is still active, and Run
		// then finishes normally.
		controller.LengthUntilTimeOut = 0.01f;
		Engine.Step();
		Assert.Contains("TAKING LONGER THAN EXPECTED", controller.Text_FailureMsg.Text);
		Assert.True(controller.FailureNotification.activeSelf);
		Assert.True(controller.LoadingScreen.activeSelf);
		FirstScene.Run(controller);
		Assert.Equal("TitleMenu", Application.loadedLevelName);
	}

	[Fact]
	public void AFinishedLoadThatStaysInTheSceneShowsNoLaterTimeoutNotice()
	{
		WebDataController controller = FirstScene.Build(server.Url);
		// DoNotContinue keeps the scene after loading. A full timeout length then passes with no
		// notice.
		controller.DoNotContinue = true;
		Engine.RunUntil(() => !controller.LoadingScreen.activeSelf);
		Engine.RunSeconds(controller.LengthUntilTimeOut);
		Assert.False(controller.FailureNotification.activeSelf);
		Assert.False(controller.LoadingScreen.activeSelf);
	}
}

public class XMLNodeTests : EngineTest
{
	[Fact]
	public void PathsFindValuesNodesAndLists()
	{
		XMLNode first = new XMLNode { ["name"] = "first" };
		XMLNode second = new XMLNode { ["name"] = "second" };
		XMLNodeList items = new XMLNodeList { first, second };
		XMLNode menu = new XMLNode { ["items"] = items, ["title"] = "menu" };
		XMLNode root = new XMLNode { ["root"] = new XMLNodeList { menu } };

		// Path segments are separated by '>', and numeric segments index lists.
		Assert.Equal("second", root.GetValue("root>0>items>1>name"));
		Assert.Same(first, root.GetNode("root>0>items>0"));
		Assert.Same(items, root.GetNodeList("root>0>items"));
		// A path that runs past a value returns the value reached and logs that the search was
		// truncated.
		Assert.Equal("menu", root.GetValue("root>0>title>extra"));
		Assert.Contains(Debug.Logs, l => l.StartsWith("xml path search truncated"));
	}
}
