// Stand-in for Unity's legacy iOS calls: the device generation the host sets and the movies played.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum iPhoneGeneration { Unknown, iPad1Gen, iPad2Gen }
	public enum iPhoneMovieControlMode { CancelOnTouch, Hidden }

	public static class iPhoneSettings
	{
		public static iPhoneGeneration generation;
	}

	public static class iPhoneUtils
	{
		// The paths of the movies played, in order.
		public static List<string> PlayedMovies = new List<string>();

		// Also puts iPhoneSettings.generation back to Unknown.
		internal static void ResetState()
		{
			PlayedMovies.Clear();
			iPhoneSettings.generation = iPhoneGeneration.Unknown;
		}

		public static void PlayMovie(string path, Color bgColor, iPhoneMovieControlMode controlMode) { PlayedMovies.Add(path); }
	}
}
