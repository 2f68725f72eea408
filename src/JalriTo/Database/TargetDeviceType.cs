namespace JalriTo.Database
{
	/// <summary>
	/// 目标设备类型
	/// </summary>
	public enum TargetDeviceType
	{
		/// <summary>
		/// 竖屏 iPhone
		/// </summary>
		IPHONE					= 0,

		/// <summary>
		/// 横屏 iPhone
		/// </summary>
		IPHONE_LANDSCAPE		= 1,

		/// <summary>
		/// 竖屏 iPhone5
		/// </summary>
		IPHONE5					= 2,

		/// <summary>
		/// 横屏 iPhone5
		/// </summary>
		IPHONE5_LANDSCAPE		= 3,

		/// <summary>
		/// 竖屏 iPad
		/// </summary>
		IPAD					= 4,

		/// <summary>
		/// 横屏 iPad
		/// </summary>
		IPAD_LANDSCAPE			= 5,

		/// <summary>
		/// iOs 其它
		/// </summary>
		IOS_OTHER				= 6,

		/// <summary>
		/// Android 手机
		/// </summary>
		ANDROID					= 7,

		/// <summary>
		/// Android 平板
		/// </summary>
		ANDROID_LANDSCAPE		= 8,

		/// <summary>
		/// 未知设备
		/// </summary>
		UNKNOWN					= 9,
	}
}
