/*
 * Slides this object in from x 550 at height finalHeight. Each frame it moves by the time since
 * the previous frame times 1888, and it ends at x -140.
 */
using UnityEngine;

public class LevelModeRecord : MonoBehaviour
{
	public float finalHeight = 93f;
	private float time;
	private bool flag;
	
	void Start()
	{
		time = Time.time;
		flag = true;
		gameObject.transform.localPosition = new Vector3( 550f, finalHeight, 0f );
	}
	
	void Update()
	{
		if( flag )
		{
			float curTime = Time.time - time;
			float speed = 1888f;
			float curDisplacement = curTime * speed;
			
			Vector3 pos = gameObject.transform.localPosition;
			// The arrival check uses 0, but the object is placed at -140. So the final frame jumps
			// from a small positive x straight to -140.
			if( (pos.x - curDisplacement) <= 0f )
			{
				gameObject.transform.localPosition = new Vector3( -140f, finalHeight, 0f );
				flag = false;
			}else{
				gameObject.transform.localPosition = new Vector3( pos.x - curDisplacement, pos.y, pos.z );
				// Taking a new time sample here keeps each step tied to one frame's duration.
				time = Time.time;
			}
		}
	}
}
