using System;

namespace JalriTo.Board.Database
{
    //网络排行信息
    public class RecordInfo
    {
		///<summary>
		///新浪微博id
		///</summary>
		public Int64 id;
		
		//玩家信息
		public UserInfo info;
		
		//排位信息
		public int ranking;
		
		//页
		public int page; 
		
		//每页大小
		public int pageSize; 
    }
}
