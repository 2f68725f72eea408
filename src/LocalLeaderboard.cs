/*
 * One local leaderboard entry: a score, a level and a preformatted time string that defaults to
 * empty rather than null.
 */
using UnityEngine;

/// <summary>
/// 本地积分排行榜积分项
/// </summary>
public class LocalLeaderboard
{
	//--积分
	public int score;
	//--等级
	public int level;
	//--时间（比如：5月17,2013）
	public string timeStr = string.Empty;
	
	public LocalLeaderboard()
	{}
	
	public LocalLeaderboard(int score, int level, string timeStr)
	{
		this.score = score;
		this.level = level;
		this.timeStr = timeStr;
	}
}
