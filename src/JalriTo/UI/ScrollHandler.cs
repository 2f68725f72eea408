using System.Collections.Generic;
using UnityEngine;
using JalriTo.Database;

namespace JalriTo.UI
{
	/// <summary>
	/// The game's own drag scroller (written from its callers: Scrollable, SimpleDialogController).
	/// HandleScroll(key, ...) moves target (a scroll camera) along one local axis against the drag
	/// of a press that starts in screenArea, kept between the two limits; in page mode a release
	/// snaps it to a whole page (viewSize) from the first limit. Called again with the same key and
	/// target it keeps the position reached. It takes the GestureHandler handle of the same key.
	/// </summary>
	public class ScrollHandler : MonoBehaviour
	{
		// One scrolled target: its limits, page size, mode and the position reached
		class Scroll
		{
			public Transform target;
			public float min;
			public float max;
			public float page;
			public float pos;
			public bool paged;
			public bool vertical;
		}

		static Dictionary<object, Scroll> s_scrolls = new Dictionary<object, Scroll>();

		public static void HandleScroll(object key, Transform target, Bounds screenArea, float limitA, float limitB, float viewSize, ScrollType type, bool pageMode, bool vertical) {
			Scroll s;
			if(!s_scrolls.TryGetValue(key, out s) || s.target != target) {
				s = new Scroll();
				s_scrolls[key] = s;
				s.target = target;
				s.pos = vertical ? target.localPosition.y : target.localPosition.x;
			}
			// Content shorter than the view does not scroll: it stays at its start (the top, or the left).
			s.min = vertical ? System.Math.Min(limitA, limitB) : limitA;
			s.max = vertical ? limitB : System.Math.Max(limitA, limitB);
			s.page = viewSize;
			s.paged = pageMode;
			s.vertical = vertical;
			_moveBy(s, 0);
			GestureHandler.Handle(key, screenArea, delegate(GestureType t, GestureStatus st) {
				_onGesture(s, t, st);
			});
		}

		public static void ReleaseHandle(object key) {
			s_scrolls.Remove(key);
			GestureHandler.ReleaseHandle(key);
		}

		static void _onGesture(Scroll s, GestureType type, GestureStatus status) {
			if(type == GestureType.Drag) {
				_moveBy(s, -(s.vertical ? status.floatArgs[1] : status.floatArgs[0]));
			}
			else if(type == GestureType.MouseUp && s.paged && s.page > 0) {
				s.pos = s.min + (float)System.Math.Round((s.pos - s.min) / s.page) * s.page;
				_moveBy(s, 0);
			}
		}

		static void _moveBy(Scroll s, float delta) {
			if(s.target == null) {
				return;
			}
			s.pos = System.Math.Max(s.min, System.Math.Min(s.max, s.pos + delta));
			Vector3 p = s.target.localPosition;
			if(s.vertical) {
				s.target.localPosition = new Vector3(p.x, s.pos, p.z);
			}
			else {
				s.target.localPosition = new Vector3(s.pos, p.y, p.z);
			}
		}
	}
}
