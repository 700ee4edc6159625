/*
 * Holds a TextMesh reference and a private count, with no methods.
 */
using UnityEngine;
using System;

[Serializable]
public class BulletCounter : MonoBehaviour 
{
	public TextMesh Display;
	private int count;
}
