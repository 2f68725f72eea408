/*
 * Waits until its own animation has stayed stopped for over 0.3 seconds, then activates the child
 * named NoviceGuideAnima under each of the four parent objects. Parents without such a child are
 * skipped.
 */
using UnityEngine;

public class NoviceGuideDialogAnimaOver : MonoBehaviour {
	public GameObject parentObj;
	public GameObject parentObj2;
	public GameObject parentObj3;
	public GameObject parentObj4;
	public int index;
	public GameObject tempObj;
	
	float startGoTime;
	bool flag;
	float startTime;
	
	// Use this for initialization
	void Start () {
		startGoTime=Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		// startTime is refreshed on every frame the animation plays, so runTime measures how long
		// it has been idle. If it never played, startTime stays 0 and runTime is the time since
		// the game began.
		if(!gameObject.animation.isPlaying){
            			float endTime=Time.time;
            			float runTime=endTime-startTime;
            			if(runTime>0.3f){
            				flag=true;
            			}
            		}else{
            			startTime=Time.time;
            		}
            // The activation repeats every frame once idle passes 0.3 s, because flag is set again
            // each frame.
            if(flag){
       			flag=false;
       			Transform tempTrans=Tools.GetChildByName(parentObj.transform,"NoviceGuideAnima");
       			if(tempTrans!=null){
       				tempTrans.gameObject.SetActiveRecursively(true);
       			}
       				tempTrans=Tools.GetChildByName(parentObj2.transform,"NoviceGuideAnima");
       				if(tempTrans!=null){
       				tempTrans.gameObject.SetActiveRecursively(true);
       				}
       			tempTrans=Tools.GetChildByName(parentObj3.transform,"NoviceGuideAnima");
       			if(tempTrans!=null){
       			tempTrans.gameObject.SetActiveRecursively(true);
       			}
       			tempTrans=Tools.GetChildByName(parentObj4.transform,"NoviceGuideAnima");
       			if(tempTrans!=null){
       			tempTrans.gameObject.SetActiveRecursively(true);
       			}       			
       		}		
	}
}
