/*
 * Holds the state of one board cube: its color, scene object, status, fall and slide counts, prop
 * type, and the fields used for role cubes, pulled cubes, bombs and physics. The full constructor
 * also moves a role cube's object at creation.
 */
using UnityEngine;

public class CubeInfo
{
	//--方块颜色
	public int color;
	//--游戏object
	public GameObject gameObj;
	//--方块的当前状态
	public int status;
	//--当前掉落格子的个数
	public int needDownCellNum;
	//--当前平移个数
	public int needLeftMoveCellNum;
	//--是否进入竞争阶段
	public bool isProcess;
	//-- 方块名字
	public int index_Name;
	// 方块类型
	public int type;
	//--方块为人的时候其类型
	public int role_type;
	//--人的逃出格子的个数
	public int escapeCellNum;
	//--道具类型
	public int propType;
	//--炸弹特效延迟开始时间
	public float bombTime;
	//--炸弹缩放等待
	public bool waitingBomb;
	//--是否移动中
	public bool isMoveing;
	//--下落速度
	public float downSpeed;
	//--牵引方块旋转方向
	public int pulledCubeRotationDirection;
	//--牵引方块牵引方向
	public int pulledCubePositionDirection;
	//--牵引方块下个位置
	public Vector3 pullPos = Vector3.zero;
	//--牵引方块移动方向
	public Vector3 direction = Vector3.zero;
	//--方块是否需要销毁
	public bool destroyFlag;
	//--牵引方块移动距离
	public float pullCubeDistance;
	//--牵引特效移动距离
	public float pullCubeTempDistance;
	//--是否开启了刚体系统
	public bool startAddRigidBody;
	//--控制人物逃跑距离
	public float roleRunAwayDistance;
	//--控制人物采集地面信息
	public float onGroundStartTime;
	//--人在到达终点的时候播放的动画
	public bool isPlayCheerAnim;
	//--是否该方块已经被同色消除选中
	public bool SelectSameColorFlag;

	//--构造函数
	public CubeInfo()
	{}

	/// <summary>
	/// Leaves status, type, propType and every other field at its default of 0, false or
	/// Vector3.zero.
	/// </summary>
	public CubeInfo(int color, GameObject gameObj)
	{
		this.color = color;
		this.gameObj = gameObj;
	}

	public CubeInfo(int color, int status, GameObject gameObj, int type, int escapeCellNum, int propType, int roleType)
	{
		this.color = color;
		this.status = status;
		this.gameObj = gameObj;
		this.type = type;
		this.role_type = roleType;

		// Type 2 is the only case that stores escapeCellNum and lowers the object; for other types
		// escapeCellNum stays 0.
		if (type == 2)
		{
			this.escapeCellNum = escapeCellNum;

			Vector3 temp = gameObj.transform.position;
			// Moves the scene object itself down by CubeConst.CubeRolePersonPosY and keeps x and
			// z, so building this record changes the scene.
			gameObj.transform.position = new Vector3(temp.x, temp.y - CubeConst.CubeRolePersonPosY, temp.z);
		}

		this.propType = propType;
	}
}
