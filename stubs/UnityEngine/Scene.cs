// Stand-in for Unity's scene components: Camera (a real projection), Collider/BoxCollider and
// Physics.Raycast, renderers and materials (hold their properties), Animation (clips play for a
// length, a cross-fade keeps its fade length), AudioSource (records what was played), Rigidbody,
// GUITexture/GUIText and particles.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, orthographicSize = 1f, depth;
		public bool orthographic;
		public int cullingMask = -1;
		public Rect rect = new Rect(0, 0, 1, 1);

		public static Camera main { get { return allCameras.FirstOrDefault(c => c.tag == "MainCamera"); } }
		public static Camera mainCamera { get { return main; } }
		public static Camera[] allCameras
		{
			get { return Engine.SceneObjects().Where(g => g.active).SelectMany(g => g.GetComponents<Camera>()).Where(c => c.enabled).ToArray(); }
		}
		public Rect pixelRect
		{
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
			set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
		}
		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }
		public float aspect { get { return pixelRect.height == 0 ? 1 : pixelRect.width / pixelRect.height; } }

		// Half extents of the view at distance 1 (perspective) or absolute (orthographic).
		Vector2 Half(float z)
		{
			float h = orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(h * aspect, h);
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			Vector2 half = Half(local.z);
			if (half.y == 0) return new Vector3(0.5f, 0.5f, local.z);
			return new Vector3((local.x / half.x + 1) * 0.5f, (local.y / half.y + 1) * 0.5f, local.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p);
			Rect r = pixelRect;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector2 half = Half(v.z);
			Vector3 local = new Vector3((v.x * 2 - 1) * half.x, (v.y * 2 - 1) * half.y, v.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 ScreenToViewportPoint(Vector3 s)
		{
			Rect r = pixelRect;
			return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 v = ScreenToViewportPoint(s);
			Vector3 near = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
			Vector3 dir = orthographic ? transform.forward : near - transform.position;
			return new Ray(near, dir.normalized);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		/// <summary>
		/// A collider that does not override this is never hit by Physics.Raycast, and the bounds
		/// above have zero size. In Unity every collider type reports real bounds and can be hit.
		/// </summary>
		internal virtual bool Raycast(Ray ray, out float distance) { distance = 0; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero, size = Vector3.one;
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); } }

		// Slab test in the box's own space; the distance is measured back in world space.
		internal override bool Raycast(Ray ray, out float distance)
		{
			distance = 0;
			Vector3 o = transform.InverseTransformPoint(ray.origin);
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
			Vector3 min = center - size * 0.5f, max = center + size * 0.5f;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(d[i]) < 1e-9f) { if (o[i] < min[i] || o[i] > max[i]) return false; continue; }
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				tmin = Mathf.Max(tmin, Mathf.Min(t1, t2));
				tmax = Mathf.Min(tmax, Mathf.Max(t1, t2));
			}
			if (tmax < Mathf.Max(tmin, 0)) return false;
			// A ray that starts inside the box hits it at distance 0 here. Unity's raycasts do not
			// detect a collider that contains the ray's origin.
			distance = Mathf.Max(tmin, 0);
			return true;
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			float best = distance;
			bool found = false;
			foreach (GameObject go in Engine.SceneObjects().Where(g => g.active && (layerMask & (1 << g.layer)) != 0).ToList())
				foreach (Collider c in go.GetComponents<Collider>())
					if (c.enabled && c.Raycast(ray, out float t) && t <= best)
					{
						best = t; found = true;
						hit = new RaycastHit { collider = c, distance = t, point = ray.GetPoint(t) };
					}
			return found;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		/// <summary>
		/// Mass is ignored, and the velocity change uses the frame's deltaTime. Unity's default
		/// force mode divides the force by the body's mass and applies it over the physics time
		/// step.
		/// </summary>
		public void AddForce(Vector3 force) { velocity += force * Time.deltaTime; }
		// One physics step: gravity, then the body moves by its velocity.
		internal void Tick(float dt)
		{
			velocity += Physics.gravity * dt;
			transform.position += velocity * dt;
		}
	}

	public class Shader : Object
	{
		/// <summary>
		/// This always gives a new shader with that name. Unity returns null when no shader of that
		/// name exists.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object
	{
		public int width, height;
	}
	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>
		/// No image is decoded, and width and height stay unchanged. Any non-empty array counts as
		/// success, while Unity returns false for data it cannot read as an image.
		/// </summary>
		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Shader shader;
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] mats = { new Material() };
		/// <summary>
		/// The getter returns the renderer's own material object. Unity's material getter instead
		/// makes an instance copy of the shared material the first time it is read.
		/// </summary>
		public Material material { get { return mats[0]; } set { mats = new[] { value }; } }
		public Material[] materials { get { return mats; } set { mats = value; } }
	}
	public class MeshRenderer : Renderer { }
	public class ParticleRenderer : Renderer { }
	public class ParticleEmitter : Component
	{
		public bool enabled = true;
		public float minSize, maxSize, minEnergy, maxEnergy, minEmission, maxEmission;
		public Vector3 worldVelocity, localVelocity;
	}
	public class Skybox : Behaviour
	{
		public Material material;
	}

	public class GUIElement : Behaviour { }
	public class GUITexture : GUIElement
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}
	public class GUIText : GUIElement
	{
		public string text = "";
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0 }

	public class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
		public List<AnimationEvent> events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent e) { events.Add(e); }
	}

	/// <summary>A call a clip makes to its object's scripts when it reaches a time.</summary>
	public class AnimationEvent
	{
		public string functionName;
		public float time, floatParameter;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time, speed = 1f;
		public bool enabled;
		public WrapMode wrapMode;
		/// <summary>Host: the fade length in seconds of the CrossFade that last started it.</summary>
		public float fadeLength;
		public float length { get { return clip.length; } }
	}

	/// <summary>Clips are blank placeholders: a played clip runs for its length (one default), then stops.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		public static float DefaultClipLength = 1f;
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		[NonSerialized] Dictionary<string, AnimationState> states;
		public List<string> clipNames = new List<string>();
		public List<AnimationClip> clips = new List<AnimationClip>();

		Dictionary<string, AnimationState> States
		{
			get
			{
				if (states == null)
				{
					states = new Dictionary<string, AnimationState>();
					foreach (string n in clipNames) State(n);
					foreach (AnimationClip c in clips) State(c.name);
					if (clip != null) State(clip.name ?? "default");
				}
				return states;
			}
		}
		AnimationState State(string n)
		{
			if (n == null) n = clip?.name ?? "default";
			if (!States.TryGetValue(n, out AnimationState s))
			{
				AnimationClip c = clips.FirstOrDefault(k => k.name == n) ?? (clip != null && clip.name == n ? clip : new AnimationClip { name = n, length = DefaultClipLength });
				s = new AnimationState { name = n, clip = c, wrapMode = wrapMode };
				states[n] = s;
				if (!clipNames.Contains(n)) clipNames.Add(n);
			}
			return s;
		}
		public IEnumerator GetEnumerator() { return States.Values.ToList().GetEnumerator(); }
		public void AddClip(AnimationClip c, string newName)
		{
			clips.Add(c.name == newName ? c : new AnimationClip { name = newName, length = c.length, wrapMode = c.wrapMode, events = c.events });
			states = null;
		}

		public bool isPlaying { get { return States.Values.Any(s => s.enabled); } }
		public bool Play() { return Play(null); }
		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
		public bool Play(string name, PlayMode mode)
		{
			// A name with no clip gets a placeholder clip of DefaultClipLength, so Play still
			// returns true. Unity's Play returns false when no animation of that name exists.
			AnimationState s = State(name);
			foreach (AnimationState o in States.Values) if (o != s) o.enabled = false;
			s.enabled = true;
			s.time = s.speed < 0 ? s.length : 0;
			return true;
		}
		/// <summary>
		/// No blending is done: the clip starts at once, as with Play, every other state stops, and
		/// only the fade length is recorded. Unity blends the new clip in over fadeLength seconds.
		/// </summary>
		public void CrossFade(string name, float fadeLength) { Play(name); State(name).fadeLength = fadeLength; }
		public void Stop() { foreach (AnimationState s in States.Values) { s.enabled = false; s.time = 0; } }

		internal void Tick(float dt)
		{
			if (!enabled) return;
			foreach (AnimationState s in States.Values.Where(s => s.enabled).ToList())
			{
				float from = s.time;
				s.time += dt * s.speed;
				foreach (AnimationEvent e in s.clip.events.ToList())
				{
					float at = e.time + Mathf.Floor(from / s.length) * s.length;
					if (at < from) at += s.length;
					if (at >= from && at < s.time) SendMessage(e.functionName, e.floatParameter, SendMessageOptions.DontRequireReceiver);
				}
				WrapMode mode = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
				if (mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever) continue;
				if (s.time >= s.length || s.time < 0) { s.enabled = false; s.time = 0; }
			}
		}
		// A clip set to play automatically starts when its object wakes or comes active.
		internal void AutoPlay() { if (playAutomatically && clip != null && enabled) Play(); }
	}

	public class AudioClip : Object { }

	/// <summary>Plays nothing.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop, playOnAwake = true;
		public void PlayOneShot(AudioClip c) { }
	}
	public class AudioListener : Behaviour { }
}
