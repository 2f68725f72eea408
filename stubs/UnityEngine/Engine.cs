// Stand-in for the Unity player loop: scene registry and loading, frames at a fixed step,
// the script messages, coroutines, Instantiate copies and Destroy. The host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Drives the imitated player loop. Scenes are registered builder actions, and objects created
	/// while a build, scene load or Instantiate is running get Awake and OnEnable only after it
	/// finishes. Callbacks posted from outside run at the start of the next Step. Time advances by
	/// a fixed FrameStep rather than by measured time. Script exceptions are recorded in Errors and
	/// the run continues.
	/// </summary>
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Action> posted = new List<Action>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		static int building;
		static int pendingLevel = -1;
		static AsyncOperation pendingOp;
		internal static int loadedLevel = -1;
		internal static string loadedLevelName = "";
		internal static float time, realTime, deltaTime;
		internal static int frameCount;

		/// <summary>Seconds of game time per frame.</summary>
		public static float FrameStep = 1f / 30f;
		/// <summary>Exceptions thrown by scripts, as Unity logs them and goes on.</summary>
		public static readonly List<string> Errors = new List<string>();
		public static bool QuitRequested;

		public static string Setting(string name, string defaultValue)
		{
			string v = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(v) ? defaultValue : v;
		}

		public static void RegisterScene(int index, string name, Action build) { scenes[index] = new KeyValuePair<string, Action>(name, build); }

		/// <summary>Clears every object and all time, then reads the settings anew.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) go.destroyed = true;
			objects.Clear(); posted.Clear(); doomed.Clear(); Errors.Clear();
			building = 0; pendingLevel = -1; pendingOp = null; loadedLevel = -1; loadedLevelName = "";
			time = realTime = deltaTime = 0; frameCount = 0; QuitRequested = false;
			FrameStep = 1f / float.Parse(Setting("GAME_FPS", "30"), System.Globalization.CultureInfo.InvariantCulture);
			Random.seed = int.Parse(Setting("GAME_RANDOM_SEED", "1"));
			Screen.width = int.Parse(Setting("SCREEN_WIDTH", "800"));
			Screen.height = int.Parse(Setting("SCREEN_HEIGHT", "480"));
			Input.Reset();
			Resources.Reset();
			TouchScreenKeyboard.Current = null; Time.timeScale = 1f;
			Android.UnityPlayerActivity.Reset();
			StoreKitManager.Reset();
		}

		/// <summary>Runs an action at the start of the next frame (a callback from outside arrives).</summary>
		public static void Post(Action a) { lock (posted) posted.Add(a); }

		/// <summary>Loads a scene at once, as the engine does at start.</summary>
		public static void LoadScene(int index) { pendingLevel = index; pendingOp = null; DoLoad(); }

		internal static void RequestLoad(int index, AsyncOperation op) { pendingLevel = index; pendingOp = op; }

		static void DoLoad()
		{
			int index = pendingLevel;
			pendingLevel = -1; pendingOp = null;
			if (!scenes.ContainsKey(index)) { Debug.LogError("Level " + index + " is not registered"); return; }
			foreach (GameObject go in SceneObjects().Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(go);
			loadedLevel = index; loadedLevelName = scenes[index].Key;
			var before = new HashSet<GameObject>(objects);
			building++;
			try { scenes[index].Value(); }
			finally { building--; }
			foreach (GameObject go in objects.ToList()) if (!before.Contains(go) && !go.isPrefab) Awaken(go);
		}

		/// <summary>Runs an action that builds objects; their Awake runs once it is done (as a scene or prefab loads).</summary>
		public static T Build<T>(Func<T> build)
		{
			var before = new HashSet<GameObject>(objects);
			building++;
			T result;
			try { result = build(); }
			finally { building--; }
			if (building == 0) foreach (GameObject go in objects.ToList()) if (!before.Contains(go) && !go.isPrefab) Awaken(go);
			return result;
		}

		/// <summary>Takes a built tree out of the scene as a prefab: never updated, found by Resources.Load.</summary>
		public static GameObject MakePrefab(string path, GameObject root)
		{
			foreach (Transform t in root.GetComponentsInChildren<Transform>(true)) { t.gameObject.isPrefab = true; objects.Remove(t.gameObject); }
			Resources.Register(path, root);
			return root;
		}

		internal static void Register(GameObject go) { objects.Add(go); }
		public static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed && !g.isPrefab); }

		internal static GameObject Find(string name)
		{
			if (name == null) return null;
			string path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			if (slash < 0) return SceneObjects().FirstOrDefault(g => g.active && g.name == path);
			string rootName = path.Substring(0, slash);
			foreach (GameObject g in SceneObjects().Where(g => g.transform.parent == null && g.name == rootName).ToList())
			{
				Transform t = g.transform.Find(path.Substring(slash + 1));
				if (t != null && t.gameObject.active) return t.gameObject;
			}
			return null;
		}


		// ---- messages ----
		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			string key = type.FullName + "." + name + "/" + args;
			if (methods.TryGetValue(key, out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
			{
				var all = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(x => x.Name == name).ToList();
				m = all.FirstOrDefault(x => x.GetParameters().Length == args) ?? all.FirstOrDefault(x => x.GetParameters().Length <= 1);
			}
			return methods[key] = m;
		}

		internal static bool Invoke(MonoBehaviour mb, string name, object arg, bool withArg)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, withArg && arg != null ? 1 : 0);
			if (m == null) return false;
			object[] args = m.GetParameters().Length == 0 ? null : new[] { Convert(arg, m.GetParameters()[0].ParameterType) };
			try
			{
				object r = m.Invoke(mb, args);
				if (r is IEnumerator e) StartCoroutine(mb, e, name);
			}
			catch (TargetInvocationException ex) { LogException(mb, name, ex.InnerException); }
			catch (ArgumentException ex) { LogException(mb, name, ex); }
			return true;
		}
		static object Convert(object arg, Type t)
		{
			if (arg == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t.IsInstanceOfType(arg)) return arg;
			try { return System.Convert.ChangeType(arg, t, System.Globalization.CultureInfo.InvariantCulture); } catch { return arg; }
		}
		internal static void LogException(Object where, string method, Exception ex)
		{
			string text = ex.GetType().Name + ": " + ex.Message + " (" + where?.GetType().Name + "." + method + ")\n" + ex.StackTrace;
			Errors.Add(text);
			if (Setting("GAME_DEBUG_LOG", "0") == "1" || Setting("GAME_SHOW_ERRORS", "1") == "1") Console.Error.WriteLine(text);
		}

		static void Awaken(GameObject go)
		{
			if (!go.active || go.isPrefab || go.destroyed) return;
			go.awoken = true;
			foreach (Animation a in go.components.OfType<Animation>()) a.AutoPlay();
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) AwakeOne(mb);
		}
		static void AwakeOne(MonoBehaviour mb)
		{
			if (mb.destroyed || mb.gameObject.destroyed) return;
			if (!mb.awoken) { mb.awoken = true; Invoke(mb, "Awake", null, false); }
			if (mb.isEnabled && mb.gameObject.active && !mb.destroyed) Invoke(mb, "OnEnable", null, false);
		}

		internal static void ComponentAdded(Component c)
		{
			if (building > 0 || c.gameObject.isPrefab || !c.gameObject.active) return;
			if (c is MonoBehaviour mb) AwakeOne(mb);
		}

		internal static void ActiveChanged(GameObject go)
		{
			if (building > 0 || go.isPrefab) return;
			if (go.active) foreach (Animation a in go.components.OfType<Animation>()) a.AutoPlay();
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
			{
				if (go.active)
				{
					if (!mb.awoken) AwakeOne(mb);
					else if (mb.isEnabled) Invoke(mb, "OnEnable", null, false);
				}
				else if (mb.awoken)
				{
					foreach (Coroutine co in mb.coroutines) co.done = true;
					if (mb.isEnabled) Invoke(mb, "OnDisable", null, false);
				}
			}
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
		{
			var co = new Coroutine { owner = mb, methodName = name };
			if (routine == null) { co.done = true; return co; }
			co.stack.Push(routine);
			if (!mb.gameObject.active) { Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!"); co.done = true; return co; }
			mb.coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			co.resumeAt = frameCount;
			while (co.stack.Count > 0 && !co.done)
			{
				IEnumerator e = co.stack.Peek();
				bool moved;
				try { moved = e.MoveNext(); }
				catch (Exception ex) { LogException(co.owner, co.methodName ?? "coroutine", ex); co.done = true; return; }
				if (!moved) { co.stack.Pop(); continue; }
				object cur = e.Current;
				if (cur is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.waitFor = cur is WaitForSeconds w ? (object)(time + w.seconds) : cur;
				return;
			}
			co.done = true;
		}

		static bool Ready(Coroutine co)
		{
			if (co.resumeAt == frameCount) return false;
			switch (co.waitFor)
			{
				case float until: return time >= until - 1e-5f;
				case Coroutine other: return other.done;
				case AsyncOperation op: return op.isDone;
				case WWW www: return www.isDone;
				default: return true;
			}
		}

		// ---- frames ----
		/// <summary>Runs one frame: callbacks, a pending level, Start, Update, coroutines, animations, LateUpdate, destroys.</summary>
		public static void Step()
		{
			frameCount++;
			// Every frame gets the same step scaled by timeScale, unlike Unity, where deltaTime
			// follows elapsed real time; at 30 fps and a timeScale of 0.5 it is 1/60 s.
			deltaTime = FrameStep * Time.timeScale;
			time += deltaTime;
			// Unscaled time likewise grows by exactly FrameStep per frame, not by wall-clock time.
			realTime += FrameStep;
			Action[] actions;
			lock (posted) { actions = posted.ToArray(); posted.Clear(); }
			foreach (Action a in actions)
			{
				try { a(); } catch (Exception ex) { LogException(null, "callback", ex); }
			}
			if (pendingLevel >= 0)
			{
				if (pendingOp == null) DoLoad();
				else if (pendingOp.Tick()) DoLoad();
			}

			List<MonoBehaviour> live = LiveBehaviours();
			foreach (MonoBehaviour mb in live)
				if (!mb.started && Alive(mb) && mb.isEnabled) { mb.started = true; Invoke(mb, "Start", null, false); }
			foreach (MonoBehaviour mb in live) if (Alive(mb) && mb.isEnabled && mb.started) Invoke(mb, "Update", null, false);
			foreach (MonoBehaviour mb in LiveBehaviours())
			{
				foreach (Coroutine co in mb.coroutines.ToList())
					if (!co.done && Alive(mb) && Ready(co)) Advance(co);
				mb.coroutines.RemoveAll(c => c.done);
			}
			foreach (GameObject go in SceneObjects().Where(g => g.active).ToList())
				foreach (Animation a in go.components.OfType<Animation>().ToList()) a.Tick(deltaTime);
			foreach (GameObject go in SceneObjects().Where(g => g.active).ToList())
				foreach (Rigidbody rb in go.components.OfType<Rigidbody>().ToList()) rb.Tick(deltaTime);
			foreach (MonoBehaviour mb in LiveBehaviours()) if (Alive(mb) && mb.isEnabled && mb.started) Invoke(mb, "LateUpdate", null, false);
			foreach (var d in doomed.Where(d => d.Value <= time + 1e-5f).ToList()) { doomed.Remove(d); DestroyNow(d.Key); }
		}

		/// <summary>Runs frames for the given seconds of game time.</summary>
		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameStep));
			for (int i = 0; i < frames && !QuitRequested; i++) Step();
		}

		/// <summary>Sends a message to every live script, as the player does for OnApplicationPause/Quit.</summary>
		public static void Broadcast(string message, object arg)
		{
			foreach (MonoBehaviour mb in LiveBehaviours()) if (Alive(mb)) Invoke(mb, message, arg, arg != null);
		}

		static List<MonoBehaviour> LiveBehaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in SceneObjects().ToList())
				if (go.active) foreach (Component c in go.components) if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) list.Add(mb);
			return list;
		}
		static bool Alive(MonoBehaviour mb) { return !mb.destroyed && !mb.gameObject.destroyed && mb.gameObject.active; }

		// ---- destroy ----
		internal static void Destroy(Object obj, float delay)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			doomed.Add(new KeyValuePair<Object, float>(obj, time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToList()) DestroyComponent(c);
				go.destroyed = true;
				go.transform.SetParentKeepLocal(null);
				objects.Remove(go);
			}
			else if (obj is Component c) { if (!(c is Transform)) { DestroyComponent(c); c.gameObject.components.Remove(c); } }
			else obj.destroyed = true;
		}
		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb && mb.awoken && !c.gameObject.isPrefab)
			{
				foreach (Coroutine co in mb.coroutines) co.done = true;
				if (mb.isEnabled && mb.gameObject.active) Invoke(mb, "OnDisable", null, false);
				Invoke(mb, "OnDestroy", null, false);
			}
			c.destroyed = true;
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is Component comp)
			{
				var copyGo = (GameObject)Clone(comp.gameObject, position, rotation);
				return copyGo.components[comp.gameObject.components.IndexOf(comp)];
			}
			if (!(original is GameObject src))
			{
				var m = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
				var o = (Object)m.Invoke(original, null);
				o.name = original.name + "(Clone)";
				return o;
			}
			var map = new Dictionary<object, object>();
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject copy;
			building++;
			try
			{
				copy = CopyTree(src, map, pairs);
				foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
			}
			finally { building--; }
			copy.name = src.name + "(Clone)";
			copy.transform.localPosition = position ?? src.transform.position;
			copy.transform.localRotation = rotation ?? src.transform.rotation;
			if (building == 0) foreach (Transform t in copy.GetComponentsInChildren<Transform>(true)) Awaken(t.gameObject);
			return copy;
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var go = new GameObject(src.name) { layer = src.layer, tag = src.tag };
			go.selfActive = src.selfActive;
			map[src] = go; map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = go;
				go.components.Add(n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform child in src.transform.children)
				CopyTree(child.gameObject, map, pairs).transform.SetParentKeepLocal(go.transform);
			return go;
		}

		static readonly Assembly stubAssembly = typeof(Engine).Assembly;
		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			if (from is Behaviour b) ((Behaviour)to).isEnabled = b.isEnabled;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != null; t = t.BaseType)
			{
				bool stub = t.Assembly == stubAssembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					// Types from this assembly have every field copied, private ones included.
					// Script types get only public or [SerializeField] fields, as Unity serializes
					// them, though here a public field of a type Unity would not serialize is
					// copied too.
					if (!stub && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (v is Object && map.TryGetValue(v, out object mapped)) return mapped;
			if (v is Array arr)
			{
				var copy = (Array)arr.Clone();
				if (!arr.GetType().GetElementType().IsValueType)
					for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)v) list.Add(Remap(item, map));
				return list;
			}
			// Anything else, such as a Dictionary or a plain class instance, is returned as is, so
			// original and copy share it, whereas Unity deep-copies serializable classes and
			// leaves unserializable fields at their defaults.
			return v;
		}
	}
}
