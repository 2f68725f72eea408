/*
 * Checks the quality setting on wake, but takes no action either way.
 */
using UnityEngine;

public class DisableComponent : MonoBehaviour {
	
	public int type;
	
	void Awake() {
		if (!PluginInterface.UseQualityHigh() ) 
		{
		}
		
	}
}
