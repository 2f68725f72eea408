/*
 * Raises this object from y -600 toward finalHeight, which is never assigned and so stays 0.
 */
using UnityEngine;

public class PassDareModeBtnList : MonoBehaviour
{
	private bool mStartFlag;
	
	private float mStartTime;
	
	private float finalHeight;

	private float startHeight = -600f;
	
	void Start()
	{
		gameObject.transform.localPosition = new Vector3( 0f, startHeight, 0f );
		mStartFlag = true;
		mStartTime = Time.time;
	}
	
	void Update()
	{
		if( mStartFlag )
		{
			if( gameObject.transform.localPosition.y >= finalHeight )
			{
				mStartFlag = false;
				return;
			}
			
			
			// mStartTime is fixed at Start, so the step per frame is 100 times the total seconds
			// elapsed. For example, one second in, each frame adds 100.
			float dealTime = Time.time - mStartTime;
			
			float realDis = dealTime * 100;
			Vector3 pos = gameObject.transform.localPosition;
            realDis = pos.y + realDis;
			// Clamping stops the object exactly at finalHeight. The next frame's check then ends
			// the motion.
			if( realDis >= finalHeight )
			{
				realDis = finalHeight;
			}
			
			gameObject.transform.localPosition = new Vector3( pos.x, realDis, pos.z );
		}
	}
}
