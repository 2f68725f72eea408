/*
 * Resizes this object's local scale once in Awake, with no delay. The new values come from the
 * screen size plus the supplement values, multiplied by the ratio of a reference height (picked by
 * device type or screen ratio) to Screen.height. ZoomStyle chooses which axes take screen-based
 * values.
 */
using UnityEngine;
using JalriTo.Utils;
using JalriTo.Database;

public class AutoSizeOfTexture : MonoBehaviour {
	
	public ZoomStyle zoom;
	
	public float supplementValue_W = 260f;
		
	public float supplementValue_H = 500f;
	void Awake () 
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
		
		
		Vector3 tempScale = this.gameObject.transform.localScale;
		
		// Default sets only x; e.g. width 640 on a 960-high screen with standard 960 gives (640 +
		// 260) * 1 = 900.
		if(zoom == ZoomStyle.Default)
		{
			float tempWidth = Screen.width + supplementValue_W;
			tempWidth = tempWidth * resultRatio;
			this.gameObject.transform.localScale = new Vector3(tempWidth,tempScale.y,tempScale.z);
		}
		else
		{
			float tempWidth = tempScale.x;
			float tempHeight = tempScale.y;
			float tempAj = tempScale.z;
			
			if(zoom == ZoomStyle.Width)
			{
				// Width adds to the current x scale, not to the screen width.
				tempWidth = tempWidth + supplementValue_W;
			}
			else if(zoom == ZoomStyle.Height)
			{
				tempHeight = Screen.height + supplementValue_H;
			}
			else if(zoom == ZoomStyle.HalfPastHeight)
			{
				// Halving happens in float, so odd sums keep their fraction.
				tempHeight = (Screen.height + supplementValue_H)/2;
			}
			else if(zoom == ZoomStyle.WidthAndHeight)
			{
				tempWidth = Screen.width + supplementValue_W;
				tempHeight = Screen.height + supplementValue_H;
			}
			else if(zoom == ZoomStyle.HalfPastWidthAndHeight)
			{
				tempWidth = (Screen.width + supplementValue_W)/2;
				tempHeight = Screen.height + supplementValue_H;
			}
			else if(zoom == ZoomStyle.WidthAndHalfPastHeight)
			{
				tempWidth = Screen.width + supplementValue_W;
				tempHeight = (Screen.height + supplementValue_H)/2;
			}
			
			
			// Both axes are multiplied by the ratio even when the chosen style left one of them at
			// its current scale.
			tempWidth = tempWidth * resultRatio;
			
			tempHeight = tempHeight * resultRatio;
			
			this.gameObject.transform.localScale = new Vector3(tempWidth,tempHeight,tempAj);
		}
	}
	
	public enum ZoomStyle
	{
		Default,
		Width,
		Height,
		HalfPastHeight,
		WidthAndHeight,
		HalfPastWidthAndHeight,
		WidthAndHalfPastHeight,
	}
}
