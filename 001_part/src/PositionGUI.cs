/*
 * Places and sizes this object's GUITexture once in Awake relative to the screen, taking a width
 * of 1000 pixels as the reference scale. The percent fields are converted into pixel offsets, and
 * the inset size and padding scale with the screen width. Screens narrower than 1000 pixels use
 * the small-screen percentages instead, and their size is multiplied by sizeModifier.
 */
using System;
using UnityEngine;

#pragma warning disable 1591

[Serializable]
public class PositionGUI : MonoBehaviour
{
    public int percentageX;
    public int percentageY;
    public int paddingX;
    public int paddingY;
    public int smallScreenPercentageX;
    public int smallScreenPercentageY;
    public float sizeModifier;
    public bool UsePlayerPrefs;
    private float sizeX;
    private float sizeY;
    private UnityEngine.GUITexture GUIObject;

    public PositionGUI()
    {
        this.paddingX = 10;
        this.paddingY = 10;
        this.sizeModifier = 1f;
    }

    public virtual void Awake()
    {
        if (this.UsePlayerPrefs)
        {
            this.GUIObject = (UnityEngine.GUITexture) this.GetComponent(typeof(GUITexture));
            UnityEngine.Color color = this.GUIObject.color;
            // Alpha is the "ButtonVisible" preference doubled, e.g. 0.25 gives 0.5.
            color.a = PlayerPrefs.GetFloat("ButtonVisible") * 2f;
            this.GUIObject.color = color;
        }
        int joystickControls = PlayerPrefs.GetInt("JoystickControls");
        // The thumbstick background is switched off when the joystick-controls preference is 0.
        if (this.gameObject.name == "ThumbStickBG" && joystickControls == 0)
            this.gameObject.active = false;
        // Integer math replaces the percent with pixels, e.g. 25 on a 1280-wide screen becomes
        // 320.
        this.percentageX = Screen.width * this.percentageX / 100;
        this.percentageY = Screen.height * this.percentageY / 100;
        // Both dimensions scale by width over 1000, height included; e.g. a 64-wide inset becomes
        // 51.2 on an 800-wide screen.
        this.sizeX = Screen.width / 1000f * this.guiTexture.pixelInset.width;
        this.sizeY = Screen.width / 1000f * this.guiTexture.pixelInset.height;
        this.paddingX = (int) (Screen.width / 1000f * this.paddingX);
        this.paddingY = (int) (Screen.width / 1000f * this.paddingY);
        // Narrow screens overwrite the offsets just computed, and the size is multiplied by
        // sizeModifier after the width scaling.
        if (Screen.width < 1000)
        {
            this.percentageX = Screen.width * this.smallScreenPercentageX / 100;
            this.percentageY = Screen.height * this.smallScreenPercentageY / 100;
            this.sizeX *= this.sizeModifier;
            this.sizeY *= this.sizeModifier;
        }

        // Padding is added to the offset, so with 10 padding at width 1000, a 320 offset places
        // the texture at 330.
        this.guiTexture.pixelInset = new UnityEngine.Rect(this.percentageX + this.paddingX, this.percentageY + this.paddingY, this.sizeX,
            this.sizeY);
    }
}
