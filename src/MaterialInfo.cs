/*
 * Holds a material name string and has no behaviour of its own.
 */
using UnityEngine;

public class MaterialInfo : MonoBehaviour {
	
	public string materialName;
}
