using System;

namespace JalriTo.Database
{
	/// <summary>
	/// Lets Unity serialize fields of this enum type in inspector-edited objects.
	/// </summary>
	[Serializable]
	/// <summary>
	/// 滚动类型
	/// </summary>
	public enum ScrollType
	{
		/// <summary>
		/// 横向滚动
		/// </summary>
		Horz		= 0,

		/// <summary>
		/// 纵向滚动
		/// </summary>
		Vert		= 1,
	}
}
