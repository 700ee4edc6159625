// Stand-in for Unity's rendering parts (textures, materials, renderers): state only, art is a blank placeholder.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { public int width; public int height; }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	// Properties are kept by shader property name; unset colours read white, unset scales one.
	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

		public Material() { name = "Default-Material"; }
		public Material(Material source)
		{
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
			offsets = new Dictionary<string, Vector2>(source.offsets);
			scales = new Dictionary<string, Vector2>(source.scales);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { Texture t; return textures.TryGetValue("_MainTex", out t) ? t : null; } set { SetTexture("_MainTex", value); } }

		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.white; }
		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
		public void SetTexture(string propertyName, Texture value) { textures[propertyName] = value; }
		public Vector2 GetTextureOffset(string propertyName) { Vector2 v; return offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero; }
		public void SetTextureOffset(string propertyName, Vector2 value) { offsets[propertyName] = value; }
		public Vector2 GetTextureScale(string propertyName) { Vector2 v; return scales.TryGetValue(propertyName, out v) ? v : new Vector2(1f, 1f); }
		public void SetTextureScale(string propertyName, Vector2 value) { scales[propertyName] = value; }
	}

	// A renderer starts with one blank shared material. Reading material (or materials) replaces that
	// shared material (or all) with a copy owned by this renderer, once, as Unity does; a material
	// assigned later is copied again on the next read. Visibility is the host's: SetVisible.
	public class Renderer : Component
	{
		Material[] shared = { new Material() };
		List<Material> owned = new List<Material>();
		bool visible;

		public bool enabled = true;

		// Unity's obsolete Component.active: the game object's active state.
		public bool active { get { return gameObject.active; } set { gameObject.active = value; } }

		// A unit box at the transform's position, scaled by its world scale.
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}

		public Material sharedMaterial { get { return shared.Length > 0 ? shared[0] : null; } }
		public Material[] sharedMaterials { get { return (Material[])shared.Clone(); } set { shared = (Material[])value.Clone(); } }

		public Material material
		{
			get { return shared.Length > 0 ? Own(0) : null; }
			set { if(shared.Length == 0) shared = new Material[1]; shared[0] = value; }
		}

		public Material[] materials
		{
			get { for(int i = 0; i < shared.Length; i++) Own(i); return (Material[])shared.Clone(); }
			set { shared = (Material[])value.Clone(); }
		}

		Material Own(int i)
		{
			Material m = shared[i];
			if(m != null && !owned.Contains(m))
			{
				shared[i] = m = new Material(m) { name = m.name + " (Instance)" };
				owned.Add(m);
			}
			return m;
		}

		// Host call: the renderer entered or left the camera's view. OnBecameVisible/OnBecameInvisible
		// go to every behaviour of the object, disabled ones too (a script may enable itself there).
		public void SetVisible(bool value)
		{
			if(visible == value) return;
			visible = value;
			if(gameObject.activeInHierarchy) Engine.Send(gameObject, value ? "OnBecameVisible" : "OnBecameInvisible", null, false);
		}

		internal override void OnCloned()
		{
			shared = (Material[])shared.Clone();
			owned = new List<Material>();
			visible = false;
		}
	}

	public class TrailRenderer : Renderer { public float time = 5f; }

	public class Projector : Behaviour { }
}
