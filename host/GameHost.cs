// The host: does Unity's part. Registers the scenes, loads scene 0, runs frames at the fixed
// step, turns commands into input and prints what a player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Host
{
	public static class GameHost
	{
		/// <summary>Seconds of frames run after each input command.</summary>
		public static float Settle = 0.5f;
		public static bool Quit { get { return Engine.QuitRequested; } }
		static int errorsShown;

		public static void RegisterScenes()
		{
			Engine.RegisterScene(0, "MainMenu", MainMenuScene.Build);
			Engine.RegisterScene(1, "FireMan_Day", () => GameScene.Build(false));
			Engine.RegisterScene(2, "FireMan_Night", () => GameScene.Build(true));
			Engine.RegisterScene(3, "A_S_L", AchievementScene.Build);
			Engine.RegisterScene(4, "Loading", LoadingScene.Build);
		}

		/// <summary>Starts the game as the player does: scene 0, then the first second of frames.</summary>
		public static string Start()
		{
			Engine.Reset();
			Statics.Restore();
			errorsShown = 0;
			RegisterScenes();
			Prefabs.Register();
			Engine.LoadScene(0);
			Engine.Run(1f);
			return Describe();
		}

		public static void Stop()
		{
			Engine.Broadcast("OnApplicationQuit", null);
		}

		public static string Execute(string line)
		{
			string[] a = line.Trim().Split(new[] { ' ' }, 2);
			string cmd = a[0].ToLowerInvariant(), rest = a.Length > 1 ? a[1].Trim() : "";
			float[] n = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
			switch (cmd)
			{
				case "wait": Engine.Run(n.Length > 0 ? n[0] : 1f); return Describe();
				case "click":
					{
						GameObject go = FindPath(rest);
						if (go == null) return "no active object at " + rest + "\n" + Describe();
						bool got = UICamera.HostClick(go);
						Engine.Run(Settle);
						return (got ? "" : "click not received (screen locked or no UI camera for its layer)\n") + Describe();
					}
				case "tap": Tap(new Vector2(n[0], n[1])); return Describe();
				case "tapcube":
					{
						GameObject cube = Engine.SceneObjects().FirstOrDefault(g => g.active && g.name == rest && g.GetComponent<Collider>() != null);
						if (cube == null || Camera.main == null) return "no cube " + rest + "\n" + Describe();
						Vector3 s = Camera.main.WorldToScreenPoint(cube.GetComponent<Collider>().bounds.center);
						Tap(new Vector2(s.x, s.y));
						return Describe();
					}
				case "drag": Drag(new Vector2(n[0], n[1]), new Vector2(n[2], n[3])); return Describe();
				case "back": Android.UnityPlayerActivity.PressBack(); Engine.Run(Settle); return Describe();
				case "type": TouchScreenKeyboard.HostType(rest); Engine.Run(Settle); return Describe();
				case "pause": Engine.Broadcast("OnApplicationPause", rest != "off"); Engine.Run(Settle); return Describe();
				case "show": return Describe() + Show();
				case "tree": return Tree(rest);
				case "board": return Board();
				case "scene": return Describe();
				case "quit": Stop(); Engine.QuitRequested = true; return "bye";
				default: return "unknown command: " + cmd + " (wait S, click PATH, tap X Y, tapcube ID, drag X1 Y1 X2 Y2, back, type TEXT, pause [off], show, tree [PATH], board, scene, quit)";
			}
		}

		static void Tap(Vector2 p)
		{
			Input.mousePosition = new Vector3(p.x, p.y, 0);
			UICamera.HostTap(p);
			Input.HostButton(0, true);
			Engine.Step();
			Input.HostButton(0, false);
			Engine.Run(Settle);
		}

		static void Drag(Vector2 from, Vector2 to)
		{
			Input.mousePosition = new Vector3(from.x, from.y, 0);
			Input.HostButton(0, true);
			Engine.Step();
			const int steps = 10;
			for (int i = 1; i <= steps; i++)
			{
				Vector2 p = Vector2.Lerp(from, to, i / (float)steps);
				Input.mousePosition = new Vector3(p.x, p.y, 0);
				Engine.Step();
			}
			UICamera.HostDrag(from, to);
			Input.HostButton(0, false);
			Engine.Run(Settle);
		}

		/// <summary>An active object by its path from a root ("UI Root/Camera/Panel/Button"), or by name.</summary>
		public static GameObject FindPath(string path)
		{
			GameObject go = GameObject.Find(path);
			if (go != null && Visible(go)) return go;
			return Engine.SceneObjects().FirstOrDefault(g => Visible(g) && (PathOf(g) == path || PathOf(g).EndsWith("/" + path)));
		}

		public static bool Visible(GameObject go)
		{
			for (Transform t = go.transform; t != null; t = t.parent) if (!t.gameObject.active) return false;
			return true;
		}

		public static string PathOf(GameObject go)
		{
			string p = go.name;
			for (Transform t = go.transform.parent; t != null; t = t.parent) p = t.name + "/" + p;
			return p;
		}

		/// <summary>The scene, and the texts of the labels a player sees.</summary>
		public static string Describe()
		{
			var sb = new StringBuilder();
			sb.Append("[scene " + Application.loadedLevel + " " + Application.loadedLevelName + ", t=" + Time.time.ToString("0.0", CultureInfo.InvariantCulture) + "s]");
			foreach (string e in Engine.Errors.Skip(errorsShown)) sb.Append("\n  error: " + e.Split('\n')[0]);
			errorsShown = Engine.Errors.Count;
			var texts = Labels().Select(l => l.text).Where(t => !string.IsNullOrEmpty(t)).ToList();
			if (texts.Count > 0) sb.Append("\n  " + string.Join(" | ", texts.Select(t => t.Replace("\n", " "))));
			return sb.ToString();
		}

		public static IEnumerable<UILabel> Labels()
		{
			return Engine.SceneObjects().Where(Visible).SelectMany(g => g.GetComponents<UILabel>()).Where(l => l.enabled);
		}

		/// <summary>Active labels and sprites with their paths.</summary>
		public static string Show()
		{
			var sb = new StringBuilder();
			foreach (GameObject go in Engine.SceneObjects().Where(Visible))
			{
				foreach (UILabel l in go.GetComponents<UILabel>()) sb.Append("\n  label  " + PathOf(go) + ": \"" + l.text + "\"");
				foreach (UISprite s in go.GetComponents<UISprite>()) sb.Append("\n  sprite " + PathOf(go) + ": " + s.spriteName);
			}
			return sb.ToString();
		}

		/// <summary>The active tree below a path (or all roots), one object a line.</summary>
		public static string Tree(string path)
		{
			var sb = new StringBuilder();
			IEnumerable<GameObject> roots = string.IsNullOrEmpty(path)
				? Engine.SceneObjects().Where(g => g.transform.parent == null && g.active)
				: new[] { FindPath(path) }.Where(g => g != null);
			foreach (GameObject r in roots) TreeOf(r, 0, sb);
			return sb.ToString().TrimEnd();
		}
		static void TreeOf(GameObject go, int depth, StringBuilder sb)
		{
			if (!go.active) return;
			sb.Append(new string(' ', depth * 2) + go.name + " [" + string.Join(",", go.GetComponents<Component>().Where(c => !(c is Transform)).Select(c => c.GetType().Name)) + "]\n");
			foreach (Transform c in go.transform) TreeOf(c.gameObject, depth + 1, sb);
		}

		/// <summary>The cube cells of the board: each cell id with what stands in it.</summary>
		public static string Board()
		{
			var cubes = Engine.SceneObjects().Where(g => g.active && int.TryParse(g.name, out _) && g.GetComponent<Collider>() != null)
				.OrderBy(g => int.Parse(g.name)).Select(g => g.name + ":" + (g.transform.parent != null ? g.transform.parent.name : "")).ToList();
			return cubes.Count == 0 ? "no board" : string.Join(" ", cubes);
		}
	}
}
