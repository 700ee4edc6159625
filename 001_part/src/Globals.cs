using UnityEngine;
using System.Collections.Generic;

public static class Globals
{
	// Filled from the server tables by WebDataController.
	public static Dictionary<string, ItemInfo> Items = new Dictionary<string, ItemInfo>();
	public static Dictionary<string, int> WorldGoldGearRequirement = new Dictionary<string, int>();
	public static Dictionary<string, float> DropChance = new Dictionary<string, float>();

	public static Texture2D MoreGamesInternalImage;
	public static string MoreGamesInternalLink;

	public static float SoundTrackTime;

	// Kept in memory only, so values live across scene loads but not across runs.
	private static Dictionary<string, string> strings = new Dictionary<string, string>();

	// The same value ImageButton, NewGameButton and ResetPlayerData keep in PlayerPrefs.
	public static int WorldMap
	{
		get { return PlayerPrefs.GetInt("WorldMap"); }
		set { PlayerPrefs.SetInt("WorldMap", value); }
	}

	public static float GetDropChance(string key, float fallback)
	{
		float chance;
		if(DropChance.TryGetValue(key, out chance))
		{
			return chance;
		}
		return fallback;
	}

	public static string GetString(string key, string fallback)
	{
		string value;
		if(strings.TryGetValue(key, out value))
		{
			return value;
		}
		return fallback;
	}

	public static void SetString(string key, string value)
	{
		strings[key] = value;
	}
}
