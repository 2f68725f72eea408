/*
 * In Awake, destroys its own GameObject when isDestroyAndroidVersion is ticked.
 */
using UnityEngine;

public class DestroyGameObjectOfVersion : MonoBehaviour {
	
	public bool isDestroyIOSVersion = false;
	
	public bool isDestroyAndroidVersion = false;
	
	void Awake () {
	
		if(isDestroyAndroidVersion)
		{
			DestroyObject(this.gameObject);
		}
	}
	
}
