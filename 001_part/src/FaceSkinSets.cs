/*
 * Serializable wrapper around an array of face textures; PlayerCinematic keeps one per suit index.
 */
using System;
using UnityEngine;

[Serializable]
public class FaceSkinSets
{
	public Texture2D[] FaceTextures;
}
