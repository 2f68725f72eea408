using UnityEngine;

namespace JalriTo.UI
{
	/// <summary>
	/// One scrolling panel of Scrollable: its panel and camera, the panel's bounds (z width, w
	/// height) and the size of one grid item.
	/// </summary>
	public class ScrollableStatus
	{
		public UIPanel panel;
		public Camera camera;
		public Vector4 bound;
		public float itemWidth;
		public float itemHeight;
	}
}
