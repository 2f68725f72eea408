/*
 * Pairs an effect GameObject with the time it should activate and an integer effect type; it holds
 * no behaviour.
 */
using UnityEngine;

/// <summary>
/// 特效控制对象
/// </summary>
public class EffectObject
{
	//--游戏物体
	public GameObject gameObj;
	//--特效将要激活的时间
	public float activateTime;
	//--特效类型
	public int effectType;
	
	public EffectObject()
	{}
	
	public EffectObject(GameObject effectObj, float effectActivateTime, int effectType)
	{
		this.gameObj = effectObj;
		this.activateTime = effectActivateTime;
		this.effectType = effectType;
	}
}
