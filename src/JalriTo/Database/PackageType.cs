namespace JalriTo.Database
{
	/// <summary>
	/// 包类型
	/// </summary>
	public enum PackageType
	{
		/// <summary>
		/// 普通包
		/// </summary>
		NORMAL		= 0,

		/// <summary>
		/// 无需回复的命令
		/// </summary>
		BROADCAST	= 1,
	}
}
