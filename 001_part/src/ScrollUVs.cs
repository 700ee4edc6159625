/*
 * Scrolls one texture slot of one material at a fixed speed, only while the renderer is visible.
 * Awake disables the script, and the visibility callbacks switch it on and off. Updates are
 * throttled to one every updateRate seconds. The offset comes straight from Time.time, so it shows
 * no gap after being invisible.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ScrollUVs : MonoBehaviour
{
	public float scrollSpeedX = 0.5f;

	public float scrollSpeedY = 0.5f;

	public int materialID;

	public float updateRate = 0.05f;

	public float startOffsetX;

	public float startOffsetY;

	public TextureType Type = TextureType._MainTex;

	private Material[] materials;

	private float offsetX;

	private float offsetY;

	private float rate = 0.05f;

	private float nextUpdate;

	private float currentTime;

	public virtual void Awake()
	{
		enabled = false;
	}

	public virtual void Update()
	{
		if (!(Time.time <= nextUpdate))
		{
			currentTime = Time.time;
			nextUpdate = currentTime + updateRate;
			// Repeat wraps into 0..1: time 3, speed 0.5 and start 0.2 give 1.7, stored as 0.7.
			offsetX = Mathf.Repeat(currentTime * scrollSpeedX + startOffsetX, 1f);
			offsetY = Mathf.Repeat(currentTime * scrollSpeedY + startOffsetY, 1f);
			renderer.materials[materialID].SetTextureOffset(RuntimeServices.op_Addition(string.Empty, Type), new Vector2(offsetX, offsetY));
		}
	}

	public virtual void OnBecameVisible()
	{
		enabled = true;
	}

	public virtual void OnBecameInvisible()
	{
		enabled = false;
	}

	public virtual void SwitchScrollDirection()
	{
		// Negating the y scale mirrors the texture vertically, so the same offset changes move it
		// the opposite way on screen.
		Vector2 textureScale = renderer.materials[materialID].GetTextureScale(RuntimeServices.op_Addition(string.Empty, Type));
		renderer.materials[materialID].SetTextureScale(RuntimeServices.op_Addition(string.Empty, Type), new Vector2(textureScale.x, 0f - textureScale.y));
	}

	public virtual void Main()
	{
	}
}
