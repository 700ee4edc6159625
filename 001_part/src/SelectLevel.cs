/*
 * Draws an IMGUI button at pos with size size, labelled with selectedLevel. Clicking it stores
 * that name in the static currentLevel, where other scripts can read it, then loads the
 * "LevelSplash" scene.
 */
using UnityEngine;

[System.Serializable]
public class SelectLevel : MonoBehaviour
{

    public Vector2 pos = new Vector2(20, 40);
    public Vector2 size = new Vector2(60, 20);
    public string selectedLevel;
    public GUIStyle customBarBG = null;
    private bool gamePaused   = false;
    [System.NonSerialized]
	public static string currentLevel;

    public void OnGUI()
    {
        if (GUI.Button(new Rect(pos.x, pos.y, size.x, size.y), selectedLevel, customBarBG))
        {
            currentLevel = selectedLevel;
            Application.LoadLevel("LevelSplash");
        }
    }
}
