/*
 * Scrolls _MainTex on the first two materials of this renderer by Time.time times speed, only
 * while the renderer is visible. Awake caches both materials, so the renderer needs at least two.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ScrollUVs_Player : MonoBehaviour
{
	public float scrollSpeedX = 0.5f;

	public float scrollSpeedY = 0.5f;

	private Material[] materials;

	private float offsetX;

	private float offsetY;

	private Material material1;

	private Material material2;

	private float curTime;

	private float nextUpdate = 0.05f;

	public virtual void Awake()
	{
		// renderer.materials gives this renderer its own material instances, so scrolling them
		// leaves other objects that share the material unchanged.
		material1 = renderer.materials[0];
		material2 = renderer.materials[1];
	}

	public virtual void Update()
	{
		if (!(Time.time <= nextUpdate))
		{
			curTime = Time.time;
			// Unlike ScrollUVs, the offset is not wrapped into 0..1 and keeps growing with play
			// time.
			offsetX = curTime * scrollSpeedX;
			offsetY = curTime * scrollSpeedY;
			material1.SetTextureOffset("_MainTex", new Vector2(offsetX, offsetY));
			material2.SetTextureOffset("_MainTex", new Vector2(offsetX, offsetY));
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

	public virtual void Main()
	{
	}
}
