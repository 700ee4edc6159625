// Stand-in for EZ GUI's SpriteText: holds its text and colour for the host to read.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string Text = "";
	public Color Color = Color.white;
}
