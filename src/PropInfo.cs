/*
 * Tracks one prop type's total count and an activation flag; the two-argument constructor leaves
 * isActivate false.
 */
using UnityEngine;

/// <summary>
/// 道具消息类
/// </summary>
public class PropInfo
{
	//--是否激活
	public bool isActivate;
	//--道具类型
	public int propType;
	//--当前总数量
	public int currentAllCount;
	
	public PropInfo()
	{}
	
	public PropInfo(int propType, int currentAllCount)
	{
		this.propType = propType;
		this.currentAllCount = currentAllCount;
	}
}
