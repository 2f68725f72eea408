namespace JalriTo.Board
{
	/// <summary>
	/// 分享模式类型。
	/// </summary>
	public enum ShareType
	{
		/// <summary>
		/// 发送炸倒对手区域的突破消息。
		/// </summary>
		SHARE_WINANOTHER	= 0,

		/// <summary>
		/// 发送全服快照最多的消息。
		/// </summary>
		SHARE_SNAPSHOT		= 1,
	}
}
