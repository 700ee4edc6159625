/*
 * Debug screen of GUI buttons that open the achievement service's dashboard pages and send test
 * update, unlock and notification calls.
 */
using UnityEngine;

public class OFTest : MonoBehaviour 
{
		/// <summary>
		/// centerx reads Screen.width once, when the component is created, so the buttons stay
		/// placed for that width.
		/// </summary>
		int centerx = Screen.width /2;
		
		public void OnGUI()
		{
			if (GUI.Button(new Rect(centerx - 50, 25, 100, 50), "Leaderboards"))
			OpenFeint.LaunchDashboard(OpenFeint.eDashboardPage.Leaderboards);
			
			if(GUI.Button(new Rect(centerx - 175, 50, 100, 50), "Achievements"))
			OpenFeint.LaunchDashboard(OpenFeint.eDashboardPage.Achievements);
			
			if(GUI.Button(new Rect(centerx + 100, 50, 100, 50), "Dashboard"))
			OpenFeint.LaunchDashboard();
			
			if(GUI.Button(new Rect(centerx - 50, 100, 100, 50), "Update"))
			OpenFeint.UpdateAchievement("889482", 10, true);
			
			if(GUI.Button(new Rect(centerx - 175, 150, 100, 50), "Unlock"))
			OpenFeint.UnlockAchievement("889482");
			
			if(GUI.Button(new Rect(centerx + 100, 150, 100, 50), "InGameNotification"))
			OpenFeint.InGameNotification("notification", "");
		}
}
