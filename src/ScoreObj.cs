using UnityEngine;

/// <summary>
/// 方块得分积分类
/// </summary>
public class ScoreObj{
	//--序列
	public int index;
	//--游戏对象
	public GameObject gameObj;
	//--上升时间
	public float riseTime;

	/// <summary>
	/// index is left at zero.
	/// </summary>
	public ScoreObj(float riseTime, GameObject gameObj)
	{
		this.riseTime = riseTime;
		this.gameObj = gameObj;
	}
}
