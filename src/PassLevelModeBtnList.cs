/*
 * Raises this object from y 26 to endPosY, speeding up as it goes. On arrival it plays a
 * cross-fade animation on the button object, if one is set.
 */
using UnityEngine;

public class PassLevelModeBtnList : MonoBehaviour
{
	public GameObject twitterBtnObj;

	private bool mStartFlag;
	
	private float mStartTime;
	
	private float endPosY = 338f;
	
	void Start()
	{
		gameObject.transform.localPosition = new Vector3( 0f, 26f, 0f );
		mStartFlag = true;
		mStartTime = Time.time;
        // The target is 368 instead of 338 only when both BigLevel and level equal 6.
        if (CubeConst.BigLevel == 6 && CubeConst.level == 6)
        {
            endPosY = 368;
        }
	}
	
	void Update()
	{
		if( mStartFlag )
		{
			if( gameObject.transform.localPosition.y >= endPosY )
			{
				mStartFlag = false;
				if( twitterBtnObj != null )
				{
					twitterBtnObj.animation.CrossFade( "twitter_anim", 0.1f );
				}
				return;
			}
			
			// The elapsed time is measured from Start, so a frame at 1.5 seconds adds 150 to y.
			float dealTime = Time.time - mStartTime;
			
			float realDis = dealTime * 100;
			Vector3 pos = gameObject.transform.localPosition;
            realDis = pos.y + realDis;
			if( realDis >= endPosY )
			{
				realDis = endPosY;
			}
			
			gameObject.transform.localPosition = new Vector3( pos.x, realDis, pos.z );
		}
	}
}
