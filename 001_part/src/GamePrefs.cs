/*
 * Awake writes MusicVolume to the stored "MusicVolume" preference and copies FPS into the static
 * FPS_Prefs.
 */
using System;
using UnityEngine;

[Serializable]
public class GamePrefs : MonoBehaviour
{
	public float MusicVolume;
	
	public bool FPS;
	public static bool FPS_Prefs;
	
	public GamePrefs()
	{
		MusicVolume             = 1.0f;
		FPS                     = true;
	}
	
	public void Awake  ()
	{
	
		PlayerPrefs.SetFloat("MusicVolume", MusicVolume);
		
		FPS_Prefs = FPS;
	}
	
	
	public void Start  () {}
}
