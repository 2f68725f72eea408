/*
 * Runs once, in the first Update more than 0.2 s after Start. It sets this object's y to the
 * negated top edge of the widget bounds NGUI reports for referenceForm's parent, keeping x and z.
 */
using UnityEngine;



public class MainUIAnimationBody : MonoBehaviour {
	
	public Transform referenceForm;
	

	public float paras = 100f;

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
				
				
				
				
				Bounds bou = NGUIMath.CalculateRelativeWidgetBounds(referenceForm.parent);
				
				float resultPosY = -(bou.center.y + bou.extents.y) ;
				
				Vector3 nowPos =  this.gameObject.transform.localPosition;
				
				nowPos.y = resultPosY;
				
				
				
				this.gameObject.transform.localPosition = nowPos;
			}
		}
	}
}
