using System.Collections.Generic;
using UnityEngine;
using JalriTo.Database;

namespace JalriTo.UI
{
	/// <summary>
	/// The game's own gesture recogniser (written from its callers: FireMan, LevelManager,
	/// ScrollHandler, SimpleDialogController). Handle(key, screenArea, callback) keeps one callback
	/// per key (a later call replaces it). A press of mouse button 0 that starts inside a key's area
	/// (screen pixels) is reported to it as MouseDown; Drag while it moves (after 10 px); LongPress
	/// once if held 0.8 s without moving; on release Click if it did not move, or a Wipe in the
	/// flick's direction if its last 0.1 s moved at 400 px/s or more; last MouseUp.
	/// </summary>
	public class GestureHandler : MonoBehaviour
	{
		public delegate void GestureCallback(GestureType type, GestureStatus status);

		const float MOVE_PIXELS = 10f;
		const float LONG_PRESS_TIME = 0.8f;
		const float WIPE_SPEED = 400f;
		const float WIPE_TIME = 0.1f;

		// One handled key: its screen area, its callback and whether the press started inside it
		class Entry
		{
			public Bounds area;
			public GestureCallback callback;
			public bool pressed;
		}

		static Dictionary<object, Entry> s_handles = new Dictionary<object, Entry>();
		static GestureHandler s_instance;

		bool m_down;
		bool m_moved;
		bool m_long;
		float m_startX;
		float m_startY;
		float m_dragX;
		float m_dragY;
		float m_startTime;
		// The press's positions as (x, y, time), from the newest one at least WIPE_TIME old on.
		List<Vector3> m_samples = new List<Vector3>();

		public static void Handle(object key, Bounds screenArea, GestureCallback callback) {
			Entry e;
			if(!s_handles.TryGetValue(key, out e)) {
				e = new Entry();
				s_handles[key] = e;
			}
			e.area = screenArea;
			e.callback = callback;
			if(s_instance == null) {
				s_instance = new GameObject("GestureHandler").AddComponent<GestureHandler>();
			}
		}

		public static void ReleaseHandle(object key) {
			s_handles.Remove(key);
		}

		void Awake() {
			if(s_instance == null) {
				s_instance = this;
			}
		}

		void Update() {
			if(s_instance != this) {
				return;
			}
			float x = Input.mousePosition.x;
			float y = Input.mousePosition.y;
			float now = Time.realtimeSinceStartup;
			if(Input.GetMouseButtonDown(0)) {
				m_down = true;
				m_moved = false;
				m_long = false;
				m_startX = x;
				m_dragX = x;
				m_startY = y;
				m_dragY = y;
				m_startTime = now;
				m_samples.Clear();
				m_samples.Add(new Vector3(x, y, now));
				foreach(Entry e in s_handles.Values) {
					e.pressed = _inside(e.area, x, y);
				}
				_send(GestureType.MouseDown, 0, 0);
			}
			else if(m_down && Input.GetMouseButton(0)) {
				_move(x, y, now);
				if(!m_moved && !m_long && now - m_startTime >= LONG_PRESS_TIME) {
					m_long = true;
					_send(GestureType.LongPress, 0, 0);
				}
			}
			if(m_down && Input.GetMouseButtonUp(0)) {
				_move(x, y, now);
				m_down = false;
				// The flick's speed is its movement over the last WIPE_TIME (or the whole press if
				// shorter), from the point of that time between the two samples around it.
				Vector3 a = m_samples[0];
				Vector3 b = m_samples[1];
				float from = Mathf.Max(a.z, now - WIPE_TIME);
				float dt = now - from;
				float k = 0;
				if(b.z > a.z) {
					k = (from - a.z) / (b.z - a.z);
				}
				float vx = 0;
				float vy = 0;
				if(dt > 0) {
					vx = (x - a.x - (b.x - a.x) * k) / dt;
					vy = (y - a.y - (b.y - a.y) * k) / dt;
				}
				if(!m_moved) {
					if(!m_long) {
						_send(GestureType.Click, 0, 0);
					}
				}
				else if(vx * vx + vy * vy >= WIPE_SPEED * WIPE_SPEED) {
					GestureType wipe;
					if(System.Math.Abs(vx) >= System.Math.Abs(vy)) {
						wipe = vx < 0 ? GestureType.WipeLeft : GestureType.WipeRight;
					}
					else {
						wipe = vy < 0 ? GestureType.WipeDown : GestureType.WipeUp;
					}
					_send(wipe, vx, vy);
				}
				_send(GestureType.MouseUp, 0, 0);
				foreach(Entry e in s_handles.Values) {
					e.pressed = false;
				}
			}
		}

		void _move(float x, float y, float now) {
			float dx = x - m_startX;
			float dy = y - m_startY;
			if(!m_moved && dx * dx + dy * dy > MOVE_PIXELS * MOVE_PIXELS) {
				m_moved = true;
			}
			if(m_moved && (x != m_dragX || y != m_dragY)) {
				_send(GestureType.Drag, x - m_dragX, y - m_dragY);
				m_dragX = x;
				m_dragY = y;
			}
			m_samples.Add(new Vector3(x, y, now));
			while(m_samples.Count > 2 && now - m_samples[1].z >= WIPE_TIME) {
				m_samples.RemoveAt(0);
			}
		}

		static bool _inside(Bounds b, float x, float y) {
			return System.Math.Abs(x - b.center.x) <= b.size.x * 0.5f && System.Math.Abs(y - b.center.y) <= b.size.y * 0.5f;
		}

		static void _send(GestureType type, float a, float b) {
			GestureStatus status = new GestureStatus();
			status.floatArgs = new float[] { a, b };
			foreach(object key in new List<object>(s_handles.Keys)) {
				Entry e;
				if(!s_handles.TryGetValue(key, out e)) {
					continue;
				}
				Object owner = key as Object;
				if(key is Object && owner == null) {
					// its object was destroyed
					s_handles.Remove(key);
					continue;
				}
				if(e.pressed && e.callback != null) {
					e.callback(type, status);
				}
			}
		}
	}
}
