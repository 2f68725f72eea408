/*
 * Applies a uniform scale once, in the first Update after Start with no time delay. It maps a
 * 640-wide design onto the screen through a reference height picked by device type or screen
 * ratio.
 */
using UnityEngine;
using JalriTo.Utils;
using JalriTo.Database;

public class ChallengePropBtnScale : MonoBehaviour {
	
	
	
	bool flag = false;
	float runSt = 0f;
	
	void Start () {
		
		flag = true;
		
	}
	
	void Update () {
		
		
		if(flag == true)
		{
			flag = false;
			
			processScale();
			
			
		}
		
		
		
	}
	
	void processScale()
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
		
		// E.g. a 640x960 screen with standard 960 gives 640 / 640 * 1, a scale of 1.
		float tempScale = (float)Screen.width/640f * resultRatio;
		
		this.gameObject.transform.localScale = new Vector3(tempScale,tempScale,tempScale);
		
	}
	
}
