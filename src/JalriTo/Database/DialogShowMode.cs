namespace JalriTo.Database
{
	/// <summary>
	/// 对话框的显示模式
	/// </summary>
	public enum DialogShowMode
	{
		/// <summary>
		/// 从下向上滑动
		/// </summary>
		BottomTopSlide = 0,

		/// <summary>
		/// 从右向左滑动
		/// </summary>
		RightLeftSlide = 1,

		/// <summary>
		/// 从上向下滑动
		/// </summary>
		TopBottomSlide = 2,

		/// <summary>
		/// 从左向右滑动
		/// </summary>
		LeftRightSlide = 3,

		/// <summary>
		/// 从下向上渐入
		/// </summary>
		BottomTopFade = 4,

		/// <summary>
		/// 从右向左渐入
		/// </summary>
		RightLeftFade = 5,

		/// <summary>
		/// 从上向下渐入
		/// </summary>
		TopBottomFade = 6,

		/// <summary>
		/// 从左向右渐入
		/// </summary>
		LeftRightFade = 7,

		/// <summary>
		/// 渐入
		/// </summary>
		Fade = 8
	}
}
