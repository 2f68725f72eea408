/*
 * Scales and places this object once, in the first Update at least 0.1 s after Start. It maps pos
 * and size from a 640-wide, 960-high design onto the current screen, using a reference height
 * picked by device type or screen ratio.
 */
using UnityEngine;

using JalriTo.Utils;
using JalriTo.Database;


public class AutoSetPosSize : MonoBehaviour {
	
	
	
	public Vector3 pos;
	
	public Vector3 size;
	
	bool flag = false;
	
	float ttime = 0f;
	
	public bool isSetPosY = false;

	// Use this for initialization
	void Start () {
		
		ttime = Time.time;
		
		flag = true;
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
		
		
		// Only size.x is used, giving a uniform scale; e.g. a 640x960 screen with standard 960
		// gives ratio 1 and a scale equal to size.x.
		float tempScale = (float)Screen.width * size.x/640f * resultRatio;
		
		this.gameObject.transform.localScale = new Vector3(tempScale,tempScale,tempScale);
		
		float fixPosX = (float)Screen.width * pos.x/640f * resultRatio;
		
		Vector3 tempPos = this.gameObject.transform.localPosition;
		
		if(isSetPosY)
		{
			
			
			// Screen.height cancels out here, so y equals pos.y * standard / 960.
			float fixPosY = (float)Screen.height * pos.y/960f * resultRatio;
			
			this.gameObject.transform.localPosition = new Vector3(fixPosX,fixPosY,tempPos.z);
		}
		else
		{
			this.gameObject.transform.localPosition = new Vector3(fixPosX,tempPos.y,tempPos.z);
		}
		
	}
	
}
