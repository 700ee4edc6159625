/*
 * Locks or unlocks the level border in one direction, depending on the gold gears saved in
 * PlayerPrefs. It shows either an arrow or a locked panel with the gear count. Trigger enter and
 * exit play the sign's raise and lower animations, with a sound when it rises.
 */
using UnityEngine;

[System.Serializable]
public class SignPop : MonoBehaviour
{
    public SideScroll SideScrollScript;
	public bool NoRequirement;
	public string PlayerPrefKey = "TotalGoldGears";
    
    public string DynamicRequirementKey = "World2GearRequirement";
    
	public int GearsRequired = 5;
    
    public BorderDirection borderDirection = BorderDirection.RIGHT;
    
    [UnityEngine.Header("Unlocked")]
    public GameObject Arrow;

    [UnityEngine.Header("Locked")]
    public GameObject LockedContainer;
    public SpriteText Text_GearRequirement;

    public void Awake()
    {
        // A value in Globals for DynamicRequirementKey replaces the Inspector's GearsRequired;
        // otherwise the Inspector value stays.
        if(!NoRequirement && Globals.WorldGoldGearRequirement.ContainsKey(DynamicRequirementKey))
            GearsRequired = Globals.WorldGoldGearRequirement[DynamicRequirementKey];
        // Reaching the requirement exactly is enough. For example, 5 saved gears against a
        // requirement of 5 unlocks the border.
        if(NoRequirement || PlayerPrefs.GetInt(PlayerPrefKey) >= GearsRequired)
        {
			// Any direction other than RIGHT is treated as the left border.
			if(borderDirection == BorderDirection.RIGHT)
                LevelManager.RightBorderLocked = false;
            else
                LevelManager.LeftBorderLocked = false;

            Arrow.SetActive(true);
            LockedContainer.SetActive(false);
        }
        else 
        {
            if(borderDirection == BorderDirection.RIGHT)
                LevelManager.RightBorderLocked = true;
            else
                LevelManager.LeftBorderLocked = true;

            Arrow.SetActive(false);
            LockedContainer.SetActive(true);
            Text_GearRequirement.Text = "" + GearsRequired;
        }
    }
	
	public void OnTriggerEnter ()
	{
		animation.Play ("SignAnimation");
        audio.Play();
	}
	
	public void OnTriggerExit ()
	{
		animation.Play ("SignDown");
	}
}
