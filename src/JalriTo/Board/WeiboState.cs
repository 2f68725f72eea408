namespace JalriTo.Board
{
	/// <summary>
	/// 微博函数的结果状态
	/// </summary>
	public enum WeiboState
	{
		/// <summary>
		/// 成功。
		/// </summary>
		STATE_SUCCESS 				= 0,
		/// <summary>
		/// 已经绑定过。
		/// </summary>
		STATE_ALREADY_BIND 			= 1,
		/// <summary>
		/// 微博ID无效。
		/// </summary>
		STATE_INVALID_WEIBOID 		= 2,
		/// <summary>
		/// 未知错误。
		/// </summary>
		STATE_UNKNOWN_ERROR 		= 3,
		/// <summary>
		/// 微博的OAuth2.0认证过期。
		/// </summary>
		STATE_WEIBO_TOKEN_OUT_OF_DATE = 4,
		/// <summary>
		/// 网络错误。
		/// </summary>
		STATE_NETWORK_ERROR			= 5,
	}
}
