/*
 * Holds two one-shot adjustments timed from Start. Once more than 0.1 s has passed, each enabled
 * flag runs its step and clears itself, so each adjustment happens once unless its flag is set
 * again.
 */
using UnityEngine;
using JalriTo.Utils;
using JalriTo.Database;


public class AutoSizePrefab : MonoBehaviour {
	
	
	public bool isAutoSetPosY = false;
	
	public float normalHeight = 0f;
	
	
	public bool isAutoSetPosX = false;
	
	public float normalWide = 0f;
	
	
	/// <summary>
	/// Set in the inspector to enable the scale step; Update resets it to false after applying it.
	/// </summary>
	public bool AutoSizeScaleFlag = false;
	
	public float normalScaleValue = 0f;
	
	bool ProcessFlag = false;
	
	float StartTime = 0;
	// Use this for initialization
	void Start () {
		
		StartTime = Time.time;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(ProcessFlag == true)
		{
			
			float ctime = Time.time - StartTime;
			
			if(ctime > 0.1f)
			{
				ProcessFlag = false;
				
				Vector3 tempPos = this.gameObject.transform.localPosition;
				
				if(isAutoSetPosY == true)
				{
					float fixPosY = 0;
					
					// Either branch lowers y by the gap between scale.y and normalHeight; e.g.
					// scale.y 80 with normalHeight 100 moves y down by 20, and so does scale.y
					// 120.
					if(this.gameObject.transform.localScale.y < normalHeight)
					{
						float tempSetPos = normalHeight - this.gameObject.transform.localScale.y;
						
						fixPosY = tempPos.y - tempSetPos;
					}
					else
					{
						float tempSetPos = this.gameObject.transform.localScale.y - normalHeight;
						
						fixPosY = tempPos.y - tempSetPos;
						
					}
					
					this.gameObject.transform.localPosition = new Vector3(tempPos.x,fixPosY,tempPos.z);
				}
			}
			
	
		}
		
		
		if(AutoSizeScaleFlag == true)
		{
			float ctime = Time.time - StartTime;
			
			if(ctime > 0.1f)
			{
				AutoSizeScaleFlag = false;
				
				float tempRatio = 0f;
				
				float standard = 0f;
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
				// Example: an IPHONE5 target on a 640x1136 screen gives ratio 1 and a uniform
				// scale of 640 / 640 * 667.2 = 667.2.
				tempRatio = (float)Screen.width/ 640f * 667.2f * resultRatio;
				
				this.gameObject.transform.localScale = new Vector3(tempRatio,tempRatio,tempRatio);
			}
		}
		
	}
}
