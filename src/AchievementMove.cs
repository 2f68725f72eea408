using UnityEngine;

/// <summary>
/// Drops the panel from y=0 to -190 at 2.5 units per frame, holds it for 2 seconds, then raises it
/// back to 0.
/// </summary>
public class AchievementMove : MonoBehaviour
{
	private bool downFlag;
	private bool upFlag;
	private float startStopTime;
	
	void Start()
	{
		gameObject.transform.localPosition = new Vector3( 0f, 0f, 0f );
		downFlag = true;
		upFlag = false;
	}
	
	void Update()
	{
		if( downFlag )
		{
			// The frame that finds the panel at -190 snaps it there and takes no further step. The
			// step is frame-based.
			if( gameObject.transform.localPosition.y <= -190 )
			{
				gameObject.transform.localPosition = new Vector3( 0f, -190f, 0f );
				downFlag = false;
				upFlag = true;
				startStopTime = Time.time;
			}
			else
			{
				Vector3 pos = gameObject.transform.localPosition;
				gameObject.transform.localPosition = new Vector3( pos.x, pos.y - 2.5f, pos.z );
			}
		}
		
		if( upFlag )
		{
			float nowTime = Time.time - startStopTime;
			if( nowTime >= 2f )
			{
				// The same here: the frame that snaps to 0 takes no further step.
				if( gameObject.transform.localPosition.y >= 0 )
				{
					gameObject.transform.localPosition = new Vector3( 0f, 0f, 0f );
					downFlag = false;
					upFlag = false;
				}
				else
				{
					Vector3 pos = gameObject.transform.localPosition;
					gameObject.transform.localPosition = new Vector3( pos.x, pos.y + 2.5f, pos.z );
				}
			}
		}
	}
}
