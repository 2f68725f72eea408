/*
 * Runs once, in the first Update more than 0.2 s after Start. It scales this object uniformly from
 * paramScal on a 640-wide design, and moves its y to the top edge of the widget bounds NGUI
 * reports for referenceForm's parent.
 */
using UnityEngine;

using JalriTo.Utils;
using JalriTo.Database;

public class MainUIAnimation : MonoBehaviour {
	
	public Transform referenceForm;
	
	public Camera sourceCamera;

	public float paramScal = 515f;

	bool flag = false;
	
	float StartTime;
	
	// Use this for initialization
	void Start () {
	
		flag = true;
		
		StartTime = Time.time;
		
	}
	
	// Update is called once per frame
	void Update () {
	
		
		if(flag == true)
		{
			float ctime = Time.time - StartTime;
			
			if(ctime > 0.2f)
			{
				
				flag = false;
				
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
				
				// E.g. a 640x960 screen with standard 960 gives ratio 1 and, with the default
				// paramScal, a scale of 515.
				float tempScale = paramScal * ((float)Screen.width)/640f * resultRatio ;
				
				// referenceForm must be assigned; its parent supplies the bounds.
				Bounds bou = NGUIMath.CalculateRelativeWidgetBounds(referenceForm.parent);
				
				// Center plus extents is the bounds' maximum y.
				float resultPosY = bou.center.y + bou.extents.y;
				
				Vector3 nowPos =  this.gameObject.transform.localPosition;
				
				nowPos.y = resultPosY;
				
				this.gameObject.transform.localScale = new Vector3(tempScale,tempScale,tempScale);
				
				this.gameObject.transform.localPosition = nowPos;
			}
		}
	}
}
