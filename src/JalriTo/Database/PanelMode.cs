namespace JalriTo.Database
{
	/// <summary>
	/// 面板模式
	/// </summary>
	public enum PanelMode
	{
		/// <summary>
		/// 隐藏模式
		/// </summary>
		Invisible = 0,

		/// <summary>
		/// 显示模式
		/// </summary>
		Visible = 1,
	}
}
