// Stand-in for Unity's player services: Time, Screen, Input, Application, Resources,
// QualitySettings, Social and the on-screen keyboard. Values come from the host and its settings.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get { return Engine.deltaTime; } }
		public static float time { get { return Engine.time; } }
		public static float realtimeSinceStartup { get { return Engine.realTime; } }
		public static int frameCount { get { return Engine.frameCount; } }
	}

	public static class Screen
	{
		/// <summary>
		/// Unity's Screen.width and height are read-only properties that give the real resolution.
		/// Here they are plain fields, 800 by 480 unless set.
		/// </summary>
		public static int width = 800, height = 480;
	}

	/// <summary>Input as the host sets it: a mouse (one touch) pressed and released between frames.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		static readonly Dictionary<int, int> downFrame = new Dictionary<int, int>(), upFrame = new Dictionary<int, int>();
		static readonly HashSet<int> held = new HashSet<int>();
		internal static void Reset() { mousePosition = Vector3.zero; held.Clear(); downFrame.Clear(); upFrame.Clear(); }
		/// <summary>The host presses or releases a button; Down/Up report it in the next frame.</summary>
		public static void HostButton(int button, bool down)
		{
			if (down) { held.Add(button); downFrame[button] = Time.frameCount + 1; }
			else { held.Remove(button); upFrame[button] = Time.frameCount + 1; }
		}
		public static bool GetMouseButton(int button) { return held.Contains(button); }
		public static bool GetMouseButtonDown(int button) { return downFrame.TryGetValue(button, out int f) && f == Time.frameCount; }
		public static bool GetMouseButtonUp(int button) { return upFrame.TryGetValue(button, out int f) && f == Time.frameCount; }
	}

	public class AsyncOperation : YieldInstruction
	{
		int frames;
		const int LoadFrames = 10;
		public bool isDone { get; internal set; }
		public float progress { get { return isDone ? 1f : Math.Min(0.9f, frames / (float)LoadFrames); } }
		internal bool Tick()
		{
			frames++;
			if (frames < LoadFrames) return false;
			isDone = true;
			return true;
		}
	}

	public static class Application
	{
		public static int loadedLevel { get { return Engine.loadedLevel; } }
		public static string loadedLevelName { get { return Engine.loadedLevelName; } }
		/// <summary>
		/// This is always Android, whatever the host. Unity reports the platform the player
		/// actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string persistentDataPath
		{
			get
			{
				string dir = Path.GetFullPath(Engine.Setting("GAME_DATA_DIR", "data"));
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		public static string streamingAssetsPath
		{
			get { return Path.GetFullPath(Engine.Setting("GAME_STREAMING_ASSETS", Path.Combine(AppContext.BaseDirectory, "StreamingAssets"))); }
		}
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/'); } }
		public static void LoadLevel(int index) { Engine.RequestLoad(index, null); }
		public static AsyncOperation LoadLevelAsync(int index)
		{
			var op = new AsyncOperation();
			Engine.RequestLoad(index, op);
			return op;
		}
		/// <summary>
		/// The body is empty, so nothing happens. Unity opens the URL in the system's browser.
		/// </summary>
		public static void OpenURL(string url) { }
		public static void Quit() { Engine.QuitRequested = true; }
	}

	/// <summary>Returns what the host registered for a path, else a blank placeholder (missing art).</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();
		internal static void Reset() { registry.Clear(); }
		public static void Register(string path, Object obj) { registry[path] = obj; }
		public static Object Load(string path) { return Load(path, typeof(GameObject)); }
		public static Object Load(string path, Type type)
		{
			if (registry.TryGetValue(path, out Object o) && type.IsInstanceOfType(o)) return o;
			// Unity returns null when nothing is found at a path. This stub makes a placeholder
			// instead. For types other than GameObject and Object, the placeholder is stored, so
			// later loads of the same path return the same object.
			if (type == typeof(GameObject) || type == typeof(Object))
			{
				var go = new GameObject(Path.GetFileName(path));
				return Engine.MakePrefab(path, go);
			}
			var blank = (Object)Activator.CreateInstance(type);
			blank.name = Path.GetFileName(path);
			return registry[path] = blank;
		}
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public static class QualitySettings
	{
		public static int level;
		public static void SetQualityLevel(int index) { level = index; }
	}

	public interface ILocalUser { bool authenticated { get; } void Authenticate(Action<bool> callback); }
	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated { get { return false; } }
			public void Authenticate(Action<bool> callback) { Engine.Post(() => callback(false)); }
		}
		public static readonly ILocalUser localUser = new LocalUser();
		public static void ShowLeaderboardUI() { }
	}

	/// <summary>The on-screen keyboard: the host types into the one that is open.</summary>
	public class TouchScreenKeyboard
	{
		public static TouchScreenKeyboard Current;
		public string text;
		public bool active, done;
		/// <summary>
		/// Only the text is kept. The keyboard type, autocorrection, multiline, secure, alert and
		/// placeholder arguments are ignored, unlike Unity, which uses them to set up the keyboard.
		/// </summary>
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type = TouchScreenKeyboardType.Default, bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string placeholder = "")
		{
			return Current = new TouchScreenKeyboard { text = text, active = true };
		}
		/// <summary>What the host calls for `type TEXT`: the text is entered and the keyboard closes.</summary>
		public static void HostType(string text)
		{
			if (Current == null) return;
			Current.text = text; Current.done = true; Current.active = false;
		}
	}
}
