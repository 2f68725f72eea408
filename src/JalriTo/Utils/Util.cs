using System.Collections.Generic;
using UnityEngine;
using JalriTo.Database;

namespace JalriTo.Utils
{
	/// <summary>
	/// The game's own helpers (written from their callers: PluginInterface, FireMan, Scrollable,
	/// SimpleDialogController and the screen-fitting behaviours).
	/// </summary>
	public class Util
	{
		static long s_last = 0;

		/// <summary>
		/// Milliseconds on the engine's clock. Also used as a request id, so two calls never give
		/// the same value: a call in the same millisecond gets the last value + 1.
		/// </summary>
		public static long currentTimeMillis() {
			long t = (long)(Time.realtimeSinceStartup * 1000.0);
			if(t <= s_last) {
				t = s_last + 1;
			}
			s_last = t;
			return t;
		}

		/// <summary>Long side over short side of the screen: 1.33 for 4:3, 1.5 for 3:2, 1.78 for 16:9.</summary>
		public static float GetScreenRadio() {
			float w = Screen.width;
			float h = Screen.height;
			if(w <= 0 || h <= 0) {
				return 1f;
			}
			return w > h ? w / h : h / w;
		}

		/// <summary>Android by platform; an iOS device by its screen ratio; landscape when wider than high.</summary>
		public static TargetDeviceType GetTargetDeviceType() {
			bool land = Screen.width > Screen.height;
			if(Application.platform == RuntimePlatform.Android) {
				return land ? TargetDeviceType.ANDROID_LANDSCAPE : TargetDeviceType.ANDROID;
			}
			if(Application.platform != RuntimePlatform.IPhonePlayer) {
				return TargetDeviceType.UNKNOWN;
			}
			float r = GetScreenRadio();
			if(r <= 1.4f) {
				return land ? TargetDeviceType.IPAD_LANDSCAPE : TargetDeviceType.IPAD;
			}
			if(r >= 1.7f) {
				return land ? TargetDeviceType.IPHONE5_LANDSCAPE : TargetDeviceType.IPHONE5;
			}
			return land ? TargetDeviceType.IPHONE_LANDSCAPE : TargetDeviceType.IPHONE;
		}

		/// <summary>The nearest descendant named name (breadth first, not parent itself), or null.</summary>
		public static Transform FindChild(Transform parent, string name) {
			if(parent == null) {
				return null;
			}
			Queue<Transform> queue = new Queue<Transform>();
			queue.Enqueue(parent);
			while(queue.Count > 0) {
				Transform t = queue.Dequeue();
				for(int i = 0; i < t.childCount; i++) {
					Transform c = t.GetChild(i);
					if(c.name == name) {
						return c;
					}
					queue.Enqueue(c);
				}
			}
			return null;
		}

		public static void ActiveObject(Transform t) {
			if(t != null) {
				t.gameObject.SetActiveRecursively(true);
			}
		}

		public static void DeactiveObject(Transform t) {
			if(t != null) {
				t.gameObject.SetActiveRecursively(false);
			}
		}
	}
}
