/*
 * Drives a role through idle, cheer, climb-down and run-away phases set by flags. Idle plays
 * random clips while playFlag is set. cheerFlag1 starts clip "5", and the end of that clip starts
 * clip "6" and the descent. Reaching the floor starts the run, and 5 units of running destroy the
 * object.
 */
using UnityEngine;

public class PlayRoleAnim : MonoBehaviour {
	public bool playFlag=true;
	public bool cheerFlag1=false;
	public bool cheerFlag2=false;
	public bool goDownRungs=false;
	public bool runawayFlag=false;
	public float runawayDistance=0;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	    if(playFlag){
		    if(CubeConst.IsPause){
				foreach (AnimationState state in animation) {
					state.speed = 0;
				}
				return;
			}else{
				foreach (AnimationState state in animation) {
					state.speed = 1;
				}
				
				if(!gameObject.transform.animation.isPlaying){
		    		string animName="0";
					// Range(1,101) returns 1 to 100, so clip "3" gets 36% of picks, "2" gets 32%
					// and "1" gets 32%; animName "0" is always replaced.
					int randomValue=UnityEngine.Random.Range(1,101);
					if(randomValue>=1 && randomValue<=36){
						animName="3";
					}else if(randomValue>=37 && randomValue<=68){
						animName="2";
					}else if(randomValue>=69 && randomValue<=100){
						animName="1";
					}
		    		gameObject.transform.animation.CrossFade(animName,0.5f);
		    	}
			}
		}
		if(cheerFlag1){
			cheerFlag1=false;
			cheerFlag2=true;
			gameObject.transform.animation.CrossFade("5",0.4f);
		}

		if(cheerFlag2 && !gameObject.transform.animation.isPlaying){
			cheerFlag2=false;
			goDownRungs=true;
			gameObject.transform.animation.CrossFade("6",0.4f);
		}
		
		// Each frame moves the role 0.05 forward and 0.06 down, clamping it at y = -2.61.
		if(goDownRungs){
			float gravity=0.06f;
			Vector3 newPos=CubeService.GetFrontPosition(gameObject.transform.position,0.05f);
			gameObject.transform.position=new Vector3(newPos.x,newPos.y-gravity,newPos.z);
			if(gameObject.transform.position.y<=-2.61f){
				gameObject.transform.position=new Vector3(newPos.x,-2.61f,newPos.z);
				goDownRungs=false;
				runawayFlag=true;
			}
		}
		
		if(runawayFlag){
			float runawayOffsetDistance=6E-2f;
			gameObject.transform.position=CubeService.GetFrontPosition(gameObject.transform.position,runawayOffsetDistance);
			runawayDistance+=6E-2f;
			// At 0.06 per frame, the distance first exceeds 5 after 84 frames (84 × 0.06 = 5.04).
			if(runawayDistance>5f){
				DestroyObject(gameObject);
			}
		}
		
	}
}
