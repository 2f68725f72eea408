/*
 * ProcessScale picks a reference height of 1024, 1136 or 960 from the device type or
 * Util.GetScreenRadio. startFlag is armed in Start and cleared on the first run, so the adjustment
 * happens in a single call; x and z are kept as they were.
 */
using UnityEngine;

using JalriTo.Utils;
using JalriTo.Database;

/// <summary>
/// Sets the y position from currentHeight on a 960-high layout, once, 0.1 s after Start.
/// </summary>
public class AutoSetMainUIAnimaScale : MonoBehaviour {
	

	
	public float currentScale = 0f;
	
	public float currentHeight = 0f;
	
	public Camera sourceCamera;
	
	public GameObject targetPointObj;
	
	float startTime;
	
	bool startFlag = false;
	
	void Start () {
		
		startTime = Time.time;
		startFlag = true;
	}
	
	void Update () {
		
		if(startFlag == true)
		{
			float runTime = Time.time - startTime;
			
			if(runTime > 0.1f)
			{
				startFlag = false;
				ProcessScale();
			}
		}
		
	}
	
	void ProcessScale()
	{
		
		// The default of 1 is never used: each branch below assigns 1024, 1136 or 960.
		float standard = 1f;
		
		if (Util.GetTargetDeviceType() == TargetDeviceType.IPAD)
		{
			standard = 1024f;
		}
		else if(Util.GetTargetDeviceType() == TargetDeviceType.IPHONE5)
		{
			standard = 1136f;
		}
		else
		{
			float ScreenRadio = Util.GetScreenRadio();
			if(ScreenRadio <= 1.4f)
			{
				standard = 1024f;
			}
			else if(ScreenRadio >= 1.7f)
			{
				standard = 1136f;
			}
			else
			{
				standard = 960f;
			}
		
		}
		
		
		float resultRatio = standard/(float)Screen.height;
		
		// Screen.height cancels out, so this equals currentHeight * standard / 960; e.g.
		// currentHeight 100 with standard 1136 gives about 118.3.
		float currentHeightFix = (currentHeight * Screen.height)/960f * resultRatio;
		
		Vector3 originPos = this.gameObject.transform.localPosition;
		
		this.gameObject.transform.localPosition = new Vector3(originPos.x,currentHeightFix,originPos.z);
		
	}
}
