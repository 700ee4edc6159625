/*
 * Moves the _Reflect texture on a set of shared materials by the main camera's x position, at most
 * once per updateRate seconds. This runs in LateUpdate, after the frame's Update calls. Offsets
 * are set to zero on Awake and on quit; in the editor, edits to material assets outlive play mode.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ScrollUVsCameraManager : MonoBehaviour
{
	public float scrollSpeedX = 0.5f;

	public float scrollSpeedY = 0.5f;

	public float updateRate = 0.5f;

	public Material[] ScrollMaterial;

	private float offsetX;

	private float offsetY;

	private float nextUpdate;

	private float cameraX;

	public virtual void Awake()
	{
		ResetTextureOffset();
	}

	public virtual void LateUpdate()
	{
		if (!(Time.time <= nextUpdate))
		{
			// The camera's X position is used in place of time; updates are spaced by Time.time.
			cameraX = Camera.main.transform.position.x;
			nextUpdate = Time.time + updateRate;
			// Both axes use the same camera x: x 12 at speed 0.5 gives 6, which wraps to 0.
			offsetX = Mathf.Repeat(cameraX * scrollSpeedX, 1f);
			offsetY = Mathf.Repeat(cameraX * scrollSpeedY, 1f);
			int i = 0;
			while (i < ScrollMaterial.Length)
			{
				ScrollMaterial[i].SetTextureOffset("_Reflect", new Vector2(offsetX, offsetY));
				i++;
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
			ScrollMaterial[i].SetTextureOffset("_Reflect", new Vector2(0f, 0f));
		}
	}

	public virtual void Main()
	{
	}
}
