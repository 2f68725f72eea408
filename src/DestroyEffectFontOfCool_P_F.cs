/*
 * Destroys itself after destroyTime seconds and turns to face the main camera every frame.
 */
using UnityEngine;

public class DestroyEffectFontOfCool_P_F : MonoBehaviour {
	public float destroyTime;
	
	void Start () {
		DestroyObject(gameObject,destroyTime);
	}
	
	void Update () {
    	gameObject.transform.LookAt(Camera.mainCamera.transform);
	}
	
}
