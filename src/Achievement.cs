using UnityEngine;

/// <summary>
/// 成就
/// </summary>
public class Achievement {
	//--ID
	public int achievementId;
	//--成就等级标识
	public int awardBackgroundId;
	
	public Achievement()
	{}
	
	/// <summary>
	/// Leaves awardBackgroundId at its default of zero.
	/// </summary>
	public Achievement(int achievementId)
	{
		this.achievementId = achievementId;
	}
}
