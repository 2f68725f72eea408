/*
 * At Start, replaces the renderer's materials with lowQualityMaterial when high quality is off.
 */
using UnityEngine;

public class AutoSwitchMaterialByQuality : MonoBehaviour {
	
	public Material[] lowQualityMaterial;
	
	// Use this for initialization
	void Start () {
		
		if(false==PluginInterface.UseQualityHigh())
		{
			renderer.materials = lowQualityMaterial;
		}
	}
}
