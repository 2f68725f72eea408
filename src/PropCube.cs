using UnityEngine;

/// <summary>
/// 道具方块类
/// </summary>
public class PropCube
{
	//--模型类型
	public int type;
	//--道具数量
	public int count;
	
	public PropCube()
	{}
	
	/// <summary>
	/// Count is stored without range checks.
	/// </summary>
	public PropCube(int type, int count)
	{
		this.type = type;
		this.count = count;
	}
}
