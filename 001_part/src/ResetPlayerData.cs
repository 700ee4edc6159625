/*
 * Seeds PlayerPrefs with first-run defaults and marks the title scene as the back-button target.
 * Awake calls NewGameSetUp only while the Continue key is absent. NewGameSetUp writes Continue
 * itself, so later launches keep saved progress. NewGameSetUp ends with GetIOS_Device, whose FogOn
 * replaces the earlier value. UnlockAll rewrites weapons, levels, currency and statistics. It
 * leaves ammo, tutorial, video, fog, camera, joystick and shield keys as they were.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ResetPlayerData : MonoBehaviour
{
	public virtual void Awake()
	{
		// HasKey checks presence only, so a stored Continue of 0 still skips the reset.
		if (!PlayerPrefs.HasKey("Continue"))
		{
			NewGameSetUp();
		}
		if (Application.loadedLevelName == "TitleMenu")
		{
			// This runs on every load of the title scene, not only the first, and overwrites
			// BackButton with that scene's name.
			PlayerPrefs.SetString("BackButton", Application.loadedLevelName);
		}
	}

	public virtual void NewGameSetUp()
	{
		PlayerPrefs.SetInt("PlayVideos", 1);
		PlayerPrefs.SetInt("Continue", 1);
		PlayerPrefs.SetInt("Tutorial1", 1);
		PlayerPrefs.SetInt("Tutorial2", 1);
		PlayerPrefs.SetInt("Tutorial3", 1);
		PlayerPrefs.SetInt("Tutorial4", 1);
		PlayerPrefs.SetInt("Tutorial5", 1);
		PlayerPrefs.SetInt("IntroVideo", 1);
		PlayerPrefs.SetInt("ShieldTutorial", 0);
		PlayerPrefs.SetString("BackButton", "TitleMenu");
		PlayerPrefs.SetInt("MusicStartTime", 0);
		PlayerPrefs.SetFloat("ThumbstickMovement", 0.2f);
		PlayerPrefs.SetFloat("ButtonVisible", 0.5f);
		PlayerPrefs.SetFloat("MusicVolume", 0.8f);
		// This FogOn is provisional; GetIOS_Device at the end of the method writes the final
		// value.
		PlayerPrefs.SetFloat("FogOn", 1f);
		PlayerPrefs.SetFloat("CameraDistance", 1f);
		PlayerPrefs.SetInt("JoystickControls", 0);
		PlayerPrefs.SetInt("TotalTimePlayed", 0);
		PlayerPrefs.SetInt("TotalEnemiesDestroyed", 0);
		PlayerPrefs.SetInt("TotalAttempts", 1);
		// Only Gun starts owned. CurrentGun 0 selects index 0, which RobotoWeaponCinematic uses to
		// show the first entry of its guns array.
		PlayerPrefs.SetInt("Gun", 1);
		PlayerPrefs.SetInt("Laser", 0);
		PlayerPrefs.SetInt("Shotgun", 0);
		PlayerPrefs.SetInt("DoubleLaser", 0);
		PlayerPrefs.SetInt("Bazooka", 0);
		PlayerPrefs.SetInt("CurrentGun", 0);
		// Starting ammo per weapon; UnlockAll never changes these keys.
		PlayerPrefs.SetInt("GunAmmo", 30);
		PlayerPrefs.SetInt("LaserAmmo", 25);
		PlayerPrefs.SetInt("ShotgunAmmo", 20);
		PlayerPrefs.SetInt("DoubleLaserAmmo", 20);
		PlayerPrefs.SetInt("BazookaAmmo", 15);
		PlayerPrefs.SetInt("twitter", 1);
		PlayerPrefs.SetInt("facebook", 1);
		PlayerPrefs.SetInt("youtube", 1);
		PlayerPrefs.SetInt("CurrentSuit", 0);
		PlayerPrefs.SetInt("HasShield", 0);
		PlayerPrefs.SetInt("PlayerCoins", 0);
		PlayerPrefs.SetInt("PlayerPoints", 0);
		PlayerPrefs.SetInt("WorldMap", 1);
		PlayerPrefs.SetInt("SKATE SHOP", 1);
		// Level keys use 1 for open and 0 for closed; only Level0-1 and Level1-1 start open.
		PlayerPrefs.SetInt("Level0-1", 1);
		PlayerPrefs.SetInt("Level0-2", 0);
		PlayerPrefs.SetInt("Level0-3", 0);
		PlayerPrefs.SetInt("Level1-1", 1);
		PlayerPrefs.SetInt("Level1-2", 0);
		PlayerPrefs.SetInt("Level1-3", 0);
		PlayerPrefs.SetInt("Level1-4", 0);
		PlayerPrefs.SetInt("Level1-5", 0);
		PlayerPrefs.SetInt("Level1-6", 0);
		PlayerPrefs.SetInt("Level1-7", 0);
		PlayerPrefs.SetInt("Level1-8", 0);
		PlayerPrefs.SetInt("Level1-9", 0);
		PlayerPrefs.SetInt("Level1-10", 0);
		PlayerPrefs.SetInt("Level2-1", 0);
		PlayerPrefs.SetInt("Level2-2", 0);
		PlayerPrefs.SetInt("Level2-3", 0);
		PlayerPrefs.SetInt("Level2-4", 0);
		PlayerPrefs.SetInt("Level2-5", 0);
		PlayerPrefs.SetInt("Level2-6", 0);
		PlayerPrefs.SetInt("Level2-7", 0);
		PlayerPrefs.SetInt("Level2-8", 0);
		PlayerPrefs.SetInt("Level2-9", 0);
		PlayerPrefs.SetInt("Level2-10", 0);
		PlayerPrefs.SetInt("Level3-1", 0);
		PlayerPrefs.SetInt("Level3-2", 0);
		PlayerPrefs.SetInt("Level3-3", 0);
		PlayerPrefs.SetInt("Level3-4", 0);
		PlayerPrefs.SetInt("Level3-5", 0);
		PlayerPrefs.SetInt("Level3-6", 0);
		PlayerPrefs.SetInt("Level3-7", 0);
		PlayerPrefs.SetInt("Level3-8", 0);
		PlayerPrefs.SetInt("Level3-9", 0);
		PlayerPrefs.SetInt("Level3-10", 0);
		// Must stay after the FogOn default above so that its device-based value is the one kept.
		GetIOS_Device();
	}

	public virtual void GetIOS_Device()
	{
		// Only these two iPad generations get FogOn 1; every other reported generation gets 0.
		if (iPhoneSettings.generation == iPhoneGeneration.iPad1Gen || iPhoneSettings.generation == iPhoneGeneration.iPad2Gen)
		{
			PlayerPrefs.SetFloat("FogOn", 1f);
		}
		else
		{
			PlayerPrefs.SetFloat("FogOn", 0f);
		}
	}

	public virtual void UnlockAll()
	{
		print("UNLOCK ALL!!!!");
		PlayerPrefs.SetInt("Continue", 1);
		PlayerPrefs.SetString("BackButton", "TitleMenu");
		PlayerPrefs.SetInt("MusicStartTime", 0);
		PlayerPrefs.SetFloat("ThumbstickMovement", 0.2f);
		PlayerPrefs.SetFloat("ButtonVisible", 0.5f);
		PlayerPrefs.SetFloat("MusicVolume", 0.8f);
		// Statistics get fixed nonzero values instead of being cleared.
		PlayerPrefs.SetInt("TotalTimePlayed", 123123);
		PlayerPrefs.SetInt("TotalEnemiesDestroyed", 3453);
		PlayerPrefs.SetInt("TotalAttempts", 657);
		PlayerPrefs.SetInt("Gun", 1);
		PlayerPrefs.SetInt("Laser", 1);
		PlayerPrefs.SetInt("Shotgun", 1);
		PlayerPrefs.SetInt("DoubleLaser", 1);
		PlayerPrefs.SetInt("Bazooka", 1);
		PlayerPrefs.SetInt("CurrentGun", 0);
		PlayerPrefs.SetInt("twitter", 1);
		PlayerPrefs.SetInt("facebook", 1);
		PlayerPrefs.SetInt("youtube", 1);
		PlayerPrefs.SetInt("CurrentSuit", 0);
		PlayerPrefs.SetInt("PlayerCoins", 5000);
		PlayerPrefs.SetInt("PlayerPoints", 7657856);
		PlayerPrefs.SetInt("WorldMap", 1);
		PlayerPrefs.SetInt("SKATE SHOP", 1);
		// Level0-2 and Level0-3 stay 0 even here, while every key from Level1-1 to Level3-10 is
		// set to 1.
		PlayerPrefs.SetInt("Level0-1", 1);
		PlayerPrefs.SetInt("Level0-2", 0);
		PlayerPrefs.SetInt("Level0-3", 0);
		PlayerPrefs.SetInt("Level1-1", 1);
		PlayerPrefs.SetInt("Level1-2", 1);
		PlayerPrefs.SetInt("Level1-3", 1);
		PlayerPrefs.SetInt("Level1-4", 1);
		PlayerPrefs.SetInt("Level1-5", 1);
		PlayerPrefs.SetInt("Level1-6", 1);
		PlayerPrefs.SetInt("Level1-7", 1);
		PlayerPrefs.SetInt("Level1-8", 1);
		PlayerPrefs.SetInt("Level1-9", 1);
		PlayerPrefs.SetInt("Level1-10", 1);
		PlayerPrefs.SetInt("Level2-1", 1);
		PlayerPrefs.SetInt("Level2-2", 1);
		PlayerPrefs.SetInt("Level2-3", 1);
		PlayerPrefs.SetInt("Level2-4", 1);
		PlayerPrefs.SetInt("Level2-5", 1);
		PlayerPrefs.SetInt("Level2-6", 1);
		PlayerPrefs.SetInt("Level2-7", 1);
		PlayerPrefs.SetInt("Level2-8", 1);
		PlayerPrefs.SetInt("Level2-9", 1);
		PlayerPrefs.SetInt("Level2-10", 1);
		PlayerPrefs.SetInt("Level3-1", 1);
		PlayerPrefs.SetInt("Level3-2", 1);
		PlayerPrefs.SetInt("Level3-3", 1);
		PlayerPrefs.SetInt("Level3-4", 1);
		PlayerPrefs.SetInt("Level3-5", 1);
		PlayerPrefs.SetInt("Level3-6", 1);
		PlayerPrefs.SetInt("Level3-7", 1);
		PlayerPrefs.SetInt("Level3-8", 1);
		PlayerPrefs.SetInt("Level3-9", 1);
		PlayerPrefs.SetInt("Level3-10", 1);
	}

	public virtual void Main()
	{
	}
}
