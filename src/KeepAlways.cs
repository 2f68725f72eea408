using UnityEngine;

/// <summary>
/// Keeps its object alive across scene loads; unlike the singletons, duplicates are not removed.
/// </summary>
public class KeepAlways : MonoBehaviour {
	
	// Use this for initialization
	void Awake () {
		DontDestroyOnLoad(gameObject);
	}
	
}
