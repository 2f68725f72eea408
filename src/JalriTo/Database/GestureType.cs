namespace JalriTo.Database
{
	/// <summary>
	/// 手势类型
	/// </summary>
	public enum GestureType
	{
		/// <summary>
		/// 单击
		/// </summary>
		Click = 0,
		/// <summary>
		/// 拖动
		/// </summary>
		Drag = 1,
		/// <summary>
		/// 缩放
		/// </summary>
		Zoom = 2,
		/// <summary>
		/// 放大
		/// </summary>
		ZoomIn = 3,
		/// <summary>
		/// 缩小
		/// </summary>
		ZoomOut = 4,
		/// <summary>
		/// 向上划动
		/// </summary>
		WipeUp = 5,
		/// <summary>
		/// 向下划动
		/// </summary>
		WipeDown = 6,
		/// <summary>
		/// 向左划动
		/// </summary>
		WipeLeft = 7,
		/// <summary>
		/// 向右划动
		/// </summary>
		WipeRight = 8,
		/// <summary>
		/// 长按
		/// </summary>
		LongPress = 9,
		/// <summary>
		/// 鼠标弹起
		/// </summary>
		MouseUp = 10,
		/// <summary>
		/// 鼠标按下
		/// </summary>
		MouseDown = 11
	};
}
