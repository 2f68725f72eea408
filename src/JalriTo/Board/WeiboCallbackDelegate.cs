/*
 * Declares the callback signatures for the leaderboard, sharing, picture, version and redeem-code
 * calls. Most report their outcome as a WeiboState, and several carry an object callbackArg back
 * to the handler alongside the result.
 */
using System.Collections.Generic;
using JalriTo.Board.Database;
using UnityEngine;

namespace JalriTo.Board
{
	public delegate void WEIBO_REGISTER_CALLBACK(WeiboState state, long cid);
	public delegate void WEIBO_BIND_CALLBACK(WeiboState state, object callbackArg, long cid, UserInfo user);
	public delegate void WEIBO_UPDATESCORE_CALLBACK(WeiboState state, int scoreGroup, object callbackArg);
	/// <summary>
	/// The paging values travel with the records, so a handler knows which board type, score group
	/// and page the list belongs to.
	/// </summary>
	public delegate void WEIBO_GETSCOREPAGE_CALLBACK(WeiboState state, BoardType type, int scoreGroup, int pageSize, int page, int pageCount, List<RecordInfo> records);
	public delegate void WEIBO_GETFRIENDS_CALLBACK(WeiboState state, int scoreGroup, List<UserInfo> users);
	public delegate void WEIBO_GETOUTRIDE_CALLBACK(WeiboState state, int scoreGroup, int percent, object callbackArg);
	public delegate void WEIBO_SHARE_CALLBACK(WeiboState state, object callbackArg);
	
	public delegate void WEIBO_GETPICTURE_CALLBACK(object callbackArg, Texture2D texture);

	/// <summary>
	/// Unlike the callbacks above, these two report their status as a plain int rather than a
	/// WeiboState.
	/// </summary>
	public delegate void GET_VERSION (int state, string version, int updateMode, string downloadAds);
	public delegate void REDEEM_GOODS_USE_CODE (int status, int type, int filed);
}
