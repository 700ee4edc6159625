/*
 * On Awake, rotates the screen to match a device held in either landscape orientation, then plays
 * the fullscreen movie VideoName on black with controls hidden.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayVideo : MonoBehaviour
{
	public string VideoName;

	public virtual void Awake()
	{
		if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft && Screen.orientation != ScreenOrientation.LandscapeLeft)
		{
			Screen.orientation= ScreenOrientation.LandscapeLeft;
		}
		if (Input.deviceOrientation == DeviceOrientation.LandscapeRight && Screen.orientation != ScreenOrientation.LandscapeRight)
		{
			Screen.orientation= ScreenOrientation.LandscapeRight;
		}
		// A missing PlayVideos key counts as enabled; any stored value other than 1 turns the
		// video off.
		if (!PlayerPrefs.HasKey("PlayVideos") || PlayerPrefs.GetInt("PlayVideos") == 1)
		{
			iPhoneUtils.PlayMovie(VideoName, Color.black, iPhoneMovieControlMode.Hidden);
		}
	}

	public void Main ()
	{
	}
}
