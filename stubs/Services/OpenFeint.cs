// Stand-in for the OpenFeint plug-ins (OpenFeint on iPhone, OpenFeintAndroid on the "AndroidOpenFeint" object): records what they are asked.
using System.Collections.Generic;
using UnityEngine;

public static class OpenFeint
{
	public enum eDashboardPage { Leaderboards, Achievements }

	public static bool allowNotifications;
	public static List<string> Dashboards = new List<string>();
	public static List<string> UnlockedAchievements = new List<string>();
	public static List<(string id, float percentComplete, bool showNotification)> AchievementUpdates = new List<(string, float, bool)>();
	public static List<(int score, string displayText, int leaderboardId, bool silently)> Scores = new List<(int, string, int, bool)>();
	public static List<(string text, string imageName)> Notifications = new List<(string, string)>();

	internal static void ResetState()
	{
		allowNotifications = false;
		Dashboards.Clear();
		UnlockedAchievements.Clear();
		AchievementUpdates.Clear();
		Scores.Clear();
		Notifications.Clear();
	}

	/// <summary>
	/// Each call only adds to a list for the host to read, and nothing opens, unlike the OpenFeint
	/// plug-in, whose dashboard calls open its dashboard screen.
	/// </summary>
	public static void LaunchDashboard() { Dashboards.Add("Dashboard"); }
	public static void LaunchDashboard(eDashboardPage page) { Dashboards.Add(page.ToString()); }
	public static void LaunchDashboardWithLeaderboardID(int leaderboardId) { Dashboards.Add("Leaderboard " + leaderboardId); }
	public static void UnlockAchievement(string id) { UnlockedAchievements.Add(id); }
	public static void UpdateAchievement(string id, float percentComplete, bool showNotification) { AchievementUpdates.Add((id, percentComplete, showNotification)); }
	public static void SubmitHighScore(int score, string displayText, int leaderboardId, bool silently) { Scores.Add((score, displayText, leaderboardId, silently)); }
	public static void InGameNotification(string text, string imageName) { Notifications.Add((text, imageName)); }
}

public class OpenFeintAndroid : MonoBehaviour
{
	public List<int> PostedAchievements = new List<int>();
	public List<string> Dashboards = new List<string>();
	public List<(int score, string leaderboardId)> Scores = new List<(int, string)>();

	public void PostAchievement(int id) { PostedAchievements.Add(id); }
	public void ViewDashboard() { Dashboards.Add("Dashboard"); }
	public void ShowLeaderboard(string leaderboardId) { Dashboards.Add("Leaderboard " + leaderboardId); }
	public void PostScore(int score, string leaderboardId) { Scores.Add((score, leaderboardId)); }
}
