/*
 * Draws a horizontal progress bar with IMGUI and fills it as points arrive: OnGUI clips the
 * foreground box to barDisplay times the width, and PointBarUpdate adds points scaled by 1/1000.
 */
using System;
using UnityEngine;

#pragma warning disable 1591

[Serializable]
public class PointBar : MonoBehaviour
{
    public float barDisplay;
    public UnityEngine.Vector2 pos;
    public UnityEngine.Vector2 size;
    public UnityEngine.GUIStyle customBarBG;
    public UnityEngine.GUIStyle customBarFG;

    public PointBar()
    {
        this.pos = new Vector2(20f, 40f);
        this.size = new Vector2(60f, 20f);
    }

    public virtual void OnGUI()
    {
        GUI.BeginGroup(new UnityEngine.Rect(this.pos.x, this.pos.y, this.size.x, this.size.y));
        GUI.Box(new UnityEngine.Rect(0.0f, 0.0f, this.size.x, this.size.y), String.Empty, this.customBarBG);
        // The inner group's width clips the full-size foreground box, so barDisplay 0.25 on a
        // 60-wide bar shows 15 pixels; larger values are still clipped by the outer group.
        GUI.BeginGroup(new UnityEngine.Rect(0.0f, 0.0f, this.size.x * this.barDisplay, this.size.y));
        GUI.Box(new UnityEngine.Rect(0.0f, 0.0f, this.size.x, this.size.y), String.Empty, this.customBarFG);
        GUI.EndGroup();
        GUI.EndGroup();
    }

    public virtual void PointBarUpdate(float points)
    {
        // 1000 points fill the bar, e.g. 250 points add 0.25.
        points /= 1000f;
        this.barDisplay += points;
        if (this.barDisplay >= 1.0)
            MonoBehaviour.print("Finished Level!!!");
    }
}
