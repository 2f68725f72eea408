using UnityEngine;

/// <summary>
/// Animates on click; OnClickButton re-registers its own stop callback, so animating and logging
/// repeat until the object is destroyed.
/// </summary>
public class Button1 : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnClickButtonPre(GameObject sender){
		gameObject.animation.Play();
		Utils.callbackWhenAnimationStop(gameObject.animation,"OnClickButton",gameObject);
	}
	
	void OnClickButton(){
		gameObject.animation.Play();
		// Re-registering here is what restarts the cycle after each stop.
		Utils.callbackWhenAnimationStop(gameObject.animation,"OnClickButton",gameObject);
		Debug.Log("OnClickButton" + Time.time);
	}
}
