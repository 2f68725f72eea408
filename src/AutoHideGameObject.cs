/*
 * Deactivates this object and all its children on wake unless high quality is in use.
 */
using UnityEngine;

public class AutoHideGameObject : MonoBehaviour {
	
	void Awake() {
		
		if (!PluginInterface.UseQualityHigh() ) {
			
			gameObject.SetActiveRecursively(false);
			
		}

	}
    
}
