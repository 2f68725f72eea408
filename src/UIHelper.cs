using UnityEngine;

/// <summary>
/// Sizes and places of NGUI widgets, in UI units (pixels under a pixel-perfect UIRoot) and screen
/// pixels.
/// </summary>
public class UIHelper
{
	// The whole screen in pixels, the area gestures are taken from.
	public static Bounds GetScreenBound()
	{
		return new Bounds(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f), new Vector3(Screen.width, Screen.height, 0f));
	}

	// Printed size of a label: its relative size times its font size (scale).
	public static Vector2 GetWidgetSize(UILabel label)
	{
		Vector2 size = label.relativeSize;
		Vector3 scale = label.cachedTransform.localScale;
		return new Vector2(size.x * scale.x, size.y * scale.y);
	}

	// Screen point of the centre of the widgets under trans (of trans itself when it has none).
	public static Vector3 GetWigetPosition(Camera camera, Transform trans)
	{
		return camera.WorldToScreenPoint(NGUIMath.CalculateAbsoluteWidgetBounds(trans).center);
	}

	// Bounds of the widgets under trans in its own space: x, y the centre, z the width, w the height.
	public static Vector4 GetWigetBounds(Transform trans)
	{
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(trans);
		return new Vector4(b.center.x, b.center.y, b.size.x, b.size.y);
	}
}
