/*
 * Each frame, sets the texture offset from the total time and rotates the object RotateY degrees
 * around Y. Because the rotation is per frame, its speed depends on the frame rate.
 */
using UnityEngine;

public class SmogMoving : MonoBehaviour
{
	public float scrollSpeedX;
	public float scrollSpeedY;
	public float RotateY;
	
	void Start()
	{
		
	}
	
	void Update()
	{
		
		// The offset comes from absolute time, so it grows without bound. For example, with a
		// speed of 0.1 the offset is 5 at 50 seconds.
		float coordX = Time.time * scrollSpeedX;
		float coordY = Time.time * scrollSpeedY;
		
		renderer.material.mainTextureOffset = new Vector2( coordX, coordY );
		
		transform.Rotate( 0, RotateY, 0 );
	}
}
