// Stand-in for NGUI 2.x's UICamera: delivers the host's clicks, hovers, taps and drags to UI objects on its event layers.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public LayerMask eventReceiverMask = -1;

	static Camera mCurrentCamera;
	static GameObject mHover;

	// The camera that delivered the last event; before any, the topmost UI camera.
	public static Camera currentCamera
	{
		get
		{
			if (mCurrentCamera != null) return mCurrentCamera;
			List<UICamera> list = ActiveCameras();
			return list.Count > 0 ? list[0].GetComponent<Camera>() : null;
		}
	}

	// Enabled UI cameras on active objects, highest camera depth first.
	static List<UICamera> ActiveCameras()
	{
		List<UICamera> list = new List<UICamera>();
		foreach (UnityEngine.Object o in FindObjectsOfType(typeof(UICamera)))
		{
			UICamera uc = (UICamera)o;
			if (uc.enabled && uc.gameObject.activeInHierarchy) list.Add(uc);
		}
		list.Sort((a, b) => Depth(b).CompareTo(Depth(a)));
		return list;
	}

	static float Depth(UICamera uc)
	{
		Camera cam = uc.GetComponent<Camera>();
		return cam != null ? cam.depth : 0f;
	}

	// The layers this camera takes events from: its receiver mask within what the camera renders.
	int EventMask()
	{
		Camera cam = GetComponent<Camera>();
		return (int)eventReceiverMask & (cam != null ? cam.cullingMask : -1);
	}

	// A target gets events only while active, with its collider (if any) enabled, and on a layer some UI camera takes.
	static UICamera CameraFor(GameObject target)
	{
		if (target == null || !target.activeInHierarchy) return null;
		Collider col = target.GetComponent<Collider>();
		if (col != null && !col.enabled) return null;
		foreach (UICamera uc in ActiveCameras())
			if ((uc.EventMask() & (1 << target.layer)) != 0) return uc;
		return null;
	}

	// The object under a screen point, raycast through each UI camera in depth order, as NGUI does.
	static GameObject ObjectAt(Vector2 screenPos, out UICamera by)
	{
		foreach (UICamera uc in ActiveCameras())
		{
			Camera cam = uc.GetComponent<Camera>();
			int mask = uc.EventMask();
			if (cam == null || mask == 0) continue;
			Rect r = cam.pixelRect;
			if (screenPos.x < r.x || screenPos.y < r.y || screenPos.x > r.x + r.width || screenPos.y > r.y + r.height) continue;
			Ray ray = cam.ScreenPointToRay(new Vector3(screenPos.x, screenPos.y, 0f));
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, float.MaxValue, mask))
			{
				by = uc;
				return hit.collider.gameObject;
			}
		}
		by = null;
		return null;
	}

	static void Notify(GameObject go, string message, object arg)
	{
		if (go != null) go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
	}

	static void Click(GameObject target, UICamera by)
	{
		mCurrentCamera = by.GetComponent<Camera>();
		Notify(target, "OnPress", true);
		Notify(target, "OnPress", false);
		Notify(target, "OnClick", null);
	}

	// Host: a tap on this object (press, release, click), if a UI camera takes events from it.
	public static bool HostClick(GameObject target)
	{
		UICamera by = CameraFor(target);
		if (by == null) return false;
		Click(target, by);
		return true;
	}

	// Host: a tap at a screen point (pixels, origin bottom-left), delivered to the UI object hit there.
	public static bool HostTap(Vector2 screenPos)
	{
		UICamera by;
		GameObject target = ObjectAt(screenPos, out by);
		if (target == null) return false;
		Click(target, by);
		return true;
	}

	// Host: the pointer (a mouse, as in the editor) comes to rest on this object, or leaves (null): as NGUI's mouse
	// handling does, the object it left gets OnHover(false), the one it is over OnHover(true).
	public static bool HostHover(GameObject target)
	{
		UICamera by = CameraFor(target);
		if (target != null && by == null) return false;
		Notify(mHover, "OnHover", false);
		mHover = target;
		if (by != null) mCurrentCamera = by.GetComponent<Camera>();
		Notify(target, "OnHover", true);
		return true;
	}

	// Host: a drag from one screen point to another: press, drag by the delta, release on the object under `from`;
	// a drag shorter than NGUI's touch click threshold (40 px) also clicks.
	public static bool HostDrag(Vector2 from, Vector2 to)
	{
		UICamera by;
		GameObject target = ObjectAt(from, out by);
		if (target == null) return false;
		mCurrentCamera = by.GetComponent<Camera>();
		Vector2 delta = to - from;
		Notify(target, "OnPress", true);
		Notify(target, "OnDrag", delta);
		Notify(target, "OnPress", false);
		if (delta.magnitude < 40f) Notify(target, "OnClick", null);
		return true;
	}
}
