/*
 * In Awake, disables components on this object according to the quality level. The work runs only
 * when high quality is off with invertCommand false, or when high quality is on with invertCommand
 * true; the other two cases change nothing. Each particle emitter, particle renderer, mesh
 * renderer and audio source present is then disabled unless its keep flag is set. A skybox camera
 * also deactivates highQualitySkybox and gets a new Skybox using lowQualitySkyboxMaterial.
 */
using UnityEngine;

public class AutoOnOffComponentByQuality : MonoBehaviour {
	
	public bool keepAudioSource = false;
	public bool keepParticleEmitter = false;
	public bool keepParticleRenderer = false;
	public bool keepMeshRenderer = false;
	/// <summary>
	/// When set, the disabling happens at high quality instead of low, so the components stay
	/// active only at low quality.
	/// </summary>
	public bool invertCommand = false;
	public bool isSkyboxCamera = false;
	public GameObject highQualitySkybox;
	public Material lowQualitySkyboxMaterial;
	
	void Awake () {
		if(false==PluginInterface.UseQualityHigh())
		{
			if(false==invertCommand)
			{
				ParticleEmitter pEmitter = GetComponent<ParticleEmitter>();
				if(null!=pEmitter && false==keepParticleEmitter)
				{
					pEmitter.enabled = false;
				}
				
				ParticleRenderer pRenderer = GetComponent<ParticleRenderer>();
				if(null!=pRenderer && false==keepParticleRenderer)
				{
					pRenderer.enabled = false;
				}
				
				MeshRenderer mRenderer = GetComponent<MeshRenderer>();
				if(null!=mRenderer && false==keepMeshRenderer)
				{
					mRenderer.enabled = false;
				}
				
				AudioSource audio = GetComponent<AudioSource>();
				if(null!=audio && false==keepAudioSource)
				{
					audio.enabled = false;	
				}
				
				if(isSkyboxCamera)
				{
					if(null!=highQualitySkybox)
					{
						highQualitySkybox.SetActiveRecursively(false);
					}
    				// The new Skybox gets the low-quality material even when highQualitySkybox is
    				// unset.
    				Skybox skyboxComponent = gameObject.AddComponent<Skybox>();
					skyboxComponent.material = lowQualitySkyboxMaterial;
				}

			}
		}
		else
		{
			if(true==invertCommand)
			{
				ParticleEmitter pEmitter = GetComponent<ParticleEmitter>();
				if(null!=pEmitter && false==keepParticleEmitter)
				{
					pEmitter.enabled = false;
				}
				
				ParticleRenderer pRenderer = GetComponent<ParticleRenderer>();
				if(null!=pRenderer && false==keepParticleRenderer)
				{
					pRenderer.enabled = false;
				}
				
				MeshRenderer mRenderer = GetComponent<MeshRenderer>();
				if(null!=mRenderer && false==keepMeshRenderer)
				{
					mRenderer.enabled = false;
				}
				
				AudioSource audio = GetComponent<AudioSource>();
				if(null!=audio && false==keepAudioSource)
				{
					audio.enabled = false;	
				}
				
				if(isSkyboxCamera)
				{
					if(null!=highQualitySkybox)
					{
						highQualitySkybox.SetActiveRecursively(false);
					}
    				Skybox skyboxComponent = gameObject.AddComponent<Skybox>();
					skyboxComponent.material = lowQualitySkyboxMaterial;
				}
			}
		}
	}
}
