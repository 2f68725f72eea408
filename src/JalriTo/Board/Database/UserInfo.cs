using System;

namespace JalriTo.Board.Database
{
	/// <summary>
	/// 记录个人的微博ID，姓名，图像，分数组以及最高分的情况
	/// </summary>
	public class UserInfo
	{
		///<summary>
		///新浪微博id
		///</summary>
		public Int64 weiboid = 0;
		
		///<summary>
		/// 玩家姓名
		/// </summary>
		public string name;
		
		///<summary>
		/// 玩家头像
		/// </summary>
		public string picture;
		
		///<summary>
		///分数组
		///</summary>
		public int scoreGroup = 0;
		
		///<summary>
		///最高分
		///</summary>
		public int highscore = 0;
		
		///<summary>
		/// 第一个额外记录
		/// </summary>
		public int i_extra_0 = 0;
		
		//<summary>
		/// 第二个额外记录
		/// </summary>
		public int i_extra_1 = 0;
		
		//<summary>
		/// 第三个额外记录
		/// </summary>
		public int i_extra_2 = 0;
		
		//<summary>
		/// 第四个额外记录
		/// </summary>
		public int i_extra_3 = 0;
		
	}
}
