/*
 * Records a pending prop effect: the cube's numeric name, where it is released, the prop type, and
 * its activate and release times.
 */
using UnityEngine;

public class PropEffect
{
	//--特效释时间
	public float releaseTime;
	//--特效激活时间
	public float activateTime;
	//--道具类型
	public int propType;
	//--方块名字
	public int cubeName;
	//--特效释放位置
	public Vector3 pos;
	
	public PropEffect()
	{}
	
	public PropEffect(int cubeNameNum, Vector3 releasePos,int propType, float actimvateTime, float releaseTime)
	{
		cubeName = cubeNameNum;
		this.pos = releasePos;
		this.propType = propType;
		this.activateTime = actimvateTime;
		this.releaseTime = releaseTime;
	}
}
