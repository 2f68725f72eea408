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
			Engine.RegisterScene(5, "UIKit", UIKitScene.Build);
		}

		/// <summary>Starts the game as the player does: scene 0, then the first second of frames.</summary>
		public static string Start()
		{
			Engine.Reset();
			BoardServerStandIn.BoardServer.Current?.Stop();   // a fresh board server each start; BOARD_SERVER=0 leaves it down
			string port = Engine.Setting("BOARD_PORT", "18080");
			if (Engine.Setting("BOARD_SERVER", "1") == "1")
				BoardServerStandIn.BoardServer.Start(int.Parse(port), Engine.Setting("BOARD_DATA", BoardServerStandIn.BoardServer.DefaultDataFile));
			Statics.Restore();
			JalriTo.Database.Variables.WEIBO_BOARD_HOST = "http://127.0.0.1:" + port;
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
			BoardServerStandIn.BoardServer.Current?.Stop();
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
				case "hover":
					{
						GameObject go = rest.Length > 0 ? FindPath(rest) : null;
						bool got = (go != null || rest.Length == 0) && UICamera.HostHover(go);
						Engine.Run(Settle);
						return (got ? "" : "hover not received (no active object there, its collider off or no UI camera for its layer)\n") + Describe();
					}
				case "tap": Tap(new Vector2(n[0], n[1])); return Describe();
				case "tapcube":
					{
						// a point of the cell's cube that a ray from the camera reaches first (a neighbour or a
						// rescued figure with the same name may stand in front of its centre)
						foreach (GameObject cube in Engine.SceneObjects().Where(g => g.active && g.name == rest && g.GetComponent<Collider>() != null && Camera.main != null).ToList())
						{
							Bounds b = cube.GetComponent<Collider>().bounds;
							for (int k = 13; k < 13 + 27; k++)   // the centre first, then points towards its corners
							{
								int m = k % 27;
								Vector3 p = b.center + Vector3.Scale(b.extents * 0.8f, new Vector3(m % 3 - 1, m / 3 % 3 - 1, m / 9 - 1));
								Vector3 sp = Camera.main.WorldToScreenPoint(p);
								if (sp.z <= 0 || !Physics.Raycast(Camera.main.ScreenPointToRay(sp), out RaycastHit hit) || hit.collider.gameObject != cube) continue;
								Tap(new Vector2(sp.x, sp.y));
								return Describe();
							}
						}
						return "no cube " + rest + " in view\n" + Describe();
					}
				case "drag": Drag(new Vector2(n[0], n[1]), new Vector2(n[2], n[3])); return Describe();
				case "back": Android.UnityPlayerActivity.PressBack(); Engine.Run(Settle); return Describe();
				case "type": TouchScreenKeyboard.HostType(rest); Engine.Run(Settle); return Describe();
				case "pause": Engine.Broadcast("OnApplicationPause", rest != "off"); Engine.Run(Settle); return Describe();
				case "show": return Describe() + Show();
				case "tree": return Tree(rest);
				case "board": return Board();
				case "scene": return Describe();
				case "kit": Engine.LoadScene(5); Engine.Run(Settle); return Describe();
				case "quit": Stop(); Engine.QuitRequested = true; return "bye";
				default: return "unknown command: " + cmd + " (wait S, click PATH, hover [PATH] (the pointer rests on an object, or leaves), tap X Y, tapcube ID, drag X1 Y1 X2 Y2, back, type TEXT, pause [off], show, tree [PATH] (active objects with their local position and scale), board, scene, kit (the UI kit example scene), quit)";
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
			Transform bg = Camera.main != null ? Camera.main.transform.Find("BgSound") : null;
			if (bg != null && bg.GetComponent<AudioSource>() != null && bg.GetComponent<AudioSource>().volume == 0) sb.Append(" sound off");
			if (Engine.QuitRequested) sb.Append(" the game quit");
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
				foreach (UILabel l in go.GetComponents<UILabel>().Where(l => l.enabled)) sb.Append("\n  label  " + PathOf(go) + ": \"" + l.text + "\"");
				foreach (UISprite s in go.GetComponents<UISprite>()) sb.Append("\n  sprite " + PathOf(go) + ": " + s.spriteName);
			}
			return sb.ToString();
		}

		/// <summary>The active tree below a path (or all roots), one object a line (a disabled script marked off).</summary>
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
			sb.Append(new string(' ', depth * 2) + go.name + " [" + string.Join(",", go.GetComponents<Component>().Where(c => !(c is Transform)).Select(c => c.GetType().Name + Detail(c) + (c is Behaviour b && !b.enabled ? " off" : ""))) + "]"
				+ " at " + go.transform.localPosition + " scale " + go.transform.localScale + "\n");
			foreach (Transform c in go.transform) TreeOf(c.gameObject, depth + 1, sb);
		}
		// A renderer's named materials (with their shaders), a particle emitter's settings and a UI root's height.
		static string Detail(Component c)
		{
			if (c is UIRoot u) return "(height " + u.activeHeight + ")";
			if (c is Renderer r && r.materials.Any(m => m.name != null)) return "(" + string.Join(", ", r.materials.Select(m => m.name + (m.shader != null ? " " + m.shader.name : ""))) + ")";
			if (c is ParticleEmitter e) return FormattableString.Invariant($"(size {e.minSize}-{e.maxSize}, energy {e.minEnergy}-{e.maxEnergy}, emission {e.minEmission}-{e.maxEmission}, velocity {e.worldVelocity} {e.localVelocity})");
			return "";
		}

		/// <summary>
		/// The cube cells of the board as a map, top row first: cell id = (row-1)*cols + col.
		/// Colours 0-4 are a b c d e (e ice), props 1-4 (bomb, 3x3, column, row), roles m w p s x l (x the dinosaur);
		/// upper case = a tap on it reaches it from the current view (not hidden behind the cylinder),
		/// '*' = in the selected group, '.' = empty. Then the ids of tappable props and of tappable cubes with a same-coloured neighbour.
		/// </summary>
		public static string Board()
		{
			CubeService service = new CubeService();
			Dictionary<int, CubeInfo> all = service.GetAllCube();
			if (all.Count == 0 || Camera.main == null) return "no board";
			Dictionary<int, CubeInfo> selected = service.GetSameOfColorCubeDic();
			int rows = CubeConst.rows, cols = CubeConst.cols;
			var tappable = new HashSet<int>();
			foreach (var kv in all)
			{
				GameObject go = kv.Value.gameObj;
				Collider c = go != null ? go.GetComponent<Collider>() : null;
				if (c == null || !go.active) continue;
				Vector3 s = Camera.main.WorldToScreenPoint(c.bounds.center);
				if (s.z <= 0 || s.x < 0 || s.y < 0 || s.x > Screen.width || s.y > Screen.height) continue;
				if (Physics.Raycast(Camera.main.ScreenPointToRay(s), out RaycastHit hit) && hit.collider == c) tappable.Add(kv.Key);
			}
			var sb = new StringBuilder();
			sb.Append("board " + rows + "x" + cols + " (id = (row-1)*" + cols + " + col), roles left " + CubeConst.roleCount + ", score " + CubeConst.SCORE);
			sb.Append("\n          " + string.Concat(Enumerable.Range(1, cols).Select(c => c % 10 == 0 ? (char)('0' + c / 10 % 10) : c % 5 == 0 ? '+' : '-')));
			for (int r = rows; r >= 1; r--)
			{
				sb.Append("\n  r" + r.ToString().PadLeft(2) + " " + ((r - 1) * cols + 1).ToString().PadLeft(4) + " ");
				for (int c = 1; c <= cols; c++)
				{
					int id = (r - 1) * cols + c;
					char ch = '.';
					if (all.TryGetValue(id, out CubeInfo ci))
					{
						if (ci.type == 2) ch = "mwpsxl"[Math.Max(0, Math.Min(5, ci.role_type))];
						else if (ci.type == 3) ch = (char)('0' + ci.propType);
						else ch = ci.color >= 0 && ci.color <= 4 ? (char)('a' + ci.color) : '?';
						if (selected.TryGetValue(id, out CubeInfo sel) && sel.gameObj == ci.gameObj) ch = '*';
						else if (tappable.Contains(id) && char.IsLetter(ch)) ch = char.ToUpperInvariant(ch);
					}
					sb.Append(ch);
				}
			}
			Func<int, bool> paired = id =>
			{
				int c = (id - 1) % cols;
				foreach (int n in new[] { id + cols, id - cols, c == 0 ? id + cols - 1 : id - 1, c == cols - 1 ? id - cols + 1 : id + 1 })
					if (all.TryGetValue(n, out CubeInfo o) && o.type == 1 && o.color == all[id].color) return true;
				return false;
			};
			var groups = tappable.Where(id => all[id].type == 3 || (all[id].type == 1 && paired(id))).GroupBy(id => all[id].type == 3 ? "prop" + all[id].propType : "colour " + (char)('a' + all[id].color))
				.OrderBy(g => g.Key).Select(g => g.Key + ": " + string.Join(" ", g.OrderBy(i => i)));
			sb.Append("\n  tappable in groups: " + string.Join("; ", groups));
			return sb.ToString();
		}
	}
}
