/*
 * When high quality is off, overrides settings on this object's particle emitter during wake. Each
 * size, energy and emission value replaces the emitter's own only if it is above zero. Zero or
 * negative values leave the emitter unchanged.
 */
using UnityEngine;

public class UpdateEffect : MonoBehaviour {
	
	public float minSize;
	public float maxSize;
	public bool isUpVelocity;
	
	public Vector3  worldVelocity = Vector3.zero;
	public Vector3 localVelocity = Vector3.zero;
	
	public float minEnergy;
	public float maxEnergy;
	
	public float minEmission;
	public float maxEmission;
	
	
	void Awake () {
		
		if (!PluginInterface.UseQualityHigh() ) {
			ParticleEmitter emitter = gameObject.particleEmitter;
			// Without a particle emitter on this object, nothing is changed.
			if (emitter != null) {
				if (minSize > 0) {
					emitter.minSize = minSize;
				}
				if (maxSize > 0) {
					emitter.maxSize = maxSize;
				}
				if (minEnergy > 0) {
					emitter.minEnergy = minEnergy;	
				}
				if (maxEnergy > 0) {
					emitter.maxEnergy = maxEnergy;
				}
				if (minEmission > 0) {
					emitter.minEmission = minEmission;	
				}
				if (maxEmission > 0) {
					emitter.maxEmission = maxEmission;
				}
				// Both velocities are copied whenever the flag is set, even if they are left at
				// zero.
				if (isUpVelocity) {
					emitter.worldVelocity = worldVelocity;
					emitter.localVelocity = localVelocity;
				}
			}		
			
		}	
		
	}
    
}
