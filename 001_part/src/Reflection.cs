/*
 * Each frame, offsets one texture slot of one material on this renderer by the main camera's
 * position, so the texture slides as the camera moves.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Reflection : MonoBehaviour
{
	public float scrollSpeedX = 0.5f;

	public float scrollSpeedY = 0.5f;

	public int materialID;

	public TextureType1 Type = TextureType1._MainTex;

	private Material[] materials;

	private GameObject player;

	public virtual void Start()
	{
		player = GameObject.Find("Player");
	}

	public virtual void Update()
	{
		// The offset is not wrapped: camera x 4 at speed 0.5 gives an offset of 2.
		float offsetX = Camera.main.transform.position.x * scrollSpeedX;
		float offsetY = Camera.main.transform.position.y * scrollSpeedY;
		// Concatenating with an empty string turns the enum into its name, which is used as the
		// shader texture property.
		renderer.materials[materialID].SetTextureOffset(RuntimeServices.op_Addition(string.Empty, Type), new Vector2(offsetX, offsetY));
	}

	public virtual void Main()
	{
	}
}
