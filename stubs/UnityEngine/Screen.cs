// Stand-in for Unity's Screen: the size and orientation the host sets.
namespace UnityEngine
{
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;

		internal static void ResetSettings()
		{
			width = 1280;
			height = 720;
			orientation = ScreenOrientation.LandscapeLeft;
		}
	}
}
