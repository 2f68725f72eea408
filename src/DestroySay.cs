/*
 * Destroys its own game object destroyTime seconds after it starts.
 */
using UnityEngine;

public class DestroySay : MonoBehaviour {
    public float destroyTime;
    void Start()
    {
        GameObject.Destroy(gameObject, destroyTime);
    }
    void Update()
    {

    }
}
