/*
 * Destroys its object after the given seconds, freezes its animations while the game is paused,
 * and each frame turns it to face the main camera about the vertical axis only.
 */
using UnityEngine;

public class DestroyObjBySeconds : MonoBehaviour {
    
    public float seconds;
    
    void Start () {
		DestroyObject(gameObject,seconds);
	}
	
	void Update () {
		
		if(CubeConst.IsPause){
			foreach (AnimationState state in animation) {
				state.speed = 0;
			}
		}else{
			foreach (AnimationState state in animation) {
				state.speed = 1;
			}
		}
		
		if(Camera.mainCamera!=null){
		Vector3 cameraTargetPos = Camera.mainCamera.transform.position;
    	cameraTargetPos = new Vector3(cameraTargetPos.x,gameObject.transform.position.y,cameraTargetPos.z);
    	gameObject.transform.LookAt(cameraTargetPos);
    	
    	}
    	
	}
	
}
