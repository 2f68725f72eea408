// Stand-in for NGUI 2.x's UIViewport, UIDraggableCamera and UIDragCamera: a camera showing a screen area that drags scroll.
using UnityEngine;

public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;

	Camera Source() { return sourceCamera != null ? sourceCamera : Camera.main; }

	// The screen rectangle (pixels) between topLeft and bottomRight as the source camera sees them; the whole camera without them.
	Rect ScreenRect()
	{
		if (topLeft == null || bottomRight == null || Source() == null) return GetComponent<Camera>().pixelRect;
		Vector3 tl = Source().WorldToScreenPoint(topLeft.position);
		Vector3 br = Source().WorldToScreenPoint(bottomRight.position);
		return new Rect(tl.x, br.y, br.x - tl.x, tl.y - br.y);
	}

	// The game's own additions: the viewport's size in screen pixels.
	public float GetViewportWidth() { return ScreenRect().width; }
	public float GetViewportHeight() { return ScreenRect().height; }

	// The camera draws only that rectangle, its orthographic size following its height.
	void LateUpdate()
	{
		if (topLeft == null || bottomRight == null) return;
		Rect r = ScreenRect();
		Camera cam = GetComponent<Camera>();
		cam.rect = new Rect(r.x / Screen.width, r.y / Screen.height, r.width / Screen.width, r.height / Screen.height);
		cam.orthographicSize = r.height / Screen.height;
	}
}

public class UIDraggableCamera : MonoBehaviour
{
	public Transform rootForBounds;
	public Vector2 scale = Vector2.one;
	// The game's own addition: while set, drags do not move the camera (the novice guide holds the view).
	public bool IsNotDragFlag;

	// Moves the camera against the drag (screen pixels times scale); it springs back over the content on release.
	public void Drag(Vector2 delta)
	{
		if (!enabled || IsNotDragFlag) return;
		transform.localPosition += new Vector3(-delta.x * scale.x, -delta.y * scale.y, 0f);
	}

	public void Press(bool isPressed)
	{
		if (enabled && !isPressed) ConstrainToBounds();
	}

	// A wheel scroll; with no wheel factor set (none is) it only brings the view back over the content.
	public void Scroll(float delta)
	{
		if (!enabled || !gameObject.activeInHierarchy) return;
		ConstrainToBounds();
	}

	// Shifts the camera so that the widgets under rootForBounds fill its view, or lie inside it when smaller.
	public void ConstrainToBounds()
	{
		Camera cam = GetComponent<Camera>();
		if (rootForBounds == null || rootForBounds.childCount == 0 || cam == null) return;
		Bounds b = NGUIMath.CalculateAbsoluteWidgetBounds(rootForBounds);
		Rect r = cam.pixelRect;
		Vector3 viewMin = cam.ScreenToWorldPoint(new Vector3(r.x, r.y, 0f));
		Vector3 viewMax = cam.ScreenToWorldPoint(new Vector3(r.x + r.width, r.y + r.height, 0f));
		float dx = Shift(b.min.x, b.max.x, viewMin.x, viewMax.x);
		float dy = Shift(b.min.y, b.max.y, viewMin.y, viewMax.y);
		if (dx != 0f || dy != 0f) transform.position += new Vector3(dx, dy, 0f);
	}

	// How far to move the view [viewMin, viewMax] along one axis to be inside the content or to hold it whole.
	static float Shift(float contentMin, float contentMax, float viewMin, float viewMax)
	{
		bool contentLarger = contentMax - contentMin > viewMax - viewMin;
		float low = contentLarger ? contentMin - viewMin : contentMax - viewMax;
		float high = contentLarger ? contentMax - viewMax : contentMin - viewMin;
		return low > 0f ? low : (high < 0f ? high : 0f);
	}
}

public class UIDragCamera : MonoBehaviour
{
	public UIDraggableCamera draggableCamera;

	void OnPress(bool isPressed)
	{
		if (enabled && draggableCamera != null) draggableCamera.Press(isPressed);
	}

	void OnDrag(Vector2 delta)
	{
		if (enabled && draggableCamera != null) draggableCamera.Drag(delta);
	}
}
