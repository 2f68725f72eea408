/*
 * Destroys a combo bar after its animation stops, once the saved or current count in CubeConst is
 * zero or three seconds have passed since Start; until then each idle frame resets
 * DestroyCombarRoleCount to zero.
 */
using UnityEngine;

public class DestroyAnimaOfComboBar : MonoBehaviour {
	public int roleCount;
	
	float startTime;
	// Use this for initialization
	void Start () {
		startTime=Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if(!gameObject.animation.isPlaying ){
			float endTime=Time.time;
			float runTime=endTime-startTime;
			if(CubeConst.SavedRoleCount==0 || CubeConst.roleCount==0 || runTime>=3){
				if(CubeConst.roleCount==0 && CubeConst.SavedRoleCount>0){
					CubeConst.DestroyCombarRoleCount=CubeConst.LastSaveRoleCount;
					CubeConst.LastSaveRoleCount=0;
				}
				DestroyObject(gameObject);
			} else{
				CubeConst.DestroyCombarRoleCount=0;
			}
		}
	}
}
