// Stand-in for NGUI 2.x's NGUITools and NGUIMath: activation and widget bounds.
using UnityEngine;

public static class NGUITools
{
	// As in NGUI 2.x on Unity 3.x: the object and all its children (a null object throws).
	public static void SetActive(GameObject go, bool state)
	{
		go.SetActiveRecursively(state);
	}
}

public static class NGUIMath
{
	// Bounds of the active widgets at and below child, in root's local space.
	public static Bounds CalculateRelativeWidgetBounds(Transform root, Transform child)
	{
		return WidgetBounds(child, root.position, p => root.InverseTransformPoint(p));
	}

	public static Bounds CalculateRelativeWidgetBounds(Transform trans)
	{
		return CalculateRelativeWidgetBounds(trans, trans);
	}

	// Bounds of the active widgets at and below trans, in world space.
	public static Bounds CalculateAbsoluteWidgetBounds(Transform trans)
	{
		return WidgetBounds(trans, trans.position, p => p);
	}

	// Each widget's rectangle is relativeSize around its pivot, scaled and placed by its transform.
	static Bounds WidgetBounds(Transform under, Vector3 empty, System.Func<Vector3, Vector3> toSpace)
	{
		UIWidget[] widgets = under.GetComponentsInChildren<UIWidget>(false);
		if (widgets.Length == 0) return new Bounds(toSpace(empty), Vector3.zero);
		Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
		Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
		foreach (UIWidget w in widgets)
		{
			Vector2 size = w.relativeSize;
			Vector2 c = w.CenterOffset();
			for (int corner = 0; corner < 4; ++corner)
			{
				Vector3 local = new Vector3((c.x + (corner % 2 == 0 ? -0.5f : 0.5f)) * size.x, (c.y + (corner < 2 ? -0.5f : 0.5f)) * size.y, 0f);
				Vector3 p = toSpace(w.cachedTransform.TransformPoint(local));
				min = Vector3.Min(min, p);
				max = Vector3.Max(max, p);
			}
		}
		return new Bounds((min + max) * 0.5f, max - min);
	}
}
