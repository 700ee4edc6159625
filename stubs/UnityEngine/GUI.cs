// Stand-in for Unity's immediate-mode GUI (GUI, GUIStyle), GUIText, GUITexture, TextMesh and Gizmos: state kept for the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle { }

	// GUI coordinates are pixels from the top-left corner, y down. The engine runs one OnGUI pass a frame.
	public static class GUI
	{
		// A control or picture drawn: kind is "Box", "Button", "RepeatButton" or "DrawTexture"; rect is
		// on screen, group offsets applied and clipped to the groups.
		public class Item
		{
			public string kind;
			public Rect rect;
			public string text;
			public Texture texture;
			public GUIStyle style;
		}

		static readonly List<Item> drawn = new List<Item>();
		static readonly Stack<(Vector2 origin, Rect clip)> groups = new Stack<(Vector2, Rect)>();
		static int passFrame = -1, clickFrame = -1;
		static Vector2 click;
		static Vector2? held;
		static bool clickUsed, holdUsed;

		internal static void ResetState()
		{
			drawn.Clear();
			groups.Clear();
			passFrame = clickFrame = -1;
			held = null;
		}

		// What the latest OnGUI pass drew; empty when the last frame ran none.
		public static IReadOnlyList<Item> Drawn
		{
			get { return passFrame >= Engine.FrameCount - 1 ? drawn.ToArray() : new Item[0]; }
		}

		// A tap (press and release) that the next OnGUI pass sees: the first Button or RepeatButton
		// whose rect holds the point returns true, once.
		public static void Click(float x, float y)
		{
			click = new Vector2(x, y);
			clickFrame = Engine.InFrame ? Engine.FrameCount + 1 : Engine.FrameCount;
		}

		// A press held until Release: each pass, the first RepeatButton whose rect holds the point returns true.
		public static void Hold(float x, float y) { held = new Vector2(x, y); }
		public static void Release() { held = null; }

		static void BeginPass()
		{
			if(passFrame == Engine.FrameCount) return;
			passFrame = Engine.FrameCount;
			drawn.Clear();
			groups.Clear();
			clickUsed = holdUsed = false;
		}

		// The rect on screen: moved by the open groups and clipped to the innermost.
		static Rect Place(Rect position)
		{
			BeginPass();
			if(groups.Count == 0) return position;
			(Vector2 origin, Rect clip) = groups.Peek();
			return Intersect(new Rect(position.x + origin.x, position.y + origin.y, position.width, position.height), clip);
		}

		static Rect Record(string kind, Rect position, string text, Texture texture, GUIStyle style)
		{
			Rect r = Place(position);
			drawn.Add(new Item { kind = kind, rect = r, text = text, texture = texture, style = style });
			return r;
		}

		static Rect Intersect(Rect a, Rect b)
		{
			float x = Mathf.Max(a.xMin, b.xMin), y = Mathf.Max(a.yMin, b.yMin);
			return new Rect(x, y, Mathf.Max(0f, Mathf.Min(a.xMax, b.xMax) - x), Mathf.Max(0f, Mathf.Min(a.yMax, b.yMax) - y));
		}

		static bool Clicked(Rect r)
		{
			if(clickUsed || clickFrame != passFrame || !r.Contains(click)) return false;
			clickUsed = true;
			return true;
		}

		public static void BeginGroup(Rect position)
		{
			Rect clip = Place(position);
			Vector2 origin = groups.Count > 0 ? groups.Peek().origin : Vector2.zero;
			groups.Push((origin + new Vector2(position.x, position.y), clip));
		}

		public static void EndGroup()
		{
			BeginPass();
			if(groups.Count > 0) groups.Pop();
			else Debug.LogError("GUI Error: You are popping more GUIClips than you are pushing. Make sure they are balanced.");
		}

		public static void Box(Rect position, string text) { Record("Box", position, text, null, null); }
		public static void Box(Rect position, string text, GUIStyle style) { Record("Box", position, text, null, style); }
		public static void DrawTexture(Rect position, Texture image) { Record("DrawTexture", position, null, image, null); }

		public static bool Button(Rect position, string text) { return Button(position, text, null); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Clicked(Record("Button", position, text, null, style)); }

		public static bool RepeatButton(Rect position, string text) { return RepeatButton(position, text, null); }
		public static bool RepeatButton(Rect position, string text, GUIStyle style)
		{
			Rect r = Record("RepeatButton", position, text, null, style);
			if(Clicked(r)) return true;
			if(holdUsed || held == null || !r.Contains(held.Value)) return false;
			holdUsed = true;
			return true;
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	// Editor drawing: nothing to do outside the editor.
	public static class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawIcon(Vector3 center, string name) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}
