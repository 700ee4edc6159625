// Job 18: leaderboards and achievements. An enemy's death saves the new total and sends
// EnemyAchievements to RunTimeScripts, whose LevelManager sends the achievement on to OpenFeint.
using UnityEngine;
using Xunit;

public class AchievementTests : EngineTest
{
	/// <summary>
	/// The platform is chosen before any object exists; the returned RunTimeScripts object is the
	/// one EnemyDestroyed sends its message to.
	/// </summary>
	static GameObject Level(RuntimePlatform platform)
	{
		Application.platform = platform;
		Make("Player");
		GameObject scripts = Make("RunTimeScripts");
		scripts.AddComponent<LevelManager>();
		Engine.Run(1);
		return scripts;
	}

	/// <summary>
	/// EnemyAchievements is sent with no argument, so the total reaches it through the
	/// TotalEnemiesDestroyed preference, which is written first.
	/// </summary>
	static void EnemyDestroyed(GameObject scripts, int total)
	{
		PlayerPrefs.SetInt("TotalEnemiesDestroyed", total);
		scripts.SendMessage("EnemyAchievements");
	}

	[Fact]
	public void TheTenthEnemyDestroyedUnlocksItsAchievementOnIPhone()
	{
		GameObject scripts = Level(RuntimePlatform.IPhonePlayer);
		EnemyDestroyed(scripts, 10);
		Assert.Equal(new[] { "1008082" }, OpenFeint.UnlockedAchievements);
		NoErrors();
	}

	[Fact]
	public void OnAndroidTheAchievementGoesToTheAndroidOpenFeintObject()
	{
		// The Android object is made before Level runs the engine, so it is already in the scene
		// when LevelManager first runs.
		OpenFeintAndroid android = Make("AndroidOpenFeint").AddComponent<OpenFeintAndroid>();
		GameObject scripts = Level(RuntimePlatform.Android);
		EnemyDestroyed(scripts, 30);
		Assert.Equal(new[] { 1008092 }, android.PostedAchievements);
		// An Android send must not also unlock through the OpenFeint class.
		Assert.Empty(OpenFeint.UnlockedAchievements);
		NoErrors();
	}

	[Fact]
	public void ATotalThatMatchesNoThresholdSendsNothing()
	{
		OpenFeintAndroid android = Make("AndroidOpenFeint").AddComponent<OpenFeintAndroid>();
		GameObject scripts = Level(RuntimePlatform.Android);
		EnemyDestroyed(scripts, 31);
		// The platform is switched on the same level, so the Android total 31 and the iPhone total
		// 11 are both tried; neither is a threshold, so neither list gets an entry.
		Application.platform = RuntimePlatform.IPhonePlayer;
		EnemyDestroyed(scripts, 11);
		Assert.Empty(android.PostedAchievements);
		Assert.Empty(OpenFeint.UnlockedAchievements);
		NoErrors();
	}

	[Fact]
	public void OFTestButtonsOpenTheDashboardsAndUnlock()
	{
		Make("OFTest").AddComponent<OFTest>();
		float center = Screen.width / 2;
		// Each of the six positions is clicked and given one engine step; together they must open
		// three dashboards in order, post one update of 10 with true, unlock that id once and
		// raise one notification.
		foreach(Vector2 button in new[] { new Vector2(center, 50f), new Vector2(center - 125f, 75f), new Vector2(center + 150f, 75f), new Vector2(center, 125f), new Vector2(center - 125f, 175f), new Vector2(center + 150f, 175f) })
		{
			GUI.Click(button.x, button.y);
			Engine.Step();
		}
		Assert.Equal(new[] { "Leaderboards", "Achievements", "Dashboard" }, OpenFeint.Dashboards);
		Assert.Equal(("889482", 10f, true), Assert.Single(OpenFeint.AchievementUpdates));
		Assert.Equal(new[] { "889482" }, OpenFeint.UnlockedAchievements);
		Assert.Equal("notification", Assert.Single(OpenFeint.Notifications).text);
		NoErrors();
	}
}
