/*
 * Positions and scales this object once, in the first Update at least 0.1 s after Start. A fixed x
 * offset on a 640-wide design is turned into screen terms through a reference height picked by
 * device type or screen ratio.
 */
using UnityEngine;
using JalriTo.Utils;
using JalriTo.Database;

public class NextPageBtnPos : MonoBehaviour {

	float paramf = 0f;
	

	public bool isLeftPos =false;
	
	public bool isRightPos = false;
	
	bool flag = false;
	float ttime = 0f;
	// Use this for initialization
	void Start () {
		
		
		
		ttime = Time.time;
		
		flag = true;
		
		if(isLeftPos == true)
		{
			paramf = -195f;
		}
		// Checked after isLeftPos, so when both flags are set the right offset wins; with neither
		// set paramf stays 0 and x becomes 0.
		if(isRightPos == true)
		{
			paramf = 194.1f;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		float ctime = Time.time - ttime;
		
		if(ctime >= 0.1f && flag == true)
		{
			flag = false;
			ProcessTask();
			
		}
	
	}
	
	void ProcessTask()
	{
		
		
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
		
		
		// E.g. a 640x960 screen with standard 960 gives ratio 1, so the left position lands at x
		// -195.
		float fixPosX = (float)Screen.width * paramf/640f * resultRatio;
		
		Vector3 tempPos = this.gameObject.transform.localPosition;
			
		this.gameObject.transform.localPosition = new Vector3(fixPosX,tempPos.y,tempPos.z);
			
		
	
		float tempScale = (float)Screen.width* 1f/640f * resultRatio;
		
		this.gameObject.transform.localScale = new Vector3(tempScale,tempScale,tempScale);
	
	}
}
