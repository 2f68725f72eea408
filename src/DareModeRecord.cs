/*
 * Slides this object from x 550 to the origin. Each frame it moves by the time since the previous
 * frame times 1888, so it arrives in about 0.29 seconds.
 */
using UnityEngine;

public class DareModeRecord : MonoBehaviour
{
	private float time;
	private bool flag;
	
	void Start()
	{
		time = Time.time;
		flag = true;
		gameObject.transform.localPosition = new Vector3( 550f, 0f, 0f );
	}
	
	void Update()
	{
		if( flag )
		{
			float curTime = Time.time - time;
			float speed = 1888f;
			float curDisplacement = curTime * speed;
			
			Vector3 pos = gameObject.transform.localPosition;
			// If the next step would reach or pass 0, the object snaps to exactly (0,0,0).
			if( (pos.x - curDisplacement) <= 0f )
			{
				gameObject.transform.localPosition = new Vector3( 0f, 0f, 0f );
				flag = false;
			}else{
				gameObject.transform.localPosition = new Vector3( pos.x - curDisplacement, pos.y, pos.z );
				// Resetting time makes each step use only the time since the last step, not the
				// total elapsed time.
				time = Time.time;
			}
		}
	}
}
