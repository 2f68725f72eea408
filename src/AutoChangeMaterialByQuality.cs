/*
 * When high quality is off, replaces each material's shader with the one named by
 * PluginInterface.GetString for the current shader name. Names it maps to null are skipped, and
 * the material array is reassigned only if a shader changed.
 */
using UnityEngine;

public class AutoChangeMaterialByQuality : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
		bool qualityHigh = PluginInterface.UseQualityHigh();
		
		Material[] mats = this.gameObject.renderer.materials;
		bool changed = false;
		if(null!=mats)
		{
			for(int i = 0; i < mats.Length; i++)
			{
				Shader shader = mats[i].shader;
				if(false==qualityHigh)
				{
					string shaderName = PluginInterface.GetString(shader.name);
					if(null!=shaderName)
					{
						changed = true;
						mats[i].shader = Shader.Find(shaderName);
					}				
				}
			}
		}
		
		if(changed)
		{
			this.gameObject.renderer.materials = mats;
		}
	}
	
}
