/*
 * Applies throttled scrolling driven by Time.time to _MainTex on every material in ScrollMaterial.
 * With updateRate 0.5, the offset steps twice a second rather than moving smoothly. Awake and quit
 * reset the offsets to zero, so the shared materials start and end unscrolled.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ScrollUVsManager : MonoBehaviour
{
	public float scrollSpeedX = 0.5f;

	public float scrollSpeedY = 0.5f;

	public float updateRate = 0.5f;

	public Material[] ScrollMaterial;

	private float offsetX;

	private float offsetY;

	private float nextUpdate;

	private float currentTime;

	public virtual void Awake()
	{
		ResetTextureOffset();
	}

	public virtual void LateUpdate()
	{
		if (!(Time.time <= nextUpdate))
		{
			currentTime = Time.time;
			nextUpdate = currentTime + updateRate;
			// Time 3.2 at speed 0.5 gives 1.6, which wraps to 0.6.
			offsetX = Mathf.Repeat(currentTime * scrollSpeedX, 1f);
			offsetY = Mathf.Repeat(currentTime * scrollSpeedY, 1f);
			for (int i = 0; i < ScrollMaterial.Length; i++)
			{
				ScrollMaterial[i].SetTextureOffset("_MainTex", new Vector2(offsetX, offsetY));
			}
		}
	}

	public virtual void OnApplicationQuit()
	{
		ResetTextureOffset();
	}

	public virtual void ResetTextureOffset()
	{
		for (int i = 0; i < ScrollMaterial.Length; i++)
		{
			ScrollMaterial[i].SetTextureOffset("_MainTex", new Vector2(0f, 0f));
		}
	}

	public virtual void Main()
	{
	}
}
