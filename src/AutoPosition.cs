/*
 * Sets this object's local x once, in the first Update more than 0.1 s after Start. The x comes
 * from the screen width, scaled to a reference height picked by device type or screen ratio.
 */
using UnityEngine;

using JalriTo.Database;
using JalriTo.Utils;


public class AutoPosition : MonoBehaviour {
		
	public float halfPastTargetWidth = 0f;
	
	/// <summary>
	/// GoProcess replaces this inspector value on every branch before using it.
	/// </summary>
	public int manualHeight = 800;
	
	bool isOk;
	
	float startTm;
	
	void Start () {
	
		isOk = true;
	
		startTm = Time.time;
	
	}
	
	void GoProcess()
	{
		if(Util.GetTargetDeviceType() == TargetDeviceType.IPAD)
		{
			manualHeight = 1024;
		}
		else if(Util.GetTargetDeviceType() == TargetDeviceType.IPHONE5)
		{
			manualHeight = 1136;
		}
		else
		{
			float ScreenRadio = Util.GetScreenRadio();
			if(ScreenRadio <= 1.4f)
			{
				manualHeight = 1024;
			}
			else if(ScreenRadio >= 1.7f)
			{
				manualHeight = 1136;
			}
			else
			{
				manualHeight = 960;
			}
		}
		
		// Example: an IPHONE5 target on a 640x1136 screen gives ratio 1, so with
		// halfPastTargetWidth 0 the x becomes 640 - 140 = 500.
		float curRadio = (float)manualHeight/(float)Screen.height;
		
		Vector3 originPos = this.gameObject.transform.localPosition;
		
		float fixXPos = Screen.width - halfPastTargetWidth;
		
		fixXPos = fixXPos * curRadio - 140f;
		
		this.gameObject.transform.localPosition = new Vector3(fixXPos,originPos.y,originPos.z);
	}
	
	
	// Update is called once per frame
	void Update () {
	
		
		float runSt = Time.time -startTm;
		
		if(runSt > 0.1f && isOk == true)
		{
			isOk = false;
			
			GoProcess();
		}
	
	}
}
