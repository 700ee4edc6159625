/*
 * Slides this object along x toward a point PositionOffset units left of the object named "Camera"
 * and scrolls its texture vertically. It is shown only when the stored "FogOn" value is at least
 * 1; Awake seeds that value once by platform.
 */
using System;
using UnityEngine;

[Serializable]
public class FollowObject : MonoBehaviour
{
	public float Speed;
	public float ScrollSpeed;
	public int PositionOffset;
	
	private Transform Target;
	private float offsetY;
	private Material ObjectMaterial;
	
	public FollowObject()
	{
		Speed = 10;
		ScrollSpeed = 0.2f;
		PositionOffset = 100;
	}
	
	public void Awake ()
	{
		Target = GameObject.Find("Camera").transform;
		ObjectMaterial = renderer.material;
		
		// On other platforms the key stays unset, so GetFloat returns 0 and the object is hidden.
		if (!PlayerPrefs.HasKey("FogOn"))
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				if (iPhoneSettings.generation == iPhoneGeneration.iPad1Gen || iPhoneSettings.generation == iPhoneGeneration.iPad2Gen)
				{
					PlayerPrefs.SetFloat("FogOn", 1f);
				}else
				{
					PlayerPrefs.SetFloat("FogOn", 0);
				}
			}
			
			if (Application.platform == RuntimePlatform.Android)
			{
				PlayerPrefs.SetFloat("FogOn", 1f);
			}
		}
	
		if (PlayerPrefs.GetFloat("FogOn") < 1)
		{
			renderer.enabled = false;
		}else
		{
			renderer.enabled = true;
		}
	}
	
	public void Update ()
	{
		if (Target != null)
		{
			Vector3 position = transform.position;
			// Lerp clamps t, so at Speed 10 and 60 fps about a sixth of the gap closes each frame.
			position.x = Mathf.Lerp(transform.position.x, Target.position.x - PositionOffset, Speed * Time.deltaTime);
			transform.position = position;
			
			// Repeat wraps into [0,1): at 7 seconds with ScrollSpeed 0.2, 1.4 becomes 0.4.
			offsetY = Mathf.Repeat(Time.time * ScrollSpeed, 1);
			
			ObjectMaterial.SetTextureOffset("_MainTex", new Vector2(0, offsetY));
		}
	}
}
