// Stand-in for the Unity engine's player loop, message dispatch and scene handling: the host's part.
// Play and the tests build a scene's objects, then call Step() to run frames as the engine would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static List<GameObject> objects = new List<GameObject>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<Invocation> invokes = new List<Invocation>();
		static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();
		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		internal static List<AsyncOperation> loadOperations = new List<AsyncOperation>();
		internal static string pendingLevel;

		// The host builds the objects a scene holds when it loads (scenes themselves are not written).
		public static Action<string> SceneBuilder;
		public static bool InFrame { get; private set; }
		public static int FrameCount { get; private set; }

		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
			public float repeat;
		}

		public static void Reset(string persistentDataPath = null)
		{
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			loadOperations.Clear();
			pendingLevel = null;
			SceneBuilder = null;
			InFrame = false;
			FrameCount = 0;
			Time.ResetTime();
			Input.ResetInput();
			Debug.Clear();
			Application.ResetSettings(persistentDataPath ?? Path.Combine(Path.GetTempPath(), "engine-" + Guid.NewGuid().ToString("N")));
			Screen.ResetSettings();
			SystemInfo.deviceModel = "Generic Device";
			Resources.Clear();
			PlayerPrefs.Reload();
			global::Language.useLang = global::LanguageCode.EN;
			GUI.ResetState();
			iPhoneUtils.ResetState();
			AudioListener.ResetState();
			Physics.ResetState();
			global::OpenFeint.ResetState();
			global::AdMobController.ResetState();
			global::UnityAdController.ResetState();
			global::UnibillController.ResetState();
			global::EveryPlayController.ResetState();
			global::UpsightController.ResetState();
			global::UpsightEventListener.ResetState();
			global::UnityAnalyticsIntegration.ResetState();
			UnityEngine.Cloud.Analytics.UnityAnalytics.ResetState();
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		public static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed && !g.isAsset).ToList(); }

		internal static void MakeAsset(GameObject go)
		{
			go.isAsset = true;
			foreach(Transform child in go.transform) MakeAsset(child.gameObject);
		}

		public static Type FindType(string name)
		{
			foreach(Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name);
				if(t != null) return t;
			}
			return null;
		}

		public static GameObject Find(string name)
		{
			if(!name.Contains("/"))
				return SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
			bool fromRoot = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			string rest = string.Join("/", parts.Skip(1));
			foreach(GameObject g in SceneObjects())
			{
				if(g.name != parts[0] || (fromRoot && g.transform.parent != null)) continue;
				Transform t = rest.Length == 0 ? g.transform : g.transform.Find(rest);
				if(t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		// ---- messages ----

		static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo[] found;
			if(methodCache.TryGetValue(key, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for(Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod));
			found = list.ToArray();
			methodCache[key] = found;
			return found;
		}

		static bool Fits(Type p, object value, out object converted)
		{
			converted = value;
			if(value == null) return !p.IsValueType;
			if(p.IsInstanceOfType(value)) return true;
			if((p == typeof(float) || p == typeof(double)) && (value is int || value is short || value is long || value is byte || (value is float && p == typeof(double))))
			{
				converted = Convert.ChangeType(value, p);
				return true;
			}
			return false;
		}

		// Calls the named method on one behaviour. A method returning IEnumerator runs as a coroutine.
		// Returns false when the behaviour has no method of that name.
		internal static bool Call(MonoBehaviour target, string name, object value, bool hasValue, out object result)
		{
			result = null;
			MethodInfo[] methods = Methods(target.GetType(), name);
			if(methods.Length == 0) return false;
			MethodInfo method = null;
			object[] args = null;
			foreach(MethodInfo m in methods)
			{
				ParameterInfo[] ps = m.GetParameters();
				object converted;
				if(ps.Length == 1 && hasValue && Fits(ps[0].ParameterType, value, out converted)) { method = m; args = new[] { converted }; break; }
				if(ps.Length == 0 && method == null) { method = m; args = new object[0]; }
			}
			if(method == null)
			{
				Debug.LogError("Failed to call function " + name + " of class " + target.GetType().Name + ": the parameters do not fit");
				return true;
			}
			try
			{
				object returned = method.Invoke(target, args);
				if(returned is IEnumerator routine) result = StartCoroutine(target, routine, name);
			}
			catch(TargetInvocationException ex)
			{
				Debug.LogException(ex.InnerException ?? ex);
			}
			return true;
		}

		// Sends a message to every behaviour of the object (SendMessage), or to one behaviour.
		internal static bool Send(GameObject go, string name, object value, bool hasValue)
		{
			bool received = false;
			foreach(MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
			{
				if(mb.destroyed) continue;
				object result;
				received |= Call(mb, name, value, hasValue, out result);
			}
			return received;
		}

		internal static void Send(Behaviour b, string name, object value, bool hasValue)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			object result;
			if(mb != null && !mb.destroyed) Call(mb, name, value, hasValue, out result);
		}

		// Sends an engine message to the enabled behaviours of every active object.
		public static void Broadcast(string name, object value = null)
		{
			foreach(MonoBehaviour mb in Live().ToList())
			{
				if(mb.destroyed || !mb.enabledFlag || !mb.started || !mb.go.activeInHierarchy) continue;
				object result;
				Call(mb, name, value, value != null, out result);
			}
		}

		// The host's window gains or loses focus.
		public static void Focus(bool focused) { Broadcast("OnApplicationFocus", focused); }

		// Sends an engine message such as OnTriggerEnter to the behaviours of one object (disabled ones too, as Unity does).
		public static void SendEngineMessage(GameObject go, string name, object value)
		{
			if(go == null || !go.activeInHierarchy) return;
			foreach(MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
			{
				if(mb.destroyed || !mb.awoken) continue;
				object result;
				Call(mb, name, value, value != null, out result);
			}
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return SceneObjects().SelectMany(g => g.components.OfType<MonoBehaviour>());
		}

		// ---- lifecycle ----

		static void Awaken(MonoBehaviour mb)
		{
			if(mb.awoken || mb.destroyed) return;
			mb.awoken = true;
			Send(mb, "Awake", null, false);
			Send(mb, "Main", null, false);
			if(mb.enabledFlag && mb.go.activeInHierarchy) Send(mb, "OnEnable", null, false);
		}

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			// AddComponent outside a frame leaves Awake and OnEnable to the next Step's pending
			// pass; Unity runs them inside AddComponent when the object is active.
			if(mb != null && InFrame && c.go.activeInHierarchy) Awaken(mb);
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			List<MonoBehaviour> behaviours = go.GetComponentsInChildren<MonoBehaviour>(true)
				.Where(mb => mb.go.activeInHierarchy == nowActive).ToList();
			foreach(MonoBehaviour mb in behaviours)
			{
				if(nowActive)
				{
					// Likewise, an object activated outside a frame is not woken until the next
					// Step, where Unity wakes it inside SetActive.
					if(!mb.awoken) { if(InFrame) Awaken(mb); }
					else if(mb.enabledFlag) Send(mb, "OnEnable", null, false);
				}
				else
				{
					StopCoroutines(mb, c => true);
					if(mb.awoken && mb.enabledFlag) Send(mb, "OnDisable", null, false);
				}
			}
		}

		static void RunPendingStarts()
		{
			List<MonoBehaviour> all = Live().ToList();
			foreach(MonoBehaviour mb in all)
				if(!mb.awoken && mb.go.activeInHierarchy) Awaken(mb);
			foreach(MonoBehaviour mb in all)
			{
				if(mb.destroyed || mb.started || !mb.awoken || !mb.enabledFlag || !mb.go.activeInHierarchy) continue;
				mb.started = true;
				Send(mb, "Start", null, false);
			}
		}

		// One frame: pending Awake/Start, FixedUpdate and physics, Update, coroutines, invokes,
		// LateUpdate, OnGUI, end-of-frame destroys, then a requested scene load.
		public static void Step()
		{
			InFrame = true;
			try
			{
				RunPendingStarts();
				Time.Advance();
				// FixedUpdate and physics run exactly once a frame here, and never while timeScale
				// is 0; Unity runs them once per fixed timestep that fits in the elapsed time, so
				// zero, one or several times a frame.
				if(Time.timeScale > 0f)
				{
					Broadcast("FixedUpdate");
					Physics.Simulate();
				}
				Broadcast("Update");
				foreach(Component c in SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList())
					if(!c.destroyed) c.EngineTick(Time.deltaTime);
				RunCoroutines();
				RunInvokes();
				Broadcast("LateUpdate");
				// OnGUI gets one call a frame; Unity calls it at least twice a frame, for layout
				// and for repaint, and again for each input event.
				Broadcast("OnGUI");
				RunDestroys();
				foreach(AsyncOperation op in loadOperations.ToList()) op.Tick();
				if(pendingLevel != null) LoadPendingLevel();
			}
			finally
			{
				InFrame = false;
				FrameCount++;
				Input.EndFrame();
			}
		}

		// Runs frames until the condition holds or the frame budget is spent; returns the condition.
		public static bool RunUntil(Func<bool> condition, int maxFrames = 10000)
		{
			for(int i = 0; i < maxFrames; i++)
			{
				if(condition()) return true;
				Step();
			}
			return condition();
		}

		public static void Run(int frames) { for(int i = 0; i < frames; i++) Step(); }
		public static void RunSeconds(float seconds) { float end = Time.time + seconds; RunUntil(() => Time.time >= end, 1000000); }

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = name };
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach(Coroutine c in coroutines.Where(c => c.owner == owner && which(c)).ToList())
			{
				c.done = true;
				coroutines.Remove(c);
			}
		}

		static void Advance(Coroutine c)
		{
			while(!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch(Exception ex)
				{
					Debug.LogException(ex);
					moved = false;
					c.stack.Clear();
				}
				if(c.done) return;
				if(!moved)
				{
					if(c.stack.Count > 0) c.stack.Pop();
					if(c.stack.Count == 0) { c.done = true; coroutines.Remove(c); return; }
					continue;
				}
				object current = top.Current;
				if(current is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.waitingOn = current;
				c.waitFrame = FrameCount;
				WaitForSeconds wait = current as WaitForSeconds;
				if(wait != null) c.resumeAt = Time.time + wait.seconds;
				return;
			}
		}

		static bool Ready(Coroutine c)
		{
			object w = c.waitingOn;
			if(w is WaitForSeconds) return Time.time >= c.resumeAt;
			if(w is Coroutine other) return other.done;
			if(w is WWW www) { www.WaitFrame(); return www.isDone; }
			if(w is AsyncOperation op) return op.isDone;
			return FrameCount > c.waitFrame;
		}

		static void RunCoroutines()
		{
			foreach(Coroutine c in coroutines.ToList())
			{
				if(c.done) continue;
				if(c.owner.destroyed) { c.done = true; coroutines.Remove(c); continue; }
				if(Ready(c)) Advance(c);
			}
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
		{
			invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + delay, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return invokes.Any(i => i.owner == owner && i.method == method);
		}

		static void RunInvokes()
		{
			foreach(Invocation inv in invokes.Where(i => Time.time >= i.time).OrderBy(i => i.time).ToList())
			{
				if(!invokes.Contains(inv)) continue;
				if(inv.owner.destroyed) { invokes.Remove(inv); continue; }
				if(inv.repeat >= 0f) inv.time += Math.Max(inv.repeat, 0.0001f);
				else invokes.Remove(inv);
				object result;
				if(!Call(inv.owner, inv.method, null, false, out result))
					Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
			}
		}

		// ---- Instantiate and Destroy ----

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if(Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = Object.GameObjectOf(original);
			if(source == null) return CloneAsset(original);
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, null, map);
			clone.name = source.name + "(Clone)";
			if(position.HasValue) clone.transform.position = position.Value;
			if(rotation.HasValue) clone.transform.rotation = rotation.Value;
			foreach(Object copy in map.Values.ToList())
				if(copy is Component comp && !(copy is Transform)) Remap(comp, map);
			// Outside a frame the clone's behaviours wait for the next Step to wake; Unity's
			// Instantiate runs Awake and OnEnable before it returns.
			if(InFrame)
				foreach(MonoBehaviour mb in clone.GetComponentsInChildren<MonoBehaviour>()) Awaken(mb);
			return map[original];
		}

		static Object CloneAsset(Object original)
		{
			// A shallow copy of every field, so lists and other reference fields stay shared with
			// the original; Unity's Instantiate copies the serialized data instead.
			Object copy = (Object)memberwiseClone.Invoke(original, null);
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeFlag = source.activeFlag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			if(parent != null) copy.transform.SetParent(parent, false);
			copy.transform.CopyLocal(source.transform);
			foreach(Component c in source.components)
			{
				if(c is Transform || c.destroyed) continue;
				// Copies every field, private unserialized ones too, and leaves lists shared with
				// the source; Unity copies only serialized fields and gives the clone its own
				// lists.
				Component cc = (Component)memberwiseClone.Invoke(c, null);
				cc.go = copy;
				if(cc is Behaviour b) { b.awoken = false; b.started = false; }
				cc.OnCloned();
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach(Transform child in source.transform.Children()) CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void Remap(Component comp, Dictionary<Object, Object> map)
		{
			for(Type t = comp.GetType(); t != null && t != typeof(Component); t = t.BaseType)
			{
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(comp);
					// Only fields holding an Object or an array of Objects are pointed at the
					// copies; Objects inside lists still refer to the source tree, where Unity
					// remaps them as well.
					if(v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(comp, mapped);
					else if(v is Array arr && typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()))
					{
						Array copy = (Array)arr.Clone();
						for(int i = 0; i < copy.Length; i++)
							if(copy.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) copy.SetValue(me, i);
						f.SetValue(comp, copy);
					}
				}
			}
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
			if(!InFrame && delay <= 0f) RunDestroys();
		}

		static void RunDestroys()
		{
			foreach(KeyValuePair<Object, float> entry in destroyQueue.Where(e => e.Value <= Time.time).ToList())
			{
				destroyQueue.Remove(entry);
				if(!entry.Key.destroyed) DestroyNow(entry.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if(obj is GameObject go)
			{
				bool wasActive = go.activeInHierarchy;
				foreach(Transform child in go.transform.Children()) DestroyNow(child.gameObject);
				foreach(Component c in go.components.ToList()) DestroyComponent(c, wasActive);
				go.transform.SetParent(null, false);
				go.destroyed = true;
				objects.Remove(go);
			}
			else if(obj is Component c)
			{
				if(c is Transform) { DestroyNow(c.gameObject); return; }
				DestroyComponent(c, c.go.activeInHierarchy);
				c.go.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c, bool wasActive)
		{
			if(c.destroyed) return;
			if(c is MonoBehaviour mb)
			{
				StopCoroutines(mb, x => true);
				CancelInvoke(mb, null);
				if(mb.awoken && wasActive && mb.enabledFlag) Send(mb, "OnDisable", null, false);
				if(mb.awoken) Send(mb, "OnDestroy", null, false);
			}
			c.destroyed = true;
		}

		// ---- scenes ----

		internal static void RequestLoad(string level)
		{
			pendingLevel = level;
			if(!InFrame) LoadPendingLevel();
		}

		static void LoadPendingLevel()
		{
			string level = pendingLevel;
			pendingLevel = null;
			foreach(GameObject go in SceneObjects().Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(go);
			destroyQueue.RemoveAll(e => e.Key.destroyed);
			loadOperations.Clear();
			Application.SetLoadedLevel(level);
			List<GameObject> survivors = SceneObjects().ToList();
			// The scene's objects wake once it is whole: in the next step's pending Awake/Start, not as each is added.
			bool inFrame = InFrame;
			InFrame = false;
			SceneBuilder?.Invoke(level);
			InFrame = inFrame;
			foreach(GameObject go in survivors)
				foreach(MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
					if(mb.awoken && !mb.destroyed) Send(mb, "OnLevelWasLoaded", Application.loadedLevel, true);
		}
	}
}
