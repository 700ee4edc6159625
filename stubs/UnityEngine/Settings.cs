// Stand-in for Unity's settings and services that the host sets or reads: Application, Time, Input,
// Screen, SystemInfo, PlayerPrefs (typed, saved to a file in persistentDataPath), Debug (logs kept),
// Resources (objects the host placed, else blank placeholders), and the inspector attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Holds the global state that the host sets and the game reads, with Reset and Clear calls
	/// that start a run afresh. This covers the platform and loaded level, frame time, input with
	/// its one-frame edges, preferences kept in a tab-separated text file, logs and placed
	/// resources.
	/// </summary>
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, WP8Player }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage { English, French, German, Italian, Japanese, Korean, Chinese, Polish, Portuguese, Russian, Spanish, Thai, Turkish, Unknown }

	public static class Application
	{
		static List<string> levelNames = new List<string>();

		public static RuntimePlatform platform;
		public static NetworkReachability internetReachability;
		public static SystemLanguage systemLanguage;
		public static int targetFrameRate;
		public static string persistentDataPath;
		public static string loadedLevelName { get; private set; }
		/// <summary>
		/// This is the position of the level among those loaded so far in this run, not the build
		/// index Unity gives. LoadLevel(int) reads the same list, so an index is only valid once
		/// that level has been loaded.
		/// </summary>
		public static int loadedLevel { get { return levelNames.IndexOf(loadedLevelName); } }
		public static bool isLoadingLevel { get { return Engine.pendingLevel != null; } }
		// Recorded for the host: the links opened and whether the game asked to quit.
		public static List<string> OpenedURLs = new List<string>();
		public static bool QuitRequested;

		internal static void ResetSettings(string dataPath)
		{
			platform = RuntimePlatform.Android;
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			systemLanguage = SystemLanguage.English;
			targetFrameRate = -1;
			persistentDataPath = dataPath;
			Directory.CreateDirectory(dataPath);
			loadedLevelName = "";
			levelNames.Clear();
			OpenedURLs.Clear();
			QuitRequested = false;
		}

		internal static void SetLoadedLevel(string name)
		{
			loadedLevelName = name;
			if(!levelNames.Contains(name)) levelNames.Add(name);
		}

		// The host names the scene it starts in.
		public static void SetStartLevel(string name) { SetLoadedLevel(name); }

		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		public static void LoadLevel(int index) { Engine.RequestLoad(levelNames[index]); }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation(name);
			Engine.loadOperations.Add(op);
			return op;
		}

		public static void OpenURL(string url) { OpenedURLs.Add(url); }
		/// <summary>
		/// Unlike Unity, the game is not stopped here. The flag is set and OnApplicationQuit is
		/// broadcast once, and frames carry on.
		/// </summary>
		public static void Quit()
		{
			if(QuitRequested) return;
			QuitRequested = true;
			Engine.Broadcast("OnApplicationQuit");
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string level;
		public bool allowSceneActivation = true;
		public float progress { get; private set; }
		public bool isDone { get; private set; }

		internal AsyncOperation(string level) { this.level = level; }

		// Loading takes one frame; activation then waits for allowSceneActivation.
		internal void Tick()
		{
			if(isDone) return;
			progress = 0.9f;
			if(!allowSceneActivation) return;
			Engine.loadOperations.Remove(this);
			Engine.RequestLoad(level);
			progress = 1f;
			isDone = true;
		}
	}

	public static class Time
	{
		// The host's frame length in seconds, before timeScale.
		public static float frameDelta = 0.02f;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get { return Engine.FrameCount; } }

		internal static void ResetTime()
		{
			frameDelta = 0.02f;
			time = 0f;
			deltaTime = 0f;
			fixedDeltaTime = 0.02f;
			timeScale = 1f;
			realtimeSinceStartup = 0f;
		}

		internal static void Advance()
		{
			deltaTime = frameDelta * timeScale;
			time += deltaTime;
			// Real time grows by the host's frame length, not by the wall clock as in Unity, so
			// only timeScale separates it from time.
			realtimeSinceStartup += frameDelta;
		}
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Menu,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		UpArrow, DownArrow, RightArrow, LeftArrow,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	// Input as the host sets it: axes, buttons and keys held, with Down/Up edges for one frame.
	public static class Input
	{
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		public static Vector3 mousePosition;
		public static DeviceOrientation deviceOrientation;

		internal static void ResetInput()
		{
			axes.Clear();
			held.Clear();
			down.Clear();
			up.Clear();
			mousePosition = Vector3.zero;
			deviceOrientation = DeviceOrientation.LandscapeLeft;
		}

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
		}

		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void SetButton(string name, bool pressed) { Set("button:" + name, pressed); }
		public static void SetKey(KeyCode key, bool pressed) { Set("key:" + key, pressed); }
		public static void SetKey(string name, bool pressed) { Set("key:" + name, pressed); }
		public static void SetMouseButton(int button, bool pressed) { Set("mouse:" + button, pressed); }

		static void Set(string id, bool pressed)
		{
			if(pressed && held.Add(id)) down.Add(id);
			if(!pressed && held.Remove(id)) up.Add(id);
		}

		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }
		/// <summary>
		/// This gives only the sign of the set value, so an axis set to 0.3 reads 1 here, while
		/// Unity's raw value for an analog axis stays 0.3. GetAxis likewise returns the set value
		/// with no smoothing.
		/// </summary>
		public static float GetAxisRaw(string name) { float v = GetAxis(name); return v > 0f ? 1f : v < 0f ? -1f : 0f; }
		public static bool GetButton(string name) { return held.Contains("button:" + name); }
		public static bool GetButtonDown(string name) { return down.Contains("button:" + name); }
		public static bool GetButtonUp(string name) { return up.Contains("button:" + name); }
		public static bool GetKey(KeyCode key) { return held.Contains("key:" + key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains("key:" + key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains("key:" + key); }
		public static bool GetKeyDown(string name) { return down.Contains("key:" + name); }
		public static bool GetMouseButton(int button) { return held.Contains("mouse:" + button); }
		public static bool GetMouseButtonDown(int button) { return down.Contains("mouse:" + button); }
		public static bool GetMouseButtonUp(int button) { return up.Contains("mouse:" + button); }
	}

	public static class SystemInfo
	{
		public static string deviceModel = "Generic Device";
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		// Reads back what Save() wrote in persistentDataPath, as a new run of the game does.
		internal static void Reload()
		{
			values.Clear();
			if(!File.Exists(FilePath)) return;
			foreach(string line in File.ReadAllLines(FilePath))
			{
				string[] parts = line.Split(new[] { '\t' }, 3);
				if(parts.Length < 3) continue;
				string value = Uri.UnescapeDataString(parts[2]);
				if(parts[0] == "i") values[parts[1]] = int.Parse(value, CultureInfo.InvariantCulture);
				else if(parts[0] == "f") values[parts[1]] = float.Parse(value, CultureInfo.InvariantCulture);
				else values[parts[1]] = value;
			}
		}

		public static void Save()
		{
			File.WriteAllLines(FilePath, values.Select(kv =>
				(kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + kv.Key + "\t" +
				Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
		}

		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { object v; return values.TryGetValue(key, out v) && v is float f ? f : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Debug
	{
		public static List<string> Logs = new List<string>();
		public static List<string> Errors = new List<string>();

		internal static void Clear()
		{
			Logs.Clear();
			Errors.Clear();
		}

		public static void Log(object message) { Logs.Add(Convert.ToString(message, CultureInfo.InvariantCulture)); }
		public static void Log(object message, Object context) { Log(message); }
		/// <summary>
		/// Warnings land in Logs exactly like plain messages, whereas Unity marks them as warnings.
		/// </summary>
		public static void LogWarning(object message) { Log(message); }
		public static void LogError(object message)
		{
			string text = Convert.ToString(message, CultureInfo.InvariantCulture);
			Logs.Add(text);
			Errors.Add(text);
		}
		public static void LogException(Exception exception) { LogError(exception.ToString()); }
	}

	public static class Resources
	{
		static Dictionary<string, Object> placed = new Dictionary<string, Object>();

		internal static void Clear() { placed.Clear(); }

		// The host places the asset the game's Resources folder would hold at that path. A GameObject
		// placed here becomes a prefab: it leaves the scene.
		public static void Place(string path, Object asset)
		{
			GameObject go = Object.GameObjectOf(asset);
			if(go != null) Engine.MakeAsset(go);
			placed[path] = asset;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			Object found;
			if(placed.TryGetValue(path, out found))
			{
				GameObject go = Object.GameObjectOf(found);
				if(go != null && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
				if(go != null && type == typeof(GameObject)) return go;
				return type.IsInstanceOfType(found) ? found : null;
			}
			// A path nothing was placed at gives a fresh blank asset (a GameObject turned into a
			// prefab, or a new instance of the type) where Unity returns null, so a null check
			// never sees a missing resource.
			if(type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject blank = new GameObject(Path.GetFileName(path));
				Engine.MakeAsset(blank);
				if(type == typeof(Object) || type == typeof(GameObject)) return blank;
				return blank.GetComponent(type) ?? blank.AddComponent(type);
			}
			Object asset = (Object)Activator.CreateInstance(type);
			asset.name = Path.GetFileName(path);
			return asset;
		}
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}
