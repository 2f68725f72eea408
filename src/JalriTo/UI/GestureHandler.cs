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
	/// flick's direction if it moved at 400 px/s or more; last MouseUp.
	/// </summary>
	public class GestureHandler : MonoBehaviour
	{
		public delegate void GestureCallback(GestureType type, GestureStatus status);

		const float MOVE_PIXELS = 10f, LONG_PRESS_TIME = 0.8f, WIPE_SPEED = 400f, WIPE_TIME = 0.1f;

		class Entry { public Bounds area; public GestureCallback callback; public bool pressed; }

		static Dictionary<object, Entry> s_handles = new Dictionary<object, Entry>();
		static GestureHandler s_instance;

		bool m_down, m_moved, m_long;
		float m_startX, m_startY, m_dragX, m_dragY, m_lastX, m_lastY, m_lastTime, m_startTime, m_sampleX, m_sampleY, m_sampleTime;

		public static void Handle(object key, Bounds screenArea, GestureCallback callback) {
			Entry e;
			if (!s_handles.TryGetValue(key, out e)) s_handles[key] = e = new Entry();
			e.area = screenArea;
			e.callback = callback;
			if (s_instance == null) s_instance = new GameObject("GestureHandler").AddComponent<GestureHandler>();
		}

		public static void ReleaseHandle(object key) {
			s_handles.Remove(key);
		}

		void Awake() {
			if (s_instance == null) s_instance = this;
		}

		void Update() {
			if (s_instance != this) return;
			float x = Input.mousePosition.x, y = Input.mousePosition.y, now = Time.realtimeSinceStartup;
			if (Input.GetMouseButtonDown(0)) {
				m_down = true;
				m_moved = m_long = false;
				m_startX = m_dragX = m_lastX = m_sampleX = x;
				m_startY = m_dragY = m_lastY = m_sampleY = y;
				m_startTime = m_lastTime = m_sampleTime = now;
				foreach (Entry e in s_handles.Values) e.pressed = _inside(e.area, x, y);
				_send(GestureType.MouseDown, 0, 0);
			}
			else if (m_down && Input.GetMouseButton(0)) {
				_move(x, y, now);
				if (!m_moved && !m_long && now - m_startTime >= LONG_PRESS_TIME) {
					m_long = true;
					_send(GestureType.LongPress, 0, 0);
				}
			}
			if (m_down && Input.GetMouseButtonUp(0)) {
				_move(x, y, now);
				m_down = false;
				float dt = now - m_sampleTime;
				float vx = dt > 0 ? (x - m_sampleX) / dt : 0, vy = dt > 0 ? (y - m_sampleY) / dt : 0;
				if (!m_moved) {
					if (!m_long) _send(GestureType.Click, 0, 0);
				}
				else if (vx * vx + vy * vy >= WIPE_SPEED * WIPE_SPEED) {
					GestureType wipe = System.Math.Abs(vx) >= System.Math.Abs(vy)
						? (vx < 0 ? GestureType.WipeLeft : GestureType.WipeRight)
						: (vy < 0 ? GestureType.WipeDown : GestureType.WipeUp);
					_send(wipe, vx, vy);
				}
				_send(GestureType.MouseUp, 0, 0);
				foreach (Entry e in s_handles.Values) e.pressed = false;
			}
		}

		void _move(float x, float y, float now) {
			float dx = x - m_startX, dy = y - m_startY;
			if (!m_moved && dx * dx + dy * dy > MOVE_PIXELS * MOVE_PIXELS) m_moved = true;
			if (m_moved && (x != m_dragX || y != m_dragY)) {
				_send(GestureType.Drag, x - m_dragX, y - m_dragY);
				m_dragX = x;
				m_dragY = y;
			}
			// The flick speed is measured from a point 0.1 to 0.2 s back.
			if (now - m_sampleTime > WIPE_TIME) {
				m_sampleX = m_lastX;
				m_sampleY = m_lastY;
				m_sampleTime = m_lastTime;
			}
			m_lastX = x;
			m_lastY = y;
			m_lastTime = now;
		}

		static bool _inside(Bounds b, float x, float y) {
			return System.Math.Abs(x - b.center.x) <= b.size.x * 0.5f && System.Math.Abs(y - b.center.y) <= b.size.y * 0.5f;
		}

		static void _send(GestureType type, float a, float b) {
			GestureStatus status = new GestureStatus();
			status.floatArgs = new float[] { a, b };
			foreach (object key in new List<object>(s_handles.Keys)) {
				Entry e;
				if (!s_handles.TryGetValue(key, out e)) continue;
				Object owner = key as Object;
				if (key is Object && owner == null) {
					s_handles.Remove(key); // its object was destroyed
					continue;
				}
				if (e.pressed && e.callback != null) e.callback(type, status);
			}
		}
	}
}
