namespace JalriTo.Board
{
	/// <summary>
	/// 排行榜类型。
	/// </summary>
	public enum BoardType
	{
		/// <summary>
		/// 获取所有用户的排行。
		/// </summary>
		ALL_USER	= 0,

		/// <summary>
		/// 获取我的好友上的排行。
		/// </summary>
		FRIEND_ONLY = 1,
	}
}
