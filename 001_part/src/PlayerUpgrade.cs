/*
 * Runs an upgrade-shop screen driven by static state that OnGUI reads on every GUI pass. While
 * ItemLookAt is true, it draws a cancel button and a buy button, dims the background, hides the
 * exit button and shows the selected item's texts. When ItemLookAt is false, it restores those
 * elements. Buying checks the coin balance kept in PlayerPrefs, marks the item's PrefName key as
 * 1, deducts the cost, then sends "Purchase" to SelectObject. Awake clears the texts and resets
 * ItemLookAt to false.
 */
using System;
using UnityEngine;

#pragma warning disable 1591

[Serializable]
public class PlayerUpgrade : MonoBehaviour
{
    public UnityEngine.Vector2 size;
    public UnityEngine.GUIStyle customBuy;
    public UnityEngine.GUIStyle customDontBuy;
    public SpriteText PlayerCoinText;
    public SpriteText ObjectTitleText;
    public SpriteText ObjectCostText;
    public SpriteText ObjectDescText;
    public UnityEngine.GameObject DimmerObject;
    public UnityEngine.AudioClip BackSound;
    public UnityEngine.AudioClip PurchaseSound;
    public UnityEngine.AudioClip NSFSound;
    public UnityEngine.GameObject ExitButton;
    /// <summary>
    /// These fields are static, so all instances and other scripts share one selection; while
    /// ItemLookAt is true, OnGUI shows the item panel.
    /// </summary>
    [NonSerialized]
    public static bool ItemLookAt;
    [NonSerialized]
    public static string ObjectTitle;
    [NonSerialized]
    public static string ObjectDescription;
    [NonSerialized]
    public static int ObjectCost;
    [NonSerialized]
    public static UnityEngine.GameObject SelectObject;
    [NonSerialized]
    public static string PrefName;

    public PlayerUpgrade()
    {
        this.size = new Vector2(60f, 20f);
    }

    public virtual void Awake()
    {
        this.ObjectTitleText.Text = String.Empty;
        this.ObjectCostText.Text = String.Empty;
        this.ObjectDescText.Text = String.Empty;
        this.DimmerObject.renderer.enabled = false;
        PlayerUpgrade.ItemLookAt = false;
        // The balance lives in PlayerPrefs under "PlayerCoins", and GetInt returns 0 when the key
        // is absent, so a new player sees 0.
        this.PlayerCoinText.Text = String.Empty + PlayerPrefs.GetInt("PlayerCoins");
    }

    public virtual void OnGUI()
    {
        if (PlayerUpgrade.ItemLookAt)
        {
            // Both buttons are squares with a side of 20% of the screen width; e.g. on 1000x600,
            // cancel sits at (50,210) and buy at (750,210), each 200x200.
            if (GUI.Button(new UnityEngine.Rect(Screen.width * 0.05f, Screen.height * 0.35f, Screen.width * 0.2f, Screen.width * 0.2f), String.Empty, this.customDontBuy))
            {
                // Cancelling only notifies the selected object and plays a sound; ItemLookAt is
                // not changed here.
                PlayerUpgrade.SelectObject.SendMessage("PutBack");
                this.audio.PlayOneShot(this.BackSound);
            }

            if (GUI.Button(new UnityEngine.Rect(Screen.width * 0.75f, Screen.height * 0.35f, Screen.width * 0.2f, Screen.width * 0.2f), String.Empty, this.customBuy))
            {
                // Example: with 150 coins and a cost of 100, the item key is set to 1 and the
                // balance becomes 50; with 80 coins only the not-enough sound plays.
                if (PlayerPrefs.GetInt("PlayerCoins") >= PlayerUpgrade.ObjectCost)
                {
                    PlayerPrefs.SetInt(PlayerUpgrade.PrefName, 1);
                    int remainingCoins = PlayerPrefs.GetInt("PlayerCoins") - PlayerUpgrade.ObjectCost;
                    PlayerPrefs.SetInt("PlayerCoins", remainingCoins);
                    this.PlayerCoinText.Text = String.Empty + PlayerPrefs.GetInt("PlayerCoins");
                    PlayerUpgrade.SelectObject.SendMessage("Purchase");
                    this.audio.PlayOneShot(this.PurchaseSound);
                }
                else
                {
                    this.audio.PlayOneShot(this.NSFSound);
                }
            }

            ((NavButton) this.ExitButton.GetComponent(typeof(NavButton))).Visible = false;
            this.DimmerObject.renderer.enabled = true;
            // Title and description are written only for English; for other languages this branch
            // leaves those two fields as they were.
            if (Language.useLang == LanguageCode.EN)
            {
                this.ObjectTitleText.Text = PlayerUpgrade.ObjectTitle;
                this.ObjectDescText.Text = PlayerUpgrade.ObjectDescription;
            }

            // Cost first gets the localized "COST" prefix; for DE, ES, KO and ZHCN it is then
            // replaced by the bare number, e.g. "100".
            this.ObjectCostText.Text = Language.Get("COST") + PlayerUpgrade.ObjectCost;
            if (Language.useLang == LanguageCode.DE)
                this.ObjectCostText.Text = String.Empty + PlayerUpgrade.ObjectCost;

            if (Language.useLang == LanguageCode.ES)
                this.ObjectCostText.Text = String.Empty + PlayerUpgrade.ObjectCost;

            if (Language.useLang == LanguageCode.KO)
                this.ObjectCostText.Text = String.Empty + PlayerUpgrade.ObjectCost;

            if (Language.useLang == LanguageCode.ZHCN)
                this.ObjectCostText.Text = String.Empty + PlayerUpgrade.ObjectCost;
        }
        else
        {
            ((NavButton) this.ExitButton.GetComponent(typeof(NavButton))).Visible = true;
            // With no item selected, each GUI pass shows the exit button again, hides the dimmer
            // and blanks all three item texts.
            this.DimmerObject.renderer.enabled = false;
            this.ObjectTitleText.Text = String.Empty;
            this.ObjectCostText.Text = String.Empty;
            this.ObjectDescText.Text = String.Empty;
        }
    }
}
