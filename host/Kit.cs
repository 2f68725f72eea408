// Helpers for building scenes in code: objects, NGUI roots, labels, sprites and buttons.
// Art is a blank placeholder: sprites hold only their names.
using System;
using UnityEngine;

namespace Host
{
	public static class Kit
	{
		/// <summary>A new object under a parent (its layer), at a local position.</summary>
		public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
		{
			var go = new GameObject(name);
			if (parent != null)
			{
				go.transform.SetParentKeepLocal(parent.transform);
				go.layer = parent.layer;
			}
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		public static T Add<T>(this GameObject go, Action<T> init = null) where T : Component
		{
			T c = go.AddComponent<T>();
			init?.Invoke(c);
			return c;
		}

		/// <summary>Hides a tree as the scene leaves it (Unity 3.5: every object of it inactive).</summary>
		public static GameObject Hidden(this GameObject go) { go.SetActiveRecursively(false); return go; }

		/// <summary>An NGUI root on a layer, with its orthographic camera taking events on that layer.</summary>
		public static GameObject UIRoot(string name, int layer, out GameObject camera, float depth = 1)
		{
			var root = Obj(name);
			root.layer = layer;
			root.Add<UIRoot>();
			camera = UICam(Obj("Camera", root), layer, depth);
			return root;
		}

		/// <summary>Makes go an orthographic UI camera that draws and takes events on one layer.</summary>
		public static GameObject UICam(GameObject go, int layer, float depth)
		{
			go.Add<Camera>(c => { c.orthographic = true; c.orthographicSize = 1; c.cullingMask = 1 << layer; c.depth = depth; c.nearClipPlane = -10; c.farClipPlane = 10; });
			go.Add<UICamera>(u => u.eventReceiverMask = 1 << layer);
			return go;
		}

		public static UILabel Label(GameObject parent, string name, string text = "", float x = 0, float y = 0)
		{
			var go = Obj(name, parent, x, y);
			go.transform.localScale = new Vector3(24, 24, 1);
			return go.Add<UILabel>(l => l.text = text);
		}

		public static UISprite Sprite(GameObject parent, string name, string sprite = "", float x = 0, float y = 0)
		{
			return Obj(name, parent, x, y).Add<UISprite>(s => s.spriteName = sprite);
		}

		public static UISlicedSprite Sliced(GameObject parent, string name, string sprite = "", float x = 0, float y = 0)
		{
			return Obj(name, parent, x, y).Add<UISlicedSprite>(s => s.spriteName = sprite);
		}

		/// <summary>A button: a collider and a UIButtonMessage calling function on target.</summary>
		public static GameObject Button(GameObject parent, string name, GameObject target, string function, float x = 0, float y = 0, float w = 100, float h = 50)
		{
			var go = Obj(name, parent, x, y);
			go.Add<BoxCollider>(b => b.size = new Vector3(w, h, 1));
			if (function != null) go.Add<UIButtonMessage>(m => { m.target = target; m.functionName = function; });
			return go;
		}

		/// <summary>The texts a share dialog fills with the result ({level}, {score}, {biglevel}, {smalllevel}, {percent}).</summary>
		public static void ShareTexts(ScoreEndWeiBoShare s)
		{
			s.comma = ",";
			s.mark_DunHao = ",";
			s.shareTextPrefix = "";
			s.shareTextSuffix = "#FireMan# {url}";
			s.shareTextGameEnd = "I reached level {level} of the FireMan challenge with {score} points!";
			s.shareTextPassLevelMode = "Stage {biglevel}-{smalllevel}: {score} points, beating {percent}%!";
			s.shareTextFreeCoins = "Playing FireMan: rescue the fire men from the burning tower!";
			s.shareTextChallengeWon = "I beat my friend in the FireMan challenge: level {level}, {score} points!";
		}

		/// <summary>A child by path below a parent (for filling inspector fields).</summary>
		public static GameObject At(this GameObject parent, string path)
		{
			Transform t = parent.transform.Find(path);
			if (t == null) throw new ArgumentException("no " + path + " below " + parent.name);
			return t.gameObject;
		}
	}
}
